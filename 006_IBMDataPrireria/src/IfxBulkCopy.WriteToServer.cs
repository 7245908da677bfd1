/*
 * Copies rows from a submitted source into a destination table through native bulk-copy calls.
 * WriteToServer holds the connection latch and switches off parameter streaming. It optionally
 * empties or locks the table, then derives an INSERT statement from a SELECT * query through the
 * command builder. Each batch sends its first row with SQLBulkCopyFirstRowADONET and the following
 * rows with SQLBulkCopyOneRowADONET, and every CHECK_ERROR_INTERVAL rows it closes with
 * SQLStopBulkCopyADONET. A SQL_NEED_DATA return hands control to CopyDataByChunks, which streams
 * long values from the data reader or current DataRow. Cleanup runs before any abort is turned
 * into an exception.
 */
using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Security;

namespace IBM.Data.Prireria
{
    // The copy of the submitted rows to the destination table.
    public sealed partial class IfxBulkCopy
    {
        // use submitted source (based on type provided) and copy to the destination table
        [SecuritySafeCritical]
        internal unsafe void WriteToServer()
        {
            // The entry trace records the m_notifyAfter setting; the matching pdFncExit call sits
            // in the finally block, so the exit trace is written on every path, including errors.
            pdFncEntry1(695u,
                PD_TYPE_BOOL,
                0,
                (object)m_notifyAfter);

            // Zero-initialized so that fields never set later, such as pInsertStmt before the
            // first row, start as zero or null when the struct is passed to native code.
            IfxBulkCopyFirstRowParameters pdDataFirstRow = default;

            // i counts rows handed to the native layer across all batches. It drives the
            // RowsCopied notifications, the interval checks and the final stop decision in the
            // finally block.
            int i = 0, paramIndex, listOfSrcOrdinalsCap = 0;

            Ifx32.RETCODE rc = Ifx32.RETCODE.SUCCESS;
            string insertStmt;
            IfxBulkCopyOneRowParameters pdDataSecondNRow;
            IfxParameterCollection parameters = null;
            IfxParamInfo[] paramInfo;

            // Passed as the last argument to every SQLStopBulkCopyADONET call. It is 1 unless the
            // TableLock option opened a transaction.
            int rollBack = 1; // if value is 1 then allow rollback
            // Once set by an exception, errors from the final SQLStopBulkCopyADONET are no longer
            // raised, so the first exception stays the one the caller sees.
            bool partialRowReceived = false;
            bool storeParamStreamingValue = true;
            pdDataFirstRow.iOrgCommandTimeout = 0;

            // The latch is taken before the try block and released in finally, so it is held for
            // the whole copy and freed even when validation fails.
            m_connection.GetLatch("IfxBulkCopy.WriteToServer");
            // Parameter streaming is off during the copy; the saved value is restored in finally
            // after every outcome.
            storeParamStreamingValue = m_connection._bParamStreaming;
            m_connection._bParamStreaming = false;

            try
            {
                // This check sits inside the try block, so a missing table name still restores
                // streaming and releases the latch.
                if (m_destinationTableName == null)
                {
                    throw ADP.MissingProperty("IfxBulkCopy", "DestinationTableName");
                }


                // Traces the length of m_srcFieldNameLookup and the destination table name.
                pdFncData2(695u,
                    10u,
                    PD_TYPE_SINT,
                    0,
                    (object)m_srcFieldNameLookup.Length,
                    PD_TYPE_STRING,
                    0,
                    m_destinationTableName);

                // bulk copy is not allowed inside a transaction
                if (m_connection._dbcWrapper._isInTransaction)
                {
                    throw ADP.DB2BulkCopy_InTransaction();
                }


                // The finally block sets the adapter, builder and command back to null. So each
                // call normally creates them afresh here and takes a new statement handle.
                if (m_dataAdapter == null)
                {
                    m_dataAdapter = new IfxDataAdapter();
                }

                if (m_commandBuilder == null)
                {
                    m_commandBuilder = new IfxCommandBuilder();
                }

                if (m_command == null)
                {
                    m_command = m_connection.CreateCommand();
                    // m_hStmt is the handle that every native bulk-copy, SQLParamData and
                    // SQLPutData call in this file works on.
                    m_hStmt = m_command.GetStatementHandle();

                    // first associate the command with the dataset
                    m_dataAdapter.SelectCommand = m_command;

                    // register the builder for dynamic sql generation
                    m_commandBuilder.DataAdapter = m_dataAdapter;

                    // Double quotes become the identifier quotes that the builder uses in the
                    // generated INSERT text.
                    m_commandBuilder.QuotePrefix = "\"";
                    m_commandBuilder.QuoteSuffix = "\"";
                }

                // begin timer for bulk copy timeout
                SetAbortTimer();

                // if user request truncation, empty the database
                if ((m_copyOptions & IfxBulkCopyOptions.Truncate) == IfxBulkCopyOptions.Truncate)
                {
                    // Holds the command's own timeout while the bulk-copy timeout is swapped in,
                    // so it can be put back after the DELETE.
                    int iClientToOrgCommandTimeout = 0;

                    // Temporarily set command timeout to bulk copy timeout if user
                    // explicitly specified bulk copy timeout
                    if (m_bulkCopyTimeout != 0)
                    {
                        iClientToOrgCommandTimeout = m_command.CommandTimeout;
                        m_command.CommandTimeout = m_bulkCopyTimeout;
                    }

                    // The table is emptied before any row is read, so a later failure in the copy
                    // still leaves it empty.
                    m_command.CommandText = "DELETE FROM " + m_destinationTableName;
                    m_command.ExecuteNonQuery();

                    // Change back to user command timeout value if bulk copy timeout is specified
                    if (m_bulkCopyTimeout != 0)
                    {
                        m_command.CommandTimeout = iClientToOrgCommandTimeout;
                    }
                }

                // if user request table lock, upgrade share lock to exclusive lock.
                if ((m_copyOptions & IfxBulkCopyOptions.TableLock) == IfxBulkCopyOptions.TableLock)
                {
                    // Initiate transaction for TableLock option only
                    m_transaction = m_connection.BeginTransaction();
                    // The lock statement runs on the same transaction, so the exclusive lock lasts
                    // until the Commit in finally.
                    m_command.Transaction = m_transaction;

                    // inside the transaction, the bulk copy must not roll back
                    rollBack = 0;

                    int iClientToOrgCommandTimeout = 0;

                    // Temporarily set command timeout to bulk copy timeout if user
                    // explicitly specified bulk copy timeout
                    if (m_bulkCopyTimeout != 0)
                    {
                        iClientToOrgCommandTimeout = m_command.CommandTimeout;
                        m_command.CommandTimeout = m_bulkCopyTimeout;
                    }

                    // Locks the table in exclusive mode inside the open transaction.
                    m_command.CommandText = "LOCK TABLE " + m_destinationTableName + " IN EXCLUSIVE MODE";
                    m_command.ExecuteNonQuery();

                    // Change back to user command timeout value if bulk copy timeout is specified
                    if (m_bulkCopyTimeout != 0)
                    {
                        m_command.CommandTimeout = iClientToOrgCommandTimeout;
                    }
                }
                else
                {
                    // Without TableLock, rollBack keeps its initial value of 1.
                    rollBack = 1;
                }

                // the destination table query is used to build the insert command
                m_command.CommandText = "SELECT * FROM " + m_destinationTableName;

                // a non-participating column will have m_listOfSrcOrdinalsToCopy[colOrd] = -1
                // Also, the count of stuff to be copied gets stored in variable listOfSrcOrdinalsCap
                bool bReordered = BuildInternalColumnMapping(out int[] m_listOfSrcOrdinalsToCopy, out listOfSrcOrdinalsCap);

                // The insert command is built from the full mapping, in which -1 marks a column
                // that takes no part. Compression happens only afterward.
                IfxCommand insertCommand = m_commandBuilder.GetInsertCommand(m_listOfSrcOrdinalsToCopy);

                // In case of bReordered = true make a new array for targeted columns only
                if (bReordered == true)
                {
                    m_listOfSrcOrdinalsToCopy = CompressInternalColumnMapping(m_listOfSrcOrdinalsToCopy, listOfSrcOrdinalsCap);
                }

                // The SQL text is kept as a string so it can be pinned and handed to the native
                // first-row call of each batch.
                insertStmt = insertCommand.CommandText;

                // With no mapped columns, parameters stays null and the native calls receive a
                // null parameter array with a count of zero.
                if (listOfSrcOrdinalsCap != 0)
                {
                    parameters = insertCommand.Parameters;

                    for (paramIndex = 0; paramIndex < parameters.Count; ++paramIndex)
                    {
                        IfxParameter parameter = parameters[paramIndex];
                        // Long and LOB-typed parameters are switched to put-data mode. Their
                        // values then arrive through a SQL_NEED_DATA round trip that
                        // CopyDataByChunks answers.
                        if (parameter.IfxType == IfxType.Clob ||
                            parameter.IfxType == IfxType.Blob ||
                            parameter.IfxType == IfxType.Text ||
                            parameter.IfxType == IfxType.Byte ||
                            parameter.IfxType == IfxType.DbClob ||
                            parameter.IfxType == IfxType.LongVarBinary ||
                            parameter.IfxType == IfxType.LongVarGraphic)
                        {
                            parameter.EnablePutData = true;
                        }
                    }
                }

                // The structure sizes are filled in so the native side receives the byte size of
                // each parameter block it reads.
                pdDataFirstRow.iSize = sizeof(IfxBulkCopyFirstRowParameters);
                pdDataFirstRow.hStmt = m_hStmt;
                pdDataFirstRow.iNumParams = listOfSrcOrdinalsCap;
                pdDataFirstRow.prgParamInfo = null;
                pdDataFirstRow.bDisableTimeout = (m_bulkCopyTimeout == 0) ? 0 : 1;

                pdDataSecondNRow.iSize = sizeof(IfxBulkCopyOneRowParameters);
                pdDataSecondNRow.hStmt = m_hStmt;
                pdDataSecondNRow.iNumParams = listOfSrcOrdinalsCap;
                pdDataSecondNRow.prgParamInfo = null;

                // Time to check SQLSTE between sql bulk copy.
                int nextCheckErrorTime = CHECK_ERROR_INTERVAL;

                // Each pass of this outer loop starts a batch: it reads one row and sends it with
                // the first-row call. The inner loop then sends the rest until an interval check,
                // an abort or the end of the source.
                while (!m_bAborting)
                {
                    if (!ReadSource())
                    {
                        break;
                    }

                    if (listOfSrcOrdinalsCap != 0)
                    {
                        // Rebuilds the parameter info for the row just read, using the compressed
                        // ordinal list when columns were reordered.
                        paramInfo = GetParameters(parameters, m_listOfSrcOrdinalsToCopy, listOfSrcOrdinalsCap);

                        // The statement text and parameter array are pinned only for the native
                        // call. The pointers stored in pdDataFirstRow are not valid outside these
                        // fixed blocks.
                        fixed (char* pInsertStmt = insertStmt)
                        {
                            pdDataFirstRow.pInsertStmt = pInsertStmt;
                            fixed (IfxParamInfo* pParamInfo = paramInfo)
                            {
                                pdDataFirstRow.prgParamInfo = pParamInfo;

                                rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBulkCopyFirstRowADONET(&pdDataFirstRow);
                            }
                        }
                    }
                    else
                    {
                        fixed (char* pInsertStmt = insertStmt)
                        {
                            pdDataFirstRow.pInsertStmt = pInsertStmt;

                            rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBulkCopyFirstRowADONET(&pdDataFirstRow);
                        }
                    }

                    // SUCCESS and SUCCESS_WITH_INFO both count as sent. SQL_NEED_DATA means
                    // put-data parameters still wait for their values; any other code goes to
                    // HandleError.
                    if (rc != Ifx32.RETCODE.SUCCESS && Ifx32.RETCODE.SUCCESS_WITH_INFO != rc)
                    {
                        if (Ifx32.RETCODE.SQL_NEED_DATA == rc)
                        {
                            CopyDataByChunks();
                        }
                        else
                        {
                            m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                        }
                    }

                    // From here on, each new batch passes 0 in this flag whatever the timeout
                    // setting.
                    pdDataFirstRow.bDisableTimeout = 0;

                    while (true)
                    {
                        // The row just sent is counted before the checks. The first row of a batch
                        // therefore counts as soon as the inner loop is entered.
                        ++i;

                        // after the num of SQL_NOTIFY_AFTER rows transferred, signal the application
                        if (m_notifyAfter != 0 && i % m_notifyAfter == 0 && MyRowsCopiedEventHandler != null)
                        {
                            pdFncData1(695u,
                                200u,
                                PD_TYPE_SINT,
                                0,
                                (object)i);

                            IfxRowsCopiedEventArgs e = new IfxRowsCopiedEventArgs(i);
                            OnRowsCopied(e);
                            // Setting Abort in the handler stops further reads. The flag also
                            // makes the outer loop end, and the finally block then stops the open
                            // batch with rollBack.
                            if (e.Abort)
                            {
                                // user request to abort, terminating bulk copy task
                                m_bAborting = true;
                                m_causeOfAbort = IfxBulkCopyAbortTypes.UserAbort;

                                pdFncData1(695u,
                                    210u, PD_TYPE_SINT,
                                    0, (object)i);
                                break;
                            }
                        }

                        // every CHECK_ERROR_INTERVAL rows, check the error condition for BC task
                        if (nextCheckErrorTime == i)
                        {
                            nextCheckErrorTime += CHECK_ERROR_INTERVAL;

                            // Closes the current batch with a timeout argument of 0 so its errors
                            // can be collected.
                            rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStopBulkCopyADONET(m_hStmt, 0, rollBack);

                            if (Ifx32.RETCODE.SUCCESS != rc && Ifx32.RETCODE.SUCCESS_WITH_INFO != rc)
                            {
                                // terminate the BC task.
                                m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                            }
                            // Diagnostics are added to m_errors. RowNumberOffset is then set to
                            // the row count at which this batch ended.
                            m_errors = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, Ifx32.RETCODE.SUCCESS_WITH_INFO, m_errors);
                            pdFncData1(695u,
                                150u,
                                PD_TYPE_SINT,
                                0,
                                (object)m_errors.Count);
                            m_errors.RowNumberOffset = i;
                            break;
                        }

                        // Picks up an abort flag set outside this loop before the next source row
                        // is read.
                        if (m_bAborting)
                        {
                            pdFncData1(695u,
                                160u,
                                PD_TYPE_SINT,
                                0,
                                (object)i);
                            break;
                        }

                        // When the source runs out, the inner loop ends. The outer loop then calls
                        // ReadSource again before it stops.
                        if (!ReadSource())
                        {
                            break;
                        }

                        // Later rows in a batch reuse the statement prepared by the first-row
                        // call, so only the parameter array is pinned here.
                        if (listOfSrcOrdinalsCap != 0)
                        {
                            paramInfo = GetParameters(parameters, m_listOfSrcOrdinalsToCopy, listOfSrcOrdinalsCap);

                            fixed (IfxParamInfo* pParamInfo = paramInfo)
                            {
                                pdDataSecondNRow.prgParamInfo = pParamInfo;

                                rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBulkCopyOneRowADONET(&pdDataSecondNRow);
                            }
                        }
                        else
                        {
                            rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLBulkCopyOneRowADONET(&pdDataSecondNRow);
                        }

                        // Same return handling as for the first row of the batch.
                        if (rc != Ifx32.RETCODE.SUCCESS)
                        {
                            if (Ifx32.RETCODE.SUCCESS_WITH_INFO != rc)
                            {
                                if (Ifx32.RETCODE.SQL_NEED_DATA == rc)
                                {
                                    CopyDataByChunks();
                                }
                                else
                                {
                                    m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                                }
                            }
                        }
                    }
                }
            }
            catch (IfxException e1)
            {
                pdTraceCodePath(1);
                // A canceled operation is turned into abort state instead of an exception here.
                // The switch after finally then throws the matching error.
                if (e1.Errors.ContainsProcessingCanceled)
                {
                    m_bAborting = true;

                    // QueryTimeout is recorded only when no cause is set yet, so an earlier cause
                    // such as UserAbort is kept.
                    if (m_causeOfAbort == IfxBulkCopyAbortTypes.NoAbort)
                    {
                        m_causeOfAbort = IfxBulkCopyAbortTypes.QueryTimeout;
                    }
                }
                else
                {
                    // Marks the copy as failed so that errors from the final stop cannot replace
                    // this exception.
                    partialRowReceived = true;
                    throw ADP.TraceException(e1);
                }
            }
            catch (Exception e)
            {
                // Any other exception also marks the copy as failed before it is traced and
                // rethrown.
                partialRowReceived = true;
                pdTraceCodePath(2);
                throw ADP.TraceException(e);
            }
            finally
            {
                // Holds an exception from the final stop so it can be thrown only after all
                // cleanup below has run.
                Exception exc = null;
                // The batch is still open when the row count is not a multiple of the interval, or
                // when aborting. At an exact multiple without abort, the interval check already
                // stopped it; with i = 0 and no abort, the stop is skipped.
                if ((m_hStmt != IntPtr.Zero) && (i % CHECK_ERROR_INTERVAL != 0) ||
                    ((m_hStmt != IntPtr.Zero) && m_bAborting))
                {
                    try
                    {
                        // Closes the last batch, passing the timeout argument kept in
                        // pdDataFirstRow (set to 0 at the start) and the rollBack choice.
                        rc = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLStopBulkCopyADONET(m_hStmt, pdDataFirstRow.iOrgCommandTimeout, rollBack);
                        // Errors from the stop are raised only when no earlier exception marked
                        // the copy as failed.
                        if (!partialRowReceived && rc != Ifx32.RETCODE.SUCCESS && Ifx32.RETCODE.SUCCESS_WITH_INFO != rc)
                        {
                            m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, rc);
                        }
                    }
                    catch (IfxException e1)
                    {
                        pdTraceCodePath(3);
                        // Cancellation during the stop is treated like cancellation during the
                        // copy: it becomes abort state with QueryTimeout as the default cause.
                        if (e1.Errors.ContainsProcessingCanceled)
                        {
                            m_bAborting = true;
                            if (m_causeOfAbort == IfxBulkCopyAbortTypes.NoAbort)
                            {
                                m_causeOfAbort = IfxBulkCopyAbortTypes.QueryTimeout;
                            }
                        }
                        else
                        {
                            partialRowReceived = true;
                            exc = e1;
                        }
                    }
                    catch (Exception e1)
                    {
                        partialRowReceived = true;
                        pdTraceCodePath(4);
                        exc = e1;
                    }
                }

