namespace IBM.Data.DB2.iSeries
{
	using System;
    using System.Data;

    /// <summary>
    /// Provides utility functions for mapping database Types (iDB2DbType, DbType, DB2/400 type codes) to runtime and .NET Types.
    /// </summary>
    internal class iDB2DbTypeUtility
    {
        #region Public static methods

        /// <summary>
        /// Strips the null indicator bit from an iSeries access SQL type.
        /// </summary>
        /// <param name="sqlType">An iSeries access SQL type</param>
        /// <returns>The SQL type without the null indicator bit.</returns>
        internal static DcSqlTypes NormalizeSqlType(DcSqlTypes sqlType)
        {
            // Clears the lowest bit and any bits above 16, for example 453 & 0xFFFE = 452. Types
            // that differ only in that bit then reach the same case.
            int v = ((int)sqlType) & 0xFFFE;
            DcSqlTypes e = (DcSqlTypes)v;
            return e;
        }

        /// <summary>
        /// Maps an iSeries access SQL type to a string that shows up as a type in iSeries SQL 
        /// </summary>
        /// <param name="sqlType">An iSeries access SQL type</param>
        /// <returns>An iSeries type.</returns>
        internal static string MapSqlTypeToString(DcSqlTypes sqlType, UInt16 ccsid, uint length)
        {
            // Each mapper normalizes first, so callers may pass the raw type with the null
            // indicator bit still set.
            DcSqlTypes myType = NormalizeSqlType(sqlType);
            switch (myType)
            {
                case DcSqlTypes.CWBDC_SQLDate:
                    return iDB2DataTypeNames.DATE;

                case DcSqlTypes.CWBDC_SQLTime:
                    return iDB2DataTypeNames.TIME;

                case DcSqlTypes.CWBDC_SQLTimeStamp:
                    return iDB2DataTypeNames.TIMESTAMP;

                case DcSqlTypes.CWBDC_SQLVarDataLink:
                    return iDB2DataTypeNames.DATALINK;

                case DcSqlTypes.CWBDC_SQLBLOB:
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                    return iDB2DataTypeNames.BLOB;

                case DcSqlTypes.CWBDC_SQLCLOB:
                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                    return iDB2DataTypeNames.CLOB;

                case DcSqlTypes.CWBDC_SQLDBCLOB:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                    return iDB2DataTypeNames.DBCLOB;

                case DcSqlTypes.CWBDC_SQLVaryingString:
                case DcSqlTypes.CWBDC_SQLLongVaryingString:
                {
                    // A binary CCSID marks the column as FOR BIT DATA, so it gets the bit-data
                    // name instead of the character name.
                    if ( ccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
						return iDB2DataTypeNames.VARCHARFORBITDATA;
                    }
                    return iDB2DataTypeNames.VARCHAR;
                }

                case DcSqlTypes.CWBDC_SQLString:
                {
                    if ( ccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
						return iDB2DataTypeNames.CHARFORBITDATA;
                    }
                    return iDB2DataTypeNames.CHAR;
                }

                case DcSqlTypes.CWBDC_SQLVaryingGraphic:
                case DcSqlTypes.CWBDC_SQLLongVaryingGraphic:
                    return iDB2DataTypeNames.VARGRAPHIC;

                case DcSqlTypes.CWBDC_SQLGraphic:
                    return iDB2DataTypeNames.GRAPHIC;

                case DcSqlTypes.CWBDC_SQLFloat:
                {
                    // Only a 4-byte float is REAL; every other length, not just 8, is reported as
                    // DOUBLE.
                    if ( length == 4 )
                    {
                        return iDB2DataTypeNames.REAL;
                    }
                    return iDB2DataTypeNames.DOUBLE;
                }

                case DcSqlTypes.CWBDC_SQLDecFloat:
                {
                    // Only an 8-byte length gives DECFLOAT16; every other length is reported as
                    // DECFLOAT34.
                    if ( length == 8 )
                    {
                        return iDB2DataTypeNames.DECFLOAT16;
                    }
                    return iDB2DataTypeNames.DECFLOAT34;
                }

                case DcSqlTypes.CWBDC_SQLPacked:
                    return iDB2DataTypeNames.DECIMAL;

                case DcSqlTypes.CWBDC_SQLZoned:
                    return iDB2DataTypeNames.NUMERIC;

                case DcSqlTypes.CWBDC_SQLBigInt:
                    return iDB2DataTypeNames.BIGINT;

                case DcSqlTypes.CWBDC_SQLLargeInt:
                    return iDB2DataTypeNames.INTEGER;

                case DcSqlTypes.CWBDC_SQLSmallInt:
                    return iDB2DataTypeNames.SMALLINT;

                case DcSqlTypes.CWBDC_SQLRowId:
                    return iDB2DataTypeNames.ROWID;

                case DcSqlTypes.CWBDC_SQLVaryingBinary:
                    return iDB2DataTypeNames.VARBINARY;

                case DcSqlTypes.CWBDC_SQLBinary:
                    return iDB2DataTypeNames.BINARY;

				// For XML only the locator form is handled. A non-locator XML code would fall to
				// the default case and throw.
				case DcSqlTypes.CWBDC_SQLXMLLocator:
					return iDB2DataTypeNames.XML;

                case DcSqlTypes.CWBDC_SQLBoolean:
                    return iDB2DataTypeNames.BOOLEAN;

                // An unknown type is logged with both the raw and the normalized code, then throws
                // InvalidCastException rather than returning a fallback name.
                default:
                    if ( iDB2Trace.Logging )
                    {
                        string myMessage = "iDB2DbTypeUtility.MapSqlTypeToString - Cannot map SQL type " + sqlType.ToString() + " to DcType " + myType.ToString() + ".";
                        iDB2Trace.Log ( myMessage );

                    }
                    throw new InvalidCastException( MPResourceManager.UnsupportedDataType );
            }
        }

        
        /// <summary>
        /// These names are the SQL type text returned by MapSqlTypeToString, including the two-word
        /// FOR BIT DATA forms.
        /// </summary>
        internal class iDB2DataTypeNames
        {
            /// <summary>
            /// Constant for "BIGINT", the string that represents a BIGINT data type.
            /// </summary>
            internal const string BIGINT = "BIGINT";

