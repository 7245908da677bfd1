using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Security.Permissions;
using System.Transactions;
using System.Windows.Forms;

namespace IBM.Data.Prireria
{
  // DataAdapter -
  /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter"]/*' />	
  [DefaultEvent("RowUpdated")]
  [Designer("IBM.Data.Tools.db2vcmui.gui.IfxDataAdapterDesigner, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208")]
  public sealed class IfxDataAdapter : DbDataAdapter, IDbDataAdapter, IDataAdapter
  {
    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.IfxDataAdapter"]/*' />	
    public IfxDataAdapter()
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446890122);
      }

      // For performance, suppress inherited Dispose() method
      //
      GC.SuppressFinalize(this);

      if ( trace )
      {
        IfxTrace.PDExit(446890122, 0, dpid);
      }
    } //IfxDataAdapter

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.IfxDataAdapter1"]/*' />	
    public IfxDataAdapter(IfxCommand selectCommand)
    {
      IfxTrace.ApiEntry(139);

      // For performance, suppress inherited Dispose() method
      //
      GC.SuppressFinalize(this);

      SelectCommand = selectCommand;

      IfxTrace.ApiRetcode(139);
    } //IfxDataAdapter

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.IfxDataAdapter2"]/*' />	
    public IfxDataAdapter(string selectCommandText, IfxConnection selectConnection)
    {
      IfxTrace.ApiEntry(140);

      // For performance, suppress inherited Dispose() method
      //
      GC.SuppressFinalize(this);

      SelectCommand = new IfxCommand(selectCommandText, selectConnection);

      IfxTrace.ApiRetcode(140);
    } //IfxDataAdapter

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.IfxDataAdapter3"]/*' />	
    public IfxDataAdapter(string selectCommandText, string selectConnectionString)
    {
      IfxTrace.ApiEntry(141);

      // For performance, suppress inherited Dispose() method
      //
      GC.SuppressFinalize(this);

      SelectCommand =
        new IfxCommand(selectCommandText, new IfxConnection(selectConnectionString));

      IfxTrace.ApiRetcode(141);
    } //IfxDataAdapter

    // TableMappings
    // 
    // no documentation in MS doc (appears to match DbDataAdapter).

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.TableMappings"]/*' />	
    [Editor("IBM.Data.Tools.db2vcmui.gui.IBMVSIfxTblMappingEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208",
            typeof(System.Drawing.Design.UITypeEditor))]
    public new DataTableMappingCollection TableMappings
    {
      get
      {
        IfxTrace.ApiEntry(439);

        try
        {
          return base.TableMappings;
        }
        finally
        {
          IfxTrace.ApiRetcode(439);
        }
      } //get
    } //TableMappings

    // DeleteCommand (property)
    //
    private IfxCommand cmdDelete = null;

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.DeleteCommand"]/*' />	
    [IfxCategory("DataCategory_Update")]
    [IfxDescription("DbDataAdapter_DeleteCommand")]
    [DefaultValue((string)null)]
    public IfxCommand DeleteCommand
    {
      get
      {
        bool trace = IfxTrace.IsTraceOn();
        ulong dpid = 0;
        if ( trace )
        {
          IfxTrace.PDEntry(446890158);
        }

        if ( trace )
          IfxTrace.PDExit(446890158, 0, dpid);
        return cmdDelete;
      } //get
      set
      {
        bool trace = IfxTrace.IsTraceOn();
        ulong dpid = 0;
        if ( trace )
        {
          IfxTrace.PDEntry(446890159);
        }

        cmdDelete = value;

        if ( trace )
          IfxTrace.PDExit(446890159, 0, dpid);
      } //set
    } //DeleteCommand

    IDbCommand IDbDataAdapter.DeleteCommand
    {
      get
      {
        IfxTrace.ApiEntry(182);
        IfxTrace.ApiRetcode(182);

        return cmdDelete;
      } //get

      set
      {
        IfxTrace.ApiEntry(183);
        // The cast throws InvalidCastException when the interface setter is given a command of
        // another provider; null passes through.
        DeleteCommand = (IfxCommand)value;
        IfxTrace.ApiRetcode(183);
      } //set
    } //IDbDataAdapter.DeleteCommand

    // InsertCommand (property)
    //
    private IfxCommand cmdInsert = null;

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.InsertCommand"]/*' />	
    [IfxCategory("DataCategory_Update")]
    [IfxDescription("DbDataAdapter_InsertCommand")]
    [DefaultValue((string)null)]
    public IfxCommand InsertCommand
    {
      get
      {
        bool trace = IfxTrace.IsTraceOn();
        ulong dpid = 0;
        if ( trace )
        {
          IfxTrace.PDEntry(446890160);
        }
        if ( trace )
          IfxTrace.PDExit(446890160, 0, dpid);

        return cmdInsert;
      } //get
      set
      {
        bool trace = IfxTrace.IsTraceOn();
        ulong dpid = 0;
        if ( trace )
        {
          IfxTrace.PDEntry(446890161);
        }
        cmdInsert = value;
        if ( trace )
          IfxTrace.PDExit(446890161, 0, dpid);
      } //set
    } //InsertCommand

    IDbCommand IDbDataAdapter.InsertCommand
    {
      get
      {
        IfxTrace.ApiEntry(184);
        IfxTrace.ApiRetcode(184);

        return cmdInsert;
      } //get
      set
      {
        IfxTrace.ApiEntry(185);
        InsertCommand = (IfxCommand)value;
        IfxTrace.ApiRetcode(185);
      } //set
    } //IDbDataAdapter.InsertCommand

    // SelectCommand (property)
    //
    private IfxCommand cmdSelect = null;

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.SelectCommand"]/*' />	
    [DefaultValue((string)null)]
    [Category("Fill")]
    [IfxDescription("DbDataAdapter_SelectCommand")]
    public IfxCommand SelectCommand
    {
      get
      {
        IfxTrace.ApiEntry(180);
        IfxTrace.ApiRetcode(180);

        return cmdSelect;
      } //get
      set
      {
        IfxTrace.ApiEntry(181);

        cmdSelect = value;

        IfxTrace.ApiRetcode(181);
      } //value
    } //SelectCommand

    IDbCommand IDbDataAdapter.SelectCommand
    {
      get
      {
        IfxTrace.ApiEntry(188);
        IfxTrace.ApiRetcode(188);

        return cmdSelect;
      } //get
      set
      {
        IfxTrace.ApiEntry(189);
        SelectCommand = (IfxCommand)value;
        IfxTrace.ApiRetcode(189);
      } //set
    } //IDbDataAdapter.SelectCommand

    // UpdateCommand (property)
    //
    private IfxCommand cmdUpdate = null;

    /// <include file='doc\IfxDataAdapter.src' path='docs/doc[@for="IfxDataAdapter.UpdateCommand"]/*' />	
    [IfxCategory("DataCategory_Update")]
    [IfxDescription("DbDataAdapter_UpdateCommand")]
    [DefaultValue((string)null)]
    public IfxCommand UpdateCommand
    {
      get
      {
        IfxTrace.ApiEntry(178);
        IfxTrace.ApiRetcode(178);

        return cmdUpdate;
      } //get
      set
      {
        IfxTrace.ApiEntry(179);
        cmdUpdate = value;
        IfxTrace.ApiRetcode(179);
      } //set
    } //UpdateCommand

    IDbCommand IDbDataAdapter.UpdateCommand
    {
      get
      {
        IfxTrace.ApiEntry(186);
        IfxTrace.ApiRetcode(186);

        return cmdUpdate;
      } //get
      set
      {
        IfxTrace.ApiEntry(187);
        UpdateCommand = (IfxCommand)value;
        IfxTrace.ApiRetcode(187);
      } //set
    } //IDbDataAdapter.UpdateCommand

    /// <summary>
    /// Design-time only string carried through designer serialization; it is not read during Fill
    /// or Update here.
    /// </summary>
    private string _selectShape = null;
    [DesignOnly(true)]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public string SelectShape
    {
      get
      {
        IfxTrace.ApiEntry(386);
        IfxTrace.ApiData(386, 10, _selectShape);
        IfxTrace.ApiRetcode(386);
        return _selectShape;
      }
      set
      {
        IfxTrace.ApiEntry(387);
        IfxTrace.ApiData(387, 10, value);
        _selectShape = value;
        IfxTrace.ApiRetcode(387);
      }
    }

