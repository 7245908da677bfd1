using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml;

namespace IBM.Data.Prireria
{
	
	/// <summary>
	/// Summary description for IfxCommand.
	/// </summary>
	[Designer(typeof(IfxCommandDesigner))]
	public sealed partial class IfxCommand : DbCommand , ICloneable
	{
		#region Fields

		private bool _canceling = false;
		internal bool _isPrepared = false;
		internal bool _bIsXmlCommand = false;

		// List of named parameters in order of appearance in _cmdText
		internal ArrayList _namedParamList;
		// _cmdText might be adjusted for proper SQLPrepare
		// This field is to avoid repeated _cmdText adjustments
		private string _szAdjustedCommandText = null;

		// Indicates whether RETVAL parameter found in command text
		// If RETVAL parameter found, it needs to skip first parameter
		// when accessing given parameter list
		internal bool _bRetValFound = false;
		internal string _cmdText;
		private int _commandTimeout = ADP.DefaultCommandTimeout;
		private CommandType _commandType = CommandType.Text;
		private UpdateRowSource _updatedRowSource = UpdateRowSource.Both;
		private IfxTransaction transaction;
		private IfxDataDescriptor m_readerColInfoDD = null;
		internal string _xmlRoot;

		internal int m_iUpdateBatchSize = 1;

		internal IfxConnection _connection;
		private WeakReference weakDataReaderReference;
		internal CMDWrapper _cmdWrapper = null;
		
		// refcursor support
		private IntPtr _hdesc = IntPtr.Zero;

		private bool bDisposeOnAdapterDispose;

		// This flag is used to control when the command object is visible in the designer.
		internal bool _bCreatedAsVisible = false;

		private IfxParameterCollection _parameterCollection;
		private bool _bNamedParamEnabled = true;
		private IntPtr _pool = IntPtr.Zero;
		private System.Data.ConnectionState cmdState = ConnectionState.Closed;
		internal IfxCmdProperty _cmdProperty = 0;
		internal bool _dataReaderOpen = false;

		private bool _designTimeVisible = true;

		// In case of IFXSTREAM the data is buffered up in these buffers
		// before streaming
		internal byte[] _InputStreamingBuffer = null;
		internal int _inputStreamingBufferLen = 4096;
		
		// Runtime rows affected count
		// when Update() is called via IfxDataAdapter
		// Must calculate the following for InsertCommand, UpdateCommand and DeleteCommand
		// Correct affected rows count is given to each IfxDataAdapter.Update methodd (InsertCommand, UpdateCommand, DeleteCommand)
		// Since these 3 commands reuse the StmtHandle for better efficientcy
		internal int m_iRowsAffected = -1;

		//
		// PRIRERIA Specific - Begin
		//
		private Hashtable _overrideColumnReturnTypes = null;
		private ArrayList _replaceParametersWithValues = null;
		private string[] _rowsToSkipAndLimit = null;
		//
		// PRIRERIA Specific - End
		//
		//
		// Output Parameter use IfxType
		//
		internal bool m_bOutputParamUseIfxType = false;
		#endregion
		#region Properties

		internal IntPtr StatementHandle
		{
			get { return _cmdWrapper._stmt; }
			set { _cmdWrapper._stmt = value; }
		}

		internal IfxDataDescriptor ReaderColumnDDInfo
		{
			get	{ 	return m_readerColInfoDD;	}
			set	{	m_readerColInfoDD = value;	}
		}
		#endregion

		public IfxCommand() : base()  {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA20003);
			if ( myTrace ) IfxTrace.PDExit ( 0x1AA20003, 0, traceData) ;
		}

