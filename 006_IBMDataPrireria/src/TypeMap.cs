/*
 * Translates one logical column type between the layers the provider deals with: IfxType codes,
 * ADO.NET DbType, data-description codes, CLI C types, .NET runtime types and SQL/C binding codes.
 * Every translation resolves to one of the immutable TypeMap rows built by the static fields at
 * the bottom, so callers share and compare those rows rather than constructing new ones. The From*
 * lookups each pick a row from one kind of key. FromValue also reports through its ref argument
 * how many bytes the value binds as, or a null or data-at-execution marker. GetTypeName renders a
 * SQL type name from a row plus length, precision and scale, UpgradeSignedType swaps a row for a
 * wider one, and the From* lookups throw on a key they do not list.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Data;
using DecimalContext = IBM.Data.DB2Types.DecimalContext;

namespace IBM.Data.Prireria {
	/// <summary>
	/// One immutable row of the translation table, each field giving the same column type as seen
	/// by a different layer. Several rows share an IfxType (_CharForBit, _Binary and _Byte are all
	/// Binary) and several keys share a row, so FromIfxType(map._db2Type) need not return the map
	/// it started from.
	/// </summary>
	internal sealed class TypeMap
	{
		/// <summary>
		/// Also used as a String.Format pattern in GetTypeName, so names containing {0} or {0},{1}
		/// expect a length or a precision and scale.
		/// </summary>
		internal readonly string _db2TypeName;          // name of database type
		internal readonly IfxType _db2Type;             // prireria type
		internal readonly DbType _dbType;               // ADO.NET type
		internal readonly DDTypes _ddType;              // external data description type
		/// <summary>
		/// Description code for the input direction; in several rows it differs from _ddType, for
		/// example _Char describes output as SQLDD_NFCMIXED but input as SQLDD_NVCDBCS, and
		/// _IfxDecimal uses SQLDD_NDECIMAL and SQLDD_NVCDBCS.
		/// </summary>
		internal readonly DDTypes _inputDDtype;
		internal readonly CTypes _cType;                // c data type
		internal readonly Type _type;                   // .NET type
		/// <summary>
		/// Set only in the Date, Time, Timestamp and Char rows.
		/// </summary>
		internal readonly bool _isConvert;
		/// <summary>
		/// Not always the SQL type implied by _db2Type: _Real370 binds as DOUBLE and _RowId as
		/// BINARY.
		/// </summary>
		internal readonly Ifx32.SQL_TYPE _sql_type;
		internal readonly Ifx32.SQL_C _sql_c;
		/// <summary>
		/// Equal to _sql_c except in the Char, VarChar, LongVarChar, Clob and DynArray rows, where
		/// _sql_c is WCHAR and _param_sql_c is CHAR.
		/// </summary>
		internal readonly Ifx32.SQL_C _param_sql_c;
		/// <summary>
		/// Fixed buffer and column sizes; variable-length rows store -1 for both, and _Xml stores
		/// -2 as its column size.
		/// </summary>
		internal readonly int _bufferSize;
		internal readonly int _columnSize;
		/// <summary>
		/// True for the integer rows (unsigned and Boolean included), the floating, decimal and
		/// DECFLOAT rows; false for dates, times, strings, binaries and for _IfxDecimal, even
		/// though it carries DECIMAL.
		/// </summary>
		internal readonly bool _signType;

		/// <summary>
		/// Private, so the static fields below are the only instances, and with every field
		/// readonly a row never changes once the class is initialized.
		/// </summary>
		private TypeMap(string db2TypeName, IfxType db2Type, DbType dbType,
						DDTypes ddType, DDTypes inputDDtype, CTypes cType, Type type, bool bConvert,
						Ifx32.SQL_TYPE sql_type, Ifx32.SQL_C sql_c, Ifx32.SQL_C param_sql_c,
						int bsize, int csize, bool signType)
		{
			_db2TypeName = db2TypeName;
			_db2Type	 = db2Type;
			_dbType		 = dbType;
			_ddType      = ddType;
			_inputDDtype = inputDDtype;
			_cType       = cType;
			_type        = type;
			_isConvert   = bConvert;
			_sql_type    = sql_type;
			_sql_c       = sql_c;
			_param_sql_c = param_sql_c;
			_bufferSize  = bsize;
			_columnSize  = csize;
			_signType    = signType;
		}

		/// <summary>
		/// Aliases collapse here: Float and Double give _Double, Decimal and Numeric give _Decimal,
		/// DateTime and Timestamp give _Timestamp, Text and Clob give _Clob, Blob and Byte give
		/// _Blob. DecimalFloat always gets the 34-digit row, as no precision is passed in.
		/// </summary>
		internal static TypeMap FromIfxType(IfxType db2Type)
		{
			switch(db2Type)
			{
			case IfxType.SmallInt             : return _SmallInt;
			case IfxType.Integer              : return _Integer;
			case IfxType.Int8				  : return _BigInt;
			case IfxType.SmallFloat           : return _Real;
			case IfxType.Float                : return _Double;
			case IfxType.Double				  : return _Double;
			case IfxType.Real370			  : return _Real370;
			case IfxType.Decimal              : return _Decimal;
			case IfxType.Numeric              : return _Decimal;
			case IfxType.DecimalFloat		  : return _DecimalFloat34;
			case IfxType.Time				  : return _Time;
			case IfxType.Date				  : return _Date;
			case IfxType.DateTime             : return _Timestamp;
			case IfxType.Timestamp			  : return _Timestamp;
			case IfxType.Char				  : return _Char;
			case IfxType.VarChar              : return _VarChar;
			case IfxType.LVarChar			  : return _LongVarChar;
			case IfxType.Binary				  : return _CharForBit;
			case IfxType.VarBinary			  : return _VarCharForBit;
			case IfxType.LongVarBinary		  : return _LongVarBinary;
			case IfxType.Graphic              : return _Graphic;
			case IfxType.VarGraphic			  : return _VarGraphic;
			case IfxType.LongVarGraphic		  : return _LongVarGraphic;
			case IfxType.Text                 : return _Clob;
			case IfxType.Clob                 : return _Clob;
			case IfxType.Blob				  : return _Blob;
			case IfxType.Byte                 : return _Blob;
			case IfxType.DbClob				  : return _DbClob;
			case IfxType.Datalink			  : return _Datalink;
			case IfxType.RowId				  : return _RowId;
			case IfxType.Xml                  : return _Xml;
			case IfxType.DynArray			  : return _DynArray;
			default							  : throw ODC.UnknownIfxType(db2Type);
			}
		}

		/// <summary>
		/// FLOAT and DOUBLE share _Double and NUMERIC and DECIMAL share _Decimal; the binary codes
		/// get _Binary and _VarBinary rather than the _CharForBit and _VarCharForBit rows
		/// FromIfxType returns.
		/// </summary>
		internal static TypeMap FromU2Type(Ifx32.U2SqlType u2SqlType) {
			switch (u2SqlType) {
				case Ifx32.U2SqlType.SQL_SMALLINT		: return _SmallInt;
				case Ifx32.U2SqlType.SQL_INTEGER		: return _Integer;
				case Ifx32.U2SqlType.SQL_BIGINT			: return _BigInt;
				case Ifx32.U2SqlType.SQL_REAL			: return _Real;
				case Ifx32.U2SqlType.SQL_FLOAT			: 
				case Ifx32.U2SqlType.SQL_DOUBLE			: return _Double;
				case Ifx32.U2SqlType.SQL_NUMERIC		:
				case Ifx32.U2SqlType.SQL_DECIMAL		: return _Decimal;
				case Ifx32.U2SqlType.SQL_DATE			: return _Date;
				case Ifx32.U2SqlType.SQL_TIME			: return _Time;
				case Ifx32.U2SqlType.SQL_TIMESTAMP		: return _Timestamp;
				case Ifx32.U2SqlType.SQL_CHAR			: return _Char;
				case Ifx32.U2SqlType.SQL_VARCHAR		: return _VarChar;
				case Ifx32.U2SqlType.SQL_LONGVARCHAR	: return _LongVarChar;
				case Ifx32.U2SqlType.SQL_BINARY			: return _Binary;
				case Ifx32.U2SqlType.SQL_VARBINARY		: return _VarBinary;
				case Ifx32.U2SqlType.SQL_LONGVARBINARY	: return _LongVarBinary;
				// The error path reuses the IfxType overload by casting the U2 code, which keeps
				// its numeric value but not its meaning.
				default									: throw ODC.UnknownIfxType((IfxType)u2SqlType);
						}
		}
		/// <summary>
		/// Both string widths share the VARCHAR or CHAR rows, Boolean is carried as SMALLINT,
		/// Currency as DECIMAL, Byte and SByte as _Byte, and Object falls back to VARCHAR. Guid,
		/// the unsigned integer types, VarNumeric, DateTime2 and DateTimeOffset are not listed and
		/// throw.
		/// </summary>
		internal static TypeMap FromDbType(DbType dbType)
		{
			switch(dbType)
			{
			case DbType.AnsiString			: return _VarChar;
			case DbType.AnsiStringFixedLength : return _Char;
			case DbType.Binary				: return _VarCharForBit;
			case DbType.Byte                : return _Byte;
			case DbType.Boolean             : return _SmallInt;
			case DbType.Currency			: return _Decimal;  
			case DbType.Date				: return _Date;
			case DbType.DateTime            : return _Timestamp;
			case DbType.Decimal				: return _Decimal;
			case DbType.Double				: return _Double;
			case DbType.Int16				: return _SmallInt;
			case DbType.Int32				: return _Integer;
			case DbType.Int64				: return _BigInt;
			case DbType.SByte               : return _Byte;
			case DbType.Single				: return _Real;
			case DbType.String				: return _VarChar;
			case DbType.StringFixedLength   : return _Char;
			case DbType.Time				: return _Time;
			case DbType.Xml                 : return _Xml;
			case DbType.Object				: return _VarChar;
			default							: throw ADP.DbTypeNotSupported(dbType,typeof(IfxType));
			}
		}

		internal static TypeMap FromDDType(DDTypes ddType, uint precision)
		{
			// Bits outside UNCODED_MASK are cleared first so they do not affect which case
			// matches; the masked value is also what the exception reports.
			ddType &= DDTypes.UNCODED_MASK;
			switch(ddType)
			{
			// Big- and little-endian variants of each integer and IEEE float width share one row;
			// only the 4-byte 370 float gets _Real370, while the 8-byte one joins _Double.
			case DDTypes.SQLDD_INT4_BE		         :
			case DDTypes.SQLDD_INT4_LE		         : return _Integer;
			case DDTypes.SQLDD_INT2_BE		         :
			case DDTypes.SQLDD_INT2_LE		         : return _SmallInt;
			case DDTypes.SQLDD_FLT8_370		         :
			case DDTypes.SQLDD_FLT8_IEEE_BE	         :
			case DDTypes.SQLDD_FLT8_IEEE_LE          : return _Double;
			case DDTypes.SQLDD_FLT4_370		         : return _Real370;
			case DDTypes.SQLDD_FLT4_IEEE_BE	         :
			case DDTypes.SQLDD_FLT4_IEEE_LE	         : return _Real;
			case DDTypes.SQLDD_DECIMAL		         :
			case DDTypes.SQLDD_ZONED		         :
			case DDTypes.SQLDD_ZONED2		         : return _Decimal;
			case DDTypes.SQLDD_INT8_BE               :
			case DDTypes.SQLDD_INT8_LE               : return _BigInt;
			case DDTypes.SQLDD_LOBBLOC               : return _Blob;
			case DDTypes.SQLDD_LOBCLOC               : return _Clob;
			case DDTypes.SQLDD_LOBCDBCSLOC           : return _DbClob;
			case DDTypes.SQLDD_ROWID	             : return _RowId; 
		    case DDTypes.SQLDD_DATE		             : return _Date;
			case DDTypes.SQLDD_TIME                  : return _Time;
			case DDTypes.SQLDD_TIMESTAMP	         : return _Timestamp;
			case DDTypes.SQLDD_FBYTES	             : return _CharForBit;
			case DDTypes.SQLDD_VBYTES	             : return _VarCharForBit;
			case DDTypes.SQLDD_LVBYTES               : return _LongVarBinary;
			case DDTypes.SQLDD_FCSBCS				 : return _Char;
			case DDTypes.SQLDD_VCSBCS				 : return _VarChar;
			case DDTypes.SQLDD_LVCSBCS               : return _LongVarChar;
			case DDTypes.SQLDD_FCDBCS				 : return _Graphic;
			case DDTypes.SQLDD_VCDBCS				 : return _VarGraphic;
			case DDTypes.SQLDD_LVCDBCS               : return _LongVarGraphic;
			// Mixed-encoding character codes reuse the single-byte character rows.
			case DDTypes.SQLDD_FCMIXED				 : return _Char;
			case DDTypes.SQLDD_VCMIXED				 : return _VarChar;
			case DDTypes.SQLDD_LVCMIXED				 : return _LongVarChar;
			case DDTypes.SQLDD_SBCSDLINK			 :
			case DDTypes.SQLDD_MIXEDDLINK            : return _Datalink;
			case DDTypes.SQLDD_LOBBYTES              : return _Blob;
			case DDTypes.SQLDD_LOBCSBCS              : return _Clob;
			case DDTypes.SQLDD_LOBCDBCS              : return _DbClob;
			case DDTypes.SQLDD_LOBCMIXED             : return _Clob;
			case DDTypes.SQLDD_XMLSTR_INTENC         : 
			case DDTypes.SQLDD_XMLSTR_EXTENC         : return _Xml;
			// A precision of 8 picks the 16-digit row; any other value, 0 included, picks the
			// 34-digit row.
			case DDTypes.SQLDD_DECFLOAT              : return (precision == 8 ? _DecimalFloat16 : _DecimalFloat34);
			case DDTypes.SQLDD_BINARY				 : return _Binary;
			case DDTypes.SQLDD_VARBINARY			 : return _VarBinary;
			default									 : throw ADP.DDTypeNotSupported(ddType,typeof(DDTypes));
			}
		}

		/// <summary>
		/// Passing 0 as the length means strings and byte arrays always get the _VarChar and
		/// _VarCharForBit rows.
		/// </summary>
		internal static TypeMap FromSystemType(Type dataType)
		{
			return FromSystemType(dataType,0);
		}

		/// <summary>
		/// Unsigned integers widen to the next signed size so every value fits (UInt16 to INT,
		/// UInt32 to BIGINT, UInt64 to DECIMAL), and Boolean is stored as SMALLINT.
		/// </summary>
		internal static TypeMap FromSystemType(Type dataType,int iLength)
		{
			switch(Type.GetTypeCode(dataType))
			{
			case TypeCode.Boolean  : return _SmallInt;
			case TypeCode.Byte     : return _Byte;
			case TypeCode.Char     : return _Char;
			case TypeCode.DateTime : return _Timestamp;
			// DBNull and Empty carry no data type and are rejected.
			case TypeCode.DBNull   : throw ADP.InvalidDataType(TypeCode.DBNull);
			case TypeCode.Decimal  : return _Decimal;
			case TypeCode.Double   : return _Double;
			case TypeCode.Empty    : throw ADP.InvalidDataType(TypeCode.Empty);
			case TypeCode.Int16    : return _SmallInt;
			case TypeCode.Int32    : return _Integer;
			case TypeCode.Int64    : return _BigInt;
			case TypeCode.Object   : 
				// Byte arrays are sized by iLength: above 32700 a BLOB, 32673 to 32700
				// _LongVarBinary, up to 32672 _VarCharForBit; for example 32680 gives
				// _LongVarBinary.
				if (dataType == typeof(Byte[])) {
					if (iLength > 32700)   {
						return _Blob; 
					} else if (iLength > 32672)   {
						return _LongVarBinary;
					} else {
						return _VarCharForBit;
					}
				} else if (dataType == typeof(TimeSpan)) {
					return _Time;
				} else if (dataType == typeof(IfxReal370)) {
					return _Real370;
				} else
					throw ADP.UnknownDataType(dataType);

			case TypeCode.SByte    : return _Byte;
			case TypeCode.Single   : return _Real;
			case TypeCode.String   : 
				// The same thresholds on iLength: 40000 gives _Clob, 32700 gives _LongVarChar,
				// 32672 gives _VarChar.
				if (iLength > 32700)   {
					return _Clob; 
				} else if (iLength > 32672)   {
					return _LongVarChar;
				} else {
					return _VarChar;
				}

			case TypeCode.UInt16      : return _Integer;
			case TypeCode.UInt32      : return _BigInt;
			case TypeCode.UInt64      : return _Decimal;
			default			   : throw ADP.UnknownDataTypeCode(dataType, Type.GetTypeCode(dataType));
			}
		}

		/// <summary>
		/// Picks a row from a runtime value and writes through iByteLength its byte size, NULL_DATA
		/// for null values, or DATA_AT_EXEC when the size cannot be known up front (XML objects,
		/// text readers, IfxStream and non-seekable streams). Unlike FromSystemType it returns the
		/// unsigned rows for unsigned integers and _Boolean for bool.
		/// </summary>
		internal static TypeMap FromValue(object oValue,ref int iByteLength)
		{
			// A null reference is bound as a null VARCHAR; DBNull further down is handled the same
			// way.
			if (oValue == null) {
				iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
				return _VarChar;
			} 

			Type type = oValue.GetType();

			switch(Type.GetTypeCode(type))
			{
			case TypeCode.Int32    : iByteLength = 4; return _Integer;
			// Sized at two bytes per char and returned as _VarChar at any length, unlike char
			// arrays below; a 20000-char string reports 40000.
			case TypeCode.String   : iByteLength = ((string)oValue).Length*2;return _VarChar;
			case TypeCode.Int16    : iByteLength = 2; return _SmallInt;
			case TypeCode.Int64    : iByteLength = 8; return _BigInt;
			case TypeCode.Single   : iByteLength = 4; return _Real;
			case TypeCode.Double   : iByteLength = 8; return _Double;
			case TypeCode.Decimal  : iByteLength = 16; return _Decimal;
			case TypeCode.DateTime : iByteLength = 16; return _Timestamp;
			// Bool gets _Boolean (DbType.Boolean, CLI_C_BOOL_OLEDB), which only this method
			// returns, rather than _SmallInt.
			case TypeCode.Boolean  : iByteLength = 2; return _Boolean;
			case TypeCode.Byte     : iByteLength = 1; return _Byte;
			case TypeCode.Object   : 
				// Same thresholds as FromSystemType, applied to the actual array length, so a
				// 33000-byte array becomes _Blob.
				if (type == typeof(byte[])){
					iByteLength = ((byte[])oValue).Length;
					if (iByteLength > 32700)   {
						return _Blob; 
					} else if (iByteLength > 32672)   {
						return _LongVarBinary;
					} else {
						return _VarCharForBit;
					}
				} else if (type == typeof(char[])){
					// Two bytes per char, then the thresholds: 16340 chars give 32680 bytes and
					// _LongVarChar, 16400 chars give 32800 and _Clob.
					iByteLength = ((char[])oValue).Length * 2;

					if (iByteLength > 32700)   {
						return _Clob; 
					} else if (iByteLength > 32672)   {
						return _LongVarChar;
					} else {
						return _VarChar;
					}
				} else if (type == typeof(IfxString)){
					if (((IfxString)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = ((IfxString)oValue).Value.Length * 2;
					}
					return _VarChar;
				} else if (type == typeof(IfxBinary)){
					if (((IfxBinary)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = ((IfxBinary)oValue).Length;
					}
					return _VarCharForBit;
				} else if (type == typeof(TimeSpan)) {
					// Date and time values report the size of the matching SQL_*_STRUCT rather
					// than a character count.
					iByteLength = Ifx32.SQL_TIME_STRUCT.SIZEOF;
					return _Time;
				} else if (type == typeof(IfxTime)) {
					if (((IfxTime)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = Ifx32.SQL_TIME_STRUCT.SIZEOF;
					}
					return _Time;
				} else if (type == typeof(IfxInt16)){
					if (((IfxInt16)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 2;
					}
					return _SmallInt;
				} else if (type == typeof(IfxInt32)){
					if (((IfxInt32)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 4;
					}
					return _Integer;
				} else if (type == typeof(IfxInt64)){
					if (((IfxInt64)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 8;
					}
					return _BigInt;
				} else if (type == typeof(IfxReal)){
					if (((IfxReal)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 4;
					}
					return _Real;
				} else if (type == typeof(IfxReal370)){
					if (((IfxReal370)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 8;
					}
					return _Real370;
				} else if (type == typeof(IfxDouble)){
					if (((IfxDouble)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 8;
					}
					return _Double;
				} else if (type == typeof(IfxDate)){
					if (((IfxDate)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = Ifx32.SQL_DATE_STRUCT.SIZEOF;
					}
					return _Date;
				} else if (type == typeof(IfxDateTime)){
					if (((IfxDateTime)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = Ifx32.SQL_TIMESTAMP_STRUCT.SIZEOF;
					}
					return _Timestamp;
				} else if (type == typeof(IfxDecimal)){
					if (((IfxDecimal)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = 31;
					}
					return _IfxDecimal;
				} else if (type == typeof(IfxDecimalFloat))	{
					IfxDecimalFloat decFloat = (IfxDecimalFloat)oValue;
					TypeMap typeMap;
					// A context with DecFloat16's digit count gets the 16-digit row and 8 bytes,
					// anything else the 34-digit row and 16 bytes. The null check runs afterwards,
					// so a null value still carries the matching row.
					if (decFloat.m_context.m_digits == DecimalContext.DecFloat16.m_digits) {
						typeMap = _DecimalFloat16;
						iByteLength = 8;
					} else {
						typeMap = _DecimalFloat34;
						iByteLength = 16;
					}

					if (decFloat.IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					}
					
					return typeMap;
				} else if (type == typeof(IfxXml)){
					IfxXml xml = (IfxXml)oValue;
					if (xml.IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = xml.Length;
					}
					return _Xml;
				} else if (type == typeof(XmlReader) || oValue is XmlReader || oValue is XmlSchema || 
					 type == typeof(XmlDocument) || oValue is XmlDocument){
					iByteLength = (int)Ifx32.SQL_LEN.DATA_AT_EXEC;
					return _Xml;
				} else if (type == typeof(Stream) || oValue is Stream) {
					if (oValue is IfxStream) {
						iByteLength = (int)Ifx32.SQL_LEN.DATA_AT_EXEC;
					} else {
						Stream stream = (Stream)oValue;
						if (!stream.CanRead) {
							throw ADP.InvalidCast();
						}
						if (stream.CanSeek) {
							iByteLength = (int)stream.Length;
						} else {
							iByteLength = (int)Ifx32.SQL_LEN.DATA_AT_EXEC;
						}

					}
					return _Blob;
				} else if (oValue is TextReader){
					iByteLength = (int)Ifx32.SQL_LEN.DATA_AT_EXEC;
					return _Clob;
				} else if (type == typeof(IfxClob)){
					if (((IfxClob)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = ((IfxClob)oValue).Length * 2;
					}							
					return _VarChar;
				} else if (type == typeof(IfxBlob)){
					if (((IfxBlob)oValue).IsNull) {
						iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
					} else {
						iByteLength = ((IfxBlob)oValue).Length;
					}
					return _Blob;
                } else if (type == typeof(IfxRowId)){
                    if (((IfxRowId)oValue).IsNull) {
                        iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA;
                    } else {
                        iByteLength = ((IfxRowId)oValue).Length;
                    }
                    return _RowId;
                } else
					throw ADP.InvalidCast();

			case TypeCode.SByte    : iByteLength = 1; return _Byte;
			// DBNull is treated exactly like the null reference at the top.
			case TypeCode.DBNull   : iByteLength = (int)Ifx32.SQL_LEN.NULL_DATA; return _VarChar;
			// The unsigned rows keep signed SQL types and DbTypes but unsigned C types, so no
			// widening happens here; because their DbTypes are Int16, Int32 and Int64,
			// UpgradeSignedType can still widen them.
			case TypeCode.UInt16   : iByteLength = 2; return _USmallInt;
			case TypeCode.UInt32   : iByteLength = 4; return _UInteger;
			case TypeCode.UInt64   : iByteLength = 8; return _UBigInt;
			case TypeCode.Char     : iByteLength = 2; return _Char;
			default			       : throw ADP.InvalidDataType(Type.GetTypeCode(type));
			}
		}

		/// <summary>
		/// Older and TYPE_ date/time codes share rows, wide character codes map to the GRAPHIC
		/// rows, DECFLOAT always gets the 34-digit row, and DISTINCT is treated as VARBINARY.
		/// </summary>
		internal static TypeMap FromSqlType(Ifx32.SQL_TYPE sqlType)
		{
			switch (sqlType) {
				case Ifx32.SQL_TYPE.SMALLINT		: return _SmallInt; 
				case Ifx32.SQL_TYPE.INTEGER			: return _Integer;
				case Ifx32.SQL_TYPE.BIGINT			: return _BigInt;
				case Ifx32.SQL_TYPE.REAL			: return _Real;	
				case Ifx32.SQL_TYPE.FLOAT			: 
				case Ifx32.SQL_TYPE.DOUBLE			: return _Double;
				case Ifx32.SQL_TYPE.DECFLOAT		: return _DecimalFloat34;
				case Ifx32.SQL_TYPE.NUMERIC			:
				case Ifx32.SQL_TYPE.DECIMAL			: return _Decimal;
				case Ifx32.SQL_TYPE.DATE			: return _Date;
				case Ifx32.SQL_TYPE.TYPE_DATE		: return _Date;
				case Ifx32.SQL_TYPE.TIME			: return _Time;
				case Ifx32.SQL_TYPE.TYPE_TIME		: return _Time;
				case Ifx32.SQL_TYPE.TIMESTAMP		: return _Timestamp;
				case Ifx32.SQL_TYPE.TYPE_TIMESTAMP	: return _Timestamp;
				case Ifx32.SQL_TYPE.CHAR			: return _Char;
				case Ifx32.SQL_TYPE.VARCHAR			: return _VarChar;
				case Ifx32.SQL_TYPE.LONGVARCHAR		: return _LongVarChar;
				case Ifx32.SQL_TYPE.BINARY			: return _CharForBit;
				case Ifx32.SQL_TYPE.VARBINARY		: return _VarCharForBit;
				case Ifx32.SQL_TYPE.LONGVARBINARY	: return _LongVarBinary;
				case Ifx32.SQL_TYPE.GRAPHIC			: return _Graphic;
				case Ifx32.SQL_TYPE.VARGRAPHIC		: return _VarGraphic;
				case Ifx32.SQL_TYPE.LONGVARGRAPHIC	: return _LongVarGraphic;
				case Ifx32.SQL_TYPE.WCHAR			: return _Graphic;
				case Ifx32.SQL_TYPE.WVARCHAR		: return _VarGraphic;
				case Ifx32.SQL_TYPE.WLONGVARCHAR	: return _LongVarGraphic;
				case Ifx32.SQL_TYPE.CLOB			: return _Clob;
				case Ifx32.SQL_TYPE.BLOB			: return _Blob;
				case Ifx32.SQL_TYPE.DBCLOB			: return _DbClob;
				case Ifx32.SQL_TYPE.DATALINK		: return _Datalink;
				case Ifx32.SQL_TYPE.DATALINK_70		: return _Datalink;
				case Ifx32.SQL_TYPE.ROWID			: return _RowId;
				case Ifx32.SQL_TYPE.XML			    : return _Xml;
				case Ifx32.SQL_TYPE.DISTINCT		: return _VarBinary;
				default								: throw ODC.UnknownSQLType(sqlType);
			}
		}
 
		/// <summary>
		/// Fixed types return the name as is, sized character, binary and LOB types format it with
		/// iLength, and Decimal/Numeric with iPrecision and iScale; _Decimal with 10 and 2 gives
		/// DEC(10,2), _VarChar with 50 gives VARCHAR(50). Names without a placeholder, such as LONG
		/// VARCHAR, come back unchanged because String.Format ignores unused arguments.
		/// </summary>
		internal static string GetTypeName(TypeMap typeMap, int iLength, int iPrecision, int iScale)
		{
			IfxType db2Type = typeMap._db2Type;

			// Only _db2Type is consulted, and every row defined in this file carries a code listed
			// in this switch.
			switch(db2Type)
			{
			case IfxType.SmallInt             :
			case IfxType.Integer              :
			case IfxType.Int8				  :
			case IfxType.SmallFloat           :
			case IfxType.Float                :
			case IfxType.Double				  :
			case IfxType.DecimalFloat		  :
			case IfxType.Real370              :
			case IfxType.Time				  :
			case IfxType.Date				  :
			case IfxType.Timestamp			  :
			case IfxType.Datalink			  :
			case IfxType.Xml                  :
			case IfxType.RowId				  : return typeMap._db2TypeName;
			case IfxType.Char                 :
			case IfxType.VarChar              :
			case IfxType.LVarChar			  :
			case IfxType.Binary				  :
			case IfxType.VarBinary			  :
			case IfxType.LongVarBinary		  :
			case IfxType.Graphic              :
			case IfxType.VarGraphic			  :
			case IfxType.LongVarGraphic		  :
			case IfxType.Clob			      :
			case IfxType.DbClob				  :
			case IfxType.Blob				  : return String.Format(typeMap._db2TypeName,iLength);
			case IfxType.Decimal              :
			case IfxType.Numeric              : return String.Format(typeMap._db2TypeName,iPrecision,iScale);
			default							  : throw ODC.UnknownIfxType(db2Type);
			}
		}

		/// <summary>
		/// Judged by _dbType: with bUnsigned set, 64-bit rows become _Decimal, 32-bit _BigInt and
		/// 16-bit _Integer, so _USmallInt becomes _Integer. Otherwise only a DbType.Byte row is
		/// widened to _SmallInt, and any other row is returned unchanged.
		/// </summary>
		internal static TypeMap UpgradeSignedType(TypeMap typeMap, bool bUnsigned)
		{
			if (bUnsigned) {
				switch (typeMap._dbType) {
					case DbType.Int64  : return _Decimal;
					case DbType.Int32  : return _BigInt;
					case DbType.Int16  : return _Integer;
					default            : return typeMap;
				}
			} else {
				switch (typeMap._dbType) {
					case DbType.Byte   : return _SmallInt;
					default            : return typeMap;
				}
			}
		}

		/// <summary>
		/// Static readonly initializers run before any static member is first used, so the lookups
		/// above can return these rows although they are declared after them.
		/// </summary>
		private static readonly TypeMap _SmallInt       = new TypeMap(
									"SMALLINT",
									IfxType.SmallInt, DbType.Int16,
									DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_SHORT, typeof(System.Int16),false,
									Ifx32.SQL_TYPE.SMALLINT, 
									Ifx32.SQL_C.SSHORT,
									Ifx32.SQL_C.SSHORT,
									2,5,true);
		/// <summary>
		/// Same as _SmallInt except for the UInt16 .NET type and CLI_C_USHORT C type; only
		/// FromValue returns it.
		/// </summary>
		private static readonly TypeMap _USmallInt       = new TypeMap(
			"SMALLINT",
			IfxType.SmallInt, DbType.Int16,
			DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_USHORT, typeof(System.UInt16),false,
			Ifx32.SQL_TYPE.SMALLINT,
			Ifx32.SQL_C.SSHORT,
			Ifx32.SQL_C.SSHORT,
			2,5,true);
		internal static readonly TypeMap _Integer        = new TypeMap(
									"INT",
									IfxType.Integer, DbType.Int32,
									DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE, CTypes.CLI_C_LONG, typeof(System.Int32),false,
									Ifx32.SQL_TYPE.INTEGER,
									Ifx32.SQL_C.SLONG,
									Ifx32.SQL_C.SLONG,
									4,10,true);
		/// <summary>
		/// Same as _Integer except for the UInt32 .NET type and CLI_C_ULONG; only FromValue returns
		/// it.
		/// </summary>
		internal static readonly TypeMap _UInteger       = new TypeMap(
			"INT",
			IfxType.Integer, DbType.Int32,
			DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE, CTypes.CLI_C_ULONG, typeof(System.UInt32),false,
			Ifx32.SQL_TYPE.INTEGER,
			Ifx32.SQL_C.SLONG,
			Ifx32.SQL_C.SLONG,
			4,10,true);
		private static readonly TypeMap _BigInt         = new TypeMap(
									"BIGINT",
									IfxType.Int8,DbType.Int64,
									DDTypes.SQLDD_NINT8_LE,DDTypes.SQLDD_NINT8_LE, CTypes.CLI_C_BIGINT, typeof(System.Int64),false,
									Ifx32.SQL_TYPE.BIGINT, 
									Ifx32.SQL_C.SBIGINT,
									Ifx32.SQL_C.SBIGINT,
									8,19,true);
		/// <summary>
		/// Same as _BigInt except for the UInt64 .NET type and CLI_C_UBIGINT; only FromValue
		/// returns it.
		/// </summary>
		private static readonly TypeMap _UBigInt         = new TypeMap(
			"BIGINT",
			IfxType.Int8,DbType.Int64,
			DDTypes.SQLDD_NINT8_LE,DDTypes.SQLDD_NINT8_LE, CTypes.CLI_C_UBIGINT, typeof(System.UInt64),false,
			Ifx32.SQL_TYPE.BIGINT, 
			Ifx32.SQL_C.SBIGINT,
			Ifx32.SQL_C.SBIGINT,
			8,19,true);

		private static readonly TypeMap _Real           = new TypeMap(
									"REAL",
									IfxType.SmallFloat,DbType.Single,
									DDTypes.SQLDD_NFLT4_IEEE_LE,DDTypes.SQLDD_NFLT4_IEEE_LE, CTypes.CLI_C_FLOAT, typeof(System.Single),false,
									Ifx32.SQL_TYPE.REAL, 
									Ifx32.SQL_C.REAL,
									Ifx32.SQL_C.REAL,
									4,7,true);
		/// <summary>
		/// Shares _Double's 8-byte DOUBLE binding but keeps the separate Real370 code and the REAL
		/// name.
		/// </summary>
		private static readonly TypeMap _Real370        = new TypeMap(
									"REAL",
									IfxType.Real370,DbType.Double,
									DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE, CTypes.CLI_C_DOUBLE, typeof(System.Double),false,
									Ifx32.SQL_TYPE.DOUBLE, 
									Ifx32.SQL_C.DOUBLE,
									Ifx32.SQL_C.DOUBLE,
									8,15,true);
		private static readonly TypeMap _Double         = new TypeMap(
									"DOUBLE PRECISION",
									IfxType.Double,DbType.Double,
									DDTypes.SQLDD_NFLT8_IEEE_LE,DDTypes.SQLDD_NFLT8_IEEE_LE, CTypes.CLI_C_DOUBLE, typeof(System.Double),false,
									Ifx32.SQL_TYPE.DOUBLE, 
									Ifx32.SQL_C.DOUBLE,
									Ifx32.SQL_C.DOUBLE,
									8,15,true);
		/// <summary>
		/// GetTypeName fills in precision and scale; values bind through the DECIMAL_OLEDB C type
		/// with a 16-byte buffer and a column size of 31.
		/// </summary>
		private static readonly TypeMap _Decimal        = new TypeMap(
									"DEC({0},{1})",
									IfxType.Decimal,DbType.Decimal,
									DDTypes.SQLDD_NDECIMAL,DDTypes.SQLDD_NDECIMAL, CTypes.CLI_C_DECIMAL_OLEDB, typeof(System.Decimal),false,
									Ifx32.SQL_TYPE.DECIMAL, 
									Ifx32.SQL_C.DECIMAL_OLEDB,
									Ifx32.SQL_C.DECIMAL_OLEDB,
                                    16,31,true);
		private static readonly TypeMap _Date           = new TypeMap(
									"DATE",
									IfxType.Date,DbType.Date,
									DDTypes.SQLDD_NDATE,DDTypes.SQLDD_NDATE, CTypes.CLI_C_TYPE_DATE,  typeof(System.DateTime),true,
									Ifx32.SQL_TYPE.TYPE_DATE, 
									Ifx32.SQL_C.TYPE_DATE,
									Ifx32.SQL_C.TYPE_DATE,
									6,10,false);
		private static readonly TypeMap _Time		    = new TypeMap(
									"TIME",
									IfxType.Time,DbType.Time,
									DDTypes.SQLDD_NTIME,DDTypes.SQLDD_NTIME, CTypes.CLI_C_TYPE_TIME,typeof(System.TimeSpan),true,
									Ifx32.SQL_TYPE.TYPE_TIME, 
									Ifx32.SQL_C.TYPE_TIME,
									Ifx32.SQL_C.TYPE_TIME,
									6,8,false);
		/// <summary>
		/// FromIfxType, FromDbType and FromSystemType all route DateTime values here, with a
		/// 16-byte buffer and a column size of 26.
		/// </summary>
		private static readonly TypeMap _Timestamp      = new TypeMap(
									"TIMESTAMP",
									IfxType.Timestamp,DbType.DateTime,
									DDTypes.SQLDD_NTIMESTAMP,DDTypes.SQLDD_NTIMESTAMP, CTypes.CLI_C_TYPE_TIMESTAMP,typeof(System.DateTime),true,
									Ifx32.SQL_TYPE.TYPE_TIMESTAMP, 
									Ifx32.SQL_C.TYPE_TIMESTAMP,
									Ifx32.SQL_C.TYPE_TIMESTAMP,
                                    16,26,false);

		/// <summary>
		/// Character rows read as WCHAR but bind parameters as CHAR, and describe input with the
		/// varying double-byte code whatever their output code.
		/// </summary>
		internal static readonly TypeMap _Char           = new TypeMap(
									"CHAR({0})",
									IfxType.Char,DbType.StringFixedLength,
									DDTypes.SQLDD_NFCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),true,
									Ifx32.SQL_TYPE.CHAR,
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.CHAR,
									-1,-1,false);
		internal static readonly TypeMap _VarChar        = new TypeMap(
									"VARCHAR({0})",
									IfxType.VarChar,DbType.String,
									DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.VARCHAR,
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.CHAR,
									-1,-1,false);
		internal static readonly TypeMap _LongVarChar    = new TypeMap(
									"LONG VARCHAR",
									IfxType.LVarChar,DbType.String,
									DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.LONGVARCHAR,
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.CHAR,
									-1,-1,false);

		/// <summary>
		/// _CharForBit and _Binary both carry IfxType.Binary and SQL BINARY; only their names and
		/// description codes differ, and FromIfxType returns _CharForBit.
		/// </summary>
		private static readonly TypeMap _CharForBit     = new TypeMap(
									"CHAR({0})",
									IfxType.Binary,DbType.Binary,
									DDTypes.SQLDD_NFBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.BINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-1,false);
		private static readonly TypeMap _VarCharForBit  = new TypeMap(
									"VARCHAR({0})",
									IfxType.VarBinary,DbType.Binary,
									DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.VARBINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-1,false);
		private static readonly TypeMap _Binary           = new TypeMap(
									"BINARY({0})",
									IfxType.Binary,DbType.Binary,
									DDTypes.SQLDD_NBINARY, DDTypes.SQLDD_NBINARY, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.BINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-1,false);
		private static readonly TypeMap _VarBinary        = new TypeMap(
									"VARBINARY({0})",
									IfxType.VarBinary,DbType.Binary,
									DDTypes.SQLDD_NVARBINARY, DDTypes.SQLDD_NVARBINARY, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.VARBINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-1,false);
		/// <summary>
		/// Uses the LONG VARCHAR name, which has no length placeholder, like _LongVarChar.
		/// </summary>
		internal static readonly TypeMap _LongVarBinary   = new TypeMap(
									"LONG VARCHAR",
									IfxType.LongVarBinary,DbType.Binary,
									DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.LONGVARBINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-1,false);
		/// <summary>
		/// Graphic rows use WCHAR in both directions, unlike the CHAR-family rows.
		/// </summary>
		internal static readonly TypeMap _Graphic        = new TypeMap(
									"GRAPHIC({0})",
									IfxType.Graphic,DbType.String,
									DDTypes.SQLDD_NFCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.WCHAR, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.WCHAR,
									-1,-1,false);
		internal static readonly TypeMap _VarGraphic     = new TypeMap(
									"VARGRAPHIC({0})",
									IfxType.VarGraphic,DbType.String,
									DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.WVARCHAR, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.WCHAR,
									-1,-1,false);
		internal static readonly TypeMap _LongVarGraphic = new TypeMap(
									"LONG VARGRAPHIC",
									IfxType.LongVarGraphic,DbType.String,
									DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.WLONGVARCHAR, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.WCHAR,
									-1,-1,false);
		internal static readonly TypeMap _Clob           = new TypeMap(
									"CLOB({0})",
									IfxType.Clob,DbType.String,
									DDTypes.SQLDD_NLOBCMIXED, DDTypes.SQLDD_NLOBCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.CLOB, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.CHAR,
									-1,-1,false);
		internal static readonly TypeMap _Blob           = new TypeMap(
									"BLOB({0})",
									IfxType.Blob,DbType.Binary,
									DDTypes.SQLDD_NLOBBYTES,DDTypes.SQLDD_NLOBBYTES, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.BLOB, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-1,false);
		internal static readonly TypeMap _DbClob         = new TypeMap(
									"DBCLOB({0})",
									IfxType.DbClob,DbType.String,
									DDTypes.SQLDD_NLOBCDBCS, DDTypes.SQLDD_NLOBCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.DBCLOB, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.WCHAR,
									-1,-1,false);
		internal static readonly TypeMap _Datalink       = new TypeMap(
									"DATALINK LINKTYPE URL",
									IfxType.Datalink,DbType.String,
									DDTypes.SQLDD_NMIXEDDLINK, DDTypes.SQLDD_NMIXEDDLINK, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.DATALINK, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.WCHAR,
									-1,-1,false);
		/// <summary>
		/// A fixed 40-byte binary bound as SQL BINARY; the name is a whole column definition, which
		/// GetTypeName returns as is.
		/// </summary>
		internal static readonly TypeMap _RowId          = new TypeMap(
									"ROWID NOT NULL GENERATED ALWAYS",
									IfxType.RowId, DbType.Binary, 
									DDTypes.SQLDD_NROWID, DDTypes.SQLDD_NROWID, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.BINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									40,40,false);

		/// <summary>
		/// Serves both byte and sbyte as 1-byte binary; the name has no format placeholder, so
		/// GetTypeName returns it unchanged.
		/// </summary>
		private static readonly TypeMap _Byte            = new TypeMap(
									"CHAR(l) FOR BIT DATA",
									IfxType.Binary,DbType.Binary,
									DDTypes.SQLDD_NVBYTES,DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof(System.Byte[]),false,
									Ifx32.SQL_TYPE.BINARY, 
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									1,1,false);
		/// <summary>
		/// Stored as SMALLINT but tagged DbType.Boolean and CLI_C_BOOL_OLEDB.
		/// </summary>
		private static readonly TypeMap _Boolean   = new TypeMap(
									"SMALLINT",
									IfxType.SmallInt,DbType.Boolean,
									DDTypes.SQLDD_NINT2_LE,DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_BOOL_OLEDB, typeof(System.Boolean),false,
									Ifx32.SQL_TYPE.SMALLINT, 
									Ifx32.SQL_C.SSHORT,
									Ifx32.SQL_C.SSHORT,
									2,5,true);
		/// <summary>
		/// Binds as binary C data with the internally encoded XML description code; its column size
		/// of -2 sets it apart from the -1 of other variable-length rows.
		/// </summary>
		private static readonly TypeMap _Xml             = new TypeMap(
									"XML",
									IfxType.Xml,DbType.Xml,
									DDTypes.SQLDD_NXMLSTR_INTENC, DDTypes.SQLDD_NXMLSTR_INTENC, CTypes.CLI_C_BINARY, typeof(string),false,
									Ifx32.SQL_TYPE.XML,
									Ifx32.SQL_C.BINARY,
									Ifx32.SQL_C.BINARY,
									-1,-2,false);
		/// <summary>
		/// Returned only by FromValue for IfxDecimal: keeps the DECIMAL SQL type and name but
		/// exchanges the value as a wide-character string.
		/// </summary>
		private static readonly TypeMap _IfxDecimal      = new TypeMap(
									"DEC({0},{1})",
									IfxType.Decimal,DbType.String,
									DDTypes.SQLDD_NDECIMAL,DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.DECIMAL, 
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.WCHAR,
									16,31,false);
		/// <summary>
		/// The two DECFLOAT rows differ in C type (DECIMAL64 vs DECIMAL128) and sizes; FromDDType
		/// and FromValue choose between them, while FromIfxType and FromSqlType always give the
		/// 34-digit row.
		/// </summary>
		internal static readonly TypeMap _DecimalFloat16 = new TypeMap(
									"DECFLOAT(16)",
									IfxType.DecimalFloat, DbType.Decimal,
									DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT, CTypes.CLI_C_DECIMAL64, typeof(System.Decimal),false,
									Ifx32.SQL_TYPE.DECFLOAT, 
									Ifx32.SQL_C.DECIMAL64,
									Ifx32.SQL_C.DECIMAL64,
									16,23,true);
		internal static readonly TypeMap _DecimalFloat34 = new TypeMap(
									"DECFLOAT(34)",
									IfxType.DecimalFloat, DbType.Decimal,
									DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT, CTypes.CLI_C_DECIMAL128,typeof(System.Decimal),false,
									Ifx32.SQL_TYPE.DECFLOAT, 
									Ifx32.SQL_C.DECIMAL128,
									Ifx32.SQL_C.DECIMAL128,
									34,42,true);
		/// <summary>
		/// Returned by FromIfxType for DynArray; apart from its name it matches _VarChar, including
		/// IfxType.VarChar, so its _db2Type does not distinguish it from a plain VARCHAR.
		/// </summary>
		internal static readonly TypeMap _DynArray       = new TypeMap(
									"UNIDYNARRAY",
									IfxType.VarChar, DbType.String,
									DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof(string),false,
									Ifx32.SQL_TYPE.VARCHAR,
									Ifx32.SQL_C.WCHAR,
									Ifx32.SQL_C.CHAR,
									-1,-1,false);
	}
}
