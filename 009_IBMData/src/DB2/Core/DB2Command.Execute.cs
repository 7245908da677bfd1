using System;
using System.Collections.Generic;
using System.Data;

namespace IBM.Data.DB2
{
	public sealed partial class DB2Command
	{
		/// <summary>
		/// Runs the command and hands its first result to a new DB2DataReader, which owns the statement
		/// until it is closed. SchemaOnly prepares the statement without running it; maxRows stops the
		/// cursor after that many rows (0: no limit).
		/// </summary>
		internal DB2DataReader ExecuteReaderObject(CommandBehavior behavior, string method, DB2CursorType cursorType,
			bool abortOnOptValueChg, bool skipDeleted, bool isResultSet, int maxRows)
		{
			int iRowsAffected, iCursorType, bfFlags;
			DB2DataReader dataReader = null;
			try
			{
				IntPtr stmt = Execute(behavior, method, cursorType, abortOnOptValueChg, maxRows, out iRowsAffected, out iCursorType, out bfFlags);
				// The cursor the statement got (the server may give another type than asked for),
				// and bit 2 of its flags marks it updatable, as NextResult sets them for later results.
				dataReader = new DB2DataReader(stmt, IntPtr.Zero, this, behavior, _cmdWrapper, (DB2CursorType)iCursorType, skipDeleted, isResultSet);
				dataReader.Updatable = (bfFlags & 2) == 2;
				dataReader.MaxRows = maxRows;
				// The rows EF leaves the reader to skip and limit (a number or the name of a parameter
				// "@..." holding it), as IfxCommand hands them on.
				if (RowsToSkipAndLimit != null)
				{
					dataReader.m_rowsToSkip = RowCount(RowsToSkipAndLimit[0]);
					dataReader.m_rowsToLimit = RowCount(RowsToSkipAndLimit[1]);
				}
				// The command builder reads the columns of the first result from here, as NextResult
				// sets them for the later ones.
				ReaderColumnDDInfo = dataReader.ColumnDDInfo;
				if (iRowsAffected >= 0)
					dataReader.UpdateRecordsAffected(iRowsAffected);
				weakDataReaderReference = new WeakReference(dataReader);
				cmdState = ConnectionState.Fetching;
				DataReaderOpen = true;
				dataReader.FirstResult();
			}
			catch
			{
				if (dataReader == null)
					CloseFromDataReader();
				throw;
			}
			return dataReader;
		}

		int RowCount(string count)
		{
			return count == null ? -1 : Convert.ToInt32(count.StartsWith("@") ? Parameters[count].Value : count);
		}

		/// <summary>
		/// Runs the command without a reader: the cursor of a statement that returns rows is closed at
		/// once, and the rows affected are returned (-1 when there is no count).
		/// </summary>
		internal int ExecuteNonQueryObject()
		{
			int iRowsAffected;
			try
			{
				IntPtr stmt = Execute(CommandBehavior.Default, "ExecuteNonQuery", DB2CursorType.ForwardOnly, false, 0, out iRowsAffected, out _, out _);
				UnsafeNativeMethods.DB232.SQLFreeStmt(stmt, (short)DB232.STMT.CLOSE);
				m_iRowsAffected = iRowsAffected;
			}
			finally
			{
				CloseFromDataReader();
			}
			return iRowsAffected;
		}

		/// <summary>
		/// The execute sequence: the connection takes the command into its executing state, the
		/// parameters are marshalled into their native buffers, and the statement runs through
		/// SQLExecDirectADONET (its text, or none for a command that Prepare prepared). Parameters the
		/// driver asks for (SQL_NEED_DATA) are streamed; output parameters are read back.
		/// </summary>
		private unsafe IntPtr Execute(CommandBehavior behavior, string method, DB2CursorType cursorType,
			bool abortOnOptValueChg, int maxRows, out int iRowsAffected, out int iCursorType, out int bfFlags)
		{
			DB2Connection.DB2Permission.Demand();
			ValidateConnectionAndTransaction(method);
			IntPtr stmt = GetStatementHandle();
			string text = AdjustedCommandText;
			if (string.IsNullOrEmpty(text))
				throw ADP.CommandTextRequired(method);

			DB232.RETCODE rc;
			iRowsAffected = -1;
			iCursorType = (int)cursorType;
			bfFlags = 0;
			if ((behavior & CommandBehavior.SchemaOnly) != 0)
			{
				rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLPrepareADONET(stmt, text, (int)behavior, CommandTimeout);
				if (rc != DB232.RETCODE.SUCCESS)
					_connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, rc);
				return stmt;
			}

			List<string> namedParams = _namedParamList == null ? null : new List<string>((string[])_namedParamList.ToArray(typeof(string)));
			DB2ParamInfo[] paramInfo = null;
			if (_parameterCollection != null && _parameterCollection.Count > 0)
			{
				paramInfo = namedParams != null ? _parameterCollection.GetParamInfoList(namedParams) : _parameterCollection.GetParamInfoList();
				_parameterCollection.CollectionIsBound = true;
			}

			DB2ExecDirectParameters exec = new DB2ExecDirectParameters();
			exec.iSize = sizeof(DB2ExecDirectParameters);
			exec.hStmt = stmt;
			exec.iNumParams = paramInfo == null ? 0 : paramInfo.Length;
			exec.bfCommandBehavior = (int)behavior;
			exec.cursorType = (int)cursorType;
			exec.bfCmdProperties = (int)_cmdProperty | (abortOnOptValueChg ? (int)DB2CmdProperty.AbortOnOptValueChg : 0);
			exec.commandTimeoutValue = CommandTimeout;
			exec.iMaxRows = maxRows;
			fixed (char* pszText = text)
			fixed (DB2ParamInfo* pParamInfo = paramInfo)
			{
				exec.pszStatementText = _isPrepared ? null : pszText;
				exec.pParamInfo = pParamInfo;
				rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecDirectADONET(&exec);
			}

			iCursorType = exec.cursorType;
			bfFlags = exec.bfFlags;
			iRowsAffected = exec.iRowsAffected;
			if (rc == DB232.RETCODE.SQL_NEED_DATA)
				StreamInputParameters(behavior, false, (_cmdProperty & DB2CmdProperty.ExecNonQuery) != 0, ref iRowsAffected, ref iCursorType, ref bfFlags);
			else if (rc == DB232.RETCODE.NO_DATA)
				// A searched UPDATE or DELETE that found no rows.
				iRowsAffected = 0;
			else if (rc != DB232.RETCODE.SUCCESS)
				_connection.HandleError(stmt, DB232.SQL_HANDLE.STMT, rc);

			if (paramInfo != null)
			{
				if (namedParams != null)
					_parameterCollection.GetOutputValues(namedParams);
				else
					_parameterCollection.GetOutputValues();
			}
			return stmt;
		}
	}
}