#region FromOleDB

    // UpdateBatchSize - overridden DbDataAdapter
    //
    internal int m_iUpdateBatchSize = 1;
    public override int UpdateBatchSize
    {
      get
      {
        bool trace = IfxTrace.IsTraceOn();
        ulong dpid = 0;
        if ( trace )
        {
          IfxTrace.PDEntry1(446891075, 13, 0, m_iUpdateBatchSize);
        }

        if ( trace )
          IfxTrace.PDExit(446891075, 0, dpid);
        return m_iUpdateBatchSize;
      } //get

      set
      {
        bool trace = IfxTrace.IsTraceOn();
        ulong dpid = 0;
        if ( trace )
        {
          IfxTrace.PDEntry1(446891076, 13, 0, value);
        }
        // Zero is accepted and passed to the base class, which treats it as an unlimited batch
        // size; only negative values are rejected. The default of 1 sends each row on its own.
        if ( value < 0 )
          throw ADP.ArgumentOutOfRange( "Update Batch size:" + value );
        m_iUpdateBatchSize = value;

        if ( trace )
          IfxTrace.PDExit(446891076, 0, dpid);
      } //set
    } //UpdateBatchSize
    
    // Events (property)
    //

    // no documentation in MS .NET SDK - use same as DataAdapter
    //
    private static readonly System.Object EventRowUpdated = new System.Object();

    // inherits documentation from base class - this member overrides DbDataAdapter.
    //
    public event IfxRowUpdatedEventHandler RowUpdated
    {
      add
      {
        Events.AddHandler(IfxDataAdapter.EventRowUpdated, value);
      }

      remove
      {
        Events.RemoveHandler(IfxDataAdapter.EventRowUpdated, value);
      }
    } //RowUpdated

    // no documentation in MS .NET SDK - use same as DataAdapter
    //
    private static readonly System.Object EventRowUpdating = new System.Object();

    // inherits documentation from base class - this member overrides DbDataAdapter.
    //
    public event IfxRowUpdatingEventHandler RowUpdating
    {
      add
      {
        IfxRowUpdatingEventHandler handler =
          (IfxRowUpdatingEventHandler)base.Events[ EventRowUpdating ];

        // A command builder subscribes its own handler; when a second builder attaches, the
        // earlier builder's handler is removed so only one builder generates commands for this
        // adapter.
        if ( handler != null && value.Target is CommandBuilder )
        {
          IfxRowUpdatingEventHandler builder =
            (IfxRowUpdatingEventHandler)
            CommandBuilder.FindBuilder( handler );

          if ( null != builder )
          {
            base.Events.RemoveHandler( IfxDataAdapter.EventRowUpdating,
              builder );
          } //if
        } //if
        
        Events.AddHandler( IfxDataAdapter.EventRowUpdating, value );
      } //add

      remove
      {
        Events.RemoveHandler(IfxDataAdapter.EventRowUpdating, value);
      } //remove
    } //RowUpdating

    // Construct RowUpdatedEventArgs
    //
    // no documentation in MS .NET SDK for many of the ordered methods;
    // descriptions here match DbDataAdapter.
    //
    protected override RowUpdatedEventArgs CreateRowUpdatedEvent(
      DataRow dataRow,
      IDbCommand command,
      StatementType statementType,
      DataTableMapping tableMapping )
    {
      return new IfxRowUpdatedEventArgs( dataRow, command, statementType,
        tableMapping );
    } //CreateRowUpdatedEvent

    // Construct RowUpdatingEventArgs
    //
    protected override RowUpdatingEventArgs CreateRowUpdatingEvent(
      DataRow dataRow,
      IDbCommand command,
      StatementType statementType,
      DataTableMapping tableMapping )
    {
      return new IfxRowUpdatingEventArgs( dataRow, command, statementType,
        tableMapping );
    } //CreateRowUpdatingEvent

    // OnRowUpdated (method)
    //
    protected override void OnRowUpdated( RowUpdatedEventArgs value )
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825601);
      }
      IfxRowUpdatedEventHandler handler =
        ( IfxRowUpdatedEventHandler ) base.Events[ EventRowUpdated ];

      if ( null != m_commandSet )
      {
        // An error raised while chaining is held on the command set until the next RowUpdated
        // event; it is attached only when the event has no error of its own and is cleared so it
        // is reported once.
        if ( m_commandSet._chainException != null && value.Errors == null )
        {
          if ( trace )
          {
            dpid |= 0x01;
          }
          value.Errors = m_commandSet._chainException;
          m_commandSet._chainException = null;

          value.Status = UpdateStatus.ErrorsOccurred;
        } //if
      }

      if ( null != handler && value is IfxRowUpdatedEventArgs )
      {
        handler( this, ( IfxRowUpdatedEventArgs ) value );
      } //if

      // With ContinueUpdateOnError off, the error stops the whole update; the connection lock is
      // cleared first because TerminateBatching will not run once this throws.
      if ( null != m_commandSet && value.Errors != null
          && !ContinueUpdateOnError )
      {
        if ( trace )
        {
          dpid |= 0x02;
        }
        // update aborted due to error
        // throw to match Oracle provider
        // unlock connection as 'finally' won't execute if we stop adapter
        m_commandSet.m_conn._bLockedbyUpdateBatch = false;
        throw value.Errors;
      }

      if ( trace )
        IfxTrace.PDExit(446825601, 0, dpid);
    } //OnRowUpdated

    // OnRowUpdating (method)
    //
    // no documentation in MS .NET SDK - use same as DataAdapter
    //
    protected override void OnRowUpdating( RowUpdatingEventArgs value )
    {
      // get handler to event
      IfxRowUpdatingEventHandler handler =
        ( IfxRowUpdatingEventHandler ) base.Events[ EventRowUpdating ];

      // check that there is a subscriber to the event and that the args are ours.
      if ( null != handler && value is IfxRowUpdatingEventArgs )
      {
        handler( this, ( IfxRowUpdatingEventArgs ) value );
      }
    } //OnRowUpdating

