using System;
using System.IO;
using IBM.Data.DB2;
using System.Text;
using System.Runtime.Versioning;
using System.Runtime.CompilerServices;

namespace IBM.Data.DB2Types
{
	/// <summary>
	/// DB2Clob represents a character large object data type. The class can return the data
	/// within it as a String
	/// </summary>
	public sealed class DB2Clob : DB2SmartLOB, INullable
	{
		private String m_value;			 // storage for the data
		private bool m_IsNull = true;	// Boolean flag representing if the object is NULL or not
		private DB2CharacterStream m_stream;

		/// <summary>
		/// Represents a value counter of Null
		/// </summary>
		public static readonly DB2Clob Null = new DB2Clob();
		/// <summary>
		/// Internal enum representing the different kinds of Get functions that are
		/// possible
		/// </summary>
		private GetFunctions m_getFunctionUsed = GetFunctions.None;
		/// <summary>
		/// Flag indicating wether this object is still in accessible state
		/// </summary>
		private bool m_bIsOutOfScope = false;
		/// <summary>
		/// Indicates where the data this object represents should be cached within this
		/// object or only accessed via its native format
		/// </summary>
		private bool m_cacheData;
		/// <summary>
		/// temp variable, for testing purposes only, not for public use
		/// </summary>
		internal short m_testFlag;
		// postition of previous GetChars in BYTES
		private int m_iLastPos = -1;

		/// <summary>
		/// RequestCacheData - modifies the caching of this DB2Clob. Cache or not cache. There is no going
		/// back. This method is intentionally internal for now, this method is still in the proposal phase.
		/// </summary>
		internal void RequestCacheData()
		{
			// Caching can be switched on only before any Get call has fixed the access mode, and
			// it cannot be switched off again.
			if ( !m_cacheData && ( m_getFunctionUsed == GetFunctions.None ) )
			{
				m_cacheData = true;
				// A pending stream is read in full here, so later calls take the cached path and
				// never touch the stream again.
				if ( m_stream != null )
				{
					m_value = m_stream.GetString();
					m_stream = null;
				}
			}
		}

		public bool CacheData
		{
			get
			{
				pdApiEntry(1651);
				pdApiExit1(1651, 0, PD_TYPE_BOOL, 0, m_cacheData);
				return m_cacheData;
			}
		}
		#region Constructors

		/// <summary>
		/// This constructor is used for test purposes only
		/// </summary>
		internal DB2Clob(DB2CharacterStream stream, bool cacheData)
		{
			// The constructor traces only the caching flag, never the stream contents.
			pdFncEntry1(1233 /* Constructor */ , PD_TYPE_BOOL, 0, cacheData);
			this.m_cacheData = cacheData;
			// Without caching the stream is kept and read lazily by the first Value or GetChars
			// call; with caching it is read in full right away.
			if (!cacheData)
			{
				m_stream = stream;
			}
			else
			{
				m_value = stream.GetString();
			}
			m_IsNull = false;
			pdFncExit(1233);
		}

		/// <summary>
		/// Initializes the instance from the string provided.
		/// </summary>
		/// <param name="value">The data from which to intialize the instance.</param>
		public DB2Clob(string value)
		{
			pdApiEntry1(1234 /* Constructor */, PD_TYPE_SINT, 0, value == null ? 0 : value.Length);
			// A null string leaves the instance null and uncached, so Value and GetChars throw
			// DB2NullValueException.
			if (value != null)
			{
				this.m_value = value;
				m_cacheData = true;
				m_IsNull = false;
			}
			pdApiExit(1234);
		}

		/// <summary>
		/// With cacheData false the string is still held, but the non-cached rules apply to it: it
		/// can be read only once through Value, or only in forward order through GetChars.
		/// </summary>
		internal DB2Clob(string value, bool cacheData)
		{
			pdFncEntry(1285 /* Constructor */ );
			if (value != null)
			{
				this.m_value = value;
				m_cacheData = cacheData;
				m_IsNull = false;
			}
			pdFncExit(1285);
		}

		/// <summary>
		/// Internal constructor for DB2Clob
		/// </summary>
		/// <param name="value">Data value</param>
		internal DB2Clob(DB2String value)
		{
			pdFncEntry(1268 /* Constructor */ );
			// A null DB2String gives a null CLOB with no cached value.
			m_IsNull = value.IsNull;
			if (!m_IsNull)
			{
				m_cacheData = true;
				m_value = value.Value;
			}
			pdFncExit(1268);
		}

		/// <summary>
		/// Constructs a null CLOB by default
		/// </summary>
		internal DB2Clob()
		{
			pdFncEntry(1235 /* Constructor */ );
			pdFncExit(1235);
		}

