/*
 * Runs SQL text, a stored procedure call or a whole-table select through one native request that
 * each command keeps. PrepareRequest creates the request on the connection's current handle and
 * prepares the host text, caching that text so a repeated run only resets the request. It also
 * records the marker descriptions that BindParameters uses to build one MpDcData per marker.
 * Execute runs statements that have no cursor and copies output values back, while
 * ExecuteDbDataReader opens a cursor when the prepared statement has columns. @name markers are
 * rewritten to '?' before preparing and matched back by name. Changing the connection, or
 * disposing, destroys the request.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Data.Common;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// A statement run on the server. The statement is prepared in a native request of the
    /// connection; parameter values are bound by name to @name markers, else by position, through
    /// MPParamConverter.
    /// </summary>
    public sealed class iDB2Command : DbCommand, ICloneable
    {
        /// <summary>
        /// Never null, because the setter turns null into an empty string. hostCommandText and
        /// PrepareRequest therefore trim it without a null check.
        /// </summary>
        private string m_commandText = String.Empty;
        private CommandType m_commandType = CommandType.Text;
        /// <summary>
        /// In seconds, and passed as queryTimeout to Execute and OpenCursor. It is 30 by default, 0
        /// is allowed, and the setter rejects negative values.
        /// </summary>
        private int m_commandTimeout = 30;
        private iDB2Connection m_connection;
        private iDB2Transaction m_transaction;
        private iDB2ParameterCollection m_parameters = new iDB2ParameterCollection();
        private UpdateRowSource m_updatedRowSource = UpdateRowSource.Both;
        private bool m_designTimeVisible = true;
        private bool m_setAllValues = true;
        private bool m_useOptimisticUpdateColumns;
        /// <summary>
        /// PrepareRequest compares this with hostCommandText. It is set to null wherever the
        /// request or a prepare option changes, so that the next run prepares again.
        /// </summary>
        private string m_preparedText;              // host text of the prepared statement
        /// <summary>
        /// The result-set column count from the last Prepare. A value of 0 sends
        /// ExecuteDbDataReader and ExecuteNonQuery down the Execute path instead of opening a
        /// cursor.
        /// </summary>
        private uint m_numberOfColumns;
        /// <summary>
        /// Lets PrepareRequest notice that the connection now has a different handle. It also lets
        /// DestroyRequest skip the native call for a handle that is no longer current.
        /// </summary>
        private IntPtr m_requestConnection;         // connection handle the request belongs to
        private string[] m_markerNames;             // the @name of each marker sent as '?' (null: by position)

        internal IntPtr m_dcRequest = IntPtr.Zero;  // native request of this command
        /// <summary>
        /// Holds one entry per marker of the prepared statement, in marker order. It is empty
        /// before the first prepare, so BindParameters then builds an empty array.
        /// </summary>
        internal MPHostCol[] m_paramColInfo = new MPHostCol[0];

        public iDB2Command()
        {
        }

        public iDB2Command(string cmdText)
        {
            CommandText = cmdText;
        }

        public iDB2Command(string cmdText, iDB2Connection connection)
        {
            CommandText = cmdText;
            m_connection = connection;
        }

        public iDB2Command(string cmdText, iDB2Connection connection, iDB2Transaction transaction)
        {
            CommandText = cmdText;
            m_connection = connection;
            m_transaction = transaction;
        }

        object ICloneable.Clone()
        {
            // The clone shares the connection and transaction but not the native request, so it
            // prepares on its own first run. DesignTimeVisible, SetAllValues and
            // UseOptimisticUpdateColumns are not copied and keep their defaults.
            iDB2Command c = new iDB2Command(m_commandText, m_connection, m_transaction);
            c.m_commandType = m_commandType;
            c.m_commandTimeout = m_commandTimeout;
            c.m_updatedRowSource = m_updatedRowSource;
            foreach (iDB2Parameter p in m_parameters)
                c.m_parameters.Add((iDB2Parameter)((ICloneable)p).Clone());
            return c;
        }

        public override string CommandText
        {
            get { return m_commandText; }
            set { m_commandText = (value == null) ? String.Empty : value; }
        }

        public override CommandType CommandType
        {
            get { return m_commandType; }
            set { m_commandType = value; }
        }

        public override int CommandTimeout
        {
            get { return m_commandTimeout; }
            set
            {
                // 0 passes and reaches the driver as "no limit", while -1 throws.
                if (value < 0)
                    throw new ArgumentException(MPResourceManager.InvalidPropertyValue("CommandTimeout"));
                m_commandTimeout = value;
            }
        }

        public new iDB2Connection Connection
        {
            get { return m_connection; }
            set
            {
                // The request belongs to the old connection's handle, so it is released before
                // switching. Assigning the same connection keeps the prepared statement.
                if (m_connection != value)
                    DestroyRequest();
                m_connection = value;
            }
        }

        protected override DbConnection DbConnection
        {
            get { return m_connection; }
            // The cast throws InvalidCastException for another provider's DbConnection. A null
            // value passes through and clears the connection.
            set { Connection = (iDB2Connection)value; }
        }

        public new iDB2Transaction Transaction
        {
            get { return m_transaction; }
            set { m_transaction = value; }
        }

        protected override DbTransaction DbTransaction
        {
            get { return m_transaction; }
            set { m_transaction = (iDB2Transaction)value; }
        }

        public new iDB2ParameterCollection Parameters
        {
            get { return m_parameters; }
        }

        protected override DbParameterCollection DbParameterCollection
        {
            get { return m_parameters; }
        }

        public override UpdateRowSource UpdatedRowSource
        {
            get { return m_updatedRowSource; }
            set { m_updatedRowSource = value; }
        }

        [Browsable(false), DesignOnly(true)]
        public override bool DesignTimeVisible
        {
            get { return m_designTimeVisible; }
            set { m_designTimeVisible = value; }
        }

        /// <summary>False lets the command builder send unchanged SET values as unassigned.</summary>
        internal bool SetAllValues
        {
            get { return m_setAllValues; }
            set { m_setAllValues = value; }
        }

        /// <summary>Asks the server to add the row change token and RID columns to a query.</summary>
        internal bool UseOptimisticUpdateColumns
        {
            get { return m_useOptimisticUpdateColumns; }
            set
            {
                // The option is sent with Prepare, so changing it forces a new prepare even when
                // the text is the same.
                if (m_useOptimisticUpdateColumns != value)
                    m_preparedText = null;
                m_useOptimisticUpdateColumns = value;
            }
        }

        /// <summary>
        /// The statement text sent to the server: a CALL for a stored procedure, a SELECT of all
        /// columns for a table, otherwise CommandText.
        /// </summary>
        internal string hostCommandText
        {
            get
            {
                string text = m_commandText.Trim();
                // A text that already starts with "CALL " (in any case) is sent as written, and so
                // is any text of another command type.
                if (m_commandType == CommandType.StoredProcedure && !text.StartsWith("CALL ", StringComparison.OrdinalIgnoreCase))
                {
                    // One marker a parameter; the return value comes back apart from the markers.
                    StringBuilder sb = new StringBuilder("CALL ").Append(text);
                    // Trace: with parameters a (Input), b (Output) and r (ReturnValue), the text
                    // "MYPROC" becomes "CALL MYPROC(?, ?)". With no parameters it becomes "CALL
                    // MYPROC".
                    int markers = 0;
                    foreach (iDB2Parameter p in m_parameters)
                    {
                        if (p.Direction != ParameterDirection.ReturnValue)
                            sb.Append(markers++ == 0 ? "(?" : ", ?");
                    }
                    if (markers > 0)
                        sb.Append(')');
                    return sb.ToString();
                }
                // The table name is appended as it is, with no quoting: "LIB.T" gives "SELECT *
                // FROM LIB.T".
                if (m_commandType == CommandType.TableDirect)
                    return "SELECT * FROM " + text;
                return text;
            }
        }

        public new iDB2Parameter CreateParameter()
        {
            return new iDB2Parameter();
        }

        protected override DbParameter CreateDbParameter()
        {
            return CreateParameter();
        }

        public override void Prepare()
        {
            // Preparing needs an open connection and non-blank text, and throws otherwise.
            PrepareRequest();
        }

        /// <summary>Asks the server to stop the statement that runs in this command's request.</summary>
        public override void Cancel()
        {
            // Nothing has been prepared, so no statement can be running on a request.
            if (m_dcRequest == IntPtr.Zero)
                return;
            MpDcCancelStruct cancel = new MpDcCancelStruct();
            // Uses the handle the request was created on, which can differ from the connection's
            // current handle.
            cancel.connection = m_requestConnection;
            int rc = CwbDc.CancelCommand(m_dcRequest, ref cancel);
            // A warning code is only traced. Any other non-zero code throws through reportDCError.
            if (rc != 0)
                reportDCError(rc);
        }

        public override int ExecuteNonQuery()
        {
            PrepareRequest();
            // A statement with a result set opens a reader and closes it at once. The statement
            // runs, but the call returns -1 instead of a row count.
            if (m_numberOfColumns > 0)
            {
                using (DbDataReader r = ExecuteDbDataReader(CommandBehavior.Default))
                    return -1;
            }
            uint columns;
            // Binding comes after PrepareRequest because the marker descriptions come from it. The
            // result is the driver's rowsAffected.
            return Execute(BindParameters(), out columns);
        }

        /// <summary>
        /// Runs the prepared statement with these marker values, then sets the Output,
        /// InputOutput and ReturnValue parameters from what the driver wrote back; frees the
        /// values this command allocated (those the driver wrote back stay the driver's).
        /// columns: those of a procedure's first result set, open on the request, 0 when none.
        /// </summary>
        private int Execute(MpDcData[] values, out uint columns)
        {
            // Clone copies the structs, so the copy keeps the pointers that BindParameters
            // allocated even after the driver writes its own pointers into values. Only the copy's
            // pointers are freed.
            MpDcData[] sent = (MpDcData[])values.Clone();
            try
            {
                MpDcExecute exec = new MpDcExecute();
                exec.numberOfParameters = (uint)values.Length;
                exec.queryTimeout = m_commandTimeout;
                // With no markers, null is passed instead of an empty array.
                int rc = CwbDc.Execute(m_dcRequest, ref exec, values.Length > 0 ? values : null);
                if (rc != 0)
                    reportDCError(rc);
                // values has one entry per marker, so index i matches m_paramColInfo[i] and
                // ParameterOfMarker(i). Input parameters are left unchanged.
                for (int i = 0; i < values.Length; i++)
                {
                    iDB2Parameter p = ParameterOfMarker(i);
                    if (p.Direction == ParameterDirection.Output || p.Direction == ParameterDirection.InputOutput)
                        p.Value = iDB2DataReader.ConvertValue(this, i, m_paramColInfo[i], ref values[i]);
                }
                // exec.returnValue is 0 when the procedure returns nothing, so a ReturnValue
                // parameter then gets 0, not null.
                foreach (iDB2Parameter p in m_parameters)
                {
                    if (p.Direction == ParameterDirection.ReturnValue)
                        p.Value = exec.returnValue;
                }
                columns = exec.numberOfColumns;
                return exec.rowsAffected;
            }
            finally
            {
                // Runs even when reportDCError throws, so the allocated input memory is released
                // on every path.
                FreeValues(sent);
            }
        }

        public override object ExecuteScalar()
        {
            using (DbDataReader r = ExecuteDbDataReader(CommandBehavior.SingleRow))
            {
                // Reads only column 0 of the first row, and gives null when there is no row. The
                // using block closes the reader before the value is returned.
                return r.Read() ? r.GetValue(0) : null;
            }
        }

        public new iDB2DataReader ExecuteReader()
        {
            // Both paths of ExecuteDbDataReader construct an iDB2DataReader, so this cast does not
            // fail.
            return (iDB2DataReader)ExecuteDbDataReader(CommandBehavior.Default);
        }

        /// <summary>
        /// Opens a cursor over the statement's result; a statement without one runs and gives a
        /// reader of the procedure's result sets, or of no rows, that reports the rows affected.
        /// </summary>
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior)
        {
            PrepareRequest();
            // With no cursor to open, the statement runs now and the reader gets the rows
            // affected. For a procedure, columns is the column count of its first result set,
            // already open on the request; 0 gives a reader with no columns.
            if (m_numberOfColumns == 0)
            {
                uint columns;
                int rows = Execute(BindParameters(), out columns);
                return new iDB2DataReader(this, DescribeColumns(columns), rows, behavior);
            }
            MpDcData[] values = BindParameters();
            try
            {
                MpDcOpen open = new MpDcOpen();
                open.numberOfParameters = (uint)values.Length;
                open.queryTimeout = m_commandTimeout;
                // Reads m_connection.Builder. The value is kilobytes per fetched block, and 0 lets
                // the driver choose.
                open.blockSize = (uint)m_connection.Builder.BlockSize;
                int orc = CwbDc.OpenCursor(m_dcRequest, ref open, values.Length > 0 ? values : null);
                if (orc != 0)
                    reportDCError(orc);
                // A rows-affected value of -1 marks a reader over a query.
                return new iDB2DataReader(this, DescribeColumns(m_numberOfColumns), -1, behavior);
            }
            finally
            {
                // The input values are freed once OpenCursor returns or throws.
                FreeValues(values);
            }
        }

        /// <summary>The columns of the cursor open on the request.</summary>
        internal MPHostCol[] DescribeColumns(uint count)
        {
            MpDcHostColumnInfo[] info = new MpDcHostColumnInfo[count];
            // A count of 0 skips the native call and gives an empty array.
            int crc = count > 0 ? CwbDc.GetRowColInfo(m_dcRequest, info) : 0;
            if (crc != 0)
                reportDCError(crc);
            MPHostCol[] cols = new MPHostCol[info.Length];
            for (int i = 0; i < info.Length; i++)
                cols[i] = new MPHostCol(ref info[i]);
            return cols;
        }

        /// <summary>
        /// Fills Parameters from the parameter markers of the prepared statement. A stored
        /// procedure's parameters, and their names, come from the ProcedureParameters catalog
        /// first, so that its CALL carries one marker for each.
        /// </summary>
        internal void DeriveParameters()
        {
            m_parameters.Clear();
            m_preparedText = null;
            if (m_commandType == CommandType.StoredProcedure && m_connection != null && m_connection.State == ConnectionState.Open)
            {
                string name = m_commandText.Trim();
                // Splits at the last separator. "LIB.PROC" with a '.' separator gives schema "LIB"
                // and name "PROC". With no separator, sep is -1, the schema restriction is null
                // and Substring(0) keeps the whole name.
                int sep = name.LastIndexOf(m_connection.NameSeparator);
                string[] restrictions = { sep < 0 ? null : name.Substring(0, sep), name.Substring(sep + 1) };
                foreach (DataRow row in iDB2Schemas.ProcedureParameters(m_connection, restrictions).Rows)
                    m_parameters.Add(new iDB2Parameter(Convert.ToString(row[iDB2MetaDataColumnNames.ParameterName]), null));
            }
            // hostCommandText counts m_parameters, so the CALL now carries one marker for each
            // catalog parameter.
            PrepareRequest();
            for (int i = 0; i < m_paramColInfo.Length; i++)
            {
                MPHostCol col = m_paramColInfo[i];
                // Markers beyond the existing parameters get new unnamed parameters. Existing
                // parameters beyond the marker count are left as they are.
                iDB2Parameter p = (i < m_parameters.Count) ? m_parameters[i] : m_parameters.Add(new iDB2Parameter(String.Empty, null));
                p.iDB2DbType = iDB2DbTypeUtility.MapSQLTypeToiDB2DbType(col.m_sqlType, col.m_ccsid, col.m_length);
                // Any parameter type other than Output or InputOutput maps to Input.
                p.Direction = col.m_pmType == DcParameterType.Output ? ParameterDirection.Output
                            : col.m_pmType == DcParameterType.InputOutput ? ParameterDirection.InputOutput
                            : ParameterDirection.Input;
                p.IsNullable = col.m_isNullable;
                // The byte casts keep only the low 8 bits, so a value of 300 would become 44.
                p.Precision = (byte)col.m_precision;
                p.Scale = (byte)col.m_scale;
            }
        }

        /// <summary>
        /// Throws the server's error for a return code of this command's request; a host warning
        /// only goes to the trace.
        /// </summary>
        internal void reportDCError(int rc)
        {
            // A warning returns without throwing, so the caller carries on as if the call had
            // succeeded.
            if (mpReturnCodes.isHostWarning(rc))
            {
                if (iDB2Trace.Tracing) iDB2Trace.Trace(this, "Received server warning of: " + rc.ToString());
                return;
            }
            MpDcErrorInfo errInfo = new MpDcErrorInfo();
            errInfo.returnCode = rc;
            // Without a request there are no request error details, and the exception is built
            // from the return code alone.
            if (m_dcRequest != IntPtr.Zero)
                CwbDc.RequestErrorInfo(m_dcRequest, ref errInfo);
            iDB2Exception.throwDcException(errInfo, (m_connection != null) ? m_connection.GetMPConnection() : null);
        }

        /// <summary>
        /// Creates the native request on the open connection and prepares the host text, unless
        /// the same text is prepared there already.
        /// </summary>
        private void PrepareRequest()
        {
            // The checks run in order: a missing connection, then a closed one, then blank text.
            if (m_connection == null)
                throw new InvalidOperationException(MPResourceManager.NullConnection);
            if (m_connection.State != ConnectionState.Open)
                throw new InvalidOperationException(MPResourceManager.ConnectionNotOpen);
            if (m_commandText.Trim().Length == 0)
                throw new InvalidOperationException(MPResourceManager.NullCommand);

            // A request made on an earlier handle of the connection is dropped. DestroyRequest
            // then skips the native destroy because the handles differ.
            if (m_dcRequest != IntPtr.Zero && m_requestConnection != m_connection.DcHandle)
                DestroyRequest();
            if (m_dcRequest == IntPtr.Zero)
            {
                MpDcCreateRequest req = new MpDcCreateRequest();
                int rc = CwbDc.CreateRequest(m_connection.DcHandle, ref req);
                if (rc != 0)
                {
                    MpDcErrorInfo errInfo = new MpDcErrorInfo();
                    errInfo.returnCode = rc;
                    // No request exists yet, so the error details come from the connection.
                    CwbDc.GetConnectionErrorInfo(m_connection.DcHandle, ref errInfo);
                    iDB2Exception.throwDcException(errInfo, m_connection.GetMPConnection());
                }
                m_dcRequest = req.request;
                m_requestConnection = m_connection.DcHandle;
                // A new request has nothing prepared, which forces the prepare below.
                m_preparedText = null;
            }

            string text = hostCommandText;
            // The same host text is already prepared on this request. ResetRequest readies it for
            // another run, and the column count and marker descriptions from the earlier prepare
            // stay valid.
            if (text == m_preparedText)
            {
                CwbDc.ResetRequest(m_dcRequest);
                return;
            }
            MpDcPrepare prep = new MpDcPrepare();
            // The cache compares the text before the @name rewrite, so m_markerNames always
            // belongs to the text in m_preparedText.
            prep.statement = NamedMarkersToPositional(text, out m_markerNames);
            prep.useOptimisticUpdateColumns = m_useOptimisticUpdateColumns;
            int prc = CwbDc.Prepare(m_dcRequest, ref prep);
            if (prc != 0)
                reportDCError(prc);
            m_numberOfColumns = prep.numberOfColumns;

            MpDcGetParameterCount count = new MpDcGetParameterCount();
            int grc = CwbDc.GetParameterCount(m_dcRequest, ref count);
            if (grc != 0)
                reportDCError(grc);
            MpDcHostColumnInfo[] info = new MpDcHostColumnInfo[count.count];
            // GetParameterInfo is called only when there are markers. With none, m_paramColInfo
            // becomes an empty array.
            if (info.Length > 0)
            {
                int irc = CwbDc.GetParameterInfo(m_dcRequest, info);
                if (irc != 0)
                    reportDCError(irc);
            }
            m_paramColInfo = new MPHostCol[info.Length];
            for (int i = 0; i < info.Length; i++)
                m_paramColInfo[i] = new MPHostCol(ref info[i]);
            // Stored last, so a prepare that throws above leaves the text uncached and the next
            // run prepares again.
            m_preparedText = text;
        }

        /// <summary>The values of the parameter markers, in marker order.</summary>
        private MpDcData[] BindParameters()
        {
            // With positional markers every marker needs a parameter. Named markers are found by
            // name, so the count is not checked for them.
            if (m_markerNames == null && m_parameters.Count < m_paramColInfo.Length)
                throw new InvalidOperationException(MPResourceManager.ParameterOutOfRange);
            MpDcData[] values = new MpDcData[m_paramColInfo.Length];
            // Read once for all markers.
            UInt16 jobccsid = m_connection.JobCCSID;
            uint lobBlockSize = m_connection.LobBlockSize;
            try
            {
                for (int i = 0; i < values.Length; i++)
                {
                    MPHostCol col = m_paramColInfo[i];
                    iDB2Parameter p = ParameterOfMarker(i);
                    values[i].hostType = col.m_sqlType;
                    // The host and PC types are set even for markers sent as null or unassigned,
                    // so the driver knows each marker's type.
                    values[i].pcType = iDB2DbTypeUtility.MapSQLTypeToDCPCType(col.m_sqlType, col.m_ccsid, col.m_length);
                    if (p.Direction == ParameterDirection.Output)
                    {
                        // An Output marker sends no value, only the null indicator.
                        values[i].indicator = (short)iDB2IndicatorValues.Null;
                        continue;
                    }
                    if (p.UseUnassignedIndicatorValue)
                    {
                        values[i].indicator = (short)iDB2IndicatorValues.Unassigned;
                        continue;
                    }
                    object v = p.Value;
                    // When normalizeData reports true, the marker goes as null with no data. v is
                    // passed by ref because normalizeData may replace it before SetValue converts
                    // it.
                    if (MPParamConverter.normalizeData(ref v))
                    {
                        values[i].indicator = (short)iDB2IndicatorValues.Null;
                        continue;
                    }
                    SetValue(i, p, v, ref values[i], jobccsid, lobBlockSize);
                }
            }
            catch
            {
                // A failed conversion frees the memory of the markers already converted before
                // rethrowing.
                FreeValues(values);
                throw;
            }
            return values;
        }

        /// <summary>
        /// The text with each @name marker (outside strings and quoted names) sent as '?'; names
        /// gets the name of each marker in order, or null when the text has none.
        /// </summary>
        private static string NamedMarkersToPositional(string text, out string[] names)
        {
            System.Collections.Generic.List<string> found = new System.Collections.Generic.List<string>();
            StringBuilder sb = new StringBuilder(text.Length);
            bool named = false;
            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '\'' || c == '"')
                {
                    // A quoted string or name is copied whole, so '?' or '@x' inside it is not a
                    // marker. Without a closing quote, end becomes the last index and the rest of
                    // the text is copied.
                    int end = text.IndexOf(c, i + 1);
                    end = end < 0 ? text.Length - 1 : end;
                    sb.Append(text, i, end - i + 1);
                    i = end;
                }
                else if (c == '?')
                {
                    // A plain '?' keeps its slot with a null name, so ParameterOfMarker binds it
                    // by position.
                    found.Add(null);
                    sb.Append(c);
                }
                else if (c == '@' && i + 1 < text.Length && (Char.IsLetter(text[i + 1]) || text[i + 1] == '_')
                         && (i == 0 || !(Char.IsLetterOrDigit(text[i - 1]) || "_$#@".IndexOf(text[i - 1]) >= 0)))
                {
                    int end = i + 1;
                    // The name runs over letters, digits, '_', '$' and '#'. "WHERE ID = @id1 AND X
                    // = ?" gives "WHERE ID = ? AND X = ?" with names {"@id1", null}.
                    while (end < text.Length && (Char.IsLetterOrDigit(text[end]) || "_$#".IndexOf(text[end]) >= 0))
                        end++;
                    found.Add(text.Substring(i, end - i));
                    named = true;
                    sb.Append('?');
                    // Points i at the last name character; the loop's i++ then moves past the
                    // name.
                    i = end - 1;
                }
                else
                    sb.Append(c);
            }
            // Without any @name the original text is returned and names is null, even if '?'
            // markers were found.
            names = named ? found.ToArray() : null;
            return named ? sb.ToString() : text;
        }

        /// <summary>
        /// The parameter bound to marker i: the one of the marker's name, else the i-th that is no
        /// return value.
        /// </summary>
        private iDB2Parameter ParameterOfMarker(int i)
        {
            if (m_markerNames == null || m_markerNames[i] == null)
            {
                // The count skips ReturnValue parameters because && tests the direction first.
                // With r (ReturnValue), a and b, marker 0 is a and marker 1 is b.
                for (int j = 0, marker = 0; j < m_parameters.Count; j++)      // the return value has no marker
                {
                    if (m_parameters[j].Direction != ParameterDirection.ReturnValue && marker++ == i)
                        return m_parameters[j];
                }
                // Reached when there are fewer non-return parameters than i + 1. It falls back to
                // the i-th parameter of the collection.
                return m_parameters[i];
            }
            // Looks up the name as written in the text, with '@', first, then without it, so a
            // parameter named "id" also matches the marker "@id".
            int k = m_parameters.IndexOf(m_markerNames[i]);
            return k >= 0 ? m_parameters[k] : m_parameters[m_markerNames[i].Substring(1)];
        }

        private void SetValue(int i, iDB2Parameter p, object v, ref MpDcData ds, UInt16 jobccsid, uint lobBlockSize)
        {
            // Precision and scale the caller left unset are the marker's, as the server describes it.
            byte precision = p.Precision != 0 ? p.Precision : (byte)m_paramColInfo[i].m_precision;
            byte scale = p.ScaleWasInitialized ? p.Scale : (byte)m_paramColInfo[i].m_scale;
            // The value tested is the one after normalizeData, and each runtime type matches at
            // most one branch. A type not listed here throws NotSupportedException.
            if (v is string) MPParamConverter.setString(i, p.ParameterName, this, (string)v, ref ds, jobccsid, p.m_size, precision, scale, lobBlockSize);
            else if (v is char) MPParamConverter.setChar((char)v, ref ds, jobccsid);
            else if (v is decimal) MPParamConverter.setDecimal((decimal)v, ref ds, jobccsid, precision, scale);
            else if (v is double) MPParamConverter.setDouble((double)v, ref ds, jobccsid, precision, scale);
            else if (v is float) MPParamConverter.setSingle((float)v, ref ds, jobccsid, precision, scale);
            else if (v is byte) MPParamConverter.setByte((byte)v, ref ds, jobccsid);
            else if (v is byte[]) MPParamConverter.setByteArray(i, p.ParameterName, this, (byte[])v, ref ds, jobccsid, p.m_size, lobBlockSize);
            else if (v is Int16) MPParamConverter.setInt16(v, ref ds, jobccsid, precision, scale);
            else if (v is Int32) MPParamConverter.setInt32(v, ref ds, jobccsid, precision, scale);
            else if (v is Int64) MPParamConverter.setInt64(v, ref ds, jobccsid, precision, scale);
            else if (v is DateTime) MPParamConverter.setDateTime((DateTime)v, ref ds, jobccsid);
            else if (v is bool) MPParamConverter.setBoolean((bool)v, ref ds, jobccsid);
            else throw new NotSupportedException(MPResourceManager.DataTypeInvalid);
        }

        private static void FreeValues(MpDcData[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                // Each freed pointer is set to zero in the array, so freeing the same array twice
                // does not free its memory twice. FreeHGlobal releases memory from
                // Marshal.AllocHGlobal.
                if (values[i].pointer != IntPtr.Zero)
                {
                    Marshal.FreeHGlobal(values[i].pointer);
                    values[i].pointer = IntPtr.Zero;
                }
            }
        }

        private void DestroyRequest()
        {
            if (m_dcRequest == IntPtr.Zero)
                return;
            MpDcDestroyRequest d = new MpDcDestroyRequest();
            d.request = m_dcRequest;
            // The handle is cleared before the native call, so the command counts as unprepared
            // even when that call is skipped.
            m_dcRequest = IntPtr.Zero;
            m_preparedText = null;
            // The native destroy runs only while the request's own handle is still the
            // connection's open handle. Otherwise the handle is only forgotten.
            if (m_connection != null && m_connection.State == ConnectionState.Open && m_connection.DcHandle == m_requestConnection)
                CwbDc.DestroyRequest(m_requestConnection, ref d);
        }

        protected override void Dispose(bool disposing)
        {
            // Only Dispose(true) releases the native request; a call with disposing false leaves
            // it alone.
            if (disposing)
                DestroyRequest();
            base.Dispose(disposing);
        }
    }
}
