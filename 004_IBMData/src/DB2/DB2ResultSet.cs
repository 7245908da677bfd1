/*
 * Wraps a DB2DataReader as a cursor-style result set that adds scrolling, deleted-row tracking and
 * updatable records on top of that reader. The constructor takes the reader's cursor type,
 * statement handle and column metadata, and fills two native parameter blocks; NextResult
 * refreshes the same per-result state when the reader moves to its next result. Read and the
 * ReadFirst, ReadLast, ReadPrevious, ReadAbsolute and ReadRelative methods either call the
 * reader's Read or call its Fetch, which also reports whether the row it lands on is deleted. That
 * deleted flag then makes most value getters and every setter throw until a later fetch lands on a
 * live row. Nearly every member brackets its work with DB2Trace entry and exit calls, reading the
 * trace switch once per call.
 */
namespace IBM.Data.DB2
{
using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Collections;
using System.Runtime.InteropServices;
using System.Xml;

using IBM.Data.DB2;
using IBM.Data.DB2.Internal;
using IBM.Data.DB2Types;

	/// <summary>
	/// Exposes IDataReader plus the typed get and set interfaces by forwarding almost every call to
	/// one DB2DataReader. Deriving from MarshalByRefObject means instances are passed by reference,
	/// not by value, across application domain boundaries.
	/// </summary>
	public class DB2ResultSet : MarshalByRefObject, IDataReader, 
		IDB2GetTypedData, IDB2SetTypedData
	{
		//----------------------------------------------------------------------
		// Internal object members
		//----------------------------------------------------------------------

		//
		// the dataReader associated with us
		//
		private DB2CursorType m_cursorType;
		/// <summary>
		/// The reader that owns the statement and the current row; all value, metadata and movement
		/// calls go through it, and Dispose disposes it.
		/// </summary>
		private DB2DataReader m_dataReader;
		/// <summary>
		/// Taken from the reader at construction and again after each successful NextResult; in
		/// this class it is only reported through the SkipDeleted property.
		/// </summary>
		private bool m_skipDeleted = false;
		/// <summary>
		/// Connection of the reader, captured once at construction; NextResult does not refresh it.
		/// </summary>
		private DB2Connection m_connection;
		/// <summary>
		/// Starts at -1 and stays there until a successful NextResult stores the row-count change
		/// for the new result; NextResult sets it back to -1 before advancing, so a failed advance
		/// leaves -1.
		/// </summary>
		private int m_recordsAffected = -1;
		/// <summary>
		/// Quoted, qualified base table name of column 0, filled only when the current result has
		/// at least one column; it starts null.
		/// </summary>
		private string m_quotedBaseTableName = null;
		/// <summary>
		/// Native statement handle taken from the reader; the constructor copies this same handle
		/// into both parameter blocks below, so all three refer to one statement.
		/// </summary>
		private IntPtr m_stmt;
		/// <summary>
		/// Starts null and is set back to null by every NextResult call.
		/// </summary>
		private string m_cursorName = null;
		/// <summary>
		/// True when the row the cursor last fetched is deleted. Only the Fetch calls write it: the
		/// scrollable path of Read and the ReadFirst, ReadLast, ReadPrevious, ReadAbsolute and
		/// ReadRelative methods. Value accessors and setters test it before touching the reader.
		/// </summary>
		private bool m_isDeleted;
		/// <summary>
		/// Column metadata array obtained from the reader; NextResult replaces it when the new
		/// result has columns.
		/// </summary>
		private MetaData[] m_metaData;
		/// <summary>
		/// Data wrapper collection obtained from the reader at construction.
		/// </summary>
		private DB2DataWrapperCollection m_dataWrappers;
		/// <summary>
		/// Parameter block whose size, statement handle, rebuild flag and timeout are set in the
		/// constructor; NextResult sets the rebuild flag back to 1 for each new result.
		/// </summary>
		private DB2DeleteWcoParameters m_deleteWcoParams;
		/// <summary>
		/// Second parameter block carrying size, statement handle and command timeout, filled once
		/// in the constructor.
		/// </summary>
		private DB2ExecResultSetParameters m_execResultSetParams;

		//----------------------------------------------------------------------
		// Internal methods
		//----------------------------------------------------------------------

		//
		// Creates a ResultSet over an existing DataReader
		//
		internal unsafe DB2ResultSet(DB2DataReader dataReader)
		{
      // Reading the switch once means the entry and exit traces below are either both written or
      // both skipped for this call.
      bool isTraceOn = DB2Trace.IsTraceOn();
      // Nothing assigns retcode afterwards, so the exit trace always reports SQL_SUCCESS.
      ulong retcode = DB2Constants.SQL_SUCCESS;

      if (isTraceOn)
        DB2Trace.PDEntry(DB2Trace.DB2ResultSet_constructor);

			// These fields hold the reader's state as it is now; they describe the current result
			// until NextResult refreshes the ones that can change between results.
			m_dataReader = dataReader;
			m_cursorType = dataReader.CursorType;
			m_connection = dataReader.Connection;
			m_dataWrappers = dataReader.DataWrappers;
			m_stmt = dataReader.Statement;
			m_skipDeleted = dataReader.SkipDeleted;

      // Traces the cursor type as an integer together with the skip-deleted flag.
      if (isTraceOn)
        DB2Trace.PDData2(DB2Trace.DB2ResultSet_constructor, (uint)10, DB2Trace.TRACE_INT32, 0, (int)m_cursorType, 
                                                            (uint)32, 0, m_skipDeleted);

			// Taking sizeof of these structures needs an unsafe context, which is why the
			// constructor is declared unsafe; iSize records each block's size as computed by
			// sizeof.
			m_deleteWcoParams.iSize = sizeof(DB2DeleteWcoParameters);
			m_deleteWcoParams.hStmt = m_stmt;
			// The rebuild flag starts at 1 here, and NextResult sets it to 1 again whenever the
			// reader moves to another result.
			m_deleteWcoParams.fRebuildStmt = 1;
			// Both blocks take the command timeout as it is right now; the int is stored, so a
			// later change to the command's CommandTimeout does not reach them.
			m_deleteWcoParams.iCommandTimeout = dataReader.Command.CommandTimeout;

			m_execResultSetParams.iSize = sizeof(DB2ExecResultSetParameters);
			m_execResultSetParams.hStmt = m_stmt;
			m_execResultSetParams.iCommandTimeout = dataReader.Command.CommandTimeout;

			// Switches off the reader's key-info schema querying for as long as the reader is used
			// through this wrapper; nothing in this class switches it back on.
			m_dataReader.QuerySchemaForKeyInfo = false;

			// A result with no columns leaves m_metaData and m_quotedBaseTableName null, so the
			// table name lookup is only done when ordinal 0 exists.
			if (m_dataReader.FieldCount > 0)
			{
				m_metaData = m_dataReader.MetaData;
				// Only ordinal 0 is passed, so the stored name is the base table of the first
				// column.
				m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);
			}

      // The null test keeps the trace from reading Length when no table name was obtained.
      if (isTraceOn && m_quotedBaseTableName != null)
        DB2Trace.PDData1(DB2Trace.DB2ResultSet_constructor, (uint)50, (uint)32, 
                         m_quotedBaseTableName.Length, m_quotedBaseTableName);

      if (isTraceOn)
        DB2Trace.PDExit(DB2Trace.DB2ResultSet_constructor, 0, retcode);
		}