            /// <summary>
            /// Constant for "BINARY", the string that represents a BINARY data type.
            /// </summary>
            internal const string BINARY = "BINARY";

            /// <summary>
            /// Constant for "BLOB", the string that represents a BLOB data type.
            /// </summary>
            internal const string BLOB = "BLOB";

            /// <summary>
            /// Constant for "BOOLEAN", the string that represents a BOOLEAN data type.
            /// </summary>
            internal const string BOOLEAN = "BOOLEAN";

            /// <summary>
            /// Constant for "CHAR", the string that represents a CHAR data type.
            /// </summary>
            internal const string CHAR = "CHAR";

            /// <summary>
            /// Constant for "CHAR FOR BIT DATA", the string that represents a CHAR FOR BIT DATA data type.
            /// </summary>
            internal const string CHARFORBITDATA = "CHAR FOR BIT DATA";

            /// <summary>
            /// Constant for "CLOB", the string that represents a CLOB data type.
            /// </summary>
            internal const string CLOB = "CLOB";

            /// <summary>
            /// Constant for "DATALINK", the string that represents a DATALINK data type.
            /// </summary>
            internal const string DATALINK = "DATALINK";

            /// <summary>
            /// Constant for "DATE", the string that represents a DATE data type.
            /// </summary>
            internal const string DATE = "DATE";

            /// <summary>
            /// Constant for "DBCLOB", the string that represents a DBCLOB data type.
            /// </summary>
            internal const string DBCLOB = "DBCLOB";

            /// <summary>
            /// Constant for "DECFLOAT16", the string that represents a DECFLOAT16 data type.
            /// </summary>
            internal const string DECFLOAT16 = "DECFLOAT16";

            /// <summary>
            /// Constant for "DECFLOAT34", the string that represents a DECFLOAT34 data type.
            /// </summary>
            internal const string DECFLOAT34 = "DECFLOAT34";

            /// <summary>
            /// Constant for "DECIMAL", the string that represents a DECIMAL data type.
            /// </summary>
            internal const string DECIMAL = "DECIMAL";

            /// <summary>
            /// Constant for "DOUBLE", the string that represents a DOUBLE data type.
            /// </summary>
            internal const string DOUBLE = "DOUBLE";

            /// <summary>
            /// Constant for "GRAPHIC", the string that represents a GRAPHIC data type.
            /// </summary>
            internal const string GRAPHIC = "GRAPHIC";

            /// <summary>
            /// Constant for "INTEGER", the string that represents a INTEGER data type.
            /// </summary>
            internal const string INTEGER = "INTEGER";

            /// <summary>
            /// Constant for "NUMERIC", the string that represents a NUMERIC data type.
            /// </summary>
            internal const string NUMERIC = "NUMERIC";

            /// <summary>
            /// Constant for "REAL", the string that represents a REAL data type.
            /// </summary>
            internal const string REAL = "REAL";

