/*
 * Presents the current row of an IfxDataReader as an IDataRecord, with extra provider-specific
 * typed getters. The record keeps the reader, the reader's DataWrappers collection taken at
 * construction, and a field count supplied by the caller. Plain value getters read the wrapper at
 * the given ordinal directly, while name lookups and string, char, stream, large-object and XML
 * reads are delegated to the reader. Most nullable GetIfx getters return their type's Null only
 * when the column is null and its wrapper type matches, and throw an invalid cast otherwise. Each
 * member brackets its work with entry and exit trace calls when tracing is on.
 */
using System;
using System.ComponentModel;
using System.Data;

using System.Xml;
using System.Xml.Schema;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Because it derives from MarshalByRefObject, callers in another application domain reach this
    /// object through a proxy rather than receiving a serialized copy.
    /// </summary>
    public sealed class IfxRecord : MarshalByRefObject, IIfxGetTypedData , IDataRecord, IDisposable
    {
        /// <summary>
        /// The reader is shared with its creator: Dispose here disposes it, and every delegated
        /// getter reads through it.
        /// </summary>
        private IfxDataReader m_dataReader;				// reference to user datareader object
        /// <summary>
        /// Indexed by column ordinal; the typed getters read values, DWType and null flags from the
        /// wrapper at that index.
        /// </summary>
        private IfxDataWrapperCollection m_dataWrappers; // DataWrapper references to actual data
        /// <summary>
        /// Used by FieldCount and as the upper bound in GetValues; it is never checked against the
        /// size of the wrapper collection.
        /// </summary>
        private int m_fieldCount;							// copy of fieldcount

        /// <summary>
        /// Internal, so records are only created inside the provider. The wrapper collection is
        /// fetched from the reader once here, and later reads go through this stored reference
        /// instead of asking the reader again.
        /// </summary>
        internal IfxRecord(IfxDataReader dataReader, int fieldCount)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446825235u);

            m_dataReader   = dataReader;
            m_dataWrappers = dataReader.DataWrappers;
            m_fieldCount   = fieldCount;

            if (trace)
                IfxTrace.PDExit(446825235u, 0, rc);
        }

        /// <summary>
        /// Disposing the record disposes the underlying reader, so any other code holding the same
        /// reader sees it disposed. The cast to IDisposable also reaches an explicit interface
        /// implementation if the reader has one.
        /// </summary>
        public void Dispose()
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890772u);
            ((IDisposable)m_dataReader).Dispose();
            if (trace)
                IfxTrace.PDExit(446890772u, 0, rc);
        }

        /// <summary>
        /// Returns the count stored at construction, not the count of the wrapper collection or the
        /// reader's FieldCount.
        /// </summary>
        public int FieldCount
        {
            get
            {
                bool trace = IfxTrace.IsTraceOn();
                ulong rc = 0;
                if (trace)
                    IfxTrace.PDEntry(446890773u);
                // The try/finally makes the exit trace run even when the body throws. Every getter
                // down to GetIfxBlob uses the same pattern.
                try
                {
                    return m_fieldCount;
                }
                finally
                {
                    if (trace)
                        IfxTrace.PDExit(446890773u, 0, rc);
                }
            }
        }

        /// <summary>
        /// EditorBrowsable Never hides GetData from editor member listings, but it is still a
        /// public IDataRecord member and can be called.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public IDataReader GetData(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890794u);
            try
            {
                // Nested readers are not supported: this always throws, and the finally block
                // still writes the exit trace.
                throw ADP.NotSupported();
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890794u, 0, rc);
            }
        }

        public object this[int i]
        {
            get
            {
                bool trace = IfxTrace.IsTraceOn();
                ulong rc = 0;
                if (trace)
                    IfxTrace.PDEntry1(446890823u, 13u, 0, i);
                try
                {
                    // The ordinal goes straight to the wrapper collection, so range handling is
                    // left to its indexer, and the wrapper's GetValue decides the returned object,
                    // including for a null column.
                    return (m_dataWrappers[i]).GetValue();
                }
                finally
                {
                    if (trace)
                        IfxTrace.PDExit(446890823u, 0, rc);
                }
            }
        }

        public object this[string value]
        {
            get
            {
                bool trace = IfxTrace.IsTraceOn();
                ulong rc = 0;
                if (trace)
                    IfxTrace.PDEntry(446890824u);
                try
                {
                    // A name is first turned into an ordinal by the reader's GetOrdinal, then read
                    // from the wrappers by the same path as the integer indexer.
                    return (m_dataWrappers[m_dataReader.GetOrdinal(value)]).GetValue();
                }
                finally
                {
                    if (trace)
                        IfxTrace.PDExit(446890824u, 0, rc);
                }
            }
        }

        public string GetDataTypeName(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890795u, 13u, 0, i);
            try
            {
                // Schema information such as type names, field types and column names comes from
                // the reader, not from the wrappers.
                return m_dataReader.GetDataTypeName(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890795u, 0, rc);
            }
        }

        public Type GetFieldType(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890800u, 13u, 0, i);
            try
            {
                return m_dataReader.GetFieldType(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890800u, 0, rc);
            }
        }

        public string GetName(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890806u, 13u, 0, i);
            try
            {
                return m_dataReader.GetName(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890806u, 0, rc);
            }
        }

        public int GetOrdinal(string value)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890807u);
            try
            {
                // GetOrdinal and the string indexer share the reader's lookup, so name-matching
                // rules such as case handling are the reader's.
                return m_dataReader.GetOrdinal(value);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890807u, 0, rc);
            }
        }

        public object GetValue(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890811u, 13u, 0, i);
            try
            {
                // GetValue and the integer indexer take the same path and return the same object
                // for a given ordinal.
                return (m_dataWrappers[i]).GetValue();
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890811u, 0, rc);
            }
        }

        public int GetValues(Object[] values)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890812u);

            try
            {
                // Copies the smaller of the array length and the field count. With a 3-element
                // array and 5 fields, indexes 0 to 2 are filled and 3 is returned; with 8 elements
                // and 5 fields, indexes 5 to 7 keep their old contents and 5 is returned. A null
                // array throws NullReferenceException at values.Length.
                int index = Math.Min(values.Length, m_fieldCount);
                for (int i = 0; i < index; i++)
                {
                    values[i] = (m_dataWrappers[i]).GetValue();
                }
				
                // The returned count is the number of array slots written, which can be less than
                // FieldCount.
                return index;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890812u, 0, rc);
            }
        }

        public bool IsDBNull(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890821u, 13u, 0, i);
            try
            {
                // Reads the wrapper's null flag. Most GetIfx getters call this first to choose
                // between returning their Null value and reading the column.
                return (m_dataWrappers[i]).DBNull;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890821u, 0, rc);
            }
        }

        public byte GetByte(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890775u, 13u, 0, i);
            try
            {
                // GetByte always throws an invalid cast, whatever the column's type; GetBoolean
                // and GetGuid below do the same.
                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890775u, 0, rc);
            }
        }

        public char GetChar(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890777u, 13u, 0, i);
            try
            {
                // Characters are read through the reader rather than from the wrappers, as are
                // GetString, GetBytes and GetChars.
                return m_dataReader.GetChar(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890777u, 0, rc);
            }
        }

        public short GetInt16(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890803u, 13u, 0, i);
            try
            {
                // The integer and floating-point getters return the wrapper's typed property
                // directly, with no DBNull or DWType check, so conversion and null handling are
                // left to the wrapper.
                return (m_dataWrappers[i]).Int16Value;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890803u, 0, rc);
            }
        }

        public int GetInt32(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890804u, 13u, 0, i);
            try
            {
                return (m_dataWrappers[i]).Int32Value;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890804u, 0, rc);
            }
        }

        public long GetInt64(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890805u, 13u, 0, i);
            try
            {
                return (m_dataWrappers[i]).Int64Value;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890805u, 0, rc);
            }
        }

        public Boolean GetBoolean(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890774u, 13u, 0, i);
            try
            {
                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890774u, 0, rc);
            }
        }

        public Single GetFloat(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890801u, 13u, 0, i);
            try
            {
                // GetFloat reads SingleValue, the same property GetIfxReal wraps, with no null
                // check of its own.
                return (m_dataWrappers[i]).SingleValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890801u, 0, rc);
            }
        }

        public DateTime GetDate(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890796u, 13u, 0, i);
            try
            {
                // GetDate accepts only a wrapper whose DWType is DateTime and throws an invalid
                // cast for any other type, whereas GetDateTime below reads DateTimeValue with no
                // type check.
                if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                    return (m_dataWrappers[i]).DateTimeValue;

                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890796u, 0, rc);
            }
        }

        public DateTime GetDateTime(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890797u, 13u, 0, i);
            try
            {
                // GetDateTime reads DateTimeValue for any wrapper type and leaves any type check
                // to the wrapper property.
                return (m_dataWrappers[i]).DateTimeValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890797u, 0, rc);
            }
        }

        public Decimal GetDecimal(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890798u, 13u, 0, i);
            try
            {
                // The wrapper's IfxDecimal is unwrapped with Value and no DBNull check is made
                // first, so what a null column produces depends on IfxDecimal.Value.
                return (m_dataWrappers[i]).IfxDecimalValue.Value;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890798u, 0, rc);
            }
        }

        public Double GetDouble(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890799u, 13u, 0, i);
            try
            {
                return (m_dataWrappers[i]).DoubleValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890799u, 0, rc);
            }
        }

        public Guid GetGuid(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890802u, 13u, 0, i);
            try
            {
                throw ADP.InvalidCast();
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890802u, 0, rc);
            }
        }

        public string GetString(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890808u, 13u, 0, i);
            try
            {
                return m_dataReader.GetString(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890808u, 0, rc);
            }
        }

        public TimeSpan GetTime(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890809u, 13u, 0, i);
            try
            {
                // GetTime and GetTimeSpan both return the wrapper's TimeSpanValue, so they give
                // the same result for any column.
                return (m_dataWrappers[i]).TimeSpanValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890809u, 0, rc);
            }
        }

        public TimeSpan GetTimeSpan(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890810u, 13u, 0, i);
            try
            {
                return (m_dataWrappers[i]).TimeSpanValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890810u, 0, rc);
            }
        }

        public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890776u);
            try
            {
                // Chunked binary reads pass every offset and length to the reader unchanged, and
                // the count returned is whatever the reader reports.
                return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890776u, 0, rc);
            }
        }

        public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890778u);
            try
            {
                return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890778u, 0, rc);
            }
        }

        public object GetIfxValue(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890790u, 13u, 0, i);
            try
            {
                // Provider-typed values for one column or for the whole row come from the reader,
                // so array sizing for GetIfxValues follows the reader's rules rather than
                // GetValues above.
                return m_dataReader.GetIfxValue(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890790u, 0, rc);
            }
        }

        public int GetIfxValues(object[] values)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry(446890791u);
            try
            {
                return m_dataReader.GetIfxValues(values);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890791u, 0, rc);
            }
        }

        public IfxBinary GetIfxBinary(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890779u, 13u, 0, i);
            try
            {
                // GetIfxBinary and GetIfxRowId delegate to the reader instead of building a value
                // from the wrapper.
                return m_dataReader.GetIfxBinary(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890779u, 0, rc);
            }
        }

        public IfxRowId GetIfxRowId(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446891091u, 13u, 0, i);
            try
            {
                return m_dataReader.GetIfxRowId(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446891091u, 0, rc);
            }
        }

        public IfxDecimal GetIfxDecimal(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890781u, 13u, 0, i);
            try
            {
                // A null column whose DWType is IfxDecimal gives IfxDecimal.Null, a null column of
                // any other type throws an invalid cast, and a non-null column returns the
                // wrapper's value without checking its type. For example, a null Int32 column
                // throws here rather than returning IfxDecimal.Null.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.IfxDecimal)
                        return IfxDecimal.Null;
                    throw ADP.InvalidCast();
                }
                // A non-null decimal is returned as the wrapper's IfxDecimalValue itself rather
                // than rebuilt from a decimal.
                return m_dataWrappers[i].IfxDecimalValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890781u, 0, rc);
            }
        }

        public IfxDecimalFloat GetIfxDecimalFloat(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446891260u, 13u, 0, i);
            try
            {
                // Unlike the neighbouring getters, any null column gives IfxDecimalFloat.Null
                // here, with no check of the wrapper's DWType.
                if (IsDBNull(i))
                {
                    return IfxDecimalFloat.Null;
                }

                // A non-null column reads IfxDecimalFloatValue directly, so what happens for a
                // wrapper of another type is decided by that property.
                return m_dataWrappers[i].IfxDecimalFloatValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446891260u, 0, rc);
            }
        }

        public IfxString GetIfxString(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890787u, 13u, 0, i);
            try
            {
                // Strings and XML values are built by the reader, not from the wrapper.
                return m_dataReader.GetIfxString(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890787u, 0, rc);
            }
        }

        public IfxXml GetIfxXml(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890792u, 13u, 0, i);
            try
            {
                return m_dataReader.GetIfxXml(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890792u, 0, rc);
            }
        }

        public IfxDate GetIfxDate(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890780u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    // The null case accepts DWTypes.DateTime, but a non-null value is read through
                    // IfxDateTimeValue and its Value is passed to the IfxDate constructor.
                    // GetIfxDateTime below checks DWTypes.IfxDateTime instead.
                    if (m_dataWrappers[i].DWType == DWTypes.DateTime)
                        return IfxDate.Null;
                    throw ADP.InvalidCast();
                }
                return new IfxDate(m_dataWrappers[i].IfxDateTimeValue.Value);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890780u, 0, rc);
            }
        }

        public IfxDouble GetIfxDouble(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890782u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.Double)
                        return IfxDouble.Null;
                    throw ADP.InvalidCast();
                }
                // For doubles, shorts, ints, longs, reals and times, a non-null value is read
                // through the plain wrapper property and wrapped by the Ifx type's constructor;
                // only the null branch checks DWType.
                return new IfxDouble(m_dataWrappers[i].DoubleValue);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890782u, 0, rc);
            }
        }

        public IfxInt16 GetIfxInt16(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890783u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.Int16)
                        return IfxInt16.Null;
                    throw ADP.InvalidCast();
                }

                // Example: a non-null Int16 column holding 7 returns new IfxInt16(7), a null Int16
                // column returns IfxInt16.Null, and a null Int32 column throws an invalid cast.
                return new IfxInt16(m_dataWrappers[i].Int16Value);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890783u, 0, rc);
            }
        }

        public IfxInt32 GetIfxInt32(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890784u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.Int32)
                        return IfxInt32.Null;
                    throw ADP.InvalidCast();
                }
                return new IfxInt32(m_dataWrappers[i].Int32Value);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890784u, 0, rc);
            }
        }

        public IfxInt64 GetIfxInt64(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890785u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.Int64)
                        return IfxInt64.Null;
                    throw ADP.InvalidCast();
                }
                return new IfxInt64(m_dataWrappers[i].Int64Value);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890785u, 0, rc);
            }
        }

        public IfxReal GetIfxReal(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890786u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.Single)
                        return IfxReal.Null;
                    throw ADP.InvalidCast();
                }
                // GetIfxReal pairs DWTypes.Single in the null check with SingleValue for the
                // value, the property GetFloat reads.
                return new IfxReal(m_dataWrappers[i].SingleValue);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890786u, 0, rc);
            }
        }

        public IfxReal370 GetIfxReal370(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446891083u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType == DWTypes.IfxReal370)
                        return IfxReal370.Null;
                    throw ADP.InvalidCast();
                }
                // IfxReal370 and IfxDateTime values come back directly from the wrapper's
                // Ifx-typed property instead of through a constructor.
                return m_dataWrappers[i].IfxReal370Value;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446891083u, 0, rc);
            }
        }

        public IfxTime GetIfxTime(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890788u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    // The null case for IfxTime matches DWTypes.TimeSpan, the type whose value
                    // GetTime and GetTimeSpan read.
                    if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
                        return IfxTime.Null;
                    throw ADP.InvalidCast();
                }
                return new IfxTime(m_dataWrappers[i].TimeSpanValue);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890788u, 0, rc);
            }
        }

        public IfxDateTime GetIfxDateTime(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890789u, 13u, 0, i);
            try
            {
                if (IsDBNull(i))
                {
                    // The null case here requires DWTypes.IfxDateTime, while GetIfxDate accepts
                    // DWTypes.DateTime; in each method a null column of the other kind throws an
                    // invalid cast.
                    if (m_dataWrappers[i].DWType == DWTypes.IfxDateTime)
                        return IfxDateTime.Null;
                    throw ADP.InvalidCast();
                }
                return m_dataWrappers[i].IfxDateTimeValue;
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446890789u, 0, rc);
            }
        }

        public IfxClob GetIfxClob(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446891212u, 13u, 0, i);
            try
            {
                // Large objects come from the reader; this record makes no null or type check of
                // its own for them.
                return m_dataReader.GetIfxClob(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446891212u, 0, rc);
            }
        }

        public IfxBlob GetIfxBlob(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446891211u, 13u, 0, i);
            try
            {
                return m_dataReader.GetIfxBlob(i);
            }
            finally
            {
                if (trace)
                    IfxTrace.PDExit(446891211u, 0, rc);
            }
        }

        public XmlReader GetXmlReader(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890813u, 13u, 0, i);

            // The XML members have no try/finally, so the exit trace is written only when the
            // reader call returns normally.
            XmlReader ret = m_dataReader.GetXmlReader(i);
            if (trace)
                IfxTrace.PDExit(446890813u, 0, rc);
            
            return ret;
        }

        public XmlReader GetXmlSaxReader(int i)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890814u, 13u, 0, i);

            // The SAX-style reader also comes from the reader; this record adds nothing but
            // tracing.
            XmlReader ret = m_dataReader.GetXmlSaxReader(i);
            if (trace)
                IfxTrace.PDExit(446890814u, 0, rc);
            
            return ret;
        }

        public XmlSchemaSet GetXmlSchemaSet(int column)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890818u, 13u, 0, column);

            // The three GetXmlSchemaSet overloads take a column ordinal, a raw long id or an
            // IfxXsrObjectId, and each forwards to the reader overload with the same parameter
            // type.
            XmlSchemaSet ret = m_dataReader.GetXmlSchemaSet(column);
            if (trace)
                IfxTrace.PDExit(446890818u, 0, rc);
            
            return ret;
        }

        public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            // The long id is traced as a string, while the column overload above traces its
            // ordinal as an integer.
            if (trace)
                IfxTrace.PDEntry1(446890819u, 6u, 0, xsrObjectId.ToString());

            XmlSchemaSet ret = m_dataReader.GetXmlSchemaSet(xsrObjectId);
            if (trace)
                IfxTrace.PDExit(446890819u, 0, rc);
            
            return ret;
        }

        public XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            // With tracing on, the id's Value is read for the trace before the reader is called.
            if (trace)
                IfxTrace.PDEntry1(446890820u, 6u, 0, xsrObjectId.Value.ToString());

            XmlSchemaSet ret = m_dataReader.GetXmlSchemaSet(xsrObjectId);
            if (trace)
                IfxTrace.PDExit(446890820u, 0, rc);
            
            return ret;
        }

        public IfxXsrObjectId GetIfxXsrObjectId(int column)
        {
            bool trace = IfxTrace.IsTraceOn();
            ulong rc = 0;
            if (trace)
                IfxTrace.PDEntry1(446890793u, 13u, 0, column);

            // The schema-repository object id for a column comes from the reader, and its type
            // matches the IfxXsrObjectId overload of GetXmlSchemaSet above.
            IfxXsrObjectId ret = m_dataReader.GetIfxXsrObjectId(column);
            if (trace)
                IfxTrace.PDExit(446890793u, 0, rc);
            
            return ret;
        }
    }
}
