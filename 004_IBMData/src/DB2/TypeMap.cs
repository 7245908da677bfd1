/*
 * Maps between the provider's type vocabularies (DB2Type, ADO.NET DbType, DDTypes codes, CLI
 * SQL_TYPE codes, CLR types and runtime values) by returning one of a fixed set of immutable
 * TypeMap instances. Each instance bundles the names, codes, CLR type and buffer and column sizes
 * that describe one DB2 type for column and parameter binding. The From* lookups are switch tables
 * that throw for inputs they do not list. FromValue also reports a byte length through its ref
 * parameter, using -1 for null values and -2 for values whose length is not known up front.
 * GetTypeName renders a type name such as VARCHAR(100) from a chosen map, and UpgradeSignedType
 * swaps a map for a wider one when an unsigned attribute is set.
 */
using System;
using System.Data;
using DB2Types = IBM.Data.DB2Types;
using System.Xml;

namespace IBM.Data.DB2
{
    /// <summary>
    /// The class is sealed and its constructor is private, so the only instances are the static
    /// readonly fields at the end of the class. Every lookup returns one of those shared objects,
    /// and all their fields are readonly.
    /// </summary>
    internal sealed class TypeMap
    {
        // members
        internal readonly String _db2TypeName;
        /// <summary>
        /// Several maps share one DB2Type (_SmallInt, _USmallInt and _Boolean all use SmallInt), so
        /// this value alone does not identify a map; GetTypeName switches on it.
        /// </summary>
        internal readonly DB2Type _db2Type;
        internal readonly DbType _dbType;
        /// <summary>
        /// Column-side DD code. It differs from _inputDDtype in _Char, _VarChar, _LongVarChar,
        /// _CharForBit, _Graphic, _Clob and _DB2Decimal, whose input side uses a DBCS or VBYTES
        /// code; in the other maps both hold the same code.
        /// </summary>
        internal readonly DDTypes _ddType;
        internal readonly DDTypes _inputDDtype;
        internal readonly CTypes _cType;
        /// <summary>
        /// Not always the natural match for the binding: _Real370 carries System.Single but binds
        /// as an 8-byte DOUBLE, and _Xml carries string while its DbType is Binary.
        /// </summary>
        internal readonly System.Type _type;

        /// <summary>
        /// In the table below this is true only for _Date, _Time, _Timestamp and _Char.
        /// </summary>
        internal readonly bool _isConvert;

        // OTHER INFO FOR BIND COL (SQLBindCol)
        internal readonly DB232.SQL_TYPE _sql_type;
        internal readonly DB232.SQL_C _sql_c;

        // USED BY SQLBindParameter
        internal readonly DB232.SQL_C _param_sql_c;
        /// <summary>
        /// Fixed byte sizes for fixed-width types: 2 for SMALLINT, 4 for INT and REAL, 8 for BIGINT
        /// and DOUBLE, 6 for DATE and TIME, 16 for DECIMAL and TIMESTAMP, 40 for ROWID and 1 for
        /// _Byte. Length-dependent types hold -1.
        /// </summary>
        internal readonly int _bufferSize;
        /// <summary>
        /// Display widths such as 5, 10 and 19 for the integer types, 31 for DECIMAL and 10, 8 and
        /// 26 for DATE, TIME and TIMESTAMP; -1 for length-dependent types and -2 for _Xml.
        /// </summary>
        internal readonly int _columnSize;

        internal readonly bool _signType; // Indicates wether or not the type can be signed or unsigned. In case it isn't the Signed/Unsigned property has to be disabled.

        // constructor
        private TypeMap(String db2TypeName, DB2Type db2Type, DbType dbType, DDTypes ddType, DDTypes inputDDtype, CTypes cType, System.Type type, bool bConvert, DB232.SQL_TYPE sql_type, DB232.SQL_C sql_c, DB232.SQL_C param_sql_c, int bsize, int csize, bool signType)
        {
            // Stores each argument unchanged, with no checks; the static field initializers are
            // the only callers.
            _db2TypeName = db2TypeName;
            _db2Type = db2Type;
            _dbType = dbType;
            _ddType = ddType;
            _inputDDtype = inputDDtype;
            _cType = cType;
            _type = type;

            _isConvert = bConvert;

            _sql_type = sql_type;
            _sql_c = sql_c;
            _param_sql_c = param_sql_c;

            _bufferSize = bsize;
            _columnSize = csize;
            _signType = signType;
        }

        #region static methods
        /// <summary>
        /// Some DB2Type values share a map: Double and Float both give _Double, and Decimal and
        /// Numeric both give _Decimal. DecimalFloat always gives the 34-digit map; within this
        /// class the 16-digit map is reached only through FromDDType and FromValue.
        /// </summary>
        internal static TypeMap FromDB2Type(DB2Type db2Type)
        {
            switch (db2Type)
            {
                case DB2Type.SmallInt: return TypeMap._SmallInt;
                case DB2Type.Integer: return TypeMap._Integer;
                case DB2Type.BigInt: return TypeMap._BigInt;
                case DB2Type.Real: return TypeMap._Real;
                case DB2Type.Double:
                case DB2Type.Float: return TypeMap._Double;
                case DB2Type.Real370: return TypeMap._Real370;
                case DB2Type.Decimal:
                case DB2Type.Numeric: return TypeMap._Decimal;
                case DB2Type.DecimalFloat: return TypeMap._DecimalFloat34;
                case DB2Type.Date: return TypeMap._Date;
                case DB2Type.Time: return TypeMap._Time;
                case DB2Type.Timestamp: return TypeMap._Timestamp;
                case DB2Type.Char: return TypeMap._Char;
                case DB2Type.VarChar: return TypeMap._VarChar;
                case DB2Type.LongVarChar: return TypeMap._LongVarChar;
                case DB2Type.Binary: return TypeMap._CharForBit; // binary type is CHAR FOR BIT DATA
                case DB2Type.VarBinary: return TypeMap._VarCharForBit;
                case DB2Type.LongVarBinary: return TypeMap._LongVarBinary;
                case DB2Type.Graphic: return TypeMap._Graphic;
                case DB2Type.VarGraphic: return TypeMap._VarGraphic;
                case DB2Type.LongVarGraphic: return TypeMap._LongVarGraphic;
                case DB2Type.Clob: return TypeMap._Clob;
                case DB2Type.Blob: return TypeMap._Blob;
                case DB2Type.DbClob: return TypeMap._DbClob;
                case DB2Type.Datalink: return TypeMap._Datalink;
                case DB2Type.RowId: return TypeMap._RowId;
                case DB2Type.Xml: return TypeMap._Xml;
            }
            // Reached for any DB2Type value without a case above.
            throw ODC.UnknownDB2Type(db2Type);
        }