            /// <summary>
            /// Constant for "ROWID", the string that represents a ROWID data type.
            /// </summary>
            internal const string ROWID = "ROWID";

            /// <summary>
            /// Constant for "SMALLINT", the string that represents a SMALLINT data type.
            /// </summary>
            internal const string SMALLINT = "SMALLINT";

            /// <summary>
            /// Constant for "TIME", the string that represents a TIME data type.
            /// </summary>
            internal const string TIME = "TIME";

            /// <summary>
            /// Constant for "TIMESTAMP", the string that represents a TIMESTAMP data type.
            /// </summary>
            internal const string TIMESTAMP = "TIMESTAMP";

            /// <summary>
            /// Constant for "VARBINARY", the string that represents a VARBINARY data type.
            /// </summary>
            internal const string VARBINARY = "VARBINARY";

            /// <summary>
            /// Constant for "VARCHAR", the string that represents a VARCHAR data type.
            /// </summary>
            internal const string VARCHAR = "VARCHAR";

            /// <summary>
            /// Constant for "VARCHAR FOR BIT DATA", the string that represents a VARCHAR FOR BIT DATA data type.
            /// </summary>
            internal const string VARCHARFORBITDATA = "VARCHAR FOR BIT DATA";

            /// <summary>
            /// Constant for "VARGRAPHIC", the string that represents a VARGRAPHIC data type.
            /// </summary>
            internal const string VARGRAPHIC = "VARGRAPHIC";

			/// <summary>
			/// Constant for "XML", the string that represents a XML data type.
			/// </summary>
			internal const string XML = "XML";
		}

        /// <summary>
        /// Maps an iSeries access SQL type to a runtime Type
        /// </summary>
        /// <param name="cn">An iDB2Connection object (used to fetch the conversion flags).</param>
        /// <param name="sqlType">An iSeries access SQL type</param>
        /// <returns>A runtime Type.</returns>
        internal static Type MapSQLTypeToDotNetType ( iDB2Connection cn, DcSqlTypes sqlType, UInt16 colccsid, uint length )
        {
            // cn is read only in the date/time, character and decimal cases, so the other cases
            // work even when cn is null.
            DcSqlTypes myType = NormalizeSqlType(sqlType);
            switch ( myType )
            {
                case DcSqlTypes.CWBDC_SQLDate:
                case DcSqlTypes.CWBDC_SQLTime:
                case DcSqlTypes.CWBDC_SQLTimeStamp:
                {
                    // DateTimeAsString on the connection turns all three temporal types into
                    // strings together.
                    if ( !cn.DateTimeAsString )
                    {
                        return typeof ( System.DateTime );
                    }
                    else
                    {
                        // If the DateTimeAsString flag is set, then all datetimes will come
                        // through as strings, regardless of underlying data type.
                        return typeof ( System.String );
                    }
                }
                
                case DcSqlTypes.CWBDC_SQLLongVaryingString:
                {
                    // Long varying character strings folded to VARCHAR.
                    if ( ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                         &&
                         ( !cn.CharBitDataAsString ) )
                    {
                        return typeof ( System.Byte [] );
                    }
                    else
                    {
                        return typeof ( System.String );
                    }
                }

                case DcSqlTypes.CWBDC_SQLVaryingString:
                {
                    if ( ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                         &&
                         ( !cn.CharBitDataAsString ) )
                    {
                        return typeof ( System.Byte [] );
                    }
                    else
                    {
                        return typeof ( System.String );
                    }
				}

				case DcSqlTypes.CWBDC_SQLString:
				{
					if ( ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
					     &&
					     ( !cn.CharBitDataAsString ) )
					{
						return typeof ( System.Byte [] );
					}
					else
					{
						return typeof ( System.String );
					}
				}

				// Character and graphic data comes through as text.
				case DcSqlTypes.CWBDC_SQLVarDataLink:
                case DcSqlTypes.CWBDC_SQLCLOB:
                case DcSqlTypes.CWBDC_SQLDBCLOB:
                case DcSqlTypes.CWBDC_SQLVaryingGraphic:
                case DcSqlTypes.CWBDC_SQLGraphic:
                case DcSqlTypes.CWBDC_SQLLongVaryingGraphic:
                {
                    return typeof ( System.String );
                }

                // LOB locators for character data and XML are still reported as String, the type
                // of the value after it is read through the locator.
                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                case DcSqlTypes.CWBDC_SQLXMLLocator:
                    return typeof ( System.String );

                case DcSqlTypes.CWBDC_SQLFloat:
                {
                    // Same length rule as the name mapping: 4 bytes is Single, anything else is
                    // Double.
                    if ( length == 4 )
                    {
                        // This is single precision
                        return typeof ( System.Single );
                    }
                    else
                    {
                        // This is double precision
                        return typeof ( System.Double );
                    }
                }

                case DcSqlTypes.CWBDC_SQLPacked:
                case DcSqlTypes.CWBDC_SQLZoned:
                case DcSqlTypes.CWBDC_SQLDecFloat:
                {
                    // DecFloat follows the same DecNumericAsString switch as packed and zoned, and
                    // is reported as Decimal even though its range is wider.
                    if ( !cn.DecNumericAsString )
                    {
                        return typeof ( System.Decimal );
                    }
                    else  // As string context
                    {
                        return typeof ( System.String );
                    }
                }

                case DcSqlTypes.CWBDC_SQLBigInt:
                {
                    return typeof( System.Int64 );
                }

                case DcSqlTypes.CWBDC_SQLLargeInt:
                {
                    return typeof( System.Int32);
                }

                case DcSqlTypes.CWBDC_SQLSmallInt:
                {
                    return typeof( System.Int16 );
                }

                case DcSqlTypes.CWBDC_SQLBoolean:
                {
                    return typeof ( System.Boolean );
                }

                case DcSqlTypes.CWBDC_SQLRowId:
                {
                    return typeof (System.Byte []);
                }

                case DcSqlTypes.CWBDC_SQLBLOB:
                {
                    return typeof ( System.Byte [] );
                }

                case DcSqlTypes.CWBDC_SQLVaryingBinary:
                {
                    return typeof ( System.Byte [] );
                }

                case DcSqlTypes.CWBDC_SQLBinary:
                {
                    return typeof ( System.Byte [] );
                }

                // A BLOB locator reports byte[], the same as an inline BLOB.
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                {
                    return typeof ( System.Byte [] );
                }

                default:
                {
                    if ( iDB2Trace.Logging )
                    {
                        iDB2Trace.Log ( "iDB2DbTypeUtility.MapSQLTypeToDotNetType "
                                        +
                                        "Not supported Sql Type - " + myType.ToString () ); 
                    }
                    throw new InvalidCastException ( MPResourceManager.UnsupportedDataType );
                }
			}
        }

