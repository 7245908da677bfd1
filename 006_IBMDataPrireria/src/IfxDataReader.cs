#define CODETRACE_ON // the trace locals (lFuncCall) are declared under this symbol and used outside it
namespace IBM.Data.Prireria 
{
	using System;
	using System.Diagnostics;
	using System.Collections;
	using System.Data;
	using System.Data.Common;
	using System.Threading;
	using System.Xml;
	using System.Xml.Schema;
	using System.IO;
	using System.Text;
	using System.Runtime.InteropServices;
        
	/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader2"]/*'/>
	public sealed class IfxDataReader : DbDataReader, IIfxGetTypedData, IDataReader, IEnumerable
	{
		// command will be null if IfxDataReader is constructed off a SP
		private IfxCommand				command;
		internal CommandBehavior		commandBehavior;
		private FieldNameLookup			_fieldNameLookup;
		private bool					_isClosed;
		private bool					_bNullConnect;
		private bool                    _isRead;
		private bool                    _isRowReturningResult;
		private bool					_noMoreResults;
		private bool					_isDisposing;
		private CNativeBuffer			_buffer;
		private IntPtr					_stmt;
		private IntPtr					_keyinfostmt;
		private MetaData[]				metadata;
		private DataTable				schemaTable;
		private CMDWrapper				_cmdWrapper;
		private IfxDataBuffer			m_dataBuffer;
		private IfxDataDescriptor		m_outputDD;
		private IfxDataDescriptor		m_colInfoDD;
		private IfxDataDescriptor		m_sqlddPrefOutput;
		private IfxDataDescriptor		m_sqlddPrefColInfo;
		private IfxDataWrapperCollection	m_dataWrappers = new IfxDataWrapperCollection();
		private IfxCursorType			m_cursorType = IfxCursorType.ForwardOnly;
		private string					_RootTagStart;
		private string					_RootTagEnd;
		private bool					_bIsU2ServerType = false;
		private bool					_bIsIDSServerType = false;
		private bool					m_isResultSet;
		internal int					m_rowsToSkip = -1;
		internal int					m_rowsToLimit = -1;

		internal Mutex _mutexDispose;
		internal bool _bUseLatch;

		internal IfxDataReader(IntPtr stmt,IntPtr keyinfostmt,IfxCommand command,CommandBehavior commandbehavior,CMDWrapper cmdWrapper, IntPtr pOutputDD, IntPtr pColInfoDD) : this(stmt, keyinfostmt, command, commandbehavior, cmdWrapper, IfxCursorType.ForwardOnly, false, false)
		{

		}