        /// <summary>
        /// Maps an ADO.NET DbType to a storage type: Boolean is stored as SMALLINT, Currency as
        /// DECIMAL, DateTime as TIMESTAMP, both String and AnsiString as VARCHAR, both fixed-length
        /// string kinds as CHAR, and Byte and SByte as _Byte. Any other DbType, such as Guid,
        /// Object or UInt32, falls through to the throw.
        /// </summary>
        internal static TypeMap FromDbType(DbType dbType)
        {
            switch (dbType)
            {
                case DbType.String: return TypeMap._VarChar;
                case DbType.AnsiString: return TypeMap._VarChar;
                case DbType.Binary: return TypeMap._VarCharForBit;
                case DbType.Byte: return TypeMap._Byte;
                case DbType.Boolean: return TypeMap._SmallInt;
                case DbType.Currency: return TypeMap._Decimal;
                case DbType.Date: return TypeMap._Date;
                case DbType.DateTime: return TypeMap._Timestamp;
                case DbType.Decimal: return TypeMap._Decimal;
                case DbType.Double: return TypeMap._Double;
                case DbType.Int16: return TypeMap._SmallInt;
                case DbType.Int32: return TypeMap._Integer;
                case DbType.Int64: return TypeMap._BigInt;
                case DbType.SByte: return TypeMap._Byte;
                case DbType.Single: return TypeMap._Real;
                case DbType.StringFixedLength: return TypeMap._Char;
                case DbType.AnsiStringFixedLength: return TypeMap._Char;
                case DbType.Time: return TypeMap._Time;
            }
            throw ADP.DbTypeNotSupported(dbType, typeof(DB2Type));
        }

        internal static TypeMap FromDDType(DDTypes ddType, uint precision)
        {
            // The mask clears bit 0, so two codes that differ only in that bit reach the same
            // case. For example, a raw value of 0x0125 becomes 0x0124 before the switch.
            DDTypes tempSqlType = ddType & (DDTypes)0xfffe;
            switch (tempSqlType)
            {
                case DDTypes.SQLDD_INT4_BE: return TypeMap._Integer;
                case DDTypes.SQLDD_INT4_LE: return TypeMap._Integer;
                case DDTypes.SQLDD_INT2_BE: return TypeMap._SmallInt;
                case DDTypes.SQLDD_INT2_LE: return TypeMap._SmallInt;
                case DDTypes.SQLDD_FLT8_370: return TypeMap._Double;
                case DDTypes.SQLDD_FLT8_IEEE_BE: return TypeMap._Double;
                case DDTypes.SQLDD_FLT8_IEEE_LE: return TypeMap._Double;
                case DDTypes.SQLDD_FLT4_370: return TypeMap._Real370;
                case DDTypes.SQLDD_FLT4_IEEE_BE: return TypeMap._Real;
                case DDTypes.SQLDD_FLT4_IEEE_LE: return TypeMap._Real;
                case DDTypes.SQLDD_DECIMAL: return TypeMap._Decimal;
                case DDTypes.SQLDD_ZONED: return TypeMap._Decimal;
                case DDTypes.SQLDD_ZONED2: return TypeMap._Decimal;
                case DDTypes.SQLDD_INT8_BE: return TypeMap._BigInt;
                case DDTypes.SQLDD_INT8_LE: return TypeMap._BigInt;
                case DDTypes.SQLDD_LOBBLOC: return TypeMap._Blob;
                case DDTypes.SQLDD_LOBCLOC: return TypeMap._Clob;
                case DDTypes.SQLDD_LOBCDBCSLOC: return TypeMap._DbClob;
                case DDTypes.SQLDD_ROWID: return TypeMap._RowId;
                case DDTypes.SQLDD_DATE: return TypeMap._Date;
                case DDTypes.SQLDD_TIME: return TypeMap._Time;
                case DDTypes.SQLDD_TIMESTAMP: return TypeMap._Timestamp;
                case DDTypes.SQLDD_FBYTES: return TypeMap._CharForBit;
                case DDTypes.SQLDD_VBYTES: return TypeMap._VarCharForBit;
                case DDTypes.SQLDD_LVBYTES: return TypeMap._LongVarBinary; // LONG VARCHAR in a binary variable
                case DDTypes.SQLDD_FCSBCS: return TypeMap._Char;
                case DDTypes.SQLDD_VCSBCS: return TypeMap._VarChar;
                case DDTypes.SQLDD_LVCSBCS: return TypeMap._LongVarChar;
                case DDTypes.SQLDD_FCDBCS: return TypeMap._Graphic;
                case DDTypes.SQLDD_VCDBCS: return TypeMap._VarGraphic;
                case DDTypes.SQLDD_LVCDBCS: return TypeMap._LongVarGraphic;
                case DDTypes.SQLDD_FCMIXED: return TypeMap._Char;
                case DDTypes.SQLDD_VCMIXED: return TypeMap._VarChar;
                case DDTypes.SQLDD_LVCMIXED: return TypeMap._LongVarChar;
                case DDTypes.SQLDD_SBCSDLINK: return TypeMap._Datalink;
                case DDTypes.SQLDD_MIXEDDLINK: return TypeMap._Datalink;
                case DDTypes.SQLDD_LOBBYTES: return TypeMap._Blob;
                case DDTypes.SQLDD_LOBCSBCS: return TypeMap._Clob;
                case DDTypes.SQLDD_LOBCDBCS: return TypeMap._DbClob;
                case DDTypes.SQLDD_LOBCMIXED: return TypeMap._Clob;
                case DDTypes.SQLDD_XMLSTR_INTENC: return TypeMap._Xml;
                case DDTypes.SQLDD_XMLSTR_EXTENC: return TypeMap._Xml;
                // DECFLOAT width comes from the precision argument alone: 8 selects the 16-digit
                // map, and any other value, 0 included, selects the 34-digit map.
                case DDTypes.SQLDD_DECFLOAT: return (precision == 8) ? TypeMap._DecimalFloat16 : TypeMap._DecimalFloat34;
                case DDTypes.SQLDD_BINARY: return TypeMap._Binary;
                case DDTypes.SQLDD_VARBINARY: return TypeMap._VarBinary;
            }
            // The exception receives the masked code, not the ddType that was passed in.
            throw ADP.DDTypeNotSupported(tempSqlType, typeof(DDTypes));
        }