        /// <summary>
        /// Maps an iSeries SQL type to a DcPcTypes.  If the underlying type is a LOB locator, the
        /// locator handle is mapped as a long.
        /// </summary>
        /// <param name="sqlType">An iSeries access SQL type.</param>
        /// <param name="colccsid">The column CCSID.</param>
        /// <param name="length">The column length.</param>
        /// <returns>A Runtime PC type.</returns>
        internal static DcPcTypes MapSQLTypeToDCPCType ( DcSqlTypes sqlType, UInt16 colccsid, uint length )
        {
            // This is the client buffer type used for binding. It does not depend on the
            // connection's string flags, unlike MapSQLTypeToDotNetType.
            DcSqlTypes myType = NormalizeSqlType(sqlType);
            switch( myType )
            {
                // Date/Time data always is retrieved as character data.
                // Datalinks will come back in character format since we need
                // to bind as data type zero.
                case DcSqlTypes.CWBDC_SQLDate:
                case DcSqlTypes.CWBDC_SQLTime:
                case DcSqlTypes.CWBDC_SQLTimeStamp:
                case DcSqlTypes.CWBDC_SQLVarDataLink:

				// G/DBCS data will be retrieved in character format.
				case DcSqlTypes.CWBDC_SQLCLOB:
                case DcSqlTypes.CWBDC_SQLDBCLOB:
                case DcSqlTypes.CWBDC_SQLVaryingGraphic:
                case DcSqlTypes.CWBDC_SQLGraphic:
                case DcSqlTypes.CWBDC_SQLLongVaryingGraphic:
                {
                    // Temporal, datalink, CLOB and graphic data are all fetched as wide characters
                    // and converted afterwards.
                    return DcPcTypes.CWBDC_C_WCHAR;
                }

                // Character field retrieval will typically
                // come through as character data, unless the field is
                // binary (FOR BIT DATA).
                case DcSqlTypes.CWBDC_SQLLongVaryingString:
                case DcSqlTypes.CWBDC_SQLVaryingString:
                case DcSqlTypes.CWBDC_SQLString:
                {
                    // Binary CCSID is fetched as raw bytes, so no character conversion is applied
                    // to FOR BIT DATA columns.
                    if ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
                        return DcPcTypes.CWBDC_C_BINARY;
                    }
                    else
                    {
                        return DcPcTypes.CWBDC_C_WCHAR;
                    }
                }

                ////////////////////////////////////
                // Binary data semantics.

                case DcSqlTypes.CWBDC_SQLRowId:
                {
                    return DcPcTypes.CWBDC_C_BINARY;
                }

                ////////////////////////////////////
                // Numeric data semantics.

                case DcSqlTypes.CWBDC_SQLFloat:
                {
                    if ( length == 4 )
                    {
                        // Single preceision float
                        return DcPcTypes.CWBDC_C_FLOAT;
                    }
                    else
                    {
                        // Double preceision float
                        return DcPcTypes.CWBDC_C_DOUBLE;
                    }
                }
                
                case DcSqlTypes.CWBDC_SQLPacked:
                case DcSqlTypes.CWBDC_SQLZoned:
                case DcSqlTypes.CWBDC_SQLDecFloat:
                {
                    // Decimal-family values are fetched as text, so they do not pass through a
                    // binary float on the client. The .NET-type mapping then chooses whether the
                    // caller sees Decimal or String.
                    return DcPcTypes.CWBDC_C_WCHAR;
                }

                case DcSqlTypes.CWBDC_SQLBigInt:
                {
                    return DcPcTypes.CWBDC_C_BIGINT;
                }

                case DcSqlTypes.CWBDC_SQLLargeInt:
				// Locators share the LONG buffer type with INTEGER, because the bound value is the
				// locator handle rather than the LOB data.
				case DcSqlTypes.CWBDC_SQLBLOBLocator:
                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                case DcSqlTypes.CWBDC_SQLXMLLocator:
                {
                    return DcPcTypes.CWBDC_C_LONG;
                }

                case DcSqlTypes.CWBDC_SQLSmallInt:
                {
                    return DcPcTypes.CWBDC_C_SHORT;
                }

                ///////////////////////////////////////
                // Boolean

                case DcSqlTypes.CWBDC_SQLBoolean:
                {
                    return DcPcTypes.CWBDC_C_BOOLEAN;
                }

                ////////////////////////////////////
                // Binary data semantics.

                case DcSqlTypes.CWBDC_SQLBLOB:
                case DcSqlTypes.CWBDC_SQLVaryingBinary:
                case DcSqlTypes.CWBDC_SQLBinary:
                {
                    return DcPcTypes.CWBDC_C_BINARY;
                }

                default:
                {
                    if ( iDB2Trace.Logging )
                    {
                        iDB2Trace.Log ( "iDB2DbTypeUtility.MapSQLTypeToDCPCType "
                                        +
                                        "Not supported Sql Type - " + myType.ToString () ); 
                    }
                    throw new InvalidCastException ( MPResourceManager.UnsupportedDataType );
                }
            }
        }