#endregion FromOleDB

    // Miscellaneous
    // Fill (method)
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    public override int Fill( DataSet dataset )
    {
      IfxTrace.ApiEntry(114);

      int retVal = base.Fill( dataset );

      IfxTrace.ApiRetcode(114, retVal);

      return retVal;
    } //Fill

    // Fill (method)
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    protected override int Fill( DataSet dataset, string srcTable,
      IDataReader dataReader, int startRecord, int maxRecords )
    {
      IfxTrace.ApiEntry(173);

      int retVal = base.Fill( dataset, srcTable, dataReader, startRecord,
        maxRecords );

      IfxTrace.ApiRetcode(173, retVal);

      return retVal;
    } //Fill

    // FillSchema (method)
    // Expanded from base version
    //
    public override DataTable[] FillSchema( DataSet dataset,
      SchemaType schematype )
    {
      DataTable[] retTable = null;

      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446890119);
      }

      // stored procedures need special behavior
      //
      if ( SelectCommand.CommandType == CommandType.StoredProcedure )
      {
        if ( trace )
        {
          dpid |= 0x02;
        }

        IfxCommand pCmd = SelectCommand;
        IfxConnection pConn = SelectCommand.Connection;

        object oDS = null;
        // When called by the design tools, ask the tools' provider factory
        // to derive the result sets of the stored procedure.
        bool bToolsGo = (IfxConnPool._iIsCalledbyTools == 1);  // we have to do the tools schema course of action

        if ( !bToolsGo )
          retTable = base.FillSchema( dataset, schematype ); // not called by the tools, just use the default behaviour.
        else
        {
          if ( trace )
          {
            dpid |= 0x04;
          }
          try
          {
            object[] Args = new object[2];
            Args[0] = "IBM.Data.Prireria";
            Args[1] = SelectCommand;
            if ( trace )
            {
              IfxTrace.PDData1(446824583, 150, 6, 0, "PROBE ONLY"); // Just an event for probes
            }
            // The factory is invoked with the provider's namespace name and the select command;
            // the result is used only if it is a DataSet, otherwise no tables are returned and
            // retTable stays null.
            oDS = IfxConnPool._ToolsProviderFactoryType.InvokeMember(IfxConnPool._ToolsDeriveResultSetsMethodName, System.Reflection.BindingFlags.InvokeMethod,
                null, IfxConnPool._ToolsProviderFactoryObject, Args);
          }
          catch (Exception ex)
          {
            if ( trace )
            {
              IfxTrace.PDData1(446824583, 911, 6, 0, ex.ToString());  // Just an event for probes
            }
            // Rethrowing with "throw ex" resets the stack trace to this method; the trace record
            // above keeps the full text of the original exception.
            throw ex;
          }

          DataSet TheDataSet = oDS as DataSet;
          
          if (TheDataSet != null)
          {
            if (trace)
            {
              dpid |= 0x08;
            }
            retTable = new DataTable[TheDataSet.Tables.Count];
            // A DataTable can belong to only one DataSet, so each table is removed from the
            // derived set before being added to the caller's; adding it first would throw.
            for (int ii = 0; ii < retTable.Length; ii++)
            {
              // move each table from the derived data set into the caller's data set
              retTable[ii] = TheDataSet.Tables[0];
              // Removing shifts the remaining tables down, so the next table to move is always at
              // index 0, and the loop runs over the count taken before any removal.
              TheDataSet.Tables.Remove(retTable[ii]);
              dataset.Tables.Add(retTable[ii]);
            }
          }
        }

      }
      else
      {
        retTable = base.FillSchema( dataset, schematype );
      }

      if ( trace )
        IfxTrace.PDExit(446890119, 0, dpid);
      return retTable;
    } //FillSchema

    // Update (method)
    //
    // no documentation in MS .NET SDK - use same as DataAdapter
    //
    public override int Update( DataSet dataset )
    {
      int count = 0;

      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446890120);
      }

      // Update is refused while chaining is active on the select connection, because chained
      // statements and batched updates share that connection.
      if ( SelectCommand != null &&
        SelectCommand.Connection != null &&
        SelectCommand.Connection._bChainStarted )
      {
        throw ADP.UpdateNotSupportedWhenChainingOn();
      }

      count = base.Update( dataset );

      if ( trace )
        IfxTrace.PDExit(446890120, count, dpid);

      return count;
    } //Update

    // GetFillParameters
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    public override IDataParameter[] GetFillParameters()
    {
      IfxTrace.ApiEntry(137);

      IDataParameter[] retc = base.GetFillParameters();

      IfxTrace.ApiRetcode(137);

      return retc;
    } //GetFillParameters

    // CreateTableMapping
    // 
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    protected override DataTableMappingCollection CreateTableMappings()
    {
      IfxTrace.ApiEntry(142);

      DataTableMappingCollection retMappings = base.CreateTableMappings();

      IfxTrace.ApiRetcode(142);

      return retMappings;
    } //CreateTableMappings

    // Dispose (method)
    //
    // no documentation in MS .NET SDK - use same as DataAdapter
    //
    protected override void Dispose( bool bDisposing )
    {
      IfxTrace.ApiEntry(147);

      // The insert/delete/update command object can no longer be treated
      // as autonomous when adapter is being disposed.
      //
      if ( cmdInsert != null && cmdInsert.DisposeOnAdapterDisposeInternal )
      {
        cmdInsert.Dispose();
        cmdInsert = null;
      } //cmdInsert

      if ( cmdDelete != null && cmdDelete.DisposeOnAdapterDisposeInternal )
      {
        cmdDelete.Dispose();
        cmdDelete = null;
      } //cmdDelete

      if ( cmdUpdate != null && cmdUpdate.DisposeOnAdapterDisposeInternal )
      {
        cmdUpdate.Dispose();
        cmdUpdate = null;
      } //cmdUpdate

      // unlock connection locked by update batching
      //
      if ( cmdSelect != null && cmdSelect.Connection != null )
      {
        cmdSelect.Connection._bLockedbyUpdateBatch = false;
      }

      if ( cmdSelect != null && cmdSelect.DisposeOnAdapterDisposeInternal )
      {
        cmdSelect.Dispose();
        cmdSelect = null;
      } //cmdSelect

      base.Dispose( bDisposing );

      IfxTrace.ApiRetcode(147);
    } //Dispose