        /// <summary>
        /// Passes a length of 0, so strings map to _VarChar and byte arrays to _VarCharForBit.
        /// </summary>
        internal static TypeMap FromSystemType(System.Type dataType)
        {
            return FromSystemType(dataType, 0);
        }

        /// <summary>
        /// For strings and byte arrays, iLength picks the size class: above 32700 gives a LOB,
        /// 32673 to 32700 gives the LONG type, and 32672 or less (0 and negatives included) gives
        /// the VAR type. For example, a string with length 32680 gives _LongVarChar and one with
        /// 40000 gives _Clob. Unsigned integers go to the next wider signed type, because 65535
        /// exceeds SMALLINT's 32767 and 4294967295 exceeds INT's 2147483647.
        /// </summary>
        internal static TypeMap FromSystemType(System.Type dataType, int iLength)
        {
            switch (System.Type.GetTypeCode(dataType))
            {
                case TypeCode.Boolean: return TypeMap._SmallInt;
                case TypeCode.Byte: return TypeMap._Byte;
                case TypeCode.Char: return TypeMap._Char;
                case TypeCode.DateTime: return TypeMap._Timestamp;
                // DBNull and Empty are rejected; Type.GetTypeCode returns Empty for a null Type.
                case TypeCode.DBNull: throw ADP.InvalidDataType(TypeCode.DBNull);
                case TypeCode.Decimal: return TypeMap._Decimal;
                case TypeCode.Double: return TypeMap._Double;
                case TypeCode.Empty: throw ADP.InvalidDataType(TypeCode.Empty);
                case TypeCode.Int16: return TypeMap._SmallInt;
                case TypeCode.Int32: return TypeMap._Integer;
                case TypeCode.Int64: return TypeMap._BigInt;
                case TypeCode.Object:
                    {
                        // Each else binds to the nearest if, and every branch returns, so a byte[]
                        // never reaches the TimeSpan test. Object types other than byte[],
                        // TimeSpan and DB2Real370 throw.
                        if (dataType == typeof(byte[]))
                            if (iLength > 32700)
                                return TypeMap._Blob;
                            else
                                if (iLength > 32672)
                                return TypeMap._LongVarBinary;
                            else
                                return TypeMap._VarCharForBit;
                        if (dataType == typeof(TimeSpan)) return TypeMap._Time;
                        if (dataType == typeof(DB2Types.DB2Real370)) return TypeMap._Real370;
                        throw ADP.UnknownDataType(dataType);
                    }
                case TypeCode.SByte: return TypeMap._Byte;
                case TypeCode.Single: return TypeMap._Real;
                // Same thresholds as for byte[], with CLOB and LONG VARCHAR as the larger classes.
                case TypeCode.String:
                    if (iLength > 32700)
                        return TypeMap._Clob;
                    else
                        if (iLength > 32672)
                        return TypeMap._LongVarChar;
                    else
                        return TypeMap._VarChar;
                case TypeCode.UInt16: return TypeMap._Integer;
                case TypeCode.UInt32: return TypeMap._BigInt;
                case TypeCode.UInt64: return TypeMap._Decimal;
            }
            throw ADP.UnknownDataTypeCode(dataType, System.Type.GetTypeCode(dataType));
        }

