using System ;
using System.ComponentModel ;
using System.Data ;
using System.Data.Common;
using System.Text ;
using System.Xml ;
using System.Xml.Schema ;

using IBM.Data.DB2;

using IBM.Data.DB2Types; 
 

namespace IBM.Data.DB2
{
    /// <summary>
    /// Represents an individual record from a DB2DataReader.
    /// </summary>
    public sealed class DB2Record : MarshalByRefObject, IDB2GetTypedData, IDataRecord, IDisposable
    {
        #region private fields

        DB2DataReader   m_dataReader ;
        DB2DataWrapperCollection    m_dataWrappers;
        int m_fieldCount;


        #endregion

        #region constructor

        /// <summary>
        /// Initializes a new instance of the DB2Record class with the specified data reader ADO.NET object 
        /// from which to recieve data this record object represents.
        /// </summary>
        /// <param name="dataReader">DB2DataReader</param>
        /// <param name="fieldCount">int</param>
        internal DB2Record( DB2DataReader dataReader, int fieldCount )
        {
            // The constructor uses the internal-function trace ids, while the public members use
            // the API ids.
            pdFncEntry( 789 ); 
            m_dataReader = dataReader ;
            // The wrapper collection is shared with the reader, not copied, so values reflect the
            // reader's current row. A record stays valid only while the reader is on the row it
            // was made for.
            m_dataWrappers = dataReader.DataWrappers ;
            // The field count is stored separately from the wrapper collection. GetValues relies
            // on it to limit how far it reads.
            m_fieldCount = fieldCount ;
            pdFncExit( 789 ); 
        }

        #endregion

        #region IDataRecord methods
        
        /// <summary>
        /// Releases the Unmanaged resources used by DB2Record
        /// </summary>
        /// <seealso cref="IDisposable interface" />
        public void Dispose()
        {
            pdApiEntry( 790 ) ;
            ((IDisposable)m_dataReader).Dispose() ; 
            pdApiExitRC( 790, 0 ) ; 
        }

        /// <summary>
        /// Returns the number of fields.
        /// </summary>
        /// <seealso cref="IDataRecord interface" />
        /// <value>int</value>
        public int FieldCount
        {
            get
            {
                pdApiEntry( 791 ) ;
                try 
                {
                    return m_fieldCount ; 
                }
                finally
                {
                    pdApiExit( 791 ) ;
                } 
            }
        }


        /// <summary>
        /// Returns the data reader for the specified field.
        /// </summary>
        /// <remarks>Not supported.</remarks>
        /// <returns>
        /// The data reader for the specified field.
        /// </returns>
        /// <seealso cref="IDataRecord interface" />
        /// <param name="i">column ordinal</param>
        [EditorBrowsable( EditorBrowsableState.Never )]
        public IDataReader GetData( int i )
        {
            pdApiEntry( 812 ) ;
            try
            {
                // Nested readers are not supported, so this always throws. It is hidden from the
                // editor so that it does not show up in code completion.
                throw ADP.NotSupported();
            }
            finally
            {
                pdApiExit( 812 ) ; 
            }
        }

        /// <summary>
        /// The field value in the specified column.
        /// </summary>
        /// <param name="i">int</param>
        /// <seealso cref="IDataRecord interface" />
        /// <value>Object</value>
        public object this [ int i ]
        {
            get
            {
                // Every public member writes entry and exit records in try/finally, so the exit is
                // logged even when the member throws. The column ordinal is logged as a signed
                // int.
                pdApiEntry1( 841, PD_TYPE_SINT, 0, i ) ;
                try 
                {
                    return m_dataWrappers[i].GetValue();
                }
                finally 
                {
                    pdApiExit( 841 ) ;
                } 
            }
        }


        /// <summary>
        /// The field value in the specified column.
        /// </summary>
        /// <param name="value">name of the column</param>
        /// <seealso cref="IDataRecord interface" />
        /// <value>Object</value>
        public object this [ string value ]
        {
            get
            {
                pdApiEntry( 842 ) ;
                try 
                {
                    // The name is resolved through the reader's GetOrdinal, so name matching and
                    // unknown-name errors follow that method.
                    return m_dataWrappers[m_dataReader.GetOrdinal(value)].GetValue();
                }
                finally 
                {
                    pdApiExit( 842 ) ;
                } 
            }
        }


        /// <summary>
        /// Returns the data type of the specified data column.
        /// </summary>
        /// <param name="i">The data column identifier.</param>
        /// <returns>
        /// The General Transport Protocol (GTP) type that is mapped to the specified column.
        /// </returns>
        /// <seealso cref="IDataRecord interface" />
        public string GetDataTypeName( int i )
        {
            pdApiEntry1( 813, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDataTypeName( i ) ;
            }
            finally 
            {
                pdApiExit( 813 ) ;
            } 
        }