#region UpdateBatch

    private IfxCommandSet m_commandSet = null;

    // UpdateBatch (methods)
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    protected override void InitializeBatching()
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825698);
      }

      // Batching is refused for one server type when the connection is enlisted in a distributed
      // transaction, and for any connection with chaining started.
      if ( ( SelectCommand.Connection.eServerType & IfxServerTypes.Ifx_390 ) == IfxServerTypes.Ifx_390 &&
        IfxConnPool.IsXAConnection( SelectCommand.Connection._dbcWrapper._pConn) )
    {
      throw ADP.NotSupported();
    }
    if ( SelectCommand.Connection._bChainStarted )
    {
      throw ADP.UpdateNotSupportedWhenChainingOn();
    }

    // A command set left from an earlier batch is disposed before a new one is created, so only
    // one set is bound to the connection at a time.
    if ( null != m_commandSet )
    {
      m_commandSet.Dispose();
    }
    m_commandSet = new IfxCommandSet( SelectCommand.Connection, this );


			if ( trace )
        IfxTrace.PDExit(446825698, 0, dpid);
		} //InitializeBatching

    // ****************************************************************************
    //
    // Function:	TerminateBatching ()
    //
    // Purpose:		Final cleanup.
    //				
    // ****************************************************************************
    protected override void TerminateBatching()
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825699);
      }

      if ( null != m_commandSet )
      {
        if ( trace )
        {
          dpid |= 0x01;
        }
        // The connection lock taken for update batching is released before the command set is
        // disposed; after this the adapter holds no command set.
        m_commandSet.m_conn._bLockedbyUpdateBatch = false;
        m_commandSet.Dispose();
        m_commandSet = null;
      }

      if ( trace )
        IfxTrace.PDExit(446825699, 0, dpid);
    } //TerminateBatching

    // AddToBatch (method)
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    protected override int AddToBatch( IDbCommand command )
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825700);
      }

      // if cmdtype is StoredProcedure, commandText is case-sensitive and can't contain parameters.
      // so, check for cmdText not containing "CALL"
      string cmdTextUpper = command.CommandText.Trim().ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
      // Batching accepts only plain text statements; stored procedure calls, whether by command
      // type or by text beginning with CALL after trimming and upper-casing, are rejected.
      if ( command.CommandType != CommandType.Text ||
        cmdTextUpper.StartsWith("CALL") )
      {
        // Odd but matches MS code (actually thrown in CommandSet.Append())...
        //
        throw ADP.InvalidCommandType( command.CommandType );
      } //if

      // m_commandSet exists only between InitializeBatching and TerminateBatching; calling this
      // outside that window throws a NullReferenceException.
      int iRet = m_commandSet.Append( ( IfxCommand )command );

      if ( trace )
      {
        IfxTrace.PDExit1(446825700, 0, dpid, 13, 0, iRet);
      }

      return iRet;
    } //AddToBatch

    // ExecuteBatch (method)
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    protected override int ExecuteBatch()
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825701);
      }

      int iRet = m_commandSet.Execute();

      if ( trace )
        IfxTrace.PDExit(446825701, 0, dpid);
      return iRet;
    } //ExecuteBatch

    // GetBatchedParameter
    //
    // no documentation in MS .NET SDK - use same as DbDataAdapter
    //
    protected override IDataParameter GetBatchedParameter( int commandIdentifier,
      int parameterIndex )
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825702);
      }

      if ( trace )
        IfxTrace.PDExit(446825702, 0, dpid);
      // Parameters of batched commands cannot be read back individually, so output values are not
      // returned per row when batching.
      throw ADP.NotSupported();
    } //GetBatchedParameter

    // ClearBatch
    //
    // no documentation in MS .NET SDK - use same as DataAdapter
    //
    protected override void ClearBatch()
    {
      bool trace = IfxTrace.IsTraceOn();
      ulong dpid = 0;
      if ( trace )
      {
        IfxTrace.PDEntry(446825703);
      }

      m_commandSet.Clear();

      if ( trace )
        IfxTrace.PDExit(446825703, 0, dpid);
    } //ClearBatch