		/// <summary>
		/// Chooses a map from the runtime type of a value and writes the value's byte length into
		/// iByteLength. Every path that returns overwrites the caller's value. The length is -1 for
		/// a null reference, for DBNull and for DB2Types wrappers whose IsNull is true, and -2 for
		/// readers, XML documents and streams whose length is not known. String-like values count 2
		/// bytes per char, so "abc" gives 6.
		/// </summary>
		internal unsafe static TypeMap FromValue(object oValue, ref int iByteLength)
		{
			// A null reference is handled like DBNull: length -1 and _VarChar.
			if (oValue == null)
			{
				iByteLength = -1;
				return TypeMap._VarChar;
			}

			System.Type oDataType = oValue.GetType();
			TypeCode oTypeCode = System.Type.GetTypeCode(oDataType);

			switch (oTypeCode)
			{
				// Primitive numbers report their CLR width in bytes.
				case TypeCode.Int32:
					iByteLength = 4;
					return TypeMap._Integer;

				case TypeCode.String:
					iByteLength = ((string)oValue).Length * 2;
					return TypeMap._VarChar;

				case TypeCode.Int16:
					iByteLength = 2;
					return TypeMap._SmallInt;

				case TypeCode.Int64:
					iByteLength = 8;
					return TypeMap._BigInt;

				case TypeCode.Single:
					iByteLength = 4;
                    return TypeMap._Real;

                case TypeCode.Double:
					iByteLength = 8;
                    return TypeMap._Double;

                case TypeCode.Decimal:
					// sizeof(Decimal) is 16, which matches _Decimal's buffer size.
					iByteLength = sizeof(Decimal);
                    return TypeMap._Decimal;

				case TypeCode.DateTime:
					// 16 matches the buffer size of _Timestamp.
					iByteLength = 16;
                    return TypeMap._Timestamp;

				// Returns _Boolean, with a bool C type and DbType.Boolean, whereas
				// FromSystemType(typeof(bool)) returns _SmallInt.
				case TypeCode.Boolean:
					iByteLength = 2;
                    return TypeMap._Boolean;

                case TypeCode.Byte:
					iByteLength = 1;
                    return TypeMap._Byte;

                // Structs such as TimeSpan and the DB2Types wrappers arrive here as
                // TypeCode.Object. The type tests run in order, and an object matching none of
                // them ends at InvalidCast.
                case TypeCode.Object:
					{
						// =======================================================================
						// Process the case of all internal .Net data types
						// =======================================================================
						if (oDataType == typeof(byte[]))
						{
							// The length is the element count of the array. The map is _Byte, not
							// the _VarCharForBit that FromSystemType gives for byte[].
							iByteLength = ((byte[])oValue).Length;
							return TypeMap._Byte;
						}
						else if (oDataType == typeof(char[]))
						{
							iByteLength = ((char[])oValue).Length * 2;
							return TypeMap._VarChar;
						}
						// ======================================================================
						// In process the case of all internal DB2 data types
						// ======================================================================
						else if (oDataType == typeof(DB2Types.DB2String))
						{
							// Each DB2Types wrapper below follows the same pattern: -1 when IsNull
							// is true, otherwise a fixed width or the length of the wrapped value.
							iByteLength = ((DB2Types.DB2String)oValue).IsNull
										  ? -1
										  : ((DB2Types.DB2String)oValue).Value.Length * 2;

							return TypeMap._VarChar;
						}
						else if (oDataType == typeof(DB2Types.DB2Binary))
						{
							iByteLength = ((DB2Types.DB2Binary)oValue).IsNull
										  ? -1
										  : ((DB2Types.DB2Binary)oValue).Length;
							return TypeMap._VarCharForBit;
						}
						else if (oDataType == typeof(TimeSpan))
						{
							iByteLength = 6;
							return TypeMap._Time;
						}
						else if (oDataType == typeof(DB2Types.DB2Time))
						{
							iByteLength = ((DB2Types.DB2Time)oValue).IsNull
										  ? -1
										  : 6;
							return TypeMap._Time;
						}
						else if (oDataType == typeof(DB2Types.DB2Int16))
						{
							iByteLength = ((DB2Types.DB2Int16)oValue).IsNull
										  ? -1
										  : 2;
							return TypeMap._SmallInt;
						}
						else if (oDataType == typeof(DB2Types.DB2Int32))
						{
							iByteLength = ((DB2Types.DB2Int32)oValue).IsNull
										  ? -1
										  : 4;
							return TypeMap._Integer;
						}
						else if (oDataType == typeof(DB2Types.DB2Int64))
						{
							iByteLength = ((DB2Types.DB2Int64)oValue).IsNull
										  ? -1
										  : 8;
							return TypeMap._BigInt;
						}
						else if (oDataType == typeof(DB2Types.DB2Real))
						{
							iByteLength = ((DB2Types.DB2Real)oValue).IsNull
										  ? -1
										  : 4;
							return TypeMap._Real;
						}
						else if (oDataType == typeof(DB2Types.DB2Real370))
						{
							iByteLength = ((DB2Types.DB2Real370)oValue).IsNull
										  ? -1
										  : 8;
							return TypeMap._Real370;
						}
						else if (oDataType == typeof(DB2Types.DB2Double))
						{
							iByteLength = ((DB2Types.DB2Double)oValue).IsNull
										  ? -1
										  : 8;
							return TypeMap._Double;
						}
						else if (oDataType == typeof(DB2Types.DB2Date))
						{
							iByteLength = ((DB2Types.DB2Date)oValue).IsNull
										  ? -1
										  : 6;
							return TypeMap._Date;
						}
						else if (oDataType == typeof(DB2Types.DB2TimeStamp))
						{
							iByteLength = ((DB2Types.DB2TimeStamp)oValue).IsNull
										  ? -1
										  : 16;
							return TypeMap._Timestamp;
						}
						else if (oDataType == typeof(DB2Types.DB2Decimal))
						{
							// A DB2Decimal is sent through _DB2Decimal, which binds as a
							// wide-character string; the fixed 31 equals that map's column size.
							iByteLength = ((DB2Types.DB2Decimal)oValue).IsNull
										  ? -1
										  : 31;
							return TypeMap._DB2Decimal;
						}
						else if (oDataType == typeof(DB2Types.DB2DecimalFloat))
						{
							DB2Types.DB2DecimalFloat dec = (DB2Types.DB2DecimalFloat)oValue;
							TypeMap type;
							// The map is chosen from the value's context digits even when the
							// value is null; only the length is replaced with -1 afterwards. A
							// non-null 16-digit value gives _DecimalFloat16 and 8, and a null
							// 34-digit value gives _DecimalFloat34 and -1.
							if (dec.m_context.m_digits == DB2Types.DecimalContext.DecFloat16.m_digits)
							{
								type = TypeMap._DecimalFloat16;
								iByteLength = 8;
							}
							else
							{
								type = TypeMap._DecimalFloat34;
								iByteLength = 16;
							}
							iByteLength = dec.IsNull ? -1 : iByteLength;
							return type;
						}
						// ======================================================================
						// In process the case of all internal .net types for xml column type
						// ======================================================================
						else if (oDataType == typeof(DB2Types.DB2Xml))
						{
							DB2Types.DB2Xml xml = (DB2Types.DB2Xml)oValue;
							iByteLength = xml.IsNull
										  ? -1
										  : xml.Length;
							return TypeMap._Xml;
						}
						else if (oDataType == typeof(XmlReader)
								 || oValue is XmlReader
								 || oValue is System.Xml.Schema.XmlSchema
								 || oDataType == typeof(XmlDocument)
								 || oValue is XmlDocument)
						{
							iByteLength = -2;
							return TypeMap._Xml;
						}
						else if (oDataType == typeof(System.IO.Stream)
								 || oValue is System.IO.Stream)
						{
							// A DB2Stream reports -2 and its Length is not read. Any other stream
							// must be readable. A non-seekable one reports -2, and a seekable one has
							// its Length narrowed to int, so a stream longer than int.MaxValue bytes
							// wraps around.
							if (oValue is DB2Stream)
							{
								iByteLength = -2;
							}
							else
							{
								System.IO.Stream oStream = (System.IO.Stream)oValue;
								if (!oStream.CanRead) throw ADP.InvalidCast();
								iByteLength = oStream.CanSeek ? (int)oStream.Length : -2;
							}
							return TypeMap._Blob;
						}
						else if (oValue is System.IO.TextReader)
						{
							// TextReader values are mapped to CLOB with an unknown length.
							iByteLength = -2;
							return TypeMap._Clob;
						}
						// =======================================================================
						// In process the case of all internal .net types for LOB columns
						// =======================================================================
						else if (oDataType == typeof(DB2Types.DB2Clob))
						{
							// A DB2Clob maps to _VarChar, not _Clob, and counts 2 bytes per
							// character.
							iByteLength = ((DB2Types.DB2Clob)oValue).IsNull
										  ? -1
										  : ((DB2Types.DB2Clob)oValue).Length * 2;
							return TypeMap._VarChar;
						}
						else if (oDataType == typeof(DB2Types.DB2Blob))
						{
							iByteLength = ((DB2Types.DB2Blob)oValue).IsNull
										  ? -1
										  : ((DB2Types.DB2Blob)oValue).Length;
							return TypeMap._Blob;
						}
						else if (oDataType == typeof(DB2Types.DB2RowId))
						{
							iByteLength = ((DB2Types.DB2RowId)oValue).IsNull
										  ? -1
										  : ((DB2Types.DB2RowId)oValue).Length;
							return TypeMap._RowId;
						}
						else throw ADP.InvalidCast();
					}

				// SByte shares _Byte with Byte, at 1 byte.
				case TypeCode.SByte:
					iByteLength = 1;
					return TypeMap._Byte;

				case TypeCode.DBNull:
					// If we leave an empty value it will be interpreted as a string.
					iByteLength = -1;
					return TypeMap._VarChar;

				// Unsigned values get maps that keep the signed SQL and C bind types but carry
				// unsigned CTypes and CLR types. FromSystemType instead widens UInt16, UInt32 and
				// UInt64 to INT, BIGINT and DECIMAL.
				case TypeCode.UInt16:
					iByteLength = 2;
					return TypeMap._USmallInt;

				case TypeCode.UInt32:
					iByteLength = 4;
					return TypeMap._UInteger;

				case TypeCode.UInt64:
					iByteLength = 8;
					return TypeMap._UBigInt;

				// A char is one UTF-16 code unit, so it reports 2 bytes.
				case TypeCode.Char:
					iByteLength = 2;
					return TypeMap._Char;

				default:
					throw ADP.InvalidDataType(oTypeCode);
			}
		}

