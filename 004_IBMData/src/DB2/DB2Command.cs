using System;
using System.IO;
using System.Text;
using System.Resources;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Threading;
using System.Reflection;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.ComponentModel;
using System.Text.RegularExpressions;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Represents a DB2 stored procedure or a SQL statement to be executed against a DB2 database.
    /// </summary>
    [Designer(typeof(DB2CommandDesigner))]
	public sealed partial class DB2Command : DbCommand, ICloneable, IDbCommand
	{
		bool						_canceling = false;				// SQLCancel has been called for this stmt

		internal						bool _isPrepared = false;
		internal						string _cmdText;			// used externally
		internal						DB2Connection _connection;
		private							DB2Transaction transaction;
		private							DB2DataDescriptor m_readerColInfoDD;
		private							WeakReference weakDataReaderReference;
		private							int commandTimeout = ADP.DefaultCommandTimeout;
		internal						int m_iUpdateBatchSize = 1;
		internal						bool _bIsXmlCommand = false;
		private bool _bNamedParamEnabled = true;
		internal ArrayList _namedParamList = null;
		private string _szAdjustedCommandText = null;
		internal bool _bRetValFound = false;
		// CommandType default same as ADO.Net's CommandType.Text
		private CommandType commandType = CommandType.Text;
		private UpdateRowSource updatedRowSource = UpdateRowSource.Both;

		private							IntPtr _pool = IntPtr.Zero;
		private bool bDisposeOnAdapterDispose = false;
		internal						bool _bCreatedAsVisible = false;
		internal						string _xmlRoot = null;
		internal						bool _dataReaderOpen = false;

		// Needed for keeping track of statement handle resource.
		internal						CMDWrapper _cmdWrapper = null;
		private IntPtr _hdesc = IntPtr.Zero;

		private DB2ParameterCollection _parameterCollection;
		private ConnectionState cmdState = ConnectionState.Closed;

		// Input Streaming Array Chaining
		internal						byte[] _InputStreamingBuffer = null;
		internal						bool m_bOutputParamUseDB2Type = false;
		internal						int m_iRowsAffected = -1;
		internal						int _inputStreamingBufferLen = 4096;

		internal						IntPtr StatementHandle
										{
			get { return this._cmdWrapper._stmt; }
			set { this._cmdWrapper._stmt = value; }
		}

		internal						DB2DataDescriptor ReaderColumnDDInfo
										{
			get { return this.m_readerColInfoDD; }
			set { m_readerColInfoDD = value; }
		}

		// Results of Prepare or ParameterizedExecute Calls
		internal						DB2CmdProperty _cmdProperty;

		// Statement type found by ScanCommandText (AdjustedCommandText).
		internal DB2StmtType _stmtType = DB2StmtType.Undefined;
		// Number of rows bound from each parameter's array value; 0 binds single values.
		public int ArrayBindCount { get; set; }
		// "off" or "literals" asks the server to switch the statement concentrator for this command;
		// _szStatementConcentratorCLI is the value already in force at the call-level interface.
		public string StatementConcentrator { get; set; }
		internal string _szStatementConcentratorCLI = String.Empty;
		internal bool cscIsStartTimerCalled;
		// Set by the data adapter for ConflictOption.CompareRowVersion.
		internal bool RequestOptLockColumns;
		// None: the connection's FitHighPrecisionType applies.
		internal CS_FitHighPrecisionType _kwFitHighPrecisionType = CS_FitHighPrecisionType.None;
		internal CS_FitHighPrecisionType eFitHighPrecisionType => _kwFitHighPrecisionType != CS_FitHighPrecisionType.None || _connection == null ? _kwFitHighPrecisionType : _connection._connSettings._kwFitHighPrecisionType;
		internal bool _bRetrieveXmlInBinaryFormat => _connection != null && _connection._connSettings._bRetrieveXmlInBinaryFormat;
		// Until set on the command, the connection's EnableExtendedIndicators applies.
		private bool _bEnableExtendedIndicators;
		internal bool EnableExtendedIndicatorsSet;
		public bool EnableExtendedIndicators
		{
			get { return EnableExtendedIndicatorsSet || _connection == null ? _bEnableExtendedIndicators : _connection.EnableExtendedIndicators; }
			set { _bEnableExtendedIndicators = value; EnableExtendedIndicatorsSet = true; }
		}
		// Rows fetched per block by readers of this command that set no value of their own.
		private int _iBlockForNRows;
		public int BlockForNRows
		{
			get { return _iBlockForNRows; }
			set
			{
				if (value < 0)
					throw ADP.Argument(new DB2Resources().GetString("BlockForNRows_WrongValue"));
				_iBlockForNRows = value;
			}
		}
		// Set by the EF provider for the commands it builds.
		internal bool bEFCaller;
		internal bool AllowBooleanInputInParameters;
		internal Dictionary<int, TypeCode> OverrideColumnReturnTypes { get; set; }
		internal List<String> ReplaceParametersWithValues { get; set; }
		internal String[] RowsToSkipAndLimit { get; set; }

		public override bool DesignTimeVisible
		{
			get { return _bCreatedAsVisible; }
			set { _bCreatedAsVisible = value; }
		}

		/// <summary>
		/// Initializes a new DB2Command object.
		/// </summary>
		public DB2Command() : base()
        {
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446824451u);

			// exit function (return nothing)
			if (bIsTraceOn)
				DB2Trace.PDExit(446824451u, 0, iTimerOn);
        }

		/// <summary>
		/// Initializes a new DB2Command object with the given text.
		/// </summary>
		/// <param name="cmdText">The text of the command.</param>
		public DB2Command(String cmdText) : base()
        {
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446824452u);

			// set the commandtext string to the cmd object
			this.CommandText = cmdText;

			// exit function (return nothing)
			if (bIsTraceOn)
				DB2Trace.PDExit1(446824452u,
             		        	0,
								iTimerOn,
								5u,
								0,
								CommandText);
        }

		/// <summary>
		/// Initializes a new DB2Command object with the given text and DB2Connection.
		/// </summary>
		/// <param name="cmdText">The text of the command.</param>
		/// <param name="connection">The DB2Connection that the command will be associated with.</param>
		public DB2Command(String cmdText, DB2Connection connection) : base()
        {
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446824453u);

			// set the commandtext string to the cmd object
			this.CommandText = cmdText;

			this.Connection = connection;

			// exit function (return nothing)
			if (bIsTraceOn)
				DB2Trace.PDExit1(446824453u,
             		        	0,
								iTimerOn,
								5u,
								0,
								CommandText);
        }

		/// <summary>
		/// Initializes a new DB2Command object with the given text, DB2Connection and DB2Transaction.
		/// </summary>
		/// <param name="cmdText">The text of the command.</param>
		/// <param name="connection">The DB2Connection that the command will be associated with.</param>
		/// <param name="transaction">The DB2Transaction in the context under which the command will be executed.</param>
		public DB2Command(String cmdText, DB2Connection connection, DB2Transaction transaction) : base()
        {
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446824454u);

			// set the commandtext string to the cmd object
			this.CommandText = cmdText;

			this.Connection = connection;

            this.Transaction = transaction;

			// exit function (return nothing)
			if (bIsTraceOn)
				DB2Trace.PDExit1(446824454u,
            		        	0,
								iTimerOn,
								5u,
								0,
								CommandText);
        }

		/// <summary>
		/// Called to release resources when they are no longer needed
		/// </summary>
		private void DisposeDeadDataReader()
		{
			// Cleans up only while a reader is still marked as fetching and its weak reference
			// shows it has been collected. Both statements are closed, then the command is marked
			// closed.
			if (cmdState == ConnectionState.Fetching && weakDataReaderReference != null && !weakDataReaderReference.IsAlive)
			{
				if (_cmdWrapper != null)
				{
					if (_cmdWrapper._stmt != (IntPtr)0)
						UnsafeNativeMethods.DB232.SQLFreeStmt(_cmdWrapper._stmt, 0);
					if (_cmdWrapper._keyinfostmt != (IntPtr)0)
						UnsafeNativeMethods.DB232.SQLFreeStmt(_cmdWrapper._keyinfostmt, 0);
				}
				CloseFromDataReader();
			}
		}

		private void DisposeDataReader()
		{
			if (weakDataReaderReference != null)
			{
				IDisposable dataReader = (IDisposable)weakDataReaderReference.Target;
				if (dataReader != null && weakDataReaderReference.IsAlive)
					dataReader.Dispose();
				CloseFromDataReader();
			}
		}

		/// <summary>
		/// Called to release resources when they are no longer needed
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry1(446889999u, 32u, 0, disposing);

			try
			{
				if (disposing)
				{
					DB2DataReader pDataReader = null;
					if (weakDataReaderReference != null)
					{
						DB2DataReader dataReader = (DB2DataReader)weakDataReaderReference.Target;
						if (weakDataReaderReference.IsAlive)
							pDataReader = dataReader;
					}
					// While a reader is alive, disposal is passed to the reader under its mutex
					// and returns early. The statement handle and connection link are left for the
					// reader to release.
					if (pDataReader != null)
					{
						pDataReader._mutexDispose.WaitOne();
						pDataReader.OnTermDisposeCommand();
						pDataReader._mutexDispose.ReleaseMutex();
						return;
					}

					transaction = null;

					// This following check is introduced to take care of the case when command is disposed of before connection.
					if (this._connection != null)
					{
						this._connection.RemoveCommand(this);
						this._connection = null;
					}

					// close only when the dataReader is closed
					if (pDataReader == null && _cmdWrapper != null)
					{
						_cmdWrapper.DismissStatement(true);
					}
				}

				_cmdWrapper = null;
				_parameterCollection = null;
				_hdesc = IntPtr.Zero;
				_isPrepared = false;
				base.Dispose(disposing); // notify base classes
				GC.SuppressFinalize(this);
			}
			finally
			{
				// exit function (return nothing)
				if (bIsTraceOn)
					DB2Trace.PDExit(446889999u, 0, iTimerOn);
			}
		}

		internal						bool Canceling
										{
			get { return _canceling; }
			set { _canceling = value; }
		}

		internal						bool DataReaderOpen
										{
			get { return this._dataReaderOpen; }
			set { _dataReaderOpen = value; }
		}

		/// <summary>
		/// Gets or sets the text of the SQL statement to be executed.
		/// </summary>
        [
		System.ComponentModel.DefaultValue(""),
        DB2Description("DbCommand_CommandText"),
        DB2Category("DataCategory_Data"),
		RefreshProperties(RefreshProperties.All),
		Editor("IBM.Data.Tools.db2vcmui.gui.DB2CommandTextEditor, db2vcmui, Version =9.0.0.1, Culture=neutral, PublicKeyToken=d774f781c8d0f367", typeof(System.Drawing.Design.UITypeEditor))
        ]
		public override String CommandText
        {
            get
            {
				// Trace code must come before all others
				// enter function
				bool bIsTraceOn = DB2Trace.IsTraceOn();
				UInt64 iTimerOn = 0;
				if (bIsTraceOn)
					DB2Trace.PDEntry(446824455u);

				// exit function (return nothing)
				if (bIsTraceOn)
					DB2Trace.PDExit(446824455u, 0, iTimerOn);

				return _cmdText != null ? _cmdText : String.Empty;
			}
			set
			{
				// Trace code must come before all others
				// enter function
				bool bIsTraceOn = DB2Trace.IsTraceOn();
				UInt64 iTimerOn = 0;
				if (bIsTraceOn)
					DB2Trace.PDEntry1(446824468u, 5u, 0, (value == null ? "null" : value.ToString()));

				// Assigning the same text keeps the prepared state. Any change drops the prepared
				// plan, the cached scan results and the column info.
				if (this._cmdText != value)
				{
					this._isPrepared = false;

					// Needed to validate the new CommandText value
					_szAdjustedCommandText = null;
					_namedParamList = null;
					_bRetValFound = false;

					OnSchemaChanging();
					m_readerColInfoDD = null;
					_cmdText = value;
				}

				// exit function (return nothing)
				if (bIsTraceOn)
					DB2Trace.PDExit(446824468u, 0, iTimerOn);
			}
		}

		/// <summary>
		/// Gets or sets the wait time in seconds before terminating the attempt to execute a command and generating an error.
		/// </summary>
        [
        DB2Description("DbCommand_CommandTimeout"),
		DefaultValue(30)
        ]
		public override int CommandTimeout
        {
			get { return this.commandTimeout; }
            set
            {
                if (value < 0)
                    throw ADP.InvalidCommandTimeout(value);
				this.commandTimeout = value;
           }
        }

		/// <summary>
		/// Resets the CommandTimeout property to its default value.
		/// </summary>
		public void ResetCommandTimeout()
		{
			this.commandTimeout = ADP.DefaultCommandTimeout;
		}

		/// <summary>
		/// Gets or sets a value indicating how CommandText is interpreted.
		/// </summary>
        [
        DB2Description("DbCommand_CommandType"),
        DB2Category("DataCategory_Data"),
        DefaultValue(CommandType.Text),
		RefreshProperties(RefreshProperties.All)
        ]
		public override CommandType CommandType
        {
			get { return this.commandType; }
			set
			{
				if (this.commandType != value)
				{
					OnSchemaChanging();
					m_readerColInfoDD = null;
					switch (value)
					{
					case CommandType.Text:
					case CommandType.StoredProcedure:
					case CommandType.TableDirect:
						this.commandType = value;
						break;

					default:
						throw ADP.InvalidCommandType(value);
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the connection used by this DB2Command object.
		/// </summary>
        [
		DefaultValue((string)null),
		DB2Description("DbCommand_Connection"),
		DB2Category("DataCategory_Behavior")
        ]
		public new DB2Connection Connection
        {
            get
            {
				return this._connection;
			}
            set
            {
                if (value != _connection)
                {
                    OnSchemaChanging();

                    // changing the connection is esentially like changing the TableDirect value
                    m_readerColInfoDD = null;

                    // remove from the old linked list
                    if (this._connection != null)
						this._connection.RemoveCommand(this);

					this._connection = value;

                    // add to the new linked list
                    if (this._connection != null)
                    {
						this._connection.AddCommand(this);
						// A query timeout in the connection settings, meaning any value other than
						// -1, overrides this command's timeout whenever the connection is
						// assigned.
						if (this._connection._connSettings._iQueryTimeout != -1)
							this.commandTimeout = this._connection._connSettings._iQueryTimeout;
						this._pool = this._connection._pMemPool;
                    }
                }
            }
        }

		protected override DbConnection DbConnection { get => Connection; set => Connection = (DB2Connection)value; }

		IDbConnection IDbCommand.Connection
		{
			get { return this.Connection; }
			set { Connection = (DB2Connection)value; }
		}

		/// <summary>
		/// Gets the DB2ParameterCollection.
		/// </summary>
        [
        DB2Category("DataCategory_Data"),
        DB2Description("DbCommand_Parameters"),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Content)
        ]
		public new DB2ParameterCollection Parameters
        {
            get
            {
				if (_parameterCollection == null)
					_parameterCollection = new DB2ParameterCollection(this);

				return _parameterCollection;
			}
        }

		protected override DbParameterCollection DbParameterCollection => Parameters;

		IDataParameterCollection IDbCommand.Parameters
		{
			get { return this.Parameters; }
		}

		/// <summary>
		/// Gets or sets the transaction context in which this DB2Command object executes.
		/// </summary>
		[
		Browsable(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		DB2Description("DbCommand_Transaction")
		]

		public new DB2Transaction Transaction
        {
			get { return this.transaction; }
            set
            {
				if (this.transaction != value)
				{
					OnSchemaChanging();
					this.transaction = value;
				}
			}
		}

		protected override DbTransaction DbTransaction { get => Transaction; set => Transaction = (DB2Transaction)value; }

		IDbTransaction IDbCommand.Transaction
		{
			get { return this.Transaction; }
			set { this.Transaction = (DB2Transaction)value; }
		}

		/// <summary>
		/// Gets or sets how command results are applied to the DataRow when used by a DBDataAdapter's Update method.
		/// </summary>
        [
		DB2Description("DbCommand_UpdatedRowSource"),
        DB2Category("DataCategory_Behavior"),
        DefaultValue(UpdateRowSource.Both)
        ]
		public override UpdateRowSource UpdatedRowSource
        {
            get { return this.updatedRowSource; }
            set
            {
                switch (value)
                {
				case UpdateRowSource.None:
				case UpdateRowSource.OutputParameters:
				case UpdateRowSource.FirstReturnedRecord:
				case UpdateRowSource.Both:
						this.updatedRowSource = value;
						break;
					default:
                    throw ADP.InvalidUpdateRowSource((int)value);
                }
            }
        }

		/// <summary>
		/// Sets Output Parameter to be of DB2Type.
		/// e;g; DateTime for a DB2 Date type.
		/// </summary>
		public bool DB2TypeOutput
		{
            get
            {
				// Trace code must come before all others
				// enter function
				bool bIsTraceOn = DB2Trace.IsTraceOn();
				UInt64 iTimerOn = 0;
				if (bIsTraceOn)
					DB2Trace.PDEntry(446891228u);

				// exit function
				if (bIsTraceOn)
                    DB2Trace.PDExit1(446891228u, 0, iTimerOn,
						32u, 0, m_bOutputParamUseDB2Type);

				return m_bOutputParamUseDB2Type;
			}
			set
			{
				// Trace code must come before all others
				// enter function
				bool bIsTraceOn = DB2Trace.IsTraceOn();
				UInt64 iTimerOn = 0;
				if (bIsTraceOn)
					DB2Trace.PDEntry1(446891227u, 32u, 0, value);

				this.m_bOutputParamUseDB2Type = value;

				// Propagate to DB2ParameterCollection as well
				this.Parameters.DB2TypeOutput = value;

				// exit function (return nothing)
				if (bIsTraceOn)
					DB2Trace.PDExit(446891227u, 0, iTimerOn);
			}
		}

		// Hidden from the component designer.
		[
		DefaultValue(false),
		DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
		Browsable(false)
		]
		public bool DisposeOnAdapterDisposeInternal
		{
			get
			{
				// Trace code must come before all others
				// enter function
				bool bIsTraceOn = DB2Trace.IsTraceOn();
				UInt64 iTimerOn = 0;
				if (bIsTraceOn)
					DB2Trace.PDEntry(446890155u);

				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit1(446890155u, 0, iTimerOn,
						32u, 0, this.bDisposeOnAdapterDispose); // returning

				return this.bDisposeOnAdapterDispose;
			}
			set
			{
				// Trace code must come before all others
				// enter function
				bool bIsTraceOn = DB2Trace.IsTraceOn();
				UInt64 iTimerOn = 0;
				if (bIsTraceOn)
					DB2Trace.PDEntry1(446890156u, 32u, 0, value);

				this.bDisposeOnAdapterDispose = value;

				// exit function (return nothing)
				if (bIsTraceOn)
                    		DB2Trace.PDExit(446890156u, 0, iTimerOn);
			}
		}

		//get_DescriptorHandle
		internal						IntPtr GetDescriptorHandle()
		{
			if (this._hdesc != IntPtr.Zero)
				return this._hdesc;
			
			int iLen = 0;
			DB232.RETCODE rc;
			// Asks the driver to write the descriptor handle into the shared reader buffer. The
			// result is cached in _hdesc until the command is closed or disposed.
			rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetStmtAttrW(this._cmdWrapper._stmt,
                									10011,
													this._cmdWrapper._dataReaderBuf.Ptr,
													IntPtr.Size,
													out iLen);
			if (rc != 0)
                _connection.HandleError(this._cmdWrapper._stmt, DB232.SQL_HANDLE.STMT, rc);

			this._hdesc = Marshal.ReadIntPtr(this._cmdWrapper._dataReaderBuf.Ptr, 0);
			return this._hdesc;
		}

		// Input Array Chaining
		internal						byte[] InputStreamingBuffer
										{
			get
			{
				if (this._InputStreamingBuffer == null)
					this._InputStreamingBuffer = new byte[_inputStreamingBufferLen];

				return this._InputStreamingBuffer;
			}
		}

		// The char twin of InputStreamingBuffer, for parameters streamed from a TextReader.
		internal char[] InputStreamingCharBuffer => _InputStreamingCharBuffer ?? (_InputStreamingCharBuffer = new char[_inputStreamingBufferLen]);
		private char[] _InputStreamingCharBuffer;

		internal						IntPtr GetStatementHandle()
										{
			if (this._cmdWrapper == null)
				this._cmdWrapper = new CMDWrapper();
			this._cmdWrapper._connection = this._connection;
			this._cmdWrapper._command = this;

			if (this._cmdWrapper._dataReaderBuf == null)
				_cmdWrapper._dataReaderBuf = new CNativeBuffer(4096);

			IntPtr stmt = this._cmdWrapper._stmt;

			// A statement handle is reused. A pending cancel first closes its cursor, and
			// parameters that are still bound are reset, so a stale binding cannot carry over into
			// the next execute.
			if (stmt != IntPtr.Zero)
			{
				if (_canceling == true)
				{
					UnsafeNativeMethods.DB232.SQLFreeStmt(this._cmdWrapper._stmt, 0);
					this._canceling = false;
				}
				if (this._parameterCollection != null && 0 < this._parameterCollection.Count && this._parameterCollection.CollectionIsBound)
				{
					// The result is ignored: the statement may not be usable when the connection is broken.
					UnsafeNativeMethods.DB232.SQLFreeStmt(stmt, 2);
					this._parameterCollection.CollectionIsBound = false;
				}
			}
			else
			{
				// connection dependent, lose cached plan
				this._isPrepared = false;

				AllocateAndLinkStatementHandle(out stmt, ref this._cmdWrapper._pStmtListLink, out this._bNamedParamEnabled);
				this._cmdWrapper._stmt = stmt;
			}
			return stmt;
		}

		private						IntPtr GetKeyInfoStatementHandle()
		{
			IntPtr stmt = this._cmdWrapper._keyinfostmt;

			if (stmt == IntPtr.Zero)
			{
				bool temp;
				AllocateAndLinkStatementHandle(out stmt, ref this._cmdWrapper._pKeyInfoStmtListLink, out temp, true);
				this._cmdWrapper._keyinfostmt = stmt;
			}
			return stmt;
		}

		private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink, out bool bNamedParamEnabled)
		{
			AllocateAndLinkStatementHandle(out stmt, ref pStmtListLink, out bNamedParamEnabled, false);
		}

		/// <summary>
		/// Allocates the statement through the driver and keeps this wrapper's trace flag in step
		/// with the driver's. Bit 1 of the returned flags means tracing is on, and bit 2 means
		/// named parameters are allowed. The first time, it also makes a 24-byte link, zeroes it
		/// and registers it with the connection. The handle is then written at offset 16 of that
		/// link.
		/// </summary>
		private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink, out bool bNamedParamEnabled, bool fInternal)
		{
			IntPtr pLink = IntPtr.Zero;
			DB232.RETCODE rc;

			int iDB2TraceOn = 0;
            bool bIsTraceOn = DB2Trace.IsTraceOn();
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLAllocStmtADONET(_connection._dbcWrapper._dbc, fInternal == false ? 0 : 1, out stmt, out iDB2TraceOn);
            if (bIsTraceOn == false && (iDB2TraceOn & 1) == 1)
                DB2Trace.SetDB2TraceOn();
            else if (bIsTraceOn == true && (iDB2TraceOn & 1) != 1)
                DB2Trace.SetDB2TraceOff();

			// Set the Named Parameter enabled flag based on the other indicator
			if ((iDB2TraceOn & 2) == 2)
				bNamedParamEnabled = true;
			else
				bNamedParamEnabled = false;

			if (rc != 0)
				_connection.HandleError(_connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc);

			if (pStmtListLink == IntPtr.Zero)
			{
				int iRetCode = UnsafeNativeMethods.DB232.nmpAllocMem(this._pool, 24, ref pLink);
				if (iRetCode != 0)
					throw ADP.TraceException(new System.OutOfMemoryException());

				SafeNativeMethods.ZeroMemory(pLink, 24);


				bool fRetVal = _connection.InsertStmtListLink(pLink, ref this._cmdWrapper.m_pListLock);
				// If registration fails, the link memory and the new handle are freed before the
				// error is raised, so nothing is left dangling.
				if (fRetVal == false)
				{
					// free the statement and memory
					// We don't care what error code is returned when we're not successful
					UnsafeNativeMethods.DB232.nmpFreeMem(pLink);
					UnsafeNativeMethods.DB232.SQLFreeHandle((int)DB232.SQL_HANDLE.STMT, stmt);
					DB2ConnPool.HandleUnknownErrors("AllocateandLinkStatementHandle", ADP.InvalidOperation(), true);
				}

				pStmtListLink = pLink;
			}

			Marshal.WriteIntPtr(pStmtListLink, 16, stmt);
		}

        /// <summary>
        /// Tries to cancel the execution of an DB2Command.
        /// </summary>
        public override void Cancel()
        {
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446889985u);

			if (this._connection == null)
				throw ADP.ConnectionRequired("Cancel");

			if (ConnectionState.Open != _connection.State)
				throw ADP.OpenConnectionRequired("Cancel", _connection.State);

			if (this._cmdWrapper != null && this._cmdWrapper._stmt != (IntPtr)0)
			{
				this._canceling = true;
				UnsafeNativeMethods.DB232.SQLCancel(this._cmdWrapper._stmt);
			}

            // Exit the trace	
			if (bIsTraceOn)
				DB2Trace.PDExit(446889985u, 0, iTimerOn);
        }

		Object ICloneable.Clone()
		{
			DB2Command clone = new DB2Command();
			clone.CommandText = CommandText;
			clone.CommandTimeout = CommandTimeout;
			clone.CommandType = CommandType;
			clone.Connection = Connection;
			clone.Transaction = Transaction;
			clone.UpdatedRowSource = UpdatedRowSource;
			// The EF settings go with the clone (EF executes clones of the command it built); shared by reference.
			clone.bEFCaller = bEFCaller;
			clone.AllowBooleanInputInParameters = AllowBooleanInputInParameters;
			clone.OverrideColumnReturnTypes = OverrideColumnReturnTypes;
			clone.ReplaceParametersWithValues = ReplaceParametersWithValues;
			clone.RowsToSkipAndLimit = RowsToSkipAndLimit;
			if (_parameterCollection != null && 0 < Parameters.Count)
			{
				DB2ParameterCollection parameters = clone.Parameters;
				foreach(ICloneable parameter in Parameters)
					parameters.Add(parameter.Clone());
			}
			return clone;
		}

		// if (alive) return true;
		// else CloseFromDataReader(); return true;
		internal bool RecoverFromConnection()
		{
			DisposeDeadDataReader();
			return (cmdState == ConnectionState.Closed);
		}

		internal void CloseFromConnection()
		{
			DisposeDataReader(); // handles weak reference and CloseFromDataReader

			if (this._cmdWrapper != null)
			{
				this._cmdWrapper.DismissStatement(true);	// This only happens on connection.Close()
			}

			this._cmdWrapper = null;
			this._isPrepared = false;
			_hdesc = IntPtr.Zero;
			transaction = null;
		}

		// internal call only after validation and datareader is closed already
		// set state and clear weak reference to the datareader
		internal void CloseFromDataReader()
		{
			weakDataReaderReference = null;
			if (_connection != null)
				_connection.SetStateExecutingFalse();
			DataReaderOpen = false;
			cmdState = ConnectionState.Closed;
		}

        /// <summary>
        /// Creates a new instance of a DB2Parameter object.
        /// </summary>
        public new DB2Parameter CreateParameter()
		{
			return new DB2Parameter();
        }

		protected override DbParameter CreateDbParameter() => CreateParameter();

		IDbDataParameter IDbCommand.CreateParameter()
		{
            return CreateParameter();
        }

        /// <summary>
        /// Executes a SQL statement against the connection and returns the number 
        /// of rows affected.
        /// </summary>
        /// <returns>Returns the number of rows affected.</returns>
		public override int ExecuteNonQuery()
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446889986u);

			DB2Connection.DB2Permission.Demand();

			// The flag is set only for the duration of the call; the finally block clears it even
			// when the call throws.
			_cmdProperty |= DB2CmdProperty.ExecNonQuery;
			int cRowsAffected = -1;

			try
			{
				cRowsAffected = this.ExecuteNonQueryObject();
			}
			finally
			{
				_cmdProperty &= ~DB2CmdProperty.ExecNonQuery;

				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446889986u, 0, iTimerOn);
			}
			Connection.CheckChain();

			return cRowsAffected;
		}

        /// <summary>
        /// Sends the CommandText to the Connection and builds a DB2DataReader.
        /// </summary>
        /// <returns>The DB2DataReader object.</returns>
		public new DB2DataReader ExecuteReader()
		{
			return this.ExecuteReader(CommandBehavior.Default);
		}

		IDataReader IDbCommand.ExecuteReader()
		{
			return ExecuteReader();
		}

		/// <summary>
		/// Sends the CommandText to the Connection and builds a DB2DataReader.
		/// </summary>
		/// <param name="behavior">One of the CommandBehavior values.</param>
		/// <returns>The DB2DataReader object.</returns>
		public new DB2DataReader ExecuteReader(CommandBehavior behavior)
		{
			DB2Connection.DB2Permission.Demand();
			return ExecuteReaderObject(behavior, "ExecuteReader");
		}

		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => ExecuteReader(behavior);

		IDataReader IDbCommand.ExecuteReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		internal						DB2DataReader ExecuteReaderObject(CommandBehavior behavior, string method)
		{
			return this.ExecuteReaderObject(behavior,
				method,
				DB2CursorType.ForwardOnly,
				false,
				false,
				false,
				0);
		}

		// Execute
		public System.Xml.XmlReader ExecuteXmlReader()
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry1(446890178u, 5u, 0, _cmdText);

			if (this._cmdText == null || this._cmdText == "")
			{
				if (bIsTraceOn)
					iTimerOn |= 1;
				throw ADP.CommandTextRequired("ExecuteXmlReader");
			}

			XmlReader xmlReader = null;
			string lowerCaseCmdText = _cmdText.ToLower();
			bool bXmlData = false;
			bool bChopForXML = false;
			int iFindSubstring;

			// Everything from "for xml" on is cut off the command text for this execute, and the
			// text and its scan are given back after it. "xmldata" after it turns on schema output.
			string cmdText = _cmdText;
			if (!this._bIsXmlCommand)
			{
				iFindSubstring = lowerCaseCmdText.IndexOf("for xml");
				if (iFindSubstring != -1)
				{
					this._cmdText = this._cmdText.Substring(0, iFindSubstring);
					_szAdjustedCommandText = null;
					bChopForXML = true;
					if (lowerCaseCmdText.IndexOf("xmldata", iFindSubstring) != -1)
						bXmlData = true;
				}
			}

			DB2DataReader reader;
			try
			{
				reader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteXmlReader");
			}
			finally
			{
				_cmdText = cmdText;
				if (bChopForXML)
					_szAdjustedCommandText = null;
			}
			if (_xmlRoot != null)
			{
				reader.RootTagStart = _xmlRoot;
				reader.RootTagEnd = _xmlRoot;
			}

			if (bChopForXML == false)
			{
				// With no row, or a null first column, the XML reader gets just the root tags, or
				// empty text, and the data reader is closed.
				if (reader.Read() && reader.IsDBNull(0) == false)
				xmlReader = reader.GetXmlReader(0, false, true);
			else
			{
				    StringReader strVal;
					if (_xmlRoot != null)
						strVal = new StringReader(reader.RootTagStart + reader.RootTagEnd);
					else
						strVal = new StringReader(string.Empty);
					xmlReader = new XmlTextReader(strVal);
					reader.Close();		// Close the reader, it would be left open otherwise
				}
			}
			else
			{
				xmlReader = new DB2ForXmlReader(reader);
				((DB2ForXmlReader) xmlReader).DoSchema = bXmlData;
			}

			// exit function
			if (bIsTraceOn)
				DB2Trace.PDExit(446890178u, 0, iTimerOn);

			return xmlReader;
		}

		internal						Stream ExecuteStream()
		{
			// Trace code must come before all others
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446824854u);

			Stream stream = null;
			string lowerCaseCmdText = _cmdText.ToLower();
			DB2DataReader reader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");

			try
			{
				if (_xmlRoot != null)
				{
					reader.RootTagStart = _xmlRoot;
					reader.RootTagEnd = _xmlRoot;
				}
				if (reader.Read())
					stream = reader.GetStream(0, true);
			}
			finally
			{
				// When a stream is returned, the reader stays open behind it. Otherwise the reader
				// is closed here.
				if (stream == null && reader != null)
					reader.Close();
			}

			// exit function
			if (bIsTraceOn)
				DB2Trace.PDExit(446824854u, 0, iTimerOn);

			return stream;
		}

		/// <summary>
		/// Executes the query, and returns the first column of the first row in the result set returned by the query.
		/// </summary>
		/// <returns>The value of the first column of the first row.</returns>
		public override Object ExecuteScalar()
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890002u);

			DB2Connection.DB2Permission.Demand();

			Object returnValue = null;
			IDataReader dataReader = null;
			try
			{
				dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");
				if (dataReader.Read() && 0 < dataReader.FieldCount)
					returnValue = dataReader.GetValue(0);
			}
			finally
			{
				if (dataReader != null)
					dataReader.Dispose();

				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890002u, 0, iTimerOn);
			}
				return returnValue;
		}

		internal						void OnSchemaChanging()
		{
			// Changes are refused while a live reader is active. A reader that was already
			// collected is cleaned up first.
			if (cmdState != ConnectionState.Closed)
			{
				DisposeDeadDataReader();
				if (cmdState != ConnectionState.Closed)
				   throw ADP.CommandIsActive(this, cmdState);
			}
		}

		// called by recordset update if the command is dead
		internal						void OnSchemaChangingAllowActiveCommand()
		{
			if (cmdState != ConnectionState.Closed)
			{
				DisposeDeadDataReader();
			}
		}

		/// <summary>
        /// prepares/compiles a SQL stmt/SProc in a DBMS - but will not execute
        /// </summary>
        ///
		public override void Prepare()
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890003u);

			IntPtr stmt = IntPtr.Zero;

			// permission demand
			DB2Connection.DB2Permission.Demand();

            if (_connection == null || !_connection.IsOpen)
				throw ADP.InvalidOperation("");

			if (CommandType == CommandType.TableDirect)
			{
				return;
			}
	
			stmt = GetStatementHandle();

			// SQLPrepare
			DB232.RETCODE rc;
			rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrepareADONET(stmt, this.AdjustedCommandText, 0, CommandTimeout);
			if (rc != 0)
				_connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, rc);

			this._isPrepared = true;
			this.StatementHandle = stmt;

			// exit function
			if (bIsTraceOn)
				DB2Trace.PDExit(446890003u, 0, iTimerOn);
		}

		internal						bool Prepared
										{
			get { return this._isPrepared; }
			set { this._isPrepared = value; }
		}

		private void ValidateConnectionAndTransaction(String method)
		{
			if (_connection == null)
				throw ADP.ConnectionRequired(method);

			// The connection checks that the transaction is valid and may return a different one,
			// which replaces the stored transaction.
			transaction = _connection.SetStateExecuting(method, Transaction); // Check transaction validity
			cmdState = ConnectionState.Executing;
		}

		internal						string AdjustedCommandText
										{
			get
			{
				// Scanned once and cached. Setting CommandText, or ExecuteXmlReader cutting a FOR
				// XML clause, clears this cache. Changing CommandType or the parameters does not
				// clear it.
				if (_szAdjustedCommandText == null)
				{
					ScanCommandText(ConstructedCommandText, out _szAdjustedCommandText,
						out _stmtType, out _bRetValFound, out _namedParamList);
				}
				return _szAdjustedCommandText;
			}
		}


		private string ConstructedCommandText
		{
			get
			{
				string strCommandText;
				if (commandType == CommandType.TableDirect)
				{
					strCommandText = "SELECT * FROM " + _cmdText;
				}
				else if (commandType == System.Data.CommandType.StoredProcedure)
				{
					// To use the parameter marker for the return value, the call statement must be in
					// this format: {? = CALL ProcName(?,?,...?)}
					if (this._parameterCollection != null && this._parameterCollection.Count > 0)
					{
						int iParameterCounter; 
						StringBuilder sql = new StringBuilder();
						if (this._parameterCollection[0].Direction == ParameterDirection.ReturnValue)
						{
							// The first parameter stands for the return value, so the CALL has one
							// ? fewer than the collection. Example: 3 parameters give "{?=CALL
							// P(?,?)}".
							sql.Append("{?=CALL " + _cmdText + "(");

							// First, the parameters of the function or stored procedure
							if (this._parameterCollection.Count > 1) sql.Append("?");
							for (iParameterCounter = 2; iParameterCounter < this._parameterCollection.Count; iParameterCounter++)
								sql.Append(",?");

							sql.Append(")}");
						}
						else // No return code.
						{
							// With no return value there is one ? per parameter. Example: 2
							// parameters give "CALL P(?,?)".
							sql.Append("CALL " + _cmdText + "(?");

							// First, the parameters of the function or stored procedure
							for (iParameterCounter = 1; iParameterCounter < this._parameterCollection.Count; iParameterCounter++)
								sql.Append(",?");

							sql.Append(")");
						}
						strCommandText = sql.ToString();
					}
					else
						strCommandText = "CALL " + _cmdText + "()";
				}
				else
				{
					strCommandText = _cmdText;
				}

				  return strCommandText;
			}

		}

		private void ScanCommandText(string szInCommandText, out string szOutCommandText,
			out DB2StmtType stmtType, out bool bRetValFound, out ArrayList namedParamList)
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry1(446891273u, 5u, 0, szInCommandText);

			szOutCommandText = szInCommandText;
			stmtType = DB2StmtType.Undefined;
			bRetValFound = false;
			namedParamList = null;

			if (szInCommandText != null)
			{
				Match rxMatch;
				Regex rxScanner;
 				// When the text is wrapped in braces, the scan works on the inner text and the
 				// braces are added back around the output.
 				bool bFLBracePresent = false;
				string szSQLstr = szInCommandText;
				/* Check if it is a XQUERY statement. If it is, we will not want to validate it as a regular SQL */
				rxScanner = new Regex("^\\s*XQUERY", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
				rxMatch = rxScanner.Match(szSQLstr);

				/* CREATE statements are not parsed either */
					Regex rxScannerCreate = new Regex("^\\s*CREATE", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture);
					Match rxMatchCreate = rxScannerCreate.Match(szSQLstr);

				// If the SQL query is a create or XQuery expression, we don't want to outer-parse this statement.
				if ((rxMatch == null || !rxMatch.Success) &&
					(rxMatchCreate == null || !rxMatchCreate.Success))
				{
					// check for a commandtext of {}, which qualifies the cmd as stored proc
					rxScanner = new Regex("^\\s*{\\s*(?<Stmt>.*)\\s*}\\s*$", RegexOptions.ExplicitCapture);
					rxMatch = rxScanner.Match(szSQLstr);
					if ((rxMatch != null) && rxMatch.Success)
					{
						szSQLstr = rxMatch.Groups["Stmt"].Value;
						bFLBracePresent = true;
					}

					// Capture stmt type
					rxScanner = new Regex("\\s*((?<RetVal>\\?|\\@[\\w@#$]+)\\s*=){0,1}\\s*(?<StmtType>\\w+).*\\s*", RegexOptions.ExplicitCapture);
					rxMatch = rxScanner.Match(szSQLstr);
					if ((rxMatch != null) && rxMatch.Success)
					{
						if (rxMatch.Groups["RetVal"].Value.Length > 0)
							bRetValFound = true;
						// if the stmt type is not found, it is not valid SQL will be checked on exec
						try 
						{ 
 							// The first word is parsed against DB2StmtType without regard to case;
 							// an unknown word leaves Undefined and does not fail here, so invalid
 							// SQL is only rejected on execute.
 							stmtType = (DB2StmtType)Enum.Parse(typeof (DB2StmtType), rxMatch.Groups["StmtType"].Value, true);
						}
						catch(ArgumentException)
						{
                            stmtType = DB2StmtType.Undefined;
						}
					}

					// Named parameters only work for real SQL, not XQRY or create statements
					if (_connection._connSettings._bNamedParameters && _bNamedParamEnabled)
					{
						namedParamList = new ArrayList();
						StringBuilder str = new StringBuilder(szInCommandText.Length);
					
						/* Search all named parameters */
						if (bFLBracePresent)
							str.Append("{");
						for ( int i = 0, iLength = szSQLstr.Length; i < iLength; i++ )
						{
							/* Just move into the next char.  We already know there is no parameters to parse in string or between char quotes */
							switch (szSQLstr[i])
							{
							case '\'':
								// The quote and everything up to the closing quote are copied
								// unchanged. If there is no closing quote, the copy runs to the
								// end of the text.
								do
								{
									str.Append(szSQLstr[i]);
									i++;
								} while ( i < iLength && szSQLstr[i] != '\'' );
								if (i < iLength)
									str.Append(szSQLstr[i]);
								break;
							case '"':
								do
								{
									str.Append(szSQLstr[i]);
									i++;
								} while ( i < iLength && szSQLstr[i] != '"' );
								if (i < iLength)
									str.Append(szSQLstr[i]);
								break;
							case '@' :
							{
								//start marker ticker
								int iStartTrack = i;
								int iLed = 1;

								i++;
								// note: # is legal as part of the parameter name
								if (i < iLength)
								{
									char cCheck = szSQLstr[i];
									// Any character that is not whitespace, a symbol or
									// punctuation also counts as part of a name. Example: "@id,"
									// gives the name "@id" with iLed 3, and the output is "?,".
									while (char.IsLetterOrDigit(cCheck) ||	cCheck == '_' || 
										cCheck == '$' || cCheck == '#'  || cCheck == '@' ||
										((!Char.IsWhiteSpace(cCheck)) &&
										(!Char.IsSymbol(cCheck)) &&
										(!Char.IsPunctuation(cCheck))))
									{
										iLed++;
										i++; // move to next char
										if (i < iLength)
											 cCheck = szSQLstr[i];
										else
										{
											break; // End of string
										}
									}
									bool bRegularAtSign;
									// A lone "@" followed by a separator is not a parameter and is
									// kept as it is.
									if (iLed > 1) // parameter marker is not single char
									{
										namedParamList.Add(szSQLstr.Substring(iStartTrack, iLed));
										str.Append('?');
										bRegularAtSign = false;
									}
									else
										bRegularAtSign = true;

									if (bRegularAtSign)
										str.Append('@');
									// Steps back one character so that the loop's i++ lands on the
									// character that ended the name, and that character is then
									// processed.
									i--;	// Just need to make sure all the next chars are processed
								}
								else 
									// treat the last '@' as a regular char
									str.Append('@');

								break;
							}
							case '/':
							{
								str.Append(szSQLstr[i]);
								i++;
								if ( i < iLength )
								{
									char ch = szSQLstr[i];

									if ( ch == '*' )
									{
										str.Append(ch);
										/* we are parsing over a comment, let's parse faster through it */

										bool eoc = false;
										/* Move through the string to find the EOC */
										while ( !eoc )
										{
											/* we are not at the EOC, yet. Move to the next */
											i++;
											if ( i < iLength )
											{
												ch = szSQLstr[i];
												str.Append(ch);
												if ( ch == '*')
												{
													i++;
													if ( i < iLength ) {
														ch = szSQLstr[i];
														str.Append(ch);
														if ( ch == '/' )
															eoc = true;
													}
													else
														break;
												}
											} else
												break;
										} // End of while ( !eoc )
									} // End of if (ch == '*')
									else
										i--;
								}
								break;
							}
							default:
								str.Append(szSQLstr[i]);
								break; // Do nothing
							} // End of switch (szSQLstr[i])
						} // End of for ( i = 0; i < szSQLstr.Length(); i++ )
						if (bFLBracePresent == true)
							str.Append("}");
					
						szOutCommandText = str.ToString();

						// Callers get null, not an empty list, when the text has no named markers.
						if (namedParamList.Count == 0)
							namedParamList = null;
					}
				}
			}

			// exit function
			if (bIsTraceOn)
				DB2Trace.PDExit1(446891273u, 0,
						iTimerOn, 5u, 0, szOutCommandText);
		}

		/// <summary>
        /// Executes the CommandText against the connection and builds an DB2DataReader containing a single row.
        /// </summary>
        /// <returns>A DB2Record containing one row.</returns>
        /// <remarks> Will not close the datareader, since its returning the datarecord object within.</remarks>
        public DB2Record ExecuteRow()
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890704u);

			DB2Connection.DB2Permission.Demand();

			// using try-finally stmt, so that we can out here in the finally block
			try
			{
			DB2Record record = null;

			DB2DataReader dataReader = ExecuteReaderObject(CommandBehavior.SingleRow, "ExecuteRow");

			dataReader.CacheData = true;			// move the data close to the client

			if (dataReader.HasRows)
			{
				int iFieldCt = dataReader.FieldCount;

				// materialize all the data, then close the dataReader
				dataReader.MaterializeDataAndClose();

				record = new DB2Record(dataReader, iFieldCt);
			}
			else
				dataReader.Close();

			return record;
				}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890704u, 0, iTimerOn);
			}
		}

		/// <summary>
        /// Executes the query and returns a DB2DataReader containing the row set defined by the offset.
        /// </summary>
        /// <param name="startRow">One-indexed offset of the first row to be returned.</param>
        /// <param name="numRows">The number of rows to retrieve.</param>
        /// <returns>A DB2DataReader containing the indicated rows.</returns>
		public DB2DataReader ExecutePageReader(int startRow, int numRows)
		{
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry2(446891050u, 11u, 0, startRow,
						11u, 0, numRows);

			DB2DataReader dataReader = null;
			bool fRetVal = false;

			try
			{
				if (startRow <= 0)
					throw ADP.ArgumentOutOfRange("startRow");
				if (numRows < 0)
					throw ADP.ArgumentOutOfRange("numRows");
				// The sum is computed in long so that the overflow check cannot itself overflow.
				// Example: Int32.MaxValue plus 1 throws.
				if ((long)startRow + (long)numRows > Int32.MaxValue)
					throw ADP.SumOverflow("ExecutePageReader", "startRow", "numRows", "Int32.MaxValue");

				string firstString = this.AdjustedCommandText;
				if (firstString != null)
				{
					// Substring(0, 6) throws if the trimmed text is shorter than six characters.
					// The check only looks at the leading keyword, so both SELECT and VALUES
					// queries can be paged.
					firstString = firstString.Trim().Substring(0, 6).ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
				if (firstString != "SELECT" && firstString != "VALUES")
					throw ADP.DB2Command_SelectOnly("DB2Command.ExecutePageReader");

					// Condition on cursor for Values Select
					dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecutePageReader",
						((startRow == 1) && (firstString != "VALUES")) ?
							DB2CursorType.ForwardOnly : DB2CursorType.Static,
						false,
						false,
						false,
						numRows == 0 ? 0 : startRow + numRows - 1);

					if (dataReader != null)
						fRetVal = dataReader.FetchPage(startRow, numRows);

				}
				else
					throw ADP.CommandTextRequired("ExecutePageReader");

			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit1(446891050u, 0,
						iTimerOn, 32u, 0, fRetVal);
			}
			return dataReader;
		}

        /// <summary>
        /// Creates a scrollable, updatable, serialized, coordinated updatable and/or scrollable resultset.
        /// </summary>
        /// <param name="cursorType"></param>
        /// <returns>Returns a DB2ResultSet containing the rowset.</returns>
		public DB2ResultSet ExecuteResultSet(DB2CursorType cursorType)
        {
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890697u);

			DB2Connection.DB2Permission.Demand();

			try
			{
				return ExecuteResultSetObject(CommandBehavior.Default, cursorType, false, false);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890697u, 0, iTimerOn);
			}
		}

        /// <summary>
        /// Creates a scrollable, updatable, serialized, coordinated updatable and/or scrollable resultset.
        /// </summary>
        /// <param name="behaviour"></param>
        /// <param name="cursorType"></param>
        /// <returns>Returns a DB2ResultSet containing the rowset.</returns>
		public DB2ResultSet ExecuteResultSet(CommandBehavior behaviour, DB2CursorType cursorType)
		{
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890698u);

			DB2Connection.DB2Permission.Demand();

			try
			{
				return this.ExecuteResultSetObject(behaviour, cursorType, false, false);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890698u, 0, iTimerOn);
			}
		}

        /// <summary>
        /// Creates a scrollable, updatable, serialized, coordinated updatable and/or scrollable resultset.
        /// </summary>
        /// <param name="behaviour"></param>
        /// <param name="cursorType"></param>
        /// <param name="abortOnOptValueChg"></param>
        /// <returns>Returns a DB2ResultSet containing the rowset.</returns>
		public DB2ResultSet ExecuteResultSet(CommandBehavior behaviour, DB2CursorType cursorType, bool abortOnOptValueChg)
		{
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890699u);

			DB2Connection.DB2Permission.Demand();

			try
			{
				return this.ExecuteResultSetObject(behaviour, cursorType, abortOnOptValueChg, false);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890699u, 0, iTimerOn);
			}				
		}

        /// <summary>
        /// Creates a mutable resultset.
        /// NOTE: DB2 Universal Database does not support native soft-deletes or inserts into a resultset.
		/// To lock rows, you will need to simulate a soft-delete.
		/// </summary>
        /// <param name="options"></param>
        /// <returns>Returns a DB2ResultSet containing the rowset.</returns>
		public DB2ResultSet ExecuteResultSet(DB2ResultSetOptions options)
		{
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890700u);

			DB2Connection.DB2Permission.Demand();

			try
			{
				return ExecuteResultSet(CommandBehavior.Default, options, false);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890700u, 0, iTimerOn);
			}
		}

        /// <summary>
        /// Creates a mutable resultset.
        /// NOTE: DB2 Universal Database does not support native soft-deletes or inserts into a resultset.
		/// To lock rows, you will need to simulate a soft-delete.
		/// </summary>
        /// <param name="behaviour"></param>
        /// <param name="options"></param>
        /// <returns>Returns a DB2ResultSet containing the rowset.</returns>
		public DB2ResultSet ExecuteResultSet(CommandBehavior behaviour, DB2ResultSetOptions options)
		{
            // Trace code must come before all others
            // enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890701u);

			DB2Connection.DB2Permission.Demand();

			try
			{
				return ExecuteResultSet(behaviour, options, false);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890701u, 0, iTimerOn);
			}
		}

        /// <summary>
        /// Creates a mutable resultset.
        /// NOTE: DB2 Universal Database does not support native soft-deletes or inserts into a resultset.
		/// To lock rows, you will need to simulate a soft-delete.
		/// </summary>
        /// <param name="behavior"></param>
        /// <param name="options"></param>
        /// <param name="abortOnOptValueChg"></param>
        /// <returns>Returns a DB2ResultSet containing the rowset.</returns>
		public DB2ResultSet ExecuteResultSet(CommandBehavior behavior, DB2ResultSetOptions options, bool abortOnOptValueChg)
		{				 
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry1(446890702u, 5u, 0, options.ToString());

			try
			{
				DB2CursorType cursorType = DB2CursorType.ForwardOnly;
				// Updatable or Sensitive takes a keyset cursor ahead of Scrollable, which on its
				// own gives a static cursor. With none of these flags the cursor is forward-only.
				if ((options & DB2ResultSetOptions.Updatable) == DB2ResultSetOptions.Updatable ||
					(options & DB2ResultSetOptions.Sensitive) == DB2ResultSetOptions.Sensitive)
					cursorType = DB2CursorType.Keyset;
				else if ((options & DB2ResultSetOptions.Scrollable) == DB2ResultSetOptions.Scrollable)
					cursorType = DB2CursorType.Static;

				return ExecuteResultSetObject(behavior, cursorType, abortOnOptValueChg, (options & DB2ResultSetOptions.SkipDeleted) == DB2ResultSetOptions.SkipDeleted);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890702u, 0, iTimerOn);
			}
		}

		/// <summary>
		/// Executes the command with key information and wraps the resulting reader in a DB2ResultSet.
		/// </summary>
		internal						DB2ResultSet ExecuteResultSetObject(CommandBehavior behavior, DB2CursorType cursorType, bool abortOnOptValueChg, bool skipDeleted)
		{				 
			// Trace code must come before all others
			// enter function
			bool bIsTraceOn = DB2Trace.IsTraceOn();
			UInt64 iTimerOn = 0;
			if (bIsTraceOn)
				DB2Trace.PDEntry(446890703u);
			DB2Connection.DB2Permission.Demand();

			try
		{
				if (!Enum.IsDefined(typeof(DB2CursorType), cursorType))
					throw ADP.ArgumentOutOfRange("cursorType");

				if (bIsTraceOn)
					DB2Trace.PDData4(446890703u, 10u,
									  5u, 0, behavior.ToString(),
									  5u, 0, cursorType.ToString(),
									  32u, 0, abortOnOptValueChg,
									  32u, 0, skipDeleted);

				// KeyInfo is always added because result sets need key columns to locate rows.
				DB2DataReader dataReader = ExecuteReaderObject(behavior | CommandBehavior.KeyInfo, "ExecuteResultSet",
					cursorType, abortOnOptValueChg, skipDeleted, true, 0);

				return new DB2ResultSet(dataReader);
			}
			finally
			{
				// exit function
				if (bIsTraceOn)
					DB2Trace.PDExit(446890703u, 0, iTimerOn);
			}
		}

		/// <summary>
		/// Streams the data of the input parameters to the database and accumulates
		/// the number of rows affected.
		/// </summary>
		internal						unsafe void StreamInputParameters(CommandBehavior behaviour, 
							   bool bBatchStmt, 
							   bool bIsExecNonQuery, 
							   ref int iTotalRowsAffected,
							   ref int iCursorType,
							   ref int bfFlags)
		{
			DB232.RETCODE rc;
			IntPtr pParamPtr = IntPtr.Zero;
			int iIndex = -1;
			int loopCtr = 0;
			IntPtr stmt = this.StatementHandle;

			do
			{
                for( ;; )	// Infinite loop wrap around the try/catch block
                {
					try
					{
						loopCtr = 0;

							// When rc is SQL_NEED_DATA, pParamPtr points at an int that holds the
							// index of the parameter the driver wants data for; otherwise iIndex
							// carries the rows affected, negative when there is no count.
							rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLParamDataADONET(stmt, out pParamPtr, out iIndex, out iCursorType, out bfFlags);

						if (rc != DB232.RETCODE.SQL_NEED_DATA)
						{
							if (rc == 0)
								break;
							else if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
							{
								_connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, rc);
								break;
							}
							// Marks a failure from HandleError itself, so the catch rethrows it
							// instead of passing it to HandleUnknownErrors.
							loopCtr++;
								_connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, rc);
						}
					}
					catch (Exception e)
					{
						if ((e is System.Threading.ThreadAbortException) && (this._cmdWrapper != null))
							this._cmdWrapper._bThreadAborted = true;

						if (loopCtr != 0)
							throw e;
						DB2ConnPool.HandleUnknownErrors("SQLParamData (Params)", e, true);
					}

					// get the index
					int paramindex = *(int *)pParamPtr;

					// get the parameter
					DB2Parameter param = _parameterCollection[paramindex];
					
					// Send the Data
					param.StreamData();

				} // for(;;)

				// Adds the count to the running total, which starts negative. Example: a starting
				// total of -1 and a count of 3 give 3, and a further count of 2 gives 5.
				if (rc == 0 || rc == DB232.RETCODE.SUCCESS_WITH_INFO)
					if (iIndex >= 0)
					{
						if (iTotalRowsAffected >= 0)
							iTotalRowsAffected += iIndex;
						else
							iTotalRowsAffected = iIndex;
					}
					else
						if (bIsExecNonQuery == true)
						{
								try
								{
									UnsafeNativeMethods.DB232.SQLFreeStmt(stmt, 0);
								}
								catch(System.Exception e)
								{
									DB2ConnPool.HandleUnknownErrors("StreamInputParameters SQLFreeStmt(CLOSE)", e, true);
								}
						}
						else
							break;

				// A batch may yield more results, each with its own count; SQL_NEED_DATA here
				// falls through, and since the outer loop tests rc, it goes back to streaming
				// parameters.
				if (bBatchStmt == true)
				{
					do
					{
						try
						{
								rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLMoreResultsADONET(stmt, (int)behaviour, 0/*int batchSize*/, out iIndex, out iCursorType, out bfFlags);

							if (rc == 0 || rc == DB232.RETCODE.SUCCESS_WITH_INFO)
								if (iIndex >= 0)
								{
									if (iTotalRowsAffected >= 0)
										iTotalRowsAffected += iIndex;
									else
										iTotalRowsAffected = iIndex;
								}
								else
								{
									if (bIsExecNonQuery == true)
										continue;
									else
										break;
								}
							else if (rc != DB232.RETCODE.NO_DATA && rc != DB232.RETCODE.SQL_NEED_DATA)
								_connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, rc);
						}
						catch (Exception e)
						{
							if ((e is System.Threading.ThreadAbortException) && (this._cmdWrapper != null))
								this._cmdWrapper._bThreadAborted = true;

							DB2ConnPool.HandleUnknownErrors("SQLMoreResultsADONET (Params)", e, true);
						}
					} while (rc == 0 || rc == DB232.RETCODE.SUCCESS_WITH_INFO);
				}
			} while(rc == DB232.RETCODE.SQL_NEED_DATA);

			// Makes any negative total -1, the "no count" value of ExecuteNonQuery.
			if (iTotalRowsAffected < 0)
				iTotalRowsAffected = -1;
		}

	}
}
