    /*
     * Reads a result from a native statement handle, either forward-only or through a scrollable
     * cursor. Column descriptors from the native layer supply the column count, types and names. A
     * DB2DataBuffer fetches rows, and a DB2DataWrapperCollection holds the current row's values,
     * which every typed getter and internal setter reads or writes. Read, HasRows, Fetch and
     * FetchPage share the m_hasRows, m_bFirstRowRetrieved and _isRead flags, so a row fetched
     * early by HasRows or FetchPage is handed out by the next Read instead of being lost.
     * NextResult rebuilds descriptors, wrappers and LOB tracking for each result set, and Dispose
     * drains what is left, frees both statement handles and notifies the command and connection.
     * Schema and key information is built on demand from descriptors, native catalog calls and, as
     * a last resort, the command text.
     */
    using System.Threading;
namespace IBM.Data.DB2
{
	using System;
	using System.Collections;
	using System.Collections.Generic;
	using System.ComponentModel;
	using System.Data;
	using System.Data.Common;
	using System.IO;
	using System.Security;
	using System.Runtime.InteropServices;
	using System.Data.SqlTypes;
	using System.Diagnostics;
	using System.Text;
	
	using IBM.Data.DB2;
	using IBM.Data.DB2Types;
	using System.Xml;
	using System.Xml.Schema;    
    /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Class[@name="DB2DataReader"]/Summary/*'/>
	public sealed partial class DB2DataReader : DbDataReader, IDB2GetTypedData, IDataReader, IDataRecord, IDisposable, IEnumerable
	{
        /// <summary>
        /// True when the connection's server type string starts with "IDS". GetDataTypeName then
        /// renames several type names, and GetBoolean then reads every column through GetInt16.
        /// </summary>
        private bool _bIsIDSServerType;

		/// <summary>
		/// These two fields let BlockForNRows fall back to the command's setting until a value is
		/// assigned on this reader. Read and Fetch copy the value into the data buffer only once it
		/// has been set here.
		/// </summary>
		private bool m_bBlockForNRowsSet;
		private int m_iBlockForNRows;

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/BlockForNRows/*'/>
		public int BlockForNRows
		{
			// Until the setter has run, this returns the command's current value, so a later
			// change on the command is still seen. After the setter runs, the reader's own value
			// wins.
			get
			{
				pdApiEntry(1490);
				int iResult = 0;

				if (!m_bBlockForNRowsSet)
				{
					iResult = command.BlockForNRows;
				}
				else 
				{
					iResult = m_iBlockForNRows;
				}
				
				// Task 23363 trace
				pdApiExit1(1490, 0, PD_TYPE_SINT, 0, iResult);
				
				return iResult;
			}
			set
			{
				// Task 23363 trace
				pdApiEntry1(1491, PD_TYPE_SINT, 0, value);
				DB2Resources resources = new DB2Resources();
				// Zero is accepted and only negative values are rejected. The check comes before
				// the flag is set, so a rejected assignment leaves the previous source in effect.
				if (value < 0 )
					throw ADP.Argument(resources.GetString("BlockForNRows_WrongValue"));

				m_iBlockForNRows = value;
				// Marks the value as explicit, so the getter stops consulting the command and Read
				// and Fetch start pushing it into the data buffer.
				m_bBlockForNRowsSet = true;

				// Task 23363 trace
				pdApiExit(1491);

			}
		}
	
		/// <summary>
		/// Set by Close, Dispose and MaterializeDataAndClose. IsClosed reports it only while
		/// m_bIsDb2Record is false.
		/// </summary>
		private bool _isClosed;				
		/// <summary>
		/// Holds the result of registering this reader with the connection in the constructor.
		/// Close calls DelRsRef only when it is true, and CloseSP clears it so that step is
		/// skipped.
		/// </summary>
		bool _bNullConnect; // added for LITE
        
		/// <summary>
		/// Cleared by Dispose once the command has been notified; many getters treat a null command
		/// as no data or an invalid operation.
		/// </summary>
		internal DB2Command command;
        internal CommandBehavior commandBehavior;
		/// <summary>
		/// Built lazily by GetOrdinal and GetOrdinalNoThrow from the current column names.
		/// NextResult and Dispose reset it because the names change with each result set.
		/// </summary>
		FieldNameLookup _fieldNameLookup;
		/// <summary>
		/// True while a row is positioned. Every getter and setter checks it and throws
		/// DataReaderNoData when it is false.
		/// </summary>
		bool _isRead;
		/// <summary>
		/// True when the current result has columns. Read, HasRows and Fetch return false without
		/// fetching while it is false.
		/// </summary>
		internal bool _isRowReturningResult;
		/// <summary>
		/// Once set (on NO_DATA from NextResult, or by Dispose), Read, HasRows, NextResult and
		/// GetSchemaTable stop at once.
		/// </summary>
		bool _noMoreResults;
		/// <summary>
		/// Set at the start of Dispose(true). NextResult then stops raising statement errors while
		/// the remaining results are drained.
		/// </summary>
		bool _isDisposing;
		/// <summary>
		/// Native scratch buffer borrowed from the command wrapper. GetColAttributeStr and the
		/// key-info routines write native strings and their lengths into it at fixed offsets.
		/// </summary>
		CNativeBuffer _buffer;
        /// <summary>
        /// Checked by Dispose. When it is true, the remaining results are drained through
        /// NextResult before the statement is freed.
        /// </summary>
        private bool m_moreResults;
		/// <summary>
		/// Set when HasRows or FetchPage has already fetched the first row into the wrappers. The
		/// next Read hands that row out instead of fetching again.
		/// </summary>
		private bool m_bFirstRowRetrieved;

		IntPtr _stmt; // HSTMT to perform Read on
		IntPtr _keyinfostmt; //HSTMT to retrieve keyinfo.  Only valid for Read Command

		/// <summary>
		/// Fetches rows from the statement and copies them into m_dataWrappers. It is created per
		/// reader, reset for each result set and dropped by Dispose.
		/// </summary>
		internal DB2DataBuffer m_dataBuffer;
		private DB2DataWrapperCollection m_dataWrappers;
		/// <summary>
		/// Descriptors exactly as the native layer returned them; either may be null. The two
		/// "Pref" fields below stand in for each other when only one exists.
		/// </summary>
		private DB2DataDescriptor m_outputDD;
		private DB2DataDescriptor m_colInfoDD;
		/// <summary>
		/// Preferred output descriptor. FieldCount, the getters' range checks and GetSchemaTable
		/// read it.
		/// </summary>
		private DB2DataDescriptor m_sqlddPrefOutput;
		/// <summary>
		/// Preferred column-info descriptor. Names, updatability and metadata come from it.
		/// </summary>
		private DB2DataDescriptor m_sqlddPrefColInfo;
		/// <summary>
		/// Selects the forward-only or scrollable path in Read, HasRows and FetchPage. NextResult
		/// overwrites it with the cursor type the driver reports for the new result.
		/// </summary>
		private DB2CursorType m_cursorType;
		/// <summary>
		/// When true, Fetch keeps moving past rows that the buffer flags as deleted instead of
		/// returning them.
		/// </summary>
		private bool m_skipDeleted;
		/// <summary>
		/// Only changes which closed-reader exception DataReaderClosed builds.
		/// </summary>
		private bool m_isResultSet;

        /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Constructor/Overloaded[@name="ctor6"]/*'/>
		internal DB2DataReader (IntPtr stmt, IntPtr keyinfostmt, DB2Command command, CommandBehavior commandbehavior, CMDWrapper cmdWrapper, IntPtr pOutputDD, IntPtr pColInfoDD)
			:this(stmt, keyinfostmt, command, commandbehavior, cmdWrapper, DB2CursorType.ForwardOnly, false, false)
		{
			// The chained constructor has already run with a forward-only cursor, no deleted-row
			// skipping and data-reader error messages. This check creates a wrapper collection
			// only if none exists.
			if (m_dataWrappers == null)
				m_dataWrappers = new DB2DataWrapperCollection(command._connection);
		}
		
		/// <summary>
		/// -1 means no count has been reported yet. UpdateRecordsAffected replaces it on the first
		/// report and adds to it afterwards.
		/// </summary>
		private int m_iRecordsAffected = -1;//POCO
		/// <summary>
		/// Per-column metadata for the current result. BuildMetaDataInfo builds it on demand, and
		/// NextResult and Dispose clear it.
		/// </summary>
		private MetaData[] metadata;
		/// <summary>
		/// Cached result of GetSchemaTable for the current result set. NextResult and Dispose clear
		/// it.
		/// </summary>
		private DataTable schemaTable;
		/// <summary>
		/// Tri-state: -1 means not yet known, 0 means no rows, 1 means at least one row. NextResult
		/// resets it to -1.
		/// </summary>
		private int m_hasRows = -1;
		internal CMDWrapper _cmdWrapper = null;
		/// <summary>
		/// When cleared through QuerySchemaForKeyInfo, BuildMetaDataInfo skips the catalog key
		/// queries even under KeyInfo behavior.
		/// </summary>
		private bool m_bQrySchemaForKeyInfo = true;
		/// <summary>
		/// Cache for HasKeysForValuesConcurrency: -1 means not computed, 0 means no usable keys, 1
		/// means usable keys.
		/// </summary>
		private int m_hasKeysForValuesConcurrency = -1;
		/// <summary>
		/// -1 means no skipping. A positive value makes the next forward-only Read discard that
		/// many rows before returning one.
		/// </summary>
		internal int m_rowsToSkip = -1;
		/// <summary>
		/// -1 means unlimited. A positive value is decremented for each row returned, and Read
		/// stops returning rows when it reaches 0.
		/// </summary>
		internal int m_rowsToLimit = -1;

        /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Constructor/Overloaded[@name="ctor7"]/*'/>
        internal DB2DataReader(IntPtr stmt, IntPtr keyinfostmt, DB2Command command, CommandBehavior commandbehavior, CMDWrapper cmdWrapper, DB2CursorType cursorType, bool skipDeleted, bool isResultSet)
		{
			pdFncEntry1(251, PD_TYPE_PTR, 0, command);
			// The wrapper collection must exist before the Command setter below runs, because the
			// setter forwards the command to it.
			m_dataWrappers = new DB2DataWrapperCollection(command._connection);
			Command = command;
			// Per-column return type overrides are copied from the command when the reader is
			// created; later changes on the command are not seen through this field.
			m_overrideColumnReturnTypes = command.OverrideColumnReturnTypes;
			commandBehavior = commandbehavior;
			_stmt = stmt;
			_keyinfostmt = keyinfostmt;
			_cmdWrapper = cmdWrapper;
			// The reader uses the command wrapper's native buffer instead of allocating its own.
			_buffer = _cmdWrapper._dataReaderBuf;
			// Dispose waits on this mutex around CloseFromDataReader when the connection asks for
			// latching.
			_mutexDispose = new System.Threading.Mutex();

			m_cursorType = cursorType;
			m_skipDeleted = skipDeleted;
			m_isResultSet = isResultSet;

			DB2Connection conn = null;
            if (command == null)
            {
                ADP.TraceException(new Exception("Command null on DB2DataReader ctor"));
            }
            
            // The server type is decided once here and cached for GetDataTypeName and GetBoolean.
            _bIsIDSServerType = command._connection.ServerType.StartsWith("IDS");
            
            if (_cmdWrapper != null)
			{
				conn = _cmdWrapper._connection;
				if (conn != null)
				{
					CacheData = conn.CacheData;
				}
			}

			// The data buffer must exist before SetDataDescriptors runs, because that call stores
			// the output descriptor and the cursor name into it.
			m_dataBuffer = new DB2DataBuffer(command, command.Connection);
			m_dataBuffer.CursorType = m_cursorType;
			m_dataBuffer.UseCurrentInvariantCulture = UseCurrentInvariantCulture;
			// Reset takes whether the cursor is scrollable and whether deleted rows are skipped,
			// and skipping is passed only for keyset cursors. Example: a forward-only cursor gives
			// (false, false); a keyset cursor with skipDeleted gives (true, true).
			m_dataBuffer.Reset (((m_cursorType != DB2CursorType.ForwardOnly)? true:false), ((m_cursorType != DB2CursorType.Keyset)?false:m_skipDeleted));
			// Loads both output and column-info descriptors from the statement, so FieldCount and
			// the wrappers are ready before the first Read.
			SetDataDescriptors(CLI_SQLDD_KIND.OUTPUT|CLI_SQLDD_KIND.COLINFO);
			
			if (_cmdWrapper != null)
			{
				// Registers this reader with the connection. The returned flag decides whether
				// Close later calls DelRsRef.
				_bNullConnect = conn.AddRsRef(this);
				_bUseLatch = conn.UseLatch;
			}
			else 
			{
				_bNullConnect = false;
			}

			pdFncExit(251);
		}

        /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Constructor/Overloaded[@name="ctor3"]/*'/>
		internal DB2DataReader(DB2DataDescriptor outputDD, DB2DataDescriptor colInfoDD, MetaData[] inMetaData, DB2Connection conn)
		{
			// Builds a reader without a statement: descriptors and metadata are supplied
			// ready-made, and only the values already present in the wrappers can be read.
			pdFncEntry(733);
			m_dataWrappers = new DB2DataWrapperCollection(conn);
			Command = null; 
			_stmt = IntPtr.Zero;
			_keyinfostmt = IntPtr.Zero;
			_buffer = null;
			this.m_outputDD = outputDD;
			this.m_colInfoDD = colInfoDD;
			m_sqlddPrefOutput = m_outputDD;
			m_sqlddPrefColInfo = m_colInfoDD;

			// The metadata comes from the caller, so BuildMetaDataInfo is never needed for this
			// reader.
			metadata = inMetaData;

			/* Everything has been gathered: we are done; we should flag this stream as read so that
			 * data can be extracted right away */
			this._isRead = true;

            // Wrapper types come from the column-info descriptor when there is one, otherwise from
            // the output descriptor.
            if (m_sqlddPrefColInfo != null)
                m_dataWrappers.SetDataType(m_colInfoDD);
            else
                m_dataWrappers.SetDataType(m_outputDD);