        /// <summary>
        /// Maps an iSeries access SQL type to an iSeries data access object.
        /// </summary>
        /// <param name="sqlType">An iSeries access SQL type</param>
        /// <returns>A matching iSeries access data access object.</returns>
        internal static Type MapSQLTypeToType ( DcSqlTypes sqlType, UInt16 colccsid, uint length )
        {
            // Returns the provider value type for a column. Binary CCSID selects the BitData
            // variants, and the length selects between Real/Double and DecFloat16/DecFloat34,
            // using the same rules as the name mapping.
            DcSqlTypes myType = NormalizeSqlType(sqlType);
            switch ( myType )
            {
                case DcSqlTypes.CWBDC_SQLDate:
                {
                    return typeof ( iDB2Date );
                }

                case DcSqlTypes.CWBDC_SQLTime:
                {
                    return typeof ( iDB2Time );
                }

                case DcSqlTypes.CWBDC_SQLTimeStamp:
                {
                    return typeof ( iDB2TimeStamp );
                }

                case DcSqlTypes.CWBDC_SQLString:
                {
                    if ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
                        return typeof ( iDB2CharBitData );
                    }
                    else
                    {
                        return typeof ( iDB2Char );
                    }
                }

                case DcSqlTypes.CWBDC_SQLVaryingString:
                case DcSqlTypes.CWBDC_SQLLongVaryingString:
                {
                    if ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
                        return typeof ( iDB2VarCharBitData );
                    }
                    else
                    {
                        return typeof ( iDB2VarChar );
                    }
                }

                case DcSqlTypes.CWBDC_SQLGraphic:
                {
                    return typeof ( iDB2Graphic );
                }

                case DcSqlTypes.CWBDC_SQLVaryingGraphic:
                case DcSqlTypes.CWBDC_SQLLongVaryingGraphic:
                {
                    return typeof ( iDB2VarGraphic );
                }

