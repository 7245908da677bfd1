/*
 * Holds one row of column values as a writable record used to prepare an insert. Values are read
 * and written through per-column wrapper objects taken from a data reader, while names, types,
 * strings, large objects and XML go to that reader directly. The constructor takes the reader's
 * wrappers, metadata and quoted base table name and turns off its schema key-info query.
 * GetParamInfoList later passes those same wrappers, metadata and table name to the wrapper
 * collection to build insert parameters and command text. IsChildOf ties the record to the result
 * set that created it, and Dispose disposes the reader. Most public members wrap their work in
 * trace entry and exit calls when tracing is on.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Xml;
using System.Xml.Schema;

namespace IBM.Data.Prireria
{
    // ------------------
    // class IfxUpdatableRecord
    // ------------------
    /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord"]/*' />
    public class IfxUpdatableRecord : MarshalByRefObject, IIfxGetTypedData, IIfxSetTypedData, IDataRecord, IDisposable { 

        // ---------------------------------------------
        // ---- private members --------------------------
        // ---------------------------------------------
        private IfxResultSet			m_creator;			// creator of this object
        /// <summary>
        /// Target of every call that is not answered from m_dataWrappers, for example GetName,
        /// GetOrdinal, GetString, GetChar, GetBytes and the large-object and XML getters. It is
        /// also the object Dispose disposes, so it must not be shared with a caller that expects it
        /// to stay open.
        /// </summary>
        private IfxDataReader           m_dataReader;		// dataReader that this object was created from
        /// <summary>
        /// Comes from the constructor argument, not from the reader. It is the upper bound that
        /// GetValues, GetIfxValues and SetValues apply to the caller's array length, and it is what
        /// FieldCount reports.
        /// </summary>
        private int				        m_fieldCount		= 0;		
        /// <summary>
        /// Taken from the reader's sqlddDefColInfo at construction.
        /// </summary>
        private IfxDataDescriptor       m_outputDD			= null;		// from dataReader
        /// <summary>
        /// Column metadata from the reader. It is passed unchanged to the wrapper collection in
        /// GetParamInfoList, so it must describe the same columns, in the same order, as
        /// m_dataWrappers.
        /// </summary>
        private MetaData[]		        m_metaData			= null;		// from dataReader
        /// <summary>
        /// Table name, already quoted and qualified by the reader. It feeds the insert command text
        /// built in GetParamInfoList and is logged by the constructor's trace. It stays null if the
        /// reader call that supplies it throws.
        /// </summary>
        private string			        m_quotedBaseTableName = null;     // from dataReader
        /// <summary>
        /// Per-column value holders, indexed by column ordinal. Every typed getter and setter that
        /// does not forward to the reader reads or writes entry i here. That includes the null
        /// flag, the default marker and the wrapper type (DWType) checked by GetDate, SetDate and
        /// the GetIfx* getters.
        /// </summary>
        private IfxDataWrapperCollection m_dataWrappers		= null;		// from dataReader

        // ------------------
        // ---- constructor ---
        // ------------------
        //
        internal IfxUpdatableRecord(
            IfxResultSet        creator,            // creator of this object
            IfxDataReader       dataReader,         // dataReader that this object was created from
            int					fieldCount) {
			
			// Tracing is sampled once per call. The entry trace and the exit trace therefore agree
			// even if tracing is switched on or off while the call is running.
			bool bTrace = IfxTrace.IsTraceOn();
			// Stays 0 throughout and is passed to every PDExit call in this class.
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_Constructor);

			// The try/finally makes the exit trace fire even when one of the reader properties
			// below throws. The object is then left partly initialised.
			try
			{
        
				// Kept only so IsChildOf can compare result set identity later.
				m_creator = creator;
				m_dataReader = dataReader;
				m_outputDD = dataReader.sqlddDefColInfo; 
				// From here on, values read and written through this record live in the reader's
				// wrapper collection as returned by its DataWrappers property.
				m_dataWrappers = dataReader.DataWrappers;

				// Disable querying schema information so that it does not slow down successive inserts after the first insert
				dataReader.QuerySchemaForKeyInfo = false;

				// Must be read from the same reader as the wrappers. GetParamInfoList pairs the
				// two by position.
				m_metaData = dataReader.MetaData;
				// This field count is trusted as given. An index of fieldCount or more reaching a
				// wrapper access is not checked here; the result depends on the wrapper
				// collection's indexer.
				m_fieldCount = fieldCount;
		    

				// Asks the reader for the quoted qualified base table name, passing 0. The result
				// is what the insert command text is built against.
				m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);



			}
			finally
			{
				// Logs the table name on both success and failure. After a failure it can be null.
				if (bTrace) IfxTrace.PDData1(IfxTraceEvent.IfxUpdatableRecord_Constructor, 50, 6, 0, m_quotedBaseTableName);
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_Constructor, 0, ifxtrc);

			}

        }

		/// <summary>
		/// Lets a result set tell whether this record was created by it rather than by another
		/// result set.
		/// </summary>
		internal bool IsChildOf(IfxResultSet resultSet)
		{
			// Compares object identity, not equality. Two distinct result set objects never match,
			// even if they describe the same query.
			return Object.ReferenceEquals(resultSet, m_creator);		
		}

        //Dispose Method
        //
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.Dispose"]/*' />
        public void Dispose() {
			
			// Same tracing pattern as the constructor. There is no try/finally here, so an
			// exception from the reader's Dispose skips the exit trace.
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_Dispose);

            // Disposing the record disposes its own reader (CreateRecord makes one); the result
            // set's reader stays open. After this, every member that forwards to m_dataReader
            // depends on how the reader behaves once disposed.
            m_dataReader.Dispose();

			// Dispose sets no flag of its own. A second call disposes the reader again.
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_Dispose, 0, ifxtrc);

        }

        // ---------------------
        // Public Methods ---
        // ---------------------
        //
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.FieldCount"]/*' />
        public int FieldCount {
            // Returns the count given to the constructor. It can differ from the reader's own
            // column count if the caller passed a different number.
            get {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_get_FieldCount);

				try
				{
					// The return inside try still runs the finally, so the exit trace follows
					// every read.
					return m_fieldCount;
				}
				finally 
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_get_FieldCount, 0, ifxtrc);
				}
            }
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetData"]/*' />
		[EditorBrowsable(EditorBrowsableState.Never)]
        public IDataReader GetData(int i) {
			
			// Exists to satisfy IDataRecord. It is hidden from editors because nested readers are
			// not offered by this record.
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetData);


			try
				{
                    // Always throws. The finally still records the exit trace before the exception
                    // leaves.
                    throw ADP.NotSupported();
				}
			finally 
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetData, 0, ifxtrc);
				}

        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.this"]/*' />
        public object this[int i] {
            // Integer indexer. It gives the same result as GetValue(i), because both read the
            // wrapper directly.
            get {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
                if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_idx_get, 13, 0, i);
				
				try
					{
					// Reads from the wrapper, so a value set through SetValue or a typed setter is
					// visible here immediately. An ordinal outside the wrapper collection fails in
					// the collection's indexer.
					return m_dataWrappers[i].GetValue();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_idx_get, 0, ifxtrc);
					}
            }
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.this1"]/*' />   
        public object this[string inValue] {
            // Name indexer. The name is first turned into an ordinal by the reader, then the value
            // is read from the wrapper at that ordinal.
            get {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_idx_get1);
				
				try
					{
					// Name matching rules and the error for an unknown name come from the reader's
					// GetOrdinal. The wrapper lookup only sees the resulting ordinal.
					return m_dataWrappers[m_dataReader.GetOrdinal(inValue)].GetValue();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_idx_get1, 0, ifxtrc);
					}
            }
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetDataTypeName"]/*' />
        public string GetDataTypeName(int i) {
			// There is no try/finally here.
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDataTypeName);

			// The exit trace is written before the reader is called. If GetDataTypeName throws,
			// the trace still shows a completed exit.
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDataTypeName, 0, ifxtrc);

			// The type name comes from the reader's column description, not from the wrapper's
			// DWType.
			return m_dataReader.GetDataTypeName(i);
			
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetFieldType"]/*' />
        public Type GetFieldType(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetFieldType);

				try
					{
					// The CLR type comes from the reader. It may differ from the wrapper type that
					// GetDate, SetDate and the GetIfx* null checks test.
					return m_dataReader.GetFieldType(i);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetFieldType, 0, ifxtrc);
					}
		}
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetName"]/*' />
        public string GetName(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetName);

				try
					{
					// The column name comes from the reader.
					return m_dataReader.GetName(i);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetName, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetOrdinal"]/*' />
        public int GetOrdinal(string inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetOrdinal);

				try
					{
					// The same lookup the string indexer uses. The ordinal it returns indexes both
					// the reader's columns and m_dataWrappers.
					return m_dataReader.GetOrdinal(inValue);
					}
				finally
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetOrdinal, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetValue"]/*' />
        public object GetValue(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetValue);
				try
					{
					// Returns the wrapper's general value, in whatever form the wrapper's GetValue
					// produces. Use GetIfxValue for the provider-specific form.
					return m_dataWrappers[i].GetValue();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetValue, 0, ifxtrc);
					}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetValues"]/*' />
        public int GetValues(object[] values) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetValues);

				try
					{
					// Fills only as many columns as both sides allow. For a 3-slot array with 5
					// fields, cnt is 3 and columns 0 to 2 are copied. For an 8-slot array with 5
					// fields, cnt is 5 and slots 5 to 7 are left untouched. A null array throws on
					// Length before anything is copied.
					int cnt = Math.Min(values.Length, m_fieldCount);
					
					for(int i = 0; i < cnt; ++i) 
						{
						// Each slot is filled from the wrapper, just like GetValue(i), so unsaved
						// edits are included.
						values[i] = m_dataWrappers[i].GetValue();
						}
					// Returns the number of slots actually written, which is at most m_fieldCount.
					return cnt;
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetValues, 0, ifxtrc);
					}
        }

        // ---------------------
        // Prireria Stuff ---
        // ---------------------
        //
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxValue"]/*' />
        public object GetIfxValue(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetIfxValue);

				try
					{
					// Provider-typed counterpart of GetValue. The wrapper's GetIfxValue decides
					// which Ifx type comes back.
					return m_dataWrappers[i].GetIfxValue();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxValue, 0, ifxtrc);
					}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxValues"]/*' />
        public int GetIfxValues(object[] values) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetIfxValues);

				try
					{
					// Same bounding as GetValues. For example, a 2-slot array with 4 fields gets
					// columns 0 and 1 and returns 2.
					int cnt = Math.Min(values.Length, m_fieldCount);				
					for(int i = 0; i < cnt; ++i) 
						{
						// Each slot gets the provider-typed value instead of the general one.
						values[i] = m_dataWrappers[i].GetIfxValue();
						}
					return cnt;
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxValues, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.IsDBNull"]/*' />
        public bool IsDBNull(int i) {
            bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
            if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IsDBNull, 13, 0, i);
			
			try
				{
				// The null state is the wrapper's own flag. SetNull sets it, and the GetIfx*
				// getters below test it before reading a value.
				return m_dataWrappers[i].DBNull;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IsDBNull, 0, ifxtrc);
				}
        }

		/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetNull"]/*' />
		public void SetNull(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetNull, 13, 0, i);
			
			try
				{
				// Marks the column null in its wrapper. The stored value is not otherwise cleared
				// here.
				m_dataWrappers[i].DBNull = true;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetNull, 0, ifxtrc);
				}
        }
        
		/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.IsSetAsDefault"]/*' />
		public bool IsSetAsDefault(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IsSetAsDefault, 13, 0, i);
			
			try
				{
				// Reports whether SetDefault has marked this column. The meaning of the marker is
				// decided by the wrapper.
				return m_dataWrappers[i].IsSetAsDefault();
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IsSetAsDefault, 0, ifxtrc);
				}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetByte"]/*' />
        public byte GetByte(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetByte);
				
				try
					{
					// Byte access is not offered for any column. This always throws, whatever the
					// column type.
					throw ADP.InvalidCast();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetByte, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetChar"]/*' />
        public char GetChar(int i) {		
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetChar, 13, 0, i);
			
			try
				{
				// Read from the reader rather than from the wrapper, unlike GetInt16, GetInt32 and
				// the other typed getters.
				return m_dataReader.GetChar(i);
				}
			finally
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetChar, 0, ifxtrc);
				}
		}

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetInt16"]/*' />
        public short GetInt16(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetInt16, 13, 0, i);
			
			try
				{
				// Conversion and the error for a column of another type are left to the wrapper's
				// Int16Value property.
				return m_dataWrappers[i].Int16Value;
				}
			finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetInt16, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetInt32"]/*' />
        public int GetInt32(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetInt32, 13, 0, i);

			try
				{
				// Same as GetInt16, but through the wrapper's Int32Value.
				return m_dataWrappers[i].Int32Value;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetInt32, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetInt64"]/*' />
        public long GetInt64(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetInt64, 13, 0, i);
			
			try
				{
				// Same as GetInt16, but through the wrapper's Int64Value.
				return m_dataWrappers[i].Int64Value;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetInt64, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetBoolean"]/*' />
        public bool GetBoolean(int i) {		
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetBoolean, 13, 0, i);
			
			try
				{
				// Boolean access always throws, whatever the column holds.
				throw ADP.InvalidCast();
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetBoolean, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetFloat"]/*' />
        public float GetFloat(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetFloat, 13, 0, i);
			
			try
				{
				// The float comes from the wrapper's SingleValue. GetIfxReal reads the same
				// property.
				return m_dataWrappers[i].SingleValue;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetFloat, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetDate"]/*' />
        public DateTime GetDate(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDate, 13, 0, i);
			
			try
				{
				// Only a wrapper whose DWType is DateTime may be read as a DateTime here.
				// GetDateTime below has no such check and relies on DateTimeValue alone.
				if (m_dataWrappers[i].DWType == DWTypes.DateTime)
					{
					return m_dataWrappers[i].DateTimeValue;
					}
				else
					{
					// Any other wrapper type, even one holding a date-like value, is rejected
					// here.
					throw ADP.InvalidCast();	// The value requested cannot be returned as the type requested.  Use GetIfxdate to return the value.
					}
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDate, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetDateTime"]/*' />
        public DateTime GetDateTime(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDateTime, 13, 0, i);
			
			try
				{
				// No DWType check is done here. Whether a non-DateTime wrapper can answer is up to
				// its DateTimeValue property.
				return m_dataWrappers[i].DateTimeValue;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDateTime, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetDecimal"]/*' />
        public decimal GetDecimal(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDecimal, 13, 0, i);
			
			try
				{
				// Goes through the provider decimal and then unwraps it with Value. What happens
				// for a null column is decided by IfxDecimal's Value, not by this method.
				return m_dataWrappers[i].IfxDecimalValue.Value;
				}
			finally 
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDecimal, 0, ifxtrc);
				}

        }


		/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxDecimal"]/*' />
		public IfxDecimal GetIfxDecimal(int i)
		{

			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxDecimal, 13, 0, i);

			try
				{
				// Null path pattern shared with the other GetIfx* getters. If the column is null
				// and the wrapper type is IfxDecimal, IfxDecimal.Null is returned. If the column
				// is null but of another type, InvalidCast is thrown. If the column is not null,
				// the wrapper's IfxDecimalValue is returned directly.
				if (IsDBNull(i))				
					{
					// The type is checked only when the value is null. A non-null column of
					// another type reaches IfxDecimalValue, and its conversion rules decide the
					// result.
					if (m_dataWrappers[i].DWType != DWTypes.IfxDecimal)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxDecimal.Null;
					}
			        
				return m_dataWrappers[i].IfxDecimalValue;
				}
			finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxDecimal, 0, ifxtrc);
				}

        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxDecimalFloat"]/*' />
		public IfxDecimalFloat GetIfxDecimalFloat(int i)
		{

			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxDecimalFloat, 13, 0, i);

			try
				{
				// Unlike its siblings, this null path has no DWType check. Any null column yields
				// IfxDecimalFloat.Null.
				if (IsDBNull(i)) 
					{
					return IfxDecimalFloat.Null;
					}
			        
				// Returned directly from the wrapper, not rebuilt.
				return m_dataWrappers[i].IfxDecimalFloatValue;
				}
			finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxDecimalFloat, 0, ifxtrc);
				}

        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetDouble"]/*' />
        public double GetDouble(int i) {		
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDouble, 13, 0, i);
			
			try
				{
				// GetIfxDouble reads the same DoubleValue property when the column is not null.
				return m_dataWrappers[i].DoubleValue;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetDouble, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetGuid"]/*' />
        public Guid GetGuid(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetGuid, 13, 0, i);

				try
					{
					// Guid access always throws, whatever the column type.
					throw ADP.InvalidCast();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetGuid, 0, ifxtrc);
					}
        }



        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetString"]/*' />
        public string GetString(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetString, 13, 0, i);
			
			try
				{
				// Strings come from the reader, not the wrapper. GetIfxString relies on this too.
				return m_dataReader.GetString(i);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetString, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxString"]/*' />
        public IfxString GetIfxString(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxString, 13, 0, i);
			
			try
				{
				// The null test uses the wrapper flag, while a non-null value is read back through
				// GetString, which comes from the reader.
				if (IsDBNull(i)) 
					{
					// A null column is accepted only when the wrapper type is String.
					if (m_dataWrappers[i].DWType != DWTypes.String)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxString.Null;
					}
			        
				// Wraps the reader's string in a new IfxString. This passes through GetString, so
				// its entry and exit are traced as well.
				return new IfxString(GetString(i));

				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxString, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetTime"]/*' />
        public TimeSpan GetTime(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetTime, 13, 0, i);

			try
				{
				// Reads the wrapper's TimeSpanValue, exactly as GetTimeSpan does.
				return m_dataWrappers[i].TimeSpanValue;
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetTime, 0, ifxtrc);
				}
			
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetTimeSpan"]/*' />
        public TimeSpan GetTimeSpan(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetTimeSpan, 13, 0, i);

				try
					{
					// Identical in effect to GetTime. Only the trace event differs.
					return m_dataWrappers[i].TimeSpanValue;
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_IDataRecord_GetTimeSpan, 0, ifxtrc);

					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetBytes"]/*' />
        public long GetBytes(    int	i,					// Column position in the result set
                                    long    dataIndex,	        // Index into the CLOB at which we start retrieving bytes	
                                    byte[]  buffer,		// Byte array buffer into which the bytes need to be read
                                    int     bufferIndex,	// Start index in the buffer
                                    int     length	        // Number of bytes to read fromn the CLOB
                                 ) { 				
				bool	bTrace = IfxTrace.IsTraceOn();
				ulong	ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetBytes, 13, 0, i);

				try
					{
					// Chunked read, forwarded unchanged to the reader. Offset and length rules,
					// and the returned byte count, are the reader's.
					return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetBytes, 0, ifxtrc);
					}

        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxBinary"]/*' />
		public IfxBinary GetIfxBinary(int i)
		{
            bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetIfxBinary);
			
			try
				{
		        // The binary value comes from the reader, not the wrapper. SetIfxBinary, by
		        // contrast, writes to the wrapper.
		        return m_dataReader.GetIfxBinary(i);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxBinary, 0, ifxtrc);
				}
        }	    


	/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxRowId"]/*' />
		public IfxRowId GetIfxRowId(int i)
		{
            bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetIfxRowId);
			
			try
				{
		        // Row ids come only from the reader. No setter exists in this record.
		        return m_dataReader.GetIfxRowId(i);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxRowId, 0, ifxtrc);
				}
        }	    

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetChars"]/*' />
        public long GetChars(    int	i,			// Column position in the result set
                                    long    dataIndex,	        // Index into the CLOB at which we start retrieving bytes	

                                    char[]  buffer,		// Char array buffer into which the bytes need to be read
                                    int     bufferIndex,	// Start index in the buffer
                                    int     length	        // Number of bytes to read fromn the CLOB
                                 ) { 				
            bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			// The entry trace here does not log the column index, unlike most typed getters.
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetChars);
			try
				{
		        // Chunked character read, forwarded unchanged to the reader. The reader sets the
		        // range rules and the returned count.
		        return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetChars, 0, ifxtrc);
				}
        }

 
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxXml"]/*' />
		public IfxXml GetIfxXml(int i)
		{

            bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetIfxXml);
			
			try
				{
		        // Read from the reader. SetIfxXml also goes to the reader, so XML never passes
		        // through the wrapper collection in this record.
		        return m_dataReader.GetIfxXml(i);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxXml, 0, ifxtrc);
				}

		}



        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxDate"]/*' />
		public IfxDate GetIfxDate(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxDate, 13, 0, i);

			try
				{
				// A null column returns IfxDate.Null only when the wrapper type is DateTime.
				// Otherwise it throws InvalidCast.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.DateTime)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxDate.Null;
					}
			        
				// A new IfxDate is built from the wrapper's DateTimeValue each call, so later
				// edits do not affect values already returned.
				return new IfxDate(m_dataWrappers[i].DateTimeValue);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxDate, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxDouble"]/*' />
		public IfxDouble GetIfxDouble(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxDouble, 13, 0, i);

			try
				{
				// Null handling as in GetIfxDate, but the wrapper type must be Double.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.Double)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxDouble.Null;
					}
			        
				// Built from DoubleValue, the same source GetDouble uses.
				return new IfxDouble(m_dataWrappers[i].DoubleValue);

				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxDouble, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxInt16"]/*' />
		public IfxInt16 GetIfxInt16(int i) 
        {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxInt16, 13, 0, i);

			try
				{
				// A null column passes only when the wrapper type is Int16. For example, an Int32
				// column that is null throws here rather than returning IfxInt16.Null.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.Int16)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxInt16.Null;
					}
			        
				// Built from Int16Value. For a non-null column of another type, the wrapper's
				// conversion rules decide whether this succeeds.
				return new IfxInt16(m_dataWrappers[i].Int16Value);
				}
			finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxInt16, 0, ifxtrc);
				}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxInt32"]/*' />
		public IfxInt32 GetIfxInt32(int i) 
        {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxInt32, 13, 0, i);

			try
				{
				// Same pattern, with the wrapper type required to be Int32.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.Int32)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxInt32.Null;
					}
			        
				// Built from Int32Value, the same source GetInt32 uses.
				return new IfxInt32(m_dataWrappers[i].Int32Value);

				}
			finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxInt32, 0, ifxtrc);
				}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxInt64"]/*' />
		public IfxInt64 GetIfxInt64(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxInt64, 13, 0, i);
			
			try
				{
				// Same pattern, with the wrapper type required to be Int64.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.Int64)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxInt64.Null;
					}
			        
				// Built from Int64Value, the same source GetInt64 uses.
				return new IfxInt64(m_dataWrappers[i].Int64Value);

				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxInt64, 0, ifxtrc);
				}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxReal"]/*' />
		public IfxReal GetIfxReal(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxReal, 13, 0, i);
			
			try
				{
				// Same pattern, with the wrapper type required to be Single, the type GetFloat
				// also reads.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.Single)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxReal.Null;
					}
			        
				// Built from SingleValue.
				return new IfxReal(m_dataWrappers[i].SingleValue);

				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxReal, 0, ifxtrc);
				}
        }

	/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxReal370"]/*' />
        public IfxReal370 GetIfxReal370(int i) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxReal370, 13, 0, i);
			
			try
				{
				// Same pattern, with the wrapper type required to be IfxReal370.
				if (IsDBNull(i))
					{
					if (m_dataWrappers[i].DWType != DWTypes.IfxReal370)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxReal370.Null;
					}
			        
				// Returned directly from the wrapper, like GetIfxDecimal, rather than built from a
				// CLR value.
				return m_dataWrappers[i].IfxReal370Value;

				 }
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxReal370, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxTime"]/*' />
		public IfxTime GetIfxTime(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxTime, 13, 0, i);

			try
				{
				// A null column passes only when the wrapper type is TimeSpan, the same property
				// GetTime reads.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.TimeSpan)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxTime.Null;
					}
			        
				// Built from TimeSpanValue.
				return new IfxTime(m_dataWrappers[i].TimeSpanValue);

				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxTime, 0, ifxtrc);

				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxDateTime"]/*' />
		public IfxDateTime GetIfxDateTime(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxDateTime, 13, 0, i);

			try
				{
				// Here the wrapper type must be IfxDateTime, not DateTime. A null DateTime column
				// is therefore rejected by this method but accepted by GetIfxDate.
				if (IsDBNull(i)) 
					{
					if (m_dataWrappers[i].DWType != DWTypes.IfxDateTime)
						{
						throw ADP.InvalidCast(); // The value requested cannot be returned as the type requested
						}
							
					return IfxDateTime.Null;
					}
			        
				// Returned directly from the wrapper.
				return m_dataWrappers[i].IfxDateTimeValue;

				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxDateTime, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxClob"]/*' />
		public IfxClob GetIfxClob(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxClob, 13, 0, i);
			
			try
				{
				// The large object comes from the reader, not the wrapper. This record offers no
				// matching setter.
				return m_dataReader.GetIfxClob(i);			
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxClob, 0, ifxtrc);
				}
		}

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxBlob"]/*' />
		public IfxBlob GetIfxBlob(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxBlob, 13, 0, i);

			try
				{
				// Same as GetIfxClob, for binary large objects.
				return m_dataReader.GetIfxBlob(i);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxBlob, 0, ifxtrc);
				}
		}	 




        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetXmlReader"]/*' />
		public System.Xml.XmlReader GetXmlReader(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetXmlReader);

			// There is no try/finally here. If the reader throws, the exit trace is skipped.
			XmlReader retVal = m_dataReader.GetXmlReader(i);
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetXmlReader, 0, ifxtrc);
			return retVal;
		}


        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetXmlSaxReader"]/*' />
		public System.Xml.XmlReader GetXmlSaxReader(int i)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_GetXmlSaxReader);

			// Forwarded to the reader's SAX-style XML reader. The same tracing caveat applies as
			// for GetXmlReader.
			XmlReader retVal = m_dataReader.GetXmlSaxReader(i);
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetXmlSaxReader, 0, ifxtrc);
			return retVal;

		}

	    /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetXmlSchemaSet"]/*' />
		public System.Xml.Schema.XmlSchemaSet GetXmlSchemaSet(int column)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			// The column index is logged at entry, unlike the two XML reader methods above.
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetXmlSchemaSet, 13, 0, column);

			// Looked up through the reader by column.
			XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(column);
			
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetXmlSchemaSet, 0, ifxtrc);
			return retVal;
		}

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetXmlSchemaSet1"]/*' />
		public System.Xml.Schema.XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			// The id is converted to a string only when tracing is on.
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetXmlSchemaSet1, 6, 0, xsrObjectId.ToString());

			// The same reader lookup, keyed by id instead of by column.
			XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(xsrObjectId);
			
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetXmlSchemaSet1, 0, ifxtrc);
			return retVal;
		}

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetXmlSchemaSet2"]/*' />
		public System.Xml.Schema.XmlSchemaSet GetXmlSchemaSet(IfxXsrObjectId xsrObjectId)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			// Reads Value from the id only when tracing is on, so a problem reading it shows up
			// only with tracing enabled.
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetXmlSchemaSet2, 6, 0, xsrObjectId.Value.ToString());

			XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(xsrObjectId);
			
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetXmlSchemaSet2, 0, ifxtrc);
			return retVal;
		}

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.GetIfxXsrObjectId"]/*' />
		public IfxXsrObjectId GetIfxXsrObjectId(int column)
		{
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_GetIfxXsrObjectId, 13, 0, column);

			// Returns the id the reader reports for the column. It can be passed to the
			// GetXmlSchemaSet overloads above.
			IfxXsrObjectId retVal = m_dataReader.GetIfxXsrObjectId(column);
			
			if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_GetIfxXsrObjectId, 0, ifxtrc);
			return retVal;
		}

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetValue"]/*' />
        public void SetValue(int i, object inValue) {
			bool bTrace = IfxTrace.IsTraceOn();
			ulong ifxtrc = 0;
			if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetValue, 13, 0, i);
			
			try
				{
			        
					// Untyped write. The wrapper's SetValue decides how the object is converted
					// and what it rejects.
					m_dataWrappers[i].SetValue(inValue);
				}
			finally 
				{
				if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetValue, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetValues"]/*' />
        public void SetValues(object[] values) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_SetValues);
				
				try
					{
					// Writes only the first min(length, field count) columns. Columns past the
					// array keep their previous values.
					int cnt = Math.Min(values.Length, m_fieldCount);
					
					for(int i = 0; i < cnt; ++i) 
						{
						// Null entries are skipped, so they leave the column unchanged instead of
						// clearing it. For values {1, null, "x"} and 5 fields, columns 0 and 2 are
						// set, and columns 1, 3 and 4 keep what they had. Use SetNull to make a
						// column null. DBNull.Value is not null, so it is passed to SetValue.
						if (values[i] != null)
							{
							m_dataWrappers[i].SetValue(values[i]);
							}
						}
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetValues, 0, ifxtrc);
					}
        }

		/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetDefault"]/*' />
		public void SetDefault(int i) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetDefault, 13, 0, i);
				
				try
					{
			        
					// Marks the column for default handling. IsSetAsDefault reports this mark.
					m_dataWrappers[i].SetDefault();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetDefault, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetByte"]/*' />
        public void SetByte(int i, byte inValue) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_SetByte);
				
				try
					{
					// Byte writes always throw, whatever the column type.
					throw ADP.InvalidCast();
					
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetByte, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetChar"]/*' />
        public void SetChar(int i, char inValue) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_SetChar);
				
				try
					{
			        
					// Each typed setter calls a checked setter on the wrapper. That setter decides
					// whether the value fits the column type and what to throw when it does not.
					m_dataWrappers[i].SetCharValueChecked(inValue);
					}

				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetChar, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetInt16"]/*' />
        public void SetInt16(int i, short inValue) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetInt16, 13, 0, i);
				
				try
					{
			        
					// Checked Int16 write into the wrapper. The result is visible at once through
					// GetInt16 and GetValue.
					m_dataWrappers[i].SetInt16ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetInt16, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetInt32"]/*' />
        public void SetInt32(int i, int inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetInt32, 13, 0, i);
				
				try
					{
					// Checked Int32 write.
					m_dataWrappers[i].SetInt32ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetInt32, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetInt64"]/*' />
        public void SetInt64(int i, long inValue) {	
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetInt64, 13, 0, i);
				
				try
					{
			        
					// Checked Int64 write.
					m_dataWrappers[i].SetInt64ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetInt64, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetBoolean"]/*' />
        public void SetBoolean(int i, bool inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetBoolean, 13, 0, i);
				
				try
					{
					// Boolean writes always throw, whatever the column type.
					throw ADP.InvalidCast();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetBoolean, 0, ifxtrc);
					}
        }
        
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetFloat"]/*' />
        public void SetFloat(int i, float inValue) { 
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetFloat, 13, 0, i);
				
				try
					{
					// Checked single-precision write. It is read back through GetFloat or
					// GetIfxReal.
					m_dataWrappers[i].SetSingleValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetFloat, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetDate"]/*' />
        public void SetDate(int i, DateTime inValue) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetDate, 13, 0, i);
				
				try
					{
					// Mirrors GetDate. Only a wrapper whose DWType is DateTime accepts a plain
					// DateTime here. Other columns must use the Ifx setters.
					if (m_dataWrappers[i].DWType == DWTypes.DateTime)
						{
						m_dataWrappers[i].SetDateTimeValueChecked(inValue);
						}
					else
						{
						throw ADP.InvalidCast();	// Pass a IfxDate value instead of Date
						}
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetDate, 0, ifxtrc);
					}

        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetDateTime"]/*' />
        public void SetDateTime(int i, DateTime inValue) {	
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetDateTime, 13, 0, i);
				
				try
					{
			        
					// No DWType check here. The checked setter alone decides whether the column
					// accepts the value.
					m_dataWrappers[i].SetDateTimeValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetDateTime, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetDecimal"]/*' />
        public void SetDecimal(int i,decimal inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetDecimal, 13, 0, i);
				
				try
					{
					// Checked decimal write. It is read back through GetDecimal or GetIfxDecimal.
					m_dataWrappers[i].SetDecimalValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetDecimal, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetDouble"]/*' />
        public void SetDouble(int i,double inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetDouble, 13, 0, i);
				
				try
					{
					// Checked double write.
					m_dataWrappers[i].SetDoubleValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetDouble, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetGuid"]/*' />
        public void SetGuid(int i,Guid inValue) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetGuid, 13, 0, i);
				
				try
					{
					// Guid writes always throw, whatever the column type.
					throw ADP.InvalidCast();
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetGuid, 0, ifxtrc);
					}
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetString"]/*' />
        public void SetString(int i,string inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetString, 13, 0, i);
				
				try
					{
			        
					// Checked string write into the wrapper. GetString and GetIfxString read from
					// the reader instead, so they may not show this value.
					m_dataWrappers[i].SetStringValueChecked(inValue);
					}
				finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetString, 0, ifxtrc);
				}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxString"]/*' />
        public void SetIfxString(int i, IfxString inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxString, 13, 0, i);
				
				try
					{
					// Provider string written through its own checked setter. Handling of
					// IfxString.Null is left to the wrapper.
					m_dataWrappers[i].SetIfxStringValueChecked(inValue);
					}
				finally
				{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxString, 0, ifxtrc);
				}
        
        }


        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetTime"]/*' />
        public void SetTime(int i,TimeSpan inValue) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetTime, 13, 0, i);
				
				try
					{
					// Same checked TimeSpan write as SetTimeSpan.
					m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
					}
				finally
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetTime, 0, ifxtrc);
					}
        }


        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetTimeSpan"]/*' />
        public void SetTimeSpan(int i,TimeSpan inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetTimeSpan, 13, 0, i);
				
				try
					{
					// Identical in effect to SetTime. Only the trace event differs.
					m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
					}
				finally
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetTimeSpan, 0, ifxtrc);
					}
        
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetBytes"]/*' />
        public void SetBytes(int i,byte[] buffer) {	
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetBytes, 13, 0, i);
				
				try
					{
					// The whole array is handed to the wrapper. There is no offset or length,
					// unlike GetBytes.
					m_dataWrappers[i].SetBytesValueChecked(buffer);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetBytes, 0, ifxtrc);
					}
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxBinary"]/*' />
        public void SetIfxBinary(int i,IfxBinary inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxBinary, 13, 0, i);
				
				try
					{
					// Checked write of a provider binary value into the wrapper.
					m_dataWrappers[i].SetIfxBinaryValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxBinary, 0, ifxtrc);
					}
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetChars"]/*' />
        public void SetChars(int i,char[] buffer) {		
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetChars, 13, 0, i);
				
				try
					{
					
					// The whole char array is handed to the wrapper's checked setter.
					m_dataWrappers[i].SetCharsValueChecked(buffer);
					
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetChars, 0, ifxtrc);
					}

        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxDate"]/*' />
        public void SetIfxDate(int i,IfxDate inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxDate, 13, 0, i);
				
				try
					{
			        
					// Checked write of an IfxDate. This is the setter to use when SetDate rejects
					// a column.
					m_dataWrappers[i].SetIfxDateValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxDate, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxDecimal"]/*' />
        public void SetIfxDecimal(int i,IfxDecimal inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxDecimal, 13, 0, i);
				
				try
					{
			        
					// Checked write of an IfxDecimal.
					m_dataWrappers[i].SetIfxDecimalValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxDecimal, 0, ifxtrc);
					}
        }


        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxDecimalFloat"]/*' />
        public void SetIfxDecimalFloat(int i,IfxDecimalFloat inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxDecimalFloat, 13, 0, i);
				
				try
					{
					// Checked write of an IfxDecimalFloat.
					m_dataWrappers[i].SetIfxDecimalFloatValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxDecimalFloat, 0, ifxtrc);
					}
        }



        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxXml"]/*' />
        public void SetIfxXml(int i,IfxXml inValue) {	
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				// The entry trace here does not log the column index.
				if (bTrace) IfxTrace.PDEntry(IfxTraceEvent.IfxUpdatableRecord_SetIfxXml);
				
				try
					{
					// XML is written through the reader, not through the wrapper collection that
					// the other setters use.
					m_dataReader.SetIfxXml(i, inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxXml, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxDouble"]/*' />
        public void SetIfxDouble(int i,IfxDouble inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxDouble, 13, 0, i);
				
				try
					{
					// Checked write of an IfxDouble.
					m_dataWrappers[i].SetIfxDoubleValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxDouble, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxInt16"]/*' />
        public void SetIfxInt16(int i,IfxInt16 inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxInt16, 13, 0, i);
				
				try
					{
					// Checked write of an IfxInt16.
					m_dataWrappers[i].SetIfxInt16ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxInt16, 0, ifxtrc);
					}
        
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxInt32"]/*' />
        public void SetIfxInt32(int i,IfxInt32 inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxInt32, 13, 0, i);
				
				try
					{
					// Checked write of an IfxInt32.
					m_dataWrappers[i].SetIfxInt32ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxInt32, 0, ifxtrc);
					}
        
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxInt64"]/*' />
        public void SetIfxInt64(int i,IfxInt64 inValue) {	
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxInt64, 13, 0, i);
				
				try
					{
			        
					// Checked write of an IfxInt64.
					m_dataWrappers[i].SetIfxInt64ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxInt64, 0, ifxtrc);
					}
        
        }
        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxReal"]/*' />
        public void SetIfxReal(int i,IfxReal inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxReal, 13, 0, i);
				try
					{
					// Checked write of an IfxReal.
					m_dataWrappers[i].SetIfxRealValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxReal, 0, ifxtrc);
					}
        }


	/// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxReal370"]/*' />
        public void SetIfxReal370(int i,IfxReal370 inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxReal370, 13, 0, i);
				try
					{
					// Checked write of an IfxReal370. GetIfxReal370 returns the wrapper's value
					// directly.
					m_dataWrappers[i].SetIfxReal370ValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxReal370, 0, ifxtrc);
					}
        }


        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxTime"]/*' />
        public void SetIfxTime(int i,IfxTime inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxTime, 13, 0, i);
				
				try
					{
					// Checked write of an IfxTime.
					m_dataWrappers[i].SetIfxTimeValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxTime, 0, ifxtrc);
					}
        }

        /// <include file='doc\IfxUpdatableRecord.uex' path='docs/doc[@for="IfxUpdatableRecord.SetIfxDateTime"]/*' />
        public void SetIfxDateTime(int i,IfxDateTime inValue) {
				bool bTrace = IfxTrace.IsTraceOn();
				ulong ifxtrc = 0;
				if (bTrace) IfxTrace.PDEntry1(IfxTraceEvent.IfxUpdatableRecord_SetIfxDateTime, 13, 0, i);
				
				try
					{
					// Checked write of an IfxDateTime, which GetIfxDateTime reads back.
					m_dataWrappers[i].SetIfxDateTimeValueChecked(inValue);
					}
				finally 
					{
					if (bTrace) IfxTrace.PDExit(IfxTraceEvent.IfxUpdatableRecord_SetIfxDateTime, 0, ifxtrc);
					}
        }


        /// <summary>
        /// Turns the values set on this record into insert parameters. It returns the parameter
        /// count, the per-parameter info and the command text through the out arguments. It should
        /// be called after the setters, because it reads the wrappers as they stand.
        /// </summary>
        internal void GetParamInfoList(out int numParams, out IfxParamInfo[] rgParamInfo, out StringBuilder outCmdTxt)
        {
            // Only the insert form is requested. The wrappers, the metadata and the quoted table
            // name from the constructor together supply everything the collection needs to build
            // the statement.
            m_dataWrappers.GetParamInfoList(
                    ParamsForOp.Insert,                 // Prepare parameters for insert operation
                    m_metaData,
                    m_quotedBaseTableName,
                    out numParams,
                    out rgParamInfo,
                    out outCmdTxt);
        }
	}
}