		internal IfxDataReader(IntPtr stmt,IntPtr keyinfostmt,IfxCommand command,CommandBehavior commandbehavior,CMDWrapper cmdWrapper, IfxCursorType cursorType, bool skipDeleted, bool isResultSet)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA200F9);
			}

			this.Command = command;
			this.commandBehavior = commandbehavior;
			_stmt = stmt;
			_keyinfostmt = keyinfostmt;
			_cmdWrapper = cmdWrapper;
			_buffer = _cmdWrapper._dataReaderBuf;
			_mutexDispose = new System.Threading.Mutex();
			m_cursorType = cursorType;
			m_skipDeleted = skipDeleted;
			m_isResultSet = isResultSet;
			
			IfxConnection conn = null;

			_bIsU2ServerType = command._connection._connSettings._bIsU2ServerType;
			_bIsIDSServerType = (command._connection.ServerType.StartsWith("IDS"));
				

			if( null != _cmdWrapper )
			{
				conn = _cmdWrapper._connection;
				if (conn != null)
				{
					CacheData = conn.CacheData;
				}
			}
			
			if (! _bIsU2ServerType)
			{
				m_dataBuffer = new IfxDataBuffer(command);
				m_dataBuffer.Reset(m_cursorType != IfxCursorType.ForwardOnly, (m_cursorType != IfxCursorType.Keyset) ? false : m_skipDeleted);
				SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);

				if( null != _cmdWrapper )
				{
					_bNullConnect = conn.AddRsRef(this);
					_bUseLatch = conn.UseLatch;
				}
				else
					_bNullConnect = false;
			}
			else
			{
				_bNullConnect = false;
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA200F9, 0, lFuncCall);
			}
		}

		// This constructor is used if this data reader is used in log reader
		internal IfxDataReader(IfxDataDescriptor outputDD, IfxDataDescriptor colInfoDD, MetaData[] inMetaData)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA202DB);
			}

			this.Command = null;
			_stmt = IntPtr.Zero;
			_keyinfostmt = IntPtr.Zero;
			_buffer = null;

			m_outputDD = outputDD;
			m_colInfoDD = colInfoDD;
			m_sqlddPrefOutput = m_outputDD;
			m_sqlddPrefColInfo = m_colInfoDD;
			metadata = inMetaData;

			_isRead = true;
			if( null != m_sqlddPrefColInfo )
				m_dataWrappers.SetDataType(m_colInfoDD);
			else
				m_dataWrappers.SetDataType(m_outputDD);		

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA200F9, 0, lFuncCall);
			}
		}

		~IfxDataReader()
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20081);
			}

			Dispose(false);

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20081, 0, lFuncCall);
			}
		}


		internal IfxConnection Connection
		{
			get 
			{
				if (null != _cmdWrapper)
				{
					return _cmdWrapper._connection;
				}
				return null;
			}
		}

		internal IfxCommand Command 
		{
			get { return command; }
			set 
			{ 
				command = value; 
				if( null != m_dataWrappers ) m_dataWrappers.Command = value;
			}
		}

		internal IntPtr Statement 
		{
			get { return _stmt; }
		}

		internal IfxCursorType CursorType
		{
			get { return m_cursorType; }
			set 
			{ 
				m_cursorType = value;
				m_dataBuffer.CursorType = value;
				if (m_cursorType == IfxCursorType.Dynamic)
				{
					m_skipDeleted = true;
				}
			}
		}

		internal string CursorName
		{
			get { return m_dataBuffer.CursorName; }
		}

		internal IntPtr CurrentRowHandle
		{
			get { return m_dataBuffer.CurrentRowHandle; }
		}

		private bool m_updatable;

		internal bool Updatable
		{
			get { return m_updatable; }
			set { m_updatable = value; }
		}

		private nmpU2Class.UciResultWrapper _mUciResultWrapper = null;

		internal nmpU2Class.UciResultWrapper UciResultWrapper
		{
			get { return _mUciResultWrapper; }
			set { _mUciResultWrapper = value; }
		}
		
		internal bool IsColumnUpdatable(int iCol)
		{
			bool fRet = false;
			if (m_updatable && !IsAddedRow)
			{
				if (!metadata[iCol].isReadOnly && !metadata[iCol].isGenerated)
				{
					if (m_cursorType == IfxCursorType.Dynamic)
					{
						fRet = HasKeysForValuesConcurrency;
					}
					else
					{
						fRet = m_sqlddPrefColInfo[iCol].Updatable;
					}
				}
			}
			return fRet;
		}

		internal bool IsAddedRow
		{
			get 
			{ 
				if (m_dataBuffer != null)
				{
					return m_dataBuffer.IsAddedRow; 
				}
				return false;
			}
		}

		private bool m_skipDeleted = false;

		internal bool SkipDeleted
		{
			get { return m_skipDeleted; }
		}

		internal IfxDataWrapperCollection DataWrappers { get { return m_dataWrappers; } }

		private Hashtable m_overrideColumnReturnTypes = null;

		internal Hashtable OverrideColumnReturnTypes
		{
			get {return m_overrideColumnReturnTypes;}
			set {m_overrideColumnReturnTypes = value;} 
		}

		internal void SetDataDescriptors(CLI_SQLDD_KIND flags)
		{
			IntPtr pMutex = IntPtr.Zero;
			try
			{
				IntPtr pOutputDD;
				IntPtr pColInfoDD;
				IntPtr pRowBind;
				IntPtr pCursorName;

				UnsafeNativeMethods.Ifx32.SQLLatchStmtAndGetDDsADONET(_stmt,
																	(int)flags,
																	out pMutex,
																	out pOutputDD,
																	out pColInfoDD,
																	out pRowBind, 
																	out pCursorName);
			
				SetDataDescriptors(pOutputDD, pColInfoDD);
				m_dataBuffer.CursorName = Marshal.PtrToStringAnsi(pCursorName);
			}
			finally
			{
				if( pMutex != IntPtr.Zero )
				{
					UnsafeNativeMethods.Ifx32.SQLUnlatchStmtADONET(pMutex);
				}
			}
		}

		private void SetDataDescriptors(IntPtr pOutputDD, IntPtr pColInfoDD)
		{
			if(	pOutputDD == IntPtr.Zero
				&& pColInfoDD == IntPtr.Zero)
			{
				m_outputDD = null;
				m_colInfoDD = null;
				m_sqlddPrefOutput = null;
				m_sqlddPrefColInfo = null;
			}
			else if(	pOutputDD != IntPtr.Zero
						&& pColInfoDD != IntPtr.Zero)
			{
				m_outputDD = new IfxDataDescriptor(pOutputDD);
				m_colInfoDD = new IfxDataDescriptor(pColInfoDD);
				m_sqlddPrefOutput = m_outputDD;
				m_sqlddPrefColInfo = m_colInfoDD;
			}
			else if(	pOutputDD != IntPtr.Zero
						&& pColInfoDD == IntPtr.Zero )
			{
				m_outputDD = new IfxDataDescriptor(pOutputDD);
				m_colInfoDD = null;
				m_sqlddPrefOutput = m_outputDD;
				m_sqlddPrefColInfo = m_outputDD;
			}
			else if( pColInfoDD != IntPtr.Zero )
			{
				m_outputDD = null;
				m_colInfoDD = new IfxDataDescriptor(pColInfoDD);
				m_sqlddPrefOutput = m_colInfoDD;
				m_sqlddPrefColInfo = m_colInfoDD;
			}

			if( null != m_sqlddPrefColInfo )
				m_dataWrappers.Initialize(m_sqlddPrefColInfo, m_cursorType == IfxCursorType.Dynamic);
			else
			{
				if(null != m_sqlddPrefOutput ) m_dataWrappers.Initialize(m_sqlddPrefOutput, m_cursorType == IfxCursorType.Dynamic);
			}

			m_dataBuffer.m_outputDD = m_outputDD;
		}

		internal IfxDataDescriptor sqlddDefOutput
		{
			get 
			{ 
				if( null == m_sqlddPrefOutput ) throw ADP.DataReaderNoData();

				return m_sqlddPrefOutput; 
			}
		}

		internal IfxDataDescriptor sqlddDefColInfo
		{
			get 
			{ 
				if( null == m_sqlddPrefColInfo ) throw ADP.DataReaderNoData();

				return m_sqlddPrefColInfo; 
			}
		}
		
		internal void AddDb2LobObjectToList(int i, object db2LobObject)
		{
			if(m_db2LobObjects == null)
			{
				m_db2LobObjects = new WeakReference[this.FieldCount];
				for(int increment=0; increment<m_db2LobObjects.Length;increment++)
				{
					m_db2LobObjects[increment] = null;
				}
			}
			
			if(m_db2LobObjects[i] != null)
			{
				m_db2LobObjects[i].Target = db2LobObject; 
			}
			else
			{
				m_db2LobObjects[i] = new WeakReference(db2LobObject);
			}
		}

		internal void MarkLobObjectsOutOfScope()
		{
			if (m_db2LobObjects != null)
			{
				for(int increment=0; increment<m_db2LobObjects.Length; increment++)
				{
					if (m_db2LobObjects[increment]!= null)
					{
						object obj = m_db2LobObjects[increment].Target;
						if(m_db2LobObjects[increment].IsAlive)
						{
							if (obj != null)
							{
								if (obj is IfxXml)
									((IfxXml)obj).OutOfScope = true;
								else if(obj is IfxClob)
									((IfxClob)obj).OutOfScope = true;
								else if(obj is IfxBlob)
									((IfxBlob)obj).OutOfScope = true;
								m_db2LobObjects[increment].Target = null;
							}
						}
					}
				}
			}
		}

		internal void FreeLobObjectsList()
		{
			if (m_db2LobObjects != null)
			{
				MarkLobObjectsOutOfScope();
				m_db2LobObjects = null;
			}
		}

		//
		// DATA READER
		//

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.Depth"]/*'/>
		public override int Depth
		{
			get
			{
				if (IsClosed)
				{
					throw DataReaderClosed("Depth");
				}

				return 0;
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.FieldCount"]/*'/>
		public override int FieldCount 
		{
			get 
			{
				if (IsClosed)
				{
					throw DataReaderClosed("FieldCount");
				}
				if (!_bIsU2ServerType)
				{
					return (m_sqlddPrefOutput != null) ? m_sqlddPrefOutput.numVals : 0;
				}
				else
				{
					return _mUciResultWrapper.FieldCount;
				}
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.HasRows"]/*'/>
		public override bool HasRows
		{
			get
			{
				if (IsClosed)
				{
					throw DataReaderClosed("HasRows");
				}

				if (m_hasRows == -1)
				{
					// Do not allow fetch if query was cancelled or reader is reading schema only
					if ((((command != null && command.Canceling) || _noMoreResults) || (IsBehavior(CommandBehavior.SchemaOnly)))
						   || (!_isRowReturningResult))
					{
						return false;
					}

					if (!_bIsU2ServerType)
					{
						if (m_cursorType == IfxCursorType.ForwardOnly)
						{
							if (m_dataBuffer.Fetch())
							{
								m_bFirstRowRetrieved = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
							}
							m_hasRows = m_bFirstRowRetrieved ? 1 : 0;
						}
						else
						{
							bool isDeleted;
							_isRead = Fetch(FetchDirection.First, 0, out isDeleted);
							m_hasRows = _isRead ? 1 : 0;
							// Reposition cursor to previous position
							_isRead = Fetch(FetchDirection.Previous, 0, out isDeleted);
						}
					}
					else
					{
						// We do not return an empty row at position 0, we are returning row 1.
						m_bFirstRowRetrieved = _mUciResultWrapper.Fetch();
						m_hasRows = m_bFirstRowRetrieved ? 1 : 0;
					}

				}
				return m_hasRows > 0;
			}
		}

		internal bool IsBehavior(CommandBehavior behavior)
		{
			return (behavior == (commandBehavior & behavior));
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.IsClosed"]/*'/>
		public override bool IsClosed 
		{
			get 
			{ 
				return (_isClosed && (m_bIsDb2Record == false));
			}
		}
		internal Exception DataReaderClosed(string method)
		{
			if (!m_isResultSet)
			{
				return ADP.DataReaderClosed(method);
			}
			return ADP.CursorClosed(method);
		}

		private int m_iRecordsAffected = -1;

		internal void UpdateRecordsAffected(int iRecordsAffected)
		{
			if (m_iRecordsAffected == -1)
			{
				m_iRecordsAffected = iRecordsAffected;
			}
			else
			{
				m_iRecordsAffected += iRecordsAffected;
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.RecordsAffected"]/*'/>
		public override int RecordsAffected 
		{
			get 
			{
				if (!_bIsU2ServerType)
				{
					return m_iRecordsAffected;
				}
				else
				{
					return _mUciResultWrapper.RecordsAffected; 
				}
			}
		}

		bool m_moreResults = false;

		internal bool MoreResults
		{
			get { return m_moreResults; }
			set { m_moreResults = value; }
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.this[int]"]/*'/>
		public override object this[int i] 
		{
			get 
			{
				return this.GetValue(i);
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.this[string]"]/*'/>
		public override object this[string value] 
		{
			get 
			{
				return this.GetValue(this.GetOrdinal(value));
			}
		}

		public bool CacheData 
		{
			get {return m_bCacheData;}
			set {m_bCacheData = value;
				m_dataWrappers.CacheData = value;}
		}

		private int m_hasRows = -1;
		private bool m_bFirstRowRetrieved = false;
		private bool m_bDisposeCommand;
		internal bool m_bCacheData;
		private bool m_bIsDb2Record;
		private WeakReference[] m_db2LobObjects;
		private int m_iMaxRows;
		internal int MaxRows
		{
			get { return m_iMaxRows; }
			set { m_iMaxRows = value; }
		}

		internal bool IsValidRow
		{
			get { return _isRead; }
		}

		internal string RootTagStart		//@CON1
		{
			get 
			{
				bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
				ulong lFuncCall = 0;
#endif // CODETRACE_ON

				if (bIfxTraceOn)
				{
					IfxTrace.PDEntry(0x1AA20192);
				}
				
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA20192, 0, lFuncCall);
				}
				
				return _RootTagStart;
			}
			set 
			{
				bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
				ulong lFuncCall = 0;
#endif // CODETRACE_ON

				if (bIfxTraceOn)
				{
					IfxTrace.PDEntry(0x1AA20193);
				}

				if (bIfxTraceOn)
				{
					IfxTrace.PDData1(0x1AA20193, 0x00000008 | 0x00000002, 0x00000006, 0, value);
				}

				_RootTagStart = "<" + value + ">";
				
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA20193, 0, lFuncCall);
				}
			}
		}

		internal string RootTagEnd			//@CON2
		{
			get 
			{
				bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
				ulong lFuncCall = 0;
#endif // CODETRACE_ON

				if (bIfxTraceOn)
				{
					IfxTrace.PDEntry(0x1AA20194);
				}
				
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA20194, 0, lFuncCall);
				}

				return _RootTagEnd;
			}
			set 
			{
				bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
				ulong lFuncCall = 0;
#endif // CODETRACE_ON

				if (bIfxTraceOn)
				{
					IfxTrace.PDEntry(0x1AA20195);
				}

				if (_RootTagEnd != value)
				{
					if (bIfxTraceOn)
					{
						IfxTrace.PDData1(0x1AA20195, 0x00000008 | 0x00000002, 0x00000006, 0, value);
					}

					_RootTagEnd = "</" + value + ">";
				}
				
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA20195, 0, lFuncCall);
				}
			}
		}

		internal bool IsBOF()
		{
			return m_dataBuffer.IsBOF();
		}
		
		// This method would be called only if we have sp as command, because in that case command
		// exists in the connection but is never closed .. this method is needed to make sure that
		// after executing command in the sp .. the command is marked closed
		internal void CloseSP()
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20101);
			}

			_bNullConnect = false;
			Close();

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20101, 0, lFuncCall);
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.Close"]/*'/>
		public override void Close()
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20082);
			}

			if (_bNullConnect && null != _cmdWrapper)
			{
				IfxConnection conn = _cmdWrapper._connection;
				conn.DelRsRef(this);
			}
			Dispose(true);
			_isClosed = true;

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20082, 0, lFuncCall);
			}
		}
		
		internal void OnTermDisposeCommand() 
		{
			m_bDisposeCommand = true;
		}

		void IDisposable.Dispose() 
		{
			Dispose(true);
		}

		protected override void Dispose(bool disposing)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20064);
			}

			bool fSQLError = false;

			if (disposing)
			{
				_isDisposing = true;
			}
			try 
			{

				Exception e = null;

				if (IntPtr.Zero != _stmt) 
				{
					if (disposing) 
					{
						if(null != command && !command.Canceling)
						{
							IfxTrace.FncData(TRACING.READER, 15, command._cmdText);	
							if(MoreResults)
							{
								while(this.NextResult()){};
							}
							else
							{
								// SET DataDescriptors to null as SQLFreeStmt will invalidated DDs async
								SetDataDescriptors(IntPtr.Zero, IntPtr.Zero);
							}

							if (null != command)
							{
								// The statement handle may already have been freed; trap the error
								// and proceed with cleanup.
								try
								{
									UnsafeNativeMethods.Ifx32.SQLFreeStmt(_stmt, (int) Ifx32.STMT.CLOSE);
									IfxTrace.FncData(TRACING.READER, 30, "SQLFreeStmt came back");
								}
								catch (Exception exFreeStmt)
								{
									fSQLError = true;
									string strExceptionMsg = "IfxDataReader.Dispose(" 
										+ disposing + ")  SQLFreeStmt trapped. _stmt=" 
										+ _stmt.ToInt32();

									IfxConnPool.HandleUnknownErrors(strExceptionMsg, exFreeStmt, true);
								}

								IfxTrace.FncData(TRACING.READER, 33, "About to call command.CloseFromDataReader");
								if (_bUseLatch)	_mutexDispose.WaitOne();
								try
								{
									if( null != command )
									{
										command.CloseFromDataReader();

										if( m_bDisposeCommand )
										{
											command.Dispose();
											m_bDisposeCommand = false;
											Command = null;
											
										}
									}
								}
								finally
								{
									if (_bUseLatch)	_mutexDispose.ReleaseMutex();
								}
								IfxTrace.FncData(TRACING.READER, 34, "called command.CloseFromDataReader");

							}
						}
					}
					_stmt = IntPtr.Zero;
				}

				if (IntPtr.Zero != _keyinfostmt) 
				{
					IfxTrace.FncData(TRACING.READER, 55, ((IntPtr)_keyinfostmt).ToInt32());
					try
					{
						try
						{
							// delete the savepoint we created
							if(! Connection._dbcWrapper._isInTransaction)
							{
								Ifx32.RETCODE retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEndTran(2, Connection._dbcWrapper._dbc, 0);
								if (disposing && Ifx32.RETCODE.SUCCESS != retcode) 
								{
									Exception exEndTran = Connection.HandleErrorNoThrow(Connection._dbcWrapper._dbc, Ifx32.SQL_HANDLE.DBC, retcode);
									ADP.TraceException(exEndTran);
									if (null == e) 
									{
										e = exEndTran;
									}
								}
							}

							// free the key info statement too
							Ifx32.RETCODE ret = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (int) Ifx32.STMT.CLOSE);
							IfxTrace.FncData(TRACING.READER, 55, ret.ToString());
							if (disposing && Ifx32.RETCODE.SUCCESS != ret) 
							{
								Exception exFree = Connection.HandleErrorNoThrow(_keyinfostmt, Ifx32.SQL_HANDLE.STMT, ret);
								ADP.TraceException(exFree);
								if (null == e) 
								{
									e = exFree;
								}
							}
						}
						catch (Exception exKeyInfoStmt)
						{
							fSQLError = true;
							string strExceptionMsg = "IfxDataReader.Dispose(" 
													+ disposing + ")  SQLFreeStmt trapped for _keyinfostmt=" 
													+ _keyinfostmt.ToInt32();

							IfxConnPool.HandleUnknownErrors(strExceptionMsg, exKeyInfoStmt, true);
						
						}
					}
					// finally clause added to ensure _keyInfoStmt gets set to NULL
					// in all cases - include if SQLFreeStmt came back with an error
					finally
					{
						_keyinfostmt = IntPtr.Zero;
					}
				}
				

				if (disposing) 
				{
					IfxTrace.FncData(TRACING.READER, 81, "Closed both stmt and keyinfostmt");
					if( null != command ) 
					{
						if (_bUseLatch)	_mutexDispose.WaitOne();
						try
						{
							if( null != command )
							{
								command.CloseFromDataReader();

								if( m_bDisposeCommand ) 
								{
									command.Dispose(); 
									m_bDisposeCommand = false; 
									Command = null;
								}
							}
						}
						finally
						{
							if (_bUseLatch)	_mutexDispose.ReleaseMutex();
						}

						// close the connection if and only if we are ExecuteReader with CommandBehavior.CloseConnection
						if (IsBehavior(CommandBehavior.CloseConnection))
						{
							if( null != command ) command.Parameters.BindingIsValid = false;
							if( null != Connection ) Connection.Close();
						}
					}
					else 
					{
						if( _cmdWrapper != null ) 
						{
							IfxTrace.FncData(TRACING.READER, 92, "Closed both stmt and keyinfostmt");
							_cmdWrapper.DismissStatement(disposing);
						}
					}
					Command = null;
					_isClosed = true;

					// clear lots of things
					metadata = null;
					schemaTable = null;
					m_dataBuffer = null;
					m_dataWrappers = null;
					m_overrideColumnReturnTypes = null;
					m_rowsToSkip = -1;
					m_rowsToLimit = -1;
					_isRead = false;
					m_hasRows = -1;

                    _isRowReturningResult = false;
                    _noMoreResults = true;
                    _fieldNameLookup = null;

					if (null != _mutexDispose) {
						// We need to close the MUTEX for the DataReader
						//  so we free the memory that was allocated.

						_mutexDispose.Close();
						_mutexDispose = null;
					}
					FreeLobObjectsList();
					if (null != e && !_isDisposing) 
					{
						throw e;
					}
				}
				// release any references we have on the Command, which
				// might keep it alive even though we are done with it,
				// for example, in the CommandBehavior.CloseConnection case
				_cmdWrapper = null;

				GC.KeepAlive(this);
			}
			catch (System.Exception exMain) 
			{
				// rethrow errors trapped from the native calls only
				if (fSQLError)
				{
					IfxTrace.FncData(TRACING.READER, 201, "Closed both stmt and keyinfostmt");
					throw exMain;
				}
				else
				{
					string strExceptionMsg = "IfxDataReader.Dispose(" + disposing + ")";
					IfxConnPool.HandleUnknownErrors(strExceptionMsg, exMain, true);
				}
			}
			finally 
			{
				GC.SuppressFinalize(this);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20064, 0, lFuncCall);
			}
		}
		
		// This method to be used by log reader 
		internal void MaterializeDataAndClose()
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA202E0);
			}

			Exception e = null;

			// Read data using Read at least once, this will set data in all clobs and blobs .. so reading
			//  streams will make an copy ...
			Read();

			if( this.HasRows )
			{
				for (int i=0; i < m_dataWrappers.Length; i++)
				{
					m_dataWrappers[i].MaterializeStream();
				}
			}

			m_bIsDb2Record = true;

			if (IntPtr.Zero != _stmt) 
			{
				if( null != command )
				{
					UnsafeNativeMethods.Ifx32.SQLFreeStmt(_stmt, (int) Ifx32.STMT.CLOSE);
					command.CloseFromDataReader();
				}
				_stmt = IntPtr.Zero;
			}
			if( null != command ) 
			{
				command.CloseFromDataReader();
			}
			else 
			{
				if( _cmdWrapper != null ) _cmdWrapper.DismissStatement(true);
			}
			
			// clear lots of things
			_isClosed = true;
			metadata = null;
			schemaTable = null;
			m_hasRows = -1;

			_isRowReturningResult = false;
			_noMoreResults = true;
			
			if (null != e) 
			{
				throw e;
			}

			GC.KeepAlive(this);
			
			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA202E0, 0, lFuncCall);
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
                
		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetData"]/*'/>
		public DbDataReader GetData(int i) 
		{
			throw ADP.NotSupported();
		}
      
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1#", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetDataTypeName"]/*'/>
		public override string GetDataTypeName(int i) 
		{
			if( null == command ) throw ADP.InvalidOperation();
			if (!_bIsU2ServerType)
			{
				if( null == m_sqlddPrefOutput ) throw ADP.InvalidOperation();
				if( i < 0 || i >= m_sqlddPrefOutput.numVals ) throw new System.IndexOutOfRangeException();

				return IfxDataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).TypeName;
			}
			else
			{
				return _mUciResultWrapper.GetDataTypeName(i);
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetEnumerator"]/*'/>
		public override IEnumerator GetEnumerator() 
		{
			return GetEnumeratorInternal();
		}

		IEnumerator IEnumerable.GetEnumerator() 
		{
			return GetEnumeratorInternal();
		}

		private IEnumerator GetEnumeratorInternal() 
		{
			return new DbEnumerator(this, (CommandBehavior.CloseConnection == (CommandBehavior.CloseConnection & commandBehavior)));
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1#", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetFieldType"]/*'/>
		public override Type GetFieldType(int i) 
		{
			if( null == command ) throw ADP.InvalidOperation();
			if (!_bIsU2ServerType)
			{
				if( null == m_sqlddPrefOutput ) throw ADP.InvalidOperation();
				if( i < 0 || i >= m_sqlddPrefOutput.numVals ) throw new System.IndexOutOfRangeException();

				return IfxDataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DataType;
			}
			else
			{
				return _mUciResultWrapper.GetUciFieldType(i);
			}
		}

		internal IfxType GetIfxType(int i)
		{
			if( null == m_sqlddPrefOutput ) throw ADP.InvalidOperation();
			if( i < 0 || i >= m_sqlddPrefOutput.numVals ) throw new System.IndexOutOfRangeException();
			return IfxDataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).IfxType;
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetName"]/*'/>
		public override string GetName(int i) 
		{
			if (null == command) throw ADP.InvalidOperation();
			if (!_bIsU2ServerType)
			{
				if( null == m_sqlddPrefOutput ) throw ADP.InvalidOperation();
				if( i < 0 || i >= m_sqlddPrefOutput.numVals ) throw new System.IndexOutOfRangeException();

				return sqlddDefColInfo[i].Name;
			}
			else
			{
				return _mUciResultWrapper.GetName(i);
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="1#", Justification="Needed for .NET Compatibility")]

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetOrdinal"]/*'/>
		public override int GetOrdinal(string value) 
		{
			if (null == command) throw ADP.DataReaderNoData();
			if (!_bIsU2ServerType)
			{
				if (null == _fieldNameLookup) 
				{
					if( null == m_sqlddPrefOutput ) throw ADP.DataReaderNoData();

					_fieldNameLookup = new FieldNameLookup(this, -1);
				}
				return _fieldNameLookup.GetOrdinal(value);
			}
			else
			{
				return _mUciResultWrapper.GetOrdinal(value);
			}
		}

		internal int GetOrdinalNoThrow(string value) 
		{
			if (null == _fieldNameLookup) {
				_fieldNameLookup = new FieldNameLookup(this, -1);
			}
			return _fieldNameLookup.IndexOf(value);
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetValue"]/*'/>
		public override object GetValue(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30075, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			bool fLatched = false;
			try
			{
				//\//@@_LATCH - acquire latch before reading data
				if ((_bUseLatch) && (Connection != null))
				{
					Connection.GetLatchIfConfigured("IfxDataReader._getValue");
					fLatched = true;
				}

				if (_isRead)
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals)
						{
							throw new System.IndexOutOfRangeException();
						}

                        if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.Contains(i))
                        {
                            TypeCode overrideType = (TypeCode)OverrideColumnReturnTypes[i];

							switch(overrideType)
							{
								case TypeCode.Boolean:
                                    return Convert.ToBoolean(m_dataWrappers[i].GetValue());
							}
							throw ADP.InvalidCast();
						}

						return m_dataWrappers[i].GetValue();
					}
					else
					{
						if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.Contains(i))
						{
							TypeCode overrideType = (TypeCode)OverrideColumnReturnTypes[i];
							short retVal = 0;

							switch(overrideType)
							{
								case TypeCode.Boolean:
									object uciValue = _mUciResultWrapper.GetUciValue(i);
									retVal = Convert.ToInt16(uciValue);
									bool overrideResult = Convert.ToBoolean(retVal);
									return overrideResult;
							}
							throw ADP.InvalidCast();
						}
						else
						{
							return _mUciResultWrapper.GetUciValue(i);
						}
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				//\//@@_LATCH - release latch
				if ((Connection != null) && (fLatched))
				{
					Connection.ReleaseLatchIfConfigured("IfxDataReader._getValue");
				}
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30075, 0, lFuncCall);
				}
			}
		}

		internal void SetValue(int i, object value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30302, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetValue(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30302, 0, lFuncCall);
				}
			}
		}
		
		// if array is smaller than num of columns
		// take as many columns as possible
		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetValues"]/*'/>
		public override int GetValues(object[] values) 
		{
			if (_isRead) 
			{
				if (!_bIsU2ServerType)
				{
					int i, numVals = Math.Min(values.Length, m_outputDD.numVals);
					for (i = 0; i < numVals; i++) 
					{
						values[i] = m_dataWrappers[i].GetValue();
					}
					return numVals;
				}
				else
				{
					return _mUciResultWrapper.GetUciValues(values);
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

		public object GetIfxValue(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA302DD);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					object retVal = m_dataWrappers[i].GetIfxValue();
					if ((retVal is IfxClob) ||
						(retVal is IfxBlob) ||
						(retVal is IfxXml))
					{
						AddDb2LobObjectToList(i, retVal);
					}
					return retVal;
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302DD, 0, lFuncCall);
				}
			}
		}

		public int GetIfxValues(object[] values) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA302DE);
			}

			try
			{
				if (_isRead) 
				{
					int i, numVals = Math.Min(values.Length, m_outputDD.numVals);
					for (i = 0; i < numVals; i++) 
					{
						values[i] = m_dataWrappers[i].GetIfxValue();
					}
					return numVals;
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302DE, 0, lFuncCall);
				}
			}
		}
                
		internal void SetValues(object[] values) 
		{
			if (_isRead) 
			{
				int numVals = Math.Min(values.Length, m_outputDD.numVals);
				for (int i = 0; i < numVals; i++) 
				{
					if ((values[i] != null) && IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetValue(values[i]);
					}					
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.IsDBNull"]/*'/>
		public override bool IsDBNull(int i) 
		{
			if (_isRead)
			{
				if (!_bIsU2ServerType)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals)
					{
						throw new System.IndexOutOfRangeException();
					}

					return m_dataWrappers[i].DBNull;
				}
				else
				{
					return _mUciResultWrapper.IsDBNull(i);
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

		internal void SetNull(int i)
		{
			if (_isRead)
			{
				if (IsColumnUpdatable(i))
				{
					m_dataWrappers[i].DBNull = true;
				}
				else
				{
					throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

		internal bool IsSetAsDefault(int i) 
		{
			if (_isRead) 
			{
				return m_dataWrappers[i].IsSetAsDefault();
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

		internal void SetDefault(int i)
		{
			if (_isRead)
			{
				if (IsColumnUpdatable(i))
				{
#if (IDS_BUILD)
					IfxConnection conn = _cmdWrapper._connection;
					if(	(conn.eServerType != IfxServerTypes.Ifx_390)	||	(conn.ServerMajorVersion >= 9) )
#endif
					{
						m_dataWrappers[i].SetDefault();
					}
#if (IDS_BUILD)
					else
					{
						throw ADP.InvalidOperation("SetDefault");
					}
#endif
				}
				else
				{
					throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetByte"]/*'/>
		public override byte GetByte(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A6, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA300A6, 0, lFuncCall);
			}
			throw ADP.InvalidCast();
		}
		internal void SetByte(int i, byte value) 
		{            
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E2, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA302E2, 0, lFuncCall);
			}
			throw ADP.InvalidCast();
		}


        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetChar"]/*'/>
		public override char GetChar(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A5, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA300A5, 0, lFuncCall);
			}
			
			if (_isRead)
			{
				if (!_bIsU2ServerType)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals)
					{
						throw new System.IndexOutOfRangeException();
					}

					return m_dataWrappers[i].GetCharValue();
				}
				else
				{
					return _mUciResultWrapper.GetUciChar(i);
				}
			}
			else throw ADP.DataReaderNoData();
		}
		internal void SetChar(int i, char value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E4, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetCharValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E4, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetInt16"]/*'/>
		public override System.Int16 GetInt16(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30099, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].Int16Value;
					}
					else
					{
						return _mUciResultWrapper.GetUciShort(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30099, 0, lFuncCall);
				}
			}
		}

		internal void SetInt16(int i, System.Int16 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302FB, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetInt16ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302FB, 0, lFuncCall);
				}
			}
		}

		public IfxInt16 GetIfxInt16(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30280, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.Int16)
						{
							return IfxInt16.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return new IfxInt16(m_dataWrappers[i].Int16Value);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30280, 0, lFuncCall);
				}
			}
		}
		internal void SetIfxInt16(int i, IfxInt16 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302EB, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxInt16ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302EB, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetInt32"]/*'/>
		public override System.Int32 GetInt32(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3009A, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].Int32Value;
					}
					else
					{
						return _mUciResultWrapper.GetUciInt(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3009A, 0, lFuncCall);
				}
			}
		}

		internal void SetInt32(int i, System.Int32 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302FC, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetInt32ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302FC, 0, lFuncCall);
				}
			}
		}

		public IfxInt32 GetIfxInt32(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30281, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.Int32)
						{
							return IfxInt32.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return new IfxInt32(m_dataWrappers[i].Int32Value);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30281, 0, lFuncCall);
				}
			}
		}
		internal void SetIfxInt32(int i, IfxInt32 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302EC, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)  
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxInt32ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302EC, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetInt64"]/*'/>
		public override System.Int64 GetInt64(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3009B, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].Int64Value;
					}
					else
					{
						return _mUciResultWrapper.GetUciInt64(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally 
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3009B, 0, lFuncCall);
				}
			}
		}

		internal void SetInt64(int i, System.Int64 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302FD, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetInt64ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302FD, 0, lFuncCall);
				}
			}
		}

		public IfxInt64 GetIfxInt64(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30282, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.Int64)
						{
							return IfxInt64.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return new IfxInt64(m_dataWrappers[i].Int64Value);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30282, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxInt64(int i, IfxInt64 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302ED, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxInt64ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302ED, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetBoolean"]/*'/>
		public override bool GetBoolean(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A4, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_bIsIDSServerType)
				{
					return Convert.ToBoolean(GetInt16(i));
				}
				else if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.Contains(i))
				{

					TypeCode overrideType = (TypeCode)OverrideColumnReturnTypes[i];
					switch(overrideType)
					{
						case TypeCode.Boolean:
							return Convert.ToBoolean(m_dataWrappers[i].GetValue());
					}
					throw ADP.InvalidCast();
				}
				else
				{
					throw ADP.InvalidCast();
				}

			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300A4, 0, lFuncCall);
				}
			}
		}
		internal void SetBoolean(int i, bool value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E1, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA302E1, 0, lFuncCall);
			}

			throw ADP.InvalidCast();
		}


        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetFloat"]/*'/>
		public override float GetFloat(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3009C, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals)
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].SingleValue;
					}
					else
					{
						return _mUciResultWrapper.GetUciFloat(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3009C, 0, lFuncCall);
				}
			}
		}

		internal void SetFloat(int i, float value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F9, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetSingleValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F9, 0, lFuncCall);
				}
			}
		}

		public IfxReal GetIfxReal(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30283, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.Single)
						{
							return IfxReal.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						if (m_dataWrappers[i].DWType == DWTypes.Single)
						{
							return new IfxReal(m_dataWrappers[i].SingleValue);
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30283, 0, lFuncCall);
				}
			}
		}
		internal void SetIfxReal(int i, IfxReal value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302EE, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxRealValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302EE, 0, lFuncCall);
				}
			}
		}

		public IfxReal370 GetIfxReal370(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30449, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.IfxReal370)
						{
							return IfxReal370.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].IfxReal370Value;
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30449, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxReal370(int i, IfxReal370 value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3044A, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxReal370ValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3044A, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetDate"]/*'/>
		public DateTime GetDate(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3009F, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals)
						{
							throw new System.IndexOutOfRangeException();
						}

						if (m_dataWrappers[i].DWType == DWTypes.DateTime)
						{
							return m_dataWrappers[i].DateTimeValue;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return _mUciResultWrapper.GetUciDateTime(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3009F, 0, lFuncCall);
				}
			}
		}

		internal void SetDate(int i, DateTime value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F4, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						if (m_dataWrappers[i].DWType == DWTypes.DateTime)
						{
							m_dataWrappers[i].SetDateTimeValueChecked(value);
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F4, 0, lFuncCall);
				}
			}
		}

		public IfxDate GetIfxDate(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30286, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.DateTime)
						{
							return IfxDate.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].IfxDateValue;
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30286, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxDate(int i, IfxDate value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E8, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxDateValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E8, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetDateTime"]/*'/>
		public override System.DateTime GetDateTime(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A1, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].DateTimeValue;
					}
					else
					{
						return _mUciResultWrapper.GetUciDateTime(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300A1, 0, lFuncCall);
				}
			}
		}
		internal void SetDateTime(int i, DateTime value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F5, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetDateTimeValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F5, 0, lFuncCall);
				}
			}
		}

		public IfxDateTime GetIfxDateTime(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30288, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.IfxDateTime)
						{
							return IfxDateTime.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].IfxDateTimeValue;
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30288, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxDateTime(int i, IfxDateTime value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E7, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxDateTimeValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E7, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetDecimal"]/*'/>
		public override decimal GetDecimal(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3009E, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].IfxDecimalValue.ValueApproximate;
					}
					else
					{
						return _mUciResultWrapper.GetUciDecimal(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3009E, 0, lFuncCall);
				}
			}
		}

		internal void SetDecimal(int i, decimal value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F6, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetDecimalValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F6, 0, lFuncCall);
				}
			}
		}

		public IfxDecimal GetIfxDecimal(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30285, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.IfxDecimal)
						{
							return IfxDecimal.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].IfxDecimalValue;
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30285, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxDecimal(int i, IfxDecimal value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E9, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxDecimalValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E9, 0, lFuncCall);
				}
			}
		}

		public IfxDecimalFloat GetIfxDecimalFloat(int i)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA304BF, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw ADP.IndexOutOfRange(i);
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.IfxDecimalFloat)
						{
							return IfxDecimalFloat.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].IfxDecimalFloatValue;
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA304BF, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxDecimalFloat(int i, IfxDecimalFloat value)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA304C0, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxDecimalFloatValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA304C0, 0, lFuncCall);
				}
			}
		}


        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetDouble"]/*'/>
		public override double GetDouble(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3009D, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals)
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].DoubleValue;
					}
					else
					{
						return _mUciResultWrapper.GetUciDouble(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3009D, 0, lFuncCall);
				}
			}
		}

		internal void SetDouble(int i, double value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F8, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetDoubleValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F8, 0, lFuncCall);
				}
			}
		}

		public IfxDouble GetIfxDouble(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30284, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.Double || 
							m_dataWrappers[i].DWType == DWTypes.IfxDecimalFloat ||
							m_dataWrappers[i].DWType == DWTypes.IfxReal370)
						{
							return IfxDouble.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return new IfxDouble(m_dataWrappers[i].DoubleValue);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30284, 0, lFuncCall);
				}
			}
		}

		internal void SetIfxDouble(int i, IfxDouble value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302EA, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxDoubleValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302EA, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetGuid"]/*'/>
		public override System.Guid GetGuid(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A2, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA300A2, 0, lFuncCall);
			}
			throw ADP.InvalidCast();
		}
		internal void SetGuid(int i, System.Guid value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302FA, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA302FA, 0, lFuncCall);
			}

			throw ADP.InvalidCast();
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetString"]/*'/>
		public override System.String GetString(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A3, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			bool fLatched = false;
			try
			{
				//\//@@_LATCH - acquire latch before reading data
				if ((_bUseLatch) && (Connection != null))
				{
					Connection.GetLatchIfConfigured("IfxDataReader.GetString");
					fLatched = true;
				}

				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						string retVal = null;
						if (	(m_dataWrappers[i].DWType == DWTypes.XmlBytes) ||
								(m_dataWrappers[i].DWType == DWTypes.XmlStream))
						{
							retVal = m_dataWrappers[i].IfxXmlValue().GetString();
						}
						else
						{
							retVal = GetString(i, "GetString");
						}
						return retVal;
					}
					else
					{
						return _mUciResultWrapper.GetUciString(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				//\//@@_LATCH - release latch
				if ((Connection != null) && (fLatched))
				{
					Connection.ReleaseLatchIfConfigured("IfxDataReader.GetString");
				}
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300A3, 0, lFuncCall);
				}
			}
		}

		private string GetString(int i, string calledFrom) 
		{
			return m_dataWrappers[i].GetStringValue(calledFrom);
		}

		public IfxString GetIfxString(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30289, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						return IfxString.Null;
					}
					else
					{
						return new IfxString(GetString(i, "GetIfxString"));
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30289, 0, lFuncCall);
				}
			}
		}
		internal void SetString(int i, string value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302FF, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetStringValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302FF, 0, lFuncCall);
				}
			}
		}
		internal void SetIfxString(int i, IfxString value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302EF, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						if (!m_sqlddPrefOutput[i].IsLob)
						{
							m_dataWrappers[i].SetIfxStringValueChecked(value);
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302EF, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetTime"]/*'/>
		public TimeSpan GetTime(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300A0, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].TimeSpanValue;
					}
					else
					{
						return _mUciResultWrapper.GetUciTimeSpan(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300A0, 0, lFuncCall);
				}
			}
		}

		internal void SetTime(int i, TimeSpan value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30300, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetTimeSpanValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30300, 0, lFuncCall);
				}
			}
		}

		public IfxTime GetIfxTime(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30287, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(i)) 
					{
						if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
						{
							return IfxTime.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return new IfxTime(m_dataWrappers[i].TimeSpanValue);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30287, 0, lFuncCall);
				}
			}
		}
		internal void SetIfxTime(int i, IfxTime value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F0, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetIfxTimeValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally 
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F0, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetTimeSpan"]/*'/>
		public TimeSpan GetTimeSpan(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA300BF, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (!_bIsU2ServerType)
					{
						if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
						{
							throw new System.IndexOutOfRangeException();
						}

						return m_dataWrappers[i].TimeSpanValue;
					}
					else
					{
						return _mUciResultWrapper.GetUciTimeSpan(i);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300BF, 0, lFuncCall);
				}
			}
		}

		internal void SetTimeSpan(int i, TimeSpan value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30301, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetTimeSpanValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30301, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetBytes"]/*'/>
		//@@_LATCH - fixed data race here by getting a latch and releasing it when done ...
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="3#", Justification="Needed for .NET Compatibility")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="4#", Justification="Needed for .NET Compatibility")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="5#", Justification="Needed for .NET Compatibility")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="2#", Justification="Needed for .NET Compatibility")]
		public override long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				StringBuilder builder = new StringBuilder(256);
				builder.Append("i = ");
				builder.Append(i);
				builder.Append("; dataIndex = ");
				builder.Append(dataIndex);
				builder.Append("; buffer = ");
				builder.Append(buffer);
				builder.Append("; bufferIndex = ");
				builder.Append(bufferIndex);
				builder.Append("; length = ");
				builder.Append(length);
                IfxTrace.PDEntry1(0x1AA300A8, 0x00000006, 0, builder.ToString());
			}

			bool fLatched = false;
			try
			{
				if (IsClosed)
				{
					throw ADP.DataReaderNoData();
				}
				if (!_isRead)
				{
					throw ADP.DataReaderNoData();
				}
				if (IsDBNull(i))
				{
					throw ADP.InvalidCast();
				}
				if (dataIndex > System.Int32.MaxValue)
				{
					throw ADP.InvalidSourceBufferIndex(0, dataIndex);
				}
				if (bufferIndex < 0)
				{
					throw ADP.ArgumentOutOfRange("bufferIndex");
				}
				if (length < 0)
				{
					throw ADP.ArgumentOutOfRange("length");
				}

				if (!_bIsU2ServerType && (i < 0 || i >= m_sqlddPrefOutput.numVals))
				{
					throw new System.IndexOutOfRangeException();
				}

				//\//@@_LATCH - acquire latch before reading data
				if ((_bUseLatch) && (Connection != null))
				{
					Connection.GetLatchIfConfigured("IfxDataReader.GetBytes");
					fLatched = true;
				}

				if (!_bIsU2ServerType)
				{
					if (	(m_dataWrappers[i].DWType == DWTypes.BinaryStream) ||
							(m_dataWrappers[i].DWType == DWTypes.Bytes) ||
							(m_dataWrappers[i].DWType == DWTypes.RowId))
					{
						IfxBlob blob = m_dataWrappers[i].IfxBlobValue();
						if (!IsBehavior(CommandBehavior.SequentialAccess))
						{
							blob.RequestCacheData();
						}

						if (buffer == null)
						{
							return blob.Length;
						}

						if (length == 0)
						{
							return 0;
						}

						long bytesRead =  blob.GetBytes(dataIndex, buffer, bufferIndex, length);
						return bytesRead;
					}
					else if (	(m_dataWrappers[i].DWType == DWTypes.XmlStream) ||
								(m_dataWrappers[i].DWType == DWTypes.XmlBytes))
					{
						IfxXml xml = m_dataWrappers[i].IfxXmlValue();
						if (!IsBehavior(CommandBehavior.SequentialAccess))
						{
							xml.RequestCacheData();
						}

						if (buffer == null)
						{
							return xml.Length;
						}

						if (length == 0)
						{
							return 0;
						}

						long bytesRead =  xml.GetBytes(dataIndex, buffer, bufferIndex, length);
						return bytesRead;
					}
					else
					{
						throw ADP.InvalidCast();
					}
				}
				else
				{
					return _mUciResultWrapper.GetUciBytes(i, dataIndex, buffer, bufferIndex, length);
				}
			}
			finally
			{
				//\//@@_LATCH - release latch
				if ((Connection != null) && (fLatched))
				{
					Connection.ReleaseLatchIfConfigured("IfxDataReader.GetBytes");
				}
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300A8, 0, lFuncCall);
				}
			}
		}

		public IfxBinary GetIfxBinary(int i) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3028A, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (m_dataWrappers[i].DWType == DWTypes.Bytes && !m_sqlddPrefOutput[i].IsLob)
					{
						if (IsDBNull(i)) 
						{
							return IfxBinary.Null;
						}
						else
						{
							return new IfxBinary(m_dataWrappers[i].GetBytesValue());
						}
					}
					else
					{
						throw ADP.InvalidCast();
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3028A, 0, lFuncCall);
				}
			}
		}
        
		public IfxRowId GetIfxRowId (int i)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30451, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try 
			{
				if (_isRead)
				{
					if (m_dataWrappers[i].DWType == DWTypes.RowId)
					{
						if (IsDBNull(i))
						{
							return IfxRowId.Null;
						}
						else
						{
							return new IfxRowId (m_dataWrappers[i].GetBytesValue());
						}
					}
					else
					{
						throw ADP.InvalidCast();
					}
				}
				else 
				{
					throw ADP.DataReaderNoData(); 
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30451, 0, lFuncCall);
				}
			}
		}

		internal void SetBytes(int i, byte[] value)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E3, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						if (!m_sqlddPrefOutput[i].IsLob)
						{
							m_dataWrappers[i].SetBytesValueChecked(value);
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E3, 0, lFuncCall);
				}
			}
		}
		internal void SetIfxBinary(int i, IfxBinary value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E6, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						if (!m_sqlddPrefOutput[i].IsLob)
						{
							m_dataWrappers[i].SetIfxBinaryValueChecked(value);
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E6, 0, lFuncCall);
				}
			}
		}

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetChars"]/*'/>
		//@@_LATCH - if datareader uses latch, then all public functions will call getLatchIfConfigured, 
		//                 and release latch before returning
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="3#", Justification="Needed for .NET Compatibility")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="4#", Justification="Needed for .NET Compatibility")]
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId="5#", Justification="Needed for .NET Compatibility")]
		public override long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)  
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				StringBuilder builder = new StringBuilder(256);
				builder.Append("i = ");
				builder.Append(i);
				builder.Append("; dataIndex = ");
				builder.Append(dataIndex);
				builder.Append("; buffer = ");
				builder.Append(buffer);
				builder.Append("; bufferIndex = ");
				builder.Append(bufferIndex);
				builder.Append("; length = ");
				builder.Append(length);
				IfxTrace.PDEntry1(0x1AA300A7, 0x00000006, 0, builder.ToString());
			}

			bool fLatched = false;
			try
			{
				if (IsClosed) 
				{
					throw ADP.DataReaderNoData();
				}
				if (!_isRead) 
				{
					throw ADP.DataReaderNoData();
				}
				if (IsDBNull(i))
				{
					throw ADP.InvalidCast();
				}
				if (dataIndex > System.Int32.MaxValue) 
				{
					throw ADP.InvalidSourceBufferIndex(0, dataIndex); 
				}
				if (bufferIndex < 0) 
				{
					throw ADP.ArgumentOutOfRange("bufferIndex");
				}
				if (length < 0) 
				{
					throw ADP.ArgumentOutOfRange("length");
				}
		
				if (!_bIsU2ServerType)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					//\//@@_LATCH - acquire latch before reading data
					if ((_bUseLatch) && (Connection != null))
					{
						Connection.GetLatchIfConfigured("IfxDataReader.GetChars");
						fLatched = true;
					}

					if (	(m_dataWrappers[i].DWType == DWTypes.CharacterStream) ||
							(m_dataWrappers[i].DWType == DWTypes.String))
					{
						IfxClob clob = m_dataWrappers[i].IfxClobValue();
						if (!IsBehavior(CommandBehavior.SequentialAccess))
						{
							clob.RequestCacheData();
						}

						if (buffer == null)
						{
							return clob.Length;
						}

						if (length == 0)
						{
							return 0;
						}

						long charsRead = clob.GetChars(dataIndex, buffer, bufferIndex, length);
						return charsRead;
					}
					else
					{
						throw ADP.InvalidCast();
					}
				}
				else
				{
					return _mUciResultWrapper.GetUciChars(i, dataIndex, buffer, bufferIndex, length);
				}
			}
			finally
			{
				//\//@@_LATCH - release latch
				if ((Connection != null) && (fLatched))
				{
					Connection.ReleaseLatchIfConfigured("IfxDataReader.GetChars");
				}
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA300A7, 0, lFuncCall);
				}
			}
		}

		public System.Xml.XmlReader GetXmlReader(int column)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30128, 0x00000001 | 0x00000004 | 0x00000008, 0, column);
			}

			try
			{
				if (_isRead)
				{
					if (!_bIsU2ServerType)
					{
						// if the column is invalid .. throw exception
						if (column < 0 || column >= m_sqlddPrefOutput.numVals)
						{
							throw new System.IndexOutOfRangeException();
						}
					}
					else
					{
						if (column < 0 || column >= _mUciResultWrapper.FieldCount)
						{
							throw new System.IndexOutOfRangeException();
						}
					}

					// Since none of the methods here are SAX readers ..we would set this to false
					System.Xml.XmlReader xmlReader = GetXmlReader(column, false, false);
					return xmlReader;

				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30128, 0, lFuncCall);
				}
			}
		}

		internal void SetChars(int i, char[] value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302E5, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetCharsValueChecked(value);
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[i].Name);
					}
				}
				else 
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302E5, 0, lFuncCall);
				}
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSaxReader"]/*'/>
		internal System.Xml.XmlReader GetXmlSaxReader(int i)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA3017F);
			}

			System.Xml.XmlReader xmlReader = GetXmlReader(i, true, false);

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA3017F, 0, lFuncCall);
			}

			return xmlReader;
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlReader"]/*'/>
		internal System.Xml.XmlReader GetXmlReader(int column, bool bSax, bool bCloseDR)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA301C9);
			}

			System.Xml.XmlReader xmlReader = null;

			if (_isClosed || !_isRead || IsDBNull(column)) 
			{
				throw ADP.DataReaderNoData();
			}

			// if the column is invalid .. throw exception
			if (!_bIsU2ServerType)
			{
				if (!(IfxDataDescriptor.DDTypeValidForXmlReader((DDTypes)sqlddDefOutput[column].DDtype)))
				{
					throw ADP.InvalidCast();
				}

				if (GetFieldType(column) == typeof(byte[]) || GetIfxType(column) == IfxType.Xml)
				{
					// the parameter type is binary, so the user expects an Xml stream instead
					//  of raw text 
					if (bIfxTraceOn)
					{
						lFuncCall |= 0x0010;
					}

					IfxStream iStream = new IfxStream(this, column, bCloseDR, m_dataWrappers[column].IsXml);
					xmlReader = new IfxXmlTextReader(iStream);
				}
				else
				{
					// if the parameter type is not binary but the user calls GetIfxXmlReader ...
					//  give him a text reader. 
					IfxTextReader iReader = new IfxTextReader(this, column, bCloseDR);

					// if bSax == false, then the user called GetXmlReader()
					// we will wrap an XMLReader around the IfxTextReader ...
					if (!bSax)
					{
						if (bIfxTraceOn)
						{
							lFuncCall |= 0x0200;
						}
						xmlReader = new IfxXmlTextReader(iReader);
					}
					else
					{
						// the user called GetSaxReader ...... do not put any wrapper around
						if (bIfxTraceOn)
						{
							lFuncCall |= 0x4000;
						}
					}
				}
			}
			else
			{
				object[] values = new object[1];
				GetValues(values);
				IfxStream stream = new IfxStream((byte[])values[0]);
                xmlReader = new IfxXmlTextReader(stream);
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA301C9, 0, lFuncCall);
			}

			return xmlReader;
		}

		internal Stream GetStream(int i, bool bCloseDR)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA30197);
			}

			try
			{
				if (IsClosed || !_isRead)
				{
					throw ADP.DataReaderNoData();
				}

				IfxStream iStream = new IfxStream(this, i, bCloseDR, m_dataWrappers[i].IsXml);
				return iStream;
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA30197, 0, lFuncCall);
				}
			}
		}

		//@@_LATCH - would just return the IfxStream - no need for latching or unlatching ...
		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetStream"]/*'/>
		public System.IO.Stream GetStream(int column)
		{
			try
			{
				if (_isRead)
				{
					if (column < 0 || column >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					// dbclob cannot be treated as a stream !!!!
					if ((IfxDataDescriptor.DDTypeValidForStream((DDTypes)m_sqlddPrefOutput[column].DDtype)))
					{
						Stream s = GetStream(column, false);
						return s;
					}
					else
					{
						throw ADP.InvalidCast();
					}
				}
				else
				{
					throw ADP.DataReaderNoData();              
				}
			}
			finally
			{
			}
		}

		public IfxXml GetIfxXml(int column) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3028E, 0x00000001 | 0x00000004 | 0x00000008, 0, column);
			}

			IfxXml xml;

			if (_isRead)
			{
				if (column < 0 || column >= m_sqlddPrefOutput.numVals)
				{
					throw new System.IndexOutOfRangeException();
				}

				xml = m_dataWrappers[column].IfxXmlValue();
				xml.m_testFlag = m_dataWrappers[column].m_testFlag;
				if (!xml.IsNull)
				{
					AddDb2LobObjectToList(column, xml);
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA3028E, 0, lFuncCall);
			}

			return xml;
		}

		public IfxXml GetIfxXmlForReturn(int column) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3028E, 0x00000001 | 0x00000004 | 0x00000008, 0, column);
			}

			IfxXml xml;

			if (_isRead)
			{
				if (column < 0 || column >= m_sqlddPrefOutput.numVals) 
				{
					throw new System.IndexOutOfRangeException();
				}

				xml = m_dataWrappers[column].IfxXmlValue();
				xml.RequestCacheData();
				if (!xml.IsNull)
				{
					AddDb2LobObjectToList(column, xml);
				}
			}
			else
			{
				throw ADP.DataReaderNoData();
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA30502, 0, lFuncCall);
			}

			return xml;
		}
		internal void SetIfxXml(int column, IfxXml value) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA302F3, 0x00000001 | 0x00000004 | 0x00000008, 0, column);
			}

			try
			{
				if (_isRead) 
				{
					if (IsColumnUpdatable(column))
					{
						// The check below is for making sure you only set xml columns
						if ((m_outputDD[column].DDtype & (int)DDTypes.UNCODED_MASK) == (int)DDTypes.SQLDD_XMLSTR_EXTENC)
						{
							m_dataWrappers[column].SetIfxXmlValueChecked(value);
						} 
					}
					else
					{
						throw ADP.ColumnNotUpdatable(m_sqlddPrefColInfo[column].Name);
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA302F3, 0, lFuncCall);
				}
			}
		}

        public IfxBlob GetIfxBlob(int i)
        {
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA304C9, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			IfxBlob xBlob;
			try 
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (m_sqlddPrefOutput[i].IsLob)
					{
						xBlob = m_dataWrappers[i].IfxBlobValue();
						xBlob.m_testFlag = m_dataWrappers[i].m_testFlag;
						if (!xBlob.IsNull)
						{
							AddDb2LobObjectToList(i, xBlob);
						}
					}
					else
					{
						throw ADP.InvalidCast();
					}
				}
				else 
				{
					throw ADP.DataReaderNoData(); 
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA304C9, 0, lFuncCall);
				}
			}
			return xBlob;
        }

        public IfxClob GetIfxClob(int i)
        {
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA304CA, 0x00000001 | 0x00000004 | 0x00000008, 0, i);
			}

			IfxClob xClob;
			try 
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (m_sqlddPrefOutput[i].IsLob)
					{
						xClob = m_dataWrappers[i].IfxClobValue();
						xClob.m_testFlag = m_dataWrappers[i].m_testFlag;
						if (!xClob.IsNull)
						{
							AddDb2LobObjectToList(i, xClob);
						}
					}
					else
					{
						throw ADP.InvalidCast();

					}
				}
				else 
				{
					throw ADP.DataReaderNoData(); 
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA304CA, 0, lFuncCall);
				}
			}
			return xClob;
		}
		

        private IfxCommand _xmlSchemaCommand;
        private CommandBuilder _xmlSchemaCommandBuilder;

        internal IfxCommand GetCachedXmlSchemaCommand() 
        {
            if (_xmlSchemaCommand == null) 
            {
                _xmlSchemaCommand = this.Connection.CreateCommand();
            }
            else 
            {
                _xmlSchemaCommand.CommandText = string.Empty;
                _xmlSchemaCommand.Parameters.Clear();
            }	
            return _xmlSchemaCommand;
        }
        
        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSchemaSet"]/*'/>
		public XmlSchemaSet GetXmlSchemaSet(int column)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30277, 0x00000001 | 0x00000004 | 0x00000008, 0, column);
			}

            XmlSchemaSet set = (XmlSchemaSet) GetXmlSchemaSetOrCollection (column, true);

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA30277, 0, lFuncCall);
			}

			return set;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSchemaSet1"]/*'/>
		public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30278, 0x00000002 | 0x00000004, 0, xsrObjectId.ToString());
			}

            XmlSchemaSet set = (XmlSchemaSet) GetXmlSchemaSetOrCollection (xsrObjectId, true);

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA30278, 0, lFuncCall);
			}

			return set;
        }
        
        [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSchemaSet2"]/*'/>
		public XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA30279, 0x00000002 | 0x00000004, 0, xsrObjectId.Value.ToString());
			}

            XmlSchemaSet set = (XmlSchemaSet) GetXmlSchemaSetOrCollection (xsrObjectId, true);

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA30279, 0, lFuncCall);
			}

			return set;
        }
        
        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetIfxXsrObjectId"]/*'/>
		public IfxXsrObjectId GetIfxXsrObjectId(int column)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry1(0x1AA3027D, 0x00000001 | 0x00000004 | 0x00000008, 0, column);
			}

			try
			{
				if (_isRead)
				{
					// if the column is invalid .. throw exception
					if (column < 0 || column >= m_sqlddPrefOutput.numVals) 
					{
						throw new System.IndexOutOfRangeException();
					}

					if (IsDBNull(column))
					{
						if (m_dataWrappers[column].DWType == DWTypes.Int64)
						{
							if (bIfxTraceOn)
							{
								lFuncCall |= 0x0200;
							}

							return new IfxXsrObjectId();
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						if (bIfxTraceOn)
						{
							lFuncCall |= 0x4000;
						}

						return new IfxXsrObjectId (this.GetInt64(column));
					}
				}
				else
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA3027D, 0, lFuncCall);
				}
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSchemaSetOrCollection"]/*'/>
		private object GetXmlSchemaSetOrCollection (int col, bool bSchemaSet)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry2(0x1AA2028B, 0x00000001 | 0x00000004 | 0x00000008, 0, col, 0x00000002 | 0x00000020, 0, bSchemaSet);
			}

			if (_bIsU2ServerType)
			{
				throw ADP.NotSupported();
			}