                // only with the table lock is there a transaction to commit
                if (m_transaction != null)
                {
                    m_transaction.Commit();
                    m_transaction = null;
                }

                // Disables the abort timer so it cannot fire after this call has returned.
                if (m_abortTimer != null)
                {
                    m_abortTimer.Change(System.Threading.Timeout.Infinite, System.Threading.Timeout.Infinite);
                }

                // Collects the diagnostics that remain on the statement handle after the final
                // stop.
                m_errors = Ifx32.GetDiagErrors(m_hStmt, Ifx32.SQL_HANDLE.STMT, Ifx32.RETCODE.SUCCESS_WITH_INFO, m_errors);

                // Clears the source and command state so the next call starts from scratch with a
                // new source.
                m_dupDeletedDataRow = null;
                m_curDataRow = null;
                m_srcDataReader = null;
                m_isIfxDataReader = false;
                m_srcDataTable = null;
                m_command = null;
                m_commandBuilder = null;
                m_dataAdapter = null;

                // The connection is restored before any saved exception is thrown, so callers get
                // it back with its streaming setting and latch as before.
                m_connection._bParamStreaming = storeParamStreamingValue;
                m_connection.ReleaseLatch("IfxBulkCopy.WriteToServer");

                pdFncExit(695u);
                if (exc != null)
                {
                    pdTraceCodePath(5);
                    throw ADP.TraceException(exc);
                }
            }