		/// <summary>
		/// Constructs a null CLOB for the given connection.
		/// </summary>
		/// <param name="connection">The connection the CLOB belongs to.</param>
		public DB2Clob(DB2Connection connection)
		{
			// The connection is not kept; the result matches the parameterless constructor.
			m_IsNull = true;
		}
		
		#endregion Constructors

		#region Properties

		/// <summary>
		/// Returns wether the data represented by this class is Null
		/// </summary>
		public override bool IsNull
		{
			get 
			{ 
				pdApiEntry(1650);
				pdApiExit1(1650, 0, PD_TYPE_BOOL, 0, m_IsNull);
				return m_IsNull; 
			}
		}

		/// <summary>
		/// Gets the number of characters in the CLOB data
		/// </summary>
		internal int Length
		{
			get
			{
				// Length is undefined for a null CLOB, so callers such as Size, EstimatedSize and
				// GetChars with a null buffer throw here instead of returning 0.
				if (m_IsNull)
				{
					throw ADP.TraceException(new DB2NullValueException());
				}
				// While a stream is pending its length is reported, because m_value has not been
				// filled yet.
				if (m_stream != null)
				{
					return m_stream.Length;
				}
				else
				{
					return m_value.Length;
				}
			}
		}

		#endregion Properties

		#region Methods

		/// <summary>
		/// Returns the string representation of the class
		/// </summary>
		/// <returns>The value contained by this class or Null if IsNull</returns>
		public override string ToString()
		{
			pdApiEntry(1652);
			pdApiExit(1652);
			// The literal "Null" is returned instead of throwing, unlike Value.
			return m_IsNull ? "Null" : Value;
		}


		#endregion Methods

		#region Public Members

		/// <summary>
		/// Returns the value stored by this class. This value is not intended to serve 
		/// as LOB, but rather. The value a user retrieves out of a DB2Clob is a convenience for
		/// applications that truly want all the data in full in memory.
		/// </summary>
		public String Value
		{
			get 
			{
				pdApiEntry(1236 /* get_Value */ );
				// The scope and caching flags are traced on entry, before any of the checks below
				// can throw.
				pdApiData2(1236, 10 /*pdtl.DB2_PDTL_MAX*/, PD_TYPE_BOOL, 0, m_bIsOutOfScope, PD_TYPE_BOOL, 0, m_cacheData);
				try
				{
				// The null check comes first, so a null CLOB throws DB2NullValueException even
				// when out of scope.
				if (m_IsNull)
				{
					throw ADP.TraceException(new DB2NullValueException());
				}
				// Cached data can be read any number of times and stays readable after the object
				// goes out of scope.
				if (m_cacheData)
				{
					return m_value;
				}
				if (!m_bIsOutOfScope)
				{
					// Only populate the internal array the first time this property is hit
					// this is a performance hit, we are filling the entire buffer at once, but
					// its the only way to parity with SELECT
					if ( m_getFunctionUsed == GetFunctions.None )
					{
						m_getFunctionUsed = GetFunctions.NonStreaming; 
						string returnValue = null;
						if ( m_stream != null )
						{
							returnValue = m_stream.GetString();
							// The stream is dropped once read, so the text is not held twice;
							// m_value stays null on this path.
							m_stream = null;
						}
						else if ( m_value != null )
						{
							returnValue = m_value;
						}
						// If neither a stream nor a value exists, null is returned and the mode is
						// still set to NonStreaming.
						return returnValue;
					}
					else
					{
						throw ADP.DB2_NoMoreData();
					}
				}
				else
				{
					throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
				}
				}
				finally
				{
					// This runs in finally, so the exit record is written even when one of the
					// checks above throws.
					pdApiExit1(1236, 0, PD_TYPE_STRING, 0, (m_value==null ? "is null" : m_value.Length.ToString()));
				}
			}
		}

