/*
 * Holds the rows of one statement's result set as it is read from the server, and turns each
 * stored cell into a .NET value. Fetch advances one row at a time. When the current batch is used
 * up and the server has signalled more data, ServerFetch makes an RPC call that returns a batch
 * header and a data buffer. FetchNext then uses the per-column descriptors in that header to store
 * byte segments in m_Data2, indexed by absolute row and column. The typed getters decode a segment
 * with the connection's encoding and compare it with the connection's SQL null string. GetUciValue
 * picks the getter from each column's SqlType. Column metadata is always read from the statement's
 * column collection, so this class only stores cell data and fetch bookkeeping.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Text;
using IBM.Data.U2.Unirpc;

namespace IBM.Data.U2.Ucinet
{
    /// <summary>
    /// The cursor state (m_RowPosition, m_RowsOfData, m_MoreData, m_FetchColinfoStart) only moves
    /// forward through Fetch. The typed getters read rows that have already been fetched, by their
    /// absolute index counted from the first fetch.
    /// </summary>
    public sealed class UciResult : UniRoot
    {
        /// <summary>
        /// Total data size from offset 4 of the current fetch header. It is set by Fetch.
        /// </summary>
        private int m_DataSize;
        /// <summary>
        /// Number of column descriptors in the current fetch header, read from offset 12.
        /// </summary>
        private int m_ColEntries;
        private UciConnection m_UciConnection;
        private UciErrorCollection m_UciErrorCollection;
        /// <summary>
        /// Byte offset in m_FetchHeader of the next column descriptor to unpack. Fetch sets it to
        /// 16 for a new batch, and FetchNext moves it 12 bytes per column.
        /// </summary>
        private int m_FetchColinfoStart;
        /// <summary>
        /// Cell store addressed as [row, column]. It is created on the first non-empty server fetch
        /// and grown on each later one, so row indexes keep counting across batches.
        /// </summary>
        private UciDataCollection m_Data2;
        /// <summary>
        /// Absolute index of the next row that FetchNext will fill. It is never reset here, so the
        /// second batch continues after the last row of the first.
        /// </summary>
        private int m_RowPosition;
        /// <summary>
        /// Column slot being filled within the current row. Fetch resets it to 0 before each
        /// FetchNext.
        /// </summary>
        private int m_ColumnPosition;
        /// <summary>
        /// Row count returned by the most recent ServerFetch. Zero means the server has no more
        /// rows.
        /// </summary>
        private int m_FetchedRows;
        private SQL_ISOLATION m_ServerIsoLevel;
        /// <summary>
        /// Batch header: a 16-byte block of four ints (row count, data size, more-data flag,
        /// descriptor count), followed by 12-byte per-column descriptors (offset, width, value
        /// count).
        /// </summary>
        private byte[] m_FetchHeader;
        /// <summary>
        /// Raw cell bytes for the current batch. Stored segments keep a reference to the array they
        /// were cut from, so replacing this field for a new batch leaves earlier rows readable.
        /// </summary>
        private byte[] m_FetchData;
        private UciStatement m_UciStatement;
        /// <summary>
        /// The connection's subvalue mark as a one-character string. GetUciValue replaces it with a
        /// newline in character columns.
        /// </summary>
        private string m_SubValueMarkString;
        /// <summary>
        /// Starts true so that the first Fetch goes to the server. Later it is taken from the batch
        /// header's flag, and GetUciString clears it when it sees an XML declaration.
        /// </summary>
        private bool m_MoreData = true;
        /// <summary>
        /// Size of one column descriptor: three 4-byte ints, which FetchNext reads at +0, +4 and
        /// +8.
        /// </summary>
        private int m_SizeOfPERCOL = 12;
        /// <summary>
        /// Size of the fixed batch header: four 4-byte ints, which Fetch reads at offsets 0, 4, 8
        /// and 12.
        /// </summary>
        private int m_SizeOfFETCHHDR = 16;
        /// <summary>
        /// Rows left to unpack from the current batch. When it is not zero, Fetch serves the next
        /// row without a server call.
        /// </summary>
        private int m_RowsOfData = 0;
        /// <summary>
        /// Invariant en-US number format, so decimal, double and single text parse with '.' as the
        /// decimal separator whatever the thread culture is.
        /// </summary>
        private NumberFormatInfo m_Provider = new CultureInfo("en-US", false).NumberFormat;

        /// <summary>
        /// Counts the statement's columns, not the columns stored in m_Data2.
        /// </summary>
        public int FieldCount
        {
            get
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                int count = columns.Count;
                return count;
            }
        }

        /// <summary>
        /// Passes through the statement's count and writes it to the info trace.
        /// </summary>
        public int RecordsAffected
        {
            get
            {
                int affected = m_UciStatement.RecordsAffected;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), string.Concat("UciResult::RecordsAffected:", affected));
                return affected;
            }
        }

        public UciStatement UciStatement
        {
            get { return m_UciStatement; }
            set { m_UciStatement = value; }
        }

        /// <summary>
        /// Caches the statement's connection and its shared error collection. ServerFetch clears
        /// that collection on every call.
        /// </summary>
        internal UciResult(UciStatement pUciStmt)
        {
            UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciResult::UciResult()");
            m_UciStatement = pUciStmt;
            m_UciConnection = m_UciStatement.UciConnection;
            m_UciErrorCollection = m_UciConnection.GetUciErrorCollection();
            UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciResult::UciResult()");
            // Cast to char so that Replace in GetUciValue can match the mark as a string.
            m_SubValueMarkString = ((char)m_UciConnection.SubValueMark).ToString();
        }

        /// <summary>
        /// Only writes enter and exit trace lines. An ObjectDisposedException from tracing during
        /// finalization is swallowed so the finalizer cannot throw.
        /// </summary>
        ~UciResult()
        {
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciResult::~UciResult()");
                UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciResult::~UciResult()");
            }
            catch (ObjectDisposedException)
            {
            }
        }

        /// <summary>
        /// Overload for callers that do not need the null flag. A null cell comes back as -1.
        /// </summary>
        public decimal GetUciDecimal(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciDecimal(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Decodes the cell with the connection's encoding and parses it with en-US rules. For
        /// example, "12.50" gives 12.50m. If the text equals the SQL null string, -1 is returned
        /// with pIsNull true. Overflow, format and null-argument errors are logged and rethrown as
        /// UciException, and other exception types pass through unchanged.
        /// </summary>
        public decimal GetUciDecimal(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                decimal value;
                if (text.Equals(m_UciConnection.SqlNulStr))
                {
                    // -1 is only a placeholder; callers must test pIsNull, as GetUciValue does.
                    value = new decimal(-1);
                    pIsNull = true;
                }
                else
                {
                    value = Convert.ToDecimal(text, m_Provider);
                }
                return value;
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
        }

        /// <summary>
        /// Overload without the null flag. A null cell returns -1.
        /// </summary>
        public double GetUciDouble(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciDouble(pRowNumber, pColNumber, out isNull);
        }

        public double GetUciDouble(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            pIsNull = false;
            try
            {
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                double value;
                if (text.Equals(m_UciConnection.SqlNulStr))
                {
                    value = -1d;
                    pIsNull = true;
                }
                else
                {
                    value = Convert.ToDouble(text, m_Provider);
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Any negative row or column returns a boxed int 0 rather than throwing. Otherwise it
        /// delegates to GetUciValue.
        /// </summary>
        public object GetUciData(int pRowNumber, int pColumnNumber)
        {
            if (pRowNumber < 0 || pColumnNumber < 0)
            {
                return 0;
            }
            return GetUciValue(pRowNumber, pColumnNumber);
        }

        /// <summary>
        /// Overload without the null flag. The SQL null string itself is returned for null cells.
        /// </summary>
        public string GetUciString(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciString(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Returns the decoded text as it is, setting pIsNull when it equals the SQL null string.
        /// Unlike the numeric getters, a null cell still returns the null-string text, not a
        /// placeholder. When the decoded text is exactly the UTF-8 XML declaration, it takes a
        /// separate path that ends row fetching.
        /// </summary>
        public string GetUciString(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                // Only an exact match with the declaration string takes the XML path. Any other
                // text, including longer text that starts with it, is returned normally.
                if (text != "<?xml version=\"1.0\" encoding=\"UTF-8\"?>")
                {
                    if (m_UciConnection.SqlNulStr.Equals(text))
                    {
                        pIsNull = true;
                    }
                    return text;
                }

                // Clearing both counters makes the next Fetch return false without calling the
                // server, so the XML text is the last row read.
                m_RowsOfData = 0;
                m_MoreData = false;
                text = Encoding.UTF8.GetString(segment.Array);
                // Any bytes before the first "<?xml" are dropped, so the result starts at the
                // declaration.
                int xmlStart = text.IndexOf("<?xml");
                if (xmlStart != -1)
                {
                    text = text.Remove(0, xmlStart);
                }
                return text;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Overload without the null flag.
        /// </summary>
        public int GetUciInt(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciInt(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// An empty cell gives 0 with pIsNull false, the SQL null string gives -1 with pIsNull
        /// true, and other text goes through Convert.ToInt32. Convert.ToInt32 uses the current
        /// culture, not m_Provider. For example, "42" gives 42 and "4.2" throws a FormatException,
        /// which is wrapped in UciException.
        /// </summary>
        public int GetUciInt(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                int value;
                if (text.Equals(string.Empty))
                {
                    value = 0;
                }
                else if (text.Equals(m_UciConnection.SqlNulStr))
                {
                    value = -1;
                    pIsNull = true;
                }
                else
                {
                    value = Convert.ToInt32(text);
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Overload without the null flag.
        /// </summary>
        public short GetUciShort(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciShort(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Parses with Convert.ToInt16 under the current culture. Unlike GetUciInt, an empty cell
        /// is not mapped to 0, so it reaches Convert.ToInt16 and is reported as a FormatException.
        /// </summary>
        public short GetUciShort(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                short value;
                if (text.Equals(m_UciConnection.SqlNulStr))
                {
                    value = -1;
                    pIsNull = true;
                }
                else
                {
                    value = Convert.ToInt16(text);
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Overload without the null flag.
        /// </summary>
        public float GetUciSingle(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciSingle(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Parses with Convert.ToSingle under en-US rules. GetUciValue uses this getter for
        /// SQL_REAL columns.
        /// </summary>
        public float GetUciSingle(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                float value;
                if (text.Equals(m_UciConnection.SqlNulStr))
                {
                    value = -1f;
                    pIsNull = true;
                }
                else
                {
                    value = Convert.ToSingle(text, m_Provider);
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Overload without the null flag. It has the same behaviour as GetUciSingle.
        /// </summary>
        public float GetUciFloat(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciFloat(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Same parse as GetUciSingle: en-US single precision, with -1 and pIsNull true for the SQL
        /// null string.
        /// </summary>
        public float GetUciFloat(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                float value;
                if (text.Equals(m_UciConnection.SqlNulStr))
                {
                    value = -1f;
                    pIsNull = true;
                }
                else
                {
                    value = Convert.ToSingle(text, m_Provider);
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Overload without the null flag. Null or empty cells return TimeSpan.Zero.
        /// </summary>
        public TimeSpan GetUciTimeSpan(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciTimeSpan(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Decodes the segment's backing array as UTF-8, without the connection encoding or the
        /// null-string check. Any failure is wrapped in UciException.
        /// </summary>
        public string GetUciXmlData(int pRowNumber, int pColNumber)
        {
            try
            {
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string xml = Encoding.UTF8.GetString(segment.Array);
                return xml;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Null-string and empty cells both report null and return TimeSpan.Zero. Text is first
        /// tried as a TimeSpan; otherwise it is read as an integer and converted by
        /// UciDateTime.InternalToTimeSpan.
        /// </summary>
        public TimeSpan GetUciTimeSpan(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                TimeSpan value = default(TimeSpan);
                pIsNull = false;
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                if (text.Equals(m_UciConnection.SqlNulStr) || text.Equals(string.Empty))
                {
                    pIsNull = true;
                }
                else
                {
                    bool parsed = TimeSpan.TryParse(text, out value);
                    // The colon test stops plain integers being taken as TimeSpan text. For
                    // example, "3600" parses as 3600 days but has no colon, so it is sent to
                    // InternalToTimeSpan, while "12:30:00" keeps its parsed value. Non-numeric
                    // text that fails both paths raises FormatException.
                    if (!parsed || !text.Contains(":"))
                    {
                        int internalTime = Convert.ToInt32(text);
                        value = UciDateTime.InternalToTimeSpan(internalTime);
                    }
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Overload without the null flag. Null or empty cells return default(DateTime).
        /// </summary>
        public DateTime GetUciDateTime(int pRowNumber, int pColNumber)
        {
            bool isNull;
            return GetUciDateTime(pRowNumber, pColNumber, out isNull);
        }

        /// <summary>
        /// Null-string and empty cells both set pIsNull. Text that DateTime.TryParse accepts under
        /// the current culture is used as it is. Otherwise the text must be an integer, which
        /// UciDateTime.InternalToDateTime converts.
        /// </summary>
        public DateTime GetUciDateTime(int pRowNumber, int pColNumber, out bool pIsNull)
        {
            try
            {
                pIsNull = false;
                DateTime value = default(DateTime);
                ArraySegment<byte> segment = m_Data2[pRowNumber, pColNumber];
                string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
                if (text.Equals(m_UciConnection.SqlNulStr) || text.Equals(string.Empty))
                {
                    pIsNull = true;
                }
                else
                {
                    bool parsed = DateTime.TryParse(text, out value);
                    if (!parsed)
                    {
                        int internalDate = Convert.ToInt32(text);
                        value = UciDateTime.InternalToDateTime(internalDate);
                    }
                }
                return value;
            }
            catch (ArgumentOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (OverflowException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (FormatException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Reports the column's DotNetType from the statement metadata. A bad index or any other
        /// failure is wrapped in UciException.
        /// </summary>
        public Type GetUciFieldType(int pColumnNumber)
        {
            try
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                UciColumn column = columns[pColumnNumber];
                return column.DotNetType;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Fills pValues up to the smaller of the column count and the array length, and returns
        /// how many were filled. For example, 5 columns and an array of 3 fill indexes 0 to 2 and
        /// return 3. Any failure, including a null array, is rethrown as UciException without the
        /// inner exception.
        /// </summary>
        public int GetUciValues(int pRowNumber, object[] pValues)
        {
            try
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                int columnCount = columns.Count;
                int valueCount = pValues.Length;
                int limit = columnCount;
                if (columnCount > valueCount)
                {
                    limit = valueCount;
                }

                int index = 0;
                for (; index < limit; index++)
                {
                    pValues[index] = GetUciValue(pRowNumber, index);
                }
                return index;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
        }

        /// <summary>
        /// Converts one cell to a boxed .NET value chosen by the column's SqlType. Null cells
        /// become DBNull.Value, except VARBINARY, which is always copied as bytes. Types not listed
        /// return null. Only the column lookup is wrapped here; the typed getters raise their own
        /// UciException.
        /// </summary>
        public object GetUciValue(int pRowNumber, int pColumnNumber)
        {
            UciColumn column = null;
            try
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                column = columns[pColumnNumber];
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }

            bool isNull = false;
            switch (column.SqlType)
            {
                case U2SqlType.SQL_CHAR:
                case U2SqlType.SQL_VARCHAR:
                {
                    string text = GetUciString(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    // Subvalue marks inside character data are shown as newlines. For example,
                    // "A", mark, "B" becomes "A" + Environment.NewLine + "B".
                    if (text.Contains(m_SubValueMarkString))
                    {
                        text = text.Replace(m_SubValueMarkString, Environment.NewLine);
                    }
                    return text;
                }
                case U2SqlType.SQL_NUMERIC:
                case U2SqlType.SQL_DECIMAL:
                {
                    decimal number = GetUciDecimal(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return number;
                }
                case U2SqlType.SQL_INTEGER:
                {
                    int number = GetUciInt(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return number;
                }
                case U2SqlType.SQL_SMALLINT:
                {
                    short number = GetUciShort(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return number;
                }
                case U2SqlType.SQL_FLOAT:
                case U2SqlType.SQL_DOUBLE:
                {
                    double number = GetUciDouble(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return number;
                }
                case U2SqlType.SQL_REAL:
                {
                    float number = GetUciSingle(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return number;
                }
                case U2SqlType.SQL_DATE:
                {
                    DateTime date = GetUciDateTime(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return date;
                }
                // Timestamp columns go through the time getter, not the date getter, so they come
                // back as TimeSpan.
                case U2SqlType.SQL_TIME:
                case U2SqlType.SQL_TIMESTAMP:
                {
                    TimeSpan time = GetUciTimeSpan(pRowNumber, pColumnNumber, out isNull);
                    if (isNull)
                    {
                        return DBNull.Value;
                    }
                    return time;
                }
                case U2SqlType.SQL_VARBINARY:
                {
                    // Copies only the segment's window into a new array, so the caller gets
                    // exactly Count bytes and not the shared batch buffer.
                    ArraySegment<byte> segment = m_Data2[pRowNumber, pColumnNumber];
                    byte[] bytes = new byte[segment.Count];
                    Array.Copy(segment.Array, segment.Offset, bytes, 0, segment.Count);
                    return bytes;
                }
                default:
                    return null;
            }
        }

        /// <summary>
        /// Follows the IDataReader GetChars convention. A null buffer returns the total character
        /// count, and a zero length returns 0. Otherwise it copies characters starting at dataIndex
        /// and returns how many were copied. The cell is always decoded as UTF-8 from its own
        /// window, whatever the connection encoding is.
        /// </summary>
        public long GetUciChars(int pRow, int pCol, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            try
            {
                long copied;
                ArraySegment<byte> segment = m_Data2[pRow, pCol];
                char[] chars = Encoding.UTF8.GetString(segment.Array, segment.Offset, segment.Count).ToCharArray();
                if (buffer == null)
                {
                    return chars.Length;
                }
                if (length == 0)
                {
                    return 0L;
                }
                // The count is the smaller of length and the text length, less dataIndex, clamped
                // at 0. For example, for 10 characters with length 20 and dataIndex 6, 4
                // characters are copied.
                if (length > chars.Length)
                {
                    copied = chars.Length - dataIndex;
                }
                else
                {
                    copied = length - dataIndex;
                }
                if (copied < 0L)
                {
                    copied = 0L;
                }
                Array.Copy(chars, dataIndex, buffer, (long)bufferIndex, copied);
                return copied;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// GetChars-style byte access to the raw cell. A null buffer returns the byte length, and a
        /// zero length returns 0. The copy starts at segment.Offset plus dataIndex inside the
        /// shared batch array.
        /// </summary>
        public long GetUciBytes(int pRow, int pCol, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            try
            {
                long copied;
                ArraySegment<byte> segment = m_Data2[pRow, pCol];
                int dataLength = segment.Count;
                if (buffer == null)
                {
                    return dataLength;
                }
                if (length == 0)
                {
                    return 0L;
                }
                // For example, with 10 bytes, length 4 and dataIndex 0, 4 bytes are copied. With
                // length 20 and dataIndex 6, 10 - 6 = 4 bytes are copied from offset 6.
                if (length > dataLength)
                {
                    copied = dataLength - dataIndex;
                }
                else
                {
                    copied = length - dataIndex;
                }
                if (copied < 0L)
                {
                    copied = 0L;
                }
                Array.Copy(segment.Array, segment.Offset + dataIndex, buffer, (long)bufferIndex, copied);
                return copied;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Bytes 0 to 30 become a space. Higher bytes become the char with the same numeric value,
        /// so 65 gives 'A'.
        /// </summary>
        public static char ByteToChar(byte b)
        {
            if (b > 30)
            {
                return Convert.ToChar(b);
            }
            return ' ';
        }

        /// <summary>
        /// Advances one row and returns false when no more rows exist. Rows left in the current
        /// batch are unpacked without a server call. When none are left and the last header's flag
        /// was non-zero, a new batch is fetched and its header is read before the first row is
        /// unpacked. For example, a header with 3 rows serves three Fetch calls, and the fourth
        /// goes back to the server.
        /// </summary>
        public bool Fetch()
        {
            if (m_RowsOfData != 0)
            {
                m_ColumnPosition = 0;
                return FetchNext();
            }
            if (!m_MoreData)
            {
                return false;
            }
            ServerFetch();
            // Zero rows means ServerFetch has already marked the statement at end of data, and
            // m_FetchHeader has not been replaced.
            if (m_FetchedRows == 0)
            {
                return false;
            }

            // Descriptors start right after the 16-byte fixed header. They are consumed in order
            // by the FetchNext calls for this batch.
            m_FetchColinfoStart = m_SizeOfFETCHHDR;
            m_RowsOfData = GetInt(m_FetchHeader, 0);
            m_DataSize = GetInt(m_FetchHeader, 4);
            m_MoreData = GetInt(m_FetchHeader, 8) != 0;
            m_ColEntries = GetInt(m_FetchHeader, 12);
            m_ColumnPosition = 0;
            bool fetched = FetchNext();
            return fetched;
        }

        /// <summary>
        /// Performs one fetch RPC for the open cursor and leaves m_FetchHeader in descriptor form,
        /// either as received or rebuilt from row lengths. Errors are cleared first, so those
        /// collected belong to this call. Cursor, bind-count and type checks go to
        /// ProcessReturnError before anything is sent. Exceptions in the RPC and parsing section
        /// are logged and rethrown as UciException.
        /// </summary>
        private void ServerFetch()
        {
            m_UciErrorCollection.Clear();
            if (!m_UciStatement.CursorOpen)
            {
                m_UciConnection.ProcessReturnError("SS_INVALID_CURSOR", 0);
            }
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            if (m_UciStatement.MaxUserBind > columns.Count)
            {
                m_UciConnection.ProcessReturnError("SS_INVALID_COLUMN", 0);
            }
            if (m_UciStatement.IsBadType)
            {
                m_UciConnection.ProcessReturnError("SS_NOT_CAPABLE", 0);
            }

            try
            {
                UniRPCPacket inPacket = m_UciConnection.UniRPCConnection.InPacket;
                UniRPCPacket outPacket = m_UciConnection.UniRPCConnection.OutPacket;
                // The request arguments are the cursor reference, the configured maximum fetch
                // buffer and column count, then the constants 10 and 0 in slots 3 and 4.
                outPacket.UniRPCPMessage.WriteInteger(0, m_UciStatement.CursorRefNum);
                outPacket.UniRPCPMessage.WriteInteger(1, m_UciStatement.UciConnection.UciDSConfig.MaxFetchBuff);
                outPacket.UniRPCPMessage.WriteInteger(2, m_UciStatement.UciConnection.UciDSConfig.MaxFetchCols);
                outPacket.UniRPCPMessage.WriteInteger(3, 10);
                outPacket.UniRPCPMessage.WriteInteger(4, 0);
                m_UciStatement.UciConnection.UniRPCConnection.Call();

                // Slot 0 holds the RPC status and slot 1 the server status. Each non-zero value is
                // passed to its own error handler.
                int rpcStatus = inPacket.UniRPCPMessage.ReadInteger(0);
                int serverStatus = inPacket.UniRPCPMessage.ReadInteger(1);
                if (rpcStatus != 0)
                {
                    m_UciConnection.ProcessReturnError("SS_RPC_ERR", rpcStatus);
                }
                if (serverStatus != 0)
                {
                    m_UciConnection.ProcessServerError("SS_SERVER", serverStatus);
                }

                m_FetchedRows = inPacket.UniRPCPMessage.ReadInteger(2);
                // An empty reply marks the statement as at end of data, sets its state to STATE3,
                // and returns without touching m_Data2 or the header.
                if (m_FetchedRows == 0)
                {
                    m_UciStatement.FetchEOD = true;
                    m_UciStatement.State = States.STATE3;
                    return;
                }

                if (m_Data2 == null)
                {
                    m_Data2 = new UciDataCollection(m_FetchedRows, columns.Count);
                }
                else
                {
                    // Grows the store so it covers every row fetched so far plus this batch. The
                    // row index therefore keeps counting from m_RowPosition and earlier rows keep
                    // their slots.
                    m_Data2.ExpandRow(m_FetchedRows + m_RowPosition, columns.Count);
                }

                byte[] rawHeader = inPacket.UniRPCPMessage.ReadByteArray(3);
                m_FetchData = inPacket.UniRPCPMessage.ReadByteArray(4);
                m_ServerIsoLevel = (SQL_ISOLATION)inPacket.UniRPCPMessage.ReadInteger(5);
                // The isolation level the server reports is copied onto the statement.
                m_UciStatement.ExecISOLevel = m_ServerIsoLevel;

                int headerColEntries = GetInt(rawHeader, 12);
                // A descriptor count of zero or less means the reply has no per-column
                // descriptors. Instead, the header after its first 16 bytes holds one 4-byte
                // length per row, and descriptors are built by splitting each row's bytes at the
                // field mark.
                if (headerColEntries <= 0)
                {
                    int valueCount = 1;
                    int totalColumns = m_FetchedRows * columns.Count;
                    // Space for the 16-byte fixed part plus one 12-byte descriptor per cell, for
                    // every row times every column.
                    m_FetchHeader = new byte[m_SizeOfFETCHHDR + totalColumns * m_SizeOfPERCOL];
                    // Copies the first 12 header bytes (row count, data size, more-data flag),
                    // then writes the cell count as the descriptor count at offset 12, which is
                    // where Fetch reads it.
                    for (int index = 0; index < m_SizeOfPERCOL; index++)
                    {
                        m_FetchHeader[index] = rawHeader[index];
                    }
                    SetInt(m_FetchHeader, m_SizeOfPERCOL, totalColumns);

                    int headerOffset = m_SizeOfFETCHHDR;
                    int dataOffset = 0;
                    for (int row = 0; row < m_FetchedRows; row++)
                    {
                        int consumed = 0;
                        int rowLength = GetInt(rawHeader, m_SizeOfFETCHHDR + row * 4);
                        for (int col = 0; col < columns.Count; col++)
                        {
                            int fieldWidth = 0;
                            int position = dataOffset;
                            byte current;
                            // A field ends at a zero byte, at the field mark, or when the row's
                            // length is used up. The width counts only the bytes before that
                            // point.
                            while (consumed < rowLength
                                   && (current = m_FetchData[position]) != 0
                                   && current != m_UciConnection.FieldMark)
                            {
                                fieldWidth++;
                                consumed++;
                                position++;
                            }

                            SetInt(m_FetchHeader, headerOffset, dataOffset);
                            SetInt(m_FetchHeader, headerOffset + 4, fieldWidth);
                            // Each built descriptor has a value count of 1.
                            SetInt(m_FetchHeader, headerOffset + 8, valueCount);
                            // A trailing field mark is skipped so the next column starts after it.
                            // For example, a row of length 6 holding "AB", mark, "XYZ" gives
                            // descriptors (0,2,1) and (3,3,1), and dataOffset ends at 6.
                            if (consumed < rowLength && m_FetchData[position] == m_UciConnection.FieldMark)
                            {
                                dataOffset += fieldWidth + 1;
                                consumed++;
                            }
                            else
                            {
                                dataOffset += fieldWidth;
                            }
                            headerOffset += m_SizeOfPERCOL;
                        }
                    }
                }
                else
                {
                    // The server supplied descriptors, so the header is used as received.
                    m_FetchHeader = rawHeader;
                }
            }
            catch (IndexOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (ArgumentNullException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (ArgumentException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (NotSupportedException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (UniRPCConnectionException ex)
            {
                // Connection errors carry the inner message in the text, but the inner exception
                // is not attached.
                string message = ex.Message;
                if (ex.InnerException != null)
                {
                    message = message + " Inner Exception:" + ex.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (UniRPCPacketException ex)
            {
                string message = ex.Message;
                if (ex.InnerException != null)
                {
                    message = message + " Inner Exception:" + ex.InnerException.Message;
                }
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
        }

        /// <summary>
        /// Finds the first column whose name matches exactly, using a case-sensitive comparison. It
        /// decodes the bytes at that column's stored Offset and Width in the current batch buffer,
        /// which FetchNext last set from the most recently unpacked row.
        /// </summary>
        public string GetColumnStringValue(string pColumnName)
        {
            UciColumn found = null;
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            foreach (UciColumn column in columns)
            {
                if (column.Name.Equals(pColumnName))
                {
                    found = column;
                    break;
                }
            }
            int offset = found.Offset;
            int width = found.Width;
            ArraySegment<byte> segment = new ArraySegment<byte>(m_FetchData, offset, width);
            string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
            return text;
        }

        /// <summary>
        /// A column with an empty name is given "Column" plus its index, for example "Column2", and
        /// the name is stored back on the column so later calls return the same value.
        /// </summary>
        public string GetName(int pColumnNumber)
        {
            try
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                UciColumn column = columns[pColumnNumber];
                if (column.Name == string.Empty)
                {
                    column.Name = string.Concat("Column", pColumnNumber);
                }
                return column.Name;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// A table name containing a dot is wrapped in two single quotes on each side, so "A.B"
        /// becomes "''A.B''". GetPrimaryKey compares against this wrapped form.
        /// </summary>
        public string GetTableName(int pColumnNumber)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[pColumnNumber];
            string tableName = column.Table;
            if (tableName.IndexOf(".") != -1)
            {
                tableName = "''" + tableName + "''";
            }
            return tableName;
        }

        /// <summary>
        /// Copies the connection's primary key table schema, without rows, then adds a copy of each
        /// row whose TABLE_NAME equals this column's table name as GetTableName returns it. Any
        /// failure becomes UciException without the inner exception.
        /// </summary>
        public DataTable GetPrimaryKey(int pColumnNumber)
        {
            try
            {
                DataTable allKeys = m_UciConnection.GetPrimaryKeyDataTable();
                DataTable tableKeys = allKeys.Clone();
                string tableName = GetTableName(pColumnNumber);
                foreach (DataRow keyRow in allKeys.Rows)
                {
                    string keyTableName = (string)keyRow["TABLE_NAME"];
                    if (keyTableName == tableName)
                    {
                        DataRow newRow = tableKeys.NewRow();
                        for (int index = 0; index < tableKeys.Columns.Count; index++)
                        {
                            newRow[index] = keyRow[index];
                        }
                        tableKeys.Rows.Add(newRow);
                    }
                }
                return tableKeys;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
        }

        /// <summary>
        /// Maps a table name to its BaseFileName through the connection's file info table. A null
        /// or empty name, a missing or empty table, or any lookup failure returns the input
        /// unchanged.
        /// </summary>
        public string GetBaseTableName(string pTableName)
        {
            if (string.IsNullOrEmpty(pTableName))
            {
                return pTableName;
            }
            DataTable fileInfo = m_UciConnection.GetHSFILEINFODataTable();
            if (fileInfo == null || fileInfo.Rows.Count == 0)
            {
                return pTableName;
            }
            try
            {
                // Single quotes are doubled so the name stays one literal in the DataTable.Select
                // filter. For example, O'X gives TableName = 'O''X'.
                string filter = "TableName = '" + pTableName.Replace("'", "''") + "'";
                DataRow[] rows = fileInfo.Select(filter);
                // When no row matches, indexing rows[0] throws, and the catch below returns
                // pTableName.
                return (string)rows[0]["BaseFileName"];
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                return pTableName;
            }
        }

        /// <summary>
        /// Unpacks one row. For each column it reads the next 12-byte descriptor, stores the
        /// offset, width and value count on the column, and puts a segment into m_Data2 at the
        /// current row. Then it counts one row used and moves to the next absolute row. It always
        /// returns true; errors are rethrown as UciException.
        /// </summary>
        private bool FetchNext()
        {
            try
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                for (int index = 0; index < columns.Count; index++)
                {
                    UciColumn column = columns[index];
                    // Offset and Width on the column are overwritten on every row, so they
                    // describe the most recently unpacked row, which GetColumnStringValue relies
                    // on.
                    column.Offset = GetInt(m_FetchHeader, m_FetchColinfoStart);
                    column.Width = GetInt(m_FetchHeader, m_FetchColinfoStart + 4);
                    column.ValCount = GetInt(m_FetchHeader, m_FetchColinfoStart + 8);
                    m_FetchColinfoStart += m_SizeOfPERCOL;
                    ArraySegment<byte> segment = new ArraySegment<byte>(m_FetchData, column.Offset, column.Width);
                    m_Data2[m_RowPosition, m_ColumnPosition] = segment;
                    m_ColumnPosition++;
                }
                m_RowsOfData--;
                m_RowPosition++;
            }
            catch (ArgumentException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (InvalidCastException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            catch (IndexOutOfRangeException ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message);
            }
            return true;
        }

        /// <summary>
        /// Returns the column's type name from metadata. Errors are wrapped in UciException with
        /// the inner exception kept.
        /// </summary>
        public string GetDataTypeName(int i)
        {
            try
            {
                UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
                UciColumn column = columns[i];
                return column.DataTypeName;
            }
            catch (Exception ex)
            {
                string message = ex.Message;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
                throw new UciException(message, ex);
            }
        }

        /// <summary>
        /// Returns the column's own ColumnNumber, which may differ from the index i used to look it
        /// up.
        /// </summary>
        public int GetColumnNumber(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return column.ColumnNumber;
        }

        /// <summary>
        /// VARCHAR and DECIMAL columns report their Precision as the size. All other types report
        /// Size.
        /// </summary>
        public int GetSize(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            if (column.SqlType == U2SqlType.SQL_VARCHAR || column.SqlType == U2SqlType.SQL_DECIMAL)
            {
                return column.Precision;
            }
            return column.Size;
        }

        /// <summary>
        /// Returns the U2SqlType value cast to its underlying int.
        /// </summary>
        public int GetSqlType(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return (int)column.SqlType;
        }

        public short GetPrecision(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return column.Precision;
        }

        public short GetScale(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return column.Scale;
        }

        public bool GetAutoInc(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return column.IsAutoInc;
        }

        public bool GetUpdatable(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return column.IsUpdatable;
        }

        public bool GetNullable(int i)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            UciColumn column = columns[i];
            return column.IsNullable;
        }

        /// <summary>
        /// Delegates to the collection's name search. Unlike the indexed getters, this method does
        /// not wrap errors.
        /// </summary>
        public int GetOrdinal(string pColumnName)
        {
            UciColumnCollection columns = m_UciStatement.GetUciColumnCollection();
            return columns.FindColumnIndex(pColumnName);
        }

        /// <summary>
        /// Only tests for the connection's SQL null string. An empty cell is not reported as null
        /// here, even though the time and date getters treat empty as null.
        /// </summary>
        public bool IsDBNull(int pRowNumber, int pColumnNumber)
        {
            ArraySegment<byte> segment = m_Data2[pRowNumber, pColumnNumber];
            string text = ArraySegmentToUniCodeString(segment, m_UciConnection.UciEncoding);
            return text.Equals(m_UciConnection.SqlNulStr);
        }
    }
}
