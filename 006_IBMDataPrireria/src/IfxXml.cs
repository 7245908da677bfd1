using System;
using System.IO;
using System.Text;
using System.Data;
using System.Xml;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
	/// <summary>
	/// Holds one XML column value either as a byte array or as an unread server stream. Without
	/// caching, the content can be taken only once and by one access style; caching keeps the bytes
	/// so every getter can be called repeatedly.
	/// </summary>
	public class IfxXml : INullable
	{	
  	/// <summary>
		/// Represents a null IfxXml value that can be assigned
		/// to an instance of the <see cref="IfxXml"/> class.
		/// </summary>
		public static readonly IfxXml Null = new IfxXml( null );
  	
    byte[] m_value;
		/// <summary>
		/// Last byte offset handed out by chunked GetBytes on an uncached array; -1 means nothing
		/// has been read yet.
		/// </summary>
		int m_iLastPos = -1;
		string m_stringValue;
		bool m_isNull;
    IfxBinaryStream m_stream;
		bool m_cacheData;
		/// <summary>
		/// Records which getter first consumed uncached data; any later call of a different kind
		/// throws Ifx_NoMoreData.
		/// </summary>
		GetFunctions m_getFunctionUsed;
		bool m_bIsOutOfScope;

    /// <summary>
    /// Special test flag for the test harness.
    /// </summary>
    internal short m_testFlag=0;

    /// <summary>
    /// Returns the Special test flag for the test harness.
    /// </summary>
    public short InternalOperation1 ()
    {
        return m_testFlag;
    }

    internal IfxXml( Byte[] inputValue)
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
			  IfxTrace.PDEntry(s_xmlTraceId = 0x1AA20439);

      if (inputValue != null)
      {
        if (s_traceOn)
				  s_TPCount |= 1;

        m_value = inputValue;
		  }
		  else
		  {
        if (s_traceOn)
				  s_TPCount |= 2;

        m_isNull = true;
      }

      if (s_traceOn)
			  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
		}

    internal IfxXml( Byte[] inputValue, bool cacheData)
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
			  IfxTrace.PDEntry(s_xmlTraceId = 0x1AA204EE);

      if (inputValue != null)
      {
        if (s_traceOn)
				  s_TPCount |= 1;

        m_value = inputValue;
		  }
		  else
		  {
        if (s_traceOn)
				  s_TPCount |= 2;

        m_isNull = true;
      }

			m_cacheData = cacheData;

      if (s_traceOn)
			  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
		}

				
    /// <summary>
    /// With caching the whole stream is read into memory and closed at once, so the instance no
    /// longer depends on the reader's current row.
    /// </summary>
    internal IfxXml( IfxBinaryStream dataStream, bool cacheData )
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
			  IfxTrace.PDEntry(s_xmlTraceId = 0x1AA204EF);

			m_cacheData = cacheData;
			if( !cacheData )
      {
        if (s_traceOn)
				  s_TPCount |= 1;

        m_stream = dataStream;
      }
			else
			{
        if (s_traceOn)
				  s_TPCount |= 2;

				m_value = dataStream.GetBytes( );
				dataStream.Close( );
				m_stream = null;
			}
      
      if (s_traceOn)
			  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
		}
		
    /// <summary>
    /// Replaces the content of an existing instance; the null flag follows the new array.
    /// </summary>
    internal void Attach( Byte[] inputValue, bool cacheData)
		{  
			m_value = inputValue;
			m_cacheData = cacheData;
			m_stringValue = null;
		
			if(inputValue != null)
			{
				m_isNull=false;
			}
			else
			{
				m_isNull=true;
			}
		}


		/// <summary>
		/// Gets a value indicating whether the Value of this instance is null.
		/// </summary>
		public bool IsNull
		{
			get
			{
        uint s_xmlTraceId = 0;
        bool s_traceOn = (IfxTrace.IsTraceOn());
        ulong s_TPCount = 0;
        if (s_traceOn)
				  IfxTrace.PDEntry1(s_xmlTraceId = 0x1AA3043A, 0x22, 0, m_isNull);
				
        if (s_traceOn)
				  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
  			return m_isNull;
			}
		}

		internal Byte[] InternalBytes
		{
			get
      {
        return m_value;
      }
		}
		
		
		/// <summary>
		/// Chunked read in the style of IDataRecord.GetBytes. A null buffer returns the total
		/// length instead of copying. Uncached array data must be read strictly forward: each
		/// dataIndex must exceed the last byte already returned.
		/// </summary>
		internal long GetBytes(long dataIndex, Byte[] buffer, int bufferIndex, int length )
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
				IfxTrace.PDEntry5(s_xmlTraceId = 0x1AA304F3, 0x22, 0, m_bIsOutOfScope, 0x6,
          0, dataIndex.ToString(), 0x1, 0, buffer, 0xD, 0, bufferIndex, 0xD,
          0, length);
	
      if (s_traceOn)
				IfxTrace.PDData2(s_xmlTraceId, 0xA, 0x22, 0, m_cacheData, 0xD, 0,
          m_iLastPos);

			long nBytesRead = 0;
			try
			{
				if( m_isNull )
				{
					throw ADP.TraceException(new IfxNullValueException());
				}
				// The offset is narrowed to int below, so anything past Int32.MaxValue is rejected
				// first.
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
				if(buffer == null)
				{
          return Length;
        }
				if( length == 0 )
				{
					return 0;
				}
				if (!(bufferIndex < buffer.Length))
				{
          throw ADP.ArgumentOutOfRange("bufferIndex");
        }

				int iDataIndex = (int)dataIndex;

				// If caching already, all we do is copy from our array.
				if( m_cacheData )
				{
          if (s_traceOn)
					  s_TPCount |= 0x1;

					// dataIndex equal to the length is allowed and copies zero bytes.
					if( (iDataIndex < 0) || (iDataIndex > m_value.Length) )
					{
            throw ADP.ArgumentOutOfRange("dataIndex");
          }

					// Example: 100 bytes cached, dataIndex 90, length 20 copies 10 bytes.
					nBytesRead = Math.Min(m_value.Length - iDataIndex, length);

          if (s_traceOn)
				    IfxTrace.PDData1(s_xmlTraceId, 0x32, 0xD, 0, nBytesRead);

					System.Array.Copy(m_value, iDataIndex, buffer, bufferIndex, (int)nBytesRead );
				}
				else // content is not to be cached. 
				{
					// Uncached data has its buffers dropped when the row goes out of scope, so
					// nothing is left to read.
					if( m_bIsOutOfScope )
					{
            throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
          }

					// GetBytes can be used to stream the data, that is, chunks at a time. 
					// but only this method, we cannot mix to use GetBytes and any other 
					// methods that can be used to access this data. 
					// check if GetBytes has been used. 
					if( ( m_getFunctionUsed == GetFunctions.None ) ||
						( m_getFunctionUsed == GetFunctions.Streaming ) )
					{
						m_getFunctionUsed = GetFunctions.Streaming;
						// Did we already setup our stream of data?
						if( m_stream != null )
						{
              if (s_traceOn)
				        s_TPCount |= 0x2;

							// Stream the data to them.
							nBytesRead = m_stream.ReadBytes( iDataIndex, buffer, bufferIndex, length );
						}
						else
						{
              if (s_traceOn)
				        s_TPCount |= 0x4;

							if( iDataIndex > m_iLastPos )
							{
								// We want more data!
								nBytesRead = Math.Min(m_value.Length - iDataIndex, length );

                if (s_traceOn)
				          IfxTrace.PDData1(s_xmlTraceId, 0x3C, 0xD, 0,
                    nBytesRead);

								System.Array.Copy(m_value, iDataIndex, buffer, bufferIndex, (int)nBytesRead );
								// Example: reading 10 bytes from offset 0 sets the last position
								// to 9, so the next call must start at 10 or later.
								m_iLastPos = iDataIndex + (int)nBytesRead - 1;
							}
							else
							{
                // we moved back or same iLastPos (could cause probs if null bytes read)
                throw ADP.NonSeqByteAccess(iDataIndex, m_iLastPos, "GetBytes");
							}
						}
					}
					else
					{
            throw ADP.Ifx_NoMoreData();
					}
				}
			}
			finally
			{
        if (s_traceOn)
				  IfxTrace.PDExit1(s_xmlTraceId, 0, s_TPCount, 0xD, 0, nBytesRead);
      }
      return nBytesRead;
		}

		/// <summary>
		/// Gets the data ans an array of bytes.
		/// </summary>
		/// <returns requires="security" permission="Prireria.Permission">The data in its raw format as an array.</returns>
		public Byte[] GetBytes( )
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
				IfxTrace.PDEntry2(s_xmlTraceId = 0x1AA3043B, 0x22, 0, m_bIsOutOfScope,
          0x22, 0, m_cacheData);
	
			try
			{
				if( m_isNull )
				{
					throw ADP.TraceException(new IfxNullValueException());
				}

				if( m_bIsOutOfScope )
				{
					if( m_cacheData )
					{
            if (s_traceOn)
					    s_TPCount |= 0x8;
          }
					else
					{
            throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
          }
				}
				else
				{
					// If caching, return our m_value.
					if( m_cacheData )
					{
            if (s_traceOn)
					    s_TPCount |= 0x1;
          }
					else
					{
						// Convert stream to array.
						if( m_getFunctionUsed == GetFunctions.None )
						{
							m_getFunctionUsed = GetFunctions.GetBytes;

							// May have have to retrieve data from the server.
							if( m_stream != null )
							{
                if (s_traceOn)
					        s_TPCount |= 0x2;

								// Pulls the rest of the server stream into memory; the stream
								// reference is dropped so it is never read twice.
								m_value = m_stream.GetBytes();
								m_stream = null;
							}
						}
						else
						{
              throw ADP.Ifx_NoMoreData();
						}
					}
				}

				// Do not return the array we have, since the user can mess up with their copy.
				// Also, always send a fresh copy should user change the data??
				Byte[] newArray = null;
				if( m_value != null )
				{
					newArray = new Byte[m_value.Length];
					System.Array.Copy(m_value, newArray, m_value.Length);
					if( !m_cacheData ) // if entire data is not cached
					{
						// Uncached content is released after one copy, which is why the GetBytes
						// flag blocks further calls.
						m_value = null;
					}
				}
				return newArray;
			}
			finally
			{
        if (s_traceOn)
				  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
      }
		}

		/// <summary>
		/// Provides a string representation of an Prireria xml object.
		/// </summary>
		public string GetString( )
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
				IfxTrace.PDEntry2(s_xmlTraceId = 0x1AA3043C, 0x22, 0, m_bIsOutOfScope,
          0x22, 0, m_cacheData);
		
			try
			{
				if( m_isNull )
				{
					throw ADP.TraceException(new IfxNullValueException());
				}

				if( m_bIsOutOfScope )
				{
					if( m_cacheData )
					{
						// Check our string.
						if( m_stringValue != null )
						{
              if (s_traceOn)
					      s_TPCount |= 0x20;

							return m_stringValue;
						}
						else
						{
              if (s_traceOn)
					      s_TPCount |= 0x40;

              // UTF8 format is not a standard format, so we should make
              // sure we supply a culture specific string.
              byte[] newArray = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, m_value, 0, m_value.Length);
              m_stringValue = Encoding.Unicode.GetString(newArray);

							return m_stringValue;
						}
					}
					else
					{
            throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
          }
				}
				else
				{
					if( m_cacheData )
					{
						// Check our string.
						if( m_stringValue != null )
						{
              if (s_traceOn)
					      s_TPCount |= 0x1;

							return m_stringValue;
						}
						else
						{
              if (s_traceOn)
					      s_TPCount |= 0x2;

              // UTF8 format is not a standared format, so we should make
              // sure we supply a culture specific string.
              byte[] newArray = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, m_value, 0, m_value.Length);
              m_stringValue = Encoding.Unicode.GetString(newArray);

							return m_stringValue;
						}
					}
					else
					{
						// Have we setup our buffer?
						if( m_getFunctionUsed == GetFunctions.None )
						{
              if (s_traceOn)
					      s_TPCount |= 0x8;

							// May have have to retrieve data from the server.
							if( m_stream != null )
							{
								m_value = m_stream.GetBytes( );
								m_stream = null;
							}

							// Convert the array of bytes now.
              byte[] newArray = Encoding.Convert(Encoding.UTF8, Encoding.Unicode, m_value, 0, m_value.Length);
              string dataString = System.Text.Encoding.Unicode.GetString(newArray);
							m_getFunctionUsed = GetFunctions.GetString;

							// Free the data if it is not cached.
							m_value = null;

							return dataString;
						}
						else
						{
              throw ADP.Ifx_NoMoreData();
						}
					}
				}
			}
			finally
			{
        if (s_traceOn)
				  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
      }
		}


    /// <summary>
		/// Provides a XmlReader representation of an Prireria xml object.
		/// </summary>
		/// <returns changed="DX124B52">An XmlReader</returns>
		public XmlReader GetXmlReader( )
		{
      uint s_xmlTraceId = 0;
      bool s_traceOn = (IfxTrace.IsTraceOn());
      ulong s_TPCount = 0;
      if (s_traceOn)
				IfxTrace.PDEntry2(s_xmlTraceId = 0x1AA3043D, 0x22, 0, m_bIsOutOfScope,
          0x22, 0, m_cacheData);

			try
			{
				if( m_isNull )
				{
					throw ADP.TraceException(new IfxNullValueException());
				}

				if( m_bIsOutOfScope )
				{
					if( m_cacheData )
					{
            if (s_traceOn)
					    s_TPCount |= 0x8;
          }
					else
					{
            throw ADP.Ifx_ObjectNotAccessibleFromCurrentRow();
          }
				}
				else
				{
					if( m_cacheData )
					{
            if (s_traceOn)
					    s_TPCount |= 0x1;
          }
					else
					{
						// Have we setup our buffer?
						if( m_getFunctionUsed == GetFunctions.None )
						{
              if (s_traceOn)
					      s_TPCount |= 0x2;

							// May have have to retrieve data from the server.
							if( m_stream != null )
							{
								m_value = m_stream.GetBytes();
								m_stream = null;
							}
							m_getFunctionUsed = GetFunctions.GetXmlReader;
						}
						else
						{
              throw ADP.Ifx_NoMoreData();
						}
					}
				}

				// The stream is built before m_value is cleared, so the reader still holds the
				// data.
				IfxStream xmlStream = new IfxStream(m_value);
				XmlReader reader = new IfxXmlTextReader(xmlStream);
				if(!m_cacheData) // if entire data is not cached
				{
					m_value = null;
				}
				return reader;
			}
			finally
			{
        if (s_traceOn)
				  IfxTrace.PDExit(s_xmlTraceId, 0, s_TPCount);
      }
		}

		
		/// <summary>
		/// Indicates if the data ahs been cached in memory.
		/// </summary>
		public bool CacheData
		{
			get
			{
				return m_cacheData;
			}
		}

		/// <summary>
		/// Setting this when caching is off discards both stream and array; a cached instance keeps
		/// working after the row moves on.
		/// </summary>
		internal bool OutOfScope
		{
			set
			{
				m_bIsOutOfScope = value;
				if ( m_bIsOutOfScope && !m_cacheData )
				{
					// if caching is not switched on, destory the buffers also
					m_stream = null;
					m_value = null;
				}
			}
			get
			{
				return m_bIsOutOfScope;
			}
		}
		
		
		/// <summary>
		/// Returns -1 when neither a stream nor an array is held, such as after uncached data was
		/// consumed or went out of scope.
		/// </summary>
		internal int Length
		{
			get
			{
				// Parse fine, but still throws error for non BLOB streams..
				// check 13505512
				if( m_stream != null )
        {
          return m_stream.Length;
        }
				else if (m_value != null)
        {
          return m_value.Length;
        }
				else
        {
          return -1;
        }
			}
		}

		/// <summary>
		/// Switches to caching only while no getter has consumed the data; afterwards the request
		/// is ignored, since the content may already be gone.
		/// </summary>
		internal void RequestCacheData()
		{
			if( !m_cacheData )
			{
				if( m_getFunctionUsed == GetFunctions.None )
				{
					m_cacheData = true;
					if( m_stream != null )
					{
						m_value = m_stream.GetBytes();
						m_stream = null;
					}
				}
			}
		}
	}
}