		/// <summary>
		/// Returns the CLOB as a string in parts. The function is useful for reading data when streaming the output of a query 
		/// or while streaming data into a CLOB populated with the <see cref="DB2Parameter.DB2Parameter.ClobSource"/> 
		/// @BeginRefcross GetChars("IM.System.Data.IM.DB2", "IM.Data.DB2.DB2Clob"):CLOB @EndRefCross
		/// </summary>
		/// <REmarks>
		/// Call GetChars in a loop, passing a constant value for length, to read a character array from a DB2Clob data type.
		/// The function returns the actual number of elements read. If zero is returned from GetChars, there is no more 
		/// data to read. Note that to retrieve the length of a DB2Clob value, the Length property must be called first.
		/// 
		/// To determine the number of characters available in the CLOB (when not streaming) call either GetChars with
		/// no parameters (apart from dataIndex) or directly use the <see cref="DB2Clob.Length"/>.
		/// </REmarks>
		/// <param name="dataIndex">The CLOB is read starting with this offset.</param>
		/// <param name="buffer">The char array to which the data is copied.</param>
		/// <param name="bufferIndex">In buffer, the index of where the copy operation should begin.</param>
		/// <param name="length">The maximum number of characters to copy into buffer</param>
		/// <returns></returns>
		public long GetChars(long dataIndex, char[] buffer, int bufferIndex, int length)
		{
			pdApiEntry4(1237/* GetChars*/, PD_TYPE_STRING, 0, dataIndex, 
				PD_TYPE_PTR, 0, buffer, 
				PD_TYPE_SINT, 0, bufferIndex, 
				PD_TYPE_SINT, 0, length);
			pdApiData3(1237, 10/*pdtl.DB2_PDTL_MAX*/, PD_TYPE_BOOL, 0, m_bIsOutOfScope, PD_TYPE_BOOL, 0, m_cacheData, PD_TYPE_SINT, 0, m_iLastPos);
			long returnCount = 0;
			try
			{
			if (m_IsNull)
			{
				throw ADP.TraceException(new DB2NullValueException());
			}
			// The index is checked against Int32.MaxValue before the cast below, so the cast
			// cannot wrap to a negative number.
			if (dataIndex > Int32.MaxValue)
			{
				throw ADP.InvalidSourceBufferIndex(0, dataIndex);
			}
			if (bufferIndex < 0)
			{
				throw ADP.ArgumentOutOfRange("bufferIndex");
			}
			if (length < 0)
			{
				throw ADP.ArgumentOutOfRange("length");
			}
			// A null buffer is a size query and returns Length; it comes after the
			// negative-argument checks, so bad bufferIndex or length values still throw.
			if (buffer == null)
			{
				return Length;
			}
			// A zero length returns before bufferIndex is checked against the buffer, so an index
			// past the end is accepted when nothing is copied.
			if (length == 0)
			{
				return 0;
			}
			if (bufferIndex >= buffer.Length)
			{
				throw ADP.ArgumentOutOfRange("bufferIndex");
			}

			int dataIndexInt = (int)dataIndex;
			if (m_cacheData)
			{
				pdTraceCodePath(1);
				// A dataIndex equal to the length is allowed and yields 0, which is how the reader
				// learns there is no more data. For example, with 10 characters, dataIndex 10
				// returns 0 and dataIndex 11 throws.
				if (dataIndexInt < 0 || dataIndexInt > m_value.Length)
				{
					throw ADP.ArgumentOutOfRange("dataIndex");
				}
				// The count is capped by the characters left. For example, with 100 characters,
				// dataIndex 90 and length 32, 10 characters are copied and m_iLastPos becomes 100.
				returnCount = Math.Min(m_value.Length - dataIndexInt, length);
				pdApiData1(1237, 50, PD_TYPE_SINT,0, returnCount);
				m_value.CopyTo(dataIndexInt, buffer, bufferIndex, (int)returnCount);
				// On the cached path any offset may be read in any order; m_iLastPos only records
				// where the next relative Read starts.
				m_iLastPos = dataIndexInt+(int)returnCount;
			}
			else if (!m_bIsOutOfScope)
			{
				pdTraceCodePath(2);
				pdTraceCodePath(3);
				// The first GetChars fixes the mode as Streaming; after a Value call on non-cached
				// data it throws DB2_NoMoreData.
				if (m_getFunctionUsed == GetFunctions.None || m_getFunctionUsed == GetFunctions.Streaming)
				{
					pdTraceCodePath(4);
					m_getFunctionUsed = GetFunctions.Streaming;
					if (m_stream != null)
					{
						pdTraceCodePath(5);
						// Reading and position rules here belong to the stream; only the returned
						// count moves m_iLastPos.
						returnCount = m_stream.ReadChars(dataIndexInt, buffer, bufferIndex, length);
						m_iLastPos = dataIndexInt + (int)returnCount;
					}
					else
					{
						pdTraceCodePath(6);
						pdApiData1(1237, 60, PD_TYPE_STRING, 0, (m_value == null ? "is null" : m_value.Length.ToString()));
						if (m_value != null)
						{
							// Without a stream, non-cached text must be read forward: an offset
							// below the end of the previous read throws. For example, after
							// reading 0 to 50, an offset of 50 or more works and 40 throws.
							if ( dataIndexInt >= m_iLastPos )
							{
								pdTraceCodePath(7);
								returnCount = Math.Min(m_value.Length - dataIndexInt, length);
								pdApiData1(1237, 70, PD_TYPE_SINT, 0, returnCount);
								m_value.CopyTo(dataIndexInt, buffer, bufferIndex, (int)returnCount );
								m_iLastPos = dataIndexInt + (int)returnCount;
							}
							else
							{
								throw ADP.NonSeqByteAccess((int)dataIndex, (int)m_iLastPos, "GetChars"); 
							}
						}
						else
						{
							// The exception is traced but not thrown, so the call returns 0.
							ADP.TraceException(new Exception("m_value == null"));
						}
					}
				}
				else
				{
				   throw ADP.DB2_NoMoreData();
				}
			}
			else
			{
				throw ADP.DB2_ObjectNotAccessibleFromCurrentRow();
			}
			}
			finally
			{
				// The exit record carries the count even when an exception leaves the method, in
				// which case it is 0.
				pdApiExit1(1237, 0, PD_TYPE_SINT, 0, returnCount);
			}
			return returnCount;
		}