#endregion UpdateBatch

  } //IfxDataAdapter

#region Limited Designer

  /// <summary>
  /// Design-time verbs here only show a message box; the adapter's Designer attribute names a
  /// different designer type.
  /// </summary>
  internal class IfxDataAdapterDesignerOld : ComponentDesigner
  {
    public IfxDataAdapterDesignerOld()
      : base()
    {
    }

    public override void Initialize( IComponent component )
    {
      base.Initialize( component );
    }

    public override DesignerVerbCollection Verbs
    {
      get
      {
        // The verb collection is built once on first request and the same instance is returned
        // afterwards.
        if ( m_verbs == null )
        {
          m_verbs = new DesignerVerbCollection();
          
          m_verbs.Add( new DesignerVerb("Configure Data Adapter...", 
                      new EventHandler(OnConfigureAdapter) ) );
          m_verbs.Add( new DesignerVerb("Generate Dataset ...", 
                      new EventHandler(OnGenerateDataset) ) );
          m_verbs.Add( new DesignerVerb("Preview Data...", 
                      new EventHandler(OnPreviewData) ) );
          
        }
        return m_verbs;
      }
    }

    private void OnConfigureAdapter( object sender, EventArgs e )
    {
      IfxDataAdapter da = (IfxDataAdapter)Component;
      
      MessageBox.Show("OnConfigureAdapter", "IfxDataAdapterDesigner");
    }

    private void OnGenerateDataset( object sender, EventArgs e )
    {
      MessageBox.Show("OnGenerateDataset", "IfxDataAdapterDesigner");
    }

    private void OnPreviewData( object sender, EventArgs e )
    {
      IfxDataAdapter da = (IfxDataAdapter)Component;

      MessageBox.Show("OnPreviewData", "IfxDataAdapterDesigner");
    }

    private DesignerVerbCollection m_verbs = null;
  } // class IfxDataAdapterDesignerOld