        /// <summary>
        /// Gets the Common Language Runtime (CLR) type that is most appropriate for the specified column.
        /// </summary>
        /// <param name="i">The specified column identifier.</param>
        /// <returns>
        /// The CLR type for the specified column.
        /// </returns>
        /// <exception cref="DB2Exception">
        /// The object is disposed.
        /// </exception>
        /// <seealso cref="IDataRecord interface" />
        public Type GetFieldType( int i )
        {
            pdApiEntry1( 818, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetFieldType( i ) ;
            }
            finally 
            {
                pdApiExit( 818 ) ;
            } 
        }


        /// <summary>
        /// Returns the name of the column.
        /// </summary>
        /// <param name="i">int</param>
        /// <returns>
        /// The string value of the column.
        /// </returns>
        /// <exception cref="DB2Exception">
        /// The object is disposed.
        /// </exception>
        /// <seealso cref="IDataRecord interface" />
        public string GetName( int i )
        {
            pdApiEntry1( 824, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetName( i ) ;
            }
            finally 
            {
                pdApiExit( 824 ) ;
            } 
        }


        /// <summary>
        /// Gets the column ordinal, given the name of the column.
        /// </summary>
        /// <param name="value">The column.</param>
        /// <returns>
        /// The zero-based column ordinal.
        /// </returns>
        /// <exception cref="DB2Exception">
        /// The object is disposed.
        /// </exception>
        /// <seealso cref="IDataRecord interface" /> 	
        public int GetOrdinal( string value )
        {
            pdApiEntry( 825 ) ;
            try 
            {
                return m_dataReader.GetOrdinal( value ) ;
            }
            finally 
            {
                pdApiExit( 825 ) ;
            } 
        }                        



        /// <seealso cref="IDataRecord interface" />
        public object GetValue( int i )
        {
            pdApiEntry1( 829, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].GetValue();
            }
            finally 
            {
                pdApiExit( 829 ) ;
            } 
        }


        /// <summary>
        /// Populates an array of objects with the column values of the current row.
        /// </summary>
        /// <returns>
        /// The number of instances of <see cref="System.Object"/> in the array.
        /// </returns>
        /// <seealso cref="IDataRecord interface" />
        public int GetValues( object[] values )
        {
            pdApiEntry( 830 ) ;
            try 
            {
                // Copies no more than the smaller of the array length and the field count. A short
                // array gets a partial row and extra slots are left as they were. An empty array
                // copies nothing and returns 0; for example, a 3-slot array with 5 fields returns
                // 3.
                int num = Math.Min(values.Length, m_fieldCount);
                for (int i = 0; i < num; i++)
                {
                    values[i] = m_dataWrappers[i].GetValue();
                }
                return num;
            }
            finally 
            {
                pdApiExit( 830 ) ;
            } 
        }


