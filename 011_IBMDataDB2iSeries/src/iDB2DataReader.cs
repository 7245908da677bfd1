/*
 * Reads the result sets of an executed command. The constructor creates a native result-data
 * buffer when there are columns. FetchBlock fills that buffer with a block of rows, and Read
 * copies one row at a time into m_row through CwbDc.GetRows. Every getter goes through Column and
 * Field, which check that the reader is open, the ordinal is in range and a row is current.
 * ConvertValue or Typed then turns the delivered MpDcData into a .NET or provider type, and LOB
 * and XML locators are read by their converters. NextResult closes only the current cursor and
 * describes the next one. Close closes all cursors, frees the buffer and, with
 * CommandBehavior.CloseConnection, closes the connection.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Collections;
    using System.Data;
    using System.Data.Common;
    using System.Globalization;
    using System.Runtime.InteropServices;
    using System.Text;

    /// <summary>
    /// Reads the rows of a command's cursor, a block of rows per fetch into a native result
    /// data buffer; Close closes the cursor.
    /// </summary>
    public sealed class iDB2DataReader : DbDataReader
    {
        private iDB2Command m_command;
        private iDB2Connection m_connection;
        /// <summary>
        /// Column descriptions of the current result set; NextResult replaces them and resizes the
        /// arrays below to match.
        /// </summary>
        private MPHostCol[] m_cols;
        private CommandBehavior m_behavior;
        private int m_recordsAffected;
        /// <summary>
        /// Stays zero when the statement returns no columns, and goes back to zero after Close;
        /// NextResult and Close skip the native calls then.
        /// </summary>
        private IntPtr m_resultData = IntPtr.Zero;
        /// <summary>
        /// Count of rows in the block fetched last; zero before the first fetch, so the first Read
        /// or HasRows fetches.
        /// </summary>
        private uint m_rowsInBlock;
        private uint m_rowInBlock;                  // next row of the block to read
        /// <summary>
        /// Holds one entry per column for the current row, filled by GetRows; the entries are only
        /// read while m_onRow is true.
        /// </summary>
        private MpDcData[] m_row;
        /// <summary>
        /// True from a successful Read until the next Read or NextResult; Field refuses to return
        /// values otherwise.
        /// </summary>
        private bool m_onRow;
        private bool m_hasRows;                     // a block with rows was fetched
        /// <summary>
        /// Once set, Read returns false without calling the driver; it is set at end of data, after
        /// the first row under SingleRow, and by NextResult.
        /// </summary>
        private bool m_endOfData;
        private bool m_closed;
        /// <summary>
        /// Lets the LOB and XML converters remember a column's total size across repeated GetBytes
        /// or GetChars calls on one row; Read clears the flags.
        /// </summary>
        private uint[] m_lobSize;                   // total size of each LOB column of the row, once read
        private bool[] m_lobSizeObtained;

        internal iDB2DataReader(iDB2Command command, MPHostCol[] cols, int recordsAffected, CommandBehavior behavior)
        {
            m_command = command;
            // The connection is kept here so that Close can close it under CloseConnection without
            // asking the command again.
            m_connection = command.Connection;
            m_cols = cols;
            m_recordsAffected = recordsAffected;
            m_behavior = behavior;
            m_row = new MpDcData[cols.Length];
            m_lobSize = new uint[cols.Length];
            m_lobSizeObtained = new bool[cols.Length];
            // A statement with no result columns starts at end of data and creates no native
            // buffer.
            m_endOfData = cols.Length == 0;
            if (!m_endOfData)
                m_resultData = CwbDc.CreateResultData();
        }

        /// <summary>
        /// An identifier as the server stores it: a quoted one without its quotes (doubled quotes
        /// made single), any other in upper case.
        /// </summary>
        internal static string RemoveQuotesOrUppercase(string s)
        {
            if (s == null)
                return null;
            // The length check keeps a lone double-quote character from counting as both the
            // opening and the closing quote. For example, "My""Col" in quotes becomes My"Col, and
            // mycol becomes MYCOL.
            if (s.Length >= 2 && s.StartsWith("\"") && s.EndsWith("\""))
                return s.Substring(1, s.Length - 2).Replace("\"\"", "\"");
            return s.ToUpper(CultureInfo.InvariantCulture);
        }

        public override int Depth { get { return 0; } }
        public override int FieldCount { get { return m_cols.Length; } }
        /// <summary>
        /// HasRows can fetch the first block ahead of Read; Read then starts at row 0 of that
        /// block, so no row is skipped.
        /// </summary>
        public override bool HasRows { get { return m_hasRows || FetchIfNeeded(); } }
        public override bool IsClosed { get { return m_closed; } }
        public override int RecordsAffected { get { return m_recordsAffected; } }
        public override object this[int ordinal] { get { return GetValue(ordinal); } }
        public override object this[string name] { get { return GetValue(GetOrdinal(name)); } }

        public override bool Read()
        {
            MethodInvalidIfClosed();
            // Cleared first, so a Read that reaches the end leaves no current row for the getters.
            m_onRow = false;
            if (m_endOfData)
                return false;
            // When the block is used up, the next one is fetched; FetchBlock returning false means
            // the cursor has no more rows.
            if (m_rowInBlock >= m_rowsInBlock && !FetchBlock())
                return false;
            // Requests one row at m_rowInBlock with every column, into m_row.
            MpDcRowCount rc = new MpDcRowCount();
            rc.row = m_rowInBlock;
            rc.rowCount = 1;
            rc.columnCount = (uint)m_cols.Length;
            int ret = CwbDc.GetRows(m_resultData, ref rc, m_row);
            if (ret != 0)
                m_command.reportDCError(ret);
            // Cached LOB sizes belong to the previous row and must be forgotten before any
            // GetBytes or GetChars on this one.
            Array.Clear(m_lobSizeObtained, 0, m_lobSizeObtained.Length);
            m_rowInBlock++;
            m_onRow = true;
            // Under SingleRow, the next Read returns false without fetching.
            if ((m_behavior & CommandBehavior.SingleRow) != 0)
                m_endOfData = true;
            return true;
        }

        // HasRows looks ahead: the first block is fetched without moving onto a row.
        private bool FetchIfNeeded()
        {
            // Looks ahead without moving onto a row. For example, with a block of 10 rows, the
            // first 10 Reads use the block; after them m_rowInBlock is 10, so the next call
            // fetches.
            if (m_endOfData)
                return false;
            if (m_rowInBlock < m_rowsInBlock)
                return true;
            return FetchBlock();
        }

        private bool FetchBlock()
        {
            // The previous block is released before the next fetch; on the first fetch there is
            // nothing to release.
            if (m_rowsInBlock > 0)
            {
                MPReleaseBlockStruct rel = new MPReleaseBlockStruct();
                rel.request = m_command.m_dcRequest;
                CwbDc.ReleaseBlock(m_resultData, ref rel);
            }
            MpDcFetch fetch = new MpDcFetch();
            fetch.resultData = m_resultData;
            int rc = CwbDc.Fetch(m_command.m_dcRequest, ref fetch);
            // End of data arrives either as CWBDC_END_OF_DATA or as success with zero rows; both
            // mark the end and return false without reporting an error.
            if (rc == (int)DcReturnCode.CWBDC_END_OF_DATA || (rc == 0 && fetch.rowsFetched == 0))
            {
                m_endOfData = true;
                m_rowsInBlock = 0;
                return false;
            }
            if (rc != 0)
                m_command.reportDCError(rc);
            m_rowsInBlock = fetch.rowsFetched;
            m_rowInBlock = 0;
            // Stays true for the rest of this result set, so HasRows still answers true after the
            // last row has been read.
            m_hasRows = true;
            return true;
        }

        /// <summary>Closes the cursor read and reads a procedure's next result set, if it has one.</summary>
        public override bool NextResult()
        {
            MethodInvalidIfClosed();
            // Set before the cursor is closed, so if no further result set exists the reader stays
            // at its end.
            m_endOfData = true;
            m_onRow = false;
            // Without a buffer there was no cursor, so there is no next result.
            if (m_resultData == IntPtr.Zero)
                return false;
            MpDcClose close = new MpDcClose();
            // Only the current cursor is closed, so a procedure's next result set stays open;
            // close.numberOfColumns then gives that set's width, which is zero when there is none.
            close.option = DnCloseCursorOpt.DnCloseCurrentCursor;
            int rc = CwbDc.CloseCursor(m_command.m_dcRequest, ref close);
            if (rc != 0)
                m_command.reportDCError(rc);
            if (close.numberOfColumns == 0)
                return false;
            // The same native buffer is reused; the arrays and counters are rebuilt so that the
            // next Read fetches from the new cursor.
            m_cols = m_command.DescribeColumns(close.numberOfColumns);
            m_row = new MpDcData[m_cols.Length];
            m_lobSize = new uint[m_cols.Length];
            m_lobSizeObtained = new bool[m_cols.Length];
            m_rowsInBlock = m_rowInBlock = 0;
            m_hasRows = m_endOfData = false;
            return true;
        }

        public override void Close()
        {
            // Close can be called more than once. m_closed is set before the native calls, so
            // getters fail afterwards even if the cursor close throws.
            if (m_closed)
                return;
            m_closed = true;
            try
            {
                if (m_resultData != IntPtr.Zero)
                {
                    MpDcClose close = new MpDcClose();
                    // Unlike NextResult, this closes every cursor of the request; the return code
                    // is not checked.
                    close.option = DnCloseCursorOpt.DnCloseAllCursors;
                    CwbDc.CloseCursor(m_command.m_dcRequest, ref close);
                    CwbDc.DestroyResultData(m_resultData);
                    m_resultData = IntPtr.Zero;
                }
            }
            finally
            {
                // Inside finally, so the connection is closed even if closing the cursor or
                // freeing the buffer throws.
                if ((m_behavior & CommandBehavior.CloseConnection) != 0)
                    m_connection.Close();
            }
        }

        public override string GetName(int ordinal)
        {
            return Column(ordinal).m_colName;
        }

        public override int GetOrdinal(string name)
        {
            // An exact match wins over a case-insensitive one; for example, with columns "id" and
            // "ID", asking for "ID" returns the second. A name matching neither way throws.
            for (int i = 0; i < m_cols.Length; i++)
                if (m_cols[i].m_colName == name)
                    return i;
            for (int i = 0; i < m_cols.Length; i++)
                if (String.Compare(m_cols[i].m_colName, name, StringComparison.OrdinalIgnoreCase) == 0)
                    return i;
            throw new IndexOutOfRangeException(name);
        }

        public override string GetDataTypeName(int ordinal)
        {
            MPHostCol c = Column(ordinal);
            return iDB2DbTypeUtility.MapSqlTypeToString(c.m_sqlType, c.m_ccsid, c.m_length);
        }

        public override Type GetFieldType(int ordinal)
        {
            MPHostCol c = Column(ordinal);
            return iDB2DbTypeUtility.MapSQLTypeToDotNetType(m_connection, c.m_sqlType, c.m_ccsid, c.m_length);
        }

        public override bool IsDBNull(int ordinal)
        {
            // Needs a current row, as Field checks.
            return Field(ordinal).indicator == DataFieldDescriptor.INDICATOR_NULL;
        }

        /// <summary>
        /// The field as its .NET type (GetFieldType). LOB and XML locators are read through
        /// their converters; dates and times sent as text are read in the server's formats.
        /// </summary>
        public override object GetValue(int ordinal)
        {
            MPHostCol c = Column(ordinal);
            MpDcData ds = Field(ordinal);
            // ds is a copy of the row entry; it is passed by ref so the converters can read and
            // update it.
            return ConvertValue(m_command, ordinal, c, ref ds);
        }

        /// <summary>
        /// A value the driver delivered for column (or marker) ordinal of cmd's request as its
        /// .NET type; also reads back the Output parameters of a command.
        /// </summary>
        internal static object ConvertValue(iDB2Command cmd, int ordinal, MPHostCol c, ref MpDcData ds)
        {
            iDB2Connection cn = cmd.Connection;
            // The null indicator is checked before the type, so a null LOB or XML column gives
            // DBNull without calling a converter.
            if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
                return DBNull.Value;
            // The switch and the date checks below use the normalized type, while the .NET type
            // mapping is given the column's own m_sqlType.
            DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(c.m_sqlType);
            switch (sqlType)
            {
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                    return MPLobConverter.getDotNetObject(ordinal, cmd, c, ref ds, cn.LobBlockSize, cn.AllowUnsupportedChar);
                case DcSqlTypes.CWBDC_SQLXMLLocator:
                    return MPXmlConverter.getDotNetObject(ordinal, cmd, c, ref ds, cn.LobBlockSize, cn.AllowUnsupportedChar);
            }
            object raw = RawValue(ref ds);
            Type t = iDB2DbTypeUtility.MapSQLTypeToDotNetType(cn, c.m_sqlType, c.m_ccsid, c.m_length);
            string s = raw as string;
            // Dates, times and timestamps that arrive as text are parsed by iDB2Date, iDB2Time and
            // iDB2TimeStamp; other text mapped to DateTime falls through to ChangeType.
            if (s != null && t == typeof(DateTime))
            {
                if (sqlType == DcSqlTypes.CWBDC_SQLDate) return new iDB2Date(s).Value;
                if (sqlType == DcSqlTypes.CWBDC_SQLTime) return new iDB2Time(s).Value;
                if (sqlType == DcSqlTypes.CWBDC_SQLTimeStamp) return new iDB2TimeStamp(s).Value;
            }
            // Decimal text is parsed with the invariant culture, so "-12.50" gives -12.50m
            // whatever the current culture's decimal separator is.
            if (s != null && t == typeof(decimal))
                return Decimal.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
            byte[] bytes = raw as byte[];
            if (bytes != null && t == typeof(string))
            {
                // Bit data read as text: in CharBitDataCcsid when given, else in the job's CCSID.
                int ccsid = cn.CharBitDataCcsid;
                // A CharBitDataCcsid of -1 means none was given, so the job's CCSID is used
                // instead.
                return MPDataConverter.ConvertBytesToString(bytes, bytes.Length, (UInt16)(ccsid != -1 ? ccsid : cn.JobCCSID));
            }
            // A value that already has the mapped type, or a column mapped to object, is returned
            // as delivered. Otherwise ChangeType converts it; for example, a short 5 mapped to
            // Int32 becomes the int 5.
            if (raw.GetType() == t || t == typeof(object))
                return raw;
            return Convert.ChangeType(raw, t, CultureInfo.InvariantCulture);
        }

        // The field as the C type the driver delivered it in (MpDcData.pcType).
        private static object RawValue(ref MpDcData ds)
        {
            // Numeric C types are read from the matching field of the MpDcData; BIT and BOOLEAN
            // give true for any nonzero byte.
            switch (ds.pcType)
            {
                case DcPcTypes.CWBDC_C_UTINYINT: return ds.byte_t;
                case DcPcTypes.CWBDC_C_TINYINT: return ds.sbyte_t;
                case DcPcTypes.CWBDC_C_USHORT: return ds.ushort_t;
                case DcPcTypes.CWBDC_C_SHORT: return ds.short_t;
                case DcPcTypes.CWBDC_C_ULONG: return ds.uint_t;
                case DcPcTypes.CWBDC_C_LONG: return ds.int_t;
                case DcPcTypes.CWBDC_C_BIGINT: return ds.int64_t;
                case DcPcTypes.CWBDC_C_UBIGINT: return ds.uint64_t;
                case DcPcTypes.CWBDC_C_FLOAT: return ds.float_t;
                case DcPcTypes.CWBDC_C_DOUBLE: return ds.double_t;
                case DcPcTypes.CWBDC_C_BIT:
                case DcPcTypes.CWBDC_C_BOOLEAN: return ds.byte_t != 0;
                case DcPcTypes.CWBDC_C_BINARY:
                case DcPcTypes.CWBDC_C_CHAR:
                case DcPcTypes.CWBDC_C_DATAXFER:
                {
                    // ds.length bytes are copied from the native pointer; a zero length gives an
                    // empty array without reading the pointer.
                    byte[] b = new byte[ds.length];
                    if (b.Length > 0)
                        Marshal.Copy(ds.pointer, b, 0, b.Length);
                    return b;
                }
                default:                        // WCHAR, NUMERIC, DECFLOAT, dates: UTF-16 text
                    // ds.length counts bytes, and UTF-16 uses two per character, so a length of 10
                    // reads 5 characters; a null pointer gives an empty string.
                    return (ds.pointer == IntPtr.Zero) ? String.Empty : Marshal.PtrToStringUni(ds.pointer, (int)ds.length / 2);
            }
        }

        public override Type GetProviderSpecificFieldType(int ordinal)
        {
            MPHostCol c = Column(ordinal);
            return iDB2DbTypeUtility.MapSQLTypeToType(c.m_sqlType, c.m_ccsid, c.m_length);
        }

        public override object GetProviderSpecificValue(int ordinal)
        {
            // The lambdas capture m_connection so the converters get the LOB block size and the
            // AllowUnsupportedChar setting.
            return Typed(ordinal, GetProviderSpecificFieldType(ordinal),
                (int i, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2Object(i, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
                (int i, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Object(i, m, h, ref d, m_connection.LobBlockSize));
        }

        // The field as the provider type t: a LOB or XML locator read by its converter, a null
        // as t's Null, any other value built from what the driver delivered.
        private delegate object LocatorGetter(int ordinal, iDB2Command cmd, MPHostCol col, ref MpDcData ds);

        /// <summary>
        /// Locators are checked before the null indicator, so a converter also handles a null LOB
        /// or XML value. When a delegate is null, that locator kind falls through to the null and
        /// raw path.
        /// </summary>
        private object Typed(int ordinal, Type t, LocatorGetter lob, LocatorGetter xml)
        {
            MPHostCol c = Column(ordinal);
            MpDcData ds = Field(ordinal);
            DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(c.m_sqlType);
            if (sqlType == DcSqlTypes.CWBDC_SQLXMLLocator && xml != null)
                return xml(ordinal, m_command, c, ref ds);
            if ((sqlType == DcSqlTypes.CWBDC_SQLBLOBLocator || sqlType == DcSqlTypes.CWBDC_SQLCLOBLocator
                 || sqlType == DcSqlTypes.CWBDC_SQLDBCLOBLocator) && lob != null)
                return lob(ordinal, m_command, c, ref ds);
            if (ds.indicator == DataFieldDescriptor.INDICATOR_NULL)
                return t.GetField("Null").GetValue(null);
            object raw = GetProviderSpecificRaw(ordinal, ref ds);
            // A packed or zoned decimal type reads its text in the current culture; the driver delivers it in the invariant one.
            if (raw is string && (t == typeof(iDB2Decimal) || t == typeof(iDB2Numeric)))
                raw = MPDataConverter.LocalizeInvariantString((string)raw);
            // t needs a constructor taking the raw value's runtime type: byte[], string, a number,
            // or a locator's .NET value.
            return Activator.CreateInstance(t, raw);
        }

        // What the provider types are built from: the delivered value, a locator's as .NET value.
        private object GetProviderSpecificRaw(int ordinal, ref MpDcData ds)
        {
            DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(m_cols[ordinal].m_sqlType);
            bool locator = sqlType == DcSqlTypes.CWBDC_SQLBLOBLocator || sqlType == DcSqlTypes.CWBDC_SQLCLOBLocator
                           || sqlType == DcSqlTypes.CWBDC_SQLDBCLOBLocator || sqlType == DcSqlTypes.CWBDC_SQLXMLLocator;
            // For a locator, the raw value is GetValue's .NET value; for any other column it is
            // the value as delivered.
            return locator ? GetValue(ordinal) : RawValue(ref ds);
        }

        public iDB2Binary GetiDB2Binary(int i) { return (iDB2Binary)Typed(i, typeof(iDB2Binary),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2Binary(o, m, h, ref d, m_connection.LobBlockSize),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Binary(o, m, h, ref d, m_connection.LobBlockSize)); }
        public iDB2VarBinary GetiDB2VarBinary(int i) { return (iDB2VarBinary)Typed(i, typeof(iDB2VarBinary),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2VarBinary(o, m, h, ref d, m_connection.LobBlockSize),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2VarBinary(o, m, h, ref d, m_connection.LobBlockSize)); }
        public iDB2Graphic GetiDB2Graphic(int i) { return (iDB2Graphic)Typed(i, typeof(iDB2Graphic),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2Graphic(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Graphic(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        public iDB2VarGraphic GetiDB2VarGraphic(int i) { return (iDB2VarGraphic)Typed(i, typeof(iDB2VarGraphic),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2VarGraphic(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2VarGraphic(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        public iDB2Char GetiDB2Char(int i) { return (iDB2Char)Typed(i, typeof(iDB2Char),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2Char(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Char(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        public iDB2VarChar GetiDB2VarChar(int i) { return (iDB2VarChar)Typed(i, typeof(iDB2VarChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2VarChar(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2VarChar(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        public iDB2DataLink GetiDB2DataLink(int i) { return (iDB2DataLink)Typed(i, typeof(iDB2DataLink),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2DataLink(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2DataLink(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        public iDB2CharBitData GetiDB2CharBitData(int i) { return (iDB2CharBitData)Typed(i, typeof(iDB2CharBitData),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2CharBitData(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2CharBitData(o, m, h, ref d, m_connection.LobBlockSize)); }
        public iDB2VarCharBitData GetiDB2VarCharBitData(int i) { return (iDB2VarCharBitData)Typed(i, typeof(iDB2VarCharBitData),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2VarCharBitData(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2VarCharBitData(o, m, h, ref d, m_connection.LobBlockSize)); }
        public iDB2Blob GetiDB2Blob(int i) { return (iDB2Blob)Typed(i, typeof(iDB2Blob),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2Blob(o, m, h, ref d, m_connection.LobBlockSize),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Blob(o, m, h, ref d, m_connection.LobBlockSize)); }
        public iDB2Clob GetiDB2Clob(int i) { return (iDB2Clob)Typed(i, typeof(iDB2Clob),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2Clob(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Clob(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        public iDB2DbClob GetiDB2DbClob(int i) { return (iDB2DbClob)Typed(i, typeof(iDB2DbClob),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPLobConverter.getiDB2DbClob(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar),
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2DbClob(o, m, h, ref d, m_connection.LobBlockSize, m_connection.AllowUnsupportedChar)); }
        /// <summary>
        /// No LOB converter is given, so a LOB locator column read this way is built from its
        /// GetValue value.
        /// </summary>
        public iDB2Xml GetiDB2Xml(int i) { return (iDB2Xml)Typed(i, typeof(iDB2Xml), null,
            (int o, iDB2Command m, MPHostCol h, ref MpDcData d) => MPXmlConverter.getiDB2Object(o, m, h, ref d, m_connection.LobBlockSize)); }
        /// <summary>
        /// These three have no converters: the value is built from the delivered data, and Typed
        /// localizes decimal text first.
        /// </summary>
        public iDB2Decimal GetiDB2Decimal(int i) { return (iDB2Decimal)Typed(i, typeof(iDB2Decimal), null, null); }
        public iDB2Date GetiDB2Date(int i) { return (iDB2Date)Typed(i, typeof(iDB2Date), null, null); }
        public iDB2TimeStamp GetiDB2TimeStamp(int i) { return (iDB2TimeStamp)Typed(i, typeof(iDB2TimeStamp), null, null); }

        public override int GetValues(object[] values)
        {
            // Copies the smaller of the two lengths; for example, an array of 3 for 5 columns gets
            // the first 3 values, and the method returns 3.
            int n = Math.Min(values.Length, m_cols.Length);
            for (int i = 0; i < n; i++)
                values[i] = GetValue(i);
            return n;
        }

        /// <summary>
        /// Each typed getter converts GetValue's result with the invariant culture; a DBNull value
        /// throws InvalidCastException instead.
        /// </summary>
        public override bool GetBoolean(int ordinal) { return Convert.ToBoolean(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override byte GetByte(int ordinal) { return Convert.ToByte(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override char GetChar(int ordinal) { return Convert.ToChar(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override DateTime GetDateTime(int ordinal) { return Convert.ToDateTime(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override decimal GetDecimal(int ordinal) { return Convert.ToDecimal(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override double GetDouble(int ordinal) { return Convert.ToDouble(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override float GetFloat(int ordinal) { return Convert.ToSingle(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        /// <summary>
        /// Expects the value to be a byte array, which the Guid constructor requires to be 16 bytes
        /// long.
        /// </summary>
        public override Guid GetGuid(int ordinal) { return new Guid((byte[])GetNonNull(ordinal)); }
        public override short GetInt16(int ordinal) { return Convert.ToInt16(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override int GetInt32(int ordinal) { return Convert.ToInt32(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override long GetInt64(int ordinal) { return Convert.ToInt64(GetNonNull(ordinal), CultureInfo.InvariantCulture); }
        public override string GetString(int ordinal) { return Convert.ToString(GetNonNull(ordinal), CultureInfo.InvariantCulture); }

        private object GetNonNull(int ordinal)
        {
            object v = GetValue(ordinal);
            if (v == DBNull.Value)
                throw new InvalidCastException(MPResourceManager.CannotGetNULLValue);
            return v;
        }

        public override long GetBytes(int ordinal, long dataOffset, byte[] buffer, int bufferOffset, int length)
        {
            MPHostCol c = Column(ordinal);
            MpDcData ds = Field(ordinal);
            DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(c.m_sqlType);
            // BLOB locators are read in chunks by the converter, which keeps the row's total size
            // in m_lobSize between calls.
            if (sqlType == DcSqlTypes.CWBDC_SQLBLOBLocator)
                return MPLobConverter.getBytes(ordinal, m_command, c, ref ds, dataOffset, ref buffer, bufferOffset, length,
                                               ref m_lobSize[ordinal], ref m_lobSizeObtained[ordinal]);
            uint bytes = 0;                         // not GetChars' size: that one counts characters past the mark
            bool sized = false;
            if (sqlType == DcSqlTypes.CWBDC_SQLXMLLocator)
                return MPXmlConverter.getBytes(ordinal, m_command, c, ref ds, dataOffset, ref buffer, bufferOffset, length,
                                               ref bytes, ref sized);
            // Any other column is read whole as a byte array and copied out; the cast throws if
            // its value is not a byte array.
            byte[] data = (byte[])GetNonNull(ordinal);
            return CopyOut(data, dataOffset, buffer, bufferOffset, length);
        }

        public override long GetChars(int ordinal, long dataOffset, char[] buffer, int bufferOffset, int length)
        {
            MPHostCol c = Column(ordinal);
            MpDcData ds = Field(ordinal);
            DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(c.m_sqlType);
            // CLOB, DBCLOB and XML locators are read in chunks and share the row's cached size;
            // other columns go through GetString.
            if (sqlType == DcSqlTypes.CWBDC_SQLCLOBLocator || sqlType == DcSqlTypes.CWBDC_SQLDBCLOBLocator)
                return MPLobConverter.getChars(ordinal, m_command, c, ref ds, dataOffset, ref buffer, bufferOffset, length,
                                               ref m_lobSize[ordinal], ref m_lobSizeObtained[ordinal], m_connection.AllowUnsupportedChar);
            if (sqlType == DcSqlTypes.CWBDC_SQLXMLLocator)
                return MPXmlConverter.getChars(ordinal, m_command, c, ref ds, dataOffset, ref buffer, bufferOffset, length,
                                               ref m_lobSize[ordinal], ref m_lobSizeObtained[ordinal], m_connection.AllowUnsupportedChar);
            // GetString converts any value to text in the invariant culture, so an int 42 yields
            // the characters "42".
            char[] data = GetString(ordinal).ToCharArray();
            return CopyOut(data, dataOffset, buffer, bufferOffset, length);
        }

        // ADO.NET rule: a null buffer asks for the length; otherwise copy what is left, at most length.
        private static long CopyOut<T>(T[] data, long dataOffset, T[] buffer, int bufferOffset, int length)
        {
            if (buffer == null)
                return data.Length;
            if (dataOffset < 0 || bufferOffset < 0)
                throw new ArgumentException(MPResourceManager.InvalidOffset);
            if (length < 0)
                throw new ArgumentException(MPResourceManager.InvalidLength);
            // For example, 10 data items with dataOffset 8, length 5 and 100 free buffer slots
            // give min(5, 2, 100) = 2; a dataOffset past the end gives 0.
            long n = Math.Min(Math.Min(length, data.Length - dataOffset), buffer.Length - bufferOffset);
            if (n <= 0)
                return 0;
            Array.Copy(data, dataOffset, buffer, bufferOffset, n);
            return n;
        }

        public override IEnumerator GetEnumerator()
        {
            // Tells DbEnumerator whether the connection is to be closed along with the reader, as
            // under CloseConnection.
            return new DbEnumerator(this, (m_behavior & CommandBehavior.CloseConnection) != 0);
        }

        /// <summary>One row per column, with the columns of iDB2SchemaTable.</summary>
        public override DataTable GetSchemaTable()
        {
            MethodInvalidIfClosed();
            DataTable dt = new DataTable("SchemaTable");
            // The schema table's columns and their order come from iDB2SchemaTable.initializer.
            foreach (iDB2SchemaTableInitializer init in iDB2SchemaTable.initializer)
                dt.Columns.Add(init.columnName, init.columnDataType);
            for (int i = 0; i < m_cols.Length; i++)
            {
                MPHostCol c = m_cols[i];
                DcSqlTypes sqlType = iDB2DbTypeUtility.NormalizeSqlType(c.m_sqlType);
                iDB2DbType providerType = iDB2DbTypeUtility.MapSQLTypeToiDB2DbType(c.m_sqlType, c.m_ccsid, c.m_length);
                DataRow r = dt.NewRow();
                r[iDB2SchemaTable.colNames.ColumnName] = c.m_colName;
                r[iDB2SchemaTable.colNames.ColumnOrdinal] = i;
                // The length, precision and scale are cast to the widths the schema columns are
                // declared with.
                r[iDB2SchemaTable.colNames.ColumnSize] = (int)c.m_length;
                r[iDB2SchemaTable.colNames.NumericPrecision] = (short)c.m_precision;
                r[iDB2SchemaTable.colNames.NumericScale] = (short)c.m_scale;
                r[iDB2SchemaTable.colNames.DataType] = GetFieldType(i);
                r[iDB2SchemaTable.colNames.ProviderType] = (int)providerType;
                r[iDB2SchemaTable.colNames.IsLong] = sqlType == DcSqlTypes.CWBDC_SQLBLOBLocator || sqlType == DcSqlTypes.CWBDC_SQLCLOBLocator
                                                     || sqlType == DcSqlTypes.CWBDC_SQLDBCLOBLocator || sqlType == DcSqlTypes.CWBDC_SQLXMLLocator;
                r[iDB2SchemaTable.colNames.AllowDBNull] = c.m_isNullable;
                r[iDB2SchemaTable.colNames.IsReadOnly] = c.m_updateable == DcUpdatable.ReadOnly;
                r[iDB2SchemaTable.colNames.IsRowVersion] = c.m_isOptimisticUpdateColumn;
                r[iDB2SchemaTable.colNames.IsUnique] = c.m_loneUniqueIndex == DcLoneUniqueIndex.LoneUnique;
                r[iDB2SchemaTable.colNames.IsKey] = c.m_partOfUniqueIndex == DcPartOfUniqueIndex.PartOfUnique;
                r[iDB2SchemaTable.colNames.IsAutoIncrement] = c.m_identity == DcIdentity.IsIdentity;
                r[iDB2SchemaTable.colNames.BaseSchemaName] = c.m_baseLibraryName;
                // The catalog is the connection's Database setting, not a value described per
                // column.
                r[iDB2SchemaTable.colNames.BaseCatalogName] = m_connection.Database;
                r[iDB2SchemaTable.colNames.BaseTableName] = c.m_baseTableName;
                r[iDB2SchemaTable.colNames.BaseColumnName] = c.m_baseColumnName;
                r[iDB2SchemaTable.colNames.DbType] = iDB2DbTypeUtility.MapiDB2DbTypeToDbType(providerType);
                r[iDB2SchemaTable.colNames.ColumnHeading] = c.m_labelName;
                r[iDB2SchemaTable.colNames.Searchability] = (int)MapSearchable(c.m_searchable);
                // ByDefault keeps its meaning; any other mode except Unspecified is reported as
                // Always.
                if (c.m_generationMode != DcGenerationMode.Unspecified)     // null for a column that is not generated
                    r[iDB2SchemaTable.colNames.GenerationMode] = (int)(c.m_generationMode == DcGenerationMode.ByDefault ? iDB2GenerationMode.ByDefault : iDB2GenerationMode.Always);
                r[iDB2SchemaTable.colNames.IsIdentity] = c.m_identity == DcIdentity.IsIdentity;
                // The server adds the optimistic update columns (row change token, RID) to the
                // select list itself; they are hidden from the caller's view of the query.
                r[iDB2SchemaTable.colNames.IsHidden] = c.m_isOptimisticUpdateColumn;
                r[iDB2SchemaTable.colNames.ProviderSpecificDataType] = iDB2DbTypeUtility.MapSQLTypeToType(c.m_sqlType, c.m_ccsid, c.m_length);
                r[iDB2SchemaTable.colNames.DataTypeName] = GetDataTypeName(i);
                // Among the optimistic update columns, the BigInt one is the row change token and
                // any other is the RID.
                r[iDB2SchemaTable.colNames.IsRowChangeToken] = c.m_isOptimisticUpdateColumn && sqlType == DcSqlTypes.CWBDC_SQLBigInt;
                r[iDB2SchemaTable.colNames.IsRID] = c.m_isOptimisticUpdateColumn && sqlType != DcSqlTypes.CWBDC_SQLBigInt;
                dt.Rows.Add(r);
            }
            return dt;
        }

        private static iDB2Searchable MapSearchable(DcSearchable s)
        {
            switch (s)
            {
                case DcSearchable.Never: return iDB2Searchable.Never;
                case DcSearchable.OnlyWithLike: return iDB2Searchable.OnlyWithLike;
                case DcSearchable.AllExceptLike: return iDB2Searchable.AllExceptLike;
                // Any other value, including one not listed here, is reported as Always.
                default: return iDB2Searchable.Always;
            }
        }

        private MPHostCol Column(int ordinal)
        {
            MethodInvalidIfClosed();
            // ADO.NET getters report a bad ordinal with IndexOutOfRangeException, so that is what
            // is thrown here.
            if (ordinal < 0 || ordinal >= m_cols.Length)
                throw new IndexOutOfRangeException(ordinal.ToString());
            return m_cols[ordinal];
        }

        private MpDcData Field(int ordinal)
        {
            // Called only for its closed and range checks; its result is discarded.
            Column(ordinal);
            // There is no current row before the first Read, after the last one, or after
            // NextResult.
            if (!m_onRow)
                throw new InvalidOperationException(MPResourceManager.CannotGetNULLValue);
            return m_row[ordinal];
        }

        private void MethodInvalidIfClosed()
        {
            // Column and Field call this, so after Close every value getter throws.
            if (m_closed)
                throw new InvalidOperationException(MPResourceManager.InvalidOperationOnDisposedObject);
        }
    }
}