#endregion Limited Designer

#region CLI code stuff

  // CLI_FetchInfo (structure)
  //
  internal struct CLI_FetchInfo
  {
    internal IntPtr rgRowHandles;   // Points to array of row handles
    internal byte fIsScrollable;    // TRUE if scrollable
    internal byte fLastCSMPositionRemembered;
    internal int uiRowsFetched;     // Array entries in use in rgRowHandles
    internal int bfFlags;
    internal long iRowsLastRequested;
    internal int eLastFetchedBy;
    internal int uiRowsFetchByGetRowsAt;
    internal int uiRowsObtained;
    internal int bfRowStatus;

    internal void Initialize( bool scrollable )
    {
      rgRowHandles = ( IntPtr.Zero ); // NULL
      fLastCSMPositionRemembered = 0; // FALSE
      uiRowsFetched = 0;
      iRowsLastRequested = 0;
      eLastFetchedBy = 0;
      uiRowsFetchByGetRowsAt = 0;
      uiRowsObtained = 0;
      bfRowStatus = 0;
      fIsScrollable = ( byte ) ( scrollable ? 1 : 0 );
      // All counters start at zero; bfFlags starts at 1 and fIsScrollable stores the bool as 1 or
      // 0 for the native fetch structure.
      bfFlags = 1;
    } //Initialize
  } // CLI_FetchInfo


  // IfxFetchScrollParameters
  //
  internal struct IfxFetchScrollParameters
  {
    #region Versioned SQLFetchScroll_ARGS

  	/// <summary>
  	/// Field order and types form the layout passed to native code; reordering or resizing them
  	/// changes the structure the native side reads.
  	/// </summary>
  	internal Int32 iSize;
    internal Byte bSkipDeleted;
    internal short sFetchType;
    internal Int32 iRowsToFetch;
    internal UInt64 iDataBufferSize;
    internal IntPtr hStmt;
    internal unsafe byte* pDataBuffer;
    internal IntPtr hRow;
    internal Int64 lRowsOffset;

    internal CLI_FetchInfo fetchInfo;

#endregion Versioned SQLFetchScroll_ARGS

    internal int IsEOF
    {
      get
      {
        // Absolute fetches and relative fetches with a non-negative offset report 1; First, Last,
        // negative relative offsets and any other type report 0.
        switch ( (FetchType) sFetchType )
        {
          case FetchType.First:
          case FetchType.Last:
            return 0;

          case FetchType.Absolute:
            return 1;


          case FetchType.Relative:
            if ( lRowsOffset >= 0 )
              return 1;
            return 0;

          default:
            return 0;
        }
      }
    }
  }

#endregion CLI code stuff
}