		/// <summary>
		/// Use for testing
        /// Returns the m_testFlag prarameter to tell users if assignment was successful
		/// </summary>
		public short InternalOperation1()
		{
			return m_testFlag;
		}

		#endregion Public Members

		#region Internal members

		/// <summary>
		/// Flag indicating wether this object is still in accessible state
		/// </summary>
		internal bool OutOfScope
		{
			get
			{
				return m_bIsOutOfScope;
			}
			set
			{
				this.m_bIsOutOfScope = value;
				// Leaving scope releases non-cached data, so later reads throw
				// DB2_ObjectNotAccessibleFromCurrentRow; cached data is kept and stays readable.
				if ( m_bIsOutOfScope && !m_cacheData )
				{
					m_stream = null;
					m_value = null;
				}
			}
		}

		#endregion Internal Members
		#region Open/Read LOB
        /// <summary>
        /// Returns wether the underlying data for this LOB type has been 
        /// opened with DB2SmartLOBLocator.OpenForRead
        /// </summary>
        public override bool IsOpen
        {
            get 
            {
                // This reflects only the scope flag, not whether a locator was opened.
                return !m_bIsOutOfScope; 
            }
        }

		/// <summary>
		/// Gets the number of characters in the CLOB; setting has no effect.
		/// </summary>
		public override long EstimatedSize
		{
			get
			{
				return Length;
			}
			// The setter does nothing, so the size always comes from the data.
			set
			{
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int ExtentSize
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override long MaxBytes
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override string SBSpace
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override long Position
		{
			get
			{
				throw new NotSupportedException();
			}
			set
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override long Seek(long offset, DB2SmartLOBWhence whence)
		{
			throw new NotSupportedException();
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int LastAccessTime
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int LastChangeTime
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int LastModificationTime
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override int ReferenceCount
		{
			get
			{
				throw new NotSupportedException();
			}
		}

		/// <summary>
		/// Gets the number of characters in the CLOB.
		/// </summary>
		public override long Size
		{
			get
			{
				return Length;
			}
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override void Truncate(long offset)
		{
			throw new NotSupportedException();
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override string ToFile(string filename, FileMode mode, DB2SmartLOBFileLocation fileLocation)
		{
			throw new NotSupportedException();
		}

		[System.Obsolete("Current incompatabality between the IBM Data Server Provider for .NET and the Client SDK IBM Prireria .NET Provider")]
		public override void FromFile(string filename, bool appendToSmartLOB, DB2SmartLOBFileLocation fileLocation)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reads characters into the buffer, continuing from the position of the previous read.
		/// </summary>
		/// <param name="buff">The char array to which the data is copied.</param>
		/// <returns>The number of characters read.</returns>
		public long Read(char[] buff)
		{
			// Asks for no more characters than remain after the current position. For example, with a
			// 100-character clob, m_iLastPos at 40 and a 256-character buffer, it reads 60.
			long count = Math.Min(buff.Length, this.Length - (m_iLastPos == -1 ? 0 : m_iLastPos));
			// A position of -1 means nothing has been read yet, so reading starts at 0.
			return GetChars(m_iLastPos == -1 ? 0 : m_iLastPos, buff, 0, (int)count);
		}

		/// <summary>
		/// Reads characters into the buffer from a position relative to the beginning, the previous read or the end.
		/// </summary>
		/// <param name="buff">The char array to which the data is copied.</param>
		/// <param name="buffOffset">In buff, the index of where the copy operation should begin.</param>
		/// <param name="numCharsToRead">The maximum number of characters to copy.</param>
		/// <param name="smartLOBOffset">The offset relative to whence.</param>
		/// <param name="whence">The point the offset is relative to.</param>
		/// <returns>The number of characters read.</returns>
		public long Read(char[] buff, long buffOffset, long numCharsToRead, long smartLOBOffset, DB2SmartLOBWhence whence)
		{
			long position = 0;
			switch (whence)
			{
				case DB2SmartLOBWhence.Begin:
					position = smartLOBOffset;
					break;
				// Current is relative to the end of the last read, or to 0 before the first read.
				case DB2SmartLOBWhence.Current:
					position = smartLOBOffset + (m_iLastPos == -1 ? 0 : m_iLastPos);
					break;
				// End is relative to the character length. For example, with Length 50 and an
				// offset of -10, the read starts at 40.
				case DB2SmartLOBWhence.End:
					position = smartLOBOffset + Length;
					break;
			}
			return GetChars(position, buff, (int)buffOffset, (int)numCharsToRead);
		}

		#endregion

		#region Tracing

		/// <summary>
		/// func fills bits 0 to 15, cat bits 16 to 18, comp bits 19 to 26 and prod bits 27 and up,
		/// matching the shift constants below. For example, NMP_API_ID(1236) is 1236 + (3 &lt;&lt;
		/// 16) + (84 &lt;&lt; 19) + (3 &lt;&lt; 27) = 446891220.
		/// </summary>
		internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
		{
			return func | (cat << 16) | (comp << 19) | (prod << 27);
		}

		/// <summary>
		/// Public members are traced with the external category (3).
		/// </summary>
		internal static uint NMP_API_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
		}

		/// <summary>
		/// Internal constructors and helpers are traced with the internal category (2), so the same
		/// function number gives a different id than in NMP_API_ID.
		/// </summary>
		internal static uint NMP_FNC_ID(uint fnc)
		{
			return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
		}

		internal static void pdApiEntry(uint fnc)
		{
			DB2Trace.PDEntry(NMP_API_ID(fnc));
		}

		internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
		{
			DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
		}

		internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
		}

		internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
		{
			DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
		{
			DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}

		internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
		{
			DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
		}

		internal static void pdApiExit(uint fnc)
		{
			// The exit error code is always 0 in these helpers; only rc varies.
			ulong errorCode = 0;
			DB2Trace.PDExit(NMP_API_ID(fnc), 0, errorCode);
		}

		internal static void pdApiExitRC(uint fnc, int rc)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit(NMP_API_ID(fnc), rc, errorCode);
		}

		internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit1(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1);
		}

		internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit2(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit3(NMP_API_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdApiData(uint fnc, uint probe)
		{
			DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
		}

		internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
		{
			DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
		}

		internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
		{
			DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdFncEntry(uint fnc)
		{
			DB2Trace.PDEntry(NMP_FNC_ID(fnc));
		}

		internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
		{
			DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
		}

		internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
		{
			DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
		}

		internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
		{
			DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
		}

		internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
		{
			DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
		}

		internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
		{
			DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
		}

		internal static void pdFncExit(uint fnc)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, errorCode);
		}

		internal static void pdFncExitRC(uint fnc, int rc)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, errorCode);
		}

		internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1);
		}

		internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			ulong errorCode = 0;
			DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, errorCode, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdFncData(uint fnc, uint probe)
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
		}

		internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
		}

		internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
		{
			DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
		}

		internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
		{
			DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
		}

		internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
		{
			DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
		}

		internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
		{
			DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
		}

		/// <summary>
		/// The stack trace helper uses the external id even though its name says Fnc.
		/// </summary>
		internal static void pdFncStackTrace(uint fnc, uint probe)
		{
			DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
		}

		/// <summary>
		/// This has no body, so the code-path markers in GetChars record nothing.
		/// </summary>
		internal static void pdTraceCodePath(uint nbit)
		{
		}

		internal static uint ECF_ID_CAT_INTERNAL_API = 2;
		internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
		internal static uint PROD_DB2 = 3;
		internal static uint SQLT_NMP = 84;
		internal static uint ECF_ID_CAT_SHIFT = 16;
		internal static uint ECF_ID_COMP_SHIFT = 19;
		internal static uint ECF_ID_PROD_SHIFT = 27;
		internal static uint PD_TYPE_BOOL = 34;
		internal static uint PD_TYPE_STRING = 6;
		internal static uint PD_TYPE_SINT = 13;
		internal static uint PD_TYPE_UINT = 3;
		internal static uint PD_TYPE_PTR = 1;
		internal static uint PD_TYPE_HEXDUMP = 4;
		internal static uint PD_TYPE_DECIMAL = 35;
		internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

		#endregion
	}
}