#if (IDS_BUILD)
			if(Connection.eServerType != IfxServerTypes.Ifx_390)
#endif
			{
				// do lazy initialization of command builder
				if (_xmlSchemaCommandBuilder == null)
				{
					_xmlSchemaCommandBuilder = new CommandBuilder ();
				}

				IfxCommand myCommand = _xmlSchemaCommandBuilder.BuildXsrObjectIdCommand (sqlddDefColInfo[col].Name, this);

				if (bIfxTraceOn)
				{
					IfxTrace.PDData1(0x1AA2028B, 0x00000064, 0x00000006, 0, myCommand.CommandText);
				}

				object xmlSchemaCollID = myCommand.ExecuteScalar();
				if (!Convert.IsDBNull (xmlSchemaCollID))
				{
					xmlSchemaCollID = Connection.GetXmlSchemaSetOrCollection (null, null, (long) xmlSchemaCollID, bSchemaSet);
				}
				else
				{
					throw ADP.InvalidCast();
				}

				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA2028B, 0, lFuncCall);
				}

				return xmlSchemaCollID;
			}
#if (IDS_BUILD)
			else
			{
				throw ADP.NotSupported();
			}
#endif
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSchemaSetOrCollection1"]/*'/>
		private object GetXmlSchemaSetOrCollection(long id, bool bSchemaSet)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry2(0x1AA2028C, 0x00000002 | 0x00000004, 0, id.ToString(), 0x00000002 | 0x00000020, 0, bSchemaSet);
			}

			if (_bIsU2ServerType)
			{
				throw ADP.NotSupported();
			}