            pdFncExit(251);
		}

		~DB2DataReader()
		{
			pdFncEntry(131);
			try
			{
				// Runs with disposing false, so only the native handles are released. The managed
				// cleanup and the command callbacks are skipped.
				Dispose (false);
			} //protect against dataset ObjectDisposedException
			catch (ObjectDisposedException){}
			pdFncExit(131);
		}

		internal DB2Connection Connection 
		{
			get 
			{
				// Reached through the command wrapper, so it becomes null once Dispose clears
				// _cmdWrapper.
				if (_cmdWrapper != null) 
				{
					return _cmdWrapper._connection;
				}
				return null;
			}
		}

		internal DB2Command Command 
		{
			get 
			{ 
				return command; 
			}

			set 
			{ 
				// Setting the command also retargets the wrapper collection, which keeps its own
				// reference to it.
				command = value;
				
				if (m_dataWrappers != null) 
				{
					m_dataWrappers.Command = value;
				}
			}
		}

		internal IntPtr Statement
		{
			get 
			{ 
				return _stmt; 
			}
		}

		internal DB2CursorType CursorType 
		{
			get { return m_cursorType; }
			set 
			{ 
				// Keeps the data buffer's cursor type in step. A Dynamic cursor also forces
				// deleted-row skipping, while other types leave the current skip setting as it is.
				m_cursorType = value; 
				m_dataBuffer.CursorType = value;
				if (m_cursorType == DB2CursorType.Dynamic) 
				{
					m_skipDeleted = true;
				} 
			}
		}
		
		internal string CursorName 
		{ 
			get 
			{ 
				return m_dataBuffer.CursorName; 
			} 
		}
	
		internal IntPtr CurrentRowHandle 
		{ 
			get 
			{ 
				return m_dataBuffer.CurrentRowHandle; 
			} 
		}
	
		private bool m_updatable = false;
		internal bool Updatable
		{
			get { return m_updatable; }
			set { m_updatable = value; }
		}

		//POCO
		internal bool IsColumnUpdatable(int iCol)
		{
			// A column is writable only when the result is updatable, the current row is not a
			// newly added row, and the metadata marks the column neither read-only nor generated.
			// metadata is indexed directly, so it must already be built.
			bool bUpdatable = false;
			if (m_updatable)
			{
				if (!IsAddedRow && !(metadata[iCol].isReadOnly) && !(metadata[iCol].isGenerated))
				{
					// Dynamic cursors also need usable key columns for every column. Other cursors
					// take the column-info descriptor's per-column flag.
					if (m_cursorType == DB2CursorType.Dynamic) 
					{
						bUpdatable = HasKeysForValuesConcurrency;
					} 
					else 
					{
						bUpdatable = m_sqlddPrefColInfo[iCol].Updatable;
					}
				}
			}
			return bUpdatable;
		} //POCO

		internal bool IsAddedRow
		{
			get
			{
				// False after Dispose has dropped the data buffer.
				return (m_dataBuffer != null && m_dataBuffer.IsAddedRow); 	
			}
		}
	
		internal bool SkipDeleted
		{ 
			get 
			{ 
				return m_skipDeleted; 
			} 
		}

		internal DB2DataWrapperCollection DataWrappers
		{
			get 
			{ 
				return m_dataWrappers; 
			}
		}

        /// <summary>
        /// Maps a column ordinal to the type code that the getters return instead of the native
        /// type. Only Boolean, String and Byte are handled; any other code makes the getters throw.
        /// </summary>
        private Dictionary<int, TypeCode> m_overrideColumnReturnTypes = null;
        internal Dictionary<int, TypeCode> OverrideColumnReturnTypes
        {
            get
            {
                return m_overrideColumnReturnTypes;
            }

            set
            {
                m_overrideColumnReturnTypes = value;
            }
        }

        
		#region Data Descriptors
		// Get the dataDescriptors from the given statement
		[System.Security.SecuritySafeCritical]  // auto-generated
		internal void SetDataDescriptors (CLI_SQLDD_KIND flags)
		{
            // A PARAMINFO request is not expected here. The call still goes ahead and only a trace
            // entry is written.
            if ((flags & CLI_SQLDD_KIND.PARAMINFO) != 0)
            {
                ADP.TraceException(new Exception("CLI_SQLDD_KIND.PARAMINFO is on"));
            }
			// Receives a latch token from the native call. It must reach SQLUnlatchStmtADONET even
			// when a later step throws, hence the finally block.
			IntPtr coreTracingIn = IntPtr.Zero;
			try
			{
				IntPtr pOutputDD = IntPtr.Zero;
				IntPtr pColInfoDD = IntPtr.Zero;
				IntPtr pParamDD = IntPtr.Zero;
				IntPtr pCursorName = IntPtr.Zero;
                // A single native call latches the statement and returns pointers to the requested
                // descriptors and the cursor name.
                UnsafeNativeMethods.DB232.SQLLatchStmtAndGetDDsADONET(_stmt, (int)flags, out coreTracingIn, out pOutputDD, out pColInfoDD, out pParamDD, out pCursorName); 

				// Wraps the raw pointers and reshapes the wrappers from them.
				SetDataDescriptors(pOutputDD, pColInfoDD);

				// The cursor name is read as an ANSI string and kept on the data buffer, where
				// CursorName reads it.
				m_dataBuffer.CursorName = Marshal.PtrToStringAnsi(pCursorName);
			}
			finally
			{
				if (coreTracingIn != IntPtr.Zero) 
				{
					UnsafeNativeMethods.DB232.SQLUnlatchStmtADONET(coreTracingIn);
				}
			}
		}

		private void SetDataDescriptors(IntPtr pOutputDD, IntPtr pColInfoDD)
		{
			// Both pointers zero releases every descriptor. NextResult and Dispose pass zeros
			// before the statement moves on.
			if ((pOutputDD == System.IntPtr.Zero) && (pColInfoDD == System.IntPtr.Zero)) 
			{
                m_outputDD = null;
				m_colInfoDD = null;
				m_sqlddPrefOutput = null;
				m_sqlddPrefColInfo = null;
			}
			else if ((pOutputDD != System.IntPtr.Zero) && (pColInfoDD != System.IntPtr.Zero))
			{
				// With both descriptors present, each preferred field points at its own
				// descriptor.
				m_outputDD = new DB2DataDescriptor(pOutputDD, Connection);
				m_colInfoDD = new DB2DataDescriptor(pColInfoDD, Connection);

				m_sqlddPrefOutput = m_outputDD;
				m_sqlddPrefColInfo = m_colInfoDD;
			}
			else if (pOutputDD != System.IntPtr.Zero)				
			{
				// Only an output descriptor exists, so it also serves as the column info.
				m_outputDD = new DB2DataDescriptor(pOutputDD, Connection);
				m_colInfoDD = null;

				m_sqlddPrefOutput = m_outputDD;
				m_sqlddPrefColInfo = m_outputDD;
			}
			else if (pColInfoDD != System.IntPtr.Zero)				
			{
				// Only column info exists, so it also serves as output and FieldCount still works.
				m_outputDD = null;
				m_colInfoDD = new DB2DataDescriptor(pColInfoDD, Connection);

				m_sqlddPrefOutput = m_colInfoDD;
				m_sqlddPrefColInfo = m_colInfoDD;
			}

			// The wrappers are shaped from the column-info descriptor when there is one. A dynamic
			// cursor puts the wrappers into their dynamic mode.
			if (m_sqlddPrefColInfo != null)
				m_dataWrappers.Initialize(m_sqlddPrefColInfo, ((m_cursorType == DB2CursorType.Dynamic)?true:false));
			else if (m_sqlddPrefOutput != null)
				m_dataWrappers.Initialize(m_sqlddPrefOutput, ((m_cursorType == DB2CursorType.Dynamic)?true:false));
			// Passes the raw output descriptor, which may be null, to the buffer. Read, HasRows
			// and FetchPage hand it to GetRowData.
			m_dataBuffer.m_outputDD = m_outputDD;
		}

		internal DB2DataDescriptor sqlddDefOutput
		{ 
			get 
			{ 
				// Throws DataReaderNoData when no descriptor exists, while sqlddDefOutputNoThrow
				// returns null in that case.
				if (m_sqlddPrefOutput == null)
				{
					throw ADP.DataReaderNoData();
				}
				return m_sqlddPrefOutput; 
			} 
		}
		internal DB2DataDescriptor sqlddDefOutputNoThrow()
		{ 
			return m_sqlddPrefOutput; 
		}

		internal DB2DataDescriptor sqlddDefColInfo
		{ 
			get 
			{ 
				if (m_sqlddPrefColInfo == null)
				{
					throw ADP.DataReaderNoData();
				}
				return m_sqlddPrefColInfo; 
			} 
		}
		#endregion

        /// <summary>
        /// Holds one weak reference per column to the last LOB or XML object handed out for it. The
        /// reference is weak so the reader does not keep the caller's object alive.
        /// </summary>
        private WeakReference[] m_db2LobObjects = null;
		internal void AddDb2LobObjectToList(int i, Object db2LobObject)
		{
			// Created lazily with FieldCount slots. NextResult frees it through
			// FreeLobObjectsList, so the next result gets an array sized to its own column count.
			if (m_db2LobObjects == null) 
			{
				m_db2LobObjects = new WeakReference[this.FieldCount];
				for (int j = 0; j < m_db2LobObjects.Length; j++)
				{
					m_db2LobObjects[j] = null;
				}
			}
			// An existing slot is only retargeted. The object previously tracked for this column
			// is then no longer marked out of scope by this reader.
			if (m_db2LobObjects[i] != null) 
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
			// Runs at the start of every Read, so LOB and XML objects obtained for the previous
			// row are flagged once the cursor has moved.
			if (m_db2LobObjects != null) 
			{
				for (int j = 0; j < m_db2LobObjects.Length; j++)
				{
					if(m_db2LobObjects[j] != null)
					{
						Object db2LobObject = m_db2LobObjects[j].Target;
						// Only objects that are still alive are flagged. Each is flagged once,
						// because its target is cleared afterwards.
						if (m_db2LobObjects[j].IsAlive && (db2LobObject != null))
						{
							bool bMarked = false;
							if (db2LobObject is DB2Xml)
							{
								((DB2Xml)db2LobObject).OutOfScope = true;
								bMarked = true;
							}
							else
								if (db2LobObject is DB2Clob)
							{
								((DB2Clob)db2LobObject).OutOfScope = true;
								bMarked = true;
							}
							else
								if (db2LobObject is DB2Blob)
							{
								((DB2Blob)db2LobObject).OutOfScope = true;
								bMarked = true;
							}
							// A tracked object that is none of the three LOB types is only traced.
							if (!bMarked) 
							{
								ADP.TraceException(new Exception("Unexpected object in list"));
							}
							m_db2LobObjects[j].Target = null;
						}
					}
				}
			}
		}

		internal void FreeLobObjectsList()
		{
			// Marks the objects first, then drops the array so the next AddDb2LobObjectToList
			// sizes it for the new column count.
			if (m_db2LobObjects != null) 
			{
				MarkLobObjectsOutOfScope();

				m_db2LobObjects = null;
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/Depth/*'/>
		public override int Depth 
		{
			get 
			{
				pdApiEntry(1692);
				// An open reader always reports 0; a closed one throws first.
				if (IsClosed)
				{
					throw DataReaderClosed("Depth");
				}

				// Not yet supported, defaulted to 0
				pdApiExit(1692);

				return 0;
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/FieldCount/*'/>
		public override int FieldCount 
		{
			get 
			{
				pdApiEntry(1693);
				if (IsClosed)
				{
					throw DataReaderClosed("FieldCount");
				}
				
				// Counts the columns of the preferred output descriptor. The result is 0 when
				// there is none, for example after the descriptors were released or for a
				// statement without a result set.
				int iResult = (m_sqlddPrefOutput != null) ? m_sqlddPrefOutput.numVals : 0;
			
				// Task 23363 trace
				pdApiExit1(1693, 0, PD_TYPE_SINT, 0, iResult);
				
				return iResult;	
      		}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/Keyword/*'/>
		public override bool HasRows 
		{
			get 
			{
				pdApiEntry(1473);
				bool startTimerCalled = false;
				if (IsClosed)
				{
					throw DataReaderClosed("HasRows");
				}
				
				// The first call decides the answer and caches it. Later calls return the cached
				// value until NextResult resets it.
				if (m_hasRows == -1)
				{
					// In these cases false is returned without caching anything, so a later call
					// checks again.
					if ((command != null && command.Canceling) || _noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) || !_isRowReturningResult)
					{
						return false;
					}

					try
					{
						// The monitoring timer is started only if the command has not started it
						// already. Monitoring failures are traced and never stop the fetch.
						if (command != null && !command.cscIsStartTimerCalled && _cmdWrapper != null && _cmdWrapper.cscStmt != null)//Monitoring
						{
							_cmdWrapper.cscStmt.StartTimer(false);
							startTimerCalled = true;
						}
					}
					catch(Exception e) //Monitoring
					{
						pdApiData1(1473, 21, PD_TYPE_STRING, 0, "Monitoring exception");
						ADP.TraceException(e);
					} // End of monitoring code
					if (m_cursorType == DB2CursorType.ForwardOnly) 
					{
						// A forward-only cursor cannot go back, so the first row stays in the
						// wrappers and m_bFirstRowRetrieved makes the next Read return it.
						if (m_dataBuffer.Fetch()) 
						{
							m_bFirstRowRetrieved = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
						}
						m_hasRows = (m_bFirstRowRetrieved) ? 1 : 0;
					} 
					else 
					{
						bool isDeleted;
						// A scrollable cursor probes the first row and then steps back before it,
						// so Read still starts at the first row. _isRead ends up holding the
						// result of the backward fetch.
						_isRead = this.Fetch(FetchDirection.First, 0, out isDeleted);
						m_hasRows = (_isRead)?1:0;					
						_isRead = this.Fetch(FetchDirection.Previous, 0, out isDeleted);
					}
				}

				try
				{
					// The timer is stopped only if this call started it, and the cached row flag
					// is reported with it.
					if (command != null && command.cscIsStartTimerCalled && startTimerCalled && _cmdWrapper != null && _cmdWrapper.cscStmt != null)//Monitoring
					{
						_cmdWrapper.cscStmt.EndTimer(false, m_hasRows);
					}
				}
				catch(Exception e) //Monitoring
				{
					pdApiData1(1473, 51, PD_TYPE_STRING, 0, "Monitoring exception");
					ADP.TraceException(e);					
				} // End of monitoring code

				pdApiExit1(1473, 0, PD_TYPE_BOOL, 0, (m_hasRows>0));
				return (m_hasRows > 0);
			}
		}

		internal bool IsBehavior(CommandBehavior behavior) 
		{
			// True only when every flag in behavior is set. Example: with KeyInfo|CloseConnection,
			// IsBehavior(KeyInfo) is true and IsBehavior(KeyInfo|SingleRow) is false.
			return behavior == (this.commandBehavior & behavior);
		}
	
		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/IsClosed/*'/>
		public override bool IsClosed 
		{
			get 
			{
				// Task 23363 trace
				pdApiEntry(1694);
				
				// A reader materialized by MaterializeDataAndClose keeps reporting itself as open,
				// so its cached values stay readable after the statement is freed.
				bool result = this._isClosed && !m_bIsDb2Record; //POCO
				
				// Task 23363 trace
				pdApiExit1(1694, 0, PD_TYPE_BOOL, 0, result);
				
				return result;				
			}
		}

		internal Exception DataReaderClosed(string method)
		{
			// Result-set readers report a closed cursor; all other readers report a closed data
			// reader.
			if (!m_isResultSet)
				return ADP.DataReaderClosed(method);
			else
				return ADP.CursorClosed (method);
		}	
	
		internal void UpdateRecordsAffected(int iRecordsAffected)
		{
			// A negative count is only traced, not rejected. Example: starting from -1, reports of
			// 3 and then 2 give 3 and then 5.
			if(iRecordsAffected < 0)
			{
				ADP.TraceException(new Exception("iRecordsAffected < 0"));
			}
			if (m_iRecordsAffected == -1)
			{
				m_iRecordsAffected = iRecordsAffected;
			}
			else
			{
				m_iRecordsAffected += iRecordsAffected;
			}
		}
		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/RecordsAffected/*'/>
		public override int RecordsAffected 
		{
			get 
			{
				pdApiEntry(221);
				pdApiExit1(221,0, PD_TYPE_SINT, 0, m_iRecordsAffected);
				// Stays -1 until NextResult or the command reports a count through
				// UpdateRecordsAffected.
				return m_iRecordsAffected;				
			}
		}

        internal bool MoreResults
        {
            get { return m_moreResults; }
            set { m_moreResults = value; }
        }

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/this[int]/*'/>
		public override object this [int i] 
		{ 
			get 
			{ 
				pdApiEntry1(1695, PD_TYPE_SINT, 0, i);
				
				// Goes through GetValue, so the same row, range and override rules apply.
				Object valResult = GetValue (i); 
				
				pdApiExit(1695);
				
				return valResult;
			} 
	    }

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/this[string]/*'/>
		public override object this [string value]
		{
			get 
			{
				// Task 23363 trace
				pdApiEntry1(1696, PD_TYPE_STRING, 0, value);
				
				// The name is resolved through GetOrdinal first, so an unknown name fails before
				// any value is read.
				Object valResult = GetValue(GetOrdinal(value));
				
				// Task 23363 trace
				pdApiExit(1696);
				
				return valResult;			
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Property/CacheData/*'/>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool CacheData
		{
			get 
			{
				// Task 23363 trace
				pdApiEntry(1697);
				
				// Task 23363 trace
				pdApiExit1(1697, 0, PD_TYPE_BOOL, 0, m_bCacheData);
				
				return m_bCacheData;
			}

			set 
			{
				// Task 23363 trace
				pdApiEntry1(1698, PD_TYPE_BOOL, 0, value);
				
				// Forwards the setting to the wrappers, which hold the per-column values.
				m_bCacheData = value;
				m_dataWrappers.CacheData = value;

				// Task 23363 trace
				pdApiExit(1698);
			}
		}
		
		internal bool m_bCacheData = false;

		/// <summary>
		/// When true, GetValue and GetString turn an InvalidOperationException whose message starts
		/// with the no-more-data text into a null result.
		/// </summary>
		private bool m_bCacheDataExceptionAsNull = false;
		internal bool CacheDataExceptionAsNull
		{
			get 
			{
				// Task 23363 trace
				pdApiEntry(1812);
				
				// Task 23363 trace
				pdApiExit1(1812, 0, PD_TYPE_BOOL, 0, m_bCacheDataExceptionAsNull);
				
				return m_bCacheDataExceptionAsNull;
			}
			
			set 
			{
				// Task 23363 trace
				pdApiEntry1(1813, PD_TYPE_BOOL, 0, value);
				m_bCacheDataExceptionAsNull = value;
				
				// Task 23363 trace
				pdApiExit(1813);
			}
		}

		/// <summary>
		/// Set by MaterializeDataAndClose. While it is true, IsClosed reports false even after
		/// _isClosed is set.
		/// </summary>
		private bool m_bIsDb2Record = false; //POCO
		/// <summary>
		/// Passed to the native more-results call in NextResult. 0 is the initial value.
		/// </summary>
		private int m_iMaxRows = 0;			//POCO

		internal int MaxRows {
			get{return m_iMaxRows;}
			set{m_iMaxRows = value;}
		}

		/// <summary>
		/// Mirrors _isRead: true only while a row is positioned.
		/// </summary>
		internal bool IsValidRow {get{return _isRead;}}

		private string _RootTagStart = null;
		private string _RootTagEnd = null;
		internal string RootTagStart
		{
			get 
			{
				pdFncEntry(404);
				
				pdFncExit(404);
				
				return _RootTagStart;
			}

			set 
			{
				pdFncEntry1(405, PD_TYPE_STRING, 0, value);
				// Stores the value wrapped as an opening tag. Example: "row" becomes "<row>".
				_RootTagStart = "<" + value + ">";
				pdFncExit(405);
			}
		}

		internal string RootTagEnd
		{
			get 
			{
				pdFncEntry(406);
				
				pdFncExit(406);
				
				return _RootTagEnd;
			}

			set 
			{
				pdFncEntry(407);
				// Stores the value wrapped as a closing tag. Example: "row" becomes "</row>".
				if (_RootTagEnd != value) 
				{
					pdFncData1(407, 10, PD_TYPE_STRING, 0, value);
					_RootTagEnd = "</" + value + ">";
				}
				pdFncExit(407);
			}
		}

		/// <summary>
		/// Created in the statement-based constructor. Dispose closes it and sets it to null.
		/// </summary>
		internal System.Threading.Mutex _mutexDispose;
		/// <summary>
		/// Copied from the connection. When true, Read, GetValue, GetString, GetBytes and GetChars
		/// take the connection latch, and Dispose uses the mutex.
		/// </summary>
		internal bool _bUseLatch = false;

		private bool m_bUseCurrentInvariantCulture = false;
		/**
		 * This property has to be set before the Read is called on DataReader and
		 * is meant only for internal use by DB2DataAdapter
		 */
		internal bool UseCurrentInvariantCulture
		{
			get 
			{
				return m_bUseCurrentInvariantCulture;
			}

			set 
			{
				// The buffer may not exist yet, or may already be gone after Dispose, hence the
				// null check. The constructor copies the field into each new buffer.
				m_bUseCurrentInvariantCulture = value;
				if (m_dataBuffer != null) 
				{
					m_dataBuffer.UseCurrentInvariantCulture = value;
				}
			}
		}

		internal bool IsBOF() 
		{
			return m_dataBuffer.IsBOF();
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/CloseSP/*'/>
		internal void CloseSP() 
		{
			// Added because the _cmdWrapper.DismissStatement(_bNullConnect);
			// called by the base class Close is effectively destroying the statement in cache for STP scenario

			pdFncEntry(259);
			// Clearing the flag before Close makes Close skip DelRsRef on the connection.
			_bNullConnect = false;
			// To release the connection reference in the connection class and no marking of the statement as deactivated
			this.Close();
			pdFncExit(259);
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/Close/*'/>
		public override void Close() 
		{
			pdApiEntry(132);
			// Unregisters from the connection only when the constructor's registration reported
			// that it was needed.
			if (_bNullConnect && _cmdWrapper != null) 
				_cmdWrapper._connection.DelRsRef(this);	// added for LITE

			//Monitoring - Begin
			try
			{
				// Monitoring failures are traced and do not prevent the close.
				if (_cmdWrapper != null && _cmdWrapper.cscStmt != null) 
				{
					_cmdWrapper.cscStmt.EndTimer(true);
				}
			}
			catch(Exception e) 
			{
				pdApiData1(132, 51, PD_TYPE_STRING, 0, "Monitoring exception");
				ADP.TraceException(e);
			}
			//Monitoring - End

			this.Dispose(true);
			// Set after Dispose as well, so the reader counts as closed even when Dispose handled
			// an error internally.
			this._isClosed = true;
			pdApiExit(132);
		}

		private bool m_bDisposeCommand = false; 
		internal void OnTermDisposeCommand()
		{
			// Asks Dispose to dispose the command after CloseFromDataReader and then drop the
			// reference to it.
			m_bDisposeCommand = true;
		}

		void IDisposable.Dispose() 
		{
			pdApiEntry(100);
			// Explicit interface disposal follows the Close path, including unregistering from the
			// connection.
			this.Close();
			pdApiExit(100);
		}

		[SecuritySafeCritical]  // auto-generated
		protected override void Dispose(bool disposing) 
		{
			pdFncEntry(100);
			// Set when a native free call itself throws. The outer catch then rethrows instead of
			// sending the exception to HandleUnknownErrors.
			bool throwException = false;
			DB232.RETCODE rc1 = 0;

			if (disposing) 
			{
				// _isDisposing also stops NextResult from raising statement errors while the
				// remaining results are drained below.
				_isDisposing = true;
			}

			try {
				// Keeps the first error from the key-info cleanup, so the later cleanup steps
				// still run.
				Exception	firstException = null;
				// CommandBehaviour.KeyInfo -> _keyinfostmt !=IntPtr.Zero
				// CommandBehaviour.SchemaOnly -> metadata != null

				if (IntPtr.Zero != _stmt) 
				{
					//Monitor - Begin
					try
					{
						if (_cmdWrapper != null && _cmdWrapper.cscStmt != null) 
						{
							_cmdWrapper.cscStmt.EndTimer(true);
						}
					}
					catch(Exception e) 
					{
						pdFncData1(100, 51, PD_TYPE_STRING, 0, "Monitoring exception");
						ADP.TraceException(e);					
					}
					//Monitor - End 

					if (disposing && command != null)
					{
						// The statement-level cleanup below runs only for explicit disposal with a
						// live command. The handle field is cleared in every case.
						pdFncData1(100, 15, PD_TYPE_STRING, 0, command._cmdText);

						// need to process the remaining DB2ResultSet s, if any
						if (MoreResults) 
						{
							// Every remaining result is processed, and the final NextResult leaves
							// the descriptors released.
							while(NextResult()) {}
						} 
						else 
						{
							// Without pending results the descriptors are released directly.
							SetDataDescriptors(IntPtr.Zero, IntPtr.Zero);
						}

						if (command != null)
						{
							try 
							{
								DB232.RETCODE rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLFreeStmt(_stmt, 0);	// DB232.FREESTMT_SQL_CLOSE);
								pdFncData1(100, 30, PD_TYPE_STRING, 0, "SQLFreeStmt came back");
							}
							catch (Exception e) 
							{
								throwException = true;
								DB2ConnPool.HandleUnknownErrors("DB2DataReader.Dispose("+disposing+")  SQLFreeStmt trapped. _stmt="+((IntPtr)_stmt).ToInt32(), e, true);
							}

							pdFncData1(100, 33, PD_TYPE_STRING, 0, "About to call command.CloseFromDataReader");
							if (_bUseLatch) {
								// With latching on, the mutex serializes this CloseFromDataReader
								// call with any other holder of the same mutex.
								_mutexDispose.WaitOne();
							}
							try  {
								if (command != null) 
								{
									command.CloseFromDataReader();
									// The command is checked right after the call to CloseFromDataReader 
									// because DB2Command can dispose itself in parallel context by 
									// the code in DB2Command.CloseFromDataReader. 
									if (m_bDisposeCommand) 
									{
										// Runs only when OnTermDisposeCommand was called. The flag
										// is cleared and the reference dropped, so the command is
										// not disposed twice.
										command.Dispose();
										m_bDisposeCommand = false;
										this.Command = null;
									}
								}
							} finally {
								if (_bUseLatch) {
									_mutexDispose.ReleaseMutex();
								}
							}
							pdFncData1(100, 34, PD_TYPE_STRING, 0, "called command.CloseFromDataReader");
						}
					}

					// Cleared whether or not disposing, so a second Dispose does not free the
					// handle again.
					_stmt = IntPtr.Zero;
				}

				if (IntPtr.Zero != _keyinfostmt) 
				{
					pdFncData1(100, 55, PD_TYPE_SINT, 0, ((IntPtr)_keyinfostmt).ToInt32());
					try
					{
						// The commit runs only outside an open transaction, so an application
						// transaction is never committed here.
						if (!Connection._dbcWrapper._isInTransaction) 
						{
							rc1 = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLEndTran((short)DB232.SQL_HANDLE.DBC, Connection._dbcWrapper._dbc, 0);	// commit
							// Failures become exceptions without being thrown, and only the first
							// one is kept.
							if (disposing && (rc1 != DB232.RETCODE.SUCCESS)) 
							{
								Exception exceptionToThrow = Connection.HandleErrorNoThrow(Connection._dbcWrapper._dbc, DB232.SQL_HANDLE.DBC, rc1);
								ADP.TraceException (exceptionToThrow);

								if (firstException == null) 
								{
									firstException = exceptionToThrow;
								}
							}
						}
					
						// The key-info statement is closed after the commit, and its own failure
						// is recorded the same way.
						rc1 = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 0);	//DB232.FREESTMT_SQL_CLOSE);
						pdFncData1(100, 55, PD_TYPE_SINT, 0, rc1);

						if (disposing && (rc1 != DB232.RETCODE.SUCCESS)) 
						{
							Exception exceptionToThrow = Connection.HandleErrorNoThrow(_keyinfostmt, DB232.SQL_HANDLE.STMT, rc1);
							ADP.TraceException (exceptionToThrow);

							if (firstException == null) 
							{
								firstException = exceptionToThrow;
							}
						}
					}
					catch (Exception e) 
					{
						throwException = true;
						DB2ConnPool.HandleUnknownErrors("DB2DataReader.Dispose(" + disposing + ")  SQLFreeStmt trapped for _keyinfostmt=" + ((IntPtr)_keyinfostmt).ToInt32(), e, true);
					} 
					finally 
					{
						// Cleared in finally, so a failed free is not retried by a later Dispose.
						_keyinfostmt = IntPtr.Zero;
					}
				}           

				if (disposing) 
				{
					pdFncData1(100, 81, PD_TYPE_STRING, 0, "Closed both stmt and keyinfostmt");

					if (command != null)
					{
						if (_bUseLatch) {
							_mutexDispose.WaitOne();
						}
						try {
							if (command != null) 
							{
								command.CloseFromDataReader();
								// The command is checked right after the call to CloseFromDataReader 
								// because DB2Command can dispose itself in parallel context by 
								// the code in DB2Command.CloseFromDataReader. 
								if (m_bDisposeCommand) 
								{
									command.Dispose();
									m_bDisposeCommand = false;
									this.Command = null;
								}
							}
						} finally {
							if (_bUseLatch) {
								_mutexDispose.ReleaseMutex();
							}
						}
 
						// With CloseConnection behavior, the command's parameter bindings are
						// marked invalid and then the connection is closed.
						if (IsBehavior(CommandBehavior.CloseConnection)) 
						{
							pdFncData1(100, 91, PD_TYPE_BOOL, 0, (Connection != null));
							// When a DataReader is closed and we were executed with 
							// CommandBehavior.CloseConnection, the connection is closed as well.
							if (command != null) command.Parameters.BindingIsValid = false;
							if (Connection != null) 
							{
								Connection.Close();
							}
							else 
                            {
								ADP.TraceException(new Exception ("null cmd connection"));
							}
						}
					} else if (_cmdWrapper != null) {
						pdFncData1(100, 92, PD_TYPE_STRING, 0, "Closed both stmt and keyinfostmt");
						// Without a command, the statement is handed back through the command
						// wrapper instead.
						_cmdWrapper.DismissStatement(disposing); 
					}

                    // Drops every per-result reference so a disposed reader cannot serve stale
                    // rows. Setting _noMoreResults makes later NextResult calls return false at
                    // once.
                    Command = null;
                    _isClosed = true;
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
                    if (_mutexDispose != null) 
                    {
						_mutexDispose.Close();
						_mutexDispose = null;                        
					}
                    // LOB objects handed out earlier are flagged out of scope before the list is
                    // dropped.
                    FreeLobObjectsList();
					if ((firstException != null) && !(this._isDisposing)) 
					{
						throw firstException;
					}
				}

				// We have to set the _cmdWrapper to null, because the DataReader 
				// maintains a reference to the Command that created it.  The 
				// Command can be disposed and then return to the pool.
				_cmdWrapper = null;
                // Keeps the object reachable until this point, so the finalizer cannot run while
                // the native handles are still in use.
                GC.KeepAlive(this);
            }
			catch(Exception e)
			{
				// Only failures of the native free calls are rethrown. Anything else goes to
				// HandleUnknownErrors with the disposing flag in the message.
				if (throwException) 
				{
					pdFncData1(100, 201, PD_TYPE_STRING, 0, "Closed both stmt and keyinfostmt");
					throw e;
				}
				else 
					DB2ConnPool.HandleUnknownErrors("DB2DataReader.Dispose("+disposing+")", e, true);
			}
			finally
			{
				// Any Dispose call, even one that failed, suppresses the finalizer.
				System.GC.SuppressFinalize(this);
			}
			pdFncExit(100);
		}

		// This method completely materializes the data represented by this data reader.
		[SecuritySafeCritical]
		internal void MaterializeDataAndClose()
		{			
			pdFncEntry(738);
			Exception firstException = null;

            // Moves to the next row and, if the result has rows, makes every wrapper pull its
            // stream content into memory so the values outlive the statement.
            this.Read();
            if(this.HasRows)
            {
                for(int i = 0; i < this.m_dataWrappers.Length; i ++)
                {
                    this.m_dataWrappers[i].MaterializeStream();
                }
            }
            // From here on IsClosed stays false, although _isClosed is set below.
            m_bIsDb2Record = true;
			if (IntPtr.Zero != _stmt) 
			{
				if (command != null)
				{
					UnsafeNativeMethods.DB232.SQLFreeStmt(_stmt, 0);	// DB232.FREESTMT_SQL_CLOSE);
					command.CloseFromDataReader();
				}
				_stmt = IntPtr.Zero;
			}

			// The command is notified here. Without a command, the statement goes back through the
			// command wrapper.
			if (command != null) 
			{
				command.CloseFromDataReader();
			}
			else if (_cmdWrapper != null) 
			{
				_cmdWrapper.DismissStatement(true); 
			}

            // Unlike Dispose, this keeps the wrappers and the data buffer, because they hold the
            // materialized row.
            this._isClosed = true;
			metadata = null;
			schemaTable = null;
			m_hasRows = -1;
			_isRowReturningResult = false;				
			_noMoreResults = true;
          
            if (firstException != null) 
            {
                throw firstException;
            }

            GC.KeepAlive(this);
			pdFncExit(738);
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetData/*'/>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public new System.Data.Common.DbDataReader GetData(int i)
		{
			// Nested readers are not supported, so this always throws.
			throw ADP.NotSupported();
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDataTypeName/*'/>
		public override string GetDataTypeName(int i) 
		{			
			pdApiEntry1(1699, PD_TYPE_SINT, 0, (int) i);
			string sTypeName;
			// A command and descriptors are both required. A reader built from descriptors alone
			// throws InvalidOperation here.
			if (command == null ) 
			{ 
				throw ADP.InvalidOperation(); 
			}
			if (m_sqlddPrefOutput == null)
			{
				throw ADP.InvalidOperation();
			}
			if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
			{
				throw new IndexOutOfRangeException();
			}
			// The base name comes from the type table entry for the column's descriptor type.
			sTypeName = DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).TypeName;
         
			// Example: an INTEGER identity column reports SERIAL. A BIGINT identity column reports
			// BIGSERIAL when the server supports that feature and SERIAL8 otherwise; a BIGINT that
			// is not an identity column reports BIGINT or INT8.
			if (_bIsIDSServerType && sTypeName != null)         
			{ // Modify the best matched typename to IDS specific types if applicable
				switch (sTypeName)
				{
					case "INTEGER":
						sTypeName = (sqlddDefOutput[i].IsIdentityColumn) ? "SERIAL" : "INTEGER";
						break;
					case "BIGINT":
						if (_cmdWrapper._connection.ServerSupports(DB2ServerFeatures.BIGSERIAL_AND_BIGINT))
						{
							sTypeName = (sqlddDefColInfo[i].IsIdentityColumn) ? "BIGSERIAL" : "BIGINT";
						}
						else
						{
							sTypeName = (sqlddDefColInfo[i].IsIdentityColumn) ? "SERIAL8" : "INT8";
						}
						break;
					case "DOUBLE PRECISION":
						sTypeName = "DOUBLE";
						break;
					case "TIMESTAMP":
						sTypeName = "DATETIME YEAR TO FRACTION(5)";
						break;
					case "LONG VARCHAR":
						sTypeName = "LVARCHAR";
						break;
				}
			}
			
			// Task 23363 trace
			pdApiExit1(1699, 0, PD_TYPE_STRING, 0, sTypeName);
			return sTypeName;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetEnumerator/*'/>
		public override System.Collections.IEnumerator GetEnumerator() 
		{
			// Task 23363 trace
			pdApiEntry(1700);
			
			System.Collections.IEnumerator result = GetEnumeratorInternal();
			
			// Task 23363 trace
			pdApiExit1(1700, 0, PD_TYPE_STRING, 0, result);
			
			return result;
		}

		IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return GetEnumeratorInternal();
		}

		private IEnumerator GetEnumeratorInternal()
		{
			// The second DbEnumerator argument is true only when the reader's behavior includes
			// SequentialAccess.
			return new DbEnumerator ((IDataReader)this, ((this.commandBehavior & CommandBehavior.SequentialAccess)!=0)); 
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetFieldType/*'/>
		public override System.Type GetFieldType(int i) 
		{
			pdApiEntry1(1701, PD_TYPE_SINT, 0, (int) i);
			if (command == null) 
			{ 
				throw ADP.InvalidOperation(); 
			}
			if (m_sqlddPrefOutput == null)
			{
				throw ADP.InvalidOperation();
			}
			if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
			{
				throw new IndexOutOfRangeException();
			}
            Type resultFieldType;
            // An override replaces the native type. Only Boolean, String and Byte are accepted,
            // and any other code throws InvalidOperation.
            if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
            {
                switch (OverrideColumnReturnTypes[i])
                {
                    case TypeCode.Boolean:
                        resultFieldType = typeof(bool);
                        break;
                    case TypeCode.String:
                        resultFieldType = typeof(string);
                        break;
                    case TypeCode.Byte:
                        resultFieldType = typeof(byte);
                        break;
                    default:
                        throw ADP.InvalidOperation();
                }
            }
            else
            {
                // Without an override, the .NET type comes from the type table for the output
                // descriptor's type.
                resultFieldType = DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DataType;
            }

			// Task 23363 trace
			pdApiExit1(1701, 0, PD_TYPE_STRING, 0, resultFieldType);
			
            return resultFieldType;
		}

		internal DB2Type GetDB2Type(int i) 
		{
			// Unlike GetFieldType, this ignores overrides and does not require a command.
			if (m_sqlddPrefOutput == null)
			{
				throw ADP.InvalidOperation();
			}
			if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
			{
				throw new IndexOutOfRangeException();
			}

			return DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DB2Type;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetName/*'/>
		public override string GetName(int i) 
		{
			// Task 23363 trace
			pdApiEntry1(1702, PD_TYPE_SINT, 0, i);

			string returnName = null;
			
			if (command == null ) 
			{ 
				throw ADP.InvalidOperation(); 
			}

			if (m_sqlddPrefOutput == null)
			{
				throw ADP.InvalidOperation();
			}

			if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
			{
				throw new IndexOutOfRangeException();
			}

			// When the connection asks for it, expression columns report an empty name. All other
			// names come from the column-info descriptor.
			if((command._connection._bExprNameAsEmptyStr) && (sqlddDefColInfo[i].IsExpressionColumn))
			{
				returnName = "";
			}
			else
			{
				returnName = sqlddDefColInfo[i].Name;
			}

			// Task 23363 trace
			pdApiExit1(1702, 0, PD_TYPE_STRING, 0, returnName);

			return returnName;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetOrdinal/*'/>
		public override int GetOrdinal(string value) 
		{
			// Task 23363 trace
			pdApiEntry1(1703, PD_TYPE_STRING, 0, value);
			
			if (command == null) 
			{ 
				throw ADP.DataReaderNoData(); 
			}
			// The lookup is built on first use and kept until NextResult or Dispose clears it.
			if (_fieldNameLookup == null) 
			{
				if (m_sqlddPrefOutput == null)
				{
					throw ADP.DataReaderNoData();
				}
				_fieldNameLookup = new FieldNameLookup((IDataReader)this, -1);
			}
			int iResult = _fieldNameLookup.GetOrdinal(value);
			
			// Task 23363 trace
			pdApiExit1(1703, 0, PD_TYPE_SINT, 0, iResult);
			
			return iResult;
		}

		/// <summary>
		/// Same as public version but doesn't throw Exceptions so that it can be used in parallel (DataAdapterWithLatch).
		/// </summary>
		/// <param name="value"></param>
		/// <returns></returns>
		internal int GetOrdinalNoThrow(string value) 
		{
			// Skips the command and descriptor checks, and uses IndexOf instead of GetOrdinal.
			if (_fieldNameLookup == null) 
			{
				_fieldNameLookup = new FieldNameLookup((IDataReader)this, -1);
			}
			return _fieldNameLookup.IndexOf (value);
		}
	
		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetValue/*'/>
		public override object GetValue(int i) 
		{
			// Task 23363 trace
			pdApiEntry1(119, PD_TYPE_SINT, 0, i); 
			// Records whether the latch was taken, so finally releases only what this call
			// acquired.
			bool latched = false;

            try
            {
                // The latch is requested only when the reader was created with latching and still
                // has a connection.
                if (_bUseLatch && Connection != null)
                {
                    Connection.GetLatchIfConfigured("DB2DataReader._getValue");
                    latched = true;
                }

                if (_isRead)
                {
                    if (i < 0 || i >= m_sqlddPrefOutput.numVals)
                    {
                        throw new IndexOutOfRangeException();
                    }

                    try
                    {
                        // For overridden columns, Boolean and Byte go through Convert on the raw
                        // value and String goes through the wrapper's string conversion. A null
                        // column gives DBNull.Value for all three.
                        if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
                        {
                            switch (OverrideColumnReturnTypes[i])
                            {
                                case TypeCode.Boolean:
                                    if (m_dataWrappers[i].DBNull)
                                    {
                                        return DBNull.Value;
                                    }
                                    return Convert.ToBoolean(m_dataWrappers[i].GetValue());
                                case TypeCode.String:
                                    if (m_dataWrappers[i].DBNull)
                                    {
                                        return DBNull.Value;
                                    }
                                    else
                                    {
                                        return this.GetString(i, "GetDB2String");
                                    }
                                case TypeCode.Byte:
                                    if (m_dataWrappers[i].DBNull)
                                    {
                                        return DBNull.Value;
                                    }
                                    else
                                    {
                                        return Convert.ToByte(m_dataWrappers[i].GetValue());
                                    }
                            }
                            // Reached for any override code other than the three handled above.
                            throw ADP.InvalidCast();
                        }
                        else
                        {
                            return m_dataWrappers[i].GetValue();
                        }
                    }
                    catch (InvalidOperationException eIOE)
                    {
                        // With CacheDataExceptionAsNull set, a no-more-data failure yields null
                        // rather than DBNull.Value. Any other InvalidOperationException is
                        // rethrown.
                        if (m_bCacheDataExceptionAsNull && eIOE.Message != null && eIOE.Message.StartsWith(Res.GetString("DB2_NoMoreData")))
                        {
                            pdApiData(119, 10);
                            return null; 
                        }
                        else
                        {
                            pdApiData(119, 20);
                            throw eIOE;
                        }
                    }
                }
                else
                {
                    // Calling before Read, or after rows run out, is an error, not a null result.
                    throw ADP.DataReaderNoData();
                }
            }
            finally
            {
                // Also releases on the throw paths, because this runs in finally.
                if ((Connection != null) && latched) 
                {
                    Connection.ReleaseLatchIfConfigured("DB2DataReader._getValue");
                }

                pdApiExit(119);
            }
		}

		internal void SetValue (int i, Object value)
		{
			pdFncEntry1(772, PD_TYPE_SINT, 0, (int) i);
			try 
			{
				// Writes into the current row's wrapper. The column must pass IsColumnUpdatable,
				// which reads metadata.
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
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
				pdFncExit(772);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetValues/*'/>
		public override int GetValues(object [] values) 
		{
			pdApiEntry1 (1704, PD_TYPE_STRING, 0, values);
			if(_isRead) 
			{
				if(m_outputDD == null)
				{
					ADP.TraceException(new Exception("m_outputDD == null"));
				}

				// Fills only as many slots as both the array and the row allow. Example: 3 slots
				// and 5 columns fill values[0..2] and return 3; 8 slots fill 5 slots and leave the
				// rest untouched.
				int iMin = Math.Min(values.Length, m_outputDD.numVals);
				for(int i = 0; i < iMin; i++) 
				{
					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						switch (OverrideColumnReturnTypes[i])
						{
							case TypeCode.Boolean:
								if (m_dataWrappers[i].DBNull)
								{
									values[i] = DBNull.Value;
								}
								else
								{
									values[i] = Convert.ToBoolean(m_dataWrappers[i].GetValue());
								}
								break;
							case TypeCode.String:
								if (m_dataWrappers[i].DBNull)
								{
									values[i] = DBNull.Value;
								}
								else
								{
									values[i] = GetString(i, "GetDB2String");
								}
								break;
							case TypeCode.Byte:
								if (m_dataWrappers[i].DBNull)
								{
									values[i] = DBNull.Value;
								}
								else
								{
									values[i] = Convert.ToByte(m_dataWrappers[i].GetValue());
								}
								break;
							// As in GetValue, an unknown override code raises InvalidCast.
							default:
								throw ADP.InvalidCast();
						}
					}
					else
					{
						// Without an override the wrapper's own value is stored, which may be
						// DBNull or a provider-specific object.
						values[i] = m_dataWrappers[i].GetValue();
					}	
				} // for
				// Task 23363 trace
				pdApiExit(1704);
				return iMin;
			}

			// Task 23363 trace
			pdApiExitRC(1704, -1);
			throw ADP.DataReaderNoData();
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Value/*'/>
		public object GetDB2Value(int i) 
		{
			pdApiEntry1(735, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}

					object o = m_dataWrappers[i].GetDB2Value(); 
					// LOB and XML objects are tracked, so the next Read can mark them out of
					// scope.
					if ((o is DB2Clob) || (o is DB2Blob) || (o is DB2Xml)) {
						AddDb2LobObjectToList(i, o);
					}
					return o;
				}
				throw ADP.DataReaderNoData();
			}
			finally 
			{
				pdApiExit(735);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Value/*'/>
		public int GetDB2Values(object [] values) 
		{
			pdApiEntry1 (736, PD_TYPE_STRING, 0, values);
			try
			{
				if(_isRead) {
					pdApiData1 (736, 10, PD_TYPE_PTR, 0, m_outputDD);

					if(m_outputDD == null) {
						ADP.TraceException (new Exception ("m_outputDD == null"));
					}

					// Same bounds rule as GetValues. Objects returned through this method are not
					// added to the LOB tracking list.
					int iMin = Math.Min (values.Length, m_outputDD.numVals);
					for(int i = 0; i < iMin; ++ i) {
						values[i] = m_dataWrappers[i].GetDB2Value(); 
					}

					return iMin;
				}
				throw ADP.DataReaderNoData();
			}
			finally 
			{
				pdApiExit(736);
			}
		}

		internal void SetValues(Object [] values) 
		{
			if(_isRead) 
			{
				int iMin = Math.Min (values.Length, m_outputDD.numVals);
				for(int i = 0;  i < iMin ; i ++) 
				{ // This will call cli.PutData on each callable data
					// Null entries and non-updatable columns are skipped without an error, unlike
					// SetValue, which throws for a non-updatable column.
					if(values[i] != null && IsColumnUpdatable(i)) 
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

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/IsDBNull/*'/>
		public override bool IsDBNull(int i) 
		{
			pdApiEntry1(1705, PD_TYPE_SINT, 0, (int) i);
			if(_isRead) 
			{
				if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
				{
					// Task 23363 trace
					pdApiExitRC(1705, -1);
					throw new IndexOutOfRangeException();
				}

				// The range check above makes this the index check that several typed getters rely
				// on.
				bool bResult = m_dataWrappers[i].DBNull;
				
				// Task 23363 trace
				pdApiExit1(1705, 0, PD_TYPE_BOOL, 0,  bResult);
				
				return bResult;
			}
			else 
			{
				// Task 23363 trace
				pdApiExitRC(1705, -1);
				throw ADP.DataReaderNoData();
			}
		}

		internal void SetNull(int i)
		{
			if(_isRead)
			{
				// Marks the wrapper as null only for an updatable column; otherwise the error
				// names the column.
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
			if(_isRead)
			{
				// Reports whether SetDefault marked this column's wrapper.
				return m_dataWrappers[i].IsSetAsDefault();
			}
			else
			{
				throw ADP.DataReaderNoData();
			}
		}

		internal void SetDefault(int i)
		{
			if(_isRead)
			{
				if (IsColumnUpdatable(i))
				{
					// Needs both an updatable column and the server's UPDATE_DEFAULT feature;
					// otherwise InvalidOperation is thrown.
					if (_cmdWrapper._connection.ServerSupports(DB2ServerFeatures.UPDATE_DEFAULT))
					{
						m_dataWrappers[i].SetDefault();
					}
					else 
					{
						throw ADP.InvalidOperation("SetDefault");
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


		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetByte/*'/>
		public override byte GetByte(int i) 
		{
			// Task 23363 trace
			pdApiEntry1(168, PD_TYPE_SINT, 0, i);

			// Task 23363 trace
			pdApiExit(168);

            // Only columns overridden to Byte can be read this way. Every other column throws
            // InvalidCast.
            if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
            {
                if (OverrideColumnReturnTypes[i] == TypeCode.Byte)
                    return Convert.ToByte(m_dataWrappers[i].GetValue());
                throw ADP.InvalidCast();
            }

            throw ADP.InvalidCast();
		}

		internal void SetByte(int i, byte value)
		{
			pdFncEntry1(740, PD_TYPE_SINT, 0, (int) i);
			pdFncExit(740);
			// Always throws InvalidCast, because bytes cannot be written through this reader.
			throw ADP.InvalidCast();
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetChar/*'/>
		public override char GetChar(int i) 
		{
			// Task 23363 trace
			pdApiEntry1(167, PD_TYPE_SINT, 0, i);
			
			// Task 23363 trace
			pdApiExit(167);

			if(_isRead) 
			{
				if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
				{
					throw new IndexOutOfRangeException();
				}
				// Delegates to the wrapper's char conversion after the row and range checks.
				return m_dataWrappers[i].GetCharValue();
			}
			
			throw ADP.DataReaderNoData();
		}

		internal void SetChar(int i, char value)
		{
			pdFncEntry1(742, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Uses the wrapper's checked char setter. A non-updatable column throws
						// with its column-info name.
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
				pdFncExit(742);
			}
		}

		

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetInt16/*'/>
		public override Int16 GetInt16(int i)
		{
			// Task 23363 trace
			pdApiEntry1(155, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    // Returns the wrapper's Int16 conversion. Null values and other source types
                    // are left to the wrapper.
                    return m_dataWrappers[i].Int16Value;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(155);
			}
		}

		internal void SetInt16(int i, Int16 value)
		{
			pdFncEntry1(765, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked Int16 setter once the column has
						// passed the updatable test.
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
				pdFncExit(765);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Int16/*'/>
		public DB2Int16 GetDB2Int16(int i)
		{
			pdApiEntry1(642, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
                        throw new IndexOutOfRangeException();
					}
					// A null column maps to DB2Int16.Null only when the wrapper holds Int16 data.
					// A null column of another type is an invalid cast, and a non-null value goes
					// through the wrapper's Int16 conversion.
					if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Int16)
                        {
                            return DB2Int16.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return new DB2Int16(m_dataWrappers[i].Int16Value);
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(642);
			}
		}

		internal void SetDB2Int16(int i, DB2Int16 value)
		{
			pdFncEntry1(749, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Same rule as SetInt16, using the provider type's checked setter.
						m_dataWrappers[i].SetDB2Int16ValueChecked(value);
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
				pdFncExit(749);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetInt32/*'/>
		public override Int32 GetInt32(int i)
		{
			// Task 23363 trace
			pdApiEntry1(156, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Returns the wrapper's Int32 conversion without further type checks.
					return m_dataWrappers[i].Int32Value;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(156);
			}
		}

		internal void SetInt32(int i, Int32 value)
		{
			pdFncEntry1(766, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked Int32 setter.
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
				pdFncExit(766);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Int32/*'/>
		public DB2Int32 GetDB2Int32(int i)
		{
			pdApiEntry1(643, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
                        throw new IndexOutOfRangeException();
					}
					// DB2Int32.Null is returned only for null Int32 wrappers. Non-null values of
					// any type go through the wrapper's Int32 conversion.
					if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Int32)
                        {
                            return DB2Int32.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return new DB2Int32(m_dataWrappers[i].Int32Value);
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(643);
			}
		}

		internal void SetDB2Int32(int i, DB2Int32 value)
		{
			pdFncEntry1(750, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes the provider type through the wrapper's checked setter.
						m_dataWrappers[i].SetDB2Int32ValueChecked(value);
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
				pdFncExit(750);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetInt64/*'/>
		public override Int64 GetInt64(int i)
		{
			// Task 23363 trace
			pdApiEntry1(157, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Returns the wrapper's Int64 conversion; range and type handling belong to
					// the wrapper.
					return m_dataWrappers[i].Int64Value;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(157);
			}
		}

		internal void SetInt64(int i, Int64 value)
		{
			pdFncEntry1(767, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked Int64 setter.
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
				pdFncExit(767);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Int64/*'/>
		public DB2Int64 GetDB2Int64(int i)
		{
			pdApiEntry1(644, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
                        throw new IndexOutOfRangeException();
					}
					// DB2Int64.Null is returned only for a null Int64 wrapper; any other null
					// column is an invalid cast.
					if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Int64)
                        {
                            return DB2Int64.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return new DB2Int64(m_dataWrappers[i].Int64Value);
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(644);
			}
		}

		internal void SetDB2Int64(int i, DB2Int64 value)
		{
			pdFncEntry1(751, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Same pattern as SetInt64, using the provider type.
						m_dataWrappers[i].SetDB2Int64ValueChecked(value);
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
				pdFncExit(751);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetBoolean/*'/>
		public override bool GetBoolean(int i)
		{
			// Task 23363 trace
			pdApiEntry1(166, PD_TYPE_SINT, 0, i);
			try
			{
				// For IDS servers, and for a BOOLEAN column, a boolean is read as a 16-bit integer,
				// and any nonzero value counts as true.
				if (_bIsIDSServerType || DB2DataDescriptor.GetDDTypeInfo(sqlddDefOutput[i].DDtype).DataType == typeof(bool))
					return Convert.ToBoolean (GetInt16(i));
                else if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
                {
                    // Without the IDS or boolean-type path, only a Boolean override is accepted.
                    if (OverrideColumnReturnTypes[i] == TypeCode.Boolean)
                        return Convert.ToBoolean (m_dataWrappers[i].GetValue());
                    throw ADP.InvalidCast();
                }
                
                throw ADP.InvalidCast();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(166);
			}
		}

		internal void SetBoolean(int i, Boolean value)
		{
			pdFncEntry1(739, PD_TYPE_SINT, 0, (int) i);
			pdFncExit(739);
			// Always throws InvalidCast, because booleans cannot be written through this reader.
			throw ADP.InvalidCast();
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetFloat/*'/>
		public override Single GetFloat(int i)
		{
			// Task 23363 trace
			pdApiEntry1(158, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Returns the wrapper's Single conversion.
					return m_dataWrappers[i].SingleValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(158);
			}
		}

		internal void SetFloat(int i, Single value)
		{
			pdFncEntry1(763, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked Single setter.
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
				pdFncExit(763);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Real/*'/>
		public DB2Real GetDB2Real(int i)
		{
			pdApiEntry1(645, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals)
					{
                        throw new IndexOutOfRangeException();
					}
                    // Stricter than GetFloat: even a non-null value must be held as Single,
                    // otherwise InvalidCast is thrown.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.Single)
                        {
                            return DB2Real.Null;
                        }
                        else
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else if (m_dataWrappers[i].DWType == DWTypes.Single)
                    {
                        return new DB2Real(m_dataWrappers[i].SingleValue);
                    }
                    else
                    {
                        throw ADP.InvalidCast();
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(645);
			}
		}

		internal void SetDB2Real(int i, DB2Real value)
		{
			pdFncEntry1(752, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes the provider real through the wrapper's checked setter.
						m_dataWrappers[i].SetDB2RealValueChecked (value);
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
				pdFncExit(752);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Real370/*'/>
		public DB2Real370 GetDB2Real370(int i)
		{
			pdApiEntry1(1099, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					// There is no explicit range check here; IsDBNull performs it before the
					// wrapper is touched.
					if (IsDBNull(i))
					{
						if (m_dataWrappers[i].DWType == DWTypes.DB2Real370)
						{
							return DB2Real370.Null;
						}
						else
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].DB2Real370Value;
					}
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(1099);
			}
		}
  

		internal void SetDB2Real370(int i, DB2Real370 value)
		{
			pdFncEntry1(1100, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked setter for this type.
						m_dataWrappers[i].SetDB2Real370ValueChecked (value);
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
				pdFncExit(1100);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDate/*'/>
		public System.DateTime GetDate(int i)
		{
			// Task 23363 trace
			pdApiEntry1(161, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}

					// Overridden columns are refused, and only DateTime wrappers are returned.
					// GetDateTime below skips that type test.
					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						throw ADP.InvalidCast();
					}

					if (m_dataWrappers[i].DWType == DWTypes.DateTime)
						return m_dataWrappers[i].DateTimeValue;
					else
						throw ADP.InvalidCast();
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(161);
			}
		}

		internal void SetDate(int i, DateTime value)
		{
			pdFncEntry1(758, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Only DateTime wrappers may be written; other types are an invalid cast.
						if(m_dataWrappers[i].DWType == DWTypes.DateTime)
							m_dataWrappers[i].SetDateTimeValueChecked(value);
						else
							throw ADP.InvalidCast();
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
				pdFncExit(758);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Date/*'/>
		public DB2Date GetDB2Date(int i)
		{
			pdApiEntry1(648, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    // DB2Date.Null is returned only for a null DateTime wrapper.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                        {
                            return DB2Date.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return m_dataWrappers[i].DB2DateValue;
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(648);
			}
		}

		internal void SetDB2Date(int i, DB2Date value)
		{
			pdFncEntry1(746, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked DB2Date setter.
						m_dataWrappers[i].SetDB2DateValueChecked(value);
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
				pdFncExit(746);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDateTime/*'/>
		public override DateTime GetDateTime(int i)
		{
			// Task 23363 trace
			pdApiEntry1(163, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					
					// Overridden columns are refused; otherwise the wrapper's DateTime conversion
					// decides.
					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						throw ADP.InvalidCast();
					}
					
					return m_dataWrappers[i].DateTimeValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(163);
			}
		}
        
		internal void SetDateTime(int i, DateTime value)
		{
			pdFncEntry1(759, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Unlike SetDate, no wrapper type test is made before the checked setter.
						m_dataWrappers[i].SetDateTimeValueChecked (value);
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
				pdFncExit(759);
			}
		}
		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDateTime/*'/>
		public DateTimeOffset GetDateTimeOffset(int i)
		{	// Task 23363 trace
			pdApiEntry1(1468, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Overridden columns are refused before the wrapper's offset conversion.
					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						throw ADP.InvalidCast();
					}

					return m_dataWrappers[i].DateTimeOffsetValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{	// Task 23363 trace
				pdApiExit(1468);
			}
		}

		internal void SetDateTimeOffset(int i, DateTimeOffset value)
		{
			pdFncEntry1(1469, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked DateTimeOffset setter.
						m_dataWrappers[i].SetDateTimeOffsetValueChecked (value);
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
				pdFncExit(1469);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2TimeStamp/*'/>
		public DB2TimeStamp GetDB2TimeStamp(int i)
		{
			pdApiEntry1(650, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    if (IsDBNull(i))
                    {
                        // Both plain and extended timestamp wrappers give DB2TimeStamp.Null when
                        // the column is null.
                        if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp || m_dataWrappers[i].DWType == DWTypes.DB2TimeStampExt)
                        {
                            return DB2TimeStamp.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return m_dataWrappers[i].DB2TimeStampValue;
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(650);
			}
		}

		internal void SetDB2TimeStamp(int i, DB2TimeStamp value)
		{
			pdFncEntry1(745, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked timestamp setter.
						m_dataWrappers[i].SetDB2TimeStampValueChecked(value);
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
				pdFncExit(745);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2TimeStamp/*'/>
		public DB2DateTime GetDB2DateTime(int i)
		{
			pdApiEntry1(1765, PD_TYPE_SINT, 0, i);
			try
			{
                // Only connections whose server type is DB2_IDS qualify. The check comes before
                // the row state, so other servers get NotSupported even with no row positioned.
                if (Connection.eServerType!=DB2ServerTypes.DB2_IDS)
                {
                    throw ADP.NotSupported();
                }
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    if (IsDBNull(i))
                    {
                        // Timestamp, DateTime and TimeSpan wrappers all map a null to
                        // DB2DateTime.Null.
                        if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp || m_dataWrappers[i].DWType == DWTypes.DateTime || m_dataWrappers[i].DWType == DWTypes.TimeSpan)
                        {
                            return DB2DateTime.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return m_dataWrappers[i].DB2DateTimeValue;
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(1765);
			}
		}

		internal void SetDB2DateTime(int i, DB2DateTime value)
		{
			pdFncEntry1(1766, PD_TYPE_SINT, 0, (int) i);
			try
			{
                // The same server restriction applies to writing.
                if (Connection.eServerType!=DB2ServerTypes.DB2_IDS)
                {
                    throw ADP.NotSupported();
                }
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						m_dataWrappers[i].SetDB2DateTimeValueChecked(value);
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
				pdFncExit(1766);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2TimeStampOffset/*'/>
		public DB2TimeStampOffset GetDB2TimeStampOffset(int i)
		{
			pdApiEntry1(1470, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// DB2TimeStampOffset.Null is returned only for a null wrapper of that type.
					if (IsDBNull(i))
					{
						if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStampOffset)
						{
							return DB2TimeStampOffset.Null;
						}
						else 
						{
							throw ADP.InvalidCast();
						}
					}
					else
					{
						return m_dataWrappers[i].DB2TimeStampOffsetValue;
					}
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(1470);
			}
		}

		internal void SetDB2TimeStampOffset(int i, DB2TimeStampOffset value)
		{
			pdFncEntry1(1471, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked setter.
						m_dataWrappers[i].SetDB2TimeStampOffsetValueChecked(value);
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
				pdFncExit(1471);
			}
		}


		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDecimal/*'/>
		public override Decimal GetDecimal(int i)
		{
			// Task 23363 trace
			pdApiEntry1(160, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}

					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						throw ADP.InvalidCast();
					}

					// The value is read through DB2Decimal and returned as its ValueApproximate,
					// not as a direct decimal conversion.
					DB2Decimal tempDecimal = m_dataWrappers[i].DB2DecimalValue;
					return tempDecimal.ValueApproximate;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(160);
			}
		}

		internal void SetDecimal(int i, Decimal value)
		{
			pdFncEntry1(760, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked decimal setter.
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
				pdFncExit(760);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Decimal/*'/>
		public DB2Decimal GetDB2Decimal(int i)
		{
			pdApiEntry1(647, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    // DB2Decimal.Null is returned only for a null DB2Decimal wrapper.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.DB2Decimal)
                        {
                            return DB2Decimal.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return m_dataWrappers[i].DB2DecimalValue;
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(647);
			}
		}

		internal void SetDB2Decimal(int i, DB2Decimal value)
		{
			pdFncEntry1(747, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked DB2Decimal setter.
						m_dataWrappers[i].SetDB2DecimalValueChecked (value);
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
				pdFncExit(747);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2DecimalFloat/*'/>
		public DB2DecimalFloat GetDB2DecimalFloat(int i)
		{
			pdApiEntry1(1217, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
                        // An out-of-range index raises ADP.IndexOutOfRange with the index, unlike
                        // the plain exception used by the other getters.
                        throw ADP.IndexOutOfRange(i);
					}
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.DB2DecimalFloat)
                        {
                            return DB2DecimalFloat.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return m_dataWrappers[i].DB2DecimalFloatValue;
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(1217);
			}
		}

		internal void SetDB2DecimalFloat(int i, DB2DecimalFloat value)
		{
			pdFncEntry1(1218, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked decimal-float setter.
						m_dataWrappers[i].SetDB2DecimalFloatValueChecked (value);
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
				pdFncExit(1218);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDouble/*'/>
		public override Double GetDouble(int i)
		{
			// Task 23363 trace
			pdApiEntry1(159, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Returns the wrapper's Double conversion.
					return m_dataWrappers[i].DoubleValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(159);
			}
		}

		internal void SetDouble(int i, Double value)
		{
			pdFncEntry1(762, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked Double setter.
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
				pdFncExit(762);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Double/*'/>
		public DB2Double GetDB2Double(int i)
		{
			pdApiEntry1(646, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    if (IsDBNull(i))
                    {
                        // Double, decimal-float and Real370 wrappers all map a null to
                        // DB2Double.Null. Non-null values go through the Double conversion.
                        if (m_dataWrappers[i].DWType == DWTypes.Double || m_dataWrappers[i].DWType == DWTypes.DB2DecimalFloat || m_dataWrappers[i].DWType == DWTypes.DB2Real370)
                        {
                            return DB2Double.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return new DB2Double(m_dataWrappers[i].DoubleValue);
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(646);
			}
		}

		internal void SetDB2Double(int i, DB2Double value)
		{
			pdFncEntry1(748, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked DB2Double setter.
						m_dataWrappers[i].SetDB2DoubleValueChecked(value);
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
				pdFncExit(748);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetGuid/*'/>
		public override System.Guid GetGuid(int i)
		{
			// Task 23363 trace
			pdApiEntry1(164, PD_TYPE_SINT, 0, i);
			// Guid values are never returned; the trace exits before the throw.
			pdApiExit(164);
			// Guid values are not supported
			throw ADP.InvalidCast();
		}

		internal void SetGuid(int i, Guid value)
		{
			pdFncEntry1(764, PD_TYPE_SINT, 0, (int) i);
			// Writing a Guid always fails with InvalidCast.
			pdFncExit(764);
			// Guid values are not supported
			throw ADP.InvalidCast();
		}
		
		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetString/*'/>
		public override string GetString(int i)
		{
			// Task 23363 trace
			pdApiEntry1(165, PD_TYPE_SINT, 0, i);
			bool latched = false;
			try
			{
				// The latch is taken only when latching is configured and a connection is still
				// present.
				if (_bUseLatch && Connection != null) 
				{
					Connection.GetLatchIfConfigured("DB2DataReader.GetString");
					latched = true;
				}
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					string stringValue = null;
					try
					{
						// XML columns are turned into text through DB2Xml; every other column uses
						// the wrapper's string conversion.
						if(m_dataWrappers[i].DWType == DWTypes.XmlBytes || m_dataWrappers[i].DWType == DWTypes.XmlStream) 
						{
							stringValue = m_dataWrappers[i].DB2XmlValue().GetString();
						}
						else 
						{
							stringValue = GetString(i, "GetString");
						}
					} 
					catch(InvalidOperationException eIOE)
					{
						// Same no-more-data rule as GetValue, producing a null string.
						if (m_bCacheDataExceptionAsNull && eIOE.Message != null && eIOE.Message.StartsWith(Res.GetString("DB2_NoMoreData")))
						{
							pdApiData(165, 10);
							stringValue = null; 
						}
						else
						{
							pdApiData(165, 20);
							throw eIOE;
						}
					}
					return stringValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				if ((Connection != null) && latched) 
				{
					Connection.ReleaseLatchIfConfigured("DB2DataReader.GetString");
				}
				// Task 23363 trace
				pdApiExit(165);
			}
		}

		private string GetString(int i, string calledFrom)
		{
			// The caller name is passed on to the wrapper's conversion. GetValue and GetValues
			// pass "GetDB2String" for String overrides.
			return m_dataWrappers[i].GetStringValue(calledFrom);
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2String/*'/>
		public DB2String GetDB2String(int i)
		{
			pdApiEntry1(651, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// IsDBNull also performs the range check, and a null gives DB2String.Null
					// whatever the column type.
					if (IsDBNull(i))
					{
						return DB2String.Null;
					}
					else 
					{
						return new DB2String(GetString(i, "GetDB2String"));
					}
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(651);
			}
		}

		internal void SetString(int i, String value)
		{
			pdFncEntry1(769, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked string setter.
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
				pdFncExit(769);
			}
		}

		internal void SetDB2String(int i, DB2String value)
		{
			pdFncEntry1(753, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// LOB columns are refused for DB2String writes.
						if (m_sqlddPrefOutput[i].IsLob)
						{
							throw ADP.InvalidCast();
						}
						else
						{
							m_dataWrappers[i].SetDB2StringValueChecked(value);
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
				pdFncExit(753);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetTime/*'/>
		public System.TimeSpan GetTime(int i)
		{
			// Task 23363 trace
			pdApiEntry1(162, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					
					// Overridden columns are refused; the value comes from the wrapper's TimeSpan
					// conversion, as in GetTimeSpan.
					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						throw ADP.InvalidCast();
					}

					return m_dataWrappers[i].TimeSpanValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(162);
			}
		}

		internal void SetTime(int i, TimeSpan value)
		{
			pdFncEntry1(770, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked TimeSpan setter.
						m_dataWrappers[i].SetTimeSpanValueChecked (value);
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
				pdFncExit(770);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Time/*'/>
		public DB2Time GetDB2Time(int i)
		{
			pdApiEntry1(649, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
                    // DB2Time.Null is returned only for a null TimeSpan wrapper.
                    if (IsDBNull(i))
                    {
                        if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
                        {
                            return DB2Time.Null;
                        }
                        else 
                        {
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        return new DB2Time(m_dataWrappers[i].TimeSpanValue);
                    }
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(649);
			}
		}

		internal void SetDB2Time(int i, DB2Time value)
		{
			pdFncEntry1(754, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if(_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked DB2Time setter.
						m_dataWrappers[i].SetDB2TimeValueChecked(value);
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
				pdFncExit(754);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetTimeSpan/*'/>
		public System.TimeSpan GetTimeSpan(int i)
		{
			// Task 23363 trace
			pdApiEntry1(193, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					
					// Same checks and conversion as GetTime.
					if ((OverrideColumnReturnTypes != null) && OverrideColumnReturnTypes.ContainsKey(i))
					{
						throw ADP.InvalidCast();
					}

					return m_dataWrappers[i].TimeSpanValue;
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				// Task 23363 trace
				pdApiExit(193);
			}
		}

		internal void SetTimeSpan(int i, TimeSpan value)
		{
			pdFncEntry1(771, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Same path as SetTime.
						m_dataWrappers[i].SetTimeSpanValueChecked (value);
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
				pdFncExit(771);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetBytes/*'/>
		public override long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
		{
			pdApiEntry5(170, PD_TYPE_SINT, 0, i, PD_TYPE_SINT, 0, dataIndex, PD_TYPE_HEXDUMP, 0, buffer, PD_TYPE_SINT, 0, bufferIndex, PD_TYPE_SINT, 0, length);
            
			bool latched = false;
			try 
			{
				// The checks run in a fixed order: closed or no row, a null column (InvalidCast),
				// offsets and lengths, then the column index.
				if(IsClosed) 
				{
					throw ADP.DataReaderNoData();
				}
				if(!_isRead) 
				{
					throw ADP.DataReaderNoData();
				}

				// IsDBNull also throws IndexOutOfRangeException for a bad index before the
				// explicit range check below.
				if (IsDBNull(i))
				{
					throw ADP.InvalidCast();
				}

				// Offsets beyond Int32.MaxValue are rejected before any data access.
				if(dataIndex > Int32.MaxValue)
				{
					throw ADP.InvalidSourceBufferIndex(0, dataIndex);
				}

				if(bufferIndex < 0)
				{
					throw ADP.ArgumentOutOfRange("bufferIndex");
				}

				if(length < 0)
				{
					throw ADP.ArgumentOutOfRange("length");
				}

				if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
				{
					throw new IndexOutOfRangeException();
				}

				// The latch is taken only after all validation, so failed checks never hold it.
				if (_bUseLatch && Connection != null) 
				{
					Connection.GetLatchIfConfigured("DB2DataReader.GetBytes");
					latched = true;
				}
				// Binary, byte and row-id columns are read through a DB2Blob, and XML columns
				// through a DB2Xml.
				if(m_dataWrappers[i].DWType == DWTypes.BinaryStream || m_dataWrappers[i].DWType == DWTypes.Bytes || m_dataWrappers[i].DWType == DWTypes.RowId)
				{
					DB2Blob blob = m_dataWrappers[i].DB2BlobValue();
					// Outside SequentialAccess the blob caches its data, so repeated calls with
					// different offsets work.
					if(!IsBehavior(CommandBehavior.SequentialAccess))
					{
						blob.RequestCacheData();
					}
					if(buffer == null)
					{
						return blob.Length; // According to OLEDB Doc: amount of data returned if out buffer is null
					}
					// A zero length returns 0 before any copy.
					if(length == 0)
					{
						return  0;
					}
					// The count returned is whatever DB2Blob.GetBytes copied.
					long cnt = blob.GetBytes(dataIndex, buffer, bufferIndex, length);
				return cnt;
				}
				else if (m_dataWrappers[i].DWType == DWTypes.XmlStream || m_dataWrappers[i].DWType == DWTypes.XmlBytes)
				{	
					// XML follows the same caching, length and copy rules as the binary branch.
					DB2Xml xml = m_dataWrappers[i].DB2XmlValue();
					if(!IsBehavior(CommandBehavior.SequentialAccess))
					{
						xml.RequestCacheData();
					}
					if(buffer == null)
					{
						return xml.Length; // According to OLEDB Doc: amount of data returned if out buffer is null
					}
					if(length == 0)
					{
						return  0;
					}
					return xml.GetBytes(dataIndex, buffer, bufferIndex, length);
				}
				else
				{
					throw ADP.InvalidCast();
				}
			}
			finally 
			{
				if ((Connection != null) && latched) 
				{
					Connection.ReleaseLatchIfConfigured("DB2DataReader.GetBytes");
				}
				// Task 23363 trace
				pdApiExit(170);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Binary/*'/>
		public DB2Binary GetDB2Binary(int i)
		{
			pdApiEntry1(652, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Only non-LOB byte columns qualify. BLOB data has to go through GetDB2Blob or
					// GetBytes.
					if (m_dataWrappers[i].DWType == DWTypes.Bytes && !m_sqlddPrefOutput[i].IsLob)
					{
						if (IsDBNull(i))
							return DB2Binary.Null;
						return new DB2Binary(m_dataWrappers[i].GetBytesValue());
					}
					else
						throw ADP.InvalidCast();
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(652);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2RowId/*'/>
		public DB2RowId GetDB2RowId(int i)
		{
			pdApiEntry1(1107, PD_TYPE_SINT, 0, i);
			try
			{
				if(_isRead)
				{
					// Only row-id wrappers qualify; the bytes are wrapped as they are.
					if (m_dataWrappers[i].DWType == DWTypes.RowId)
					{
						if (IsDBNull(i))
							return DB2RowId.Null;
						return new DB2RowId(m_dataWrappers[i].GetBytesValue());
					}
					else
						throw ADP.InvalidCast();
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit(1107);
			}
		}

		internal void SetBytes(int i, Byte [] value)
		{
			pdFncEntry1(741, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// LOB columns are refused; only non-LOB byte columns are written.
						if (m_sqlddPrefOutput[i].IsLob)
						{
							throw ADP.InvalidCast();
						}
						else
						{
							m_dataWrappers[i].SetBytesValueChecked(value);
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
				pdFncExit(741);
			}
		}

		internal void SetDB2Binary(int i, DB2Binary value)
		{
			pdFncEntry1(744, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// The same LOB restriction applies to DB2Binary.
						if (m_sqlddPrefOutput[i].IsLob)
						{
							throw ADP.InvalidCast();
						}
						else
						{
							m_dataWrappers[i].SetDB2BinaryValueChecked(value);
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
				pdFncExit(744);
			}
		}


		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetChars/*'/>
		public override long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
		{
			pdApiEntry5(169, PD_TYPE_SINT, 0, i, PD_TYPE_SINT, 0, dataIndex, PD_TYPE_STRING, 0, buffer, PD_TYPE_SINT, 0, bufferIndex, PD_TYPE_SINT, 0, length);
            
			bool latched = false;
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
				// As in GetBytes, a null column is an invalid cast rather than 0 characters.
				if (IsDBNull(i))
				{
					throw ADP.InvalidCast();
				}
				if (dataIndex > Int32.MaxValue) 
				{
					throw ADP.InvalidSourceBufferIndex (0, dataIndex);
				}
				if (bufferIndex < 0) 
				{
					throw ADP.ArgumentOutOfRange ("bufferIndex");
				}
				if (length < 0) 
				{
					throw ADP.ArgumentOutOfRange("length");
				}
				if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
				{
					throw new IndexOutOfRangeException();
				}

				if (_bUseLatch && Connection != null) 
				{
					Connection.GetLatchIfConfigured("DB2DataReader.GetChars");
					latched = true;
				}

				// Only character stream and string wrappers are read, through a DB2Clob.
				if (m_dataWrappers[i].DWType == DWTypes.CharacterStream || m_dataWrappers[i].DWType == DWTypes.String)
				{
					DB2Clob clob = m_dataWrappers[i].DB2ClobValue();
					// Outside SequentialAccess the clob caches its data for repeated reads.
					if(!IsBehavior(CommandBehavior.SequentialAccess))
					{
						clob.RequestCacheData();
					}
					if(buffer == null)
					{
						return clob.Length; // According to OLEDB Doc: amount of data returned if out buffer is null
					}
					if(length == 0)
					{
						return  0;
					}
					long cnt = clob.GetChars(dataIndex, buffer, bufferIndex, length);
					return cnt;
				}
				else 
				{
					throw ADP.InvalidCast();
				}
			}
			finally 
			{
				if ((Connection != null) && latched) 
				{
					Connection.ReleaseLatchIfConfigured("DB2DataReader.GetChars");
				}
				pdApiExit(169);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetXmlReader/*'/>
		public XmlReader GetXmlReader(int column)
		{
			pdApiEntry1(298, PD_TYPE_SINT, 0, column);
			try
			{
				if (_isRead)
				{
					if (column < 0 || column >= m_sqlddPrefOutput.numVals)
					{
						throw new IndexOutOfRangeException();
					}
					// Asks for the non-SAX reader, which keeps the reader open when it finishes.
					return GetXmlReader (column, false, false);
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit (298);
			}
		}

		internal void SetChars(int i, char[] value)
		{
			pdFncEntry1(743, PD_TYPE_SINT, 0, (int) i);
			try
			{
				if (_isRead)
				{
					if (IsColumnUpdatable(i))
					{
						// Writes through the wrapper's checked char-array setter.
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
				pdFncExit(743);
			}
		}


		internal XmlReader GetXmlSaxReader(int i)
		{
			pdFncEntry(385);
			// Asks for the SAX variant. For character-typed columns that variant yields null.
			XmlReader xmlData = GetXmlReader (i, true, false);
			pdFncExit(385);
			return xmlData;
		}

		internal XmlReader GetXmlReader(int column, bool bSax, bool bCloseDR)
		{
			pdFncEntry (459);
			XmlReader xmlData = null;

			// A closed reader, no current row or a null column all fail alike with
			// DataReaderNoData.
			if (_isClosed || !_isRead || IsDBNull(column))
			{
				throw ADP.DataReaderNoData();
			}

			// Only descriptor types accepted by DDTypeValidForXmlReader can be read as XML.
			if (!DB2DataDescriptor.DDTypeValidForXmlReader((DDTypes)sqlddDefOutput[column].DDtype))
				throw ADP.InvalidCast();

			// Binary XML data is read through a DB2Stream, and character data through
			// DB2TextReader.
			if (GetFieldType(column) == typeof(Byte[]) ||		// for Xml Stream
				GetDB2Type(column) == DB2Type.Xml)				// for Xml Bytes
			{
				pdTraceCodePath(5);
				xmlData = new DB2XmlTextReader(new DB2Stream (this,column, bCloseDR,m_dataWrappers[column].IsXml));
			} 
			else 
			{
				// We cannot have a Sax reader backed by DB2TextReader because DB2TextReader.Read does not read node-by-node
				DB2TextReader DB2TR = new DB2TextReader (this, column, bCloseDR);
				// When bSax is true the result stays null, which is what GetXmlSaxReader returns.
				if (!bSax) 
				{
					pdTraceCodePath(10);
					xmlData = new DB2XmlTextReader (DB2TR);
				} 
				else 
				{
					pdTraceCodePath(15);
				}
			}

			pdFncExit(459);
			return xmlData;
		}
  
		internal Stream GetStream(int i, bool bCloseDR)
		{
			pdFncEntry(1706);
			try
			{				
				// There is no type or range check here; the public overload validates before
				// calling.
				if (IsClosed || !_isRead)
				{
					throw ADP.DataReaderNoData();
				}

				return new DB2Stream (this, i, bCloseDR, m_dataWrappers[i].IsXml);
			}
			finally
			{
				pdFncExit(1706);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetStream/*'/>
		public override System.IO.Stream GetStream(int column)
		{
			pdApiEntry1(409, PD_TYPE_SINT, 0, column);
			try
			{
				if (_isRead)
				{
					if (column < 0 || column >= m_sqlddPrefOutput.numVals)
					{
						throw new IndexOutOfRangeException();
					}
					// Only descriptor types accepted by DDTypeValidForStream can be streamed.
					if (DB2DataDescriptor.DDTypeValidForStream((DDTypes)m_sqlddPrefOutput[column].DDtype))
					{
						return GetStream (column, false);
					}
					else
						throw ADP.InvalidCast();
				}
				throw ADP.DataReaderNoData();
			}
			finally
			{
				pdApiExit (409);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Xml/*'/>
		public DB2Xml GetDB2Xml(int column)
		{
			pdApiEntry1(656, PD_TYPE_SINT, 0, column);
			
			DB2Xml xmlResult;
			if (_isRead)
			{
				if (column < 0 || column >= m_sqlddPrefOutput.numVals)
				{
					throw new IndexOutOfRangeException();
				}
				// The wrapper builds the DB2Xml for the current row.
				xmlResult = m_dataWrappers[column].DB2XmlValue();
				// The wrapper's test flag is copied onto the returned object.
				xmlResult.m_testFlag = m_dataWrappers[column].m_testFlag;

				// Only non-null XML is tracked for scope marking.
				if (!xmlResult.IsNull) 
				{
					AddDb2LobObjectToList(column, xmlResult);
				}
			} 
			else 
			{
				throw ADP.DataReaderNoData();
			}
			pdApiExit(656);

			return xmlResult;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2XmlForReturn/*'/>
		public DB2Xml GetDB2XmlForReturn(int column)
		{
			pdApiEntry1(656, PD_TYPE_SINT, 0, column);
			
			DB2Xml xmlResult;
			if (_isRead)
			{
				if (column < 0 || column >= m_sqlddPrefOutput.numVals)
				{
					throw new IndexOutOfRangeException();
				}
				xmlResult = m_dataWrappers[column].DB2XmlValue();
				// Unlike GetDB2Xml, the object caches its content at once, and the test flag is
				// not copied.
				xmlResult.RequestCacheData();
				
				if (!xmlResult.IsNull) 
				{
					AddDb2LobObjectToList(column, xmlResult);
				}
			} 
			else 
			{
				throw ADP.DataReaderNoData();
			}
			pdApiExit(1284);

			return xmlResult;
		}

		internal void SetDB2Xml(int column, DB2Xml value)
		{
			pdFncEntry1(757, PD_TYPE_SINT, 0, column);
			try
			{
				if(_isRead) 
				{
					if (this.IsColumnUpdatable(column)) 
					{
						// The low bit of the type code is masked off before comparing, so both
						// variants of the type match. Other column types return without writing
						// anything.
						if((m_outputDD[column].DDtype & 0xFFFE) == 114)   // DB2Type.Xml
						{
							m_dataWrappers[column].SetDB2XmlValueChecked(value);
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
				pdFncExit(757);
			}
		}

        /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Blob/*'/>
		public DB2Blob GetDB2Blob(int i)
		{
			pdApiEntry1(1227, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Only LOB columns qualify; other types are an invalid cast.
					if (m_sqlddPrefOutput[i].IsLob)
					{
						DB2Blob db2blob = m_dataWrappers[i].DB2BlobValue();
						db2blob.m_testFlag = m_dataWrappers[i].m_testFlag;

						if (!db2blob.IsNull) 
						{
							AddDb2LobObjectToList(i, db2blob);
						}

						return db2blob;
					}
					else
						throw ADP.InvalidCast();
				} 
				else 
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				pdApiExit(1227);
			}
		}
        /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2Clob/*'/>
        public DB2Clob GetDB2Clob(int i)
		{
			pdApiEntry1(1228, PD_TYPE_SINT, 0, i);
			try
			{
				if (_isRead)
				{
					if (i < 0 || i >= m_sqlddPrefOutput.numVals) 
					{
						throw new IndexOutOfRangeException();
					}
					// Same LOB rule as GetDB2Blob, with the value tracked when it is not null.
					if (m_sqlddPrefOutput[i].IsLob)
					{
						DB2Clob db2clob = m_dataWrappers[i].DB2ClobValue();
						db2clob.m_testFlag = m_dataWrappers[i].m_testFlag;

						if (!db2clob.IsNull) 
						{
							AddDb2LobObjectToList(i, db2clob);
						}

						return db2clob;
					}
					else
						throw ADP.InvalidCast();
				} 
				else 
				{
					throw ADP.DataReaderNoData();
				}
			}
			finally
			{
				pdApiExit(1228);
			}
		}

		//*************************************** Xml New Types	methods-Begin************************************************


		internal DB2Command GetCachedXmlSchemaCommand()
		{
			// A single command is created per reader and reused. Each reuse clears its text and
			// parameters.
			if (_xmlSchemaCommand == null) 
			{
				_xmlSchemaCommand = Connection.CreateCommand();
			}
			else 
			{
				_xmlSchemaCommand.CommandText = String.Empty;
				_xmlSchemaCommand.Parameters.Clear();
			}

			return _xmlSchemaCommand;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetXmlSchemaSet/*'/>
		public XmlSchemaSet GetXmlSchemaSet(int column)
		{
			pdApiEntry1(633, PD_TYPE_SINT, 0, column);
			// Goes through the column-based lookup and asks for a schema set rather than a
			// collection.
			XmlSchemaSet result = (XmlSchemaSet)GetXmlSchemaSetOrCollection(column, true);
			pdApiExit(633);
			return result;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetXmlSchemaSet/*'/>
		public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
		{
			pdApiEntry1(634, PD_TYPE_STRING, 0, xsrObjectId);
			// Looks the schema set up by a numeric object id.
			XmlSchemaSet result = (XmlSchemaSet)GetXmlSchemaSetOrCollection(xsrObjectId, true);
			pdApiExit(634);
			return result;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetXmlSchemaSet/*'/>
		public XmlSchemaSet GetXmlSchemaSet(DB2XsrObjectId xsrObjectId)
		{
			pdApiEntry1(635, PD_TYPE_STRING, 0, xsrObjectId.Value.ToString());
			// Looks the schema set up by the provider id type.
			XmlSchemaSet result = (XmlSchemaSet)GetXmlSchemaSetOrCollection(xsrObjectId, true);
			pdApiExit(635);
			return result;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetDB2XsrObjectId/*'/>
		public DB2XsrObjectId GetDB2XsrObjectId(int column)
		{
			pdApiEntry1(639, PD_TYPE_SINT, 0, column);
			try
			{
				// The server's XML feature is checked before any row state.
				if (Connection.ServerSupports(DB2ServerFeatures.XML))
				{
					if (_isRead)
					{
						if (column < 0 || column >= m_sqlddPrefOutput.numVals)
						{
							throw new IndexOutOfRangeException();
						}
						if (IsDBNull(column))
						{
                            // A null id column gives an empty DB2XsrObjectId only for Int64
                            // columns, or for Int32 columns on DB2_390 servers.
                            if (m_dataWrappers[column].DWType == DWTypes.Int64 || (Connection.eServerType == DB2ServerTypes.DB2_390 && m_dataWrappers[column].DWType == DWTypes.Int32))
							{
                                pdTraceCodePath(10);
								return new DB2XsrObjectId();
							}
							else 
							{
								throw ADP.InvalidCast();
							}
						}
						else
						{
                            pdTraceCodePath(15);
							// DB2_390 servers store the id as Int32, and all other servers as
							// Int64.
							return new DB2XsrObjectId(Connection.eServerType == DB2ServerTypes.DB2_390 ? GetInt32(column) : GetInt64(column));
						}
					}
					throw ADP.DataReaderNoData();
				}
				throw ADP.NotSupported();
			}
			finally
			{
				pdApiExit(639);
			}
		}

		private CommandBuilder _xmlSchemaCommandBuilder = null;
		private DB2Command _xmlSchemaCommand = null;
		private object GetXmlSchemaSetOrCollection(int col, bool bSchemaSet)
		{
			pdFncEntry2(653, PD_TYPE_SINT, 0, col, PD_TYPE_BOOL, 0, bSchemaSet);
			if (Connection.ServerSupports(DB2ServerFeatures.XMLXSROBJECTID))
			{
				// The command builder is created lazily and kept for later calls.
				if (_xmlSchemaCommandBuilder == null) 
				{
					_xmlSchemaCommandBuilder = new CommandBuilder (null);
				}
		
				// Builds a query for the object id of this column by its column-info name, and
				// runs it at once.
				DB2Command cmd = _xmlSchemaCommandBuilder.BuildXsrObjectIdCommand (sqlddDefColInfo[col].Name, this);

				pdFncData1(653, 100, PD_TYPE_STRING, 0, cmd.CommandText);
				object xsrObjectId = cmd.ExecuteScalar();
				if (!Convert.IsDBNull(xsrObjectId))
				{
					// The scalar is unboxed as int on DB2_390 servers and as long elsewhere. A
					// null result is an invalid cast.
					xsrObjectId = Connection.GetXmlSchemaSetOrCollection(null, null, Connection.eServerType == DB2ServerTypes.DB2_390 ? (int)xsrObjectId : (long)xsrObjectId, bSchemaSet);
				}
				else 
				{
					throw ADP.InvalidCast();
				}

				pdFncExit(653);
				return xsrObjectId;
			}
			else 
			{
				throw ADP.NotSupported();
			}
		}

		private object GetXmlSchemaSetOrCollection(long id, bool bSchemaSet)
		{
			pdFncEntry2(654, PD_TYPE_STRING, 0, id, PD_TYPE_BOOL, 0, bSchemaSet);
			if (Connection.ServerSupports(DB2ServerFeatures.XML))
			{
				object XSRObject = null;

				// Ids of zero or below give null instead of a lookup.
				if (id > 0)
				{
					XSRObject = Connection.GetXmlSchemaSetOrCollection(null, null, id, bSchemaSet);
				}

				pdFncExit(654);
				return XSRObject;
			}
			else 
			{
				throw ADP.NotSupported();
			}
		}

		private object GetXmlSchemaSetOrCollection(DB2XsrObjectId xsrObjectId, bool bSchemaSet)
		{
			pdFncEntry2(655, PD_TYPE_STRING, 0, xsrObjectId.Value.ToString(), PD_TYPE_BOOL, 0, bSchemaSet);
			if (Connection.ServerSupports(DB2ServerFeatures.XML))
			{
				object XSRObject = null;

				// A null id is an invalid cast, and a zero id gives null.
				if (xsrObjectId.IsNull)
				{
					throw ADP.InvalidCast();
                }

                if (xsrObjectId.Value != 0)
				{
					XSRObject = Connection.GetXmlSchemaSetOrCollection(null, null, xsrObjectId.Value, bSchemaSet);
				}

				pdFncExit(655);
				return XSRObject;
			}
			else 
			{
				throw ADP.NotSupported();
			}
		}

		#region Data Reading

		[System.Security.SecuritySafeCritical]  // auto-generated
		private string GetColAttributeStr (int i, DB232.SQL_DESC v3FieldId, DB232.HANDLER handler) 
		{
			DB232.RETCODE rc;
			Int16 cbDesc = 0;
			IntPtr cbDesc1 = IntPtr.Zero;

			// wipe out the first 2byte of the buffer from previous operation
			Marshal.WriteInt16(_buffer.Ptr, (short)0);
			
			// A cancelling command returns an empty string, which differs from the null returned
			// on failure.
			if (command != null && command.Canceling)
				return "";
			// Native column numbers start at 1, hence i + 1.
			rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLColAttributeW(
			    _stmt,
			    (Int16) (i + 1), 
			    (Int16)v3FieldId,
			    _buffer.Ptr, 
			    (Int16) _buffer.Length, 
			    out cbDesc, 
			    out cbDesc1); 
			// A zero-length result is treated like a failure. With HANDLER.THROW the statement
			// error is raised; otherwise null is returned.
			if ((DB232.RETCODE.SUCCESS != rc) || (0 == cbDesc)) 
			{
				if (handler == DB232.HANDLER.THROW) 
				{
					Connection.HandleError(_stmt, DB232.SQL_HANDLE.STMT, rc);
				}
				GC.KeepAlive(this);
				return null;
			}

			// cbDesc counts bytes of UTF-16 text. Example: 12 bytes give 6 characters.
			String fieldname = Marshal.PtrToStringUni (_buffer.Ptr,(cbDesc/2)); //POCO
			GC.KeepAlive(this);
			return fieldname;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/Read/*'/>
		[System.Security.SecuritySafeCritical]  // auto-generated
		public override bool Read() 
		{
			pdApiEntry(107);
			DB232.RETCODE	rc = DB232.RETCODE.SUCCESS;
			bool bOk = false;
			bool startTimerCalled = false; //for monitoring

			try
			{
				// The latch is held for the whole call, and bOk records it so finally releases
				// only a latch that was taken.
				if (_bUseLatch && Connection != null) 
				{
					Connection.GetLatchIfConfigured("DB2DataReader.Read");
					bOk = true;
				}
				if (IsClosed) 
				{
					throw DataReaderClosed("Read");
				}

				// Nothing can be read when the command is cancelling, the results are exhausted,
				// the behavior is SchemaOnly or the result has no columns.
				if ((command != null && command.Canceling) || _noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) || !_isRowReturningResult)
				{
					return false;
				}

				// With SingleRow behavior at most one row is returned; once a row is current,
				// further calls return false.
				if(IsBehavior(CommandBehavior.SingleRow) && _isRead)
				{
					return false;
				}

				// The following code will post the m_iBlockForNRows value into the low-level
				// dataBuffer class.
				if (m_bBlockForNRowsSet)
				{
					// The block size reaches the buffer only if it was set on this reader.
					m_dataBuffer.BlockForNRows = this.BlockForNRows;
				}

				try 
				{
					// Task 20576: Monitoring - Start Timer just before the fetch is attempted, so it will include the time it takes to retrive remote data
					try
					{
						// Monitoring failures are traced and never stop the read.
						if (command != null && !command.cscIsStartTimerCalled && _cmdWrapper != null && _cmdWrapper.cscStmt != null)//Monitoring
						{
							_cmdWrapper.cscStmt.StartTimer(false);
							startTimerCalled = true;
						}
					}
					catch(Exception e) //Monitoring
					{
						pdApiData1(107, 21, PD_TYPE_STRING, 0, "Monitoring exception");
						ADP.TraceException(e);
					} 

					// Free lob pointers from the previous read.
					MarkLobObjectsOutOfScope();
					// Forward-only path. Each pass loads one row and decrements m_rowsToSkip, and
					// the loop repeats while rows remain and the skip count has not gone below 0.
					if (m_cursorType == DB2CursorType.ForwardOnly) 
					{
						do 
						{
							// A limit that has reached 0 ends reading without touching the cursor.
							if (m_rowsToLimit == 0)
							{
								_isRead = false;
								break;
							}
							// The first Read fetches and loads the first row and caches whether
							// any row exists.
							if (m_hasRows == -1) 
							{
								if (m_dataBuffer.Fetch()) 
								{
									_isRead = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
								}
								m_hasRows = (_isRead) ? 1 : 0;
							} 
							else if (m_bFirstRowRetrieved) 
							{
								// HasRows or FetchPage already loaded this row into the wrappers,
								// so it is handed out now.
								_isRead = true;
								m_bFirstRowRetrieved = false;
							}
							else if (_isRead) 
							{
								// Later rows come from the buffer's GetRowData. Once it returns
								// false, _isRead stays false and no more calls are made.
								_isRead = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
							}
							// Example: with m_rowsToSkip 2, the first Read loads three rows and
							// returns the third; afterwards the count is negative and each Read
							// loads one row.
							m_rowsToSkip--;
						} while (m_rowsToSkip > -1 && _isRead);
						// Example: with m_rowsToLimit 2, the first two Reads drop it to 0 and the
						// third returns false.
						if (_isRead && m_rowsToLimit > 0)
						{
							m_rowsToLimit--;
						}
					} 
					else 
					{
						// Scrollable path. It works inside the fetched rowset and fetches the next
						// rowset only at its end.
						if (!m_bFirstRowRetrieved) 
						{
							if (_isRead) 
							{
								// Rows still left in the fetched rowset are taken from the buffer.
								// At its end the next rowset is fetched first.
								if (!m_dataBuffer.EndOfRowset()) 
								{
									_isRead = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
								} 
								else 
								{
									_isRead = m_dataBuffer.FetchNext();
									if (_isRead) 
									{
										_isRead = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
									}
								}
							} 
							else 
							{
								// This is also the path of the first Read after HasRows stepped
								// back before the first row.
								_isRead = m_dataBuffer.FetchNext();
								if(_isRead) 
								{
									_isRead = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
								}
							}
						} 
						else
						{
							// The row loaded by HasRows or FetchPage is returned without fetching.
							m_bFirstRowRetrieved = false;
							_isRead = true;
						}

						// Only the first Read of a result decides HasRows here.
						if (m_hasRows == -1) 
						{
							m_hasRows = (_isRead) ? 1 : 0;
						}
					}
				} 
				catch (Exception e)
				{
					// Driver errors propagate unchanged; any other exception goes to
					// HandleUnknownErrors.
					if (e is DB2Exception) 
					{
						throw e;
					}
					DB2ConnPool.HandleUnknownErrors("DB2DataReader.Read()", e, true);
				}
				GC.KeepAlive(this);
				return _isRead; // terminate the Loop when this function return false
			}
			finally
			{
				try
				{
					// The timer is stopped only if this call started it, reporting 1 or 0 for
					// whether a row is current.
					if (command != null && command.cscIsStartTimerCalled && startTimerCalled && _cmdWrapper != null && _cmdWrapper.cscStmt != null)//Monitoring
					{
						_cmdWrapper.cscStmt.EndTimer(false, (_isRead)?1:0);
					}
				}
				catch(Exception e) //Monitoring
				{
					pdApiData1(107, 51, PD_TYPE_STRING, 0, "Monitoring exception");
					ADP.TraceException(e);
				} 
				if ((Connection != null) && bOk) 
				{
					Connection.ReleaseLatchIfConfigured("DB2DataReader.Read");
				}
				pdApiExit1(107, (int)rc, PD_TYPE_BOOL, 0,  (object)_isRead);
			}
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/ReadAsync/*'/>
		public override System.Threading.Tasks.Task<bool> ReadAsync (CancellationToken cancellationToken)
		{
			pdApiEntry(108);
			System.Threading.Tasks.Task<bool> result = null;
			// Read runs synchronously. The token is checked only before it starts, and an
			// exception from Read becomes a faulted task instead of being thrown.
			if (cancellationToken.IsCancellationRequested)
			{
				result = ADP.CreatedTaskWithCancellation<bool> ();
			}
			else
			{
				try
				{
					if (Read ())
					{
						result = ADP.TrueTask;
					}
					else
					{
						result = ADP.FalseTask;
					}
				}
				catch (Exception e)
				{
					result = ADP.CreatedTaskWithException<bool> (e);
				}
			}

			pdApiExit1(108, (result.Status == System.Threading.Tasks.TaskStatus.RanToCompletion) ? Convert.ToInt32(result.Result) : -1, PD_TYPE_BOOL, 0,  (object)_isRead);
			return result;
		}

		internal bool HasKeysForValuesConcurrency
		{
			get 
			{
				// This is specifically for the Dynamic Cursor, which has to retrieve key values in order to place the Where Criteria
				// so that the Dynamic cursor can function properly. 
				if(m_hasKeysForValuesConcurrency == -1)
				{
					// When the column-info descriptor has no keys, the cache stays -1, so the
					// check repeats on each call and returns false.
					if(sqlddDefColInfo.HasKeys)
					{
						m_hasKeysForValuesConcurrency = 1;
						// Check for a key column that doesn't have values suitable for a where clause
						for(int j = FieldCount - 1; j >= 0; j--)
						{
							// One key column that cannot be used in a WHERE clause disqualifies
							// the whole result.
							if(metadata[j].isKeyColumn && !metadata[j].ColumnCanBeUsedInWhereClause)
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

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/Fetch/*'/>
		internal bool Fetch(FetchDirection direction, long offset, out bool isDeleted)
		{
			DB232.RETCODE	rc = DB232.RETCODE.SUCCESS;
			pdFncEntry2(734, PD_TYPE_STRING, 0, direction, PD_TYPE_STRING, 0, offset);
			isDeleted = false;
			try 
			{
				if (IsClosed) 
				{	
					throw DataReaderClosed("Read");
				}

				if((command != null && command.Canceling) || _noMoreResults || IsBehavior(CommandBehavior.SchemaOnly) || !_isRowReturningResult)
				{
					return false;
				}

				if(IsBehavior(CommandBehavior.SingleRow) && _isRead)
				{
					return false;
				}
				// The following code will post the m_iBlockForNRows value into the low-level
				// dataBuffer class.
				if (m_bBlockForNRowsSet)
				{
					m_dataBuffer.BlockForNRows = this.BlockForNRows;
				}
			
				// Absolute positions are 1-based for callers. Example: offset 5 becomes
				// FetchScroll(Absolute, 4, 1).
				switch(direction) 
				{
					case FetchDirection.First:
						_isRead = m_dataBuffer.FetchScroll(FetchType.First, 0, 1);
						break;
					case FetchDirection.Last:
						_isRead = m_dataBuffer.FetchScroll(FetchType.Last, 0, 1);
						break;
					case FetchDirection.Next:
						_isRead = m_dataBuffer.FetchNext();
						break;
					case FetchDirection.Previous:
						_isRead = m_dataBuffer.FetchPrevious();
						break;
					case FetchDirection.Relative:
						_isRead = m_dataBuffer.FetchRelative(offset);
						break;
					case FetchDirection.Absolute:
						_isRead = m_dataBuffer.FetchScroll(FetchType.Absolute, offset - 1, 1);
						break;
				}

				// Only a successful fetch updates m_hasRows here; a failed one leaves it unknown.
				if(m_hasRows == -1 && _isRead) 
				{
					m_hasRows = 1;
				}

				// Loads the row, and when deleted rows are skipped, keeps moving in the same
				// direction until a live row or the end is reached.
				while (_isRead) 
				{
					DB2DataDescriptor odd;
					// Newly inserted rows are described by the buffer's inserted-rows descriptor
					// rather than the output descriptor.
					if (!m_dataBuffer.IsAddedRow) 
					{
						odd = m_dataBuffer.m_outputDD;
					} 
					else 
					{
						odd = m_dataBuffer.InsertedRowsDD;
					}

					m_dataBuffer.IsDeletedRow = false;
					_isRead = m_dataBuffer.GetRowData(m_dataWrappers, odd);
					isDeleted = m_dataBuffer.IsDeletedRow;

					if (! isDeleted) 
					{
						// For a live row, the wrappers are prepared for this cursor type and the
						// loop ends.
						m_dataWrappers.InitForResultSet(m_cursorType);
						break;
					} 
					
					// Forward-style directions move on with FetchNext, and backward ones with
					// FetchPrevious. Absolute follows the sign of the offset.
					if (m_skipDeleted) 
					{
						pdFncData1(734, 95, PD_TYPE_SINT, 0, m_dataBuffer.RowSetSize);
						// For the time being, this only works for one row
						if(m_dataBuffer.RowSetSize != 1) 
						{
							ADP.TraceException(new Exception("Current skip deleted logic only works with rowsetsize == 1"));
						}
						switch(direction) 
						{
							case FetchDirection.First:
							case FetchDirection.Next:
							case FetchDirection.Relative:
								_isRead = m_dataBuffer.FetchNext();
								break;
							case FetchDirection.Absolute:
								if (offset >= 0)
									_isRead = m_dataBuffer.FetchNext();
								else 
								{
									_isRead = m_dataBuffer.FetchPrevious();
								}
								break;
							case FetchDirection.Last:
							case FetchDirection.Previous:
								_isRead = m_dataBuffer.FetchPrevious();
								break;
						} // End switch
					}
					else
					{
						// A deleted row is returned as it is when skipping is off; isDeleted tells
						// the caller.
						break;
					}
				}

				pdFncData1(734, 100, PD_TYPE_BOOL, 0, isDeleted);
				GC.KeepAlive(this);
				return _isRead;
				
			}
			finally
			{
				pdFncExitRC(734, (int)rc);
			}
            
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GuessRowSize/*'/>
		internal int GuessRowSize()
		{
			DB2DataDescriptor odd = null;
			UInt32 uiRowSize = 0;
			// The output descriptor is preferred; the column-info descriptor is used when output
			// is missing.
			if (m_outputDD != null) 
			{
				odd = m_outputDD;
			} 
			else 
			{
				odd = m_colInfoDD;
			}
			if (odd != null) 
			{
				int iMin = odd.numVals;
				for(int i = 0; i < iMin; ++ i) 
				{
					// Each column counts its length plus 3. Example: lengths 10 and 4 give 13 + 7
					// = 20.
					uiRowSize += odd[i].DDlen +3;
				}
			}
			return (int)uiRowSize;
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/FetchPage/*'/>
		internal bool FetchPage(int startRow, int numRows)
		{
			pdFncEntry2(1074, PD_TYPE_SINT, 0, startRow, PD_TYPE_SINT, 0, numRows); 
			pdFncData3(1074, 10, PD_TYPE_SINT, 0, m_hasRows, 
							 PD_TYPE_BOOL, 0, m_bFirstRowRetrieved, 
							 PD_TYPE_BOOL, 0, _isRead);
			// Paging expects a reader on which no row has been fetched yet; any other state is
			// only traced.
			if(m_hasRows != -1 || this.m_bFirstRowRetrieved || this._isRead) 
            { // Debug code to check if the algorithm is not violated:
				ADP.TraceException(new Exception("DB2DataReader not in expected state."));
			}
			bool bSuccess;
			if (m_cursorType != DB2CursorType.ForwardOnly) 
			{
				if (numRows == 0) 
				{	// Determine optimal number of rows. Deal really
					// with the fetch size limit of 32767!
					numRows = 32767 / GuessRowSize();
					// Example: an estimated row size of 20 gives 32767 / 20 = 1638 rows. An
					// estimate above 32767 gives 0, which is raised to 1.
					if (numRows == 0) 
					{
						numRows = 1;
					}
				}

				// Values from the caller are capped at the same limit.
				if (numRows > 32767)
				{
					numRows = 32767;
				}

				bSuccess = m_dataBuffer.FetchPage(startRow, numRows);
			} 
			else 
			{
				// A forward-only cursor cannot jump, so the buffer skips startRow rows instead and
				// numRows is not used.
				bSuccess = m_dataBuffer.SkipRowData(startRow);
			}
			if (bSuccess) 
			{
				// Position to the row.
				m_bFirstRowRetrieved = m_dataBuffer.GetRowData (m_dataWrappers, m_dataBuffer.m_outputDD);
				// _isRead stays false, so the next Read takes the prefetched-row path and returns
				// this row.
				this._isRead = false;
			}
			m_hasRows = (m_bFirstRowRetrieved) ? 1 : 0;
				
			pdFncExit1(1074, 0, PD_TYPE_SINT, 0,  (object)m_hasRows);
			return (m_hasRows > 0);
		}

		internal void FirstResult()
		{
			pdFncEntry(101);

			// Sizes the wrappers to the first result's column count.
			int cols = FieldCount;
			m_dataWrappers.Length = cols;

			// Without result columns, move on to the next result
			if (cols == 0)
			{
				// A first result without columns is skipped by advancing to the next one.
				NextResult();
			}
			else
			{
				_isRowReturningResult = true;
			}
			pdFncExit(101);
		}

		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/NextResult/*'/>
		[System.Security.SecuritySafeCritical]  // auto-generated
		public override bool NextResult() 
		{
			pdApiEntry(102);
			int pcRowCount = -1;
			int pfCursorType = 0;
			int pfCursorConcurrency = 0;
			int iCols = 0;
			DB232.RETCODE	rc = DB232.RETCODE.SUCCESS;
			bool startTimerCalled = false;
			try 
			{
				// Reset before any check, so even a closed or finished reader forgets the cached
				// row state.
				m_hasRows = -1;
			
				if (IsClosed) 
				{
					throw DataReaderClosed("NextResult");
				}

				if(command != null && command.Canceling)
				{
					return false;
				}

				if (_noMoreResults) 
				{
					return false;
				}
                
				// Added this code to reset the fieldNameLookup when NextResult 
				// is called and there is a result set.
				_isRead = false;
				// Names, metadata and schema belong to the previous result and are rebuilt on
				// demand.
				_fieldNameLookup = null;
				metadata = null;
				schemaTable = null;

				// Task 20576: Monitoring - Start Timer just before the next record set (aka result) is created.
				try
				{
					if (command != null && !command.cscIsStartTimerCalled && _cmdWrapper != null && _cmdWrapper.cscStmt != null)//Monitoring
					{
						_cmdWrapper.cscStmt.StartTimer(false);
						startTimerCalled = true;
					}
				}
				catch(Exception e) //Monitoring
				{
					pdApiData1(102, 21, PD_TYPE_STRING, 0, "Monitoring exception");
					ADP.TraceException(e);
				} 

				// Free lob pointers from the previous retrieval.
				FreeLobObjectsList();
				// Resources held by the wrappers for LOB values are released along with the
				// tracked LOB objects.
				m_dataWrappers.DisposeLob();

				// With SingleResult, every remaining result is consumed without building
				// descriptors. The loop ends on the first return code that is neither success nor
				// success-with-info.
				if (IsBehavior (CommandBehavior.SingleResult)) 
				{
						int iExecuted = 0;

						do {
							rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLMoreResults(_stmt);
							if (rc == DB232.RETCODE.SUCCESS) {
								iExecuted ++;
							} else if (rc == DB232.RETCODE.SQL_NEED_DATA) {
								// Deferred input parameters must be sent as soon as SQL_NEED_DATA
								// is reported after SQLExecute or SQLPutData call.
								command.StreamInputParameters (this.commandBehavior, true, false, ref pcRowCount, ref pfCursorType, ref pfCursorConcurrency);
								rc = DB232.RETCODE.SUCCESS;
							}
						} while ((rc == DB232.RETCODE.SUCCESS) || (rc == DB232.RETCODE.SUCCESS_WITH_INFO));


						// When any result was consumed, the command is marked as not prepared.
						if (iExecuted > 0) {
							command.Prepared = false;
						}

				} 
				else 
				{
					// Release the previous SQLDDs because SQLMoreResults will reset them.
					SetDataDescriptors (IntPtr.Zero, IntPtr.Zero);

					// Keeps moving until a result with columns appears or the driver stops
					// reporting success. Results without columns, such as DDL, only add to
					// RecordsAffected.
					do 
					{
						// The behavior and MaxRows go to the native call, which also reports the
						// row count, cursor type and concurrency.
						rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLMoreResultsADONET(
							_stmt, 
							(int)this.commandBehavior, 
							this.m_iMaxRows, 
							out pcRowCount, 
							out pfCursorType, 
							out pfCursorConcurrency); 

						if (rc == DB232.RETCODE.SQL_NEED_DATA) {
							// Deferred input parameters must be sent as soon as SQL_NEED_DATA
							// is reported after SQLExecute or SQLPutData call.
							command.StreamInputParameters (this.commandBehavior, true, false, ref pcRowCount, ref pfCursorType, ref pfCursorConcurrency);
							rc = DB232.RETCODE.SUCCESS;
						}

						if ((rc == DB232.RETCODE.SUCCESS) || (rc == DB232.RETCODE.SUCCESS_WITH_INFO)) 
						{
							//mark the command for execute path
							command.Prepared = false;

							// Must reset SQLDDs because SQLPrepare/SQLExecute as well as SQL
							// proc called via SQLExecDirect create another result set.
							SetDataDescriptors (CLI_SQLDD_KIND.OUTPUT|CLI_SQLDD_KIND.COLINFO);

							// Notify the Command to update DataTable.
							command.ReaderColumnDDInfo = ColumnDDInfo;

							// See if there is any column. If yes, we have to come out of the loop and fetch data.
							iCols = FieldCount;
							m_dataWrappers.Length = iCols;
							m_cursorType = (DB2CursorType)pfCursorType;

							// Bit value 2 of the reported concurrency decides whether the result
							// accepts the internal Set methods.
							if ((pfCursorConcurrency & 2) == 2) 
							{
								this.m_updatable = true;
							} 
							else 
							{
								this.m_updatable = false;
							}

							// update records affected
							if (pcRowCount >= 0) {
								// Counts accumulate across results, so RecordsAffected reports
								// their total.
								this.UpdateRecordsAffected(pcRowCount);
							}
						}

						// iCols keeps the last successful value, so a failed first call leaves the
						// result marked as having no rows.
						if (iCols != 0) {
							_isRowReturningResult = true;
						} else {
							//there are no result columns, i.e. Create Table
							_isRowReturningResult = false;
						}

						// It seems that the rc was SQL_NO_DATA for the last result set.
						if ((rc != DB232.RETCODE.SUCCESS) && (rc != DB232.RETCODE.SUCCESS_WITH_INFO))
							break;
					} while (!_isRowReturningResult);
				} // end else



				// NO_DATA ends the sequence for good: later Read and NextResult calls return false
				// without native calls.
				if (rc == DB232.RETCODE.NO_DATA) 
				{
					_noMoreResults = true;
					GC.KeepAlive(this);
					return false;
				}

				// The buffer is reset for the new cursor type with the same rule as in the
				// constructor.
				m_dataBuffer.Reset (((m_cursorType != DB2CursorType.ForwardOnly)? true : false), ((m_cursorType != DB2CursorType.Keyset)? false : m_skipDeleted));
	          
				// Other failures raise the statement error, except during Dispose, where draining
				// must continue.
				if ((rc != DB232.RETCODE.SUCCESS) && !_isDisposing) 
				{
					Connection.HandleError(_stmt, DB232.SQL_HANDLE.STMT, rc);
				}

				m_bFirstRowRetrieved = false;

				GC.KeepAlive(this);
			}
			finally 
			{
				try
				{
					if (command != null && command.cscIsStartTimerCalled && startTimerCalled && _cmdWrapper != null && _cmdWrapper.cscStmt != null)//Monitoring
					{
						_cmdWrapper.cscStmt.EndTimer(false);
					}
				}
				catch(Exception e) //Monitoring
				{
					pdApiData1(102, 51, PD_TYPE_STRING, 0, "Monitoring exception");
					ADP.TraceException(e);
				} 

				pdApiExitRC (102, (int)rc);
			} // finally
			
			// True only when a further result was positioned.
			if ((rc != DB232.RETCODE.SUCCESS) && (rc != DB232.RETCODE.SUCCESS_WITH_INFO)) 
			{
				return false;
			} 

			return true;
		}

/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/NextResultAsync/*'/>
		public override System.Threading.Tasks.Task<bool> NextResultAsync (CancellationToken cancellationToken)
		{
			pdApiEntry(103);
			System.Threading.Tasks.Task<bool> result = null;

			// Same pattern as ReadAsync: NextResult runs synchronously after a single cancellation
			// check.
			if (cancellationToken.IsCancellationRequested)
			{
				result = ADP.CreatedTaskWithCancellation<bool> ();
			}
			else
			{
				try
				{
					if (NextResult ()) 
					{
						// There is more result to read...
						result = ADP.TrueTask;
					} 
					else 
					{
						// No more results to read...
						result = ADP.FalseTask;
					}
				}
				catch (Exception e) 
				{
					result = ADP.CreatedTaskWithException<bool> (e);
				}
			}
			
			pdApiExit1(103, (result.Status == System.Threading.Tasks.TaskStatus.RanToCompletion) ? Convert.ToInt32(result.Result) : -1, PD_TYPE_BOOL, 0, (object)_isRead);
			return result;
		} 
		#endregion
            
		#region Metadata

		internal bool QuerySchemaForKeyInfo
		{
			set
			{
				// Write-only switch consulted by BuildMetaDataInfo.
				m_bQrySchemaForKeyInfo = value;
			}
		}

        /// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/MetaData/*'/>
		internal MetaData[] MetaData
		{
			get 
			{
				// Metadata is built on first access and cached until NextResult or Dispose clears
				// it.
				if (metadata == null) 
				{
					BuildMetaDataInfo();
				}
				return metadata;
			}
		}

		internal DB2DataDescriptor ColumnDDInfo
		{
			// Raw column-info descriptor, which may be null. NextResult passes it to the command
			// after each new result.
			get { return m_colInfoDD; }
		}

		/// <remarks>
		/// Builds basic metadata for a result set.
		/// </remarks>
		internal unsafe void BuildMetaDataInfo()
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong tid = 0;
			if (bTrace)
				DB2Trace.PDEntry(446824552u);
			// The column-info descriptor drives the metadata; a missing descriptor throws
			// DataReaderNoData here.
			DB2DataDescriptor sqldd = this.sqlddDefColInfo;
			int j = (int) sqldd.numVals;
				
			// set up the metadata as we read data
			MetaData[] metaDataInfo = new MetaData[j];

			Hashtable baseTableInfo;
			bool needKeyInfo = IsBehavior(CommandBehavior.KeyInfo);
			bool foundkey = false;

			// The base-table map exists only under KeyInfo and is used only inside that branch.
			if (needKeyInfo)
				baseTableInfo = new Hashtable();
			else
				baseTableInfo = null;

			for (int i = 0; i < j; i++)
			{
				DDEntry dde = sqldd[i];
				DDTypeInfo ddTypeInfo = DB2DataDescriptor.GetDDTypeInfo(dde.DDtype);
				MetaData targetMetaData = new MetaData();
				targetMetaData.ordinal = i;
				// The type map takes the descriptor type, its length and the connection.
				targetMetaData.typemap = TypeMap.FromDDType((DDTypes)dde.DDtype, dde.DDlen, command._connection);
				//dbg586644: XML DDLen is 0, so it blows up when calling isLong on the same column.  Setting size to MAX for xml
				if (!dde.IsXml)
					targetMetaData.size = (int)dde.DDlen;
				else
					targetMetaData.size = Int32.MaxValue;

				// For string columns the length serves as precision, with scale 0.
				if (ddTypeInfo.DataType == typeof(string))
				{
					targetMetaData.precision = (short)dde.DDlen;
					targetMetaData.scale  = 0;
				}
				else if (ddTypeInfo.DB2Type == DB2Type.Decimal)
				{ // DDlen's top 2 bytes have precision and scale
#pragma warning disable 618
					uint ddLen = dde.DDlen;
#pragma warning restore 618
					unsafe
					{
						// Example: DDlen 0x020A0000 read on a little-endian machine gives
						// precision 0x0A = 10 and scale 2.
						byte* pddLen = (byte*)&ddLen;
						targetMetaData.precision = *(pddLen+2);
						targetMetaData.scale = *(pddLen+3);
					}
				}
				else if (ddTypeInfo.DB2Type == DB2Type.DecimalFloat) 
					targetMetaData.precision = ((dde.DDlen == 8) ? (short)16 : (short)34);
				else
				{
					// All other types take the fixed precision and scale from the type table.
					targetMetaData.precision = ddTypeInfo.Precision;
					targetMetaData.scale = ddTypeInfo.Scale;
				}
				targetMetaData.isAutoIncrement = dde.GeneratedColumn > 1; // identity vs db2_generated
				// Example: GeneratedColumn 1 makes a column read-only but not auto-increment; 2 or
				// more makes it both.
				targetMetaData.isReadOnly      = dde.GeneratedColumn > 0;
				// An odd type code marks a nullable column; GetDataTypeName's type table is looked
				// up with the same code.
				if ((dde.DDtype & 0x1) != 0)
					targetMetaData.isNullable = true;
				else
					targetMetaData.isNullable = false;
				// Long-ness comes from the type table, not from the stored size.
				targetMetaData.isLong = ddTypeInfo.IsLong();
				targetMetaData.isIdentity = dde.IsIdentityColumn;
				/*Moving the below call as base info is not needed for IsLong. So fixes V8. Defect 109803.*/
				if (IsBehavior(CommandBehavior.KeyInfo))
				{   
					// Base names come from the descriptor when it knows the base table. Otherwise
					// each is queried per column with HANDLER.IGNORE, so a failure leaves it null
					// instead of throwing.
					if (null != dde.BaseTableOrProcName)
					{
						// get schemaName, catalogName, baseTableName, baseColumnName
						targetMetaData.baseSchemaName = dde.Schema;
						targetMetaData.baseCatalogName = dde.Catalog;
						targetMetaData.baseColumnName = dde.BaseColumnName;
						targetMetaData.baseTableName = dde.BaseTableOrProcName;

						// A key member found in the descriptor is also marked unique and stops the
						// catalog lookup below.
						if (dde.KeyMember)
						{   // Key col
							foundkey = true;
							targetMetaData.isKeyColumn = true;
							targetMetaData.isUnique = true;
						}
					}
					else
					{
						// Fix to fail gracefully: Defect 91413 (view in set-op (i.e. union)). 
						// When colattrib calls fail make it pseduo failure.
						targetMetaData.baseSchemaName = GetColAttributeStr(i, DB232.SQL_DESC.COLUMN_OWNER_NAME, DB232.HANDLER.IGNORE);
						targetMetaData.baseCatalogName = GetColAttributeStr(i, DB232.SQL_DESC.COLUMN_CATALOG_NAME, DB232.HANDLER.IGNORE);
						targetMetaData.baseTableName = GetColAttributeStr(i, DB232.SQL_DESC.BASE_TABLE_NAME, DB232.HANDLER.IGNORE);
						targetMetaData.baseColumnName = GetColAttributeStr(i, DB232.SQL_DESC.BASE_COLUMN_NAME, DB232.HANDLER.IGNORE);
					}
					//Treat " as a special char for quoted identifiers
					if (null != targetMetaData.baseColumnName && targetMetaData.baseColumnName[0] == '\"' && 
						targetMetaData.baseColumnName[targetMetaData.baseColumnName.Length-1] == '\"')
						targetMetaData.baseColumnName = targetMetaData.baseColumnName.Substring(1,targetMetaData.baseColumnName.Length-2);
					// Quoted table names are unwrapped the same way as column names, e.g. "\"My
					// Tab\"" becomes My Tab. Each schema.table is recorded once with the first
					// ordinal that uses it; for example, columns 0 and 2 from S.T give the single
					// entry S.T -> 0.
					if (null != targetMetaData.baseTableName)
					{
						//Treat '"' as a special char for quoted identifiers
						if (targetMetaData.baseTableName[0] == '\"' && 
							targetMetaData.baseTableName[targetMetaData.baseTableName.Length-1] == '\"')
							targetMetaData.baseTableName = targetMetaData.baseTableName.Substring(1,targetMetaData.baseTableName.Length-2);
						string tabName = targetMetaData.baseSchemaName + "." + targetMetaData.baseTableName;
						if (!baseTableInfo.Contains(tabName))
							baseTableInfo.Add(tabName, i);
					}
				} // keyinfo
				metaDataInfo[i] = targetMetaData;
			} // for each column

			metadata = metaDataInfo;
			// The catalog lookup runs only under KeyInfo, when the descriptors marked no key and
			// QuerySchemaForKeyInfo was not turned off.
			if (IsBehavior(CommandBehavior.KeyInfo) && !foundkey && m_bQrySchemaForKeyInfo)
			{
				// Each distinct base table is queried with the schema and table names stored on
				// its first column.
				if (baseTableInfo != null && baseTableInfo.Count > 0)
				{
						foreach (DictionaryEntry item in baseTableInfo) 
							RetrieveKeyInfo(needKeyInfo, metaDataInfo[(int)item.Value].baseSchemaName,
								metaDataInfo[(int)item.Value].baseTableName);
				} // in case only expressions are in select list.
				else
				{
					// When no column knows its base table, the name is parsed from the command
					// text and assigned to every column that lacks one.
					string tableName = GetTableNameFromCommandText();
					if (tableName != null && !(tableName == string.Empty))
					{
						if (bTrace)
							DB2Trace.PDData1(446824552u, 200u, 5u, 0, tableName);
						SetBaseTableNames(tableName);
						RetrieveKeyInfo(needKeyInfo, null, tableName);
					}
				}
			} // remaining column info       
			if (bTrace)
				DB2Trace.PDExit(446824552u, 0, tid);
		}

		private DataTable NewSchemaTable()
		{
			// GetSchemaTable looks these columns up by name, so a rename here must also be made
			// there. MinimumCapacity reserves one row per result column.
			DataTable table = new DataTable("SchemaTable");
			table.MinimumCapacity = FieldCount;

			DataColumnCollection Columns = table.Columns;
			Columns.Add(new DataColumn("ColumnName", typeof(String)));
			Columns.Add(new DataColumn("ColumnOrdinal", typeof(Int32)));
			Columns.Add(new DataColumn("ColumnSize", typeof(Int32)));
			Columns.Add(new DataColumn("NumericPrecision", typeof(Int16)));				
			Columns.Add(new DataColumn("NumericScale", typeof(Int16)));
			Columns.Add(new DataColumn("DataType", typeof(Object)));
			Columns.Add(new DataColumn("ProviderType", typeof(Int32)));
			Columns.Add(new DataColumn("IsLong", typeof(Boolean)));
			Columns.Add(new DataColumn("AllowDBNull", typeof(Boolean))); 
			Columns.Add(new DataColumn("IsReadOnly", typeof(Boolean)));
			Columns.Add(new DataColumn("IsRowVersion", typeof(Boolean)));
			Columns.Add(new DataColumn("IsUnique", typeof(Boolean)));
			Columns.Add(new DataColumn("IsKey", typeof(Boolean)));			
			Columns.Add(new DataColumn("IsAutoIncrement", typeof(Boolean)));
			Columns.Add(new DataColumn("BaseSchemaName", typeof(String)));
			Columns.Add(new DataColumn("BaseCatalogName", typeof(String)));
			Columns.Add(new DataColumn("BaseTableName", typeof(String)));
			Columns.Add(new DataColumn("BaseColumnName", typeof(String)));
			Columns.Add(new DataColumn("OptLock", typeof(Byte)));

			return table; 
		}
	
		/// <include file='docs/DB2DataReader.xml' path='docs/DB2DataReader/Method/GetSchemaTable/*'/>
		public override DataTable GetSchemaTable() 
		{
			// Task 23363 trace
			pdApiEntry(252);
			
			if (IsClosed) 
			{
				throw DataReaderClosed("GetSchemaTable");
			}

			// Returns null rather than throwing when the results are exhausted.
			if (_noMoreResults) 
			{
				return null; 
			}

			// A statement without result columns also gets null.
			if (m_sqlddPrefOutput == null || m_sqlddPrefOutput.numVals == 0) 
			{ // Many DB2 statements do not have a result set.
				return null; 
			}
			
			// The table is cached per result, so repeated calls return the same instance.
			if (schemaTable != null)
			{
				return schemaTable;			
			}

			DataTable table = NewSchemaTable();

			// Metadata is needed for every row below, so it is built here if it is missing.
			if (metadata == null) 
			{
				BuildMetaDataInfo();
			}

			// column
			DataColumn ColumnName = table.Columns["ColumnName"];
			DataColumn ColumnOrdinal = table.Columns["ColumnOrdinal"];
			DataColumn ColumnSize = table.Columns["ColumnSize"];
			DataColumn NumericPrecision = table.Columns["NumericPrecision"];
			DataColumn NumericScale = table.Columns["NumericScale"];
			DataColumn DataType = table.Columns["DataType"];
			DataColumn ProviderType = table.Columns["ProviderType"];
			DataColumn IsLong = table.Columns["IsLong"];
			DataColumn AllowDBNull = table.Columns["AllowDBNull"];
			DataColumn IsReadOnly = table.Columns["IsReadOnly"];
			DataColumn IsRowVersion = table.Columns["IsRowVersion"];
			DataColumn IsUnique = table.Columns["IsUnique"];
			DataColumn IsKey = table.Columns["IsKey"];
			DataColumn IsAutoIncrement = table.Columns["IsAutoIncrement"];
			DataColumn BaseSchemaName = table.Columns["BaseSchemaName"];
			DataColumn BaseCatalogName = table.Columns["BaseCatalogName"];
			DataColumn BaseTableName = table.Columns["BaseTableName"];
			DataColumn BaseColumnName = table.Columns["BaseColumnName"];
			DataColumn OptLock = table.Columns["OptLock"];

			// Task 23363 trace
			int iFieldCount = FieldCount;
			
			pdApiData1(252, 10, PD_TYPE_SINT, 0, iFieldCount);
			
			for (int i = 0; i < iFieldCount; ++i)
			{
				// Each row is filled from the cached metadata and descriptors of column i.
				MetaData meta = metadata[i];
				DataRow row = table.NewRow();
                row[ColumnName] = GetName(i);
                row[ColumnOrdinal] = i;
                row[ColumnSize] = meta.size;
                row[NumericPrecision] = meta.precision;
                row[NumericScale] = meta.scale;
                // As in GetFieldType, only Boolean, String and Byte overrides are allowed; any
                // other code throws.
                if (OverrideColumnReturnTypes != null && OverrideColumnReturnTypes.ContainsKey(i))
                {
                	switch (OverrideColumnReturnTypes[i])
					{
						case TypeCode.Boolean:
							row[DataType] = typeof(bool);
							break;
						case TypeCode.String:
							row[DataType] = typeof(string);
							break;
						case TypeCode.Byte:
							row[DataType] = typeof(byte);
							break;
						default:
							// Task 23363 trace
							pdApiData1(252, 11, PD_TYPE_SINT, 0, i);
							throw ADP.InvalidOperation ();
					}
                }
                else
                {
                row[DataType] = meta.typemap._type;
                }
                // The provider type is the type map's own value, whether or not an override
                // applies.
                row[ProviderType] = meta.typemap._db2Type;
                row[IsLong] = (object)meta.isLong;
                row[AllowDBNull] = meta.isNullable;
                // High-precision columns are reported as read-only when the command's fit mode is
                // WithTruncate.
                if (sqlddDefOutput[i].IsHighPrecisionType && (command.eFitHighPrecisionType == CS_FitHighPrecisionType.WithTruncate))
                {
                    row[IsReadOnly] = true;
                }
                else
                {
                    row[IsReadOnly] = meta.isReadOnly;
                }
                row[IsRowVersion] = meta.isRowVersion;
                row[IsUnique] = meta.isUnique;
                row[IsKey] = meta.isKeyColumn;
                row[IsAutoIncrement] = meta.isAutoIncrement;
                row[BaseSchemaName] = meta.baseSchemaName;
                row[BaseCatalogName] = meta.baseCatalogName;
                row[BaseTableName] = meta.baseTableName;
                row[BaseColumnName] = meta.baseColumnName;
                row[OptLock] = meta.optLock;
                table.Rows.Add(row);
                // AcceptChanges leaves each added row in the Unchanged state.
                row.AcceptChanges();
			}
			// The table is cached only after every row was added, so an exception in the loop
			// leaves no partial cache.
			schemaTable = table;
			
			// Task 23363 trace
			pdApiExit(252);

			return table;
		}

		[System.Security.SecuritySafeCritical]  // auto-generated
		internal void RetrieveKeyInfo (bool needkeyinfo, String schemaName, String tableName)
		{
			pdFncEntry(104);
			
			DB232.RETCODE rc;
			String columnname;
			int totkeys = 0;
			int colength = 0;

			// Without a key-info statement, which exists only for KeyInfo executions, no catalog
			// calls are made.
			if (IntPtr.Zero == _keyinfostmt) 
			{
				return;
			}

			pdFncData1 (104, 10, PD_TYPE_SINT, 0,  (object)_buffer.Length);
			
			// The layout below needs a 256-byte name area plus a 4-byte length at offset 256. A
			// smaller buffer is only traced.
			if (_buffer.Length < 264)
			{
				ADP.TraceException(new Exception ("Native buffer to small (_buffer.Length < 256)")); // 2 * 128 + 4
			}
			
			// The name is written at the start of the buffer and its byte length at offset 256.
			IntPtr colname = _buffer.Ptr;
			IntPtr colnameoffset = ADP.IntPtrOffset (_buffer.Ptr, 256);
			bool indexregular = true;

			if (needkeyinfo) 
			{
				// Lists the primary key columns of the given schema and table.
				rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLPrimaryKeysW(_keyinfostmt, null, 0, schemaName, -3, tableName, -3);

				if ((rc == DB232.RETCODE.SUCCESS) || (rc == DB232.RETCODE.SUCCESS_WITH_INFO)) 
				{
					// One slot per result column, all initialised to -1 before the fetch.
					int[] keyindices = new int[this.FieldCount];
					int i = 0;

					for (; i < FieldCount; ++ i) 
					{
						keyindices[i] = -1;
					}

					Marshal.WriteInt16(colname, (Int16)0);
                    // The result column read as the key column name is bound to the name area,
                    // with its length written to the offset slot.
                    rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 4, -8, colname, 256, colnameoffset);

					// Each fetched row is one key column.
					while (UnsafeNativeMethods.DB232.SQLFetch(_keyinfostmt) == 0) 
					{
						colength = Marshal.ReadInt32(colnameoffset);
						// The reported length is in bytes, so half of it is the character count.
						columnname = Marshal.PtrToStringUni(colname, (colength/2));
						totkeys ++;
						int k = -1;
						try 
						{
							// The lookup throws when the name matches no result column. One
							// unmatched key column makes the key set irregular, and then no column
							// is flagged as key.
							k = GetOrdinalFromBaseColName (columnname, tableName);
							keyindices[totkeys-1] = k;
						} 
						catch 
						{
							indexregular = false;
						}
						
						// Matched columns pick up the table and column names if they had none.
						if (k != -1) 
						{
							MetaData curmetadata = metadata[k];
							if (curmetadata.baseTableName == null) 
							{
								curmetadata.baseTableName = tableName;
							}
							if (curmetadata.baseColumnName == null) 
							{
								curmetadata.baseColumnName = columnname;
							}
						}
					}

					// Example: a two-column key that maps fully marks both columns as keys but
					// neither as unique; a single mapped key column is also unique.
					if (indexregular) 
					{
						for (i = 0; i < totkeys; ++ i) 
						{
							MetaData metaPerKeyCol = metadata[keyindices[i]];

							metaPerKeyCol.isKeyColumn = true;
							if (totkeys == 1)
								metaPerKeyCol.isUnique = true;
						}
					}

					UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 2);	// 2 = FREESTMT_SQL_UNBIND
				} // end if success

				// With no primary key rows, the statement is advanced and unique indexes from the
				// statistics call are tried instead.
				if (totkeys == 0) 
				{
					UnsafeNativeMethods.DB232.SQLMoreResults(_keyinfostmt);
					RetrieveKeyInfoFromStatistics(schemaName, tableName);
				}

				// The statement is advanced once more before the special-columns query reuses it.
				UnsafeNativeMethods.DB232.SQLMoreResults(_keyinfostmt);
			}

			// Row-identifying columns are listed next. Each one that maps to a result column is
			// flagged as a row version.
			rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLSpecialColumnsW(_keyinfostmt, 2, null, 0, schemaName, -3, tableName, -3, 2, 0);
										  
			if ((rc == DB232.RETCODE.SUCCESS) || (rc == DB232.RETCODE.SUCCESS_WITH_INFO)) 
			{
                Marshal.WriteInt16(colname, (Int16)0);
                // Here the name comes from result column 2, with the same buffer layout.
                rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 2, -8, colname, 256, colnameoffset);

				while (UnsafeNativeMethods.DB232.SQLFetch(_keyinfostmt) == 0) 
				{
					colength = Marshal.ReadInt32(colnameoffset);
					columnname = Marshal.PtrToStringUni(colname, (colength/2));
					int k = -1;
				
					try 
					{
						// This lookup is not restricted to a table name.
						k = GetOrdinalFromBaseColName (columnname);
					} 
					catch 
					{ // a column that cannot be matched to the result columns is ignored
					}

					if (k != -1) 
					{
						// A row-version column also gets a base column name if it had none.
						metadata[k].isRowVersion = true;
						if (metadata[k].baseColumnName == null) 
						{
							metadata[k].baseColumnName = columnname;
						}
					}
				}

				UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 2);	// 2 = FREESTMT_SQL_UNBIND
				rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLMoreResults(_keyinfostmt);
			}

			GC.KeepAlive(this);
			pdFncExit(104);
		}

		// This routine handles the cases where SQLPrimaryKeys returns no rows.  In that case
		// we attempt to use SQLStatistics to determine the unique index, and use that index
		// for the key information.  This in theory covered unique columns and multiple column
		// primary keys.
		[System.Security.SecuritySafeCritical]  // auto-generated
		internal void RetrieveKeyInfoFromStatistics (String schemaName, String tableName) 
		{
			DB232.RETCODE rc;
			String columnname = String.Empty;
			String idxname = String.Empty;
			String curidxname = String.Empty;
			int[] keyindices = new int[16]; //Statistics guarantees at most 16 columns in an index
			int[] keyindicesfinal = new int[16];
			int finalkeys = 0;
			int totkeys = 0;
			bool indexregular = false;

			int keylength, curkeylength=0;
			int colength = 0;
			// Requests the unique indexes of the table; the last two arguments select them.
			rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLStatisticsW(_keyinfostmt, null, 0, schemaName, -3, tableName, -3, 0, 1);
		
			// On failure the call is retried with only the part of the name after the last dot. A
			// second failure leaves the metadata untouched.
			if (rc != DB232.RETCODE.SUCCESS) 
			{
				tableName = GetTableNameFromQualifiedName (tableName);
				if (tableName != null) 
				{
					rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLStatisticsW(_keyinfostmt, null, 0, schemaName, -3, tableName, -3, 0, 1);
				}
				
				if (rc != DB232.RETCODE.SUCCESS) 
				{
					GC.KeepAlive(this);	
					return;
				}
			}
			
			// The layout is two 256-byte string areas followed by length and value slots at
			// offsets 512, 520, 528 and 536, so 544 bytes are needed.
			if (_buffer.Length < 544) 
			{
				ADP.TraceException(new Exception ("Native buffer to small (_buffer.Length < 544)")); // 4 * 128 + 4 * 4
			}

			// The variable names do not match their contents; the comment before the fetch loop
			// lists which column goes where.
			IntPtr idxnm = _buffer.Ptr;
			IntPtr colnm = ADP.IntPtrOffset( _buffer.Ptr, 256);
			IntPtr idxnmoffset = ADP.IntPtrOffset (_buffer.Ptr, 512);
			IntPtr colnameoffset = ADP.IntPtrOffset (_buffer.Ptr, 512+8);
			IntPtr seqoffset = ADP.IntPtrOffset (_buffer.Ptr, 512+16);
			IntPtr colnmoffset = ADP.IntPtrOffset (_buffer.Ptr, 512+24);

			Marshal.WriteInt16((IntPtr)colnm, (Int16)0);
			rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 6, -8, colnm, 256, colnameoffset);
			rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 8, -15, idxnmoffset, 4, seqoffset);
			Marshal.WriteInt16((IntPtr)idxnmoffset, (Int16)0);
			rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLBindCol(_keyinfostmt, 9, -8, idxnm, 256, colnmoffset);

			// Column 6 (index name) is bound to colnm, column 8 (ordinal position) to idxnmoffset,
			// column 9 (column name) to idxnm.
			while (UnsafeNativeMethods.DB232.SQLFetch(_keyinfostmt) == 0) 
			{
				// Rows that report a length of -1 for the index name are ignored.
				keylength = Marshal.ReadInt32(colnameoffset);
					
				if (keylength != -1)
				{
					colength = Marshal.ReadInt32(colnmoffset);
					columnname = Marshal.PtrToStringUni(idxnm, (colength/2));
					idxname = Marshal.PtrToStringUni(colnm, (keylength/2));
					curkeylength = Marshal.ReadInt16(idxnmoffset);

					// An index's rows arrive in ordinal order. SameIndexColumn accepts a row only
					// if it continues the current index.
					if (SameIndexColumn (curidxname, idxname, curkeylength, totkeys)) 
					{
						// Once an index has an unmatched column it is marked irregular, and its
						// remaining rows are ignored.
						if (! indexregular) 
						{
							int k = -1;
							try 
							{
								k = GetOrdinalFromBaseColName (columnname, tableName);
							}
							catch 
							{
							}

							// A column that maps to no result column makes this index unusable as
							// a key.
							if (k == -1) 
							{
								indexregular = true;
							}
							else if (totkeys < 16) 
							{
								// An index longer than 16 columns also counts as unusable.
								keyindices[totkeys++] = k;
							} 
							else 
							{
								indexregular = true;
							}
						}
					} 
					else 
					{
						// A new index starts: keep the previous one if it is the shortest usable so far
						if (!indexregular && totkeys != 0) 
						{
							// Keeps the shortest fully matched index seen so far. Example: index A
							// on (X, Y) followed by index B on (Z) leaves B as the key.
							if (finalkeys == 0 || finalkeys > totkeys) 
							{
								finalkeys = totkeys;
								for (int j = 0; j < totkeys; j++) 
								{
									keyindicesfinal[j] = keyindices[j];
								}
							}
						}
						// Starts collecting the new index from its first row.
						totkeys = 0;
						curidxname = idxname;
						indexregular = false;
						int k = -1;
						try 
						{
							k = GetOrdinalFromBaseColName (columnname, tableName);
						} 
						catch 
						{
						}

						if (k == -1) 
						{
							indexregular = true;
						} 
						else 
						{
							keyindices[totkeys++] = k;
						}
					}
				}
			}

			// The last index has no following row to close it, so it is compared here.
			if (!indexregular && totkeys != 0) 
			{
				if (finalkeys == 0 || finalkeys > totkeys) 
				{
					finalkeys = totkeys;
					for (int j = 0; j < totkeys; j++) 
					{
						keyindicesfinal[j] = keyindices[j];
					}
				}
			}

			// Nothing is marked when no index mapped fully.
			if (finalkeys != 0) 
			{
				for (int j = 0; j < finalkeys; j++) 
				{
					MetaData metaPerKeyCol = metadata[keyindicesfinal[j]];
	
					// A single nullable column is not flagged as a key, though it is still marked
					// unique. Multi-column indexes flag every column.
					if (!(metaPerKeyCol.isNullable) || finalkeys > 1) 
					{
						metaPerKeyCol.isKeyColumn = true;
					}

					// Uniqueness is set only for single-column indexes.
					if (finalkeys == 1) 
					{
						metaPerKeyCol.isUnique = true;
					}
					if (metaPerKeyCol.baseTableName == null) 
					{
						metaPerKeyCol.baseTableName = tableName;
					}
					if (metaPerKeyCol.baseColumnName == null) 
					{
						metaPerKeyCol.baseColumnName = columnname;
					}
				}
			}

			UnsafeNativeMethods.DB232.SQLFreeStmt(_keyinfostmt, 2);	// 2 = FREESTMT_SQL_UNBIND
			GC.KeepAlive(this);
			return;
		}

		internal static bool SameIndexColumn (String currentindexname, String indexname, int ordinal, int ncols) 
		{
			// Example: the current index IX1 with 2 columns collected accepts a row of IX1 with
			// ordinal 3, but not ordinal 4 or a row of IX2. An empty current name, as at the
			// start, always begins a new index.
			if (currentindexname.Length == 0)
				return false;

			if ((currentindexname == indexname) && (ordinal == (ncols+1)))
				return true;
				

			return false;
		}

		internal int GetOrdinalFromBaseColName (String columnname) 
		{
			return GetOrdinalFromBaseColName (columnname, String.Empty);
		}

		internal int GetOrdinalFromBaseColName (String columnname, String tableName)
		{
			// An empty name returns -1 without searching.
			if (columnname.Length == 0)
				return -1;

			// Base column names are searched before the result column names, and only when
			// metadata exists.
			if (metadata != null) 
			{
				int iMin = FieldCount;
				int i = 0;

				for (; i < iMin; i++) 
				{
					if ((metadata[i].baseColumnName != null) && (columnname == metadata[i].baseColumnName)) 
					{
						if (tableName.Length > 0) 
						{ // return the ordinal of the first column with the requested base column name
							if (tableName == metadata[i].baseTableName) 
							{
								return i;
							}
						}
						else
						{ 
							return i;
						}
					}
				}
			}
			// Falls back to the result column names. GetOrdinal throws for an unknown name, which
			// the callers in this file catch.
			return GetOrdinal (columnname);
		}

		internal String GetTableNameFromCommandText()
		{
			// Without a command there is no text to parse.
			if (command == null) 
			{
				return null;
			}

			// For TableDirect commands the command text itself is the table name.
			if (command.CommandType == CommandType.TableDirect) 
			{
				return command.CommandText;
			}

			String sqltext = command.CommandText;
			if (sqltext.Length == 0) 
			{
				return null;
			}

			// Keywords are found through CStringTokenizer, which is given the whole command text.
			CStringTokenizer tokenizer = new CStringTokenizer();
			tokenizer.Statement = sqltext;
			int idx; // start index
      
			// The table name starts after FROM for queries and deletes, after INTO for inserts,
			// and right after the keyword for updates. Any other statement gives null.
			if (tokenizer.StartsWith ("select", true)) 
			{
				idx = tokenizer.FindTokenIndex ("from", true);
			} 
			else 
			{
				// A statement that contains SELECT further on takes the table from that select's
				// FROM.
				idx = tokenizer.FindTokenIndex ("select", true);
				if (idx != -1) 
				{
					idx = tokenizer.FindTokenIndex ("from", true);
				}
				else if (tokenizer.StartsWith ("insert", true)) 
				{
					idx = tokenizer.FindTokenIndex ("into", true);
				}
				else if (tokenizer.StartsWith ("update", true)) 
				{
					// For UPDATE the tokenizer already stands after the keyword.
					idx = tokenizer.CurrentPosition;
				}
				else if (tokenizer.StartsWith ("delete", true)) 
				{
					idx = tokenizer.FindTokenIndex ("from", true);
				} 
				else 
				{
					return null;
				}
			}

			// A missing keyword gives null instead of a guess.
			if (idx == -1) 
			{
				return null;
			}

			bool bUpperIt = true;
			String token = tokenizer.NextToken();// the first token of table name
			if (token == "{")
			{ // detect the {oj of vendor escape sequence
				token = tokenizer.NextToken();
				if (token == "oj")
				{
					token = tokenizer.NextToken();
				}
				bUpperIt = false;
			}
			if (token == "\"") {
				// in quote table name. don't upper case
				String strQuotedToken = tokenizer.NextToken();
				StringBuilder sb = new StringBuilder();
				while(strQuotedToken != null && strQuotedToken != "\"") {
					sb.Append(strQuotedToken);
					strQuotedToken = tokenizer.NextToken(); 
				}
				token = sb.ToString();
				bUpperIt = false;
			}

			if (bUpperIt) 
			{   // convert to upper-case if not in vendor { } nor quote " "
				// Example: "select a from emp" yields EMP, while a quoted name or one inside an
				// escape keeps its case.
				token = token.ToUpperInvariant();
			}

			return token.ToString();
		}

		internal void SetBaseTableNames (String tabname)
		{
			// Only columns without a base table name are filled in; existing names are kept.
			int i = 0;
			int j = metadata.Length;
			for(; i < j; i++) 
			{
				if (metadata[i].baseTableName == null) 
				{
					metadata[i].baseTableName = tabname;
				}
			}
		}

		internal String GetBaseTableName (int ordinal)
		{
			// Building the metadata here turns on KeyInfo in commandBehavior for the rest of the
			// reader's life, so the base names are looked up.
			if (metadata == null) 
			{
				// The same forced KeyInfo applies to the quoted variant below.
				commandBehavior = commandBehavior|CommandBehavior.KeyInfo;
				BuildMetaDataInfo();
			}
			if (metadata != null) 
			{
				return metadata[ordinal].baseTableName;
			}
			return null;
		}

		internal String GetQuotedQualifiedBaseTableName(int ordinal)
		{
			if (metadata == null) 
			{
				commandBehavior = commandBehavior|CommandBehavior.KeyInfo;
				BuildMetaDataInfo();
			}
			if (metadata != null) 
			{
				String schemaIdQualifier;

				// Example: schema ADMIN and table My"T give "ADMIN"."My""T". Embedded quotes are
				// doubled, and without a schema only the quoted table is returned.
				if (metadata[ordinal].baseSchemaName != null && metadata[ordinal].baseSchemaName.Length > 0)
				{
					schemaIdQualifier = String.Format("\"{0}\".", metadata[ordinal].baseSchemaName.Replace("\"", "\"\""));
				}
				else
				{
					schemaIdQualifier = String.Empty;
				}
				String tableIdentifier = metadata[ordinal].baseTableName;
				if (tableIdentifier != null)
				{
					tableIdentifier = tableIdentifier.Replace("\"", "\"\"");
				}
				// A null table name formats as an empty quoted identifier.
				return String.Format("{0}\"{1}\"", schemaIdQualifier, tableIdentifier);
			}
			return null;
		}

		internal static String GetTableNameFromQualifiedName (String QualifiedName) 
		{
			// Example: "SCH.TAB" gives "TAB" and "A.B.C" gives "C". A name without a dot, or an
			// empty or null one, gives null.
			if (QualifiedName == null || QualifiedName.Length == 0) 
			{
				return null;
			}
			
			int index = QualifiedName.LastIndexOf('.');
			if (index != -1 && index < QualifiedName.Length) 
			{
				return QualifiedName.Remove(0, index+1);
			} 
			else 
			{
				return null;
			}
		}

		#endregion

        //###########################################################################
        //======================== ECF/PD Macros Support ========================
        //###########################################################################
		internal static uint ECF_ID_CAT_INTERNAL_API =                             (2);
		internal static uint ECF_ID_CAT_EXTERNAL_API =                             (3);
		internal static uint PROD_DB2 =                                            (3);
		internal static uint SQLT_NMP =                                           (84);
		/// <summary>
		/// These shift values equal the literals written in ECF_ID_PACK below.
		/// </summary>
		internal static uint ECF_ID_CAT_SHIFT =                                   (16);
		internal static uint ECF_ID_COMP_SHIFT =                                  (19);
		internal static uint ECF_ID_PROD_SHIFT =                                  (27);
		//
		internal static uint PD_TYPE_BOOL =                                       (34);
		/// <summary>
		/// Type tags passed with each traced value, telling the trace call how the value is given.
		/// </summary>
		internal static uint PD_TYPE_STRING =                                      (6);
		internal static uint PD_TYPE_SINT =                                       (13);
		internal static uint PD_TYPE_UINT =                                        (3);
		internal static uint PD_TYPE_PTR =                                         (1);
		internal static uint PD_TYPE_HEXDUMP =                                     (4);
		internal static uint PD_TYPE_DECIMAL =                                    (35);
		internal static uint PD_TYPE_NMP_CONNECTIONSTRING  =               (178257923);
		//###########################################################################

		//###########################################################################
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
		{
			// Packs the parts into one id. Example: NMP_API_ID(1490) = 1490 | 3<<16 | 84<<19 |
			// 3<<27 = 446891474.
			return func           |
				   (cat  << 16) | 
				   (comp << 19) |
				   (prod << 27);
		}

        /// <summary>
        /// API and internal ids differ only in the category field, 3 versus 2.
        /// </summary>
        internal static uint NMP_API_ID(uint fnc) { return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc); }
        internal static uint NMP_FNC_ID(uint fnc) { return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc); }


		/// <summary>
		/// The pdApi* helpers trace with the API id. Their exit forms pass a zero handle and the
		/// given return code.
		/// </summary>
		internal static void pdApiEntry(uint fnc)                          { DB2Trace.PDEntry(NMP_API_ID(fnc)); }
		internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1) { DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1); }
		internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, UInt32 t2, int s2, object d2) { DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2); }
		internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3) { DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3); }
		internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4) { DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4); }
		internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5) { DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5); }
		internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5, UInt32 t6, int s6, object d6, UInt32 t7, int s7, object d7) { DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7); }

		/// <summary>
		/// Every exit helper passes 0 as the handle argument.
		/// </summary>
		internal static void pdApiExit(uint fnc)                           { UInt64 ecH=((UInt64)0); DB2Trace.PDExit(NMP_API_ID(fnc), 0, ecH); }
		internal static void pdApiExitRC(uint fnc,int rc)                  { UInt64 ecH=((UInt64)0); DB2Trace.PDExit(NMP_API_ID(fnc), rc, ecH); }
		internal static void pdApiExit1(uint fnc,int rc,uint t1,int s1, object d1) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit1(NMP_API_ID(fnc), rc, ecH, t1,s1,d1); }
		internal static void pdApiExit2(uint fnc,int rc,uint t1,int s1, object d1, uint t2, int s2, object d2) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit2(NMP_API_ID(fnc), rc, ecH, t1, s1, d1, t2, s2, d2); }
		internal static void pdApiExit3(uint fnc,int rc,uint t1,int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit3(NMP_API_ID(fnc), rc, ecH, t1, s1, d1, t2, s2, d2, t3, s3, d3); }

		/// <summary>
		/// A data probe without a payload records an empty string.
		/// </summary>
		internal static void pdApiData(uint fnc, uint probe)               { DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty); }
		internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1) { DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1,s1,d1); }
		internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) { DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2); }
		internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3); }
		internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) { DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4); }

		/// <summary>
		/// The pdFnc* helpers mirror the pdApi* helpers but use the internal category id.
		/// </summary>
		internal static void pdFncEntry(uint fnc)                          { DB2Trace.PDEntry(NMP_FNC_ID(fnc)); }
		internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1) { DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1); } 
		internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, UInt32 t2, int s2, object oData2) { DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2); } 
		internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3) { DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3); } 
		internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4) { DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4); } 
		internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4, UInt32 t5, int s5, object oData5) { DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5); } 

        internal static void pdFncExit(uint fnc) { UInt64 ecH = ((UInt64)0); DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, ecH); }
		internal static void pdFncExitRC(uint fnc, int rc) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, ecH); }
		internal static void pdFncExit1(uint fnc,int rc,UInt32 t1,int s1, object d1) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, ecH, t1,s1,d1); }
		internal static void pdFncExit2(uint fnc,int rc,UInt32 t1,int s1, object d1, uint t2, int s2, object d2) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, ecH, t1, s1, d1, t2, s2, d2); }
		internal static void pdFncExit3(uint fnc,int rc,UInt32 t1,int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { UInt64 ecH=((UInt64)0); DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, ecH, t1, s1, d1, t2, s2, d2, t3, s3, d3); }
		
		/// <summary>
		/// The internal probe without a payload records a fixed marker text instead of an empty
		/// string.
		/// </summary>
		internal static void pdFncData(uint fnc, uint probe)               { DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY"); }
		internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1) { DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1,s1,d1); }
		internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) { DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2); }
		internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) { DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3); }
		internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) { DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4); }
		internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) { DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5); }

        /// <summary>
        /// Uses the API id even though the name carries the Fnc prefix.
        /// </summary>
        internal static void pdFncStackTrace(uint fnc, uint probe) { DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe); }

		/// <summary>
		/// Accepts a code-path number and does nothing with it.
		/// </summary>
		internal static void pdTraceCodePath(uint nbit) { }
	}
}