        /// <seealso cref="IDataRecord interface" />
        public bool IsDBNull( int i )
        {
            pdApiEntry1( 839, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].DBNull;
            }
            finally 
            {
                pdApiExit( 839 ) ;
            } 
        }
        #endregion
        

        #region IDB2GetTypedData methods
        
        /// <summary>
        /// Returns the value in the specified column as an byte.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an byte
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public byte GetByte( int i)
        {
            pdApiEntry1( 793, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // Byte columns are never supported here and always throw InvalidCast, whatever the
                // column type.
                throw ADP.InvalidCast();
            }
            finally 
            {
                pdApiExit( 793 ) ;
            } 
        } 


        /// <summary>
        /// Returns the value in the specified column as a char.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as a char
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public char GetChar( int i )
        {
            pdApiEntry1( 795, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetChar( i ) ;
            }
            finally 
            {
                pdApiExit( 795 ) ;
            } 
        }
        

        /// <summary>
        /// Returns the value in the specified column as an bool.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an bool
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public bool GetBoolean( int i ) 
        {
            pdApiEntry1( 792, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // Boolean reads always throw InvalidCast here.
                throw ADP.InvalidCast();
            }
            finally 
            {
                pdApiExit( 792 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an float.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an float
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public float GetFloat( int i ) 
        {
            pdApiEntry1( 819, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].SingleValue;
            }
            finally 
            {
                pdApiExit( 819 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DateTime.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DateTime
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public DateTime GetDate( int i ) 
        {
            pdApiEntry1( 814, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // Only columns whose wrapper type is DateTime are returned. GetDateTime below has
                // no such check and leaves the conversion to the wrapper.
                if ( m_dataWrappers[i].DWType == DWTypes.DateTime )
                {
                    return m_dataWrappers[i].DateTimeValue;
                }
                throw ADP.InvalidCast();
            }
            finally 
            {
                pdApiExit( 814 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DateTime.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DateTime
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public DateTime GetDateTime( int i ) 
        {
            pdApiEntry1( 815, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].DateTimeValue;
            }
            finally 
            {
                pdApiExit( 815 ) ;
            }            
        }



        /// <summary>
        /// Returns the value in the specified column as an decimal.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an decimal
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public decimal GetDecimal( int i ) 
        {
            pdApiEntry1( 816, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // The value is read through the DB2Decimal wrapper and then unwrapped, so what
                // happens for a null column depends on DB2Decimal.Value.
                DB2Decimal temp = m_dataWrappers[i].DB2DecimalValue;
                return temp.Value;
            }
            finally 
            {
                pdApiExit( 816 ) ;
            }
        }


        /// <summary>
        /// Returns the value in the specified column as an double.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an double
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public double GetDouble( int i ) 
        {
            pdApiEntry1( 817, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].DoubleValue ;
            }
            finally 
            {
                pdApiExit( 817 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an Guid.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an Guid
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public Guid GetGuid( int i ) 
        {
            pdApiEntry1( 820, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // Guid reads always throw InvalidCast here.
                throw ADP.InvalidCast();
            }
            finally 
            {
                pdApiExit( 820 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an short.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an short
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public short GetInt16( int i ) 
        {
            pdApiEntry1( 821, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].Int16Value;
            }
            finally 
            {
                pdApiExit( 821 ) ;
            }           
        }


        /// <summary>
        /// Returns the value in the specified column as an int.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an int
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public int GetInt32( int i ) 
        {
            pdApiEntry1( 822, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].Int32Value ;
            }
            finally 
            {
                pdApiExit( 822 ) ;
            }            
        }


        /// <summary>
        /// Returns the value in the specified column as an long.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an long
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public long GetInt64( int i ) 
        {
            pdApiEntry1( 823, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].Int64Value;
            }
            finally 
            {
                pdApiExit( 823 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an string.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an string
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public string GetString( int i ) 
        {
            pdApiEntry1( 826, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetString( i ) ;
            }
            finally 
            {
                pdApiExit( 826 ) ;
            }            
        }


        /// <summary>
        /// Returns the value in the specified column as an TimeSpan.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an TimeSpan
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public TimeSpan GetTime( int i ) 
        {
            pdApiEntry1( 827, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // Reads the same wrapper value as GetTimeSpan, so both return the same value for
                // any column.
                return m_dataWrappers[i].TimeSpanValue;
            }
            finally 
            {
                pdApiExit( 827 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an TimeSpan.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an TimeSpan
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public TimeSpan GetTimeSpan( int i ) 
        {
            pdApiEntry1( 828, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataWrappers[i].TimeSpanValue;
            }
            finally 
            {
                pdApiExit( 828 ) ;
            }            
        }

        /// <summary>
        /// Returns the value in the specified column as an array of bytes as an out parameter.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <param name="dataIndex">The index within the field from which to start the read operation. </param>
        /// <param name="buffer">The buffer into which to read the stream of bytes. </param>
        /// <param name="bufferIndex">The index for buffer to start the read operation. </param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>
        /// The value in the column as an array of bytes as an out parameter.
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
        {
            pdApiEntry( 794 ) ;
            try 
            {
                return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
            }
            finally 
            {
                pdApiExit( 794 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an char array as an out parameter.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <param name="dataIndex">The index within the field from which to start the read operation. </param>
        /// <param name="buffer">The buffer into which to read the stream of bytes. </param>
        /// <param name="bufferIndex">The index for buffer to start the read operation. </param>
        /// <param name="length">The number of bytes to read.</param>
        /// <returns>The value in the column as an array of bytes as an out parameter.</returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
        {
            pdApiEntry( 796 ) ;
            try 
            {
                return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
            }
            finally 
            {
                pdApiExit( 796 ) ;
            }             
        }

        #endregion


        #region DB2 specific methods

        /// <summary>
        /// Returns the value in the specified column as an DB2 type object.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2 type object
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public object GetDB2Value( int i ) 
        {
            pdApiEntry1( 808, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2Value( i ) ;
            }
            finally 
            {
                pdApiExit( 808 ) ;
            } 
        }


        /// <summary>
        /// Populates an array of objects with the DB2 type column values of the current row.
        /// </summary>
        /// <returns>
        /// The number of instances of <see cref="System.Object"/> in the array.
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />
        public int GetDB2Values( object[] values ) 
        {
            pdApiEntry( 809 ) ;
            try 
            {
                return m_dataReader.GetDB2Values( values ) ;
            }
            finally 
            {
                pdApiExit( 809 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Binary.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Binary
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Binary GetDB2Binary( int i ) 
        {
            pdApiEntry1( 797, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2Binary( i ) ;
            }
            finally 
            {
                pdApiExit( 797 ) ;
            } 
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2RowId.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as a DB2RowId.
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2RowId GetDB2RowId( int i ) 
        {
            pdApiEntry1( 1109, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2RowId(i);
            }
            finally
            {
                pdApiExit( 1109 ) ;
            }
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2Decimal.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Decimal
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Decimal GetDB2Decimal( int i ) 
        {
            pdApiEntry1( 799, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // The null check happens before the typed read, so a null column returns
                // DB2Decimal.Null instead of reading the wrapper value. A null column of another
                // type throws InvalidCast, which keeps a typed getter from accepting nulls of
                // mismatched columns.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.DB2Decimal)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2Decimal.Null;
                }
                return m_dataWrappers[i].DB2DecimalValue;
            }
            finally 
            {
                pdApiExit( 799 ) ;
            } 
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2DecimalFloat.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2DecimalFloat
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2DecimalFloat GetDB2DecimalFloat( int i ) 
        {
            pdApiEntry1( 1278, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // Unlike the other DB2 typed getters, this one returns DB2DecimalFloat.Null for a
                // null column without checking the column type.
                if ( IsDBNull( i ) )
                    return DB2DecimalFloat.Null ;
                return m_dataWrappers[i].DB2DecimalFloatValue ;
            }
            finally 
            {
                pdApiExit( 1278 ) ;
            } 
        }
        
        /// <summary>
        /// Returns the value in the specified column as an DB2String.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2String
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2String GetDB2String( int i )
        {
            pdApiEntry1( 805, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2String( i ) ;
            }
            finally 
            {
                pdApiExit( 805 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Xml.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Xml
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Xml GetDB2Xml( int i ) 
        {
            pdApiEntry1( 810, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2Xml( i ) ;
            }
            finally 
            {
                pdApiExit( 810 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Date.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Date
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Date GetDB2Date( int i) 
        {
            pdApiEntry1( 798, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // A null column gives DB2Date.Null only when the wrapper type is DateTime.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.DateTime)
                    {
                        throw ADP.InvalidCast();

                    }
                    return DB2Date.Null;
                }
                return m_dataWrappers[i].DB2DateValue ;
            }
            finally 
            {
                pdApiExit( 798 ) ;
            } 
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2Double.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Double
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Double GetDB2Double( int i)
        {
            pdApiEntry1( 800, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // A null column gives DB2Double.Null only if the wrapper holds a Double, and any
                // other type throws InvalidCast.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.Double)
                    {
                        throw ADP.InvalidCast();

                    }
                    return DB2Double.Null;
                }
                return new DB2Double( m_dataWrappers[i].DoubleValue );
            }
            finally 
            {
                pdApiExit( 800 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Int16.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Int16
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Int16 GetDB2Int16( int i) 
        {
            pdApiEntry1( 801, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // A null column gives DB2Int16.Null only if the wrapper holds an Int16, and any
                // other type throws InvalidCast.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.Int16)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2Int16.Null;
                }
                return new DB2Int16( m_dataWrappers[i].Int16Value );
            }
            finally 
            {
                 pdApiExit( 801 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Int32.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Int32
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Int32 GetDB2Int32( int i) 
        {
            pdApiEntry1( 802, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // A null column gives DB2Int32.Null only if the wrapper holds an Int32, and any
                // other type throws InvalidCast.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.Int32)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2Int32.Null;
                }
                return new DB2Int32( m_dataWrappers[i].Int32Value );
            }
            finally 
            {
                pdApiExit( 802 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Int64.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Int64
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Int64 GetDB2Int64( int i) 
        {
            pdApiEntry1( 803, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // A null column gives DB2Int64.Null only if the wrapper holds an Int64, and any
                // other type throws InvalidCast.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.Int64)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2Int64.Null;
                }
                return new DB2Int64( m_dataWrappers[i].Int64Value );
            }
            finally 
            {
                pdApiExit( 803 ) ;
            }  
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Real.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Real
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Real GetDB2Real( int i)
        {
            pdApiEntry1( 804, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // The DB2 real type maps to the Single wrapper type, so null is accepted only for
                // Single columns.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.Single)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2Real.Null;
                }
                return new DB2Real( m_dataWrappers[i].SingleValue );
            }
            finally 
            {
                pdApiExit( 804 ) ;
            }           
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2Real370.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Real370
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Real370 GetDB2Real370( int i ) 
        {
            pdApiEntry1( 1101, PD_TYPE_SINT, 0, i ) ;
            try
            {
                // A null column gives DB2Real370.Null only if the wrapper holds a DB2Real370, and
                // any other type throws InvalidCast.
                if (this.IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.DB2Real370)
                        throw ADP.InvalidCast();
                    return DB2Real370.Null;
                }
                else
                    return m_dataWrappers[i].DB2Real370Value;
            }
            finally
            {
                pdApiExit(1101);
            }

        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Time.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Time
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public DB2Time GetDB2Time( int i ) 
        {
            pdApiEntry1( 806, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // The DB2 time type maps to the TimeSpan wrapper type, so null is accepted only
                // for TimeSpan columns.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.TimeSpan)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2Time.Null;
                }
                return new DB2Time( m_dataWrappers[i].TimeSpanValue );
            }
            finally 
            {
                pdApiExit( 806 ) ;
            } 
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2TimeStamp.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2TimeStamp
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	  
        public DB2TimeStamp GetDB2TimeStamp( int i ) 
        {
            pdApiEntry1( 807, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                // A null column gives DB2TimeStamp.Null only if the wrapper holds a DB2TimeStamp,
                // and any other type throws InvalidCast.
                if (IsDBNull(i))
                {
                    if (m_dataWrappers[i].DWType != DWTypes.DB2TimeStamp)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2TimeStamp.Null;
                }
                return m_dataWrappers[i].DB2TimeStampValue;
            }
            finally 
            {
                pdApiExit( 807 ) ;
            } 
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2DateTime.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2DateTime
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	  
        public DB2DateTime GetDB2DateTime(int i)
        {
            // This shares trace id 807 with GetDB2TimeStamp, so both calls look the same in the
            // trace.
            pdApiEntry1( 807, PD_TYPE_SINT, 0, i ) ;
            try
            {
                if (IsDBNull(i))
                {
                    // A null column is accepted only when the wrapper type is DB2TimeStamp, the
                    // same check that GetDB2TimeStamp uses.
                    if (m_dataWrappers[i].DWType != DWTypes.DB2TimeStamp)
                    {
                        throw ADP.InvalidCast();
                    }
                    return DB2DateTime.Null;
                }
                return m_dataWrappers[i].DB2DateTimeValue;
            }
            finally
            {
                pdApiExit(807);
            }
        }

        /// <summary>
        /// Returns the value in the specified column as an DB2Clob.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Clob
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	  
        public DB2Clob GetDB2Clob( int i ) 
        {
            pdApiEntry1( 1230, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2Clob( i ) ;
            } 
            finally 
            {
                pdApiExit( 1230 ) ;
            }             
        }


        /// <summary>
        /// Returns the value in the specified column as an DB2Blob.
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an DB2Blob
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	  
        public DB2Blob GetDB2Blob( int i ) 
        {
            pdApiEntry1( 1229, PD_TYPE_SINT, 0, i ) ;
            try 
            {
                return m_dataReader.GetDB2Blob( i ) ;
            }
            finally 
            {
                pdApiExit( 1229 ) ;
            }             
        }

        /// <summary>
        /// Returns Xml type value in the specified column as a System.Xml.XmlReader
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an XmlReader
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	  
        public XmlReader GetXmlReader(int i)
        {
            pdApiEntry1(831, PD_TYPE_SINT, 0, i);
            // Unlike most members, this one has no try/finally, so if the reader throws, no exit
            // record is written and the trace shows an entry with no matching exit.
            XmlReader returnValue = this.m_dataReader.GetXmlReader(i);

            pdApiExit(831);

            return returnValue;
        }

        /// <summary>
        /// Returns Xml type value in the specified column as a System.Xml.XmlReader
        /// </summary>
        /// <param name="i">zero-based column ordinal</param>
        /// <returns>
        /// The value in the column as an XmlReader
        /// </returns>
        /// <seealso cref="IDB2GetTypedData interface" />	
        public XmlReader GetXmlSaxReader(int i)
        {
            pdApiEntry1(832, PD_TYPE_SINT, 0, i);


            // Same pattern as GetXmlReader: the exit is traced only when the reader call returns
            // normally.
            XmlReader returnValue = this.m_dataReader.GetXmlSaxReader(i);

            pdApiExit(832);

            return returnValue;
        }

        /// <summary>
        /// Returns an XmlSchemaSet for the specified Xml type column.
        /// </summary>
        /// <param name="column">The zero-based column ordinal.</param>
        /// <returns>The XmlSchemaSet for the specified XML type column.</returns>
        public XmlSchemaSet GetXmlSchemaSet(int column)
        {
            pdApiEntry1(836, PD_TYPE_SINT, 0, column);

            // The exit record is skipped whenever the reader throws.
            XmlSchemaSet returnValue = this.m_dataReader.GetXmlSchemaSet(column);

            pdApiExit(836);

            return returnValue;
        }

        /// <summary>
        /// Returns an XmlSchemaSet for the specified XSR object.
        /// </summary>
        /// <param name="xsrObjectId">The identifier of an XSR object.</param>
        /// <returns>The XmlSchemaSet for the specified XSR object</returns>
        public XmlSchemaSet GetXmlSchemaSet(long xsrObjectId)
        {
            // The long id is logged as a string, so the trace record uses the string type rather
            // than the signed-int type that the ordinal overloads use.
            pdApiEntry1(837, PD_TYPE_STRING, 0, xsrObjectId.ToString());

            XmlSchemaSet returnValue = this.m_dataReader.GetXmlSchemaSet(xsrObjectId);

            pdApiExit(837);

            return returnValue;
        }

        /// <summary>
        /// Returns an XmlSchemaSet for the specified XSR object.
        /// </summary>
        /// <param name="xsrObjectId">The identifier of an XSR object.</param>
        /// <returns>The XmlSchemaSet for the specified XSR object</returns>
        public XmlSchemaSet GetXmlSchemaSet(DB2XsrObjectId xsrObjectId)
        {
            // xsrObjectId.Value is read before the reader is called, so any exception from Value
            // is thrown before anything is traced.
            pdApiEntry1(838, PD_TYPE_STRING, 0, xsrObjectId.Value.ToString());

            XmlSchemaSet returnValue = this.m_dataReader.GetXmlSchemaSet(xsrObjectId);

            pdApiExit(838);

            return returnValue;
        }

        /// <summary>
        /// Returns an object which represents DB2 XSR object identifier from the field 
        /// specified by ordinal parameter.
        /// </summary>
        /// <param name="column">The zero-based column ordinal.</param>
        /// <returns>Xsr object identifier of the column specified.</returns>
        public DB2XsrObjectId GetDB2XsrObjectId(int column)
        {
            pdApiEntry1(811, PD_TYPE_SINT, 0, column);

            // The exit record is skipped whenever the reader throws.
            DB2XsrObjectId returnValue = this.m_dataReader.GetDB2XsrObjectId(column);

            pdApiExit(811);

            return returnValue;
        }

        #endregion   
    
    
    
    
    
    
    
    
        //
        // ECF Constants and macros.
        //
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_DB2     = 3;
        internal static uint SQLT_NMP        = 84;
        internal static uint ECF_ID_CAT_SHIFT   = 16;
        internal static uint ECF_ID_COMP_SHIFT  = 19;
        internal static uint ECF_ID_PROD_SHIFT  = 27;
        // 
        // PD constants (sapdint.h)
        //
        internal static uint PD_TYPE_BOOL             = 34;
        internal static uint PD_TYPE_STRING           = 6;
        internal static uint PD_TYPE_SINT             = 13;        
        internal static uint PD_TYPE_UINT             = 3;
        internal static uint PD_TYPE_PTR              = 1;
        internal static uint PD_TYPE_HEXDUMP          = 4;
        internal static uint PD_TYPE_DECIMAL          = 35;
        /// <summary>
        /// This constant is not a small type code like the ones above; it is used as given.
        /// </summary>
        internal static uint PD_TYPE_NMP_CONNECTIONSTRING =  178257923;

        internal static  uint ECF_ID_PACK( uint prod, uint comp, uint cat, uint func )
        {
            // Packs the four parts into one 32-bit trace id: func in the low 16 bits, cat from bit
            // 16, comp from bit 19, prod from bit 27. The shifts repeat the values of
            // ECF_ID_CAT_SHIFT, ECF_ID_COMP_SHIFT and ECF_ID_PROD_SHIFT, so a change to one must
            // be made to the other as well. Only 3 bits lie between cat and comp and 8 between
            // comp and prod, so a wider cat or comp overlaps the next field in the OR.
            return ( func | ( cat << 16 ) | ( comp << 19 ) | ( prod << 27 ) ) ;
        }

        internal static  uint NMP_API_ID( uint fnc )
        {
            // Public API calls are tagged with the external category and internal calls with the
            // internal one, so the same function number gives two different ids. For example
            // NMP_API_ID(791) is 791 | (3 << 16) | (84 << 19) | (3 << 27) = 0x1AA30317, while
            // NMP_FNC_ID(791) has 2 in the category bits and gives 0x1AA20317.
            return ( ECF_ID_PACK( PROD_DB2, SQLT_NMP, 
                ECF_ID_CAT_EXTERNAL_API, 
                fnc ) ) ;
        } 

        internal static  uint NMP_FNC_ID( uint fnc )
        {
            // Used only by the pdFnc helpers, which trace internal steps such as the constructor,
            // and never by the public members.
            return ( ECF_ID_PACK( PROD_DB2, SQLT_NMP, 
                ECF_ID_CAT_INTERNAL_API, 
                fnc ) ) ;
        } 

        //
        // DB2 NMP trace entry points - thread entry and module probes.
        //
        // Thread probe prototypes.
        //
        internal static  void pdApiEntry(uint fnc) 
        { 
            DB2Trace.PDEntry (NMP_API_ID (fnc) ) ;
        }
        internal static  void pdApiEntry1(uint fnc, uint t1, int s1, Object d1) 
        {
            DB2Trace.PDEntry1(NMP_API_ID (fnc), t1, s1, d1 ) ; 
        }
        internal static  void pdApiEntry2(uint fnc, 
            uint t1, int s1, Object d1,
            uint t2, int s2, Object d2) 
        {
            DB2Trace.PDEntry2(NMP_API_ID (fnc), t1, s1, d1, 
                t2, s2, d2 ) ;
        }    
        internal static  void pdApiEntry3(uint fnc, 
            uint t1, int s1, Object d1,
            uint t2, int s2, Object d2,
            uint t3, int s3, Object d3) 
        {
            DB2Trace.PDEntry3(NMP_API_ID (fnc), 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3 ) ; 
        }
        internal static  void pdApiEntry4(uint fnc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4) 
        {
            DB2Trace.PDEntry4(NMP_API_ID (fnc), 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3, 
                t4, s4, d4 ) ; 
        }
        internal static  void pdApiEntry5(uint fnc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4, 
            uint t5, int s5, Object d5) 
        {
            DB2Trace.PDEntry5(NMP_API_ID (fnc), 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3, 
                t4, s4, d4, 
                t5, s5, d5 ) ; 
        }
        internal static  void pdApiEntry7(uint fnc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4, 
            uint t5, int s5, Object d5, 
            uint t6, int s6, Object d6, 
            uint t7, int s7, Object d7) 
        {
            DB2Trace.PDEntry7(NMP_API_ID (fnc), 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3, 
                t4, s4, d4, 
                t5, s5, d5, 
                t6, s6, d6, 
                t7, s7, d7 ) ; 
        }

        internal static  void pdApiExit(uint fnc) 
        { 
            ulong stopTicks=0;
            // The elapsed-time argument is always passed as zero, so exit records from these
            // helpers carry no timing.
            DB2Trace.PDExit(NMP_API_ID (fnc), 0, stopTicks) ;       
        }
        internal static  void pdApiExitRC(uint fnc, int rc) 
        { 
            ulong stopTicks=0;
            DB2Trace.PDExit(NMP_API_ID (fnc), rc, stopTicks) ; 
        }
        internal static  void pdApiExit1(uint fnc, 
            int rc, 
            uint t1, int s1, Object d1) 
        {
            ulong stopTicks=0;
            DB2Trace.PDExit1(NMP_API_ID (fnc), rc, stopTicks, t1, s1, d1) ; 
        }
        internal static  void pdApiExit2(uint fnc, 
            int rc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2) 
        {
            ulong stopTicks=0;
            DB2Trace.PDExit2(NMP_API_ID (fnc), rc, stopTicks, 
                t1, s1, d1, 
                t2, s2, d2 ) ; 
        }
        internal static  void pdApiExit3(uint fnc, 
            int rc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3) 
        {
            ulong stopTicks=0;
            DB2Trace.PDExit3(NMP_API_ID (fnc), rc, stopTicks, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3 ) ; 
        }
                      
        //
        // Module probe prototype.
        //
        internal static  void pdApiData(uint fnc, uint probe) 
        { 
            DB2Trace.PDData1(NMP_API_ID (fnc), probe,
                PD_TYPE_STRING, 0, String.Empty) ; 
        }
        internal static  void pdApiData1(uint fnc, uint probe, 
            uint t1, int s1, Object d1) 
        {
            DB2Trace.PDData1 (NMP_API_ID (fnc), probe, 
                t1, s1, d1) ;  
        }
        internal static  void pdApiData2(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2) 
        {
            DB2Trace.PDData2 (NMP_API_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2 ) ; 
        }
        internal static  void pdApiData3(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3) 
        {
            DB2Trace.PDData3 (NMP_API_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3 ) ; 
        }
        internal static  void pdApiData4(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4) 
        {
            DB2Trace.PDData4 (NMP_API_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3, 
                t4, s4, d4 ) ; 
        }
                      

        //
        // DB2 NMP trace functions - thread entry and module probes.
        //
        // Thread probe prototypes.
        //
        
            
        internal static  void pdFncEntry(uint fnc) 
        { 
            DB2Trace.PDEntry (NMP_FNC_ID (fnc) ) ; 
        }
        internal static  void pdFncEntry1(uint fnc, uint t1, int s1, Object oData1) 
        { 
            DB2Trace.PDEntry1(NMP_FNC_ID (fnc), t1,s1,oData1 ) ; 
        }
        internal static  void pdFncEntry2(uint fnc, 
            uint t1, int s1, Object oData1, 
            uint t2, int s2, Object oData2) 
        {
            DB2Trace.PDEntry2(NMP_FNC_ID (fnc), 
                t1, s1, oData1, 
                t2, s2, oData2 ) ;
        }    
        internal static  void pdFncEntry3(uint fnc, 
            uint t1, int s1, Object oData1, 
            uint t2, int s2, Object oData2, 
            uint t3, int s3, Object oData3) 
        {
            DB2Trace.PDEntry3(NMP_FNC_ID (fnc), 
                t1, s1, oData1, 
                t2, s2, oData2, 
                t3, s3, oData3 ) ; 
        }
        internal static  void pdFncEntry4(uint fnc, 
            uint t1, int s1, Object oData1, 
            uint t2, int s2, Object oData2, 
            uint t3, int s3, Object oData3, 
            uint t4, int s4, Object oData4) 
        {
            DB2Trace.PDEntry4(NMP_FNC_ID (fnc), 
                t1, s1, oData1, 
                t2, s2, oData2, 
                t3, s3, oData3, 
                t4, s4, oData4 ) ; 
        }
        internal static  void pdFncEntry5(uint fnc, 
            uint t1, int s1, Object oData1,
            uint t2, int s2, Object oData2,
            uint t3, int s3, Object oData3,
            uint t4, int s4, Object oData4,
            uint t5, int s5, Object oData5) 
        {
            DB2Trace.PDEntry5(NMP_FNC_ID (fnc), 
                t1, s1, oData1, 
                t2, s2, oData2, 
                t3, s3, oData3,
                t4, s4, oData4, 
                t5, s5, oData5 ) ; 
        }

        internal static  void pdFncExit(uint fnc) 
        { 
            ulong stopTicks=0;
            // As with the API exits, the return code is fixed at zero and the stop ticks are never
            // measured.
            DB2Trace.PDExit(NMP_FNC_ID (fnc), 0, stopTicks) ; 
        }   
        internal static  void pdFncExitRC(uint fnc, int rc) 
        { 
            ulong stopTicks=0;
            DB2Trace.PDExit(NMP_FNC_ID (fnc), rc, stopTicks) ; 
        }
        internal static  void pdFncExit1(uint fnc, 
            int rc, 
            uint t1, int s1, Object d1) 
        {
            ulong stopTicks=0;
            DB2Trace.PDExit1(NMP_FNC_ID (fnc), rc, stopTicks, t1, s1, d1) ;   
        }
        internal static  void pdFncExit2(uint fnc, 
            int rc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2) 
        {
            ulong stopTicks=0;
            DB2Trace.PDExit2(NMP_FNC_ID (fnc), rc, stopTicks, 
                t1, s1, d1, 
                t2, s2, d2 ) ;
        }
        internal static  void pdFncExit3(uint fnc, 
            int rc, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2 , 
            uint t3, int s3, Object d3) 
        {
            ulong stopTicks=0;
            DB2Trace.PDExit3(NMP_FNC_ID (fnc), rc, stopTicks, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3 ) ; 
        }         

        //
        // Module probe prototype.
        //
        internal static  void pdFncData(uint fnc, uint probe) 
        { 
            DB2Trace.PDData1(NMP_FNC_ID (fnc), probe, 
                PD_TYPE_STRING, 0, "PROBE ONLY" ) ; 
        }
        internal static  void pdFncData1(uint fnc, uint probe, 
            uint t1, int s1, Object d1) 
        {
            DB2Trace.PDData1(NMP_FNC_ID (fnc), probe, 
                t1, s1, d1) ; 
        }
        internal static  void pdFncData2(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2) 
        {
            DB2Trace.PDData2(NMP_FNC_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2) ; 
        }
        internal static  void pdFncData3(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3) 
        {
            DB2Trace.PDData3(NMP_FNC_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3) ; 
        }
        internal static  void pdFncData4(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4) 
        {
            DB2Trace.PDData4(NMP_FNC_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3, 
                t4, s4, d4) ; 
        }
        internal static  void pdFncData5(uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4, 
            uint t5, int s5, Object d5) 
        {
            DB2Trace.PDData5(NMP_FNC_ID (fnc), probe, 
                t1, s1, d1, 
                t2, s2, d2, 
                t3, s3, d3, 
                t4, s4, d4, 
                t5, s5, d5) ; 
        }         


        internal static  void pdFncStackTrace(uint fnc, uint probe )
        {
            // This uses the API id even though the method belongs to the pdFnc group, so a stack
            // trace is filed under the external category.
            DB2Trace.PDStackTrace (NMP_API_ID (fnc), probe); 
        }

        internal static void pdTraceCodePath(uint nbit) 
        { 
        }

    }
}