#if (IDS_BUILD)
			if(Connection.eServerType != IfxServerTypes.Ifx_390)
#endif
			{
				object xmlSchemaCollection = null;

				// Make a UDF call
				if (id > 0)
				{
					xmlSchemaCollection = Connection.GetXmlSchemaSetOrCollection (null, null, id, bSchemaSet);
				}

				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA2028C, 0, lFuncCall);
				}

				return xmlSchemaCollection;
			}
#if (IDS_BUILD)
			else
			{
				throw ADP.NotSupported();
			}
#endif
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification="Needed for .NET Compatibility")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetXmlSchemaSetOrCollection2"]/*'/>
		private object GetXmlSchemaSetOrCollection(IfxXsrObjectId xsrObjectId, bool bSchemaSet)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry2(0x1AA2028D, 0x00000002 | 0x00000004, 0, xsrObjectId.Value.ToString(), 0x00000002 | 0x00000020, 0, bSchemaSet);
			}

			if (_bIsU2ServerType)
			{
				throw ADP.NotSupported();
			}

#if (IDS_BUILD)
			if(Connection.eServerType != IfxServerTypes.Ifx_390)
#endif
			{
				object xmlSchemaCollection = null;

				if(xsrObjectId.IsNull) 
				{
					throw ADP.InvalidCast();
				}

				// A zero id leaves the result as null.
				if(xsrObjectId.Value != 0)
				{
					xmlSchemaCollection = Connection.GetXmlSchemaSetOrCollection (null, null, xsrObjectId.Value, bSchemaSet);
				}

				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA2028D, 0, lFuncCall);
				}

				return xmlSchemaCollection;
			}