            // Abort state is turned into an exception only after all cleanup has finished.
            if (m_bAborting)
            {
                pdFncData1(695u,
                    500u,
                    PD_TYPE_STRING,
                    0,
                    (object)m_causeOfAbort.ToString());

                // BulkCopyTimeout and UserAbort each get their own exception. Every other cause,
                // including QueryTimeout, is reported as a query timeout.
                switch (m_causeOfAbort)
                {
                    case IfxBulkCopyAbortTypes.BulkCopyTimeout:
                        throw ADP.OperationInterrupted("WriteToServer", "BulkCopyTimeout");
                    case IfxBulkCopyAbortTypes.UserAbort:
                        throw ADP.DB2BulkCopyAborted();
                    default:
                        throw ADP.OperationInterrupted("WriteToServer", "QueryTimeout");
                }
            }
        }
 
    
        /// <summary>
        /// CopyDataByChunks: sends the data of the parameters that need data at execution time.
        /// </summary>
        unsafe internal void CopyDataByChunks()
        {
            // The trace state is read once, and every trace call below is guarded by it.
            bool traceOn = IfxTrace.IsTraceOn();
            ulong mTimeStamp = 0;
            if (traceOn) IfxTrace.PDEntry1(446825121u, 11u, 0, (object)(int)m_sourceType);

            Ifx32.RETCODE retcode;
            int columnIndex, woffset = 0;
            IntPtr token;

            System.Type cType;
            byte[] sData = null;
            object cData = null;
            int objSize = 0;

            try
            {
                /* Go thru the parameters, finding out which ones need any data */
                while (true)
                {
                    // SQLParamData returns SQL_NEED_DATA for each parameter that still needs a
                    // value, along with a token for it. Success or SUCCESS_WITH_INFO means every
                    // value has been supplied and the loop ends.
                    retcode = (Ifx32.RETCODE)
                    UnsafeNativeMethods.Ifx32.SQLParamData(
                        m_hStmt,
                        out token);

                    if (Ifx32.RETCODE.SQL_NEED_DATA != retcode)
                    {
                        if ((0 == retcode)
                        || (Ifx32.RETCODE.SUCCESS_WITH_INFO == retcode))
                            break;
                        else
                            m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, retcode);
                    }

                    if (traceOn) IfxTrace.PDData1(446825121u, 10u,
                        11u, 0, (object)token);

                    /* Do we need to pass any data for this column? */
                    columnIndex = *((int*)token);

                    if (traceOn) IfxTrace.PDData1(446825121u, 15u,
                        11u, 0, (object)columnIndex);

                    // The offset and size are reset for each column, since chunked reads of a
                    // column start at position 0.
                    objSize = 0;
                    woffset = 0;
                    if (BulkCopySourceType.DataReader == m_sourceType)
                    {
                        // For reader sources, the declared field type picks char or byte
                        // streaming.
                        cType = m_srcDataReader.GetFieldType(columnIndex);
                        if (
                                (typeof(String) == cType) ||
                                (typeof(char[]) == cType) ||
                                (typeof(Char) == cType)
                            )
                        {
                            // The scratch buffers are created once and kept in fields, so later
                            // columns and calls reuse them.
                            if (null == m_charScratchBuffer)
                                m_charScratchBuffer = new char[CHAR_SCRATCHBUFFER_SIZE];
                            int charsRead;

                            do
                            {
                                if (traceOn) IfxTrace.PDData1(446825121u, 40u,
                                    11u, 0, (object)woffset);
                                // Reads up to CHAR_SCRATCHBUFFER_SIZE chars starting at woffset.
                                // Each char is sent as two bytes, hence charsRead * 2.
                                charsRead = (int)m_srcDataReader.GetChars(columnIndex, woffset,
                                    m_charScratchBuffer, 0, CHAR_SCRATCHBUFFER_SIZE);

                                if (traceOn) IfxTrace.PDData1(446825121u, 45u,
                                    11u, 0, (object)charsRead);

                                // A read of zero sends nothing. So an empty value, or a last read
                                // after a length that is an exact multiple of the buffer, adds no
                                // SQLPutData call.
                                if (charsRead != 0)
                                {
                                    fixed (char* pindex = &m_charScratchBuffer[0])
                                    {
                                        retcode = (Ifx32.RETCODE)
                                            UnsafeNativeMethods.Ifx32.SQLPutData(
                                                m_hStmt, (IntPtr)pindex, charsRead * 2);

                                        if (0 != retcode)
                                            m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, retcode);

                                        woffset += charsRead;
                                    }
                                }
                            } while (charsRead == CHAR_SCRATCHBUFFER_SIZE);
                        }
                        else if ((typeof(Byte[]) == cType) || (typeof(Byte) == cType))
                        {
                            if (null == m_byteScratchBuffer)
                                m_byteScratchBuffer = new byte[BYTE_SCRATCHBUFFER_SIZE];
                            int bytesRead;

                            do
                            {
                                if (traceOn) IfxTrace.PDData1(446825121u, 20u,
                                    11u, 0, (object)woffset);
                                // Bytes are streamed the same way as chars, but each unit is one
                                // byte, so bytesRead is passed to SQLPutData unchanged.
                                bytesRead = (int)m_srcDataReader.GetBytes(columnIndex, woffset,
                                    m_byteScratchBuffer, 0, BYTE_SCRATCHBUFFER_SIZE);

                                if (traceOn) IfxTrace.PDData1(446825121u, 25u,
                                    11u, 0, (object)bytesRead);

                                if (bytesRead != 0)
                                {
                                    fixed (byte* pindex = &m_byteScratchBuffer[0])
                                    {
                                        retcode = (Ifx32.RETCODE)
                                            UnsafeNativeMethods.Ifx32.SQLPutData(
                                                m_hStmt, (IntPtr)pindex, bytesRead);

                                        if (0 != retcode)
                                            m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, retcode);

                                        woffset += bytesRead;
                                    }
                                }
                            } while (bytesRead == BYTE_SCRATCHBUFFER_SIZE);
                        }
                        else
                        {
                            if (traceOn) IfxTrace.PDData1(446825121u, 30u,
                                5u, 0, cType.ToString());
                            // Any other field type cannot be streamed and ends the copy with an
                            // invalid-cast error.
                            throw ADP.InvalidCast();
                        }
                    }
                    else
                    {
                        // For DataRow sources, the branch is chosen by the runtime type of the
                        // stored value, not by the column's declared type.
                        cType = m_curDataRow[columnIndex].GetType();
                        objSize = 0;

                        // no null-termination for byte vectors
                        if (typeof(byte[])==cType)
                        {
                            sData = (byte[])m_curDataRow[columnIndex];
                            if (null != sData)
                            {
                                objSize = sData.Length;
                                // The row's array is pinned and its whole length is sent in a
                                // single SQLPutData call.
                                fixed (byte* pindex = &((byte[])m_curDataRow[columnIndex])[0])
                                {
                                    retcode = (Ifx32.RETCODE)
                                        UnsafeNativeMethods.Ifx32.SQLPutData(
                                            m_hStmt, (IntPtr)pindex, objSize);

                                    if (0 != retcode)
                                        m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, retcode);
                                }
                            }
                        }
                        else if (typeof(char[]) == cType)
                        {
                            cData = m_curDataRow[columnIndex];
                            if (null != cData)
                                objSize = ((char[])cData).Length * 2;
                        }
                        else if (typeof(String) == cType)
                        {
                            cData = m_curDataRow[columnIndex];
                            if (null != cData)
                                objSize = ((String)cData).Length * 2;
                        }
                        else if (typeof(Char) == cType)
                        {
                            if (null == m_charScratchBuffer)
                                m_charScratchBuffer = new char[CHAR_SCRATCHBUFFER_SIZE];
                            cData = m_charScratchBuffer;

                            if (null != m_curDataRow[columnIndex])
                            {
                                m_charScratchBuffer[0] = (Char)m_curDataRow[columnIndex];
                                objSize = 2;
                            }
                        }
                        else if (typeof(Byte) == cType)
                        {
                            if (null == m_byteScratchBuffer)
                                m_byteScratchBuffer = new byte[BYTE_SCRATCHBUFFER_SIZE];

                            if (null != m_curDataRow[columnIndex])
                            {
                                // A single byte goes through the scratch buffer so that a pinned
                                // address can be passed to SQLPutData with a size of 1.
                                m_byteScratchBuffer[0] = (Byte)m_curDataRow[columnIndex];
                                sData = m_byteScratchBuffer;
                                objSize = 1;

                                fixed (byte* pindex = &m_byteScratchBuffer[0])
                                {
                                    retcode = (Ifx32.RETCODE)
                                        UnsafeNativeMethods.Ifx32.SQLPutData(
                                            m_hStmt, (IntPtr)pindex, objSize);
                                    if (0 != retcode)
                                        m_connection.HandleError(m_hStmt, Ifx32.SQL_HANDLE.STMT, retcode);
                                }
                            }
                        }
                        else
                        {
                            // Unsupported value types are traced by name and rejected with an
                            // invalid-cast error.
                            if (traceOn) IfxTrace.PDData1(446825121u, 30u,
                                5u, 0, cType.ToString());
                            throw ADP.InvalidCast();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Failures are traced before they are rethrown to the bulk-copy loop in
                // WriteToServer.
                if (traceOn) IfxTrace.PDData1(446825121u, 100u, 5u, 0, "PROBE ONLY");
                ADP.TraceException(e);
                throw e;
            }
            finally
            {
                // The exit trace is written whether the loop ended normally or threw.
                if (traceOn) IfxTrace.PDExit(446825121u, 0, mTimeStamp);
            }
        }
 

        #region Trace helpers
        /// <summary>
        /// Type tags passed to IfxTrace alongside each traced value in the calls above.
        /// </summary>
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_SINT = 13;

        // Public API ids: category 3 of the provider's trace component (0x1AA3xxxx).
        private static uint NMP_API_ID(uint fnc)
        {
            // For fnc = 695 the result is 0x1AA302B7. The function number fills the low bits under
            // a fixed prefix of 0x1AA30000.
            return fnc | (3u << 16) | (84u << 19) | (3u << 27);
        }

        /// <summary>
        /// Each wrapper turns a local function number into a full trace id and forwards its
        /// arguments to IfxTrace unchanged. pdFncExit passes zero for both of the remaining values.
        /// </summary>
        private static void pdFncEntry1(uint fnc, uint t1, int s1, object d1) { IfxTrace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1); }
        private static void pdFncExit(uint fnc) { IfxTrace.PDExit(NMP_API_ID(fnc), 0, 0ul); }
        private static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1) { IfxTrace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1); }
        private static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) { IfxTrace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2); }
        // Code-path bits are not recorded.
        private static void pdTraceCodePath(uint nbit) { }
        #endregion
    }
}
