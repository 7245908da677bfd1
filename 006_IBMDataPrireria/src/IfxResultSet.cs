// IBM.Data.Prireria.IfxResultSet
using IBM.Data.Prireria;
using System;
using System.Collections;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Xml;
using System.Xml.Schema;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Wraps an IfxDataReader to add cursor-aware navigation, typed getters and setters, and row
	/// delete and insert through native calls on the reader's statement handle. Most members
	/// forward to m_dataReader after one of two guards. Cursor properties and navigation methods
	/// throw once the reader is closed. Value accessors and setters throw while the current row is
	/// flagged deleted.
	/// </summary>
	public class IfxResultSet : MarshalByRefObject, IIfxGetTypedData, IIfxSetTypedData, IDataReader, IDataRecord, IDisposable, IEnumerable
	{
		/// <summary>
		/// Copied from the reader at construction and again after each successful NextResult.
		/// Scrollable, Sensitive, Read and Delete all branch on this cached value rather than
		/// asking the reader.
		/// </summary>
		private IfxCursorType m_cursorType;

		/// <summary>
		/// The reader that owns the fetch position, row buffers and native cursor. Dispose, Close
		/// and nearly every accessor forward to it, so this object has no row state of its own
		/// beyond the deleted flag.
		/// </summary>
		private IfxDataReader m_dataReader;

		private IfxConnection m_connection;

		/// <summary>
		/// Native statement handle taken from the reader. It is copied into both parameter blocks
		/// and passed to the connection's error handlers after a failed native call.
		/// </summary>
		private IntPtr m_stmt;

		/// <summary>
		/// Current-row deleted flag. A successful Delete sets it true and a forward-only Read
		/// resets it to false. Every Fetch-based move overwrites it with the flag Fetch returns for
		/// the row it lands on. While it is true, value accessors and setters throw
		/// RowsHasBeenDeleted.
		/// </summary>
		private bool m_isDeleted;

		/// <summary>
		/// Column metadata from the reader, filled only when the result has at least one column.
		/// The dynamic-cursor branch of Delete passes it to the data wrappers to build the delete
		/// statement and its parameters.
		/// </summary>
		private MetaData[] m_metaData;

		/// <summary>
		/// Shared with the reader. Delete asks it for the parameter list and SQL text of a
		/// dynamic-cursor delete.
		/// </summary>
		private IfxDataWrapperCollection m_dataWrappers;

		/// <summary>
		/// Parameter block passed by pointer to the native delete used for non-dynamic cursors. The
		/// constructor fills its size, statement handle, rebuild flag and timeout. Delete sets the
		/// row handle just before each call.
		/// </summary>
		private IfxDeleteWcoParameters m_deleteWcoParams;

		/// <summary>
		/// Parameter block for SQL-text execution, shared by the dynamic-cursor delete and by
		/// Insert. Its SQL pointer, parameter count and parameter-array pointer are written just
		/// before each native call. They point into memory pinned only inside the surrounding fixed
		/// blocks.
		/// </summary>
		private IfxExecResultSetParameters m_execResultSetParams;

		/// <summary>
		/// Mirrors the reader's SkipDeleted setting, refreshed by NextResult. The shown code only
		/// reports it through the SkipDeleted property.
		/// </summary>
		private bool m_skipDeleted = false;

		/// <summary>
		/// -1 means no count is available. Delete and Insert overwrite it with their own row
		/// counts. NextResult sets it to -1, then to the count attributed to the new result if
		/// there is one.
		/// </summary>
		private int m_recordsAffected = -1;

		/// <summary>
		/// Quoted, qualified name of the table behind column 0. It is the target of the
		/// dynamic-cursor delete and stays null when the result has no columns.
		/// </summary>
		private string m_quotedBaseTableName = null;

		/// <summary>
		/// Reset to null by NextResult together with the other per-result state.
		/// </summary>
		private string m_cursorName = null;

		/// <summary>
		/// Passes straight through to the reader in both directions, so setting it here changes the
		/// reader's own caching setting.
		/// </summary>
		public bool CacheData
		{
			get
			{
				return m_dataReader.CacheData;
			}
			set
			{
				m_dataReader.CacheData = value;
			}
		}

		public int Depth
		{
			get
			{
				// Tracing state is sampled once per call, so the entry and exit records pair up
				// even if tracing is toggled mid-call. The finally block writes the exit record
				// whether the reader returns a value or throws.
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890831u);
				}
				try
				{
					return m_dataReader.Depth;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit(446890831u, 0, traceAddress);
					}
				}
			}
		}

		public bool HasRows
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890881u);
				}
				try
				{
					return m_dataReader.HasRows;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit(446890881u, 0, traceAddress);
					}
				}
			}
		}

		public bool IsClosed
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890883u);
				}
				try
				{
					return m_dataReader.IsClosed;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit(446890883u, 0, traceAddress);
					}
				}
			}
		}

		/// <summary>
		/// Returns this object's own count, not the reader's. It stays -1 until Delete, Insert or a
		/// successful NextResult assigns it. Delete sets it to 0 before validating, so a rejected
		/// Delete also leaves 0.
		/// </summary>
		public int RecordsAffected
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890896u);
				}
				if (flag)
				{
					IfxTrace.PDExit1(446890896u, 0, traceAddress, 13u, 0, m_recordsAffected);
				}
				return m_recordsAffected;
			}
		}

		/// <summary>
		/// Any cursor type other than ForwardOnly counts as scrollable. For example, Static gives
		/// true and ForwardOnly gives false. ReadAbsolute, ReadLast, ReadPrevious and ReadRelative
		/// refuse to move when this is false.
		/// </summary>
		public bool Scrollable
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890897u);
				}
				bool result = false;
				try
				{
					if (IsClosed)
					{
						throw ADP.CursorClosed("Scrollable");
					}
					result = m_cursorType != IfxCursorType.ForwardOnly;
					return result;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit1(446890897u, 0, traceAddress, 34u, 0, result);
					}
				}
			}
		}

		/// <summary>
		/// True only for types that are neither ForwardOnly nor Static. For example, Dynamic gives
		/// true while Static and ForwardOnly give false. Like Scrollable, it throws once the reader
		/// is closed.
		/// </summary>
		public bool Sensitive
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890898u);
				}
				bool result = false;
				try
				{
					if (IsClosed)
					{
						throw ADP.CursorClosed("Sensitive");
					}
					result = (m_cursorType != IfxCursorType.ForwardOnly && m_cursorType != IfxCursorType.Static);
					return result;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit1(446890898u, 0, traceAddress, 34u, 0, result);
					}
				}
			}
		}

		/// <summary>
		/// The reader decides updatability. CreateRecord, Delete and Insert all refuse to proceed
		/// when this is false.
		/// </summary>
		public bool Updatable
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890934u);
				}
				bool result = false;
				try
				{
					if (IsClosed)
					{
						throw ADP.CursorClosed("Updatable");
					}
					result = m_dataReader.Updatable;
					return result;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit1(446890934u, 0, traceAddress, 34u, 0, result);
					}
				}
			}
		}

		/// <summary>
		/// Returns the cached m_cursorType and throws CursorClosed once the reader is closed.
		/// </summary>
		public IfxCursorType CursorType
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890828u);
				}
				if (flag)
				{
					IfxTrace.PDExit1(446890828u, 0, traceAddress, 13u, 0, (int)m_cursorType);
				}
				if (IsClosed)
				{
					throw ADP.CursorClosed("CursorType");
				}
				return m_cursorType;
			}
		}

		/// <summary>
		/// Reports the deleted flag for the row the cursor is on, as set by Delete or by the last
		/// Fetch-based move. It throws once the reader is closed.
		/// </summary>
		public bool IsDeleted
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890885u);
				}
				if (flag)
				{
					IfxTrace.PDExit1(446890885u, 0, traceAddress, 34u, 0, m_isDeleted);
				}
				if (IsClosed)
				{
					throw ADP.CursorClosed("IsDeleted");
				}
				return m_isDeleted;
			}
		}

		/// <summary>
		/// Reports the cached SkipDeleted value, refreshed per result by NextResult. It throws once
		/// the reader is closed.
		/// </summary>
		public bool SkipDeleted
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890933u);
				}
				if (flag)
				{
					IfxTrace.PDExit1(446890933u, 0, traceAddress, 34u, 0, m_skipDeleted);
				}
				if (IsClosed)
				{
					throw ADP.CursorClosed("SkipDeleted");
				}
				return m_skipDeleted;
			}
		}

		/// <summary>
		/// Neither the closed check nor the deleted check applies here, so column counts can be
		/// read on a deleted row.
		/// </summary>
		public int FieldCount
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890833u);
				}
				try
				{
					return m_dataReader.FieldCount;
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit(446890833u, 0, traceAddress);
					}
				}
			}
		}

		/// <summary>
		/// Ordinal lookup goes to the reader after the deleted-row check. Range checking of i is
		/// left to the reader.
		/// </summary>
		public object this[int i]
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry1(446890887u, 13u, 0, i);
				}
				try
				{
					if (m_isDeleted)
					{
						throw ADP.RowsHasBeenDeleted("Item");
					}
					return m_dataReader[i];
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit(446890887u, 0, traceAddress);
					}
				}
			}
		}

		/// <summary>
		/// Same as the ordinal indexer, but the reader resolves the column by name. The error names
		/// "Item" for both indexers.
		/// </summary>
		public object this[string value]
		{
			get
			{
				bool flag = IfxTrace.IsTraceOn();
				ulong traceAddress = 0uL;
				if (flag)
				{
					IfxTrace.PDEntry(446890888u);
				}
				try
				{
					if (m_isDeleted)
					{
						throw ADP.RowsHasBeenDeleted("Item");
					}
					return m_dataReader[value];
				}
				finally
				{
					if (flag)
					{
						IfxTrace.PDExit(446890888u, 0, traceAddress);
					}
				}
			}
		}

		/// <summary>
		/// Built only from inside the assembly around an existing reader. The connection, statement
		/// handle, data wrappers and cursor settings are shared with that reader rather than opened
		/// anew.
		/// </summary>
		internal unsafe IfxResultSet(IfxDataReader dataReader)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446825293u);
			}
			// Sharing the reader's statement handle means the native delete and exec calls act on
			// the same cursor the reader fetches from.
			m_dataReader = dataReader;
			m_cursorType = dataReader.CursorType;
			m_connection = dataReader.Connection;
			m_dataWrappers = dataReader.DataWrappers;
			m_stmt = dataReader.Statement;
			m_skipDeleted = dataReader.SkipDeleted;
			if (flag)
			{
				IfxTrace.PDData2(446825293u, 10u, 13u, 0, (int)m_cursorType, 34u, 0, m_skipDeleted);
			}
			// sizeof of the struct gives the native side the block size it receives. This is why
			// the constructor is marked unsafe.
			m_deleteWcoParams.iSize = sizeof(IfxDeleteWcoParameters);
			m_deleteWcoParams.hStmt = m_stmt;
			// The rebuild flag starts at 1 here and NextResult sets it back to 1 for each new
			// result.
			m_deleteWcoParams.fRebuildStmt = 1;
			// The command timeout is copied once as an int. Changing the command's timeout later
			// does not affect Delete or Insert through this object.
			m_deleteWcoParams.iCommandTimeout = dataReader.Command.CommandTimeout;
			m_execResultSetParams.iSize = sizeof(IfxExecResultSetParameters);
			m_execResultSetParams.hStmt = m_stmt;
			m_execResultSetParams.iCommandTimeout = dataReader.Command.CommandTimeout;
			// Turned off on the shared reader, so later schema queries through it skip key
			// information.
			m_dataReader.QuerySchemaForKeyInfo = false;
			// A result without columns, such as one from a statement that returns no rows, leaves
			// m_metaData and m_quotedBaseTableName null.
			if (m_dataReader.FieldCount > 0)
			{
				m_metaData = m_dataReader.MetaData;
				// The base table is taken from column 0 alone. A dynamic-cursor delete targets
				// that table whatever the other columns come from.
				m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);
			}
			if (flag && m_quotedBaseTableName != null)
			{
				IfxTrace.PDData1(446825293u, 50u, 34u, m_quotedBaseTableName.Length, m_quotedBaseTableName);
			}
			if (flag)
			{
				IfxTrace.PDExit(446825293u, 0, traceAddress);
			}
		}

		/// <summary>
		/// Disposal goes to the reader through its IDisposable interface. Close calls this method,
		/// so the two behave the same.
		/// </summary>
		public void Dispose()
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890832u);
			}
			((IDisposable)m_dataReader).Dispose();
			if (flag)
			{
				IfxTrace.PDExit(446890832u, 0, traceAddress);
			}
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			// The enumerator walks this result set. Its close flag is true only when the reader
			// was opened with CommandBehavior.CloseConnection.
			return new DbEnumerator(this, m_dataReader.IsBehavior(CommandBehavior.CloseConnection));
		}

		/// <summary>
		/// Needs an open, updatable cursor, otherwise it throws CursorClosed or
		/// NeedsUpdatableCursor. The record is sized to FieldCount and tied to this result set.
		/// Insert later accepts only records whose IsChildOf reports this object.
		/// </summary>
		public IfxUpdatableRecord CreateRecord()
		{
			IfxUpdatableRecord ifxUpdatableRecord;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890827u);
			}
			if (IsClosed)
			{
				throw ADP.CursorClosed("CreateRecord");
			}
			if (Updatable)
			{
				// A fresh reader over the same column definitions and metadata gives the record
				// the same column layout as the rows of this result set.
				IfxDataReader dataReader = new IfxDataReader(m_dataReader.sqlddDefOutput, m_dataReader.sqlddDefColInfo, m_dataReader.MetaData);
				ifxUpdatableRecord = new IfxUpdatableRecord(this, dataReader, FieldCount);
			}
			else
			{
				throw ADP.NeedsUpdatableCursor("CreateRecord");
			}
			if (flag)
			{
				IfxTrace.PDExit(446825291u, 0, traceAddress);
			}
			return ifxUpdatableRecord;
		}

		/// <summary>
		/// Identical to Dispose apart from tracing.
		/// </summary>
		public void Close()
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890826u);
			}
			Dispose();
			if (flag)
			{
				IfxTrace.PDExit(446890826u, 0, traceAddress);
			}
		}

		/// <summary>
		/// Always throws NotSupported whatever the ordinal. The attribute hides it from editor
		/// member lists.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public IDataReader GetData(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890852u);
			}
			try
			{
				throw ADP.NotSupported();
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890852u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Metadata lookups such as this one skip the deleted-row check, so they still work on a
		/// deleted row.
		/// </summary>
		public string GetDataTypeName(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890853u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetDataTypeName(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890853u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Returns the reader's CLR type for the column and, like the other metadata lookups, works
		/// on a deleted row.
		/// </summary>
		public Type GetFieldType(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890858u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetFieldType(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890858u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Column name from the reader, with no closed or deleted check in this class.
		/// </summary>
		public string GetName(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890864u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetName(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890864u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Name-to-ordinal resolution is done by the reader. This method adds only tracing.
		/// </summary>
		public int GetOrdinal(string value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890865u);
			}
			try
			{
				return m_dataReader.GetOrdinal(value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890865u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// The deleted-row check throws before the reader is touched. The reader converts the
		/// column value.
		/// </summary>
		public object GetValue(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890870u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetValue");
				}
				return m_dataReader.GetValue(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890870u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Fills the caller's array through the reader and returns the reader's count of values
		/// copied.
		/// </summary>
		public int GetValues(object[] values)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890871u);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetValues");
				}
				return m_dataReader.GetValues(values);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890871u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Same as GetValue, but the reader returns its provider-specific value type instead of a
		/// CLR type.
		/// </summary>
		public object GetIfxValue(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891203u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxValue");
				}
				return m_dataReader.GetIfxValue(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891203u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Provider-specific counterpart of GetValues. It throws on a deleted row before any
		/// element is written.
		/// </summary>
		public int GetIfxValues(object[] values)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446891204u);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxValues");
				}
				return m_dataReader.GetIfxValues(values);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891204u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// A deleted row throws rather than reporting its columns as null.
		/// </summary>
		public bool IsDBNull(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890884u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("IsDBNull");
				}
				return m_dataReader.IsDBNull(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890884u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Like every setter below, it writes through the reader after the deleted-row check. In
		/// this class only Delete and Insert issue native calls.
		/// </summary>
		public void SetNull(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890927u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetNull");
				}
				m_dataReader.SetNull(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890927u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Reports through the reader whether SetDefault was applied to column i. It throws on a
		/// deleted row.
		/// </summary>
		public bool IsSetAsDefault(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890886u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("IsSetAsDefault");
				}
				return m_dataReader.IsSetAsDefault(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890886u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Always throws InvalidCast, whatever the column or row state, and checks neither the
		/// deleted flag nor the ordinal.
		/// </summary>
		public byte GetByte(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890835u, 13u, 0, i);
			}
			try
			{
				throw ADP.InvalidCast();
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890835u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Forwards to the reader after the deleted-row check, as do the other typed getters that
		/// follow.
		/// </summary>
		public char GetChar(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890837u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetChar");
				}
				return m_dataReader.GetChar(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890837u, 0, traceAddress);
				}
			}
		}

		public short GetInt16(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890861u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetInt16");
				}
				return m_dataReader.GetInt16(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890861u, 0, traceAddress);
				}
			}
		}

		public int GetInt32(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890862u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetInt32");
				}
				return m_dataReader.GetInt32(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890862u, 0, traceAddress);
				}
			}
		}

		public long GetInt64(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890863u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetInt64");
				}
				return m_dataReader.GetInt64(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890863u, 0, traceAddress);
				}
			}
		}

		public bool GetBoolean(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890834u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetBoolean");
				}
				return m_dataReader.GetBoolean(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890834u, 0, traceAddress);
				}
			}
		}

		public float GetFloat(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890859u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetFloat");
				}
				return m_dataReader.GetFloat(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890859u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// GetDate and GetDateTime both return DateTime but map to separate reader methods, so the
		/// reader may treat date-only and date-time columns differently.
		/// </summary>
		public DateTime GetDate(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890854u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetDate");
				}
				return m_dataReader.GetDate(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890854u, 0, traceAddress);
				}
			}
		}

		public DateTime GetDateTime(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890855u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetDateTime");
				}
				return m_dataReader.GetDateTime(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890855u, 0, traceAddress);
				}
			}
		}

		public decimal GetDecimal(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890856u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetDecimal");
				}
				return m_dataReader.GetDecimal(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890856u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Returns the provider decimal type instead of System.Decimal. The reader performs the
		/// conversion.
		/// </summary>
		public IfxDecimal GetIfxDecimal(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890841u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxDecimal");
				}
				return m_dataReader.GetIfxDecimal(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890841u, 0, traceAddress);
				}
			}
		}

		public IfxDecimalFloat GetIfxDecimalFloat(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891201u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxDecimalFloat");
				}
				return m_dataReader.GetIfxDecimalFloat(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891201u, 0, traceAddress);
				}
			}
		}

		public double GetDouble(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890857u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetDouble");
				}
				return m_dataReader.GetDouble(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890857u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Always throws InvalidCast regardless of column type or row state, while SetGuid does
		/// forward to the reader.
		/// </summary>
		public Guid GetGuid(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890860u, 13u, 0, i);
			}
			try
			{
				throw ADP.InvalidCast();
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890860u, 0, traceAddress);
				}
			}
		}

		public string GetString(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890867u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetString");
				}
				return m_dataReader.GetString(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890867u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Forwards without the deleted-row check that GetString performs, so it does not throw on
		/// a deleted row itself.
		/// </summary>
		public IfxString GetIfxString(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890847u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetIfxString(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890847u, 0, traceAddress);
				}
			}
		}

		public TimeSpan GetTime(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890868u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetTime");
				}
				return m_dataReader.GetTime(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890868u, 0, traceAddress);
				}
			}
		}

		public TimeSpan GetTimeSpan(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890869u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetTimeSpan");
				}
				return m_dataReader.GetTimeSpan(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890869u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Chunked read. dataIndex is the offset within the column value, and buffer, bufferIndex
		/// and length give the destination. The return value comes from the reader.
		/// </summary>
		public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890836u);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetBytes");
				}
				return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890836u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Forwards with no deleted-row check in this class. The same holds for GetIfxRowId and
		/// GetIfxXml below.
		/// </summary>
		public IfxBinary GetIfxBinary(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890839u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetIfxBinary(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890839u, 0, traceAddress);
				}
			}
		}

		public IfxRowId GetIfxRowId(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891094u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetIfxRowId(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891094u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Character counterpart of GetBytes, with the same offset and destination parameters and
		/// the reader's return value.
		/// </summary>
		public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890838u);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetChars");
				}
				return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890838u, 0, traceAddress);
				}
			}
		}

		public IfxXml GetIfxXml(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890850u, 13u, 0, i);
			}
			try
			{
				return m_dataReader.GetIfxXml(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890850u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Provider date type from the reader, guarded by the deleted-row check like the other
		/// provider-typed getters.
		/// </summary>
		public IfxDate GetIfxDate(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890840u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxDate");
				}
				return m_dataReader.GetIfxDate(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890840u, 0, traceAddress);
				}
			}
		}

		public IfxDouble GetIfxDouble(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890842u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxDouble");
				}
				return m_dataReader.GetIfxDouble(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890842u, 0, traceAddress);
				}
			}
		}

		public IfxInt16 GetIfxInt16(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890843u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxInt16");
				}
				return m_dataReader.GetIfxInt16(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890843u, 0, traceAddress);
				}
			}
		}

		public IfxInt32 GetIfxInt32(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890844u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxInt32");
				}
				return m_dataReader.GetIfxInt32(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890844u, 0, traceAddress);
				}
			}
		}

		public IfxInt64 GetIfxInt64(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890845u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxInt64");
				}
				return m_dataReader.GetIfxInt64(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890845u, 0, traceAddress);
				}
			}
		}

		public IfxReal GetIfxReal(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890846u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxReal");
				}
				return m_dataReader.GetIfxReal(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890846u, 0, traceAddress);
				}
			}
		}

		public IfxReal370 GetIfxReal370(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891087u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxReal370");
				}
				return m_dataReader.GetIfxReal370(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891087u, 0, traceAddress);
				}
			}
		}

		public IfxTime GetIfxTime(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890848u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxTime");
				}
				return m_dataReader.GetIfxTime(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890848u, 0, traceAddress);
				}
			}
		}

		public IfxDateTime GetIfxDateTime(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890849u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxDateTime");
				}
				return m_dataReader.GetIfxDateTime(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890849u, 0, traceAddress);
				}
			}
		}

		public IfxClob GetIfxClob(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891214u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxClob");
				}
				return m_dataReader.GetIfxClob(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891214u, 0, traceAddress);
				}
			}
		}

		public IfxBlob GetIfxBlob(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891213u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("GetIfxBlob");
				}
				return m_dataReader.GetIfxBlob(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891213u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// No try/finally here, so the exit trace is written only when the reader returns normally.
		/// A deleted row throws after the entry trace.
		/// </summary>
		public XmlReader GetXmlReader(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890872u, 13u, 0, i);
			}
			if (m_isDeleted)
			{
				throw ADP.RowsHasBeenDeleted("GetXmlReader");
			}
			XmlReader xmlReader = m_dataReader.GetXmlReader(i);
			if (flag)
			{
				IfxTrace.PDExit(446890872u, 0, traceAddress);
			}
			return xmlReader;
		}

		/// <summary>
		/// Same shape as GetXmlReader, but the reader builds its SAX-style reader for the column.
		/// </summary>
		public XmlReader GetXmlSaxReader(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890873u, 13u, 0, i);
			}
			if (m_isDeleted)
			{
				throw ADP.RowsHasBeenDeleted("GetXmlSaxReader");
			}
			XmlReader xmlSaxReader = m_dataReader.GetXmlSaxReader(i);
			if (flag)
			{
				IfxTrace.PDExit(446890873u, 0, traceAddress);
			}
			return xmlSaxReader;
		}

		/// <summary>
		/// Schema set for the XML column at the given ordinal. None of the three overloads checks
		/// the deleted flag.
		/// </summary>
		public XmlSchemaSet GetXmlSchemaSet(int column)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890877u, 13u, 0, column);
			}
			XmlSchemaSet xmlSchemaSet = m_dataReader.GetXmlSchemaSet(column);
			if (flag)
			{
				IfxTrace.PDExit(446890877u, 0, traceAddress);
			}
			return xmlSchemaSet;
		}

		/// <summary>
		/// Looks up the schema set by numeric object id instead of by column. The id is traced as a
		/// string.
		/// </summary>
		public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890878u, 6u, 0, xsrObjectId.ToString());
			}
			XmlSchemaSet xmlSchemaSet = m_dataReader.GetXmlSchemaSet(xsrObjectId);
			if (flag)
			{
				IfxTrace.PDExit(446890878u, 0, traceAddress);
			}
			return xmlSchemaSet;
		}

		/// <summary>
		/// Overload taking the wrapped id type. Tracing reads its Value to log it.
		/// </summary>
		public XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890879u, 6u, 0, xsrObjectId.Value.ToString());
			}
			XmlSchemaSet xmlSchemaSet = m_dataReader.GetXmlSchemaSet(xsrObjectId);
			if (flag)
			{
				IfxTrace.PDExit(446890879u, 0, traceAddress);
			}
			return xmlSchemaSet;
		}

		/// <summary>
		/// Reads the XML schema object id stored for the column. It throws on a deleted row before
		/// contacting the reader.
		/// </summary>
		public IfxXsrObjectId GetIfxXsrObjectId(int column)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890851u, 13u, 0, column);
			}
			if (m_isDeleted)
			{
				throw ADP.RowsHasBeenDeleted("GetIfxXsrObjectId");
			}
			IfxXsrObjectId ifxXsrObjectId = m_dataReader.GetIfxXsrObjectId(column);
			if (flag)
			{
				IfxTrace.PDExit(446890851u, 0, traceAddress);
			}
			return ifxXsrObjectId;
		}

		/// <summary>
		/// Untyped write into column i through the reader. Type conversion and ordinal validation
		/// are the reader's job.
		/// </summary>
		public void SetValue(int i, object value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890931u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetValue");
				}
				m_dataReader.SetValue(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890931u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Writes a whole array of values through the reader in one call, after the deleted-row
		/// check.
		/// </summary>
		public void SetValues(object[] values)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890932u);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetValues");
				}
				m_dataReader.SetValues(values);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890932u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Marks column i to take its default. IsSetAsDefault reports that mark back.
		/// </summary>
		public void SetDefault(int i)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890920u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetDefault");
				}
				m_dataReader.SetDefault(i);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890920u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Unlike GetByte, which always throws, the byte setter forwards to the reader.
		/// </summary>
		public void SetByte(int i, byte value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890900u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetByte");
				}
				m_dataReader.SetByte(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890900u, 0, traceAddress);
				}
			}
		}

		public void SetChar(int i, char value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890902u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetChar");
				}
				m_dataReader.SetChar(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890902u, 0, traceAddress);
				}
			}
		}

		public void SetInt16(int i, short value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890924u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetInt16");
				}
				m_dataReader.SetInt16(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890924u, 0, traceAddress);
				}
			}
		}

		public void SetInt32(int i, int value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890925u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetInt32");
				}
				m_dataReader.SetInt32(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890925u, 0, traceAddress);
				}
			}
		}

		public void SetInt64(int i, long value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890926u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetInt64");
				}
				m_dataReader.SetInt64(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890926u, 0, traceAddress);
				}
			}
		}

		public void SetBoolean(int i, bool value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890899u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetBoolean");
				}
				m_dataReader.SetBoolean(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890899u, 0, traceAddress);
				}
			}
		}

		public void SetFloat(int i, float value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890922u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetFloat");
				}
				m_dataReader.SetFloat(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890922u, 0, traceAddress);
				}
			}
		}

		public void SetDate(int i, DateTime value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890917u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetDate");
				}
				m_dataReader.SetDate(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890917u, 0, traceAddress);
				}
			}
		}

		public void SetDateTime(int i, DateTime value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890918u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetDateTime");
				}
				m_dataReader.SetDateTime(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890918u, 0, traceAddress);
				}
			}
		}

		public void SetDecimal(int i, decimal value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890919u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetDecimal");
				}
				m_dataReader.SetDecimal(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890919u, 0, traceAddress);
				}
			}
		}

		public void SetDouble(int i, double value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890921u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetDouble");
				}
				m_dataReader.SetDouble(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890921u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Forwards to the reader even though GetGuid in this class always throws.
		/// </summary>
		public void SetGuid(int i, Guid value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890923u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetGuid");
				}
				m_dataReader.SetGuid(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890923u, 0, traceAddress);
				}
			}
		}

		public void SetString(int i, string value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890928u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetString");
				}
				m_dataReader.SetString(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890928u, 0, traceAddress);
				}
			}
		}

		public void SetIfxString(int i, IfxString value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890912u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxString");
				}
				m_dataReader.SetIfxString(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890912u, 0, traceAddress);
				}
			}
		}

		public void SetTime(int i, TimeSpan value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890929u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetTime");
				}
				m_dataReader.SetTime(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890929u, 0, traceAddress);
				}
			}
		}

		public void SetTimeSpan(int i, TimeSpan value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890930u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetTimeSpan");
				}
				m_dataReader.SetTimeSpan(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890930u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Takes the whole array as the column value. There is no offset or length as in GetBytes.
		/// </summary>
		public void SetBytes(int i, byte[] buffer)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890901u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetBytes");
				}
				m_dataReader.SetBytes(i, buffer);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890901u, 0, traceAddress);
				}
			}
		}

		public void SetIfxBinary(int i, IfxBinary value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890904u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxBinary");
				}
				m_dataReader.SetIfxBinary(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890904u, 0, traceAddress);
				}
			}
		}

		public void SetChars(int i, char[] buffer)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890903u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetChars");
				}
				m_dataReader.SetChars(i, buffer);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890903u, 0, traceAddress);
				}
			}
		}

		public void SetIfxDate(int i, IfxDate value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890905u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxDate");
				}
				m_dataReader.SetIfxDate(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890905u, 0, traceAddress);
				}
			}
		}

		public void SetIfxDecimal(int i, IfxDecimal value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890906u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxDecimal");
				}
				m_dataReader.SetIfxDecimal(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890906u, 0, traceAddress);
				}
			}
		}

		public void SetIfxDecimalFloat(int i, IfxDecimalFloat value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891202u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxDecimalFloat");
				}
				m_dataReader.SetIfxDecimalFloat(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891202u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Writes an XML value through the reader after the deleted-row check. The remaining
		/// provider-typed setters follow the same pattern.
		/// </summary>
		public void SetIfxXml(int i, IfxXml value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890915u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxXml");
				}
				m_dataReader.SetIfxXml(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890915u, 0, traceAddress);
				}
			}
		}

		public void SetIfxDouble(int i, IfxDouble value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890907u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxDouble");
				}
				m_dataReader.SetIfxDouble(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890907u, 0, traceAddress);
				}
			}
		}

		public void SetIfxInt16(int i, IfxInt16 value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890908u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxInt16");
				}
				m_dataReader.SetIfxInt16(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890908u, 0, traceAddress);
				}
			}
		}

		public void SetIfxInt32(int i, IfxInt32 value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890909u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxInt32");
				}
				m_dataReader.SetIfxInt32(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890909u, 0, traceAddress);
				}
			}
		}

		public void SetIfxInt64(int i, IfxInt64 value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890910u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxInt64");
				}
				m_dataReader.SetIfxInt64(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890910u, 0, traceAddress);
				}
			}
		}

		public void SetIfxReal(int i, IfxReal value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890911u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxReal");
				}
				m_dataReader.SetIfxReal(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890911u, 0, traceAddress);
				}
			}
		}

		public void SetIfxReal370(int i, IfxReal370 value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446891086u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxReal370");
				}
				m_dataReader.SetIfxReal370(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446891086u, 0, traceAddress);
				}
			}
		}

		public void SetIfxTime(int i, IfxTime value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890913u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxTime");
				}
				m_dataReader.SetIfxTime(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890913u, 0, traceAddress);
				}
			}
		}

		public void SetIfxDateTime(int i, IfxDateTime value)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890914u, 13u, 0, i);
			}
			try
			{
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("SetIfxDateTime");
				}
				m_dataReader.SetIfxDateTime(i, value);
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890914u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Deletes the current row. Non-dynamic cursors delete by native row handle. Dynamic
		/// cursors run a generated statement through the SQL-exec call. On success the row is
		/// flagged deleted and RecordsAffected holds the count.
		/// </summary>
		public unsafe void Delete()
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890830u);
			}
			try
			{
				Ifx32.RETCODE retCode = Ifx32.RETCODE.SUCCESS;
				// Reset before any validation, so every exit from this method, including a thrown
				// check, leaves RecordsAffected at 0 or at the count from a successful delete.
				m_recordsAffected = 0;
				if (IsClosed)
				{
					throw ADP.CursorClosed("Delete");
				}
				// The cursor must sit on a valid row. Before the first Read or after the end, this
				// throws DataReaderNoData.
				if (!m_dataReader.IsValidRow)
				{
					throw ADP.DataReaderNoData();
				}
				if (!Updatable)
				{
					throw ADP.NeedsUpdatableCursor("Delete");
				}
				// A row already deleted, either by an earlier Delete or as reported by Fetch,
				// cannot be deleted again.
				if (m_isDeleted)
				{
					throw ADP.RowsHasBeenDeleted("Delete");
				}
				// A row added through the reader and not yet fetched from the server is refused.
				if (m_dataReader.IsAddedRow)
				{
					throw ADP.CanNotUpdateNewRow("Delete ");
				}
				// Any type except Dynamic deletes by the reader's current row handle. Dynamic
				// builds SQL from the column metadata instead.
				if (m_cursorType != IfxCursorType.Dynamic)
				{
					m_deleteWcoParams.hRow = m_dataReader.CurrentRowHandle;
					// Pinning keeps the field's address fixed while the native code reads the
					// block, since the block lives inside this managed object.
					fixed (IfxDeleteWcoParameters* deleteWcoParameters = &m_deleteWcoParams)
					{
						try
						{
							retCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLDeleteWcoADONET(deleteWcoParameters);
						}
						catch (Exception ex)
						{
							IfxConnPool.HandleUnknownErrors("SQLDeleteWcoADONET (Params)", ex, true);
						}
						// SUCCESS and SUCCESS_WITH_INFO both count as a one-row delete, so
						// RecordsAffected becomes exactly 1 on this path.
						if (retCode == Ifx32.RETCODE.SUCCESS || Ifx32.RETCODE.SUCCESS_WITH_INFO == retCode)
						{
							m_isDeleted = true;
							m_recordsAffected = 1;
						}
						else
						{
							// The error is built without being thrown so it can be inspected
							// first. An IfxException whose errors report an update or delete
							// concurrency violation is replaced by ADP's concurrency-violation
							// exception.
							Exception ex = m_connection.HandleErrorNoThrow(m_stmt, Ifx32.SQL_HANDLE.STMT, retCode);
							if (ex != null)
							{
								if (ex is IfxException)
								{
									IfxException ifxException = (IfxException)ex;
									if (ifxException.Errors.ContainsUpdateDeleteConcurrencyViolation)
									{
										throw ADP.UpdateDeleteConcurrencyViolation("Delete");
									}
								}
								// Any other error is rethrown as built. If HandleErrorNoThrow
								// returns null, nothing is thrown and m_isDeleted stays false.
								throw ex;
							}
						}
					}
				}
				else
				{
					// The wrappers use the metadata and base table name to produce the parameter
					// count, one parameter description per key value, and the SQL text in a
					// StringBuilder.
					m_dataWrappers.GetParamInfoList(ParamsForOp.DeleteDynamic, m_metaData, m_quotedBaseTableName, out int paramCount, out IfxParamInfo[] paramInfos, out System.Text.StringBuilder stringBuilder);
					if (flag)
					{
						IfxTrace.PDData1(446890830u, 10u, 13u, 0, paramCount);
					}
					// The text is turned into a string so it can be pinned as a char pointer. The
					// builder reference is dropped right away.
					string sqlText = stringBuilder.ToString();
					stringBuilder = null;
					if (flag)
					{
						IfxTrace.PDData1(446890830u, 30u, 13u, 0, sqlText);
					}
					// Three nested fixed blocks pin the parameter block, the first element of the
					// parameter array and the SQL characters. All three pointers stay valid for
					// the native call.
					fixed (IfxExecResultSetParameters* execResultSetParams = &m_execResultSetParams)
					{
						fixed (IfxParamInfo* paramInfoPtr = &paramInfos[0])
						{
							fixed (char* sqlBuffer = sqlText)
							{
								// These pointers go stale once the fixed blocks end. Every call
								// site rewrites them before the next native call.
								m_execResultSetParams.pszSqlStrIn = sqlBuffer;
								m_execResultSetParams.iNumParams = paramCount;
								m_execResultSetParams.rgParamInfo = paramInfoPtr;
								// Cleared so the count read after the call comes only from this
								// execution.
								m_execResultSetParams.iRowsAffected = 0;
								m_execResultSetParams.sStmtType = 8;
								try
								{
									retCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecResultSetADONET(execResultSetParams);
								}
								catch (Exception ex)
								{
									IfxConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", ex, true);
								}
								if (retCode == Ifx32.RETCODE.SUCCESS || Ifx32.RETCODE.SUCCESS_WITH_INFO == retCode)
								{
									m_isDeleted = true;
									// The native call reports the row count, so a dynamic delete
									// can record more or fewer than one row.
									m_recordsAffected = m_execResultSetParams.iRowsAffected;
								}
								else
								{
									// NO_DATA means the generated statement matched no row, which
									// is reported as a concurrency violation rather than a plain
									// failure.
									if (Ifx32.RETCODE.NO_DATA == retCode)
									{
										throw ADP.UpdateDeleteConcurrencyViolation("Delete");
									}
									m_connection.HandleError(m_stmt, Ifx32.SQL_HANDLE.STMT, retCode);
								}
							}
						}
					}
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890830u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Inserts the values held in a record from CreateRecord by executing the SQL text and
		/// parameters that the record builds. RecordsAffected is set from the native row count.
		/// </summary>
		public unsafe void Insert(IfxUpdatableRecord updatableRecord)
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890882u);
			}
			Ifx32.RETCODE retCode = Ifx32.RETCODE.SUCCESS;
			try
			{
				if (IsClosed)
				{
					throw ADP.CursorClosed("Insert");
				}
				// The whole insert path sits inside this check. A non-updatable cursor skips to
				// the NeedsUpdatableCursor throw at the end.
				if (Updatable)
				{
					// Reset before argument validation, so a null or foreign record leaves
					// RecordsAffected at 0.
					m_recordsAffected = 0;
					if (updatableRecord == null)
					{
						throw ADP.ArgumentNull("updatableRecord");
					}
					// Only records built by this result set are accepted. A record from another
					// result set throws even if its columns match.
					if (!updatableRecord.IsChildOf(this))
					{
						throw ADP.UpdatableRecordNotCreatedByResultSet();
					}
					// The record supplies the parameter count, parameter descriptions and SQL
					// text. paramInfos may be null when no parameters are needed.
					updatableRecord.GetParamInfoList(out int paramCount, out IfxParamInfo[] paramInfos, out System.Text.StringBuilder stringBuilder);
					string sqlText = stringBuilder.ToString();
					stringBuilder = null;
					if (flag)
					{
						IfxTrace.PDData2(446890882u, 10u, 13u, 0, paramCount, 6u, 0, sqlText);
					}
					// The row count is cleared and the statement-type code is set before pinning.
					// The SQL pointer and parameters are filled inside the fixed blocks.
					m_execResultSetParams.iRowsAffected = 0;
					m_execResultSetParams.sStmtType = 15;
					fixed (IfxExecResultSetParameters* execResultSetParams = &m_execResultSetParams)
					{
						fixed (char* sqlBuffer = sqlText)
						{
							m_execResultSetParams.pszSqlStrIn = sqlBuffer;
							try
							{
								// The first element of a null array cannot be pinned. A null list
								// is therefore sent as zero parameters with a null pointer.
								if (paramInfos != null)
								{
									fixed (IfxParamInfo* paramInfoPtr = &paramInfos[0])
									{
										m_execResultSetParams.iNumParams = paramCount;
										m_execResultSetParams.rgParamInfo = paramInfoPtr;
										retCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecResultSetADONET(execResultSetParams);
									}
								}
								else
								{
									m_execResultSetParams.iNumParams = 0;
									m_execResultSetParams.rgParamInfo = null;
									retCode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecResultSetADONET(execResultSetParams);
								}
							}
							catch (Exception ex)
							{
								IfxConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", ex, true);
							}
							// SUCCESS and SUCCESS_WITH_INFO both pass. Any other code goes to the
							// connection's error handler for this statement.
							if (retCode != Ifx32.RETCODE.SUCCESS && Ifx32.RETCODE.SUCCESS_WITH_INFO != retCode)
							{
								m_connection.HandleError(m_stmt, Ifx32.SQL_HANDLE.STMT, retCode);
							}
							// Read after the error check, so the count reflects this execution,
							// since iRowsAffected was cleared before the call.
							m_recordsAffected = m_execResultSetParams.iRowsAffected;
							return;
						}
					}
				}
				// Reached only for a non-updatable cursor, because the updatable path either
				// returns above or throws.
				throw ADP.NeedsUpdatableCursor("Insert");
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890882u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Schema table comes straight from the reader, which no longer queries key info because
		/// the constructor turned that off.
		/// </summary>
		public DataTable GetSchemaTable()
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890866u);
			}
			try
			{
				return m_dataReader.GetSchemaTable();
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890866u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Moves to the next row. The exit trace logs whether a row was reached.
		/// </summary>
		public bool Read()
		{
			bool result = false;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890890u);
			}
			try
			{
				// Forward-only cursors use the reader's plain Read, which reports no deleted
				// state, so the flag is reset to false after each move.
				if (m_cursorType == IfxCursorType.ForwardOnly)
				{
					result = m_dataReader.Read();
					m_isDeleted = false;
				}
				else
				{
					// Scrollable cursors fetch the next row with the reader's Fetch, which sets
					// m_isDeleted directly through its out parameter.
					result = m_dataReader.Fetch(FetchDirection.Next, 0L, out m_isDeleted);
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit1(446890890u, 0, traceAddress, 34u, 0, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Advances the reader to its next result and resets the per-result state kept here, so
		/// later deletes and navigation act on the new result's cursor.
		/// </summary>
		public bool NextResult()
		{
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890889u);
			}
			try
			{
				m_recordsAffected = -1;
				// Setting the rebuild flag to 1 again makes the next non-dynamic delete pass a
				// fresh flag for the new result.
				m_deleteWcoParams.fRebuildStmt = 1;
				m_cursorName = null;
				// The reader's running count is captured before advancing so the part belonging to
				// this step can be found afterwards.
				int recordsAffected = m_dataReader.RecordsAffected;
				bool result = m_dataReader.NextResult();
				if (result)
				{
					// Only the increase is attributed to this step. For example, 5 before and 8
					// after gives 3. If no further result exists, RecordsAffected stays -1.
					m_recordsAffected = m_dataReader.RecordsAffected - recordsAffected;
					m_cursorType = m_dataReader.CursorType;
					m_skipDeleted = m_dataReader.SkipDeleted;
					// Metadata and base table name are refreshed only when the new result has
					// columns. A column-less result keeps the values from before.
					if (m_dataReader.FieldCount > 0)
					{
						m_metaData = m_dataReader.MetaData;
						m_quotedBaseTableName = m_dataReader.GetQuotedQualifiedBaseTableName(0);
					}
				}
				return result;
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit(446890889u, 0, traceAddress);
				}
			}
		}

		/// <summary>
		/// Moves to an absolute row position on a scrollable cursor.
		/// </summary>
		public bool ReadAbsolute(long position)
		{
			bool result = false;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890891u, 6u, 0, position.ToString());
			}
			try
			{
				if (IsClosed)
				{
					throw ADP.CursorClosed("ReadAbsolute");
				}
				if (Scrollable)
				{
					// Positions must be 1 or more. 0 or any negative value throws
					// ArgumentOutOfRange before any fetch.
					if (position <= 0)
					{
						throw new ArgumentOutOfRangeException();
					}
					result = m_dataReader.Fetch(FetchDirection.Absolute, position, out m_isDeleted);
				}
				else
				{
					throw ADP.NeedsScrollableCursor("ReadAbsolute");
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit1(446890891u, 0, traceAddress, 34u, 0, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Moves to the first row. A forward-only cursor is allowed here only while the reader's
		/// IsBOF reports true, because Scrollable alone would refuse it.
		/// </summary>
		public bool ReadFirst()
		{
			bool result = false;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890892u);
			}
			try
			{
				if (IsClosed)
				{
					throw ADP.CursorClosed("ReadFirst");
				}
				// Scrollable is evaluated first and throws on a closed reader, but the IsClosed
				// check above has already ruled that out.
				if (Scrollable || m_dataReader.IsBOF())
				{
					result = m_dataReader.Fetch(FetchDirection.First, 0L, out m_isDeleted);
				}
				else
				{
					throw ADP.NeedsScrollableCursor("ReadFirst");
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit1(446890892u, 0, traceAddress, 34u, 0, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Fetches the last row. It needs a scrollable cursor and has no IsBOF exception like
		/// ReadFirst.
		/// </summary>
		public bool ReadLast()
		{
			bool result = false;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890893u);
			}
			try
			{
				if (IsClosed)
				{
					throw ADP.CursorClosed("ReadLast");
				}
				if (Scrollable)
				{
					result = m_dataReader.Fetch(FetchDirection.Last, 0L, out m_isDeleted);
				}
				else
				{
					throw ADP.NeedsScrollableCursor("ReadLast");
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit1(446890893u, 0, traceAddress, 34u, 0, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Steps back one row through Fetch. A forward-only cursor throws NeedsScrollableCursor.
		/// </summary>
		public bool ReadPrevious()
		{
			bool result = false;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry(446890894u);
			}
			try
			{
				if (IsClosed)
				{
					throw ADP.CursorClosed("ReadPrevious");
				}
				if (Scrollable)
				{
					result = m_dataReader.Fetch(FetchDirection.Previous, 0L, out m_isDeleted);
				}
				else
				{
					throw ADP.NeedsScrollableCursor("ReadPrevious");
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit1(446890894u, 0, traceAddress, 34u, 0, result);
				}
			}
			return result;
		}

		/// <summary>
		/// Moves by an offset from the current row. Unlike ReadAbsolute, the offset is not
		/// range-checked here, so sign and zero handling are left to Fetch.
		/// </summary>
		public bool ReadRelative(long position)
		{
			bool result = false;
			bool flag = IfxTrace.IsTraceOn();
			ulong traceAddress = 0uL;
			if (flag)
			{
				IfxTrace.PDEntry1(446890895u, 6u, 0, position.ToString());
			}
			try
			{
				if (IsClosed)
				{
					throw ADP.CursorClosed("ReadRelative");
				}
				if (Scrollable)
				{
					result = m_dataReader.Fetch(FetchDirection.Relative, position, out m_isDeleted);
				}
				else
				{
					throw ADP.NeedsScrollableCursor("ReadRelative");
				}
			}
			finally
			{
				if (flag)
				{
					IfxTrace.PDExit1(446890895u, 0, traceAddress, 34u, 0, result);
				}
			}
			return result;
		}
	}
}