		public IfxCommand(string cmdText) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA20004);
			CommandText = cmdText;
			if ( myTrace ) IfxTrace.PDExit1 ( 0x1AA20004, 0, traceData, 6, 0, CommandText);
		}

		public IfxCommand(string cmdText, IfxConnection connection) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA20005);
			CommandText = cmdText;
			Connection  = connection;
			if ( myTrace ) IfxTrace.PDExit1 ( 0x1AA20005, 0, traceData, 6, 0, CommandText);
		}

		public IfxCommand(string cmdText, IfxConnection connection, IfxTransaction transaction) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA20006);
			CommandText = cmdText;
			Connection  = connection;
			Transaction = transaction;
			if ( myTrace ) IfxTrace.PDExit1 ( 0x1AA20006, 0, traceData, 6, 0, CommandText);
		}

		/// <summary>
		/// Releases the server cursor when the reader was collected without being closed, so the
		/// command and connection can return to the Closed state.
		/// </summary>
		private void DisposeDeadDataReader() {
			if(ConnectionState.Fetching == cmdState) {
				if ( (null != weakDataReaderReference) && !weakDataReaderReference.IsAlive ) {
					if (_cmdWrapper != null) {
						if(!_cmdWrapper._connection._connSettings._bIsU2ServerType) {	
							if(_cmdWrapper._stmt != IntPtr.Zero) {
								UnsafeNativeMethods.Ifx32.SQLFreeStmt(_cmdWrapper._stmt, (short)Ifx32.STMT.CLOSE);
							}
							if(_cmdWrapper._keyinfostmt != IntPtr.Zero) {
								UnsafeNativeMethods.Ifx32.SQLFreeStmt(_cmdWrapper._keyinfostmt, (short)Ifx32.STMT.CLOSE);
							}
						} else {//U2 Server
							if(_cmdWrapper._mUciStatementWrapper!=null) {
								_cmdWrapper._mUciStatementWrapper.Close();
							}
						}
					}
					CloseFromDataReader();	//Garbage Collected
				}
			}
		}

		private void DisposeDataReader() {
			if ( null != weakDataReaderReference ) {
				IDisposable dr = (IDisposable)weakDataReaderReference.Target;
				if (null != dr && weakDataReaderReference.IsAlive) 
					dr.Dispose();
				CloseFromDataReader();
			}
		}

		protected  override void Dispose(bool disposing)
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry1 ( 0x1AA3000F, 34, 0, disposing);
			try {
				// When a live reader exists, disposal is left to the reader under its mutex and
				// this method returns early. The field clearing below is then skipped, and so are
				// base.Dispose and the finalizer suppression.
				if(disposing) {
					IfxDataReader dr = null;
					if (null != weakDataReaderReference) {
						IfxDataReader target = (IfxDataReader) weakDataReaderReference.Target;
						if (null != target && weakDataReaderReference.IsAlive) {
							dr = target;
						}
					}
					// This call can affect many threads
					// There needs to be a lock here
					if (null != dr) {
						// serialize multiple concurrent call to close and dispose
						dr._mutexDispose.WaitOne();
						// let the data reader dispose the command, using connection.RemoveCommand
						dr.OnTermDisposeCommand();
						dr._mutexDispose.ReleaseMutex();
						return;
					}
					// With no live reader the command must release its own statement; this runs
					// only when dr is null.
					transaction = null;
					if (null != _connection) {
						_connection.RemoveCommand(this);
						_connection = null;
					}
					// If the command state is closed, the data reader will
					// not free the command.
					if (null == dr) {
						if (_cmdWrapper != null) {
							_cmdWrapper.DismissStatement(true);
						}
					}

				}
				_cmdWrapper = null; 
				_parameterCollection = null;
				_hdesc = IntPtr.Zero;
				_isPrepared = false;
				//
				//PRIRERIA Specific - Begin
				//
				OverrideColumnReturnTypes = null;
				ReplaceParametersWithValues = null;
				RowsToSkipAndLimit = null;
				//
				//PRIRERIA Specific - End
				//
				base.Dispose(disposing);
				GC.SuppressFinalize(this);
			}finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA3000F, 0, traceData);
			}
		}

		internal bool Canceling
		{
			get { return _canceling; }
			set { _canceling = value; }
		}

		internal bool DataReaderOpen 
		{
			get { return _dataReaderOpen;}
			set { _dataReaderOpen = value; }
		}

		//
		//PRIRERIA Specific - Begin
		//
		[Obfuscation(Exclude=true)]
		internal Hashtable OverrideColumnReturnTypes
		{
			get { return _overrideColumnReturnTypes;}
			set { _overrideColumnReturnTypes = value;}
		}

		[Obfuscation(Exclude=true)]
		internal ArrayList ReplaceParametersWithValues
		{
			get { return _replaceParametersWithValues; }
			set { _replaceParametersWithValues = value; }
		}

		[Obfuscation(Exclude=true)]
		internal String[] RowsToSkipAndLimit
		{
			get { return _rowsToSkipAndLimit;}
			set { _rowsToSkipAndLimit = value;}
		}
		//
		//PRIRERIA Specific - End
		//

		[
			Editor("IBM.Data.Tools.db2vcmui.gui.IfxCommandTextEditor, db2vcmui91, Version =9.1.0.0, Culture=neutral, PublicKeyToken=7c307b91aa13d208", typeof(System.Drawing.Design.UITypeEditor)), 
			IfxDescription("DbCommand_CommandText"),
			IfxCategory("DataCategory_Data"),
			RefreshProperties(RefreshProperties.All),
			DefaultValue(""), 
		]
		public override String CommandText
		{
			get {
				bool myTrace = IfxTrace.IsTraceOn();
				ulong traceData = 0ul;
				if (myTrace) IfxTrace.PDEntry ( 0x1AA20007);
				if (myTrace) IfxTrace.PDExit ( 0x1AA20007, 0, traceData);
				return (_cmdText != null) ? _cmdText : string.Empty; 
				}
			set { 
				bool myTrace = IfxTrace.IsTraceOn();
				ulong traceData = 0ul;
				if (myTrace) IfxTrace.PDEntry1 ( 0x1AA20014, 6, 0, (value == null) ? "null" : value.ToString());
				// Any change of text invalidates the prepare and every result derived from
				// scanning the old text. Setting the same text keeps them. OnSchemaChanging throws
				// while a live reader is still open.
				if (_cmdText != value) {
					_isPrepared = false;
					_szAdjustedCommandText = null;
					_namedParamList = null;
					_bRetValFound = false;
					//PRIRERIA Specific
					OverrideColumnReturnTypes = null;
					ReplaceParametersWithValues = null;
					RowsToSkipAndLimit = null;
					// Called before _cmdText is assigned, so an active command throws and the old
					// text remains.
					OnSchemaChanging();
					m_readerColInfoDD = null;
					_cmdText    = value; 
				}
				if (myTrace) IfxTrace.PDExit ( 0x1AA20014, 0, traceData);
			}
		}

		[
			IfxDescription("DbCommand_CommandTimeout"), 
			DefaultValue(30), 
		]
		public override int CommandTimeout 
		{
			get { return _commandTimeout; }

			set
			{
				if (value < 0) {
					throw ADP.InvalidCommandTimeout(value);
				}
				_commandTimeout = (int)value;
			}
		}

		public void ResetCommandTimeout() {
			_commandTimeout = ADP.DefaultCommandTimeout;
		}

		[
			IfxCategory("DataCategory_Data"),
			DefaultValue(CommandType.Text),
			RefreshProperties(RefreshProperties.All), 
			IfxDescription("DbCommand_CommandType")
		]
		public override System.Data.CommandType CommandType 
		{
			get { return _commandType; }

			set 
			{ 
				if (_commandType != value) {
					OnSchemaChanging();
					m_readerColInfoDD = null;
					switch(value) {
							case CommandType.Text:
							case CommandType.StoredProcedure:
							case CommandType.TableDirect:
								_commandType = value;
								break;
							default:
								throw ADP.InvalidCommandType(value);
					}
				}
			}
		}

		[
			IfxCategory("DataCategory_Behavior"),
			DefaultValue(null), 
			IfxDescription("DbCommand_Connection")
		]
		public IfxConnection Connection
		{
			get { return _connection;}

			set 
			{
				if (value != _connection) {
					OnSchemaChanging();
					m_readerColInfoDD = null;
					if (null != _connection) {
						_connection.RemoveCommand(this);
					}
					_connection  = value;
					if (null != _connection) {
						_connection.AddCommand(this);
						// Set the command timeout to the connections 
						// query timeout unless a timeout is set in the
						// connection string
						if (_connection._connSettings._iQueryTimeout != -1  ) {
							_commandTimeout = _connection._connSettings._iQueryTimeout;
                        }
                        // Native memory for statement list links is allocated from the
                        // connection's pool.
                        _pool = _connection._pMemPool;
                    }
                }
            }
        }

		[
			IfxCategory("DataCategory_Data"),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Content),  
			IfxDescription("DbCommand_Parameters")
		]
		public IfxParameterCollection Parameters
		{
			get {
				if(null == _parameterCollection)
					_parameterCollection=new IfxParameterCollection(this);
				return _parameterCollection;
			}
		}

		[
			Browsable(false),
			DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
			IfxDescription("DbCommand_Transaction")
		]
		public IfxTransaction Transaction
		{
			get { return transaction; }

			set
			{
				if (value != transaction) {
					OnSchemaChanging();
					transaction = value;
				}
			}
		}

		[
			IfxDescription("DbCommand_UpdatedRowSource"), 
			IfxCategory("DataCategory_Behavior"),
			DefaultValue(UpdateRowSource.Both)
		]
		public override System.Data.UpdateRowSource UpdatedRowSource
		{
			get { return _updatedRowSource; }
			set 
			{
				switch(value) {
				case UpdateRowSource.None:
				case UpdateRowSource.OutputParameters:
				case UpdateRowSource.FirstReturnedRecord:
				case UpdateRowSource.Both:
					_updatedRowSource = value;
					break;
				default:
					throw ADP.InvalidUpdateRowSource((int)value);
				}
			}
		}

		/// <summary>
		/// Binds relevant parameter values to the underlying OUT parameters as 
		/// Ifx type in place of .NET types. Using IfxTypes would help maintain
		/// precision. Note that for non-numeric data types, like CHAR, the
		/// underlying value returned in both .NET and Ifx type would be same.
		/// Invoking this method is equivalent to invoking the IfxCommand method
		/// object.Parameters.IfxTypeOutput
		/// </summary>
		public bool IfxTypeOutput
		{
			get 
			{
				bool myTrace = IfxTrace.IsTraceOn();
				ulong traceData = 0ul;
				if (myTrace) IfxTrace.PDEntry ( 0x1AA304E1);
				if (myTrace) IfxTrace.PDExit1 ( 0x1AA304E1, 0, traceData, 34, 0, m_bOutputParamUseIfxType);
				return m_bOutputParamUseIfxType;
			}
			set
			{
				bool myTrace = IfxTrace.IsTraceOn();
				ulong traceData = 0ul;
				if (myTrace) IfxTrace.PDEntry1 ( 0x1AA304E0, 34, 0, value);
				m_bOutputParamUseIfxType = value; 
				Parameters.IfxTypeOutput = value;
				if (myTrace) IfxTrace.PDExit ( 0x1AA304E0, 0, traceData);
			}
		}
		/// <summary>
		/// This property is documented here
		/// http://blogs.msdn.com/dataaccess/archive/2004/03/15/90274.aspx
		/// Used by our tools to cleanup memory
		/// </summary>
		[
			DefaultValue(false),
			System.ComponentModel.Browsable(false),
			DesignerSerializationVisibility (System.ComponentModel.DesignerSerializationVisibility.Hidden)
		]
		public bool DisposeOnAdapterDisposeInternal 
		{
			get 
			{
				bool myTrace = IfxTrace.IsTraceOn();
				ulong traceData = 0ul;
				if (myTrace) IfxTrace.PDEntry ( 0x1AA300AC);
				if (myTrace) IfxTrace.PDExit1 ( 0x1AA300AC, 0, traceData, 34, 0, bDisposeOnAdapterDispose);
				return bDisposeOnAdapterDispose;
			}
			set
			{
				bool myTrace = IfxTrace.IsTraceOn();
				ulong traceData = 0ul;
				if (myTrace) IfxTrace.PDEntry1 ( 0x1AA300AD, 34, 0, value);
				bDisposeOnAdapterDispose = value; 
				if (myTrace) IfxTrace.PDExit ( 0x1AA300AD, 0, traceData);
			}
		}


		
		internal IntPtr GetDescriptorHandle() 
		{
			// The descriptor handle is cached after the first query until disposal or a connection
			// close resets it.
			if(_hdesc != IntPtr.Zero) return _hdesc;

			int attrLen = 0;
			Ifx32.RETCODE rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLGetStmtAttrW(_cmdWrapper._stmt, 
													10011, 
													(IntPtr) _cmdWrapper._dataReaderBuf.Ptr, System.IntPtr.Size, out attrLen);
			if(rc != Ifx32.RETCODE.SUCCESS)
			{
				_connection.HandleError(_cmdWrapper._stmt, Ifx32.SQL_HANDLE.STMT, rc);
			}
			// The attribute call writes a pointer-sized handle into the reader buffer, and that
			// handle is read back from there.
			_hdesc = Marshal.ReadIntPtr(_cmdWrapper._dataReaderBuf.Ptr, 0);
			return _hdesc;
		}

		// The char twin of InputStreamingBuffer, for parameters streamed from a TextReader.
		internal char[] InputStreamingCharBuffer => _InputStreamingCharBuffer ?? (_InputStreamingCharBuffer = new char[_inputStreamingBufferLen]);
		private char[] _InputStreamingCharBuffer;

		internal byte[] InputStreamingBuffer
		{
			get 
			{
					if(_InputStreamingBuffer == null) _InputStreamingBuffer = new byte[_inputStreamingBufferLen];
					return _InputStreamingBuffer;
			}
		}

		internal IntPtr GetStatementHandle() {
			if(_cmdWrapper == null ) 
			{
				_cmdWrapper = new CMDWrapper();
			}

			_cmdWrapper._connection    = _connection;
			_cmdWrapper._command       = this;

			if(_cmdWrapper._dataReaderBuf == null) {	// lazy initialization
				_cmdWrapper._dataReaderBuf = new CNativeBuffer(4096);
			}

			IntPtr pStatementHandle = _cmdWrapper._stmt;
			if (pStatementHandle != IntPtr.Zero) {

				// A statement left canceled must have its cursor closed before reuse.
				if( _canceling ) {
					UnsafeNativeMethods.Ifx32.SQLFreeStmt(_cmdWrapper._stmt, (short)Ifx32.STMT.CLOSE);
					_canceling = false;
				}
				// Parameters bound by a previous execution are unbound so the next execution can
				// bind fresh buffers. An unbind failure is ignored.
				if (_parameterCollection != null && 0 < _parameterCollection.Count ) {
					if(_parameterCollection.CollectionIsBound) 	{ 
						Ifx32.RETCODE rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLFreeStmt(pStatementHandle, (short)Ifx32.STMT.UNBIND);
						if (rc != Ifx32.RETCODE.SUCCESS) {
							// An unbind failure is ignored.
						}
						_parameterCollection.CollectionIsBound = false;
					}
				}
			}
			else {
				// A new handle has nothing prepared on it, so any earlier prepare state is
				// discarded.
				_isPrepared = false;
				AllocateAndLinkStatementHandle(out pStatementHandle, ref _cmdWrapper._pStmtListLink, out _bNamedParamEnabled);
				_cmdWrapper._stmt = pStatementHandle;
			}

			return pStatementHandle;
		}

		// GetStatementHandleUci()
		//      Allocates and links statement handle for a UCI connection (for U2 DRDA)
		internal nmpU2Class.UciStatementWrapper GetStatementHandleUci()
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if(myTrace)
				IfxTrace.PDEntry1(0x1AA20528, 6, 0, "GetStatementHandleUci");

			nmpU2Class.UciStatementWrapper uciStatementWrapper =null;
			
			if (_cmdWrapper==null) 
				_cmdWrapper = new CMDWrapper();

			_cmdWrapper._connection = _connection;
			_cmdWrapper._command    = this;

			uciStatementWrapper = _cmdWrapper._mUciStatementWrapper;
			if (uciStatementWrapper!=null)
			{
				if ( _canceling )
				{
					// On the U2 path, closing the statement stands in for both cancel cleanup and
					// unbinding.
					if(uciStatementWrapper!=null)
						uciStatementWrapper.Close();
					_canceling = false;
				}
				if (_parameterCollection != null && 0 < _parameterCollection.Count ) {
					if(_parameterCollection.CollectionIsBound) 	
					{ 	
							uciStatementWrapper.Close();
							_parameterCollection.CollectionIsBound = false;
					}
				}
			}
			else
			{
				_isPrepared = false;
				uciStatementWrapper = _connection._dbcWrapper._mUciConnectionWrapper.CreateUciStatement();

				_cmdWrapper._mUciStatementWrapper = uciStatementWrapper;
			}
			if(myTrace)
				IfxTrace.PDExit(0x1AA20528, 0, traceData);
			
			return uciStatementWrapper;
		}

		private IntPtr GetKeyInfoStatementHandle() {
			IntPtr pStatementHandle = _cmdWrapper._keyinfostmt;
			if (pStatementHandle != IntPtr.Zero) {
			}
			else {
				bool t_bNamedParamEnabled;
				AllocateAndLinkStatementHandle( out pStatementHandle, ref _cmdWrapper._pKeyInfoStmtListLink, out t_bNamedParamEnabled, true);
				_cmdWrapper._keyinfostmt = pStatementHandle;
			}
			return pStatementHandle;
		}

		private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink, out bool bNamedParamEnabled) {
			this.AllocateAndLinkStatementHandle(out stmt, ref pStmtListLink, out bNamedParamEnabled, false);
		}

		private void AllocateAndLinkStatementHandle(out IntPtr stmt, ref IntPtr pStmtListLink, out bool bNamedParamEnabled, bool fInternal)
		{
			IntPtr pNewStmtListLink = IntPtr.Zero;
			Ifx32.RETCODE rc;
			int option = 0;
			bool myTrace = IfxTrace.IsTraceOn();
			
			// Bit 0 of option reports driver tracing and is mirrored into IfxTrace. Bit 1 reports
			// whether named parameters are supported.
			rc  = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLAllocStmtADONET(_connection._dbcWrapper._dbc, fInternal ? 1 : 0,  out stmt, out option);
			// Option Flag if 1 indicates the the tracing is ON by Using the Registry Setting for Ifxtrace0
			// In case the registry setting is not enabled - The IfxTrace.IstraceOn returns False
			// In such a scenario, we should enable the Tracing 
			if(!myTrace && ((option & 1) == 1))
			{
				IfxTrace.SetIfxTraceOn();
			}
				// In case the registry version is not turned on for tracing - option Flag would be 0
				// However tracing is ON, Using Event Trace session - In this case we need to turn tracing Off
			else if(myTrace && ((option & 1) != 1))
			{
				IfxTrace.SetIfxTraceOff();
			}

			if((option & 0x2) == 0x2)
			{
				bNamedParamEnabled = true;
			}
			else
			{
				bNamedParamEnabled = false;
			}
			if(rc != Ifx32.RETCODE.SUCCESS) {
				_connection.HandleError(_connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, rc);
			}

			// Each handle slot gets one 24-byte zeroed link from the pool, registered with the
			// connection, and the link is allocated only once. The handle pointer is stored at
			// offset 16 each time a statement is allocated.
			if (pStmtListLink == IntPtr.Zero) {
				int retVal = UnsafeNativeMethods.Ifx32.nmpAllocMem(_pool, 24, ref pNewStmtListLink);
				if( retVal != 0 ) {
					// does not return any code just throw out-of-memory exception.	(FxCop)
					throw ADP.TraceException(new OutOfMemoryException());
				}
				SafeNativeMethods.ZeroMemory(pNewStmtListLink, 24);
				IntPtr pListLock = _cmdWrapper._pListLock;
				bool fRet = _connection.InsertStmtListLink(pNewStmtListLink, ref pListLock );
				_cmdWrapper._pListLock = pListLock;
				// If registration fails, the link and handle are freed before the error is
				// reported.
				if( false == fRet ) {
					UnsafeNativeMethods.Ifx32.nmpFreeMem(pNewStmtListLink);
					UnsafeNativeMethods.Ifx32.SQLFreeHandle((short) Ifx32.SQL_HANDLE.STMT, stmt);
					//Since this is pre-existing bugfix - Log UNhandled Exception
					IfxConnPool.HandleUnknownErrors("AllocateandLinkStatementHandle", ADP.InvalidOperation(),true);
				}
				pStmtListLink = pNewStmtListLink;
			}
			Marshal.WriteIntPtr(pStmtListLink, 16, stmt); // *(pStmtListLink + 16) = stmt;
		}

		public override void Cancel() {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA30001);
			if( null == _connection) {
				throw ADP.ConnectionRequired("Cancel");
			}
			if (ConnectionState.Open != _connection.State) {
				throw ADP.OpenConnectionRequired("Cancel", _connection.State);
			}
			// Sets the flag first, so the next GetStatementHandle closes the cursor even when no
			// statement exists yet.
			_canceling = true;
			// We need to make sure to cover the race condition 
			// where cancel is getting called after connection 
			// was released to the pool

			if(_cmdWrapper != null )
			{
				if(!_connection._connSettings._bIsU2ServerType) {
					if (_cmdWrapper._stmt != IntPtr.Zero) {
							Ifx32.RETCODE rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLCancel(_cmdWrapper._stmt);
					}
				}
				else {//U2 Server
					if(_cmdWrapper._mUciStatementWrapper != null)
					{	
						_cmdWrapper._mUciStatementWrapper.Close();
					}
				}
			}
			if ( myTrace ) IfxTrace.PDExit ( 0x1AA30001, 0, traceData);
		}


		object ICloneable.Clone() 
		{

			IfxCommand clone = new IfxCommand();
			clone.CommandText    = CommandText;
			clone.CommandTimeout = CommandTimeout;
			clone.CommandType    = CommandType;
			clone.Connection     = Connection;
			clone.Transaction    = Transaction;
			clone.UpdatedRowSource = UpdatedRowSource;
			// Parameters are cloned one by one. The three option objects are shared by reference,
			// so changing one of them affects both commands.
			if(_parameterCollection != null && 0 < Parameters.Count) 
			{
				IfxParameterCollection parameters = clone.Parameters;
				foreach (ICloneable parameter in Parameters)
					parameters.Add(parameter.Clone());
			}
			// PRIRERIA Specific Properties cloning
			if (OverrideColumnReturnTypes!=null)
			{
				clone.OverrideColumnReturnTypes = OverrideColumnReturnTypes;
			}
			if (ReplaceParametersWithValues!=null)
			{
				clone.ReplaceParametersWithValues = ReplaceParametersWithValues;
			}
			if (RowsToSkipAndLimit!=null)
			{
				clone.RowsToSkipAndLimit = RowsToSkipAndLimit;
			}

			return (object)clone;
		}

		internal bool RecoverFromConnection() {
			DisposeDeadDataReader();
			return (ConnectionState.Closed == cmdState);
		}

		internal void CloseFromConnection() {
			DisposeDataReader();
			if (_cmdWrapper != null) {
				// When the Connection is closed free the statement regardless of if it's reused or not.
				_cmdWrapper.DismissStatement(true); 
			}
			_cmdWrapper = null;
			_isPrepared = false;
			_hdesc = IntPtr.Zero;
			transaction = null;
		}

		internal void CloseFromDataReader() {
			
			weakDataReaderReference = null;	// Require!!! Data reader is being closed or disposed.
			
			if (null != _connection){
				_connection.SetStateExecutingFalse();
			}
			DataReaderOpen = false;
			cmdState = ConnectionState.Closed;
		}

		public IfxParameter CreateParameter() {
			return new IfxParameter();
		}

		public override int ExecuteNonQuery() 
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			int   iRows = -1;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA30002);
			IfxConnection.IfxPermission.Demand();
			// The flag is set only for the duration of the call; the finally block clears it even
			// when execution throws.
			_cmdProperty |= IfxCmdProperty.ExecNonQuery;
			try {
				iRows = ExecuteNonQueryObject();
			}finally {
				_cmdProperty &= ~IfxCmdProperty.ExecNonQuery;
				if (myTrace) IfxTrace.PDExit ( 0x1AA30002, 0, traceData);
			}
			// Runs only after a successful execution.
			Connection.CheckChain();
			return iRows;
		}
			

		public IfxDataReader ExecuteReader() {
			return ExecuteReader(CommandBehavior.Default);
		}

		public IfxDataReader ExecuteReader(CommandBehavior behavior) {
			IfxConnection.IfxPermission.Demand();
			return ExecuteReaderObject(behavior, "ExecuteReader");
		}

		internal IfxDataReader ExecuteReaderObject(CommandBehavior behavior, string method) {
			
			return ExecuteReaderObject(behavior, method, 
				IfxCursorType.ForwardOnly, false, false, false, 0);
		}

		private IfxDataReader ExecuteReaderObjectUci(CommandBehavior behavior)
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) 
				IfxTrace.PDEntry1(0x1AA20526, 6, 0, "ExecuteReaderObjectUci");

			IfxDataReader dr = null;

			nmpU2Class.UciStatementWrapper uciStmtWrapper = GetStatementHandleUci();
			if (uciStmtWrapper ==null) return dr;
			
			// set up the data reader fetch buffers
			dr = new IfxDataReader(
								(IntPtr) 0,					// stmtHndl
								(IntPtr) 0, 				// descHndl
								this, 
								behavior, 
								_cmdWrapper,
								(IntPtr) 0,
								(IntPtr) 0);
			
			if (OverrideColumnReturnTypes!=null)
			{
				dr.OverrideColumnReturnTypes = OverrideColumnReturnTypes;
			}

			if (RowsToSkipAndLimit != null)
			{
				// normal int value
				if (RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToSkip].StartsWith("@"))
				{
					if (Parameters[RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToSkip]] != null)
						dr.m_rowsToSkip = Convert.ToInt32(Parameters[RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToSkip]].Value);
				}
				else
				{
					dr.m_rowsToSkip = Convert.ToInt32(RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToSkip]);
				}
				if (dr.m_rowsToSkip <= 0) 
					dr.m_rowsToSkip = -1;		// ignore Skip options 

				// Rows To Limit
				if (RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToLimit] != null)
				{
					if (RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToLimit].StartsWith("@"))
					{
						if (Parameters[RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToLimit]] != null)
							dr.m_rowsToLimit = Convert.ToInt32(Parameters[RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToLimit]].Value);
					}
					else
					{
						dr.m_rowsToLimit = Convert.ToInt32(RowsToSkipAndLimit[(int)IfxRowsToSkipAndLimit.RowsToLimit]);
					}

					if (dr.m_rowsToLimit <= 0) 
						dr.m_rowsToLimit = -1;		// ignore Limit option 
				}			
			}

			if (dr.IsBehavior(CommandBehavior.SchemaOnly) ) 
			{

				// For a schema-only request on U2 the statement is prepared once; later calls
				// reuse the prepared statement.
				if (_isPrepared == false)
				{
					String preparedString = String.Empty;
					preparedString = AdjustedCommandText;
					CopyIfxParamsToUciParams();

					uciStmtWrapper.Prepare(preparedString);
					nmpU2Class.UciResultWrapper uciResultWrapper =
						uciStmtWrapper.CreateResultSet();
					CopyUciParamsToIfxParams();
					dr.UciResultWrapper = uciResultWrapper;
					_isPrepared = true;
				}
				else
				{
					CopyUciParamsToIfxParams();
					dr.UciResultWrapper = uciStmtWrapper.CreateResultSet();
				}
			}
			else
			{
				String preparedString = String.Empty;
				if (this.CommandType == CommandType.StoredProcedure)
				{
					// A stored procedure whose text already contains CALL is scanned as written,
					// without building a call. The scan is cached, and later runs use the cached text.
					if (_cmdText.Contains("CALL") || _cmdText.Contains("call"))
					{
						if (_szAdjustedCommandText == null)
						{
							IfxStmtType stmtType;
							ScanCommandText(_cmdText, out _szAdjustedCommandText, out stmtType, out _bRetValFound, out _namedParamList);
						}
						preparedString = _szAdjustedCommandText;
					}
					else
					{
						preparedString = AdjustedCommandText;
					}
				}
				else
				{
					preparedString = AdjustedCommandText;
				}

				CopyIfxParamsToUciParams();
				uciStmtWrapper.ExecuteDirect(preparedString);
				
				// U2 execution completes synchronously, so the executing state is cleared right
				// away.
				if (ConnectionState.Closed != cmdState) 
				{
					cmdState = ConnectionState.Closed;
					_connection.SetStateExecutingFalse();
				}

				CopyUciParamsToIfxParams();
				dr.UciResultWrapper = uciStmtWrapper.CreateResultSet();
				_isPrepared = true;
			}

			if(myTrace)
				IfxTrace.PDExit(0x1AA20526, 0, traceData);

			return dr;

		}



		// ExecuteNonQueryObjectUci()
		//      Used for both regular prepared and unprepared statements; UCI connections only
		private int ExecuteNonQueryObjectUci() 
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if(myTrace)
				IfxTrace.PDEntry1(0x1AA20525, 6, 0, "ExecuteNonQueryObjectUci");

			int retVal = 0;
			nmpU2Class.UciStatementWrapper uciStmtWrapper = GetStatementHandleUci();
			if (uciStmtWrapper !=null) 
			{
                String preparedString = String.Empty;

                // Text containing "call" in either case is scanned as written. Later runs use the
                // cached adjusted text.
                if (_cmdText.IndexOf("call") != -1 || _cmdText.IndexOf("CALL") != -1)
                {
                    if (_szAdjustedCommandText == null)
                    {
                        IfxStmtType stmtType;
                        ScanCommandText(_cmdText, out _szAdjustedCommandText, out stmtType, out _bRetValFound, out _namedParamList);
                    }
                    preparedString = _szAdjustedCommandText;
                }
                else
                {
                    preparedString = AdjustedCommandText;
                }

				CopyIfxParamsToUciParams();
				uciStmtWrapper.ExecuteDirect(preparedString);
				retVal = uciStmtWrapper.RecordsAffected;
				if (ConnectionState.Closed != cmdState) 
				{
					cmdState = ConnectionState.Closed;
					_connection.SetStateExecutingFalse();
				}

				CopyUciParamsToIfxParams();
				
			}

			if(myTrace)
				IfxTrace.PDExit(0x1AA20525, 0, traceData);

			return retVal;
		}


		// CopyIfxParamsToUciParams()
		//    Takes all IfxParameter values (in the command) and passes them on to UCI layer (UCI parameters)
		//    for prepare/execute.

		private void CopyIfxParamsToUciParams()
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if(myTrace)
				IfxTrace.PDEntry1(0x1AA20529, 6, 0, "CopyIfxParamsToUciParams");

			if(_cmdWrapper != null && _cmdWrapper._mUciStatementWrapper != null) 
			{
				_cmdWrapper._mUciStatementWrapper.RemoveAllParameters();
				nmpU2Class.UciParamCollectionWrapper parameterCollection = 
					_cmdWrapper._mUciStatementWrapper.GetUciParameterCollection();
				if (parameterCollection != null)
				{
					int paramIndex=0;
					// Need to handle out parameters for statements and stored procs
					if (_namedParamList != null)
					{
						IfxParameter ifxParam;
						foreach (string paramName in _namedParamList)
						{
							int ordinal = Parameters.IndexOf(paramName);
							ifxParam = Parameters[ordinal];
							nmpU2Class.UciParameterWrapper uciParam = 
								new nmpU2Class.UciParameterWrapper(
								paramIndex, 
								ifxParam.ParameterName, 
								ifxParam.Direction, 
								ifxParam.DbType, 
								ifxParam.Value, 
								ifxParam.Size);
							parameterCollection.Add(uciParam);
							paramIndex++;
						}
					}
					else
					{
						foreach (object param in Parameters)
						{
							IfxParameter ifxParam = (IfxParameter)param;
							nmpU2Class.UciParameterWrapper uciParam = 
									new nmpU2Class.UciParameterWrapper(
									paramIndex, 
									ifxParam.ParameterName, 
									ifxParam.Direction, 
									ifxParam.DbType, 
									ifxParam.Value, 
									ifxParam.Size);
							parameterCollection.Add(uciParam);
							paramIndex++;
						}
					}
				}
			}

			if(myTrace)
				IfxTrace.PDExit(0x1AA20529, 0, traceData);

			return;
		}


		// CopyUciParamsToIfxParams()
		//      Copies all uci param values (back from uci layer) after execute is done on server.
		//      Updates IfxParameter values with values on UCI parameter collection

		private void CopyUciParamsToIfxParams()
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if(myTrace)
				IfxTrace.PDEntry1(0x1AA2052A, 6, 0, "CopyUciParamsToIfxParams");

			object[] objParamValues=null;
			if (_cmdWrapper!=null && _cmdWrapper._mUciStatementWrapper!=null)
			{
				objParamValues = _cmdWrapper._mUciStatementWrapper.GetUciOutputParametersValues();
				if (objParamValues!=null)
				{
					int iParamValueIndex = 0;
					// Output values come back in the same order they were sent, by name list or by
					// position. In the positional case, extra values or extra parameters are
					// ignored.
					if (_namedParamList!=null)
					{
						int ordinal=0;
						int i=0;
						foreach (string paramName in _namedParamList)
						{
							ordinal = Parameters.IndexOf(paramName);
							Parameters[ordinal].Value = objParamValues[i];
							i++;
						}
					}
					else
					{
						while (iParamValueIndex < objParamValues.Length && iParamValueIndex < Parameters.Count)
						{
							Parameters[iParamValueIndex].Value = objParamValues[iParamValueIndex];
							iParamValueIndex++;
						}
					}
				}
			}
			if(myTrace)
				IfxTrace.PDExit(0x1AA2052A, 0, traceData);

			return;
		}


        // ExecuteXmlReader()
        //      Executes a reader and returns its XML data through an XmlReader. For U2 DRDA 
        //      the string data is returned; otherwise an empty stream.
        public XmlReader ExecuteXmlReader() 
		{

			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) 
				IfxTrace.PDEntry1 ( 0x1AA300C3, 6, 0, _cmdText);

			if (string.IsNullOrEmpty(_cmdText)){
				if(myTrace) traceData |= 0x1;
				throw ADP.CommandTextRequired("ExecuteXmlReader");
			}

			XmlReader xr = null;

			string trimmedCommandText = _cmdText.ToLower()	;
			bool bTopLevelOnly	= false;
			bool bServerFormat	= false;

			if (!_connection._connSettings._bIsU2ServerType)
			{
				string cmdText = _cmdText;
				if (!_bIsXmlCommand)
				{
					// A trailing "FOR XML" clause is cut from the command text for this execute
					// only, and the text and its scan are given back after it; the reader formats
					// the XML on the client. "xmldata" after it also asks for a schema.
					int iFORXML = trimmedCommandText.IndexOf("for xml");
					if (iFORXML != -1)
					{
						_cmdText = _cmdText.Substring(0, iFORXML);
						_szAdjustedCommandText = null;
						bServerFormat=true;
						if (trimmedCommandText.IndexOf("xmldata", iFORXML) != -1) 
						{
							bTopLevelOnly	= true;
						}
					}
				}

				IfxDataReader ifxReader;
				try
				{
					ifxReader = ExecuteReaderObject(CommandBehavior.Default,"ExecuteXmlReader"); 
				}
				finally
				{
					_cmdText = cmdText;
					if (bServerFormat)
						_szAdjustedCommandText = null;
				}

				if (_xmlRoot!= null) 
				{
					ifxReader.RootTagStart= _xmlRoot;
					ifxReader.RootTagEnd = _xmlRoot;
				}

				if (false == bServerFormat) 
				{
					// Without FOR XML, the first column of the first row is taken as XML. With no
					// row or a null value, the result is an empty document, or only the root tags
					// when a root is set.
					if ( ifxReader.Read() && ! ( ifxReader.IsDBNull(0))) 
					{
						xr = ifxReader.GetXmlReader(0,false,true);
					}
					else 
					{
						// Should return an empty XML document with the root element when no data is returned.
						// So send back an empty reader.

						StringReader stringReader ;
						if(_xmlRoot != null)
						{
							stringReader = new StringReader(ifxReader.RootTagStart + ifxReader.RootTagEnd);
						}
						else
						{
							stringReader = new StringReader(String.Empty);
						}
						xr = new XmlTextReader(stringReader);
						ifxReader.Close();

					}
				}
				else 
				{
					xr = new IfxForXmlReader(ifxReader);
					((IfxForXmlReader)xr).DoSchema = bTopLevelOnly;
				}

			}
			else // U2 DRDA
			{
				xr = ExecuteXmlReaderUci();
			}
			if (myTrace) IfxTrace.PDExit ( 0x1AA300C3, 0, traceData);

			return xr;
		}


        // ExecuteXmlReaderUci
        // U2 DRDA Helper function for ExecuteXmlReader()
        private XmlReader ExecuteXmlReaderUci()
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry(0x1AA300C4);

			// Execute the reader and return an XmlReader containing
			// the data from the returned strings; if there is no xml string,
			// an empty stream is returned.
            IfxDataReader idr = ExecuteReaderObject(CommandBehavior.Default, "ExecuteXmlReader");
			StringBuilder sb = new StringBuilder();
			string data;
			while (idr.Read())
			{
				// Non-string and empty values are skipped; the rest are joined into one document.
				data = idr.GetValue(0) as string;
				if (string.IsNullOrEmpty(data))
					continue;
				sb.Append(data);
			}

			StringReader	sr = new StringReader(sb.ToString());
			XmlTextReader	xr = new XmlTextReader(sr);
			xr.XmlResolver = null;
			idr.Close();
			if (myTrace) IfxTrace.PDExit(0x1AA300C4, 0, traceData);
			return xr;
		}

		internal System.IO.Stream ExecuteStream() 
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA20198);

			System.IO.Stream streamValue = null;
			String trimmedCommandText = _cmdText.ToLower();

			IfxDataReader reader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");

			try
			{
				if (_xmlRoot!= null) 
				{

					reader.RootTagStart= _xmlRoot;
					reader.RootTagEnd = _xmlRoot;
				}

				if (reader.Read())
				{
					streamValue=reader.GetStream(0,true);
				}
			}
			finally
			{
				// The reader stays open when a stream was returned, because the stream reads from
				// it.
				if (null == streamValue && null != reader)
				{
					reader.Close();
				}
			}
			if ( myTrace ) IfxTrace.PDExit ( 0x1AA20198, 0, traceData);

			return streamValue;
		}

		public override Object ExecuteScalar() 
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA30012);
			IfxConnection.IfxPermission.Demand();

			object value = null;
			IDataReader dataReader = null;
			try {
				ValidateConnectionAndTransaction("ExecuteScalar");
				
				if (!_connection._connSettings._bIsU2ServerType ) 
					dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");
				else
                    dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecuteScalar");                

                // A query with no rows or no columns returns null rather than DBNull.
                if (dataReader.Read() && 0 < dataReader.FieldCount) {
					value = dataReader.GetValue(0);
				}
			}
			finally{
				if (null != dataReader) {
					dataReader.Dispose();
				}
				if (myTrace) IfxTrace.PDExit ( 0x1AA30012, 0, traceData);
			}
			return value;
		}

		internal void OnSchemaChanging() {
			if (ConnectionState.Closed != cmdState) {
				DisposeDeadDataReader();
				// A dead reader is cleaned up first; only a reader that is still alive makes the
				// change fail.
				if (ConnectionState.Closed != cmdState) {
					throw ADP.CommandIsActive(this, cmdState);
				}
			}
		}

		internal void OnSchemaChangingAllowActiveCommand() {
			if (ConnectionState.Closed != cmdState) {
				DisposeDeadDataReader();
			}
		}

		public override void Prepare() {

			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA30013);
			IntPtr stmt = IntPtr.Zero;

			// run some demand for the preparing 
			IfxConnection.IfxPermission.Demand();

			

			//Check connection parameters
			if( _connection == null || ! _connection.IsOpen) {
				throw ADP.InvalidOperation("");
			}

			//Check Preparitions
			// need to allow stored procedures to become prepared currently 
			// queuedupdatetable resets the commandtext to be a stored procedure 
			// which removes the previous values and isprepared has no impact
			// this could be a problem for certain things that become different 
			// stored procedures.
			
			if( CommandType == CommandType.TableDirect) {
				return;
			}

			if(!_connection._connSettings._bIsU2ServerType) {
				stmt = GetStatementHandle();
				Ifx32.RETCODE rc = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLPrepareADONET(stmt, AdjustedCommandText, 0, CommandTimeout);
			if( Ifx32.RETCODE.SUCCESS != rc) {
				_connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, rc);
				}
				_isPrepared = true;
				StatementHandle = stmt;
			}
			else { //U2 Server
					PrepareUci();
					_isPrepared = true;
			}

			if ( myTrace ) IfxTrace.PDExit ( 0x1AA30013, 0, traceData);
		}


		// PrepareUci()
		//      Prepares the statement handle for a UCI connection
		//      Creates Statement object and calls its prepare method; the 
		//      executing of the statement happens after, at DataReader metadata
		//      retrieval or execute non-query/reader
		private void PrepareUci() 
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if(myTrace)
				IfxTrace.PDEntry1(0x1AA20527, 6, 0, "PrepareUci");

			nmpU2Class.UciStatementWrapper uciStmtWrapper = GetStatementHandleUci();
			if (uciStmtWrapper !=null) 
			{
				uciStmtWrapper.Prepare(AdjustedCommandText);
			}

			if(myTrace)
				IfxTrace.PDExit(0x1AA20527, 0, traceData);
		}


		internal bool Prepared  {
			get { return _isPrepared; }
			set { _isPrepared = value;}
		}

		private void ValidateConnectionAndTransaction(string method) {
			if (null == _connection) {
				throw ADP.ConnectionRequired(method);
			}
			// The connection may provide the transaction, which replaces the one set on this
			// command.
			transaction = _connection.SetStateExecuting(method, Transaction);
			cmdState = ConnectionState.Executing;
		}

		internal string AdjustedCommandText {
			get { 
				// The scan result is cached until CommandText changes or ExecuteXmlReader cuts a FOR
				// XML clause, because the scan can remove replaced parameters from the collection
				// and fills _namedParamList and _bRetValFound.
				if (_szAdjustedCommandText == null) {
					IfxStmtType stmtType;
					ScanCommandText(ConstructedCommandText, 
						out _szAdjustedCommandText, out stmtType, out _bRetValFound, out _namedParamList);
				}
				return _szAdjustedCommandText; 
			}
		}

		// if command type is CommandType.StoredProcedure, then return 'CALL StoredProcedureName(param1,..)'
		// if command type is CommandType.TableDirect, then return 'SELECT * FROM ForTableDirect'
		// otherwise just return cmdText

		private string ConstructedCommandText 
		{
			get { 
				String preparedString;
				if (_commandType == CommandType.TableDirect) 
				{
					// TableDirect treats CommandText as a table name. For "orders" the text is
					// "SELECT * FROM orders".
					preparedString  = "SELECT * FROM " + _cmdText;
				}
				else if(_commandType == CommandType.StoredProcedure)
				{
					// use ODBC CLI ODBC escape syntax
					if (null != _parameterCollection && _parameterCollection.Count > 0)
					{
						int i;
						StringBuilder cmdBuf = new StringBuilder();
						if (_parameterCollection[0].Direction == ParameterDirection.ReturnValue)
						{
							cmdBuf.Append("{?=CALL " + _cmdText + "(");
							if (_parameterCollection.Count > 1)
								cmdBuf.Append("?");
							for (i = 2; i < _parameterCollection.Count; i++)
								cmdBuf.Append(",?");
							cmdBuf.Append(")}");
						}
						else
						{
							cmdBuf.Append("CALL " + _cmdText + "(?");
							for (i = 1; i < _parameterCollection.Count; i++)
								cmdBuf.Append(",?");
							cmdBuf.Append(")");
						}
						preparedString = cmdBuf.ToString();
					}
					else
					{
						preparedString = "CALL " + _cmdText + "()";
					}
				}
				else 
				{
					preparedString = _cmdText;
				}
				return preparedString;
			}
		}

		// Scann the command text
		// 1. scan namedParameter '@idnt'
		// 2. Identify XQUERY and DDL statement
		// 3. Identify RetVal parameter
		// OutPut params:
		//    szOutCommandText - Adjusted CommandText
		//    stmtType - Stmt Type of First Statement
		//    bRetValFound - Indicates if a RetVal value for 'Exec' Statements
		//    namedParameterList - Parameter List in sequence given by user
		
		// stmtType
		//   this function does not handle one odbc '{}' with multiple stmt separated by ';'
		//	 such as "{?=exec sp1 1, ?; select * from authors where au_id=?}" and "{ exec sp1 1; select * from authors where au_id=?}"
		