                case DcSqlTypes.CWBDC_SQLFloat:
                {
                    if ( length == 4 )
                    {
                        // Single preceision float
                        return typeof ( iDB2Real );
                    }
                    else
                    {
                        // Double preceision float
                        return typeof ( iDB2Double );
                    }
                }

                case DcSqlTypes.CWBDC_SQLPacked:
                {
                    return typeof ( iDB2Decimal );
                }

                case DcSqlTypes.CWBDC_SQLZoned:
                {
                    return typeof ( iDB2Numeric );
                }

                case DcSqlTypes.CWBDC_SQLDecFloat:
                {
                    if ( length == 8 )
                    {
                        return typeof ( iDB2DecFloat16);
                    }
                    return typeof ( iDB2DecFloat34 );
                }

                case DcSqlTypes.CWBDC_SQLBigInt:
                {
                    return typeof( iDB2BigInt );
                }

                case DcSqlTypes.CWBDC_SQLLargeInt:
                {
                    return typeof( iDB2Integer );
                }

                case DcSqlTypes.CWBDC_SQLSmallInt:
                {
                    return typeof( iDB2SmallInt );
                }

                case DcSqlTypes.CWBDC_SQLBoolean:
                {
                    return typeof ( iDB2Boolean );
                }

                case DcSqlTypes.CWBDC_SQLRowId:
                {
                    return typeof (iDB2Rowid);
                }

                case DcSqlTypes.CWBDC_SQLVaryingBinary:
                {
                    return typeof ( iDB2VarBinary );
                }

                case DcSqlTypes.CWBDC_SQLBinary:
                {
                    return typeof ( iDB2Binary );
                }

                // Locator and inline forms of each LOB map to the same provider type.
                case DcSqlTypes.CWBDC_SQLBLOB:
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                {
                    return typeof ( iDB2Blob );
                }

                case DcSqlTypes.CWBDC_SQLCLOB:
                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                {
                    return typeof ( iDB2Clob );
                }

                case DcSqlTypes.CWBDC_SQLDBCLOB:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                {
                    return typeof ( iDB2DbClob );
                }

				case DcSqlTypes.CWBDC_SQLXMLLocator:
					return typeof ( iDB2Xml );

				case DcSqlTypes.CWBDC_SQLVarDataLink:
                {
                    return typeof ( iDB2DataLink );
                }