		/// <summary>
		/// Maps CLI SQL type codes to a map. The older DATE, TIME and TIMESTAMP codes and their
		/// TYPE_ forms give the same maps, the wide-character codes give the GRAPHIC family, and
		/// DISTINCT gives _VarBinary.
		/// </summary>
		internal static TypeMap FromSqlType(DB232.SQL_TYPE sqlType)
		{
			switch (sqlType)
			{
				case DB232.SQL_TYPE.SMALLINT: return TypeMap._SmallInt;
				case DB232.SQL_TYPE.INTEGER: return TypeMap._Integer;
				case DB232.SQL_TYPE.BIGINT: return TypeMap._BigInt;
				case DB232.SQL_TYPE.REAL: return TypeMap._Real;
				case DB232.SQL_TYPE.FLOAT: return TypeMap._Double;
				case DB232.SQL_TYPE.DOUBLE: return TypeMap._Double;
				case DB232.SQL_TYPE.NUMERIC: return TypeMap._Decimal;
				case DB232.SQL_TYPE.DECIMAL: return TypeMap._Decimal;
				case DB232.SQL_TYPE.DECFLOAT: return TypeMap._DecimalFloat34;
				case DB232.SQL_TYPE.DATE: return TypeMap._Date;
				case DB232.SQL_TYPE.TYPE_DATE: return TypeMap._Date;
				case DB232.SQL_TYPE.TIME: return TypeMap._Time;
				case DB232.SQL_TYPE.TYPE_TIME: return TypeMap._Time;
				case DB232.SQL_TYPE.TIMESTAMP: return TypeMap._Timestamp;
				case DB232.SQL_TYPE.TYPE_TIMESTAMP: return TypeMap._Timestamp;
				case DB232.SQL_TYPE.CHAR: return TypeMap._Char;
				case DB232.SQL_TYPE.VARCHAR: return TypeMap._VarChar;
				case DB232.SQL_TYPE.LONGVARCHAR: return TypeMap._LongVarChar;
				case DB232.SQL_TYPE.BINARY: return TypeMap._CharForBit;
				case DB232.SQL_TYPE.VARBINARY: return TypeMap._VarCharForBit;
				case DB232.SQL_TYPE.LONGVARBINARY: return TypeMap._LongVarBinary;
				case DB232.SQL_TYPE.GRAPHIC: return TypeMap._Graphic;
				case DB232.SQL_TYPE.VARGRAPHIC: return TypeMap._VarGraphic;
				case DB232.SQL_TYPE.LONGVARGRAPHIC: return TypeMap._LongVarGraphic;
				case DB232.SQL_TYPE.WCHAR: return TypeMap._Graphic; // widechar is same as GRAPHIC type
				case DB232.SQL_TYPE.WVARCHAR: return TypeMap._VarGraphic;
				case DB232.SQL_TYPE.WLONGVARCHAR: return TypeMap._LongVarGraphic;
				case DB232.SQL_TYPE.CLOB: return TypeMap._Clob;
				case DB232.SQL_TYPE.BLOB: return TypeMap._Blob;
				case DB232.SQL_TYPE.DBCLOB: return TypeMap._DbClob;
				case DB232.SQL_TYPE.DATALINK: return TypeMap._Datalink;
				case DB232.SQL_TYPE.DATALINK_70: return TypeMap._Datalink;
				case DB232.SQL_TYPE.DISTINCT: return TypeMap._VarBinary;
				case DB232.SQL_TYPE.ROWID: return TypeMap._RowId;
				case DB232.SQL_TYPE.XML: return TypeMap._Xml;
			}
			// Reached for any SQL_TYPE without a case above.
			throw ODC.UnknownSQLType(sqlType);
		}