//		bRetValFound
//			Sets to true when 
//			a) {?=CALL sp2(
//			b) {= call1 ? write to file(myfile.txt)}where call1 is a function
//			c) EXEC ? = sp2
		
		
		private void ScanCommandText(string szInCommandText, out string szOutCommandText, out IfxStmtType stmtType, out bool bRetValFound, out ArrayList namedParamList) 
		{
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry1 ( 0x1AA30510, 6, 0, szInCommandText);

			szOutCommandText = szInCommandText;
			stmtType = IfxStmtType.Undefined;
			bRetValFound    = false;
			namedParamList = null;

			if( null == szInCommandText) {
				if ( myTrace) 
					IfxTrace.PDExit1 ( 0x1AA30510, 0, traceData, 6, 0, szOutCommandText);
				return;
			}
			
			Match xqueryMatch = null;
			Match ddlMatch = null;
			Match retvalMatch = null;
			bool bCurlyFound = false;

			string inStr = szInCommandText;
			// XQUERY and CREATE statements skip return-value detection and named-parameter
			// rewriting entirely, so '@' in them is left as is.
			xqueryMatch = regexXQ.Match(inStr);
			ddlMatch = regexDDL.Match(inStr);
			if ((null == xqueryMatch || false == xqueryMatch.Success) &&
				(null == ddlMatch || false == ddlMatch.Success))
			{
				// An ODBC escape "{ ... }" is unwrapped for scanning, and the braces are added
				// back around the rewritten text.
				Match curlyMatch = regexCurly.Match(inStr);
				if (null != curlyMatch && curlyMatch.Success)
				{
					inStr = curlyMatch.Groups["Stmt"].Value;
					bCurlyFound = true;
				}
				retvalMatch = regexRetval.Match(inStr);
			}

			if ((null == xqueryMatch || false == xqueryMatch.Success) &&
				(null == ddlMatch || false == ddlMatch.Success))
			{
				if (null != retvalMatch && retvalMatch.Success)
				{
					if (retvalMatch.Groups["RetVal"].Value.Length > 0)
					{
						bRetValFound = true;
					}
					try
					{
						// The first word after an optional "?=" or "@name=" is parsed
						// case-insensitively as the statement type; a word that is not an
						// IfxStmtType member leaves Undefined.
						stmtType = (IfxStmtType) Enum.Parse(typeof(IfxStmtType),
							retvalMatch.Groups["StmtType"].Value, true);
					}
					catch(ArgumentException)
					{
						stmtType = IfxStmtType.Undefined;
					}
				}
				
				// Named markers are rewritten only when both the connection setting and the flag
				// from statement allocation allow it; otherwise the text passes through unchanged
				// and namedParamList stays null, so parameters bind by position in collection
				// order.
				if (_connection._connSettings._bNamedParameters
					&& _bNamedParamEnabled)
				{
                    namedParamList = new ArrayList();

					StringBuilder outBuf = new StringBuilder(szInCommandText.Length);
					if (bCurlyFound)
						outBuf.Append("{");

					int nIndex, len, nValLen;
					int lenInnerCmdText = inStr.Length;
					for (nIndex = 0; nIndex < lenInnerCmdText; nIndex++) 
					{
						char ch = inStr[nIndex];
						// Quoted literals and quoted identifiers are copied verbatim so an '@'
						// inside them is not taken as a parameter. An unterminated quote copies to
						// the end of the text.
						if (ch == '\'') 
						{
							do 
							{
								outBuf.Append(inStr[nIndex]);
								nIndex++;
							} while ((nIndex < lenInnerCmdText) && (inStr[nIndex] != '\''));
							if (nIndex < lenInnerCmdText)
								outBuf.Append(inStr[nIndex]);
						}
						else if (ch == '"') 
						{
							do 
							{
								outBuf.Append(inStr[nIndex]);
								nIndex++;
							} while ((nIndex < lenInnerCmdText) && (inStr[nIndex] != '\"'));
							if (nIndex < lenInnerCmdText)
								outBuf.Append(inStr[nIndex]);
						}
						else if (ch == '@') 
						{
							len = nIndex;
							// it is named parameter token
							// up to identifier.  Named parameters are replaced with question marks
							// Prireria ODBC driver does require that 
							// named parameters are replaced with question marks excluding system defined variables starting with "@@"
							nValLen = 1; // for @ symbol
							nIndex++;
							if ( nIndex < lenInnerCmdText ) 
							{
								ch = inStr[nIndex];
								// The identifier after '@' takes letters, digits, '_', '$', '#',
								// '@' and any other non-space, non-symbol, non-punctuation
								// character. For "where id=@p1 and x=1" the token is "@p1", it
								// becomes '?', and "@p1" is appended to namedParamList.
								while ((Char.IsLetterOrDigit(ch)) || ch == '_' || 
									ch == '$' || ch == '#' || ch == '@' ||
									(!Char.IsWhiteSpace(ch) && !Char.IsSymbol(ch) && !Char.IsPunctuation(ch))) 
								{
									nValLen += 1;
									nIndex++;
									if (nIndex < lenInnerCmdText)
										ch = inStr[nIndex];
									else
										break;
								}
								// A lone '@' followed by a space or punctuation has nValLen 1 and
								// is copied as a plain '@'.
								if (nValLen > 1)
								{
									String paramName = inStr.Substring(len, nValLen);
									// A name listed in ReplaceParametersWithValues is written into
									// the text as its value's ToString() and removed from the
									// collection, so it no longer occupies a '?' position. A null
									// Value would throw here.
									if (ReplaceParametersWithValues != null && 
										ReplaceParametersWithValues.Contains(paramName) && 
										_parameterCollection.Contains(paramName))
									{
										outBuf.Append(_parameterCollection[paramName].Value.ToString());
										_parameterCollection.RemoveAt_NoSchemaChanging(paramName);
									}
									else
									{
										namedParamList.Add(inStr.Substring(len, nValLen));
										outBuf.Append('?');
									}
								}
								else
									outBuf.Append('@');
								// The inner loop stops on the first character after the name;
								// stepping back lets the outer loop handle that character itself,
								// for example a quote or '/'.
								nIndex--;   // nIndex pointing to exception character but loop again increments next index.
							}
							else    // a '@' is only for command text
								outBuf.Append('@');
						} 
						else if (ch == '/') 
						{
							// Block comments are copied whole so '@' and quotes inside them are
							// not scanned. A '/' not followed by '*' is stepped back over so the
							// next character is processed normally.
							outBuf.Append(inStr[nIndex]);
							nIndex++;
							if (nIndex < lenInnerCmdText)
							{
								ch = inStr[nIndex];
								if (ch == '*') 
								{
									outBuf.Append(ch);
									// beginning of comment block
									bool fExit = false;
									while (!fExit) 
									{
										nIndex++;
										if (nIndex < lenInnerCmdText) 
										{
											ch = inStr[nIndex];
											outBuf.Append(ch);
											if (ch == '*') 
											{
												nIndex++;
												if (nIndex < lenInnerCmdText) 
												{
													ch = inStr[nIndex];
													outBuf.Append(ch);
													if (ch == '/') 
													{
														fExit = true;
													}
												}
												else
													break;
											}
										}
										else
											break;
									}
								}
								else
								{
									// not the start of a comment block:
									//   consider '/' a separate token.
									nIndex--;
								}
							}
						}
						else  
						{
							outBuf.Append(inStr[nIndex]);
						}
					} // while (nIndex < inStr.Length)
					
					// Finish odbc escape sequence
					if (bCurlyFound)
						outBuf.Append("}");

					 // An empty list is turned into null so callers treat the command as
					 // positional.
					 szOutCommandText = outBuf.ToString();

					 // By setting this to a Nothing if empty, 
					 // useParameterCollection() checks will be true which is used by the Prireria driver.
					 if (namedParamList.Count == 0)
						 namedParamList = null;
				}
			}
			if ( myTrace) 
				IfxTrace.PDExit1 ( 0x1AA30510, 0, traceData, 6, 0, szOutCommandText);

			return;
		} // method ScanCommandText

		public IfxRecord ExecuteRow() {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302D5 );
			IfxConnection.IfxPermission.Demand();
			try {
				// ExecuteRow is not supported on U2.
				if (null == _connection || !_connection._connSettings._bIsU2ServerType) {
					IfxRecord record = null;
					IfxDataReader dataReader = ExecuteReaderObject(CommandBehavior.SingleRow, "ExecuteRow");
					dataReader.CacheData = true;
					if (dataReader.HasRows) {
						int n = dataReader.FieldCount;
						dataReader.MaterializeDataAndClose();
						record = new IfxRecord(dataReader, n);
					}
					else {
						dataReader.Close();
					}
					return record;
				}
				throw ADP.NotSupported();
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302D5, 0, traceData );
			}
		}

		public IfxDataReader ExecutePageReader(int startRow, int numRows) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry2 ( 0x1AA3042F, 13, 0, startRow, 13, 0, numRows );
			IfxDataReader dataReader = null;
			bool fetch = false;
			try {
				// startRow is 1-based; numRows 0 means no upper fetch limit. Their sum must fit in
				// Int32.
				if (0 >= startRow) {
					throw ADP.ArgumentOutOfRange("startRow");
				}
				else if (0 > numRows) {
					throw ADP.ArgumentOutOfRange("numRows");
				}
				else if ((long)startRow + numRows > int.MaxValue) {
					throw ADP.SumOverflow("ExecutePageReader", "startRow", "numRows", "Int32.MaxValue");
				}
				string commandText = AdjustedCommandText;
				if (null != commandText) {
					// The first six characters of the trimmed text decide whether the query is
					// allowed; text shorter than six characters throws from Substring.
					commandText = commandText.Trim().Substring(0, 6).ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS);
					if (("SELECT" != commandText) && ("VALUES" != commandText)) {
						throw ADP.IfxCommand_SelectOnly("IfxCommand.ExecutePageReader");
					}
					// A static cursor is needed to position past row 1, and for VALUES. The last
					// value is the row limit; for example, startRow 11 with numRows 10 fetches up
					// to row 20.
					dataReader = ExecuteReaderObject(CommandBehavior.Default, "ExecutePageReader", ((1 != startRow) || (commandText == "VALUES")) ?
						IfxCursorType.Static : IfxCursorType.ForwardOnly, false, false, false, (0 != numRows) ? ((startRow + numRows) - 1) : 0);
					if (null != dataReader) {
						fetch = dataReader.FetchPage(startRow, numRows);
					}
				}
				else {
					throw ADP.CommandTextRequired("ExecutePageReader");
				}
			}
			finally {
				if (myTrace) IfxTrace.PDExit1 ( 0x1AA3042F, 0, traceData, 34, 0, fetch );
			}
			return dataReader;
		}

		public IfxResultSet ExecuteResultSet(IfxCursorType cursorType) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302CE );
			try {
				return ExecuteResultSetObject(CommandBehavior.Default, cursorType, false, false);
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302CE, 0, traceData );
			}
		}

		public IfxResultSet ExecuteResultSet(CommandBehavior behaviour, IfxCursorType cursorType) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302CF );
			try {
				return ExecuteResultSetObject(behaviour, cursorType, false, false);
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302CF, 0, traceData );
			}
		}

		public IfxResultSet ExecuteResultSet(CommandBehavior behaviour, IfxCursorType cursorType, bool abortOnOptValueChg) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302D0 );
			try {
				return ExecuteResultSetObject(behaviour, cursorType, abortOnOptValueChg, false);
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302D0, 0, traceData );
			}
		}


		public IfxResultSet ExecuteResultSet(IfxResultSetOptions options) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302D1 );
			try {
				return ExecuteResultSet(CommandBehavior.Default, options, false);
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302D1, 0, traceData );
			}
		}

		public IfxResultSet ExecuteResultSet(CommandBehavior behaviour, IfxResultSetOptions options) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302D2 );
			try {
				return ExecuteResultSet(behaviour, options, false);
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302D2, 0, traceData );
			}
		}

		public IfxResultSet ExecuteResultSet(CommandBehavior behavior, IfxResultSetOptions options, bool abortOnOptValueChg) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry1 ( 0x1AA302D3, 6, 0, options.ToString() );
			try {
				IfxCursorType cursorType = IfxCursorType.ForwardOnly;
				// Updatable or Sensitive needs a keyset cursor, and Scrollable alone needs a
				// static cursor; otherwise the cursor is forward-only.
				if (((IfxResultSetOptions.Updatable == (options & IfxResultSetOptions.Updatable)) ||
					(IfxResultSetOptions.Sensitive == (options & IfxResultSetOptions.Sensitive)))) {
					cursorType = IfxCursorType.Keyset;
				}
				else if (IfxResultSetOptions.Scrollable == (options & IfxResultSetOptions.Scrollable)) {
					cursorType = IfxCursorType.Static;
				}
				return ExecuteResultSetObject(behavior, cursorType, abortOnOptValueChg, (IfxResultSetOptions.SkipDeleted == (options & IfxResultSetOptions.SkipDeleted)));
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302D3, 0, traceData );
			}
		}

		internal IfxResultSet ExecuteResultSetObject(CommandBehavior behavior, IfxCursorType cursorType, bool abortOnOptValueChg, bool skipDeleted) {
			bool myTrace = IfxTrace.IsTraceOn();
			ulong traceData = 0ul;
			if (myTrace) IfxTrace.PDEntry ( 0x1AA302D4 );
			IfxConnection.IfxPermission.Demand();
			try {
				if(!Enum.IsDefined(typeof(IfxCursorType), cursorType)) {
					throw ADP.ArgumentOutOfRange("cursorType");
				}
				if ((null != _cmdWrapper) && _cmdWrapper._connection._connSettings._bIsU2ServerType) {
					throw ADP.NotSupported();
				}
				if (myTrace) IfxTrace.PDData4 ( 0x1AA302D4, 10, 6, 0, behavior.ToString(), 6, 0, cursorType.ToString() , 34, 0, abortOnOptValueChg , 34, 0, skipDeleted ) ;
				// KeyInfo is always added because the updatable result set needs key columns.
				IfxDataReader dataReader = ExecuteReaderObject(behavior | CommandBehavior.KeyInfo, "ExecuteResultSet", cursorType, abortOnOptValueChg, skipDeleted, true, 0);
				return new IfxResultSet(dataReader);
			}
			finally {
				if (myTrace) IfxTrace.PDExit ( 0x1AA302D4, 0, traceData );
			}
		}

		protected override DbConnection DbConnection 
		{
			get
			{ 
				return Connection;
			}
			set
			{ 
				Connection = (IfxConnection)value;
			}
		}

		override protected DbTransaction DbTransaction 
		{
			get
			{
				return Transaction;
			}
			set
			{ 
				Transaction = (IfxTransaction)value;
			}
		}

		protected override DbParameter CreateDbParameter() 
		{
			return CreateParameter();
		}
	
		protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
		{
			return ExecuteReader(behavior);
		}

		
		protected override DbParameterCollection DbParameterCollection 
		{
			get
			{
				IfxParameterCollection parameters = Parameters;
				return(parameters);
			}
		}

		/// <summary>
		///	CommandBuilder sets DesignTimeProperty to control visibility in Server Explorer.
		/// </summary>
		public override bool DesignTimeVisible 
		{
			get
			{
				return _designTimeVisible;
			}
			set
			{
				_designTimeVisible=value;
			}
		}

		/// <summary>
		/// Runs the SQLParamData loop. Each SQL_NEED_DATA returns a pointer to the index of the
		/// parameter whose data must be streamed next. Row counts from the statement and, for
		/// batches, from every SQLMoreResults are summed.
		/// </summary>
		internal unsafe void StreamInputParameters(CommandBehavior behaviour, bool bBatchStmt, bool bIsExecNonQuery, ref int iTotalRowsAffected, ref int iCursorType, ref int bfFlags) {

			Ifx32.RETCODE rc;
			IntPtr pP = IntPtr.Zero;
			int paramIndex;
			int iNumRowsAffected = -1;
			bool bErrorHandled = false;
            
            IntPtr stmt = this.StatementHandle; // cache frequently access SPC variable
            
            do // More Results loop (SQLMoreResults)
			{
				while (true) {
					try {
						bErrorHandled = false;
						rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLParamDataADONET(stmt, out pP, out iNumRowsAffected, out iCursorType, out bfFlags);
						if (rc != Ifx32.RETCODE.SQL_NEED_DATA) {
							if (rc == Ifx32.RETCODE.SUCCESS)
								break;
							if (rc == Ifx32.RETCODE.SUCCESS_WITH_INFO) {
								_connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, rc);
								break;
							}
							// Marks the error as already raised, so the catch below rethrows it
							// rather than wrapping it as an unknown error.
							bErrorHandled = true;
							_connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, rc);
						}
					}
					catch (Exception exc) {
						// We want an unhandled exception thown during execute to show up in the UI
						if ( exc is System.Threading.ThreadAbortException && null != _cmdWrapper )
						{
							_cmdWrapper._bThreadAborted = true;
						}
						if (bErrorHandled)
							throw;
						IfxConnPool.HandleUnknownErrors("SQLParamData (Params)", exc, true); // will throw exception
					}
					// pP is valid only after SQL_NEED_DATA; the int it points to indexes
					// _parameterCollection.
					paramIndex = *(int*)pP;
					// Parameter Collection stores the array index values as (int)
					IfxParameter param = _parameterCollection[paramIndex];
					param.StreamData();
				}

				if ((rc == Ifx32.RETCODE.SUCCESS) ||
					(rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)) {
					// Negative counts mean no count. The total starts from the first non-negative
					// count; for example counts 3 and 2 give 5.
					if (iNumRowsAffected >= 0) {
						if (iTotalRowsAffected >= 0)
							iTotalRowsAffected += iNumRowsAffected;
						else
							iTotalRowsAffected = iNumRowsAffected;
					}
					else if (bIsExecNonQuery)
					{
						// Execute Non Query does not return any data 
						// so the results returned by the Server side
						// can be dropped.
						try {
							UnsafeNativeMethods.Ifx32.SQLFreeStmt(stmt, (short)Ifx32.STMT.CLOSE);
						}
						catch (Exception exc) {
							IfxConnPool.HandleUnknownErrors("StreamInputParameters SQLFreeStmt(CLOSE)", exc, true);
						}
					}
					else
					{
						// do not free the statement
						// let DataReader Handle the
						// Execution of the Query
						break;
					}
				}

				if (bBatchStmt) {

					do {
						try {
							rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResultsADONET(stmt, (int)behaviour,0, out iNumRowsAffected, out iCursorType, out bfFlags);
							if ((rc == Ifx32.RETCODE.SUCCESS) ||
								(rc == Ifx32.RETCODE.SUCCESS_WITH_INFO)) {
								if (iNumRowsAffected >= 0) {
									if (iTotalRowsAffected >= 0)
										iTotalRowsAffected += iNumRowsAffected;
									else
										iTotalRowsAffected = iNumRowsAffected;
								}
								else if (bIsExecNonQuery)
								{
									continue;
								}
								else
								{
									// do not free the statement
									// let DataReader Handle the
									// Execution of the Query
									break;
								}
							}
							else if (rc != Ifx32.RETCODE.NO_DATA && rc != Ifx32.RETCODE.SQL_NEED_DATA) {
								_connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, rc);
							}
						}
						catch (Exception exc) {
							if ( exc is System.Threading.ThreadAbortException && null != _cmdWrapper )
							{
								_cmdWrapper._bThreadAborted = true;
							}
							IfxConnPool.HandleUnknownErrors("SQLMoreResultsADONET (Params)", exc, true); // will throw exception
						}
					} while ((rc == Ifx32.RETCODE.SUCCESS) ||
							(rc == Ifx32.RETCODE.SUCCESS_WITH_INFO));	// More Results Loop
				}
			}while (rc == Ifx32.RETCODE.SQL_NEED_DATA);
			// Any negative total is normalized to -1, meaning no rows were counted.
			if (iTotalRowsAffected < 0) {
				iTotalRowsAffected = -1;	//Set the value to -1,the number that will be returned if no row is updated.
			}
		}
		
		#region REGEX DEFINITIONS
		private static Regex regexXQ		= new Regex(@"^\s*XQUERY", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled);
		private static Regex regexDDL		= new Regex(@"^\s*CREATE", RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled);
		/// <summary>
		/// Captures the statement inside an ODBC escape that wraps the whole text.
		/// </summary>
		private static Regex regexCurly		= new Regex(@"^\s*{\s*(?<Stmt>.*)\s*}\s*$", RegexOptions.ExplicitCapture | RegexOptions.Compiled);
		private static Regex regexRetval	= new Regex(@"\s*((?<RetVal>\?|\@[\w@#$]+)\s*=){0,1}\s*(?<StmtType>\w+).*\s*", RegexOptions.ExplicitCapture | RegexOptions.Compiled);
		#endregion
	}
}
