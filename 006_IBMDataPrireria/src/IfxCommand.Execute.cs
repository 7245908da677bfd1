using System;
using System.Data;

namespace IBM.Data.Prireria
{
	// The execute sequence of the call-level path, for the reader, non-query, page reader and
	// result set paths of IfxCommand, through IfxExecDirectParameters and SQLExecDirectADONET; a U2
	// server takes ExecuteReaderObjectUci and ExecuteNonQueryObjectUci instead. Data-at-execute
	// parameters go through StreamInputParameters.
	public sealed partial class IfxCommand
	{
		internal IfxDataReader ExecuteReaderObject(CommandBehavior behavior, string method, IfxCursorType cursorType,
			bool abortOnOptValueChg, bool skipDeleted, bool isResultSet, int maxRows)
		{
			bool myTrace = IfxTrace.IsTraceOn();
			if (myTrace) IfxTrace.PDEntry1(0x1AA20528, 6, 0, method);
			IfxDataReader dataReader = null;
			ValidateConnectionAndTransaction(method);
			try
			{
				if (_connection._connSettings._bIsU2ServerType)
				{
					dataReader = ExecuteReaderObjectUci(behavior);
					dataReader.FirstResult();
					// Kept as on the native path below, so closing the connection closes the reader.
					weakDataReaderReference = new WeakReference(dataReader);
					return dataReader;
				}

				_cmdProperty |= IfxCmdProperty.ExecReader;
				if (abortOnOptValueChg)
				{
					_cmdProperty |= IfxCmdProperty.AbortOnOptValueChg;
				}
				try
				{
					IntPtr stmt = GetStatementHandle();
					// Key columns are described on their own statement handle.
					IntPtr keyinfostmt = ((behavior & CommandBehavior.KeyInfo) != 0) ? GetKeyInfoStatementHandle() : IntPtr.Zero;
					ExecuteStatement(stmt, behavior, cursorType, maxRows, false, method, out int iCursorType, out int bfFlags);
					// The cursor the statement got, updatable when its flags say so, as NextResult
					// sets them for the later results.
					dataReader = new IfxDataReader(stmt, keyinfostmt, this, behavior, _cmdWrapper, (IfxCursorType)iCursorType, skipDeleted, isResultSet);
					dataReader.Updatable = (bfFlags & (int)CLI_EXECDIRECT_FLAGS.UPDATABLE) != 0;
					// The command builder reads the columns of the first result from here, as NextResult
					// sets them for the later ones.
					ReaderColumnDDInfo = dataReader.ColumnDDInfo;
					dataReader.FirstResult();
				}
				finally
				{
					_cmdProperty &= ~(IfxCmdProperty.ExecReader | IfxCmdProperty.AbortOnOptValueChg);
				}
				// The reader now owns the cursor; closing it (CloseFromDataReader) ends the
				// executing state of the command and the connection.
				weakDataReaderReference = new WeakReference(dataReader);
				DataReaderOpen = true;
				cmdState = ConnectionState.Fetching;
				return dataReader;
			}
			catch
			{
				if (dataReader == null)
				{
					CloseFromDataReader();
				}
				throw;
			}
			finally
			{
				if (myTrace) IfxTrace.PDExit(0x1AA20528, 0, 0ul);
			}
		}

		internal int ExecuteNonQueryObject()
		{
			bool myTrace = IfxTrace.IsTraceOn();
			if (myTrace) IfxTrace.PDEntry(0x1AA20529);
			int iRows = -1;
			ValidateConnectionAndTransaction("ExecuteNonQuery");
			try
			{
				if (_connection._connSettings._bIsU2ServerType)
				{
					iRows = ExecuteNonQueryObjectUci();
				}
				else
				{
					IntPtr stmt = GetStatementHandle();
					iRows = ExecuteStatement(stmt, CommandBehavior.Default, IfxCursorType.ForwardOnly, 0, true, "ExecuteNonQuery", out _, out _);
					// A non-query reads no result: any cursor the statement opened is closed.
					UnsafeNativeMethods.Ifx32.SQLFreeStmt(stmt, (short)Ifx32.STMT.CLOSE);
				}
				m_iRowsAffected = iRows;
				return iRows;
			}
			finally
			{
				CloseFromDataReader();
				if (myTrace) IfxTrace.PDExit(0x1AA20529, 0, 0ul);
			}
		}

		/// <summary>
		/// Executes the command text (or the prepared statement) on stmt with the bound parameters,
		/// streams the data-at-execute parameters, reads the output parameters back and returns the
		/// rows affected (-1 when the server counts none).
		/// </summary>
		private unsafe int ExecuteStatement(IntPtr stmt, CommandBehavior behavior, IfxCursorType cursorType, int maxRows, bool bIsExecNonQuery, string method, out int iCursorType, out int bfFlags)
		{
			int iNumParams = (_parameterCollection == null) ? 0 : _parameterCollection.Count;
			IfxParamInfo[] paramInfo = (iNumParams > 0) ? _parameterCollection.GetParamInfoList() : null;
			string commandText = AdjustedCommandText;
			if (string.IsNullOrEmpty(commandText))
				throw ADP.CommandTextRequired(method);
			IfxCmdProperty properties = _isPrepared ? (_cmdProperty | IfxCmdProperty.Prepared) : _cmdProperty;
			IfxExecDirectParameters parms = new IfxExecDirectParameters();
			Ifx32.RETCODE rc;
			fixed (char* pText = commandText)
			fixed (IfxParamInfo* pParamInfo = paramInfo)
			{
				parms.iSize = sizeof(IfxExecDirectParameters);
				parms.hStmt = stmt;
				parms.pszStatementText = pText;
				parms.iNumParams = iNumParams;
				parms.pParamInfo = pParamInfo;
				parms.bfCommandBehavior = (int)behavior;
				parms.cursorType = (int)cursorType;
				parms.bfCmdProperties = (int)properties;
				parms.commandTimeoutValue = CommandTimeout;
				parms.iMaxRows = maxRows;
				parms.iRowsAffected = -1;
				parms.bfFlags = 0;
				rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLExecDirectADONET(&parms);
			}
			if (iNumParams > 0)
			{
				_parameterCollection.CollectionIsBound = true;
			}

			int iRowsAffected = parms.iRowsAffected;
			iCursorType = parms.cursorType;
			bfFlags = parms.bfFlags;
			if (rc == Ifx32.RETCODE.SQL_NEED_DATA)
			{
				iRowsAffected = -1;
				StreamInputParameters(behavior, (bfFlags & (int)CLI_EXECDIRECT_FLAGS.BATCHSTMT) != 0, bIsExecNonQuery,
					ref iRowsAffected, ref iCursorType, ref bfFlags);
			}
			else if (rc != Ifx32.RETCODE.SUCCESS && rc != Ifx32.RETCODE.NO_DATA)
			{
				// SUCCESS_WITH_INFO is reported as an info message; errors throw.
				_connection.HandleError(stmt, Ifx32.SQL_HANDLE.STMT, rc);
			}

			if (iNumParams > 0)
			{
				_parameterCollection.GetOutputValues();
			}
			return iRowsAffected;
		}
	}
}