		/// <summary>
		/// The map's _db2TypeName serves as a composite format string. Types with fixed names
		/// ignore all three numbers; length types use iLength, and DECIMAL and NUMERIC use
		/// precision and scale.
		/// </summary>
		internal static string GetTypeName(TypeMap typeMap, int iLength, int iPrecision, int iScale)
		{
			switch (typeMap._db2Type)
			{
				case DB2Type.SmallInt:
				case DB2Type.Integer:
				case DB2Type.BigInt:
				case DB2Type.Real:
				case DB2Type.Double:
				case DB2Type.Float:
				case DB2Type.Date:
				case DB2Type.Time:
				case DB2Type.Timestamp:
				case DB2Type.Datalink:
				case DB2Type.RowId:
				case DB2Type.Xml:
				case DB2Type.Real370:
				case DB2Type.DecimalFloat:
					return typeMap._db2TypeName;

				case DB2Type.Char:
				case DB2Type.VarChar:
				case DB2Type.LongVarChar:
				case DB2Type.Binary:
				case DB2Type.VarBinary:
				case DB2Type.LongVarBinary:
				case DB2Type.Graphic:
				case DB2Type.VarGraphic:
				case DB2Type.LongVarGraphic:
				case DB2Type.Clob:
				case DB2Type.Blob:
				case DB2Type.DbClob:
					// For example, "VARCHAR({0})" with iLength 100 gives "VARCHAR(100)". A name
					// without a placeholder, such as "LONG VARCHAR", comes back unchanged.
					return String.Format(typeMap._db2TypeName, iLength);

				case DB2Type.Decimal:
				case DB2Type.Numeric:
					// For example, "DEC({0},{1})" with precision 10 and scale 2 gives "DEC(10,2)".
					return String.Format(typeMap._db2TypeName, iPrecision, iScale);

				default:
					// Reached for any DB2Type value not listed in the cases above.
					throw ODC.UnknownDB2Type(typeMap._db2Type);
			}
		}

		// Given an unsigned type and an unsigned attribute it will return a type mapping representing the actual signed type.
		internal static TypeMap UpgradeSignedType(TypeMap typeMap, bool bUnsigned)
		{
			// The choice depends on the map's DbType. When unsigned, Int16 becomes _Integer, Int32
			// becomes _BigInt and Int64 becomes _Decimal, so _USmallInt (DbType.Int16) becomes
			// _Integer. When signed, a map with DbType.Byte becomes _SmallInt. The else belongs to
			// the if because each switch is a single statement, and any unmatched map is returned
			// unchanged.
			if (bUnsigned)
				switch (typeMap._dbType)
				{
					case DbType.Int64:
						return TypeMap._Decimal;
					case DbType.Int32:
						return TypeMap._BigInt;
					case DbType.Int16:
						return TypeMap._Integer;
				}
			else
				switch (typeMap._dbType)
				{
					case DbType.Byte:
						return TypeMap._SmallInt;
				}

			return typeMap;
		}

		#endregion