		//
		// Internally use dispose to destroy resultSet
		//
		public void Dispose()
		{
      // Dispose only forwards to the reader's IDisposable implementation; Close reaches the same
      // code by calling this method.
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong retcode = DB2Constants.SQL_SUCCESS;

      if (isTraceOn)
        DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Dispose);

			((IDisposable)m_dataReader).Dispose();

      if (isTraceOn)
        DB2Trace.PDExit(DB2Trace.DB2ResultSet_Dispose, 0, retcode);
		}

		//----------------------------------------------------------------------
		// IEnumerable interface
		//----------------------------------------------------------------------

		//
		// Supports enumerating over the resultset
		//
		IEnumerator IEnumerable.GetEnumerator()
		{
			// DbEnumerator is asked to close the reader when enumeration finishes only if the
			// command ran with CommandBehavior.CloseConnection.
			return new DbEnumerator(this, m_dataReader.IsBehavior(CommandBehavior.CloseConnection));
		}

		//----------------------------------------------------------------------
		// External ResultSet - Updateable
		//----------------------------------------------------------------------
		
		//
		// Controls whether the underlying reader caches rows locally
		//
		public bool CacheData
		{
			// Pure pass-through: no closed check and no tracing, and the setting itself lives on
			// the reader.
			get
			{
				return m_dataReader.CacheData;
			}
			set
			{
				// The value is written straight onto the reader, so anything else holding that
				// reader sees the change too.
				m_dataReader.CacheData = value;
			}
		}
		
		//
		// Creates an updateable record (row of data) that will allow items
		// to be changed
		//
		public DB2UpdatableRecord CreateRecord()
		{
			// Declared outside the branches because it is only assigned on the updatable path; the
			// other path throws.
			DB2UpdatableRecord updatableRecord;

      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong retcode = DB2Constants.SQL_SUCCESS;

      if (isTraceOn)
        DB2Trace.PDEntry(DB2Trace.DB2ResultSet_CreateRecord);

			// Checking closed first makes the error name CreateRecord rather than Updatable, which
			// would also throw CursorClosed on a closed cursor.
			if (IsClosed)
				throw ADP.CursorClosed("CreateRecord");

			// Updatable asks the reader; a read-only cursor ends in NeedsUpdatableCursor.
			if (Updatable)
			{
				// The record gets its own new DB2DataReader built from the current reader's output
				// descriptor, column info and metadata, not the reader that is driving this
				// cursor's movement.
				DB2DataReader reader = new DB2DataReader(m_dataReader.sqlddDefOutput,
														 m_dataReader.sqlddDefColInfo,
														 m_dataReader.MetaData);
				// FieldCount is read now, so the record's width is fixed to the current result's
				// column count.
				updatableRecord = new DB2UpdatableRecord(this, reader, FieldCount);
			}
			else
				throw ADP.NeedsUpdatableCursor("CreateRecord");

      if (isTraceOn)
        DB2Trace.PDExit(DB2Trace.DB2ResultSet_CreateRecord, 0, retcode);

			return updatableRecord;
		}
		
		//----------------------------------------------------------------------
		// public properties
		//----------------------------------------------------------------------

		//
		// Returns the depth of the association
		//
		public int Depth
		{
			// Like the other plain pass-through properties, the return sits inside try/finally so
			// the exit trace is written even when the reader throws.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Depth);

				try
				{
					return m_dataReader.Depth;
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit(DB2Trace.DB2ResultSet_Depth, 0, retcode);
				}
			}
		}

		//
		// Returns true if there are rows on the association
		//
		public bool HasRows
		{
			// There is no closed check here; whatever the reader does when it is closed is what
			// the caller gets.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_HasRows);

				try
				{
					return m_dataReader.HasRows;
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit(DB2Trace.DB2ResultSet_HasRows, 0, retcode);
				}
			}
		}

		//
		// Returns true if the underlying reader is closed
		//
		public bool IsClosed
		{
			// Most movement methods and cursor properties in this class call this as their first
			// guard.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_IsClosed);

				try
				{
					return m_dataReader.IsClosed;
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit(DB2Trace.DB2ResultSet_IsClosed, 0, retcode);
				}
			}
		}


		//
		// Number of records affected by the current result
		//
		public int RecordsAffected
		{
			// Returns this wrapper's own per-result count, not the reader's value; see NextResult
			// for how it is computed.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_RecordsAffected);

				// No closed check is made, so the stored count can still be read after Close.
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_RecordsAffected, 0, retcode, 
					                 DB2Trace.TRACE_INT32, 0, m_recordsAffected);

				return m_recordsAffected;
			}
		}
		
		//
		// Returns true if the cursor is scrollable (supports skipping rows)
		// 
		public bool Scrollable
		{
			// Any cursor type other than ForwardOnly counts as scrollable.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Scrollable);

				// Starts false so that, if the closed check throws, the exit trace in finally
				// records false.
				bool fRet = false;

				try
				{
					// The throw happens inside try, so the finally block still writes the exit
					// trace.
					if (IsClosed)
						throw ADP.CursorClosed("Scrollable");

					// For example a Static cursor gives true and a ForwardOnly cursor gives false.
					fRet = m_cursorType != DB2CursorType.ForwardOnly;
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit1(DB2Trace.DB2ResultSet_Scrollable, 0, retcode, 
						                 (uint)32, 0, fRet);
				}

				return fRet;
			}
		}

		//
		// Returns true if the resultset is sensitive (changes will be
		// reflected in this cursor)
		//
		public bool Sensitive
		{
			// Guarded by the same closed check as Scrollable, raised inside try so the exit trace
			// still runs.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Sensitive);

				bool fRet = false;

				try
				{
					if (IsClosed)
						throw ADP.CursorClosed("Sensitive");

					// A cursor is sensitive only when it is neither ForwardOnly nor Static: a
					// Static cursor is scrollable but not sensitive, a ForwardOnly cursor is
					// neither.
					fRet = (m_cursorType != DB2CursorType.ForwardOnly &&
					        m_cursorType != DB2CursorType.Static);
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit1(DB2Trace.DB2ResultSet_Sensitive, 0, retcode, 
						                 (uint)32, 0, fRet);
				}

				return fRet;
			}
		}

		//
		// Returns true if it is updatable
		//
		public bool Updatable
		{
			// CreateRecord depends on this property, so a false result here blocks record
			// creation.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Updatable);

				bool fRet = false;

				try
				{
					if (IsClosed)
						throw ADP.CursorClosed("Updatable");

					// Whether updates are allowed is decided by the reader, not by the cursor type
					// stored in this class.
					fRet = m_dataReader.Updatable;
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit1(DB2Trace.DB2ResultSet_Updatable, 0, retcode, 
						                 (uint)32, 0, fRet);
				}

				return fRet;
			}
		}

		//----------------------------------------------------------------------
		// external ResultSet properties
		//----------------------------------------------------------------------

		//
		// Wrapper over DB2DataReader
		//
		public DB2CursorType CursorType
		{
			// Returns the cached type, which NextResult refreshes after a successful advance.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_CursorType);

				// The exit trace is written before the closed check, so a call on a closed cursor
				// traces a normal exit and then throws.
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_CursorType, 0, retcode, 
					                 DB2Trace.TRACE_INT32, 0, (int) m_cursorType);

				// After Close the property throws instead of reporting the last cached type.
				if (IsClosed)
					throw ADP.CursorClosed("CursorType");

				return m_cursorType;
			}
		}

		//
		// The row on which the cursor sits is deleted
		//
		public bool IsDeleted
		{
			// Reports the flag set by the most recent Fetch; a forward-only Read leaves it
			// unchanged.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_IsDeleted);

				// As in CursorType, exit is traced before the closed test below.
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_IsDeleted, 0, retcode, 
					                 (uint)32, 0, m_isDeleted);
					           		
				// After Close this throws rather than returning the last flag.
				if (IsClosed)
					throw ADP.CursorClosed("IsDeleted");

				return m_isDeleted;
			}
		}

		//
		// Returns whether rows marked deleted are skipped while fetching
		//
		public bool SkipDeleted
		{
			// Returns the cached setting taken from the reader, not a fresh query.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_SkipDeleted);

				// Exit is traced before the closed test, so a closed cursor still traces a normal
				// exit.
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_SkipDeleted, 0, retcode, 
					                 (uint)32, 0, m_skipDeleted);

				if (IsClosed)
					throw ADP.CursorClosed("SkipDeleted");

				return m_skipDeleted;
			}
		}

		//
		// Return the number of columns in the result set.
		//
		public int FieldCount
		{
			// Read from the reader on every call rather than from m_metaData, so it always follows
			// the reader's current result.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_FieldCount);

				try
				{
					return m_dataReader.FieldCount;
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit(DB2Trace.DB2ResultSet_FieldCount, 0, retcode);
				}
			}
		}
		
		//----------------------------------------------------------------------
		// external ResultSet methods
		//----------------------------------------------------------------------

		//
		// Wrapper over DB2DataReader
		//
		public void Close()
		{
      // Exists to satisfy IDataReader; all the work is in Dispose.
      bool isTraceOn = DB2Trace.IsTraceOn();
      ulong retcode = DB2Constants.SQL_SUCCESS;

      if (isTraceOn)
        DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Close);

			// Close and Dispose end in the same reader disposal; this class keeps no closed state
			// of its own and relies on the reader's IsClosed.
			Dispose();

      if (isTraceOn)
        DB2Trace.PDExit(DB2Trace.DB2ResultSet_Close, 0, retcode);
		}

		//
		// Not supported
		//
		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public IDataReader GetData(int i)
		{
			// Nested readers are not offered by this result set.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetData);

			try
			{
				// The throw is inside try, so the finally block still writes the exit trace.
				throw ADP.NotSupported();
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetData, 0, retcode);
			}
		}

		//
		// Standard Item property - returns a boxed object
		// Indexer based on column ordinal
		//
		public object this[int i]
		{
			// Positional access returns the reader's boxed value for column i.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_Item_get, 
					                  DB2Trace.TRACE_INT32, 0, i);

				try
				{
					// Access to a deleted row is refused before the reader is touched; both
					// indexers report the member name Item.
					if (m_isDeleted)
						throw ADP.RowsHasBeenDeleted("Item");

					return m_dataReader[i];
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit(DB2Trace.DB2ResultSet_Item_get, 0, retcode);
				}
			}
		}

		//
		// Standard Item property - returns a boxed object
		// Indexer based on column name
		//
		public object this[string value]
		{
			// The column name is not written to the trace, only entry and exit.
			get
			{
				bool isTraceOn = DB2Trace.IsTraceOn();
				ulong retcode = DB2Constants.SQL_SUCCESS;

				if (isTraceOn)
					DB2Trace.PDEntry(DB2Trace.DB2ResultSet_ItemByName_get);

				try
				{
					if (m_isDeleted)
						throw ADP.RowsHasBeenDeleted("Item");

					// Name lookup and any failure for an unknown name are left to the reader.
					return m_dataReader[value];
				}
				finally
				{
					if (isTraceOn)
						DB2Trace.PDExit(DB2Trace.DB2ResultSet_ItemByName_get, 0, retcode);
				}
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public string GetDataTypeName(int i)
		{
			// This method, GetFieldType, GetName and GetOrdinal do not test m_isDeleted; they
			// describe columns, so they answer on a deleted row as well.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDataTypeName, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetDataTypeName(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDataTypeName, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public Type GetFieldType(int i)
		{
			// The CLR type reported by the reader for column i; no current row is needed.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetFieldType, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetFieldType(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetFieldType, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public string GetName(int i)
		{
			// Column i's name as the reader reports it.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetName, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetName(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetName, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public int GetOrdinal(string value)
		{
			// Returns the reader's ordinal for the given name.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetOrdinal);

			try
			{
				return m_dataReader.GetOrdinal(value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetOrdinal, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public object GetValue(int i)
		{
			// The ordinal goes to the reader unchanged; this wrapper does no range check of its
			// own.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetValue, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				// A deleted row raises RowsHasBeenDeleted naming GetValue before the reader is
				// called.
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetValue");

				return m_dataReader.GetValue(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetValue, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public int GetValues(object[] values)
		{
			// Fills the caller's array through the reader and returns the reader's count of values
			// written.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetValues);

			try
			{
				// The whole-row copy is refused on a deleted row, like single-column reads.
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetValues");

				return m_dataReader.GetValues(values);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetValues, 0, retcode);
			}
		}
      
		//
		// Wrapper over DB2DataReader
		//
		public object GetDB2Value(int i)
		{
			// Provider-typed counterpart to GetValue, under the same deleted-row rule.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Value, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Value");

				return m_dataReader.GetDB2Value(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Value, 0, retcode);
			}
		}
      
		//
		// Wrapper over DB2DataReader
		//
		public int GetDB2Values(object[] values)
		{
			// Array form of GetDB2Value; the count returned is the reader's.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetDB2Values);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Values");

				return m_dataReader.GetDB2Values(values);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Values, 0, retcode);
			}
		}
      
		//
		// Wrapper over DB2DataReader
		//
		public bool IsDBNull(int i)
		{
			// Even a null test counts as reading the row, so it also throws on a deleted row.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_IsDBNull, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("IsDBNull");

				return m_dataReader.IsDBNull(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_IsDBNull, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader to set column to NULL
		//
		public void SetNull(int i)
		{
			// Asks the reader to set column i to NULL; refused on a deleted row like every setter
			// in this class.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetNull, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetNull");

				m_dataReader.SetNull(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetNull, 0, retcode);
			}
		}
      
		//
		// Wrapper over DB2DataReader
		//
		public bool IsSetAsDefault(int i)
		{
			// Queries the reader's default marker for column i; SetDefault further down sets that
			// marker.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_IsSetAsDefault, DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("IsSetAsDefault");

				return m_dataReader.IsSetAsDefault(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_IsSetAsDefault, 0, retcode);
			}
		}


		//----------------------------------------------------------------------
		// Get methods
		//----------------------------------------------------------------------

		//
		// Not supported - always an invalid cast
		//
		public byte GetByte(int i)
		{
			// Always throws InvalidCast, whatever the column or deleted state, although SetByte
			// further down forwards to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetByte, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				throw ADP.InvalidCast();
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetByte, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public char GetChar(int i)
		{
			// The deleted-row test comes before the reader is asked for the character.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetChar, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
			  if (m_isDeleted)
				  throw ADP.RowsHasBeenDeleted("GetChar");
			  
				return m_dataReader.GetChar(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetChar, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public short GetInt16(int i)
		{
			// Column index i is passed to the reader unchanged, so an out-of-range ordinal fails
			// however the reader fails.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetInt16, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetInt16");

				return m_dataReader.GetInt16(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetInt16, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public int GetInt32(int i)
		{
			// Same guard-then-forward shape as GetInt16; the trace logs the ordinal, never the
			// value returned.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetInt32, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetInt32");

				return m_dataReader.GetInt32(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetInt32, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public long GetInt64(int i)
		{
			// The ordinal is traced as a 32-bit integer even though the value read is 64-bit.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetInt64, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetInt64");

				return m_dataReader.GetInt64(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetInt64, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public bool GetBoolean(int i)
		{
			// Turning the column's stored value into a bool is the reader's job; this wrapper only
			// guards and forwards.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetBoolean, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetBoolean");

				return m_dataReader.GetBoolean(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetBoolean, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public float GetFloat(int i)
		{
			// Single-precision read; GetDouble and GetDB2Real are the other floating-point forms.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetFloat, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetFloat");

				return m_dataReader.GetFloat(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetFloat, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DateTime GetDate(int i)
		{
			// Returns a DateTime like GetDateTime below; which parts are filled is up to the
			// reader's GetDate.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDate, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDate");

				return m_dataReader.GetDate(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDate, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DateTime GetDateTime(int i)
		{
			// Combined date-and-time read, guarded like the other typed getters.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDateTime, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDateTime");

				return m_dataReader.GetDateTime(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDateTime, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public decimal GetDecimal(int i)
		{
			// System.Decimal form; GetDB2Decimal below returns the provider's own decimal type
			// instead.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDecimal, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDecimal");

				return m_dataReader.GetDecimal(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDecimal, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Decimal GetDB2Decimal(int i)
		{
			// Provider decimal type straight from the reader, after the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Decimal, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Decimal");

				return m_dataReader.GetDB2Decimal(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Decimal, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2DecimalFloat GetDB2DecimalFloat(int i)
		{
			// Decimal floating-point column returned in the provider's DB2DecimalFloat type.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2DecimalFloat,
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2DecimalFloat");

				return m_dataReader.GetDB2DecimalFloat(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2DecimalFloat, 0, retcode);
			}
		}

        //
        		// Wrapper over DB2DataReader
        //
        		public double GetDouble(int i)
        		{
                    // Double-precision read forwarded to the reader after the deleted-row test.
                    bool isTraceOn = DB2Trace.IsTraceOn();
                    ulong retcode = DB2Constants.SQL_SUCCESS;
                    
                    if (isTraceOn)
                        DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDouble,
 					              DB2Trace.TRACE_INT32, 0, i);

        			try
        			{
        				if (m_isDeleted)
        					throw ADP.RowsHasBeenDeleted("GetDouble");

        				return m_dataReader.GetDouble(i);
        			}
        			finally
        			{
        				if (isTraceOn)
                            DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDouble, 0, retcode);
        			}
        		}

		//
		// Not supported - always an invalid cast
		//
		public Guid GetGuid(int i)
		{
			// Like GetByte, fails with InvalidCast before any deleted-row test, while SetGuid
			// further down forwards to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetGuid, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				throw ADP.InvalidCast();
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetGuid, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public string GetString(int i)
		{
			// String read forwarded to the reader after the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetString, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetString");

				return m_dataReader.GetString(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetString, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2String GetDB2String(int i)
		{
			// Provider string type straight from the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2String, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetDB2String(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2String, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public TimeSpan GetTime(int i)
		{
			// Time of day as a TimeSpan; GetTimeSpan returns the same CLR type through a separate
			// reader method.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetTime, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetTime");

				return m_dataReader.GetTime(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetTime, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public TimeSpan GetTimeSpan(int i)
		{
			// TimeSpan read through the reader's own GetTimeSpan, after the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetTimeSpan, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetTimeSpan");

				return m_dataReader.GetTimeSpan(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetTimeSpan, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public long GetBytes(int i, long dataIndex, 
							 byte[] buffer, int bufferIndex, int length)
		{
			// Reads part of a binary column: dataIndex is the offset within the column,
			// bufferIndex and length pick the slice of buffer to fill, and the count returned
			// comes from the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			// Only entry is traced here; none of the five arguments are recorded.
			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetBytes);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetBytes");

				return m_dataReader.GetBytes(i, dataIndex, buffer,
											 bufferIndex, length);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetBytes, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Binary GetDB2Binary(int i)
		{
			// Binary column in the provider's DB2Binary type, returned as the reader gives it.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Binary, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetDB2Binary(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Binary, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2RowId GetDB2RowId(int i)
		{
			// Row identifier column in the provider's DB2RowId type.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2RowId, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetDB2RowId(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2RowId, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public long GetChars(int i, long dataIndex, 
							 char[] buffer, int bufferIndex, int length)
		{
			// Character counterpart of GetBytes, with the same column offset and buffer-slice
			// arguments.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetChars);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetChars");

				return m_dataReader.GetChars(i, dataIndex, buffer,
											 bufferIndex, length);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetChars, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Xml GetDB2Xml(int i)
		{
			// XML column in the provider's DB2Xml type, straight from the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Xml, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				return m_dataReader.GetDB2Xml(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Xml, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Date GetDB2Date(int i)
		{
			// Provider date type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Date, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Date");

				return m_dataReader.GetDB2Date(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Date, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Double GetDB2Double(int i)
		{
			// Provider double type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Double, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Double");

				return m_dataReader.GetDB2Double(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Double, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Int16 GetDB2Int16(int i)
		{
			// Provider 16-bit integer type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Int16, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Int16");

				return m_dataReader.GetDB2Int16(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Int16, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Int32 GetDB2Int32(int i)
		{
			// Provider 32-bit integer type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Int32, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Int32");

				return m_dataReader.GetDB2Int32(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Int32, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Int64 GetDB2Int64(int i)
		{
			// Provider 64-bit integer type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Int64, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Int64");

				return m_dataReader.GetDB2Int64(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Int64, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Real GetDB2Real(int i)
		{
			// Provider single-precision type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Real, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Real");

				return m_dataReader.GetDB2Real(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Real, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Real370 GetDB2Real370(int i)
		{
			// Provider DB2Real370 type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Real370,
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Real370");

				return m_dataReader.GetDB2Real370(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Real370, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Time GetDB2Time(int i)
		{
			// Provider time type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Time, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Time");

				return m_dataReader.GetDB2Time(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Time, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2TimeStamp GetDB2TimeStamp(int i)
		{
			// Provider timestamp type, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2TimeStamp, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2TimeStamp");

				return m_dataReader.GetDB2TimeStamp(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2TimeStamp, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Clob GetDB2Clob(int i)
		{
			// Character large object returned in the provider's DB2Clob type.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Clob, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Clob");

				return m_dataReader.GetDB2Clob(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Clob, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public DB2Blob GetDB2Blob(int i)
		{
			// Binary large object returned in the provider's DB2Blob type.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2Blob, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("GetDB2Blob");

				return m_dataReader.GetDB2Blob(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2Blob, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public XmlReader GetXmlReader(int i)
		{
			// The XML accessors from here on have no try/finally, so if the deleted test or the
			// reader throws, no exit trace is written.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetXmlReader, 
					              DB2Trace.TRACE_INT32, 0, i);

			if (m_isDeleted)
				throw ADP.RowsHasBeenDeleted("GetXmlReader");

			// Held in a local so the exit trace can be written after the reader is obtained and
			// before it is returned.
			XmlReader reader = m_dataReader.GetXmlReader(i);

			if (isTraceOn)
				DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetXmlReader, 0, retcode);
			return reader;
		}


		//
		// Wrapper over DB2DataReader
		//
		public XmlReader GetXmlSaxReader(int i)
		{
			// Same shape as GetXmlReader, but asks the reader for its SAX-style XmlReader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetXmlSaxReader, 
					              DB2Trace.TRACE_INT32, 0, i);

			if (m_isDeleted)
				throw ADP.RowsHasBeenDeleted("GetXmlSaxReader");

			XmlReader reader = m_dataReader.GetXmlSaxReader(i);

			if (isTraceOn)
				DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetXmlSaxReader, 0, retcode);
			return reader;
		}

		//
		// Wrapper over DB2DataReader
		//
		public System.Xml.Schema.XmlSchemaCollection GetXmlSchemaCollection(int 
			column)
		{
			// Overload that finds the schema collection from a column ordinal.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetXmlSchemaCollection, 
					              DB2Trace.TRACE_INT32, 0, column);

			// The deleted-row test applies here too, even though the lookup goes by column.
			if (m_isDeleted)
				throw ADP.RowsHasBeenDeleted("GetXmlSchemaCollection");

			System.Xml.Schema.XmlSchemaCollection schemaCollection = 
				m_dataReader.GetXmlSchemaCollection(column);

			if (isTraceOn)
				DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetXmlSchemaCollection, 
					            0, retcode);
			return schemaCollection;
		}


		//
		// Wrapper over DB2DataReader
		//
		public System.Xml.Schema.XmlSchemaCollection GetXmlSchemaCollection(long
			xsrObjectId)
		{
			// Overload that takes a numeric XSR object id instead of a column ordinal.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			// The id is traced as its decimal string under a literal trace identifier rather than
			// one of the named DB2Trace constants used elsewhere.
			if (isTraceOn)
				DB2Trace.PDEntry1(446890870u, 
					              DB2Trace.TRACE_INT64, 0, 
					              xsrObjectId.ToString());

			if (m_isDeleted)
				throw ADP.RowsHasBeenDeleted("GetXmlSchemaCollection");

			System.Xml.Schema.XmlSchemaCollection schemaCollection = 
				m_dataReader.GetXmlSchemaCollection(xsrObjectId);

			if (isTraceOn)
				DB2Trace.PDExit(446890870u, 
					            0, retcode);
			return schemaCollection;
		}

		//
		// Wrapper over DB2DataReader
		//
		public System.Xml.Schema.XmlSchemaCollection GetXmlSchemaCollection(
			DB2XsrObjectId xsrObjectId)
		{
			// Same as the long overload but takes the provider's DB2XsrObjectId; its Value is what
			// gets traced.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(446890871u, 
					              DB2Trace.TRACE_INT64, 0, 
					              xsrObjectId.Value.ToString());

			if (m_isDeleted)
				throw ADP.RowsHasBeenDeleted("GetXmlSchemaCollection");

			// The DB2XsrObjectId itself, not its Value, is handed to the reader.
			System.Xml.Schema.XmlSchemaCollection schemaCollection = 
				m_dataReader.GetXmlSchemaCollection(xsrObjectId);

			if (isTraceOn)
				DB2Trace.PDExit(446890871u, 
					            0, retcode);
			return schemaCollection;
		}
		//
		// Wrapper over DB2DataReader
		//
		public DB2XsrObjectId GetDB2XsrObjectId(int column)
		{
			// Returns the id that the GetXmlSchemaCollection overloads above accept.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_GetDB2XsrObjectId,
					              DB2Trace.TRACE_INT32, 0, column);

			if (m_isDeleted)
				throw ADP.RowsHasBeenDeleted("GetDB2XsrObjectId");

			DB2XsrObjectId xsrObjectId = m_dataReader.GetDB2XsrObjectId(column);

			if (isTraceOn)
				DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetDB2XsrObjectId, 0, retcode);
			return xsrObjectId;
		}
		//----------------------------------------------------------------------
		// Set methods
		//----------------------------------------------------------------------

		//
		// Wrapper over DB2DataReader
		//
		public void SetValue(int i, object value)
		{
			// Every setter in this class tests m_isDeleted first, so writes to a deleted row throw
			// before reaching the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetValue, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetValue");

				// The value object goes to the reader as given; any type conversion happens there.
				m_dataReader.SetValue(i,value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetValue, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetValues(object[] values)
		{
			// Writes a whole row from the array through the reader; only entry and exit are
			// traced, not the array.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_SetValues);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetValues");

				m_dataReader.SetValues(values);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetValues, 0, retcode);
			}
		}
      
		//
		// Wrapper over DB2DataReader
		//
		public void SetDefault(int i)
		{
			// Marks column i to take its default; IsSetAsDefault reads the marker back.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDefault, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDefault");

				m_dataReader.SetDefault(i);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDefault, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetByte(int i, byte value)
		{
			// Accepted and forwarded, unlike GetByte, which always throws InvalidCast.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetByte, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetByte");

				m_dataReader.SetByte(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetByte, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetChar(int i, char value)
		{
			// Character write, guarded like the other setters.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetChar, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetChar");

				m_dataReader.SetChar(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetChar, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetInt16(int i, short value)
		{
			// 16-bit integer write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetInt16, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetInt16");

				m_dataReader.SetInt16(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetInt16, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetInt32(int i, int value)
		{
			// 32-bit integer write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetInt32, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetInt32");

				m_dataReader.SetInt32(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetInt32, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetInt64(int i, long value)
		{
			// 64-bit integer write; as with GetInt64, only the ordinal is traced.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetInt64, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetInt64");

				m_dataReader.SetInt64(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetInt64, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetBoolean(int i, bool value)
		{
			// Boolean write forwarded to the reader after the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetBoolean, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetBoolean");

				m_dataReader.SetBoolean(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetBoolean, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetFloat(int i, float value)
		{
			// Single-precision write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetFloat, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetFloat");

				m_dataReader.SetFloat(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetFloat, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDate(int i, DateTime value)
		{
			// Date write taking a DateTime; which parts are used is left to the reader's SetDate.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDate, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDate");

				m_dataReader.SetDate(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDate, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDateTime(int i, DateTime value)
		{
			// Date-and-time write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDateTime, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDateTime");

				m_dataReader.SetDateTime(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDateTime, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDecimal(int i, decimal value)
		{
			// System.Decimal write; SetDB2Decimal below takes the provider decimal type.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDecimal, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDecimal");

				m_dataReader.SetDecimal(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDecimal, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDouble(int i, double value)
		{
			// Double-precision write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDouble, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDouble");

				m_dataReader.SetDouble(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDouble, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetGuid(int i, Guid value)
		{
			// Accepted and forwarded, unlike GetGuid, which always throws InvalidCast.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetGuid, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetGuid");

				m_dataReader.SetGuid(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetGuid, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetString(int i, string value)
		{
			// String write forwarded to the reader after the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetString, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetString");

				m_dataReader.SetString(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetString, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2String(int i, DB2String value)
		{
			// Provider string write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2String, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2String");

				m_dataReader.SetDB2String(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2String, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetTime(int i, TimeSpan value)
		{
			// Time-of-day write taking a TimeSpan; SetTimeSpan is the separate reader path for the
			// same CLR type.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetTime, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetTime");

				m_dataReader.SetTime(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetTime, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetTimeSpan(int i, TimeSpan value)
		{
			// TimeSpan write through the reader's SetTimeSpan.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetTimeSpan, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetTimeSpan");

				m_dataReader.SetTimeSpan(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetTimeSpan, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetBytes(int i, byte[] buffer)
		{
			// Takes the whole byte array, unlike GetBytes, which reads a slice at an offset.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetBytes, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetBytes");

				m_dataReader.SetBytes(i, buffer);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetBytes, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Binary(int i, DB2Binary value)
		{
			// Provider binary write forwarded to the reader.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Binary, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Binary");

				m_dataReader.SetDB2Binary(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Binary, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetChars(int i, char[] buffer)
		{
			// Takes the whole char array, unlike GetChars, which reads a slice at an offset.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetChars, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetChars");

				m_dataReader.SetChars(i, buffer);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetChars, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Date(int i, DB2Date value)
		{
			// Provider date write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Date, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Date");

				m_dataReader.SetDB2Date(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Date, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Decimal(int i, DB2Decimal value)
		{
			// Provider decimal write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Decimal, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Decimal");

				m_dataReader.SetDB2Decimal(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Decimal, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2DecimalFloat(int i, DB2DecimalFloat value)
		{
			// Provider decimal floating-point write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2DecimalFloat,
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2DecimalFloat");

				m_dataReader.SetDB2DecimalFloat(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2DecimalFloat, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Xml(int i, DB2Xml value)
		{
			// Provider XML write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Xml, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Xml");

				m_dataReader.SetDB2Xml(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Xml, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Double(int i, DB2Double value)
		{
			// Provider double write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Double, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Double");

				m_dataReader.SetDB2Double(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Double, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Int16(int i, DB2Int16 value)
		{
			// Provider 16-bit integer write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Int16, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Int16");

				m_dataReader.SetDB2Int16(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Int16, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Int32(int i, DB2Int32 value)
		{
			// Provider 32-bit integer write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Int32, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Int32");

				m_dataReader.SetDB2Int32(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Int32, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Int64(int i, DB2Int64 value)
		{
			// Provider 64-bit integer write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Int64, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Int64");

				m_dataReader.SetDB2Int64(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Int64, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Real(int i, DB2Real value)
		{
			// Provider single-precision write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Real, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Real");

				m_dataReader.SetDB2Real(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Real, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Real370(int i, DB2Real370 value)
		{
			// Provider DB2Real370 write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Real370,
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Real370");

				m_dataReader.SetDB2Real370(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Real370, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2Time(int i, DB2Time value)
		{
			// Provider time write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2Time, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2Time");

				m_dataReader.SetDB2Time(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2Time, 0, retcode);
			}
		}

		//
		// Wrapper over DB2DataReader
		//
		public void SetDB2TimeStamp(int i, DB2TimeStamp value)
		{
			// Provider timestamp write, guarded by the deleted-row test.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_SetDB2TimeStamp, 
					              DB2Trace.TRACE_INT32, 0, i);

			try
			{
				if (m_isDeleted)
					throw ADP.RowsHasBeenDeleted("SetDB2TimeStamp");

				m_dataReader.SetDB2TimeStamp(i, value);
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_SetDB2TimeStamp, 0, retcode);
			}
		}

		//----------------------------------------------------------------------
		// Meta data methods
		//----------------------------------------------------------------------

		//
		// Wrapper over DB2DataReader
		//
		public DataTable GetSchemaTable()
		{
			// The schema table comes from the reader's own GetSchemaTable; the m_metaData field
			// kept here is not used to build it.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_GetSchemaTable);

			try
			{
				return m_dataReader.GetSchemaTable();
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_GetSchemaTable, 0, retcode);
			}
		}

		//----------------------------------------------------------------------
		// Reader methods
		//----------------------------------------------------------------------

		//
		// Read("next") 
		//
		public bool Read()
		{
			// retCode holds the bool result while retcode below is the trace status; the two names
			// differ only in case.
			bool retCode = false;

			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_Read);

			try
			{
				// Forward-only cursors use the reader's plain Read, which leaves m_isDeleted as it
				// was; every other cursor type uses Fetch Next, which sets the flag for the row
				// reached. No closed check is made here.
				if (m_cursorType == DB2CursorType.ForwardOnly)
					retCode = m_dataReader.Read();
				else
					retCode = m_dataReader.Fetch(FetchDirection.Next, 0, out m_isDeleted);
			}
			finally
			{
				// The exit trace records the bool outcome; if the reader throws, it records the
				// initial false.
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_Read, 0, retcode, 
					                 (uint)32, 0, retCode);
			}

			return retCode;
		}

		//
		// Advance over a result set
		//
		public bool NextResult()
		{
			// Moves the reader to its next result and, on success, refreshes the cached per-result
			// state and works out this result's records-affected count.
			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_NextResult);

			try
			{
				// Per-result state is cleared before advancing, so if the reader has no further
				// result, RecordsAffected reports -1 and the cursor name stays null.
				m_recordsAffected = -1;
				// The new result is flagged for a statement rebuild, matching the value the
				// constructor sets.
				m_deleteWcoParams.fRebuildStmt = 1;
				m_cursorName = null;

				// The reader's count is taken before advancing so that only the change that comes
				// with the new result is stored.
				int preRecordsAffected = m_dataReader.RecordsAffected;
				bool boolRetcode = m_dataReader.NextResult();

				if(boolRetcode)
				{
					// For example, if the reader reports 7 before the advance and 12 after it,
					// RecordsAffected becomes 5.
					m_recordsAffected = m_dataReader.RecordsAffected - preRecordsAffected;
					// Cursor type and skip-deleted setting can differ between results, so both are
					// read again; m_isDeleted is not reset here.
					m_cursorType = m_dataReader.CursorType;
					m_skipDeleted = m_dataReader.SkipDeleted;

					// A result without columns keeps the metadata and table name left by the
					// previous result.
					if (m_dataReader.FieldCount > 0)
					{
						m_metaData = m_dataReader.MetaData;
						m_quotedBaseTableName = m_dataReader.GetQuotedQualifiedBaseTableName(0);
					}
				}
				return boolRetcode;

			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit(DB2Trace.DB2ResultSet_NextResult, 0, retcode);
			}
		}

		//
		// Read("absolute") - position must be greater than zero
		//
		public bool ReadAbsolute(long position)
		{
			// Starts false so the exit trace shows false if a guard below throws.
			bool retCode = false;

			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_ReadAbsolute, 
					              DB2Trace.TRACE_INT64, 0, position.ToString());

			try
			{
				// Closed is tested before Scrollable so the error names ReadAbsolute; Scrollable
				// would otherwise raise its own closed error.
				if (IsClosed)
					throw ADP.CursorClosed("ReadAbsolute");

				if (Scrollable)
				{
					// Only positive positions reach Fetch; 0 and negative values throw
					// ArgumentOutOfRangeException. Because this test sits inside the Scrollable
					// branch, a forward-only cursor reports NeedsScrollableCursor even for a bad
					// position.
					if (position <= 0)
						throw new System.ArgumentOutOfRangeException();

					// Fetch moves to the requested row and sets m_isDeleted for it in the same
					// call.
					retCode = m_dataReader.Fetch(FetchDirection.Absolute, position, out m_isDeleted);
				}
				else
					throw ADP.NeedsScrollableCursor("ReadAbsolute");
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_ReadAbsolute, 0, retcode, 
					                 (uint)32, 0, retCode);
			}

			return retCode;
		}

		//
		// Read("first")
		//
		public bool ReadFirst()
		{
			// Starts false so the exit trace shows false when a guard throws.
			bool retCode = false;

			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_ReadFirst);
			
			try
			{
				if (IsClosed)
					throw ADP.CursorClosed("ReadFirst");
					
				// A forward-only cursor may still ReadFirst while the reader reports BOF, before
				// any row has been read; once it has moved past that, only scrollable cursors can
				// go back to the first row.
				if (Scrollable || m_dataReader.IsBOF())
					retCode = m_dataReader.Fetch(FetchDirection.First, 0, out m_isDeleted);
				else
					throw ADP.NeedsScrollableCursor("ReadFirst");
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_ReadFirst, 0, retcode, 
					                 (uint)32, 0, retCode);
			}

			return retCode;
		}

		//
		// Read("last")
		//
		public bool ReadLast()
		{
			// Moves to the last row; only scrollable cursors may do so.
			bool retCode = false;

			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_ReadLast);

			try
			{
				if (IsClosed)
					throw ADP.CursorClosed("ReadLast");
					
				// Scrollable repeats the closed test, but the check just above has already raised
				// the error under this method's name.
				if (Scrollable)
					retCode = m_dataReader.Fetch(FetchDirection.Last, 0, out m_isDeleted);
				else
					throw ADP.NeedsScrollableCursor("ReadLast");
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_ReadLast, 0, retcode, 
					                 (uint)32, 0, retCode);
			}

			return retCode;
		}

		//
		// Read("previous")
		//
		public bool ReadPrevious()
		{
			// Moves back one row; forward-only cursors get NeedsScrollableCursor.
			bool retCode = false;

			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry(DB2Trace.DB2ResultSet_ReadPrevious);

			try
			{
				if (IsClosed)
					throw ADP.CursorClosed("ReadPrevious");
					
				// Fetch Previous passes 0 as the offset, which the reader receives for directions
				// that take no position.
				if (Scrollable)
					retCode = m_dataReader.Fetch(FetchDirection.Previous, 0, out m_isDeleted);
				else
					throw ADP.NeedsScrollableCursor("ReadPrevious");
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_ReadPrevious, 0, retcode, 
					                 (uint)32, 0, retCode);
			}

			return retCode;
		}

		//
		// Read("relative") - position can be negative
		//
		public bool ReadRelative(long position)
		{
			// Moves by an offset from the current row; only scrollable cursors may do so.
			bool retCode = false;

			bool isTraceOn = DB2Trace.IsTraceOn();
			ulong retcode = DB2Constants.SQL_SUCCESS;

			if (isTraceOn)
				DB2Trace.PDEntry1(DB2Trace.DB2ResultSet_ReadRelative, 
					              DB2Trace.TRACE_INT64, 0, position.ToString());

			try
			{
				if (IsClosed)
					throw ADP.CursorClosed("ReadRelative");

				// position is signed and not range-checked here: for example -2 asks Fetch to move
				// two rows back and 3 asks it to move three rows forward.
				if (Scrollable)
					retCode = m_dataReader.Fetch(FetchDirection.Relative, position, out m_isDeleted);
				else
					throw ADP.NeedsScrollableCursor("ReadRelative");
			}
			finally
			{
				if (isTraceOn)
					DB2Trace.PDExit1(DB2Trace.DB2ResultSet_ReadRelative, 0, retcode, 
					                 (uint)32, 0, retCode);
			}

			return retCode;
		}
	}
}