                default:
                {
                    if ( iDB2Trace.Logging )
                    {
                        iDB2Trace.Log ( "iDB2DbTypeUtility.MapSQLTypeToType "
                                        +
                                        "Not supported Sql Type - " + myType.ToString () ); 
                    }
                    throw new InvalidCastException ( MPResourceManager.UnsupportedDataType );
                }
            }
        }

        /// <summary>
        /// Maps an iSeries access SQL type to an iSeries type
        /// </summary>
        /// <param name="sqlType">An iSeries access SQL type</param>
        /// <returns>An iSeries type.</returns>
        internal static iDB2DbType MapSQLTypeToiDB2DbType ( DcSqlTypes sqlType, UInt16 colccsid, uint length )
        {
            // Kept in step with MapSQLTypeToType: each SQL type here has a matching iDB2DbType for
            // the provider class chosen there.
            DcSqlTypes myType = NormalizeSqlType(sqlType);
            switch ( myType )
            {
                case DcSqlTypes.CWBDC_SQLDate:
                    return iDB2DbType.iDB2Date;

                case DcSqlTypes.CWBDC_SQLTime:
                    return iDB2DbType.iDB2Time;

                case DcSqlTypes.CWBDC_SQLTimeStamp:
                    return iDB2DbType.iDB2TimeStamp;

                case DcSqlTypes.CWBDC_SQLString:
                {
                    if ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
                        return iDB2DbType.iDB2CharBitData;
                    }
                    else
                    {
                        return iDB2DbType.iDB2Char;
                    }
                }

                case DcSqlTypes.CWBDC_SQLVaryingString:
                case DcSqlTypes.CWBDC_SQLLongVaryingString:
                {
                    if ( colccsid == (UInt16) DcCCSID.CWBDC_CCSID_BINARY )
                    {
                        return iDB2DbType.iDB2VarCharBitData;
                    }
                    else
                    {
                        return iDB2DbType.iDB2VarChar;
                    }
                }

                case DcSqlTypes.CWBDC_SQLGraphic:
                    return iDB2DbType.iDB2Graphic;

                case DcSqlTypes.CWBDC_SQLVaryingGraphic:
                case DcSqlTypes.CWBDC_SQLLongVaryingGraphic:
                    return iDB2DbType.iDB2VarGraphic;

            	case DcSqlTypes.CWBDC_SQLFloat:
                {
                    if ( length == 4 )
                    {
                        // Single preceision float
                        return iDB2DbType.iDB2Real;
                    }
                    else
                    {
                        // Double preceision float
                        return iDB2DbType.iDB2Double;
                    }
                }

                case DcSqlTypes.CWBDC_SQLDecFloat:
                {
                    if ( length == 8 )
                    {
                        return iDB2DbType.iDB2DecFloat16;
                    }
                    return iDB2DbType.iDB2DecFloat34;
                }

                case DcSqlTypes.CWBDC_SQLPacked:
                    return iDB2DbType.iDB2Decimal; 

                case DcSqlTypes.CWBDC_SQLZoned:
                    return iDB2DbType.iDB2Numeric;

                case DcSqlTypes.CWBDC_SQLBigInt:
                    return iDB2DbType.iDB2BigInt;

                case DcSqlTypes.CWBDC_SQLLargeInt:
                    return iDB2DbType.iDB2Integer;

                case DcSqlTypes.CWBDC_SQLSmallInt:
                    return iDB2DbType.iDB2SmallInt;

                case DcSqlTypes.CWBDC_SQLBoolean:
                    return iDB2DbType.iDB2Boolean;

                case DcSqlTypes.CWBDC_SQLRowId:
                    return iDB2DbType.iDB2Rowid;

                case DcSqlTypes.CWBDC_SQLVaryingBinary:
                    return iDB2DbType.iDB2VarBinary;

                case DcSqlTypes.CWBDC_SQLBinary:
                    return iDB2DbType.iDB2Binary;

                case DcSqlTypes.CWBDC_SQLBLOB:
                case DcSqlTypes.CWBDC_SQLBLOBLocator:
                    return iDB2DbType.iDB2Blob;

                case DcSqlTypes.CWBDC_SQLCLOB:
                case DcSqlTypes.CWBDC_SQLCLOBLocator:
                    return iDB2DbType.iDB2Clob;

                case DcSqlTypes.CWBDC_SQLDBCLOB:
                case DcSqlTypes.CWBDC_SQLDBCLOBLocator:
                    return iDB2DbType.iDB2DbClob;

                case DcSqlTypes.CWBDC_SQLVarDataLink:
                    return iDB2DbType.iDB2DataLink;

				case DcSqlTypes.CWBDC_SQLXMLLocator:
					return iDB2DbType.iDB2Xml;

				default:
                    if ( iDB2Trace.Logging )
                    {
                        iDB2Trace.Log ( "iDB2DbTypeUtility.MapSQLTypeToiDB2DbType "
                                        +
                                        "Not supported Sql Type - " + myType.ToString () ); 
                    }
                    throw new InvalidCastException ( MPResourceManager.UnsupportedDataType );
            }
        }

        /// <summary>
        /// Maps an DbType type to an iSeries data access object.
        /// </summary>
        /// <param name="dbType">A .NET DbType</param>
        /// <returns>A matching iSeries data access object.</returns>
        internal static iDB2DbType MapDbTypeToiDB2DbType ( DbType dbType )
        {
            // Maps caller parameter types to server types. The mapping is not reversible:
            // Currency, Object, unsigned integers, Byte, SByte and Guid all collapse into types
            // that map back differently.
            switch ( dbType )
            {
                case DbType.Date:
                {
                    return iDB2DbType.iDB2Date;
                }

                case DbType.Time:
                {
                    return iDB2DbType.iDB2Time;
                }

                case DbType.DateTime:
                {
                    return iDB2DbType.iDB2TimeStamp;
                }

                // Ansi types map to CHAR/VARCHAR; the plain String types map to
                // GRAPHIC/VARGRAPHIC.
                case DbType.AnsiStringFixedLength:
                {
                    return iDB2DbType.iDB2Char;
                }

                case DbType.AnsiString:
                {
                    return iDB2DbType.iDB2VarChar;
                }

                case DbType.StringFixedLength:
                {
                    return iDB2DbType.iDB2Graphic;
                }

                case DbType.String:
                // Object has no natural server type and is sent as VARGRAPHIC.
                case DbType.Object:
                {
                    return iDB2DbType.iDB2VarGraphic;
                }

                case DbType.Single:
                {
                    return iDB2DbType.iDB2Real;
                }

                case DbType.Currency:
                case DbType.Decimal:
                {
                    return iDB2DbType.iDB2Decimal;
                }

                case DbType.Double:
                {
                    return iDB2DbType.iDB2Double;
                }

                // Each unsigned type maps to the signed server integer of the same width; no wider
                // type is chosen.
                case DbType.UInt64:
                case DbType.Int64:
                {
                    return iDB2DbType.iDB2BigInt;
                }

                case DbType.UInt32:
                case DbType.Int32:
                {
                    return iDB2DbType.iDB2Integer;
                }

                case DbType.UInt16:
                case DbType.Int16:
                {
                    return iDB2DbType.iDB2SmallInt;
                }

                case DbType.Boolean:
                {
                    return iDB2DbType.iDB2Boolean;
                }

                case DbType.SByte:
                case DbType.Byte:
                // Byte, SByte and Guid all go to fixed-length BINARY.
                case DbType.Guid:
                {
                    return iDB2DbType.iDB2Binary;
                }

                case DbType.Binary:
                {
                    return iDB2DbType.iDB2VarBinary;
                }

	            case DbType.Xml:
	            {
		            return iDB2DbType.iDB2Xml;
	            }

	            default:
                {
                    if ( iDB2Trace.Logging )
                    {
                        iDB2Trace.Log ( "iDB2DbTypeUtility.MapDbTypeToiDB2DbType "
                                        +
                                        "Not supported DbType - " + dbType.ToString() ); 
                    }
                    throw new InvalidCastException ( MPResourceManager.UnsupportedDataType );
                }
            }
        }

        /// <summary>
        /// Maps an iSeries data access object to a .NET DbType.
        /// </summary>
        /// <param name="theiDB2Type">An iSeries access object</param>
        /// <returns>A .NET DbType.</returns>
        internal static DbType MapiDB2DbTypeToDbType ( iDB2DbType theiDB2Type )
        {
            // Reverse mapping used for DbType. Several provider types share one DbType, so
            // converting DbType back does not restore the original provider type.
            switch ( theiDB2Type )
            {
                case iDB2DbType.iDB2Date:
                {
                    return DbType.Date;
                }

                case iDB2DbType.iDB2Time:
                {
                    return DbType.Time;
                }

                case iDB2DbType.iDB2TimeStamp:
                {
                    return DbType.DateTime;
                }

                case iDB2DbType.iDB2Char:
                {
                    return DbType.AnsiStringFixedLength;
                }

				// DataLink and CLOB report AnsiString; DBCLOB reports String, in line with its
				// graphic encoding.
				case iDB2DbType.iDB2DataLink:
                case iDB2DbType.iDB2Clob:
                case iDB2DbType.iDB2VarChar:
                {
                    return DbType.AnsiString;
                }

                case iDB2DbType.iDB2Graphic:
                {
                    return DbType.StringFixedLength;
                }

                case iDB2DbType.iDB2DbClob:
                case iDB2DbType.iDB2VarGraphic:
                {
                    return DbType.String;
                }

                case iDB2DbType.iDB2Real:
                {
                    return DbType.Single;
                }

                case iDB2DbType.iDB2Numeric:
                case iDB2DbType.iDB2Decimal:
                // Both DECFLOAT sizes report DbType.Decimal even though the values can go beyond
                // the range of System.Decimal.
                case iDB2DbType.iDB2DecFloat16:
                case iDB2DbType.iDB2DecFloat34:
                {
                    return DbType.Decimal;
                }

                case iDB2DbType.iDB2Double:
                {
                    return DbType.Double;
                }

                case iDB2DbType.iDB2BigInt:
                {
                    return DbType.Int64;
                }

                case iDB2DbType.iDB2Integer:
                {
                    return DbType.Int32;
                }

                case iDB2DbType.iDB2SmallInt:
                {
                    return DbType.Int16;
                }

                case iDB2DbType.iDB2Boolean:
                {
                    return DbType.Boolean;
                }

                // Bit-data character types report Binary, matching their byte[] values when
                // CharBitDataAsString is off.
                case iDB2DbType.iDB2CharBitData:
                case iDB2DbType.iDB2VarCharBitData:
                case iDB2DbType.iDB2Rowid:
                case iDB2DbType.iDB2Binary:
                case iDB2DbType.iDB2VarBinary:
                case iDB2DbType.iDB2Blob:
                {
                    return DbType.Binary;
                }

	            case iDB2DbType.iDB2Xml:
	            {
		            return DbType.Xml;
	            }

				default:
                {
                    if ( iDB2Trace.Logging )
                    {
                        iDB2Trace.Log ( "iDB2DbTypeUtility.MapiDB2DbTypeToDbType "
                                        +
                                        "Not supported iDB2DbType - " + theiDB2Type.ToString() ); 
                    }
                    throw new InvalidCastException ( MPResourceManager.UnsupportedDataType );
                }
            }
        }
        #endregion
    }
}
