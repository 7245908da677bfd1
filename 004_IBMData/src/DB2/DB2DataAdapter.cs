using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace IBM.Data.DB2
{

  /// <summary>
  /// Represents a set of data commands and a database connection that are used to fill the DataSet and update a DB2 database.
  /// </summary>
  [
  DesignerAttribute("IBM.Data.Tools.db2vcmui.gui.DB2DataAdapterDesigner, db2vcmui, Version =9.0.0.1, Culture=neutral, PublicKeyToken=d774f781c8d0f367"),
  DefaultEvent("RowUpdated")
  ]
  public sealed class DB2DataAdapter : DbDataAdapter, IDbDataAdapter, IDataAdapter
  {
    /// <summary>
    /// Initializes a new instance of the DB2DataAdapter class.
    /// </summary>
    public DB2DataAdapter() : base()
    {
      // The trace flag is read once, so the exit record is written only when the entry record was,
      // even if tracing is switched on or off mid-call.
      bool bTrace = DB2Trace.IsTraceOn();
      ulong TRACE_WORD = 0;
      if (bTrace) DB2Trace.PDEntry(446890121u);
      // With finalization suppressed, Dispose(false) never runs from a finalizer. Commands flagged
      // for disposal are therefore released only by an explicit Dispose call.
      GC.SuppressFinalize(this);
      if (bTrace) DB2Trace.PDExit(446890121u, 0, TRACE_WORD);
    }

    /// <summary>
    /// Initializes a new instance of the DB2DataAdapter class.
    /// </summary>
    /// <param name="selectCommand">A DB2Command that is a <b>SELECT</b> statement or stored procedure and is set as the <see cref="SelectCommand">SelectCommand</see> property of the DB2DataAdapter.</param>
    public DB2DataAdapter(DB2Command selectCommand) : base()
    {
      DB2Trace.ApiEntry(138);
      GC.SuppressFinalize(this);
      // The command is stored by reference, not cloned, so later changes to it show through the
      // adapter.
      this.SelectCommand = selectCommand;
      DB2Trace.ApiRetcode(138);
    }

    /// <summary>
    /// Initializes a new instance of the DB2DataAdapter class with a <see cref="SelectCommand">SelectCommand</see> and the  
    ///  <see cref="DB2Connection">DB2Connection</see> object.
    /// </summary>
    /// <param name="selectCommandText">A string that is a SQL statement or stored procedure used by the <see cref="SelectCommand">SelectCommand</see> property of the DB2DataAdapter.</param>
    /// <param name="selectConnection">A <see cref="DB2Connection">DB2Connection</see> object that represents the connection.</param>
    public DB2DataAdapter(string selectCommandText, DB2Connection selectConnection) : base()
    {
      DB2Trace.ApiEntry(139);
      GC.SuppressFinalize(this);
      // Only the command is created here; the given connection is used as passed and is not
      // opened.
      this.SelectCommand = new DB2Command(selectCommandText, selectConnection);
      DB2Trace.ApiRetcode(139);
    }

    /// <summary>
    /// Initializes a new instance of the DB2DataAdapter class with a <see cref="SelectCommand">SelectCommand</see> and the  
    /// <see cref="DB2Connection">DB2Connection</see> object. The <b>DB2Connection</b> will be built from the  
    /// provided parameters.
    /// </summary>
    /// <param name="selectCommandText">A string that is a SQL statement or stored procedure used by the <see cref="SelectCommand">SelectCommand</see> property of the DB2DataAdapter.</param>
    /// <param name="selectConnectionString">The connection to use.</param>
    public DB2DataAdapter(string selectCommandText, string selectConnectionString) : base()
    {
      DB2Trace.ApiEntry(140);
      GC.SuppressFinalize(this);
      // Each call builds a separate DB2Connection from the string, so two adapters made this way
      // never share a connection.
      this.SelectCommand = new DB2Command(selectCommandText, new DB2Connection(selectConnectionString));
      DB2Trace.ApiRetcode(140);
    }


    //
    // IDataAdapter interface.
    //

    /// <summary>
    /// Gets the collection that provides the master mapping between a source table and a DataTable.
    /// </summary>
    /// <value>
    /// A collection that provides the master mapping between the returned records and the DataSet.
    /// The default value is an empty collection.
    /// </value>
    /// <remarks>
    /// The <b>TableMappings</b> collection consists of <see cref="System.Data.Common.DataTableMapping">DataTableMapping</see> 
    /// objects. <b>Migration</b>: Converted the TableMappings property signature. 
    /// For more information, see the <b><see href="http://msdn.microsoft.com/library/en-us/dnadonet/html/adonetmigrationguide.asp">ADO.NET Migration Guide</see></b>.
    /// </remarks>
    [
    Editor("IBM.Data.Tools.db2vcmui.gui.IBMVSDB2TblMappingEditor, db2vcmui, Version =9.0.0.1, Culture=neutral, PublicKeyToken=d774f781c8d0f367", typeof(System.Drawing.Design.UITypeEditor))
    ]
    public new DataTableMappingCollection TableMappings
    {
      get
      {
        DB2Trace.ApiEntry(437);
        // try/finally writes the return trace even when the base getter throws.
        try
        {
          return base.TableMappings;
        }
        finally
        {
          DB2Trace.ApiRetcode(437);
        }
      }
    }

    /// <summary>
    /// Gets or sets a Transact-SQL statement or stored procedure to delete records from the data set.
    /// </summary>
    /// <value>
    /// A <see cref="DB2Command">DB2Command</see> used during DataAdapter.Update to delete records in the database that correspond to deleted rows in the DataSet. The default value is a null reference (<b>Nothing</b> in Visual Basic).
    /// </value>
    /// <remarks>
    /// During DataAdapter.Update, if this property is not set and primary key information is present in the <see cref="DataSet">DataSet</see>, the DeleteCommand can be generated automatically if you set the <see cref="SelectCommand">SelectCommand</see> property and use the <see cref="DB2CommandBuilder">DB2CommandBuilder</see>. Then, any extra properties you do not set are filled in by the CommandBuilder. This generation logic requires key column information to be present in the DataSet. 
    /// 
    /// When DeleteCommand is assigned to a existing DB2Command object, the DB2Command object is not cloned. The DeleteCommand maintains a reference to the existing DB2Command. 
    /// </remarks>
    [
    DB2Description("DbDataAdapter_DeleteCommand"),
    DB2Category("DataCategory_Update"),
    DefaultValue(null)
    ]
    public DB2Command DeleteCommand
    {
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong TRACE_WORD = 0;
        if (bTrace) DB2Trace.PDEntry(446890157u);
        if (bTrace) DB2Trace.PDExit(446890157u, 0, TRACE_WORD);
        // Returns null after Dispose has released a command flagged to go with the adapter.
        return cmdDelete;
      }
      set 
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong TRACE_WORD = 0;
        if (bTrace) DB2Trace.PDEntry(446890158u);
        cmdDelete = value;
        if (bTrace) DB2Trace.PDExit(446890158u, 0, TRACE_WORD);
      }
    }

    /// <summary>
    /// DbDataAdapter reaches the commands through IDbDataAdapter, so these explicit members must
    /// read and write the same fields as the typed properties.
    /// </summary>
    IDbCommand IDbDataAdapter.DeleteCommand
    {
      get
      {
        DB2Trace.ApiEntry(181);
        DB2Trace.ApiRetcode(181);
        return cmdDelete;
      }
      set
      {
        DB2Trace.ApiEntry(182);
        // The cast throws InvalidCastException for a command that is not a DB2Command, while null
        // passes through and clears the command. Going through the public setter also records that
        // setter's trace.
        DeleteCommand = (DB2Command)value;
        DB2Trace.ApiRetcode(182);
      }
    }

    /// <summary>
    /// Gets or sets a Transact-SQL statement or stored procedure to insert new records into the data source.
    /// </summary>
    /// <value>
    /// A <see cref="DB2Command">DB2Command</see> used during <see cref="DbDataAdapter.Update(DataSet)">DbDataAdapter.Update</see> to insert records into the database that correspond to new rows in the DataSet. The default value is a null reference (<b>Nothing</b> in Visual Basic). 
    /// </value>
    /// <remarks>
    /// During <see cref="DbDataAdapter.Update(DataSet)">DbDataAdapter.Update</see>, if this property is not set and primary key information is present in the <see cref="DataSet">DataSet</see>, the InsertCommand can be generated automatically if you set the <see cref="SelectCommand">SelectCommand</see> property and use the <see cref="DB2CommandBuilder">DB2CommandBuilder</see>. Then, any extra properties you do not set are filled in by the CommandBuilder. This generation logic requires key column information to be present in the DataSet. 
    /// 
    /// When InsertCommand is assigned to a existing DB2Command object, the DB2Command object is not cloned. The InsertCommand maintains a reference to the existing DB2Command. 
    /// <para><b>Migration Note:</b> The InsertCommand for the DB2DataAdapter does not return either a DataRow object or any output 
    /// parameters mapped to the DataRow. </para>
    /// </remarks>
    [
    DB2Description("DbDataAdapter_InsertCommand"),
    DB2Category("DataCategory_Update"),
    DefaultValue(null)
    ]
    public DB2Command InsertCommand
    {
      get
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong TRACE_WORD = 0;
        if (bTrace) DB2Trace.PDEntry(446890159u);
        if (bTrace) DB2Trace.PDExit(446890159u, 0, TRACE_WORD);
        return cmdInsert;
      }
      set
      {
        bool bTrace = DB2Trace.IsTraceOn();
        ulong TRACE_WORD = 0;
        if (bTrace) DB2Trace.PDEntry(446890160u);
        cmdInsert = value;
        if (bTrace) DB2Trace.PDExit(446890160u, 0, TRACE_WORD);
      }
    }

    IDbCommand IDbDataAdapter.InsertCommand
    {
      get
      {
        DB2Trace.ApiEntry(183);
        DB2Trace.ApiRetcode(183);
        return cmdInsert;
      }
      set
      {
        DB2Trace.ApiEntry(184);
        InsertCommand = (DB2Command)value;
        DB2Trace.ApiRetcode(184);
      }
    }

    /// <summary>
    /// Gets or sets a Transact-SQL statement or stored procedure used to select records in the data source.
    /// </summary>
    /// <value>
    /// A Transact-SQL <b>SELECT</b> statement or stored procedure used during Fill or FillSchema to 
    /// select records from the database for placement in the DataSet. The default value is a null 
    /// reference (<b>Nothing</b> in Visual Basic).
    /// </value>
    [
    Category("Fill"),
    DB2Description("DbDataAdapter_SelectCommand"),
    DefaultValue(null),
    ]
    public DB2Command SelectCommand
    {
      get
      {
        DB2Trace.ApiEntry(179);
        DB2Trace.ApiRetcode(179);
        return cmdSelect;
      }
      set
      {
        DB2Trace.ApiEntry(180);
        cmdSelect = value;
        DB2Trace.ApiRetcode(180);
      }
    }

    IDbCommand IDbDataAdapter.SelectCommand
    {
      get
      {
        DB2Trace.ApiEntry(187);
        DB2Trace.ApiRetcode(187);
        return cmdSelect;
      }
      set
      {
        DB2Trace.ApiEntry(188);
        SelectCommand = (DB2Command)value;
        DB2Trace.ApiRetcode(188);
      }
    }

    /// <summary>
    /// Gets or sets a Transact-SQL statement or stored procedure used to edit records in the data source.
    /// </summary>
    /// <value>
    /// A <see cref="DB2Command">DB2Command</see> used during <see cref="DbDataAdapter.Update(DataSet)">DbDataAdapter.Update</see> to update records in the database with data from the DataSet. The default value is a null reference (<b>Nothing</b> in Visual Basic). 
    /// </value>
    /// <remarks>
    /// During <see cref="DbDataAdapter.Update(DataSet)">DbDataAdapter.Update</see>, if this property is not set and primary key information is present in the <see cref="DataSet">DataSet</see>, the <b>UpdateCommand</b> can be generated automatically if you set the <see cref="SelectCommand">SelectCommand</see> property and use the <see cref="DB2CommandBuilder">DB2CommandBuilder</see>. Then, any extra properties you do not set are filled in by the CommandBuilder. This generation logic requires key column information to be present in the DataSet. 
    /// 
    /// When UpdateCommand is assigned to a existing DB2Command object, the DB2Command object is not cloned. The UpdateCommand maintains a reference to the existing DB2Command. 
    /// </remarks>
    [
    DB2Description("DbDataAdapter_UpdateCommand"),
    DB2Category("DataCategory_Update"),
    DefaultValue(null)
    ]
    public DB2Command UpdateCommand
    {
      get
      {
        DB2Trace.ApiEntry(177);
        DB2Trace.ApiRetcode(177);
        return cmdUpdate;
      }
      set
      {
        DB2Trace.ApiEntry(178);
        cmdUpdate = value;
        DB2Trace.ApiRetcode(178);
      }
    }

    IDbCommand IDbDataAdapter.UpdateCommand
    {
      get
      {
        DB2Trace.ApiEntry(185);
        DB2Trace.ApiRetcode(185);
        return cmdUpdate;
      }
      set
      {
        DB2Trace.ApiEntry(186);
        UpdateCommand = (DB2Command)value;
        DB2Trace.ApiRetcode(186);
      }
    }

    /// <summary>
    /// Design-time only and hidden from serialization, so the value is not written into
    /// designer-generated code.
    /// </summary>
    [Browsable(false)]
    [DesignOnly(true)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public string SelectShape {
      get
      {
        DB2Trace.ApiEntry(384);
        DB2Trace.ApiData(384, 10, _selectShape);
        DB2Trace.ApiRetcode(384);
        return _selectShape;
      }
      set
      {
        DB2Trace.ApiEntry(385);
        DB2Trace.ApiData(385, 10, value);
        _selectShape = value;
        DB2Trace.ApiRetcode(385);
      }
    }

    //
    // events
    //

    static private readonly object EventRowUpdated = new Object();
    /// <summary>
    /// The Events list compares keys by reference, so each event needs its own object instance.
    /// Sharing one key would merge RowUpdated and RowUpdating handlers.
    /// </summary>
    static private readonly object EventRowUpdating = new Object();

    /// <summary>
    /// Event that is raised after each record is modified by the DataAdapter.
    /// </summary>
    /// <remarks>
    /// The event handler receives an argument of a <see cref="DB2RowUpdatedEventArgs">DB2RowUpdatedEventArgs</see> type.
    /// </remarks>
    public event DB2RowUpdatedEventHandler RowUpdated
    {
      add
      {
        Events.AddHandler(EventRowUpdated, value);
      }
      remove
      {
        Events.RemoveHandler(EventRowUpdated, value);
      }
    }

    /// <summary>
    /// Event that is raised before each record is modified by the DataAdapter.
    /// </summary>
    public event DB2RowUpdatingEventHandler RowUpdating
    {
      add
      {
        // The builder check runs only when handlers already exist. A handler whose target is a
        // CommandBuilder replaces any earlier builder handler, so at most one builder listens
        // while other subscribers stay.
        DB2RowUpdatingEventHandler handler = (DB2RowUpdatingEventHandler)Events[EventRowUpdating];
        if ((null != handler) && (value.Target is CommandBuilder))
        {
          // Builder always goes into the list first
          DB2RowUpdatingEventHandler builder = (DB2RowUpdatingEventHandler)CommandBuilder.FindBuilder(handler);
          if (null != builder)
            Events.RemoveHandler(EventRowUpdating, builder);
        }
        Events.AddHandler(EventRowUpdating, value);
      }
      remove
      {
        Events.RemoveHandler(EventRowUpdating, value);
      }
    }

    /// <summary>
    /// Initializes a new instance of the DB2RowUpdatedEventArgs class.
    /// </summary>
    /// <returns>Returns the value of newly initialized object.</returns>
    /// <param name="dataRow">The DataRow sent through an Update. </param>
    /// <param name="command">The Command executed during Update</param>
    /// <param name="statementType">The type of SQL statement executed.</param>
    /// <param name="tableMapping">The DataTableMapping sent through an Update. </param>
    protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) {
      // Returning the DB2-specific type is what lets OnRowUpdated pass its type test and call
      // handlers.
      return new DB2RowUpdatedEventArgs(dataRow, command, statementType, tableMapping);
    }

    /// <summary>
    /// Initializes a new instance of the DB2RowUpdatingEventArgs class.
    /// </summary>
    /// <returns>Returns the value of newly initialized object.</returns>
    /// <param name="dataRow">The DataRow to Update.</param>
    /// <param name="command">The Command to execute during Update.</param>
    /// <param name="statementType">The type of SQL statement to execute.</param>
    /// <param name="tableMapping">The DataTableMapping to use during update.</param>
    protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping) {
      // Returning DB2RowUpdatingEventArgs is what lets OnRowUpdating pass its type test and call
      // handlers.
      return new DB2RowUpdatingEventArgs(dataRow, command, statementType, tableMapping);
    }

    /// <summary>
    /// Raise the RowUpdated event.
    /// </summary>
    /// <param name="value">The DB2RowUpdatedEvent to raise.</param>
    protected override void OnRowUpdated(RowUpdatedEventArgs value) {
      bool bTrace = DB2Trace.IsTraceOn();
      ulong TRACE_WORD = 0;
      if (bTrace) DB2Trace.PDEntry(446825596u);
      DB2RowUpdatedEventHandler handler = (DB2RowUpdatedEventHandler)Events[EventRowUpdated];
      // Handlers are called only for DB2RowUpdatedEventArgs. CreateRowUpdatedEvent always produces
      // that type, so the test fails only for arguments built elsewhere, and those are dropped
      // without notice.
      if ((null != handler) && (value is DB2RowUpdatedEventArgs))
      {
        handler(this, (DB2RowUpdatedEventArgs)value);
      }
      if (bTrace) DB2Trace.PDExit(446825596u, 0, TRACE_WORD);
    }

    /// <summary>
    /// Raise the RowUpdating event.
    /// </summary>
    /// <param name="value">The DB2RowUpdatingEvent to raise.</param>
    protected override void OnRowUpdating(RowUpdatingEventArgs value) {
      DB2RowUpdatingEventHandler handler = (DB2RowUpdatingEventHandler)Events[EventRowUpdating];
      // Same rule as OnRowUpdated: arguments of any other type reach no handler.
      if ((null != handler) && (value is DB2RowUpdatingEventArgs))
      {
        handler(this, (DB2RowUpdatingEventArgs)value);
      }
    }

    /// <summary>
    /// Returns the Transact-SQL statement, connection, and stored procedure args.
    /// </summary>
    /// <value>
    /// An array of <b>IDataParameter</b> objects that were set in the <see cref="SelectCommand">SelectCommand</see> property of the <b>DB2DataAdapter</b>. 
    /// </value>
    /// <remarks>
    /// You do not need to call this to set parameters, it's required by .NET framework. 
    /// To set parameters, use the <b>SelectCommand</b> property. <b>GetFillParameters</b> is implemented to 
    /// guarantee that the <b>DB2DataAdapter</b> is compatible with other .NET framework data providers.
    /// </remarks>
    /// 
    public override IDataParameter[] GetFillParameters() {
      DB2Trace.ApiEntry(136);
      IDataParameter[] param;
      // The base builds the array from SelectCommand's parameters; this override only adds tracing
      // around it.
      param = base.GetFillParameters();
      DB2Trace.ApiRetcode(136);
      return param;
    }

    /// <summary>
    /// Creates a new DataTableMappingCollection.
    /// </summary>
    /// <returns>The DataTableMappingCollection used for the associated data table.</returns>
    protected override DataTableMappingCollection CreateTableMappings()
    {
      DB2Trace.ApiEntry(141);
      DataTableMappingCollection DTMC = base.CreateTableMappings();
      DB2Trace.ApiRetcode(141);
      return DTMC;
    }

    /// <summary>
    /// Populates a System.Data.DataSet with values.
    /// </summary>
    /// <returns>
    /// The number of rows successfully added to or refreshed in the Datatable.
    /// </returns>
    /// <param name="dataset">System.Data.DataSet to fill with records andif necessary, schema.</param>
    public override int Fill(DataSet dataset) {
      DB2Trace.ApiEntry(133);
      int retVal=base.Fill(dataset);
      DB2Trace.ApiRetcode(133, retVal);
      return retVal;
    }

    /// <summary>
    /// Adds or refreshes rows in the System.Data.DataSet using the rows read from the given data reader.
    /// </summary>
    /// <returns>Returns the number of rows successfully added to or refreshed in the DataSet. This does not include rows affected by statements that do not return rows.</returns>
    /// <param name="dataset">System.Data.DataSet to fill with records andif necessary, schema.</param>
    /// <param name="srcTable">Name of the source table to use for table mapping.</param>
    /// <param name="dataReader">The data reader to read the rows from.</param>
    /// <param name="startRecord">Zero-based record number to start with.</param>
    /// <param name="maxRecords">Maximum number of records to retrieve.</param>
    protected override int Fill(DataSet dataset, string srcTable, IDataReader dataReader, int startRecord, int maxRecords) {
      DB2Trace.ApiEntry(193);
      int retVal = base.Fill(dataset, srcTable, dataReader, startRecord, maxRecords);
      DB2Trace.ApiRetcode(193, retVal);
      return retVal;
    }

    /// <summary>
    /// Adds a System.Data.DataTable to the System.Data.DataSet and configures its schema to match that of the data source.
    /// </summary>
    /// <returns>A reference to a collection of <see cref="DataTable">DataTable</see> objects that were added to the <see cref="DataSet">DataSet</see>.</returns>
    /// <param name="dataset">The System.Data.DataSet in which to place the retrieved schema.</param>
    /// <param name="schematype">One of the System.Data.SchemaType values that specify how to insert the schema.</param>
    public override DataTable[] FillSchema(DataSet dataset, SchemaType schematype) {
      DataTable[] retVal = null;
      bool bTrace = DB2Trace.IsTraceOn();
      ulong TRACE_WORD = 0;
      if (bTrace) DB2Trace.PDEntry(446890118u);
      // Unlike Fill and Update, no count is traced here; the exit record always carries 0.
      retVal = base.FillSchema(dataset, schematype);
      if (bTrace) DB2Trace.PDExit(446890118u, 0, TRACE_WORD);
      return retVal;
    }

    /// <summary>
    /// Calls the INSERT, UPDATE, or DELETE SQL statements for each inserted,updated, or deleted row in the specified System.Data.DataSet.
    /// </summary>
    /// <returns>The number of rows successfully updated.</returns>
    /// <param name="dataset">The System.Data.DataSet to be inserted, updated, or deleted in the data source.</param>
    public override int Update(DataSet dataset) {
      int retVal = 0;
      bool bTrace = DB2Trace.IsTraceOn();
      ulong TRACE_WORD = 0;
      if (bTrace) DB2Trace.PDEntry(446890119u);
      // Update is refused while the select connection has a chain started. The check runs before
      // base.Update, so no row is sent. A null SelectCommand, or a command with no connection,
      // skips the check and the update goes ahead.
      if (SelectCommand != null &&
        SelectCommand.Connection != null &&
        SelectCommand.Connection._bChainStarted)
        throw ADP.UpdateNotSupportedWhenChainingOn();
      retVal = base.Update(dataset);
      // The row count from base.Update goes into the exit trace.
      if (bTrace) DB2Trace.PDExit(446890119u, retVal, TRACE_WORD);
      return retVal;
    }
    /// <summary>
    ///  Releases resources used by the DB2DataAdapter.
    ///  <para>
    ///  Commands that are marked to be disposed together with the adapter are disposed, and the update batch lock on the select connection is released.
    ///  </para>
    /// </summary>
    /// <param name="bDisposing">true when the dispose method is explicitly called by the application; false when it is called through the finalizer.</param>
    protected override void Dispose(bool bDisposing)
    {
      DB2Trace.ApiEntry(146);
      // Only commands flagged to go with the adapter are disposed; the rest stay alive for whoever
      // else holds them. Nulling the field keeps a second Dispose call from disposing the same
      // command twice.
      if ((null != cmdInsert) && cmdInsert.DisposeOnAdapterDisposeInternal)
      {
        cmdInsert.Dispose();
        cmdInsert = null;
      }

      if ((null != cmdDelete) && cmdDelete.DisposeOnAdapterDisposeInternal)
      {
        cmdDelete.Dispose();
        cmdDelete = null;
      }
      if ((null != cmdUpdate) && cmdUpdate.DisposeOnAdapterDisposeInternal)
      {
        cmdUpdate.Dispose();
        cmdUpdate = null;
      }
      // The update batch lock is cleared before the select command may be disposed and nulled
      // below, because afterwards the path to its connection would be gone. The lock is cleared
      // even when the command itself is kept.
      if ((null != cmdSelect) && (null != cmdSelect.Connection))
      {
        cmdSelect.Connection._bLockedbyUpdateBatch = false;
      }
      if ((null != cmdSelect) && cmdSelect.DisposeOnAdapterDisposeInternal)
      {
        cmdSelect.Dispose();
        cmdSelect = null;
      }
      // The base call comes last, so the component is torn down only after its commands are
      // handled.
      base.Dispose(bDisposing);
      DB2Trace.ApiRetcode(146);
    }

    /// <summary>
    /// Default DB2Command for issuing SELECT statements to the database.
    /// </summary>
    private DB2Command cmdSelect = null;

    /// <summary>
    /// Default DB2Command for issuing INSERT statements to the database.
    /// </summary>
    private DB2Command cmdInsert = null;

    /// <summary>
    /// Default DB2Command for issuing UPDATE statements to the database.
    /// </summary>
    private DB2Command cmdUpdate = null;

    /// <summary>
    /// Default DB2Command for issuing DELETE statements to the database.
    /// </summary>
    private DB2Command cmdDelete = null;

    /// <summary>
    /// Shape of the selected data
    /// </summary>
    private string _selectShape = null;

    internal int m_iUpdateBatchSize = 1;
  }
}