#if (IDS_BUILD)
			else
			{
				throw ADP.NotSupported();
			}
#endif
		}

        private string GetColAttributeStr(int i, Ifx32.SQL_DESC v3FieldId, Ifx32.HANDLER handler)
        {
            Ifx32.RETCODE retcode;
			short length = 0;
			IntPtr iNum = IntPtr.Zero;

            Marshal.WriteInt16(_buffer.Ptr, 0, (short)0);
			if( Command != null && Command.Canceling ) 
			{
				return "";
			}			

			retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLColAttributeW(
												_stmt,
												(short)(i + 1),
												(short)(int)v3FieldId,
												_buffer.Ptr,
												(short)_buffer.Length,
												out length,
												out iNum);

            if ((int)retcode != 0 || length == 0) 
			{
                if (handler == Ifx32.HANDLER.THROW) 
				{
					Connection.HandleError(_stmt, Ifx32.SQL_HANDLE.STMT, retcode);
				}
				GC.KeepAlive(this);
                return null;
            }

            string value = Marshal.PtrToStringUni(_buffer.Ptr, length/2);

			GC.KeepAlive(this);

			return value;
        }

        /// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.Read"]/*'/>
		public override bool Read() 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA2006A);
			}

			Ifx32.RETCODE				retcode = Ifx32.RETCODE.SUCCESS;
			bool fLatched = false;
			try
			{
				//\//@@_LATCH - acquire latch before reading data
				if ((_bUseLatch) && (Connection != null))
				{
					Connection.GetLatchIfConfigured("IfxDataReader.Read");
					fLatched = true;
				}

				if (IsClosed)
				{
					throw DataReaderClosed("Read");
				}

				// Do not allow read if query was cancelled or reader is reading schema only
				if ((((command != null && command.Canceling) || _noMoreResults)
					|| (IsBehavior(CommandBehavior.SchemaOnly)))
					|| (!_isRowReturningResult))
				{
					return false;
				}

				if (IsBehavior(CommandBehavior.SingleRow) && _isRead)
				{
					return false;
				}

				try 
				{
					if (!_bIsU2ServerType)
					{
						MarkLobObjectsOutOfScope();

						if (m_cursorType == IfxCursorType.ForwardOnly)
						{
							do
							{
								if (m_rowsToLimit == 0)
								{
									_isRead = false;
									break;
								}

								if (m_hasRows == -1)
								{
									if (m_dataBuffer.Fetch())
									{
										_isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
									}
									m_hasRows = _isRead ? 1 : 0;
								}
								else if (m_bFirstRowRetrieved)
								{
									_isRead = true;
									m_bFirstRowRetrieved = false;
								}
								else
								{
									if (_isRead)
									{
										_isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
									}
								}
								m_rowsToSkip--;
							}while(m_rowsToSkip > -1 && _isRead == true);

							if (_isRead)
							{
								if (m_rowsToLimit > 0)
								{
									m_rowsToLimit--;
								}
							}
						}
						else
						{
							if (!m_bFirstRowRetrieved)
							{
								if (_isRead)
								{
									if(! m_dataBuffer.EndOfRowset())
									{
										_isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
									}
									else
									{
										_isRead = m_dataBuffer.FetchNext();
										if (_isRead)
										{
											_isRead = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
										}
									}
								}
							}
							else
							{
								this.m_bFirstRowRetrieved = false;
								this._isRead = true;
							}
						}
					}
					else
					{
						do
						{
							if (m_rowsToLimit == 0)
							{
								_isRead = false;
								break;
							}

							_isRead = m_bFirstRowRetrieved || _mUciResultWrapper.Fetch();
							m_bFirstRowRetrieved = false;
							if (m_hasRows == -1) m_hasRows = _isRead ? 1 : 0;
							m_rowsToSkip--;
						}while(m_rowsToSkip > -1 && _isRead == true);
						
						if (_isRead)
						{
							if (m_rowsToLimit > 0)
							{
								m_rowsToLimit--;
							}
						}
					}
				}
				catch(Exception ex)
				{
					if (ex is IfxException)
					{
						throw ex;
					}
					IfxConnPool.HandleUnknownErrors("IfxDataReader.Read()", ex, true);
				}

				GC.KeepAlive(this);

				return _isRead;
			}
			finally
			{
#if CODETRACE_ON
				IfxTrace.FncData(TRACING.READER + 6, 900, _isRead);
#endif
				//\//@@_LATCH - release latch
				if ((Connection != null) && (fLatched))
				{
					Connection.ReleaseLatchIfConfigured("IfxDataReader.Read");
				}
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA2006A, (int)retcode, lFuncCall);
				}
			}
		}

		private int m_hasKeysForValuesConcurrency = -1;
		internal bool HasKeysForValuesConcurrency
		{
			get { 
				if (m_hasKeysForValuesConcurrency == (-1))
				{
					if (sqlddDefColInfo.HasKeys)
					{
						m_hasKeysForValuesConcurrency = 1;
						for (int i = FieldCount - 1; i >= 0; i--)
						{
							if (metadata[i].isKeyColumn && !metadata[i].ColumnCanBeUsedInWhereClause)
							{
								m_hasKeysForValuesConcurrency = 0;
								break;
							}
						}
					}
					
				}
				return (m_hasKeysForValuesConcurrency == 1);
			}
		}

		internal bool Fetch(FetchDirection direction, long offset, out bool isDeleted)
		{
			Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry2(0x1AA202DC, 0x00000002 | 0x00000004, 0, direction.ToString(), 0x00000002 | 0x00000004, 0, offset.ToString());
			}

			isDeleted = false;

			try 
			{
				if (IsClosed) 
				{
					throw DataReaderClosed("Read");
				}

				// Do not allow fetch if query was cancelled or reader is reading schema only
				if ((((command != null && command.Canceling) || _noMoreResults)
					|| (IsBehavior(CommandBehavior.SchemaOnly)))
					|| (!_isRowReturningResult))
				{
					return false;
				}

				if (IsBehavior(CommandBehavior.SingleRow) && _isRead) 
				{
					return false;
				}

				switch (direction)
				{
					case FetchDirection.First:
						_isRead = m_dataBuffer.FetchScroll (FetchType.First, 0, 1);
						 break;

					case FetchDirection.Last:
						_isRead = m_dataBuffer.FetchScroll (FetchType.Last, 0, 1);
						 break;

					case FetchDirection.Next:
						_isRead = m_dataBuffer.FetchNext();
						 break;

					case FetchDirection.Previous:
						_isRead = m_dataBuffer.FetchPrevious();
						 break;

					case FetchDirection.Relative:
						_isRead =  m_dataBuffer.FetchRelative (offset);
						break;

					case FetchDirection.Absolute:
						_isRead = m_dataBuffer.FetchScroll (FetchType.Absolute, offset-1, 1);
						break;
				}
					
				if (m_hasRows == -1 && _isRead)
				{
					m_hasRows = 1;
				}

				// This loop, run only while a row was fetched, is used so that the user can know whether the row is marked
				//  deleted or not. If the row is not marked deleted, the loop will be exited. Otherwise
				//  m_skipDeleted is checked for and the operations are performed
				while (_isRead)
				{
					IfxDataDescriptor prefOutputDD;
					if (! m_dataBuffer.IsAddedRow)
					{
						prefOutputDD = m_dataBuffer.m_outputDD;
					}
					else
					{
						prefOutputDD = m_dataBuffer.InsertedRowsDD;
					}

					m_dataBuffer.IsDeletedRow = false;
					_isRead = m_dataBuffer.GetRowData(m_dataWrappers, prefOutputDD);
					isDeleted = m_dataBuffer.IsDeletedRow;
			
					if (!isDeleted)
					{
						m_dataWrappers.InitForResultSet(m_cursorType);
						break;
					}
					else if (m_skipDeleted)
					{
						// If row marked deleted, and m_skipDeleted is true, we move on .. 
						switch (direction)
						{

							case FetchDirection.First:
							case FetchDirection.Next:
							case FetchDirection.Relative:
								_isRead = m_dataBuffer.FetchNext();
								break;

							// The direction we're moving on this fetch depends on the offset value.
							//     Negative offsets move back in the recordset, positive offsets move forward.
							case FetchDirection.Absolute:

								if (offset < 0)
								{
									_isRead = m_dataBuffer.FetchPrevious();
								}
								else
								{
									_isRead = m_dataBuffer.FetchNext();
								}
                         
								break;

							case FetchDirection.Last:
							case FetchDirection.Previous:
								_isRead = m_dataBuffer.FetchPrevious();
								break;
						}
					}
					else
					{
						// if the row is marked deleted and m_skipDeleted is false .. we exit the loop..
						break;
					}
				}

#if CODETRACE_ON
				if (bIfxTraceOn)
				{
					IfxTrace.PDData1(0x1AA202DC, 0x00000064, 0x00000020 | 0x00000002, 0, isDeleted);
				}
#endif 

				GC.KeepAlive(this);

				return _isRead;
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA202DC, (int) retcode, lFuncCall);
				}
			}
		}

		// This method makes an approximate estimate of the row size received from server.
		internal int GuessRowSize()
		{
			IfxDataDescriptor ddefOut = null;
			uint lRow = 0;

			// by default PrefOutput is Used, if it null, we go for ColInfo
			if (m_outputDD != null)
			{
				ddefOut = m_outputDD;
			}
			else
			{
				ddefOut = m_colInfoDD ;
			}

			if (ddefOut != null)
			{
				for(int i=0, numVals= ddefOut.numVals; i < numVals; i++)
				{
					lRow += ddefOut[i].DDlen + 3; // from DDlen 3 i.e. 1 DDInd and 2 bytes DDlenUsed
				}
			}
			return (int)lRow;
		}
        
		//This function would fetch appropriate number of rows in the DataBuffer of All Reader
		internal bool FetchPage(int startRow, int numRows)
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry2(0x1AA20430, 0x00000001 | 0x00000004 | 0x00000008, 0, startRow, 0x00000001 | 0x00000004 | 0x00000008, 0, numRows);
			}

			bool bHasRows;

			// Scroll cursor to specified row only if we have a scrollable cursor, else
			//  skip rows to get to correct startRow
			if(m_cursorType != IfxCursorType.ForwardOnly)
			{
				// if user doesnt specify how many rows are needed than all rows would be fetched
				if (numRows == 0)
				{
					numRows = 32767/GuessRowSize();

					// in case there are more columns a row size may become greater than the buffer size
					if(numRows==0)
					{
						numRows = 1;
					}
				}

				// Note: We can not receive more rows than the buffer size
				if (numRows > 32767)
				{
					numRows = 32767;
				}

				bHasRows = m_dataBuffer.FetchPage(startRow, numRows);
			}
			else
			{
				bHasRows = m_dataBuffer.SkipRowData(startRow); // this method works an optimized method for forwardonly cursor
			}

			if (bHasRows)
			{
				m_bFirstRowRetrieved = m_dataBuffer.GetRowData(m_dataWrappers, m_dataBuffer.m_outputDD);
				_isRead = false;
			}

			m_hasRows = m_bFirstRowRetrieved ? 1 : 0;

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit1(0x1AA20430,0, lFuncCall, 0x00000001 | 0x00000004 | 0x00000008, 0, m_hasRows);
			}

			return m_hasRows > 0;
		}

		internal void FirstResult()
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20065);
			}
			int visiblefieldcount = FieldCount;

			m_dataWrappers.Length = visiblefieldcount;

			// if there are no columns in the resultset .. you dont expect it to be a rowreturning
			if (visiblefieldcount == 0) NextResult();
			else _isRowReturningResult = true;

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20065, 0, lFuncCall);
			}
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.NextResult"]/*'/>
		public override bool NextResult() 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20066);
			}

			int inumVals = 0;
			int iCursorFlags = 0;
			int numOfRowAffected = -1;
			int iCursorType = 0;
            Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;

			// check if query has been cancelled... return false
            try 
            {
                m_hasRows = -1;
            
				if (IsClosed) 
				{
					throw DataReaderClosed("NextResult");
				}

				if (command != null && command.Canceling) 
				{
					return false;
				}

				if (_noMoreResults) 
				{
					return false;
				}

				// never think there's more records
				_isRead = false;
				// clear this for ExecuteReader() so we rebuild the fieldNameLookup
				_fieldNameLookup = null;
				metadata = null;
				schemaTable = null;
				
				if (!_bIsU2ServerType)
				{
					FreeLobObjectsList();
					m_dataWrappers.DisposeLob();

					if (IsBehavior(CommandBehavior.SingleResult))
					{
						int parmCountVisible = 0;
                    
						do 
						{
                            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResults(_stmt);
							if (retcode == Ifx32.RETCODE.SUCCESS) 
							{
								++parmCountVisible;
							}
							else if (retcode == Ifx32.RETCODE.SQL_NEED_DATA) 
							{
								command.StreamInputParameters(commandBehavior, true, false, ref numOfRowAffected, ref iCursorType, ref iCursorFlags);
                                retcode = Ifx32.RETCODE.SUCCESS;
							}
                        } while ((int)retcode == (int)Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO);

						if (parmCountVisible > 0) 
						{
							command.Prepared = false;
						}
					}
					else
					{
						// SET DataDescriptors to null as SQLFreeStmt will invalidated DDs async
						SetDataDescriptors(IntPtr.Zero, IntPtr.Zero);

						do
						{
                            retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResultsADONET(_stmt,
																									(int)commandBehavior,
                                                                                                    m_iMaxRows,
                                                                                                    out numOfRowAffected,
                                                                                                    out iCursorType,
                                                                                                    out iCursorFlags);

                            if (retcode == Ifx32.RETCODE.SQL_NEED_DATA)
                            {
								command.StreamInputParameters(commandBehavior, true, false, ref numOfRowAffected, ref iCursorType, ref iCursorFlags);
                                retcode = Ifx32.RETCODE.SUCCESS;
                            }

							if ((retcode == Ifx32.RETCODE.SUCCESS) || (retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO))
							{
								command.Prepared = false;
								SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT | CLI_SQLDD_KIND.COLINFO);

								command.ReaderColumnDDInfo = ColumnDDInfo;

								inumVals = FieldCount;
								m_dataWrappers.Length = inumVals;
								m_cursorType = (IfxCursorType) iCursorType;

								if ((iCursorFlags & 0x2) == 0x2)
								{
									m_updatable = true;
								}
								else
								{
									m_updatable = false;
								}

								if (numOfRowAffected >= 0) 
								{
									// sub-queries are not row-returning
									UpdateRecordsAffected(numOfRowAffected);									
								}
							}

							if (inumVals != 0)
							{
								_isRowReturningResult = true;
							}
							else
							{
								_isRowReturningResult = false;
							}

						} while (((retcode == Ifx32.RETCODE.SUCCESS) || (retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)) && (!_isRowReturningResult));
					}

					if (retcode == Ifx32.RETCODE.NO_DATA) 
					{
						_noMoreResults = true;
						GC.KeepAlive(this);
						return false;
					}

					m_dataBuffer.Reset(m_cursorType != IfxCursorType.ForwardOnly, 
									   (m_cursorType != IfxCursorType.Keyset)? false: m_skipDeleted);

					if ((int)retcode != (int)Ifx32.RETCODE.SUCCESS)
					{
						if( !_isDisposing ) Connection.HandleError(_stmt, Ifx32.SQL_HANDLE.STMT, retcode);
					}

					this.m_bFirstRowRetrieved = false;
					GC.KeepAlive(this);
				}
				else
				{
					_noMoreResults = true;
					GC.KeepAlive(this);
					return false;
				}
			}
			finally
			{
				if (bIfxTraceOn)
				{
					IfxTrace.PDExit(0x1AA20066, (int)retcode, lFuncCall);
				}
			}

			switch (retcode) 
			{
				case Ifx32.RETCODE.SUCCESS:
				case Ifx32.RETCODE.SUCCESS_WITH_INFO:
					return true;
			}
			return false;
		}

		bool m_bQrySchemaForKeyInfo = true;
		
		internal bool QuerySchemaForKeyInfo
		{
			set{ m_bQrySchemaForKeyInfo = value;  }
		}

		internal MetaData[] MetaData 
		{
			get 
			{
				if (metadata == null) 
				{
					BuildMetaDataInfo();
				}
				return metadata;
			}
		}

		internal IfxDataDescriptor ColumnDDInfo
		{
			get 
			{
				return m_colInfoDD;
			}
		}

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA2202:Do not dispose objects multiple times")]

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.BuildMetaDataInfo"]/*'/>
		internal unsafe void BuildMetaDataInfo() 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20068);
			}

			IfxDataDescriptor ddefColInfo = sqlddDefColInfo;
            int visiblefieldcount = ddefColInfo.numVals;
			MetaData[] prgmetadata = new MetaData[visiblefieldcount];
			Hashtable htTableIds;
			bool fKeyInfo = IsBehavior(CommandBehavior.KeyInfo);
			bool fHaveIKeys = false;

			if (fKeyInfo) 
			{
				htTableIds = new Hashtable();
			}
			else 
			{
				htTableIds = null;
			}

			for (int i = 0; i < visiblefieldcount; ++i) 
			{
				DDEntry ddEntry = ddefColInfo[i];
				DDTypeInfo ddTypeInfo = IfxDataDescriptor.GetDDTypeInfo(ddEntry.DDtype);

				MetaData curmetadata = new MetaData();

				//_keyinfotable columns
				curmetadata.ordinal =  i; 
				curmetadata.typemap = TypeMap.FromDDType((DDTypes)ddEntry.DDtype, ddEntry.DDlen);

				if (!ddEntry.IsXml)
				{
					curmetadata.size = (int)ddEntry.DDlen;
				}
				else
				{
					curmetadata.size = Int32.MaxValue;
				}

                if (ddTypeInfo.DataType == typeof(string))
				{
					curmetadata.precision = (short)ddEntry.DDlen;
					curmetadata.scale = 0;
				}
				else if (ddTypeInfo.IfxType == IfxType.Decimal)
				{
					// Precision and scale are stored in the DDlen field
					fixed(uint* tempptr = &ddEntry.DDlen)
					{
						byte* byteptr = (byte*)tempptr;

						curmetadata.precision = *(byte*)(byteptr+2);
						curmetadata.scale = *(byte*)(byteptr+3);
					}
				}
				else if (ddTypeInfo.IfxType == IfxType.DecimalFloat)
				{
					curmetadata.precision = (ddEntry.DDlen == 8) ? (short)16 : (short)34;
				}
				else // For other data types
				{
					curmetadata.precision = ddTypeInfo.Precision;
					curmetadata.scale = ddTypeInfo.Scale;
				}

				curmetadata.isAutoIncrement = (ddEntry.GeneratedColumn > 1);
				curmetadata.isReadOnly = (ddEntry.GeneratedColumn > 0);

				if ((ddEntry.DDtype & 1) != 0)
				{
					curmetadata.isNullable = true;
				}
				else
				{
					curmetadata.isNullable = false;
				}
				
				curmetadata.isLong = ddTypeInfo.IsLong();
				
				curmetadata.isIdentity = ddEntry.IsIdentityColumn;

				if (IsBehavior(CommandBehavior.KeyInfo))
				{
					if (ddEntry.BaseTableOrProcName != null) 
					{
						curmetadata.baseSchemaName = ddEntry.Schema;
						curmetadata.baseCatalogName = ddEntry.Catalog;
						curmetadata.baseColumnName = ddEntry.BaseColumnName;
						curmetadata.baseTableName = ddEntry.BaseTableOrProcName;
						if (ddEntry.KeyMember) 
						{
							fHaveIKeys = true;
							curmetadata.isKeyColumn = true;
							curmetadata.isUnique = true;
						}
					}
					else 
					{
						curmetadata.baseSchemaName = GetColAttributeStr(i, Ifx32.SQL_DESC.COLUMN_OWNER_NAME, Ifx32.HANDLER.IGNORE);
						curmetadata.baseCatalogName = GetColAttributeStr(i, Ifx32.SQL_DESC.COLUMN_CATALOG_NAME, Ifx32.HANDLER.IGNORE);
						curmetadata.baseTableName = GetColAttributeStr(i, Ifx32.SQL_DESC.BASE_TABLE_NAME, Ifx32.HANDLER.IGNORE);
						curmetadata.baseColumnName = GetColAttributeStr(i, Ifx32.SQL_DESC.BASE_COLUMN_NAME, Ifx32.HANDLER.IGNORE);
					}

					if (curmetadata.baseColumnName != null)
					{
						if (curmetadata.baseColumnName[0] == '\"' 
						   			&& curmetadata.baseColumnName[curmetadata.baseColumnName.Length - 1] == '\"')
						{
							curmetadata.baseColumnName = curmetadata.baseColumnName.Substring(1, curmetadata.baseColumnName.Length - 2);
						}
					}

					if (curmetadata.baseTableName != null)
					{
						if (curmetadata.baseTableName[0] == '\"' 
										&& curmetadata.baseTableName[curmetadata.baseTableName.Length - 1] == '\"')
						{
							curmetadata.baseTableName = curmetadata.baseTableName.Substring(1, curmetadata.baseTableName.Length - 2);
						}

						string qualifier = curmetadata.baseSchemaName + "." + curmetadata.baseTableName;

						if (! htTableIds.Contains(qualifier))
						{
							htTableIds.Add(qualifier, i);
						}
					}
				}
				prgmetadata[i] = curmetadata;
			}

			metadata = prgmetadata;

			if (IsBehavior(CommandBehavior.KeyInfo) && !fHaveIKeys && (m_bQrySchemaForKeyInfo)) 
			{
				if (htTableIds != null && htTableIds.Count > 0) 
				{
					IDictionaryEnumerator enumerator = htTableIds.GetEnumerator();

					while (enumerator.MoveNext()) 
					{
						RetrieveKeyInfo(fKeyInfo ,
										prgmetadata[(int)enumerator.Value].baseSchemaName,
										prgmetadata[(int)enumerator.Value].baseTableName);
					}
				}
				else 
				{
					// Try to get table name from command text
					String tabname = GetTableNameFromCommandText();

					if (!String.IsNullOrEmpty(tabname)) 
					{
						if (bIfxTraceOn)
						{
							IfxTrace.PDData1(0x1AA20068, 0x000000C8, 0x00000006, 0, tabname);
						}

						this.SetBaseTableNames(tabname);
						RetrieveKeyInfo(fKeyInfo, null, tabname); 
					}
				}
			}

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20068, 0, lFuncCall);
			}
		}

		// The UCI equivalent of BuildMetaDataInfo above.
		internal unsafe void BuildMetaDataInfoUci() 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA2052B);
			}

			int visiblefieldcount;
			visiblefieldcount = FieldCount;
			MetaData[] prgmetadata = new MetaData[visiblefieldcount];
			bool fKeyInfo = IsBehavior(CommandBehavior.KeyInfo);
			string tableName = string.Empty;

			for (int i = 0; i < visiblefieldcount; ++i) 
			{
				MetaData curmetadata = new MetaData();

				//_keyinfotable columns
				curmetadata.ordinal = _mUciResultWrapper.GetColumnNumber(i);

				Ifx32.U2SqlType haveType = (Ifx32.U2SqlType)_mUciResultWrapper.GetSqlType(i);
				curmetadata.typemap = TypeMap.FromU2Type(haveType);
				curmetadata.size = _mUciResultWrapper.GetSize(i);
				curmetadata.precision = _mUciResultWrapper.GetPrecision(i);
				curmetadata.scale = _mUciResultWrapper.GetScale(i);
				curmetadata.isAutoIncrement = _mUciResultWrapper.GetAutoInc(i);

				if (_mUciResultWrapper.GetUpdatable(i)) 
				{
					curmetadata.isReadOnly = false;
					curmetadata.isIdentity = false;
				}
				else 
				{
					curmetadata.isReadOnly = true;
					curmetadata.isIdentity = true;
				}

				curmetadata.isNullable = _mUciResultWrapper.GetNullable(i);

                string columnNameToTest = _mUciResultWrapper.GetName(i);
                if (columnNameToTest == "TABLE_SCHEM" || columnNameToTest == "TABSCHEMA")
                {
                    curmetadata.isReadOnly = false;
                }

				tableName = _mUciResultWrapper.GetTableName(i);

				if (tableName.IndexOf("'") != -1)
				{
					tableName = tableName.Replace("'","");
				}

				curmetadata.isLong = false;
				curmetadata.baseColumnName = columnNameToTest;
				curmetadata.baseTableName = tableName;

				prgmetadata[i] = curmetadata;
			}// end for-loop

			if (prgmetadata.Length > 0)
			{
				DataTable dataTable = new DataTable();
				string tableCatalog = string.Empty; 
				string tableSchema = string.Empty;

                if (IsBehavior(CommandBehavior.KeyInfo))
                {
                    dataTable = Connection._dbcWrapper._mUciConnectionWrapper.GetPrimaryKeyDataTable(tableName);
            
                    if (dataTable.Rows.Count > 0)
					{
                        MetaData currentMetaData;
                        foreach( MetaData tempLoopVar_currentMetaData in prgmetadata ) 
						{
                            currentMetaData = tempLoopVar_currentMetaData;

                            foreach (DataRow myRow in dataTable.Rows)
                            {
                                if (dataTable.Columns.Contains("TABLE_CATALOG"))
                                {
                                    if (myRow["TABLE_CATALOG"] == DBNull.Value)
                                        currentMetaData.baseCatalogName = string.Empty;
                                    else
                                        currentMetaData.baseCatalogName = (string)myRow["TABLE_CATALOG"];
                                }
                                else
                                {
                                    currentMetaData.baseSchemaName = string.Empty;
                                }

                                if (dataTable.Columns.Contains("TABLE_SCHEMA"))
                                {
                                    if (myRow["TABLE_SCHEMA"] == DBNull.Value)
                                        currentMetaData.baseSchemaName = string.Empty;
                                    else
                                        currentMetaData.baseSchemaName = (string)myRow["TABLE_SCHEMA"];
                                }
                                else if (dataTable.Columns.Contains("TABLE_OWNER"))
                                {
                                    if (myRow["TABLE_OWNER"] == DBNull.Value)
                                        currentMetaData.baseSchemaName = string.Empty;
                                    else
                                        currentMetaData.baseSchemaName = (string)myRow["TABLE_OWNER"];
                                }
                                else
                                {
                                    currentMetaData.baseSchemaName = string.Empty;
                                }

                                if (currentMetaData.baseColumnName.Equals((string)myRow["COLUMN_NAME"]))
                                {
                                    currentMetaData.isKeyColumn = true;
                                    currentMetaData.isUnique = true;
                                    currentMetaData.isNullable = false;
                                    currentMetaData.isReadOnly = false;
                                }
                            }// end foreach loop

							// Identity columns get no base table or column name
							if(currentMetaData.isIdentity)
							{
								currentMetaData.baseColumnName = string.Empty;
								currentMetaData.baseTableName = string.Empty;
							}

                        }// end for-each loop
                    }
                    else
                    {
                        // No primary key found: the first column is treated as the key
                        prgmetadata[0].isKeyColumn = true;
                        prgmetadata[0].isUnique = true;
                        prgmetadata[0].isNullable = false;
                        prgmetadata[0].isReadOnly = false;
                    }
                }
            }

			metadata = prgmetadata;

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA2052B, 0, lFuncCall);
			}
		}// end routine

		// This call creates the base schema for all the rowsets
		private DataTable NewSchemaTable()
		{
			DataTable schemaTable = new DataTable("SchemaTable");
			schemaTable.MinimumCapacity = FieldCount;

			DataColumnCollection columns = schemaTable.Columns;
			columns.Add(new DataColumn("ColumnName",         typeof(string)));
			columns.Add(new DataColumn("ColumnOrdinal",      typeof(int)));
			columns.Add(new DataColumn("ColumnSize",         typeof(int)));
			columns.Add(new DataColumn("NumericPrecision",   typeof(short)));
			columns.Add(new DataColumn("NumericScale",       typeof(short)));
			columns.Add(new DataColumn("DataType",           typeof(object)));
			columns.Add(new DataColumn("ProviderType",       typeof(int)));
			columns.Add(new DataColumn("IsLong",             typeof(bool)));
			columns.Add(new DataColumn("AllowDBNull",        typeof(bool)));
			columns.Add(new DataColumn("IsReadOnly",         typeof(bool)));
			columns.Add(new DataColumn("IsRowVersion",       typeof(bool)));
			columns.Add(new DataColumn("IsUnique",           typeof(bool)));
            columns.Add(new DataColumn("IsKey",              typeof(bool)));
			columns.Add(new DataColumn("IsAutoIncrement",    typeof(bool)));
			columns.Add(new DataColumn("BaseSchemaName",     typeof(string)));
			columns.Add(new DataColumn("BaseCatalogName",    typeof(string)));
			columns.Add(new DataColumn("BaseTableName",      typeof(string)));
			columns.Add(new DataColumn("BaseColumnName",     typeof(string)));

			return schemaTable;
		}

		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.GetSchemaTable"]/*'/>
		public override DataTable GetSchemaTable() 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA200FA);
			}

			if (IsClosed)
			{
				throw DataReaderClosed("GetSchemaTable");
			}
			
			if (_noMoreResults) 
			{
				return null;
			}
			
			if (!_bIsU2ServerType)
			{
				if (m_sqlddPrefOutput == null || m_sqlddPrefOutput.numVals == 0)
				{
					return null;
				}
			}
			
			if (null != schemaTable) return schemaTable;
            
			DataTable dataTable = NewSchemaTable();

    		if (metadata == null) 
			{
				if (!_bIsU2ServerType)
				{
					BuildMetaDataInfo();
				}
				else
				{
					 BuildMetaDataInfoUci();
				}
			}

			DataColumn nameColumn = dataTable.Columns["ColumnName"];
			DataColumn ordinalColumn = dataTable.Columns["ColumnOrdinal"];
			DataColumn sizeColumn = dataTable.Columns["ColumnSize"];
			DataColumn precisionColumn = dataTable.Columns["NumericPrecision"];
			DataColumn scaleColumn = dataTable.Columns["NumericScale"];
			DataColumn dataTypeColumn = dataTable.Columns["DataType"];
			DataColumn intDataTypeColumn = dataTable.Columns["ProviderType"];
			DataColumn islongColumn = dataTable.Columns["IsLong"];
			DataColumn allowDBNullColumn = dataTable.Columns["AllowDBNull"];
			DataColumn isReadOnlyColumn = dataTable.Columns["IsReadOnly"];
			DataColumn isRowVersionColumn = dataTable.Columns["IsRowVersion"];
			DataColumn isUniqueColumn = dataTable.Columns["IsUnique"];
			DataColumn isKeyColumn = dataTable.Columns["IsKey"];
			DataColumn isAutoIncrementColumn = dataTable.Columns["IsAutoIncrement"];
			DataColumn baseSchemaNameColumn = dataTable.Columns["BaseSchemaName"];
			DataColumn baseCatalogNameColumn = dataTable.Columns["BaseCatalogName"];
			DataColumn baseTableNameColumn = dataTable.Columns["BaseTableName"];
			DataColumn baseColumnNameColumn = dataTable.Columns["BaseColumnName"];
			int numVals = this.FieldCount;

			if (bIfxTraceOn)
			{
				IfxTrace.PDData1(0x1AA200FA, 0x00000008 | 0x00000002, 0x00000001 | 0x00000004 | 0x00000008, 0, numVals);
			}

    		for (int i = 0; i < numVals; ++i) 
			{
				DataRow dataRow = dataTable.NewRow();
				MetaData curMetaData = metadata[i];

				dataRow[nameColumn] = GetName(i);
				dataRow[ordinalColumn] = i;
				dataRow[sizeColumn] = curMetaData.size;
				dataRow[precisionColumn] = curMetaData.precision;

				dataRow[scaleColumn] = curMetaData.scale;
				dataRow[dataTypeColumn] = curMetaData.typemap._type;
				dataRow[intDataTypeColumn] = curMetaData.typemap._db2Type;
				dataRow[islongColumn] = curMetaData.isLong;
				dataRow[allowDBNullColumn] = curMetaData.isNullable;
				dataRow[isReadOnlyColumn] = curMetaData.isReadOnly;
				dataRow[isRowVersionColumn] = curMetaData.isRowVersion;
				dataRow[isUniqueColumn] = curMetaData.isUnique;
				dataRow[isKeyColumn] = curMetaData.isKeyColumn;
				dataRow[isAutoIncrementColumn] = curMetaData.isAutoIncrement;

				dataRow[baseSchemaNameColumn] = curMetaData.baseSchemaName;
				dataRow[baseCatalogNameColumn] = curMetaData.baseCatalogName;
				dataRow[baseTableNameColumn] = curMetaData.baseTableName;
				dataRow[baseColumnNameColumn] = curMetaData.baseColumnName;

				dataTable.Rows.Add(dataRow);
				dataRow.AcceptChanges();
			}

			schemaTable = dataTable;

			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA200FA, 0, lFuncCall);
			}

			return dataTable;
		}

		/**
		 * Retrieves primary key information with SQLPrimaryKeys, falls back to
		 * RetrieveKeyInfoFromStatistics when no key is found, and marks the
		 * row version columns found with SQLSpecialColumns.
		 **/
		/// <include file='doc\IfxDataReader.uex' path='docs/doc[@for="IfxDataReader.RetrieveKeyInfo"]/*'/>
		internal void RetrieveKeyInfo(bool needkeyinfo, string schemaName, string tableName) 
		{
			bool bIfxTraceOn = IfxTrace.IsTraceOn();
#if CODETRACE_ON
			ulong lFuncCall = 0;
#endif // CODETRACE_ON

			if (bIfxTraceOn)
			{
				IfxTrace.PDEntry(0x1AA20067);
			}

			Ifx32.RETCODE retcode;
			string name;
			int ordinal;
			int count = 0;
			int ByteCount=0;
            
			if (_keyinfostmt == IntPtr.Zero) 
			{
				return;
			}

            IntPtr pCString = _buffer.Ptr;
            IntPtr pInt = ADP.IntPtrOffset(_buffer.Ptr, 256);

			if (needkeyinfo)
			{
				// cannot get IKeyInfo on non-char fields
				retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLPrimaryKeysW(
																				_keyinfostmt,
																				null,
																				0,
																				schemaName,
																				-3,
																				tableName,
																				-3);
				if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO) 
				{
					bool bPKNotFound = false;

                    //bind column to colname
					Marshal.WriteInt16(pCString, (short)0);
                    retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 
                                                                    4, 
                                                                    (int)Ifx32.SQL_C.WCHAR, 
                                                                    pCString, 
                                                                    256, 
                                                                    pInt);

					while (UnsafeNativeMethods.Ifx32.SQLFetch(_keyinfostmt) == 0) 
					{
                        ByteCount = Marshal.ReadInt32(pInt);

                        name = Marshal.PtrToStringUni(pCString, ByteCount/2);

						ordinal = -1;

						try
						{
							ordinal = GetOrdinalFromBaseColName (name, tableName);
						}
						catch
						{
							// expected to happen when no result set
						}

						if (ordinal == -1) 
						{
							// not our column
							bPKNotFound = true;
							break;
						}
						else 
						{
							count++;
							MetaData keyMetaData = this.metadata[ordinal];
							keyMetaData.isKeyColumn = true;
							keyMetaData.isUnique = true;
							keyMetaData.isNullable = false;
							if (keyMetaData.baseTableName == null)
							{
								keyMetaData.baseTableName = tableName;
							}

							if (keyMetaData.baseColumnName == null)
							{
								keyMetaData.baseColumnName = name;
							}
						}
					}

					// the key does not belong entirely to this rowset, clear the key flags
					if (bPKNotFound)
					{
						for (int k = 0; k < this.metadata.Length; k++)
						{
							this.metadata[k].isKeyColumn = false;
						}
					}

					UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (int) Ifx32.STMT.UNBIND);
				}

				// if no pk found .. fall back to the statistics
				if (count == 0)
				{
					// free this result and get the results for the next to get
					// statistical results later on.
					UnsafeNativeMethods.Ifx32.SQLMoreResults(_keyinfostmt);
					RetrieveKeyInfoFromStatistics(schemaName, tableName);
				}

				UnsafeNativeMethods.Ifx32.SQLMoreResults(_keyinfostmt);
			}

			// retrieve isRowVersion (timestamp) column from SQLSPECIALCOLS
			retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLSpecialColumnsW(
																					_keyinfostmt,
																					2,
																					null,
																					0,
																					schemaName,
																					-3,
																					tableName,
																					-3,
																					2,
																					0);

			if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
			{
				Marshal.WriteInt16(pCString, (short)0);
                retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 
                                                                    2, 
                                                                    (int)Ifx32.SQL_C.WCHAR, 
                                                                    pCString, 
                                                                    256, 
                                                                    pInt);
				while(UnsafeNativeMethods.Ifx32.SQLFetch(_keyinfostmt) == 0)
				{
                    ByteCount = Marshal.ReadInt32(pInt);

                    name = Marshal.PtrToStringUni(pCString, ByteCount/2);

					if(name != String.Empty)
					{
						ordinal = -1;

						try
						{
							ordinal = GetOrdinalFromBaseColName(name);
						}
						catch
						{
							// expected to happen when no result set
						}

						if (ordinal != -1)
						{
							count++;
							metadata[ordinal].isRowVersion = true;
							if (metadata[ordinal].baseColumnName == null)
							{
								metadata[ordinal].baseColumnName = name;
							}
						}
					}
				}
				UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (int)Ifx32.STMT.UNBIND);

				retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLMoreResults(_keyinfostmt);
			}

			GC.KeepAlive(this);	
		
			if (bIfxTraceOn)
			{
				IfxTrace.PDExit(0x1AA20067, 0, lFuncCall);
			}
		}

		internal void RetrieveKeyInfoFromStatistics(string schemaName, string tableName) 
		{
			Ifx32.RETCODE retcode;
			string currentindexname=string.Empty;
			string indexname=string.Empty;
			string columnname=string.Empty;

			// room for 16 primary key columns
			const int kMaxPKColumns = 16;
			const int kBufferSize = 256;
			const int kHandleSize = 8;

			int[]  pkordinals = new int [kMaxPKColumns];
			int[]  lkordinals = new int [kMaxPKColumns];
			int colordinal;
			int pkcount = 0;
			int ncols = 0;
			bool skip = false;

			int keysequence;
			int columnnamelength;
			int indexnamelength;

			retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStatisticsW(
															_keyinfostmt,
															null,
															0,
															schemaName,
															-3,
															tableName,
															-3,
															0,	/* Unique */
															1);	/* QUICK */ ;

			if (retcode != Ifx32.RETCODE.SUCCESS) 
			{
				tableName = GetTableNameFromQualifiedName (tableName);
				if (tableName != null) 
				{
					retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStatisticsW(
																					_keyinfostmt,
																					null,
																					0,
																					schemaName,
																					-3,
																					tableName,
																					-3,
																					0,	/* Unique */
																					1);	/* QUICK */

					if (retcode != Ifx32.RETCODE.SUCCESS) 
					{
						GC.KeepAlive(this);
						return;
					}
				}
				else 
				{
					GC.KeepAlive(this);
					return;
				}
			}

			IntPtr pColumnName = _buffer.Ptr;
			IntPtr pIndexName = ADP.IntPtrOffset(_buffer.Ptr, kBufferSize);
			IntPtr pKeySequence = ADP.IntPtrOffset(_buffer.Ptr, 2 * kBufferSize);
			IntPtr pIndexNameLength = ADP.IntPtrOffset(_buffer.Ptr, (2 * kBufferSize) + kHandleSize);
			IntPtr pKeySequenceLength = ADP.IntPtrOffset(_buffer.Ptr, (2 * kBufferSize) + (2 * kHandleSize));
			IntPtr pColumnNameLength = ADP.IntPtrOffset(_buffer.Ptr, (2 * kBufferSize) + (3 * kHandleSize));

			Marshal.WriteInt16(pIndexName, (short)0);
			retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt, 
																			6, 
																			(int)Ifx32.SQL_C.WCHAR, 
																			pIndexName, 
																			kBufferSize, 
																			pIndexNameLength);

			retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt,
																			8,
																			(int)Ifx32.SQL_C.SSHORT,
																			pKeySequence,
																			4,
																			pKeySequenceLength);

			Marshal.WriteInt16(pKeySequence, (short)0);
			retcode = (Ifx32.RETCODE) UnsafeNativeMethods.Ifx32.SQLBindCol(_keyinfostmt,
																			9,
																			(int)Ifx32.SQL_C.WCHAR,
																			pColumnName,
																			kBufferSize,
																			pColumnNameLength);
			
			while(UnsafeNativeMethods.Ifx32.SQLFetch(_keyinfostmt) == 0)
			{
				indexnamelength = Marshal.ReadInt32(pIndexNameLength);
			
				if (indexnamelength == (-1)) 
				{
					continue;
				}

				columnnamelength = Marshal.ReadInt32(pColumnNameLength);
				columnname = Marshal.PtrToStringUni(pColumnName, columnnamelength/2);

				indexname = Marshal.PtrToStringUni(pIndexName, indexnamelength/2);

				keysequence = Marshal.ReadInt16(pKeySequence);

				if (SameIndexColumn(currentindexname, indexname, keysequence, ncols)) 
				{
					if (skip) continue;
					colordinal = -1; 

					try
					{
						colordinal = this.GetOrdinalFromBaseColName (columnname, tableName);
					}
					catch{}

					if (colordinal == -1) 
					{
						// don't do anything if the column does not belong to the rowset
						skip = true;
					}
					else 
					{
						// only add column if it belongs to the rowset 
						if (ncols < kMaxPKColumns) 
						{
							pkordinals[ncols++] = colordinal;
						}
						else 
						{
							// Do not allow more columns than maximum allowed
							skip = true;
						}
					}
				}
				else 
				{
					if (!skip && (ncols !=0)) 
					{
						// remember current primary key flags
						if (pkcount == 0 || pkcount > ncols) 
						{
							pkcount = ncols;
                            
							for (int i = 0; i < ncols; ++i) 
							{
								lkordinals[i] = pkordinals[i]; 
							}
						}
					}
					ncols = 0;
					currentindexname = indexname;
					skip = false;

					// add primary key column
					colordinal = -1; 

					try
					{
						colordinal = this.GetOrdinalFromBaseColName (columnname, tableName);
					}
					catch{}

					if (colordinal == -1) 
					{
						// don't do this if the column does not belong to the rowset
						skip = true;
					}
					else 
					{
						pkordinals[ncols++] = colordinal;
					}
				}
			}

			if (!skip && (ncols !=0)) 
			{
				if (pkcount == 0 || pkcount > ncols) 
				{
					pkcount = ncols;
                    
					for (int i = 0; i < ncols; ++i) 
					{
						lkordinals[i] = pkordinals[i]; 
					}
				}
			}

			if (pkcount != 0) 
			{
				// remember current primary key flags
				for (int i = 0; i < pkcount; ++i) 
				{
					colordinal = lkordinals[i];
					MetaData keyMetaData = this.metadata[colordinal];
					if (!keyMetaData.isNullable || (pkcount > 1)) 
					{
						// nullable single columns are not made keys
						keyMetaData.isKeyColumn = true; 
					}

					if (pkcount == 1) 
					{
						keyMetaData.isUnique = true; 
					}

					if (keyMetaData.baseTableName == null) 
					{
						keyMetaData.baseTableName = tableName; 
					}

					if (keyMetaData.baseColumnName == null) 
					{
						keyMetaData.baseColumnName = columnname;
					}
				}
			}

			UnsafeNativeMethods.Ifx32.SQLFreeStmt(_keyinfostmt, (int)Ifx32.STMT.UNBIND);

			GC.KeepAlive(this);
		}

        internal static bool SameIndexColumn(string currentindexname, string indexname, int ordinal, int ncols)
        {
            if (currentindexname.Length == 0)
                return false;
            else if (currentindexname == indexname && ordinal == ncols+1)
                return true;
            else
                return false;
        }

		// Matches up ColInfo returned BaseColName to the shorter colname used in metadata 
		internal int GetOrdinalFromBaseColName (string columnname)
		{
			return GetOrdinalFromBaseColName (columnname, string.Empty);
		}
		
		// Matches up ColInfo returned BaseColName to the shorter colname used in metadata 
		//   but having a tableName bias ... 
		internal int GetOrdinalFromBaseColName (string columnname, string tableName)
		{
			if (columnname.Length == 0) 
			{
				return -1;
			}

			// Don't check tableName if we don't have it
			if (this.metadata != null)
			{
				for (int i = 0, fieldCount = this.FieldCount; i < fieldCount; i++) 
				{
					if (this.metadata[i].baseColumnName != null && columnname == this.metadata[i].baseColumnName) 
					{
						if (tableName.Length == 0)
						{
							return i;
						}
						else
						{
							if (tableName == this.metadata[i].baseTableName)
							{
								return i;
							}
						}
					}
				}
			}

			return GetOrdinal (columnname);
		}

        internal string GetTableNameFromCommandText() 
        {
            if (command == null) 
			{ 
				return null;
			}

			Debug.Assert(this.command != null);

			if (System.Data.CommandType.TableDirect == this.command.CommandType) 
			{
				return this.command.CommandText;
			}

			string cmdText = this.command.CommandText;

			if (cmdText.Length == 0) 
			{
				return null;
			}

			CStringTokenizer tokenizer = new CStringTokenizer();
			string tmpStr; 
			
			tokenizer.Statement = cmdText;

			int posStart;

			if (tokenizer.StartsWith("select", true)) 
			{
				posStart = tokenizer.FindTokenIndex("from", true);
			}
			else 
			{
				posStart = tokenizer.FindTokenIndex("select", true);

				if (posStart != -1) 
				{
					posStart = tokenizer.FindTokenIndex("from", true);
				}
				else 
				{
					if (tokenizer.StartsWith("insert", true)) 
					{
						posStart = tokenizer.FindTokenIndex("into", true);
					}
					else if (tokenizer.StartsWith("update", true)) 
					{
						posStart = tokenizer.CurrentPosition;
					}
					else if (tokenizer.StartsWith("delete", true)) 
					{
						posStart = tokenizer.FindTokenIndex("from", true);
					}
					else 
					{
						posStart = -1;
					}
				}
			}

			if (posStart == -1) 
			{
				return null;
			}

			bool fLeaveCase = true;

			tmpStr = tokenizer.NextToken();

			StringBuilder builder = null;

			if (tmpStr == "{") 
			{
				tmpStr = tokenizer.NextToken();

				if (tmpStr == "oj") 
				{
					tmpStr = tokenizer.NextToken();
				}
				fLeaveCase = false;
			}

			if (tmpStr == "\"") 
			{
				string tmpStr2 = tokenizer.NextToken(); 
				builder = new StringBuilder();

				while(tmpStr2 != null && tmpStr2 != "\"")
				{
					builder.Append(tmpStr2);
					tmpStr2 = tokenizer.NextToken();
				}

				tmpStr = builder.ToString();
				fLeaveCase = false;
			}

			if (fLeaveCase) 
			{
				tmpStr = tmpStr.ToUpper();
			}

			return tmpStr;
		}

		internal void SetBaseTableNames (string tabname)
		{
			for(int i = 0, numVals = this.metadata.Length; i < numVals; ++i) 
			{
				if (this.metadata[i].baseTableName == null) 
				{
					this.metadata[i].baseTableName = tabname;
				}
			}
		}

		internal string GetBaseTableName (int ordinal)
		{
			if (metadata == null) 
			{
				commandBehavior |= CommandBehavior.KeyInfo;
				if (!_bIsU2ServerType)
				{
					BuildMetaDataInfo();
				}
				else
				{
					 BuildMetaDataInfoUci();
				}
			}

			if (metadata != null) 
			{
				return metadata[ordinal].baseTableName;
			}
			return null;
		}

		internal string GetQuotedQualifiedBaseTableName(int ordinal) 
		{
			if (metadata == null) 
			{
				commandBehavior |= CommandBehavior.KeyInfo;
				BuildMetaDataInfo();
			}

			if (metadata != null) 
			{
				string schemaPart;

				if (!String.IsNullOrEmpty(metadata[ordinal].baseSchemaName))
				{
					schemaPart = String.Format("\"{0}\".", metadata[ordinal].baseSchemaName);
				}
				else
				{
					schemaPart = String.Empty;
				}

				return String.Format("{0}\"{1}\"", schemaPart, metadata[ordinal].baseTableName);
			}
			return null;
		}

		internal static string GetTableNameFromQualifiedName (string QualifiedName)
		{
			if (QualifiedName == null || QualifiedName.Length == 0) return null;

			int i = QualifiedName.LastIndexOf('.');
			if(i!=-1 && i<QualifiedName.Length)
			{
				return QualifiedName.Remove(0, i+1);
			}
			else
				return null;
		}
	}//End IfxDataReader
}//End Namespace