		#region static fields
		/// <summary>
		/// Constructor arguments, in order: name, DB2Type, DbType, column DD code, input DD code,
		/// CTypes, CLR type, convert flag, SQL type, column SQL_C, parameter SQL_C, buffer size,
		/// column size, sign flag. No initializer refers to another field, so their textual order
		/// does not matter.
		/// </summary>
		private static readonly TypeMap _SmallInt = new TypeMap("SMALLINT", DB2Type.SmallInt, DbType.Int16, DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_SHORT, typeof(System.Int16), false, DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT, DB232.SQL_C.SSHORT, 2, 5, true);
		/// <summary>
		/// Identical to _SmallInt except for the unsigned C type and CLR type; _UInteger and
		/// _UBigInt relate to their signed maps the same way.
		/// </summary>
		private static readonly TypeMap _USmallInt = new TypeMap("SMALLINT", DB2Type.SmallInt, DbType.Int16, DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_USHORT, typeof(System.UInt16), false, DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT, DB232.SQL_C.SSHORT, 2, 5, true);
		internal static readonly TypeMap _Integer = new TypeMap("INT", DB2Type.Integer, DbType.Int32, DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE, CTypes.CLI_C_LONG, typeof(System.Int32), false, DB232.SQL_TYPE.INTEGER, DB232.SQL_C.SLONG, DB232.SQL_C.SLONG, 4, 10, true);
		internal static readonly TypeMap _UInteger = new TypeMap("INT", DB2Type.Integer, DbType.Int32, DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE, CTypes.CLI_C_ULONG, typeof(System.UInt32), false, DB232.SQL_TYPE.INTEGER, DB232.SQL_C.SLONG, DB232.SQL_C.SLONG, 4, 10, true);
		private static readonly TypeMap _BigInt = new TypeMap("BIGINT", DB2Type.BigInt, DbType.Int64, DDTypes.SQLDD_NINT8_LE, DDTypes.SQLDD_NINT8_LE, CTypes.CLI_C_BIGINT, typeof(System.Int64), false, DB232.SQL_TYPE.BIGINT, DB232.SQL_C.SBIGINT, DB232.SQL_C.SBIGINT, 8, 19, true);
		private static readonly TypeMap _UBigInt = new TypeMap("BIGINT", DB2Type.BigInt, DbType.Int64, DDTypes.SQLDD_NINT8_LE, DDTypes.SQLDD_NINT8_LE, CTypes.CLI_C_UBIGINT, typeof(System.UInt64), false, DB232.SQL_TYPE.BIGINT, DB232.SQL_C.SBIGINT, DB232.SQL_C.SBIGINT, 8, 19, true);
		private static readonly TypeMap _Real = new TypeMap("REAL", DB2Type.Real, DbType.Single, DDTypes.SQLDD_NFLT4_IEEE_LE, DDTypes.SQLDD_NFLT4_IEEE_LE, CTypes.CLI_C_FLOAT, typeof(System.Single), false, DB232.SQL_TYPE.REAL, DB232.SQL_C.REAL, DB232.SQL_C.REAL, 4, 7, true);

		/// <summary>
		/// Named REAL and carrying System.Single, but bound as an 8-byte DOUBLE with the DOUBLE C
		/// type.
		/// </summary>
		private static readonly TypeMap _Real370 = new TypeMap("REAL", DB2Type.Real370, DbType.Single, DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE, CTypes.CLI_C_DOUBLE, typeof(System.Single), false, DB232.SQL_TYPE.DOUBLE, DB232.SQL_C.DOUBLE, DB232.SQL_C.DOUBLE, 8, 15, true);

		private static readonly TypeMap _Double = new TypeMap("DOUBLE PRECISION", DB2Type.Double, DbType.Double, DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE, CTypes.CLI_C_DOUBLE, typeof(System.Double), false, DB232.SQL_TYPE.DOUBLE, DB232.SQL_C.DOUBLE, DB232.SQL_C.DOUBLE, 8, 15, true);

		/// <summary>
		/// The name has two placeholders, which GetTypeName fills with precision and scale.
		/// </summary>
		private static readonly TypeMap _Decimal = new TypeMap("DEC({0},{1})", DB2Type.Decimal, DbType.Decimal, DDTypes.SQLDD_NDECIMAL, DDTypes.SQLDD_NDECIMAL, CTypes.CLI_C_DECIMAL_OLEDB, typeof(System.Decimal), false, DB232.SQL_TYPE.DECIMAL, DB232.SQL_C.DECIMAL_OLEDB, DB232.SQL_C.DECIMAL_OLEDB, 16, 31, true);

		/// <summary>
		/// The date and time maps set the convert flag and clear the sign flag.
		/// </summary>
		private static readonly TypeMap _Date = new TypeMap("DATE", DB2Type.Date, DbType.Date, DDTypes.SQLDD_NDATE, DDTypes.SQLDD_NDATE, CTypes.CLI_C_TYPE_DATE, typeof(System.DateTime), true, DB232.SQL_TYPE.TYPE_DATE, DB232.SQL_C.TYPE_DATE, DB232.SQL_C.TYPE_DATE, 6, 10, false);
		private static readonly TypeMap _Time = new TypeMap("TIME", DB2Type.Time, DbType.Time, DDTypes.SQLDD_NTIME, DDTypes.SQLDD_NTIME, CTypes.CLI_C_TYPE_TIME, typeof(TimeSpan), true, DB232.SQL_TYPE.TYPE_TIME, DB232.SQL_C.TYPE_TIME, DB232.SQL_C.TYPE_TIME, 6, 8, false);
		private static readonly TypeMap _Timestamp = new TypeMap("TIMESTAMP", DB2Type.Timestamp, DbType.DateTime, DDTypes.SQLDD_NTIMESTAMP, DDTypes.SQLDD_NTIMESTAMP, CTypes.CLI_C_TYPE_TIMESTAMP, typeof(System.DateTime), true, DB232.SQL_TYPE.TYPE_TIMESTAMP, DB232.SQL_C.TYPE_TIMESTAMP, DB232.SQL_C.TYPE_TIMESTAMP, 16, 26, false);

		/// <summary>
		/// Columns bind as WCHAR while parameters bind as CHAR; _VarChar, _LongVarChar and _Clob
		/// split the same way.
		/// </summary>
		internal static readonly TypeMap _Char = new TypeMap("CHAR({0})", DB2Type.Char, DbType.StringFixedLength, DDTypes.SQLDD_NFCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), true, DB232.SQL_TYPE.CHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);

		internal static readonly TypeMap _VarChar = new TypeMap("VARCHAR({0})", DB2Type.VarChar, DbType.String, DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.VARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);

		internal static readonly TypeMap _LongVarChar = new TypeMap("LONG VARCHAR", DB2Type.LongVarChar, DbType.String, DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.LONGVARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
		/// <summary>
		/// Both _CharForBit and _Binary use DB2Type.Binary but differ in name and DD codes.
		/// FromDB2Type(Binary) and FromSqlType(BINARY) give _CharForBit, while _Binary is reached
		/// only from the SQLDD_BINARY code.
		/// </summary>
		private static readonly TypeMap _CharForBit = new TypeMap("CHAR({0})", DB2Type.Binary, DbType.Binary, DDTypes.SQLDD_NFBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
		private static readonly TypeMap _VarCharForBit = new TypeMap("VARCHAR({0})", DB2Type.VarBinary, DbType.Binary, DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.VARBINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
		private static readonly TypeMap _Binary = new TypeMap("BINARY({0})", DB2Type.Binary, DbType.Binary, DDTypes.SQLDD_NBINARY, DDTypes.SQLDD_NBINARY, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
		private static readonly TypeMap _VarBinary = new TypeMap("VARBINARY({0})", DB2Type.VarBinary, DbType.Binary, DDTypes.SQLDD_NVARBINARY, DDTypes.SQLDD_NVARBINARY, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.VARBINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);

		internal static readonly TypeMap _LongVarBinary = new TypeMap("LONG VARCHAR", DB2Type.LongVarBinary, DbType.Binary, DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.LONGVARBINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);

		internal static readonly TypeMap _Graphic = new TypeMap("GRAPHIC({0})", DB2Type.Graphic, DbType.String, DDTypes.SQLDD_NFCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.WCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
		internal static readonly TypeMap _VarGraphic = new TypeMap("VARGRAPHIC({0})", DB2Type.VarGraphic, DbType.String, DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.WVARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
		internal static readonly TypeMap _LongVarGraphic = new TypeMap("LONG VARGRAPHIC", DB2Type.LongVarGraphic, DbType.String, DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.WLONGVARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);

		internal static readonly TypeMap _Clob = new TypeMap("CLOB({0})", DB2Type.Clob, DbType.String, DDTypes.SQLDD_NLOBCMIXED, DDTypes.SQLDD_NLOBCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.CLOB, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
		internal static readonly TypeMap _Blob = new TypeMap("BLOB({0})", DB2Type.Blob, DbType.Binary, DDTypes.SQLDD_NLOBBYTES, DDTypes.SQLDD_NLOBBYTES, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.BLOB, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
		internal static readonly TypeMap _DbClob = new TypeMap("DBCLOB({0})", DB2Type.DbClob, DbType.String, DDTypes.SQLDD_NLOBCDBCS, DDTypes.SQLDD_NLOBCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.DBCLOB, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
		internal static readonly TypeMap _Datalink = new TypeMap("DATALINK LINKTYPE URL", DB2Type.Datalink, DbType.String, DDTypes.SQLDD_NMIXEDDLINK, DDTypes.SQLDD_NMIXEDDLINK, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.DATALINK, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
		/// <summary>
		/// ROWID binds as BINARY with a fixed size of 40 in both size fields.
		/// </summary>
		internal static readonly TypeMap _RowId = new TypeMap("ROWID NOT NULL GENERATED ALWAYS", DB2Type.RowId, DbType.Binary, DDTypes.SQLDD_NROWID, DDTypes.SQLDD_NROWID, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, 40, 40, false);

		/// <summary>
		/// Despite the field name, DbType is Binary, and the name has no placeholder, so
		/// GetTypeName returns it as written.
		/// </summary>
		private static readonly TypeMap _Byte = new TypeMap("CHAR(l) FOR BIT DATA", DB2Type.Binary, DbType.Binary, DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, 1, 1, false);
		/// <summary>
		/// Shares the SMALLINT binding but uses a bool C type and CLR bool; within this class only
		/// FromValue returns it.
		/// </summary>
		private static readonly TypeMap _Boolean = new TypeMap("SMALLINT", DB2Type.SmallInt, DbType.Boolean, DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_BOOL_OLEDB, typeof(bool), false, DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT, DB232.SQL_C.SSHORT, 2, 5, true);

		/// <summary>
		/// XML uses DbType.Binary and BINARY C binding with CLR string, and its column size is -2.
		/// </summary>
		private static readonly TypeMap _Xml = new TypeMap("XML", DB2Type.Xml, DbType.Binary, DDTypes.SQLDD_NXMLSTR_INTENC, DDTypes.SQLDD_NXMLSTR_INTENC, CTypes.CLI_C_BINARY, typeof(string), false, DB232.SQL_TYPE.XML, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -2, false);

		/// <summary>
		/// Named and typed as DECIMAL, but carried as a .NET string bound through WCHAR on both the
		/// column and the parameter side.
		/// </summary>
		private static readonly TypeMap _DB2Decimal = new TypeMap("DEC({0},{1})", DB2Type.Decimal, DbType.String, DDTypes.SQLDD_NDECIMAL, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string), false, DB232.SQL_TYPE.DECIMAL, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, 16, 31, false);
		
		/// <summary>
		/// The two DECFLOAT maps differ in their C type (DECIMAL64 or DECIMAL128), name and sizes;
		/// FromDDType and FromValue choose between them.
		/// </summary>
		internal static readonly TypeMap _DecimalFloat16 = new TypeMap("DECFLOAT(16)", DB2Type.DecimalFloat, DbType.Decimal, DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT, CTypes.CLI_C_DECIMAL64, typeof(decimal), false, DB232.SQL_TYPE.DECFLOAT, DB232.SQL_C.DECIMAL64, DB232.SQL_C.DECIMAL64, 16, 23, true);
		internal static readonly TypeMap _DecimalFloat34 = new TypeMap("DECFLOAT(34)", DB2Type.DecimalFloat, DbType.Decimal, DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT, CTypes.CLI_C_DECIMAL128, typeof(decimal), false, DB232.SQL_TYPE.DECFLOAT, DB232.SQL_C.DECIMAL128, DB232.SQL_C.DECIMAL128, 34, 42, true);
		#endregion
	}
}
