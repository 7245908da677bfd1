/*
 * Translates between the type systems a DB2 provider deals with: DB2Type, System.Data.DbType,
 * DDTypes codes, CLI SQL and C type codes, and CLR types or runtime values. Each TypeMap is an
 * immutable bundle of one matching set of these codes plus buffer and column sizes. The class
 * hands out only the fixed static instances declared near the end, so callers share them and
 * compare them by reference. The From* lookups each pick one of those instances. FromValue also
 * reports a byte length through its ref parameter, and several lookups return the extended
 * timestamp map only when a connection reports support for variable-length timestamps. GetTypeName
 * renders a map's name template into a SQL type name such as DEC(10,2), and the trailing helpers
 * pack numeric trace ids and forward entry, exit and data events to DB2Trace.
 */
namespace IBM.Data.DB2
{
  /// <summary>
  /// Sealed with a private constructor, so the static readonly fields below are the only TypeMap
  /// objects that exist. Code that gets a map from any lookup here can therefore test it by
  /// reference, for example against _Invalid.
  /// </summary>
  internal sealed class TypeMap
  {
    /// <summary>
    /// Either a plain name or a composite format string. The {0} placeholder takes a length or a
    /// fractional-second digit count, and the DEC templates take {0},{1} for precision and scale;
    /// GetTypeName fills them. Names without placeholders pass through string.Format unchanged.
    /// </summary>
    internal readonly string _db2TypeName;
    /// <summary>
    /// Drives the switch in GetTypeName. Several maps carry the same value: _SmallInt, _USmallInt
    /// and _Boolean all carry SmallInt, and _DynArray carries VarChar.
    /// </summary>
    internal readonly DB2Type _db2Type;
    internal readonly System.Data.DbType _dbType;
    /// <summary>
    /// In numeric and date maps _ddType and _inputDDtype hold the same code. Most character maps
    /// differ, for example _VarChar pairs SQLDD_NVCMIXED here with SQLDD_NVCDBCS in _inputDDtype,
    /// and _Clob pairs SQLDD_NLOBCMIXED with SQLDD_NLOBCDBCS.
    /// </summary>
    internal readonly DDTypes _ddType;
    internal readonly DDTypes _inputDDtype;
    /// <summary>
    /// The unsigned maps _USmallInt, _UInteger and _UBigInt differ from their signed twins only in
    /// this field and in _type.
    /// </summary>
    internal readonly CTypes _cType;
    /// <summary>
    /// The CLR type a value of this map is exposed as; it need not follow the DB2 type, e.g.
    /// _Boolean is SMALLINT on the DB2 side but typeof(bool) here.
    /// </summary>
    internal readonly System.Type _type;
    /// <summary>
    /// Set to true only in _Date, _Time, _Timestamp, _TimestampExt, _TimestampOffset and _Char;
    /// every other map passes false.
    /// </summary>
    internal readonly bool _isConvert;
    internal readonly DB232.SQL_TYPE _sql_type;
    /// <summary>
    /// _sql_c and _param_sql_c are equal in every map except _Char, _VarChar, _LongVarChar, _Clob
    /// and _DynArray, where _sql_c is WCHAR and _param_sql_c is CHAR.
    /// </summary>
    internal readonly DB232.SQL_C _sql_c;
    internal readonly DB232.SQL_C _param_sql_c;
    /// <summary>
    /// Fixed-width maps carry their byte size here, e.g. 4 for _Integer and 20 for _TimestampExt;
    /// variable-length maps carry -1.
    /// </summary>
    internal readonly int _bufferSize;
    /// <summary>
    /// Fixed-width maps carry a display width, e.g. 10 for _Date and 8 for _Time, which GetTypeName
    /// adds up for timestamps. Variable-length maps carry -1, and _Xml and _BinaryXml carry -2.
    /// </summary>
    internal readonly int _columnSize;
    /// <summary>
    /// True for the integer, floating point, DECIMAL, DECFLOAT and _Boolean maps; false for all
    /// date, character, binary and other maps, including _DB2Decimal.
    /// </summary>
    internal readonly bool _signType;

    /// <summary>
    /// Called only by the static field initializers below. It stores each argument as given, with
    /// no validation, into readonly fields, so a map never changes after type initialization.
    /// </summary>
    private TypeMap(
      string db2TypeName,
      DB2Type db2Type,
      System.Data.DbType dbType,
      DDTypes ddType,
      DDTypes inputDDtype,
      CTypes cType,
      System.Type type,
      bool bConvert,
      DB232.SQL_TYPE sql_type,
      DB232.SQL_C sql_c,
      DB232.SQL_C param_sql_c,
      int bsize,
      int csize,
      bool signType)
    {
      this._db2TypeName = db2TypeName;
      this._db2Type = db2Type;
      this._dbType = dbType;
      this._ddType = ddType;
      this._inputDDtype = inputDDtype;
      this._cType = cType;
      this._type = type;
      this._isConvert = bConvert;
      this._sql_type = sql_type;
      this._sql_c = sql_c;
      this._param_sql_c = param_sql_c;
      this._bufferSize = bsize;
      this._columnSize = csize;
      this._signType = signType;
    }

    /// <summary>
    /// Maps each DB2Type to one shared map. Aliases collapse onto one map: Serial goes to _Integer,
    /// BigSerial, Int8 and Serial8 go to _BigInt, DateTime goes to _Timestamp, Text goes to _Clob
    /// and Byte goes to _Blob. This lookup takes no connection, so it never returns _TimestampExt,
    /// and DecimalFloat always gets the 34-digit map.
    /// </summary>
    internal static TypeMap FromDB2Type(DB2Type db2Type)
    {
      switch (db2Type)
      {
        case DB2Type.SmallInt:
          return _SmallInt;
        case DB2Type.Integer:
        case DB2Type.Serial:
          return _Integer;
        case DB2Type.BigInt:
        case DB2Type.BigSerial:
        case DB2Type.Int8:
        case DB2Type.Serial8:
          return _BigInt;
        case DB2Type.Real:
          return _Real;
        case DB2Type.Double:
        case DB2Type.Float:
          return _Double;
        case DB2Type.Real370:
          return _Real370;
        case DB2Type.Decimal:
        case DB2Type.Numeric:
        // Money shares the DECIMAL map, so it binds as a CLR decimal.
        case DB2Type.Money:
          return _Decimal;
        case DB2Type.DecimalFloat:
          return _DecimalFloat34;
        case DB2Type.Date:
          return _Date;
        case DB2Type.Time:
          return _Time;
        case DB2Type.Timestamp:
        case DB2Type.DateTime:
          return _Timestamp;
        case DB2Type.TimeStampWithTimeZone:
          return _TimestampOffset;
        case DB2Type.Char:
          return _Char;
        case DB2Type.VarChar:
          return _VarChar;
        case DB2Type.LongVarChar:
          return _LongVarChar;
        // Binary and VarBinary resolve to the FOR BIT DATA maps, not to _Binary and _VarBinary,
        // which only FromDDType and FromSqlType return.
        case DB2Type.Binary:
          return _CharForBit;
        case DB2Type.VarBinary:
          return _VarCharForBit;
        case DB2Type.LongVarBinary:
          return _LongVarBinary;
        case DB2Type.Graphic:
          return _Graphic;
        case DB2Type.VarGraphic:
          return _VarGraphic;
        case DB2Type.LongVarGraphic:
          return _LongVarGraphic;
        case DB2Type.Clob:
        case DB2Type.Text:
          return _Clob;
        case DB2Type.Blob:
        case DB2Type.Byte:
          return _Blob;
        case DB2Type.DbClob:
          return _DbClob;
        case DB2Type.Datalink:
          return _Datalink;
        case DB2Type.RowId:
          return _RowId;
        case DB2Type.Xml:
          return _Xml;
        case DB2Type.BinaryXml:
          return _BinaryXml;
        case DB2Type.DynArray:
          return _DynArray;
        case DB2Type.Cursor:
          return _Cursor;
        // Invalid is an accepted input and returns the _Invalid map rather than throwing.
        case DB2Type.Invalid:
          return _Invalid;

        default:
          // Any DB2Type not listed above throws instead of falling back to a default map.
          throw ODC.UnknownDB2Type(db2Type);
      }
    }

    /// <summary>
    /// Maps an ADO.NET DbType to a map. The connection may be null; it is consulted only for
    /// DateTime. Unlisted DbTypes such as Guid, UInt32 or DateTime2 throw.
    /// </summary>
    internal static TypeMap FromDbType(System.Data.DbType dbType, DB2Connection connection)
    {
      switch (dbType)
      {
        case System.Data.DbType.AnsiString:
          return _VarChar;
        case System.Data.DbType.AnsiStringFixedLength:
          return _Char;
        case System.Data.DbType.Binary:
          return _VarCharForBit;
        // Byte and SByte both resolve to the one-byte _Byte map, and Currency, like Decimal,
        // resolves to _Decimal.
        case System.Data.DbType.Byte:
          return _Byte;
        case System.Data.DbType.Boolean:
          return _Boolean;
        case System.Data.DbType.Currency:
          return _Decimal;
        case System.Data.DbType.Date:
          return _Date;
        case System.Data.DbType.DateTime:
          // The extended timestamp map is chosen only when a connection is given and it reports
          // VARIABLE_LEN_TIMESTAMP support; a null connection gives the plain TIMESTAMP map.
          if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
            return _TimestampExt;
          return _Timestamp;
        case System.Data.DbType.DateTimeOffset:
          return _TimestampOffset;
        case System.Data.DbType.Decimal:
          return _Decimal;
        case System.Data.DbType.Double:
          return _Double;
        case System.Data.DbType.Int16:
          return _SmallInt;
        case System.Data.DbType.Int32:
          return _Integer;
        case System.Data.DbType.Int64:
          return _BigInt;
        case System.Data.DbType.SByte:
          return _Byte;
        case System.Data.DbType.Single:
          return _Real;
        case System.Data.DbType.String:
          return _VarChar;
        case System.Data.DbType.StringFixedLength:
          return _Char;
        case System.Data.DbType.Time:
          return _Time;
        case System.Data.DbType.Xml:
          return _Xml;
        // Object has no natural DB2 type here and is bound as VARCHAR.
        case System.Data.DbType.Object:
          return _VarChar;

        default:
          throw ADP.DbTypeNotSupported(dbType, typeof(DB2Type));
      }
    }

    /// <summary>
    /// Maps a DDTypes code to a map. Precision matters only for SQLDD_DECFLOAT, and the connection
    /// only for SQLDD_TIMESTAMP. The big-endian and little-endian variants of each integer and
    /// floating point code resolve to the same map.
    /// </summary>
    internal static TypeMap FromDDType(DDTypes ddType, uint precision, DB2Connection connection)
    {
      // Clears bit 0 before the switch, so two codes that differ only in that bit reach the same
      // case. That is why the case labels can omit the SQLDD_N* codes used in the static maps.
      ddType &= ~(DDTypes) 1;
      switch (ddType)
      {
        case DDTypes.SQLDD_INT4_BE:
          return _Integer;
        case DDTypes.SQLDD_INT4_LE:
          return _Integer;
        case DDTypes.SQLDD_INT2_BE:
          return _SmallInt;
        case DDTypes.SQLDD_INT2_LE:
          return _SmallInt;
        case DDTypes.SQLDD_FLT8_370:
        case DDTypes.SQLDD_FLT8_IEEE_BE:
        case DDTypes.SQLDD_FLT8_IEEE_LE:
          return _Double;
        case DDTypes.SQLDD_FLT4_370:
          return _Real370;
        case DDTypes.SQLDD_FLT4_IEEE_BE:
        case DDTypes.SQLDD_FLT4_IEEE_LE:
          return _Real;
        case DDTypes.SQLDD_DECIMAL:
        // Packed decimal and both zoned forms share the DECIMAL map.
        case DDTypes.SQLDD_ZONED:
        case DDTypes.SQLDD_ZONED2:
          return _Decimal;
        case DDTypes.SQLDD_INT8_BE:
        case DDTypes.SQLDD_INT8_LE:
          return _BigInt;
        // The three locator codes return the same maps as the matching LOB data codes further
        // down.
        case DDTypes.SQLDD_LOBBLOC:
          return _Blob;
        case DDTypes.SQLDD_LOBCLOC:
          return _Clob;
        case DDTypes.SQLDD_LOBCDBCSLOC:
          return _DbClob;
        case DDTypes.SQLDD_ROWID:
          return _RowId;
        case DDTypes.SQLDD_DATE:
          return _Date;
        case DDTypes.SQLDD_TIME:
          return _Time;
        case DDTypes.SQLDD_TIMESTAMP:
          if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
            return _TimestampExt;
          return _Timestamp;
        case DDTypes.SQLDD_TIMESTAMP_TIMEZONE:
          return _TimestampOffset;
        case DDTypes.SQLDD_FBYTES:
          return _CharForBit;
        case DDTypes.SQLDD_VBYTES:
          return _VarCharForBit;
        case DDTypes.SQLDD_LVBYTES:
          return _LongVarBinary;
        case DDTypes.SQLDD_FCSBCS:
          return _Char;
        case DDTypes.SQLDD_VCSBCS:
          return _VarChar;
        case DDTypes.SQLDD_LVCSBCS:
          return _LongVarChar;
        case DDTypes.SQLDD_FCDBCS:
          return _Graphic;
        case DDTypes.SQLDD_VCDBCS:
          return _VarGraphic;
        case DDTypes.SQLDD_LVCDBCS:
          return _LongVarGraphic;
        case DDTypes.SQLDD_FCMIXED:
          return _Char;
        case DDTypes.SQLDD_VCMIXED:
          return _VarChar;
        case DDTypes.SQLDD_LVCMIXED:
          return _LongVarChar;
        case DDTypes.SQLDD_SBCSDLINK:
        case DDTypes.SQLDD_MIXEDDLINK:
          return _Datalink;
        case DDTypes.SQLDD_LOBBYTES:
          return _Blob;
        case DDTypes.SQLDD_LOBCSBCS:
          return _Clob;
        case DDTypes.SQLDD_LOBCDBCS:
          return _DbClob;
        case DDTypes.SQLDD_LOBCMIXED:
          return _Clob;
        case DDTypes.SQLDD_XMLSTR_INTENC:
        case DDTypes.SQLDD_XMLSTR_EXTENC:
          return _Xml;
        case DDTypes.SQLDD_DECFLOAT:
          // Precision 8 selects DECFLOAT(16); any other value, e.g. 16, selects DECFLOAT(34).
          if ((int) precision != 8)
            return _DecimalFloat34;
          return _DecimalFloat16;
        case DDTypes.SQLDD_BINARY:
          return _Binary;
        case DDTypes.SQLDD_VARBINARY:
          return _VarBinary;
        case DDTypes.SQLDD_BOOLEAN:
          return _Boolean;

        default:
          // The exception receives ddType with bit 0 already cleared, not the value the caller
          // passed.
          throw ADP.DDTypeNotSupported(ddType, typeof(DDTypes));
      }
    }

    /// <summary>
    /// Same as the full overload with length 0 and no connection. Strings therefore always get
    /// _VarChar, byte arrays get _VarCharForBit, and DateTime gets the plain TIMESTAMP map.
    /// </summary>
    internal static TypeMap FromSystemType(System.Type dataType)
    {
      return FromSystemType(dataType, 0, null);
    }

    /// <summary>
    /// Maps a CLR type, with an optional length, to a map. iLength is compared exactly as given
    /// against 32672 and 32700 and is not doubled for strings, unlike in FromValue. For example, a
    /// string of length 32680 gives _LongVarChar and one of 40000 gives _Clob.
    /// </summary>
    internal static TypeMap FromSystemType(System.Type dataType, int iLength, DB2Connection connection)
    {
      switch (System.Type.GetTypeCode(dataType))
      {
        case System.TypeCode.Boolean:
          return _Boolean;
        case System.TypeCode.Byte:
          return _Byte;
        case System.TypeCode.Char:
          return _Char;
        case System.TypeCode.DateTime:
          if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
            return _TimestampExt;
          return _Timestamp;
        // DBNull and Empty carry no data type and are rejected.
        case System.TypeCode.DBNull:
          throw ADP.InvalidDataType(System.TypeCode.DBNull);
        case System.TypeCode.Decimal:
          return _Decimal;
        case System.TypeCode.Double:
          return _Double;
        case System.TypeCode.Empty:
          throw ADP.InvalidDataType(System.TypeCode.Empty);
        case System.TypeCode.Int16:
          return _SmallInt;
        case System.TypeCode.Int32:
          return _Integer;
        case System.TypeCode.Int64:
          return _BigInt;
        // Among types reporting TypeCode.Object, only byte[], TimeSpan, DB2Real370 and
        // DateTimeOffset are recognized; any other class or struct throws UnknownDataType.
        case System.TypeCode.Object:
          if (dataType == typeof (byte[]))
          {
            // For byte arrays the checks run from largest to smallest. A length of 32673 to 32700
            // gives _LongVarBinary, above that gives _Blob, and 32672 or less gives
            // _VarCharForBit.
            if (iLength > 32700)
              return _Blob;
            if (iLength > 32672)
              return _LongVarBinary;
            return _VarCharForBit;
          }
          if (dataType == typeof (System.TimeSpan))
            return _Time;
          if (dataType == typeof (IBM.Data.DB2Types.DB2Real370))
            return _Real370;
          if (dataType == typeof (System.DateTimeOffset))
            return _TimestampOffset;
          throw ADP.UnknownDataType(dataType);
        case System.TypeCode.SByte:
          return _Byte;
        case System.TypeCode.Single:
          return _Real;
        case System.TypeCode.String:
          if (iLength > 32700)
            return _Clob;
          if (iLength > 32672)
            return _LongVarChar;
          return _VarChar;
        // Unsigned types are widened to the next larger signed map, so every value of the CLR type
        // fits. UInt16 goes to INT, UInt32 to BIGINT and UInt64 to DECIMAL.
        case System.TypeCode.UInt16:
          return _Integer;
        case System.TypeCode.UInt32:
          return _BigInt;
        case System.TypeCode.UInt64:
          return _Decimal;

        default:
          throw ADP.UnknownDataTypeCode(dataType, System.Type.GetTypeCode(dataType));
      }
    }

    /// <summary>
    /// Convenience overload: no connection, no array binding, an empty parameter name and a
    /// single-row command, so DateTime values get the plain TIMESTAMP map.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static TypeMap FromValue(object oValue, ref int iByteLength)
    {
      return FromValue(oValue, ref iByteLength, null, 0, "", false);
    }

    /// <summary>
    /// Same defaults as the overload above, except that the connection is passed on for the
    /// timestamp checks.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static TypeMap FromValue(object oValue, ref int iByteLength, DB2Connection connection)
    {
      return FromValue(oValue, ref iByteLength, connection, 0, "", false);
    }

    /// <summary>
    /// Array-binding entry point without a connection, so timestamp values always get the 16-byte
    /// plain map.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static TypeMap FromValue(object oValue, ref int iByteLength, int iArrayLength, string parameterName, bool bMultiRowCmd)
    {
      return FromValue(oValue, ref iByteLength, null, iArrayLength, parameterName, bMultiRowCmd);
    }

    /// <summary>
    /// Chooses a map from a runtime value and overwrites iByteLength on every path that returns. It
    /// gets a byte count for sized values, -1 for a null value, -2 for readers and streams whose
    /// length is not read up front, and -3 for every array-bound (iArrayLength &gt; 0) or multi-row
    /// value. In multi-row mode oValue is the array of per-row values and the first real row
    /// decides the map. In array mode oValue is a one-dimensional array whose element type decides.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal static TypeMap FromValue(object oValue, ref int iByteLength, DB2Connection connection, int iArrayLength, string parameterName, bool bMultiRowCmd)
    {
      // Entry trace for this function with the array length, parameter name and multi-row flag.
      // The matching exit trace further down runs only when nothing above it throws.
      pdFncEntry3(1501u, TypeMap.PD_TYPE_SINT, 0, iArrayLength, TypeMap.PD_TYPE_STRING, 0, parameterName, TypeMap.PD_TYPE_BOOL, 0, bMultiRowCmd);
      System.Array ary = null;
      TypeMap r_typeMap = null;

      if (bMultiRowCmd)
      {
        // In multi-row mode the value must be a System.Array; any other object makes this cast
        // throw InvalidCastException.
        ary = (System.Array) oValue;
        int nextItem = 0;

        // Looks for the first row value that is not null, DBNull, DB2Parameter.Default or
        // DB2Parameter.Unassigned. nextItem records the index just after it, for the DECFLOAT
        // search below.
        for (int ctr = 0; ctr < ary.Length; ctr++)
        {
          oValue = ary.GetValue(ctr);
          if (oValue != null && oValue != System.DBNull.Value
            && oValue != DB2Parameter.Default && oValue != DB2Parameter.Unassigned)
          {
            nextItem = ctr + 1;
            break;
          }
          // Reset on every skipped row, so an array made only of placeholders leaves oValue null
          // rather than holding the last placeholder; the null branch then yields -3 and _VarChar.
          oValue = null;
        }

        // When the first real row is a CLR decimal, later rows are searched for a DB2DecimalFloat,
        // and the first one found replaces oValue so the whole batch binds as DECFLOAT. For rows
        // {null, 1.5m, DB2DecimalFloat}, nextItem is 2, the third row is picked, and the result is
        // _DecimalFloat34 with 16 bytes.
        if (oValue != null && oValue.GetType() == typeof (decimal))
        {
          object oItemValue = null;

          for (int ctr = nextItem; ctr < ary.Length; ctr++)
          {
            oItemValue = ary.GetValue(ctr);
            if (oItemValue != null && oItemValue.GetType() == typeof (IBM.Data.DB2Types.DB2DecimalFloat))
            {
              oValue = oItemValue;
              break;
            }
          }
        }
      }

      // A null or DBNull value carries no type information, so VARCHAR is used. The length is -1
      // for a single value and -3 in multi-row mode.
      if (oValue == null || oValue == System.DBNull.Value)
      {
        if (bMultiRowCmd)
          iByteLength = -3;
        else
          iByteLength = -1;
        r_typeMap = _VarChar;
      }
      else
      {
        System.Type valueType = oValue.GetType();

        System.TypeCode valueTypeCode;

        // Array binding requires a one-dimensional array with at least iArrayLength elements, so
        // element 0 always exists when it is read below. The element type's TypeCode picks the
        // case. For example, an int[] gives Int32 and 4 bytes per element, while an object[]
        // reaches the Object case and throws InvalidCast.
        if (iArrayLength > 0)
        {
          if (!valueType.IsArray)
            throw ADP.ArrayLength_InvalidParameterValue(parameterName, "ArrayLength");

          ary = (System.Array) oValue;

          if (ary.Rank != 1)
            throw ADP.ArrayLength_InvalidParameterValue(parameterName, "ArrayLength");

          if (iArrayLength > ary.Length)
            throw ADP.ArrayLength_InvalidValue(parameterName, ary.Length);

          valueType = valueType.GetElementType();

          valueTypeCode = System.Type.GetTypeCode(valueType);

          oValue = ary.GetValue (0);
        }
        else
        {
          valueTypeCode = System.Type.GetTypeCode(valueType);
        }

        // In each case the reported length matches the chosen map's _bufferSize where that is
        // fixed. For example, Int32 gives 4 for _Integer and Decimal gives 16 for _Decimal.
        switch (valueTypeCode)
        {
          case System.TypeCode.Int32:
            iByteLength = 4;
            r_typeMap = _Integer;
            break;
          case System.TypeCode.String:
            // Single strings are measured as two bytes per UTF-16 char. "abc" gives 6 and
            // _VarChar, 16,337 chars give 32,674 and _LongVarChar, and 16,351 chars give 32,702
            // and _Clob. The -3 used for arrays and multi-row values is below both limits, so
            // those bind as VARCHAR.
            iByteLength = iArrayLength > 0 || bMultiRowCmd ? -3 : ((string) oValue).Length * 2;
            if (iByteLength > 32700)
              r_typeMap = _Clob;
            else
              if (iByteLength > 32672)
              r_typeMap = _LongVarChar;
            else
              r_typeMap = _VarChar;
            break;
          case System.TypeCode.Int16:
            iByteLength = 2;
            r_typeMap = _SmallInt;
            break;
          case System.TypeCode.Int64:
            iByteLength = 8;
            r_typeMap = _BigInt;
            break;
          case System.TypeCode.Single:
            iByteLength = 4;
            r_typeMap = _Real;
            break;
          case System.TypeCode.Double:
            iByteLength = 8;
            r_typeMap = _Double;
            break;
          case System.TypeCode.Decimal:
            iByteLength = 16;
            r_typeMap = _Decimal;
            break;
          // The 20- or 16-byte length matches the buffer size of the timestamp map chosen by the
          // connection's feature check.
          case System.TypeCode.DateTime:

            if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
            {
              iByteLength = 20;
              r_typeMap = _TimestampExt;
            }
            else
            {
              iByteLength = 16;
              r_typeMap = _Timestamp;
            }
            break;
          case System.TypeCode.Boolean:
            // Boolean values are sent as a 2-byte SMALLINT through _Boolean.
            iByteLength = 2;
            r_typeMap = _Boolean;
            break;
          case System.TypeCode.Byte:
            iByteLength = 1;
            r_typeMap = _Byte;
            break;
          // Object values are tested in a fixed order, and the first match breaks out of the
          // switch; a value matching none of the tests ends at the InvalidCast below. Subclasses
          // are caught by the is tests for XML, streams and readers, but the other tests compare
          // exact types.
          case System.TypeCode.Object:
            if (valueType == typeof (byte[]))
            {
              // A byte[][] array parameter or a multi-row byte[] column always binds as BLOB with
              // length -3, whatever the sizes of the individual arrays.
              if (iArrayLength > 0 || bMultiRowCmd)
              {
                iByteLength = -3;
                r_typeMap = _Blob;
              }
              else
              {
                // Byte arrays are measured in bytes with no doubling. 32,673 bytes give
                // _LongVarBinary and 32,701 bytes give _Blob.
                iByteLength = ((byte[]) oValue).Length;

                if (iByteLength > 32700)
                  r_typeMap = _Blob;
                else
                  if (iByteLength > 32672)
                  r_typeMap = _LongVarBinary;
                else
                  r_typeMap = _VarCharForBit;
              }
              break;
            }

            if (valueType == typeof (char[]))
            {
              if (iArrayLength > 0 || bMultiRowCmd)
              {
                iByteLength = -3;
                r_typeMap = _Clob;
              }
              else
              {
                // A char array is measured like a string at two bytes per char, so 20 chars give
                // 40 and _VarChar.
                iByteLength = ((char[]) oValue).Length * 2;

                if (iByteLength > 32700)
                  r_typeMap = _Clob;
                else
                  if (iByteLength > 32672)
                  r_typeMap = _LongVarChar;
                else
                  r_typeMap = _VarChar;
              }
              break;
            }

            if (valueType == typeof (System.TimeSpan))
            {
              // TimeSpan binds as TIME with 6 bytes, in single, array and multi-row mode alike.
              iByteLength = 6;
              r_typeMap = _Time;
              break;
            }

            // Array parameters whose element type reaches this point are rejected, so every test
            // below runs only for a single value or a multi-row command.
            if (iArrayLength > 0)
              throw ADP.InvalidCast();

            if (valueType == typeof (IBM.Data.DB2Types.DB2String))
            {
              // A null DB2String gives -1, which is below both limits, so it maps to _VarChar; a
              // non-null one is measured at two bytes per char.
              if (iArrayLength > 0 || bMultiRowCmd)
                iByteLength = -3;
              else
                if (((IBM.Data.DB2Types.DB2String) oValue).IsNull)
                iByteLength = -1;
              else
                iByteLength = ((IBM.Data.DB2Types.DB2String) oValue).Value.Length * 2;

              if (iByteLength > 32700)
                r_typeMap = _Clob;
              else
                if (iByteLength > 32672)
                r_typeMap = _LongVarChar;
              else
                r_typeMap = _VarChar;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Binary))
            {
              // DB2Binary is measured by its Length in bytes and sized against the same limits as
              // byte[].
              if (iArrayLength > 0 || bMultiRowCmd)
                iByteLength = -3;
              else
                if (((IBM.Data.DB2Types.DB2Binary) oValue).IsNull)
                iByteLength = -1;
              else
                iByteLength = ((IBM.Data.DB2Types.DB2Binary) oValue).Length;
              if (iByteLength > 32700)
                r_typeMap = _Blob;
              else
                if (iByteLength > 32672)
                r_typeMap = _LongVarBinary;
              else
                r_typeMap = _VarCharForBit;
              break;
            }

            // The DB2 structs from here to DB2Date follow one pattern. Only a single value is
            // tested for IsNull, which gives -1 with the same map; otherwise the fixed size of
            // that type is reported, even for null rows of a multi-row command.
            if (valueType == typeof (IBM.Data.DB2Types.DB2Time))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Time) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _Time;
                  break;
                }
              iByteLength = 6;
              r_typeMap = _Time;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Int16))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Int16) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _SmallInt;
                  break;
                }
              iByteLength = 2;
              r_typeMap = _SmallInt;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Int32))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Int32) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _Integer;
                  break;
                }
              iByteLength = 4;
              r_typeMap = _Integer;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Int64))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Int64) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _BigInt;
                  break;
                }
              iByteLength = 8;
              r_typeMap = _BigInt;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Real))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Real) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _Real;
                  break;
                }
              iByteLength = 4;
              r_typeMap = _Real;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Real370))
            {
              // DB2Real370 reports 8 bytes because _Real370 binds as an 8-byte double.
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Real370) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _Real370;
                  break;
                }
              iByteLength = 8;
              r_typeMap = _Real370;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Double))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Double) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _Double;
                  break;
                }
              iByteLength = 8;
              r_typeMap = _Double;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Date))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Date) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _Date;
                  break;
                }
              iByteLength = 6;
              r_typeMap = _Date;
              break;
            }

              // A null DB2TimeStamp still chooses between the extended and plain maps by the same
              // server check, so its map agrees with that of non-null values on the same
              // connection.
              if (valueType == typeof (IBM.Data.DB2Types.DB2TimeStamp))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2TimeStamp) oValue).IsNull)
                {
                  iByteLength = -1;
                  if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
                  {
                    r_typeMap = _TimestampExt;
                    break;
                  }
                  r_typeMap = _Timestamp;
                  break;
                }
              if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
              {
                iByteLength = 20;
                r_typeMap = _TimestampExt;
              }
              else
              {
                iByteLength = 16;
                r_typeMap = _Timestamp;
              }
              break;
            }

            if (valueType == typeof (System.DateTimeOffset) || valueType == typeof (IBM.Data.DB2Types.DB2TimeStampOffset))
            {
              // Only DB2TimeStampOffset is tested for IsNull; a DateTimeOffset struct is never
              // null. Both report 24 bytes, the _TimestampOffset buffer size.
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (oValue is IBM.Data.DB2Types.DB2TimeStampOffset && ((IBM.Data.DB2Types.DB2TimeStampOffset) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _TimestampOffset;
                  break;
                }
              iByteLength = 24;
              r_typeMap = _TimestampOffset;
              break;
            }

            // DB2DateTime is handled only when a connection is given and its server type is
            // DB2_IDS or DB2_JCC. In any other case the tests continue and the value ends at the
            // InvalidCast below.
            if (valueType == typeof (IBM.Data.DB2Types.DB2DateTime) && connection != null)
            {
              if (connection.eServerType == DB2ServerTypes.DB2_IDS || connection.eServerType == DB2ServerTypes.DB2_JCC)
              {
                if (iArrayLength == 0 && !bMultiRowCmd)
                  if (((IBM.Data.DB2Types.DB2DateTime) oValue).IsNull)
                  {
                    iByteLength = -1;
                    r_typeMap = _Timestamp;
                    break;
                  }
                iByteLength = 16;
                r_typeMap = _Timestamp;
                break;
              }
            }

              // DB2Decimal uses _DB2Decimal, which keeps the DEC name and DECIMAL SQL type but
              // binds through WCHAR as a string; 31 bytes matches that map's column size.
              if (valueType == typeof (IBM.Data.DB2Types.DB2Decimal))
            {
              if (iArrayLength == 0 && !bMultiRowCmd)
                if (((IBM.Data.DB2Types.DB2Decimal) oValue).IsNull)
                {
                  iByteLength = -1;
                  r_typeMap = _DB2Decimal;
                  break;
                }
              iByteLength = 31;
              r_typeMap = _DB2Decimal;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2DecimalFloat))
            {
              // ary holds either the multi-row array or the array parameter, set earlier, so the
              // loop below visits every row or element. Whatever digit counts they started with,
              // the batch binds as DECFLOAT(34) with 16 bytes.
              if (iArrayLength > 0 || bMultiRowCmd)
              {
                // Every DECFLOAT(16) value in the array is promoted to DECFLOAT(34)
                for (int ctr = 0; ctr < ary.Length; ctr++)
                {
                  object oItemValue = ary.GetValue(ctr);
                  if (oItemValue != null && oItemValue != System.DBNull.Value &&
                      oItemValue.GetType() == typeof (IBM.Data.DB2Types.DB2DecimalFloat))
                  {
                    IBM.Data.DB2Types.DB2DecimalFloat dp34Value = (IBM.Data.DB2Types.DB2DecimalFloat) oItemValue;
                    if (!dp34Value.IsNull)
                    {
                      if (dp34Value.m_context.m_digits == IBM.Data.DB2Types.DecimalContext.DecFloat16.m_digits)
                      {
                        dp34Value.m_decNumVal.NumberToDecimal128();
                        dp34Value.m_context = IBM.Data.DB2Types.DecimalContext.DecFloat34;
                      }
                    }
                  }
                }
                r_typeMap = _DecimalFloat34;
                iByteLength = 16;
              }
              else
              {
                // A single value keeps its own width: a context with DecFloat16's digit count
                // gives _DecimalFloat16 and 8 bytes, any other gives _DecimalFloat34 and 16.
                // IsNull is tested last, so a null keeps the chosen map but reports -1.
                IBM.Data.DB2Types.DB2DecimalFloat dp34 = (IBM.Data.DB2Types.DB2DecimalFloat) oValue;
                if (dp34.m_context.m_digits == IBM.Data.DB2Types.DecimalContext.DecFloat16.m_digits)
                {
                  r_typeMap = _DecimalFloat16;
                  iByteLength = 8;
                }
                else
                {
                  r_typeMap = _DecimalFloat34;
                  iByteLength = 16;
                }
                if (dp34.IsNull) iByteLength = -1;
              }
              break;
            }

              if (valueType == typeof (IBM.Data.DB2Types.DB2Xml))
            {
              // DB2Xml reports its own Length for a non-null single value and -1 for a null one.
              if (iArrayLength > 0 || bMultiRowCmd)
                iByteLength = -3;
              else
              {
                IBM.Data.DB2Types.DB2Xml value = (IBM.Data.DB2Types.DB2Xml) oValue;
                if (value.IsNull)
                  iByteLength = -1;
                else
                  iByteLength = value.Length;
              }
              r_typeMap = _Xml;
              break;
            }

            // XML readers, schemas and documents have no length known at this point, so a single
            // value reports -2 and an array or multi-row value reports -3.
            if ((valueType == typeof (System.Xml.XmlReader) || oValue is System.Xml.XmlReader ||
                 oValue is System.Xml.Schema.XmlSchema ||
                 (valueType == typeof (System.Xml.XmlDocument) || oValue is System.Xml.XmlDocument)))
            {
              iByteLength = iArrayLength == 0 && !bMultiRowCmd ? -2 : -3;
              r_typeMap = _Xml;
              break;
            }

            // Streams always bind as BLOB. A DB2Stream reports -2 without being inspected. Any
            // other stream must be readable or InvalidCast is thrown; a seekable one reports its
            // Length cast to int, and a non-seekable one reports -2.
            if (valueType == typeof (System.IO.Stream) || oValue is System.IO.Stream)
            {
              if (iArrayLength > 0 || bMultiRowCmd)
              {
                iByteLength = -3;
              }
              else
              {
                if (oValue is DB2Stream)
                {
                  iByteLength = -2;
                }
                else
                {
                  System.IO.Stream valueStream = (System.IO.Stream) oValue;

                  if (!valueStream.CanRead)
                    throw ADP.InvalidCast();

                  if (valueStream.CanSeek)
                    iByteLength = (int) valueStream.Length;
                  else
                    iByteLength = -2;
                }
              }
              r_typeMap = _Blob;
              break;
            }

            if (oValue is System.IO.TextReader)
            {
              // Any TextReader binds as CLOB, with -2 for a single value and -3 otherwise, since
              // its length is not read here.
              iByteLength = iArrayLength == 0 && !bMultiRowCmd ? -2 : -3;
              r_typeMap = _Clob;
              break;
            }

              if (valueType == typeof (IBM.Data.DB2Types.DB2Clob))
            {
              // DB2Clob is measured at two bytes per char and may bind as VARCHAR when small. For
              // example, 100 chars give 200 and _VarChar; only above 32700 bytes does it bind as
              // CLOB.
              if (iArrayLength > 0 || bMultiRowCmd)
                iByteLength = -3;
              else
                if (((IBM.Data.DB2Types.DB2Clob) oValue).IsNull)
                iByteLength = -1;
              else
                iByteLength = ((IBM.Data.DB2Types.DB2Clob) oValue).Length * 2;
              if (iByteLength > 32700)
                r_typeMap = _Clob;
              else
                if (iByteLength > 32672)
                r_typeMap = _LongVarChar;
              else
                r_typeMap = _VarChar;
              break;
            }

            if (valueType == typeof (IBM.Data.DB2Types.DB2Blob))
            {
              // DB2Blob binds as BLOB at any size, unlike DB2Binary, which is sized down to
              // VARCHAR FOR BIT DATA when small.
              if (iArrayLength > 0 || bMultiRowCmd)
                iByteLength = -3;
              else
                if (((IBM.Data.DB2Types.DB2Blob) oValue).IsNull)
                iByteLength = -1;
              else
                iByteLength = ((IBM.Data.DB2Types.DB2Blob) oValue).Length;
              r_typeMap = _Blob;
              break;
            }

              if (valueType == typeof (IBM.Data.DB2Types.DB2RowId))
            {
              // DB2RowId reports its own Length, or -1 when null.
              if (iArrayLength > 0 || bMultiRowCmd)
                iByteLength = -3;
              else
                if (((IBM.Data.DB2Types.DB2RowId) oValue).IsNull)
                iByteLength = -1;
              else
                iByteLength = ((IBM.Data.DB2Types.DB2RowId) oValue).Length;
              r_typeMap = _RowId;
              break;
            }

              // Reached by any Object value whose type matched none of the tests above.
              throw ADP.InvalidCast();

          case System.TypeCode.SByte:
            iByteLength = 1;
            r_typeMap = _Byte;
            break;
          case System.TypeCode.DBNull:
            // A single DBNull.Value is handled before the switch, so this case is reached through
            // an array parameter whose element type is DBNull.
            iByteLength = -1;
            r_typeMap = _VarChar;
            break;
          // Unlike FromSystemType, unsigned values keep their width here; the _U* maps bind with
          // unsigned C types while keeping the signed DB2 type.
          case System.TypeCode.UInt16:
            iByteLength = 2;
            r_typeMap = _USmallInt;
            break;
          case System.TypeCode.UInt32:
            iByteLength = 4;
            r_typeMap = _UInteger;
            break;
          case System.TypeCode.UInt64:
            iByteLength = 8;
            r_typeMap = _UBigInt;
            break;
          case System.TypeCode.Char:
            // A single char counts as one UTF-16 unit of 2 bytes and binds as CHAR.
            iByteLength = 2;
            r_typeMap = _Char;
            break;
          default:
            // Any TypeCode not handled above, such as Empty, throws.
            throw ADP.InvalidDataType(valueTypeCode);
        }
      }

      // Exit trace records the final length and the chosen map's name template. It is reached only
      // when no case above threw.
      pdFncExit2(1501u, 0, TypeMap.PD_TYPE_SINT, 0, iByteLength, TypeMap.PD_TYPE_STRING, 0, r_typeMap._db2TypeName);

      return r_typeMap;
    }

    /// <summary>
    /// Maps a CLI SQL type code to a map. Unlike the other lookups, an unknown code is traced and
    /// turned into _Invalid instead of throwing, so callers must check for _Invalid.
    /// </summary>
    internal static TypeMap FromSqlType(DB232.SQL_TYPE sqlType, DB2Connection connection)
    {
      switch (sqlType)
      {
        case DB232.SQL_TYPE.SMALLINT:
          return _SmallInt;
        case DB232.SQL_TYPE.INTEGER:
          return _Integer;
        case DB232.SQL_TYPE.BIGINT:
          return _BigInt;
        case DB232.SQL_TYPE.REAL:
          return _Real;
        case DB232.SQL_TYPE.FLOAT:
        case DB232.SQL_TYPE.DOUBLE:
          return _Double;
        case DB232.SQL_TYPE.DECIMAL:
        case DB232.SQL_TYPE.NUMERIC:
          return _Decimal;
        case DB232.SQL_TYPE.DECFLOAT:
          return _DecimalFloat34;
        case DB232.SQL_TYPE.DATE:
        case DB232.SQL_TYPE.TYPE_DATE:
          return _Date;
        case DB232.SQL_TYPE.TIME:
        case DB232.SQL_TYPE.TYPE_TIME:
          return _Time;
        // Only the plain TIMESTAMP code consults the connection. TYPE_TIMESTAMP always gives the
        // plain map and TYPE_TIMESTAMP_EXT always gives the extended one.
        case DB232.SQL_TYPE.TIMESTAMP:
          if (connection != null && connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
            return _TimestampExt;
          return _Timestamp;
        case DB232.SQL_TYPE.TYPE_TIMESTAMP:
          return _Timestamp;
        case DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT:
          return _TimestampExt;

        case DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT_TZ:
          return _TimestampOffset;
        case DB232.SQL_TYPE.CHAR:
          return _Char;
        case DB232.SQL_TYPE.VARCHAR:
          return _VarChar;
        case DB232.SQL_TYPE.LONGVARCHAR:
          return _LongVarChar;
        case DB232.SQL_TYPE.BINARY:
          return _CharForBit;
        case DB232.SQL_TYPE.VARBINARY:
          return _VarCharForBit;
        case DB232.SQL_TYPE.LONGVARBINARY:
          return _LongVarBinary;
        case DB232.SQL_TYPE.GRAPHIC:
          return _Graphic;
        case DB232.SQL_TYPE.VARGRAPHIC:
          return _VarGraphic;
        case DB232.SQL_TYPE.LONGVARGRAPHIC:
          return _LongVarGraphic;
        // The wide-character SQL codes share the GRAPHIC family maps, which also bind through
        // WCHAR.
        case DB232.SQL_TYPE.WCHAR:
          return _Graphic;
        case DB232.SQL_TYPE.WVARCHAR:
          return _VarGraphic;
        case DB232.SQL_TYPE.WLONGVARCHAR:
          return _LongVarGraphic;
        case DB232.SQL_TYPE.CLOB:
          return _Clob;
        case DB232.SQL_TYPE.BLOB:
          return _Blob;
        case DB232.SQL_TYPE.DBCLOB:
          return _DbClob;
        case DB232.SQL_TYPE.DATALINK:
        case DB232.SQL_TYPE.DATALINK_70:
          return _Datalink;
        // DISTINCT types are bound as VARBINARY.
        case DB232.SQL_TYPE.DISTINCT:
          return _VarBinary;
        case DB232.SQL_TYPE.ROWID:
          return _RowId;
        case DB232.SQL_TYPE.XML:
          return _Xml;

        default:
          // The exception is only passed to the tracer, never thrown; the caller receives
          // _Invalid.
          ADP.TraceException(ODC.UnknownSQLType(sqlType));
          return _Invalid;
      }
    }

    /// <summary>
    /// Builds a SQL type name from a map's template. Fixed types return the name as stored, length
    /// types format iLength into {0}, and DEC formats precision and scale. Maps whose DB2Type is
    /// not listed, such as _Cursor, _BinaryXml and _Invalid, make it throw.
    /// </summary>
    internal static string GetTypeName(TypeMap typeMap, int iLength, int iPrecision, int iScale)
    {
      DB2Type db2Type = typeMap._db2Type;
      switch (db2Type)
      {
        case DB2Type.SmallInt:
        case DB2Type.Integer:
        case DB2Type.BigInt:
        case DB2Type.Real:
        case DB2Type.Double:
        case DB2Type.Float:
        case DB2Type.Date:
        case DB2Type.Time:
        case DB2Type.Datalink:
        case DB2Type.RowId:
        case DB2Type.Xml:
        case DB2Type.Real370:
        case DB2Type.DecimalFloat:
        case DB2Type.BigSerial:
        case DB2Type.Serial:
        case DB2Type.Int8:
        case DB2Type.Serial8:
          return typeMap._db2TypeName;

        case DB2Type.TimeStampWithTimeZone:
          // With timezone, length 147 means 0 fractional digits, and any other length subtracts
          // 148. For example, iLength 154 gives "TIMESTAMP (6) WITH TIME ZONE".
          return string.Format(typeMap._db2TypeName,
              iLength == 147 ? 0 : (iLength - 148));

        case DB2Type.Timestamp:
          // i is 10 + 8 + 1 = 19. A length of 19 gives 0 digits, and otherwise the digit count is
          // iLength - 20, so 26 gives "TIMESTAMP(6)" for _TimestampExt. The plain _Timestamp
          // template has no placeholder, so it stays "TIMESTAMP".
          int i = _Date._columnSize + _Time._columnSize + 1;
          return string.Format(typeMap._db2TypeName,
                               iLength == i ? 0 : (iLength - (i + 1)));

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
          // For example, _Char with iLength 20 gives "CHAR(20)". LONG VARCHAR and LONG VARGRAPHIC
          // have no placeholder and ignore iLength.
          return string.Format(typeMap._db2TypeName, iLength);
        case DB2Type.Decimal:
        case DB2Type.Numeric:
          // For example, precision 10 and scale 2 give "DEC(10,2)"; _DB2Decimal has the same
          // template.
          return string.Format(typeMap._db2TypeName, iPrecision, iScale);

        default:
          throw ODC.UnknownDB2Type(db2Type);
      }
    }

    /// <summary>
    /// When bUnsigned is set, the map is widened by one step, keyed on _dbType: Int16 maps become
    /// _Integer, Int32 maps become _BigInt and Int64 maps become _Decimal. _USmallInt carries
    /// DbType Int16, so it too becomes _Integer; maps of any other DbType come back unchanged.
    /// </summary>
    internal static TypeMap UpgradeSignedType(TypeMap typeMap, bool bUnsigned)
    {
      if (bUnsigned)
      {
        switch (typeMap._dbType)
        {
          // We need to upgrade the type to a larger size, so the unsigned
          // value makes sense.
          case System.Data.DbType.Int64:
            return _Decimal;
          case System.Data.DbType.Int32:
            return _BigInt;
          case System.Data.DbType.Int16:
            return _Integer;

          default:
            return typeMap;
        }
      }

      if (typeMap._dbType == System.Data.DbType.Byte)
      {
        return _SmallInt;
      }
      return typeMap;
    }

    /// <summary>
    /// Initialized in textual order during type initialization. Arguments follow the constructor
    /// order: name, DB2Type, DbType, result and input DD codes, C type, CLR type, convert flag, SQL
    /// type, column and parameter C types, buffer size, column size and sign flag.
    /// </summary>
    internal static readonly TypeMap _SmallInt = new TypeMap("SMALLINT", DB2Type.SmallInt, System.Data.DbType.Int16, DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_SHORT, typeof (short), false, DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT, DB232.SQL_C.SSHORT, 2, 5, true);
    /// <summary>
    /// Same as _SmallInt except for the unsigned C type and ushort; FromValue returns it for UInt16
    /// values.
    /// </summary>
    internal static readonly TypeMap _USmallInt = new TypeMap("SMALLINT", DB2Type.SmallInt, System.Data.DbType.Int16, DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_USHORT, typeof (ushort), false, DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT, DB232.SQL_C.SSHORT, 2, 5, true);
    internal static readonly TypeMap _Integer = new TypeMap("INT", DB2Type.Integer, System.Data.DbType.Int32, DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE, CTypes.CLI_C_LONG, typeof (int), false, DB232.SQL_TYPE.INTEGER, DB232.SQL_C.SLONG, DB232.SQL_C.SLONG, 4, 10, true);
    /// <summary>
    /// Same as _Integer except for the unsigned C type and uint; FromValue returns it for UInt32
    /// values.
    /// </summary>
    internal static readonly TypeMap _UInteger = new TypeMap("INT", DB2Type.Integer, System.Data.DbType.Int32, DDTypes.SQLDD_NINT4_LE, DDTypes.SQLDD_NINT4_LE, CTypes.CLI_C_ULONG, typeof (uint), false, DB232.SQL_TYPE.INTEGER, DB232.SQL_C.SLONG, DB232.SQL_C.SLONG, 4, 10, true);
    internal static readonly TypeMap _BigInt = new TypeMap("BIGINT", DB2Type.BigInt, System.Data.DbType.Int64, DDTypes.SQLDD_NINT8_LE, DDTypes.SQLDD_NINT8_LE, CTypes.CLI_C_BIGINT, typeof (long), false, DB232.SQL_TYPE.BIGINT, DB232.SQL_C.SBIGINT, DB232.SQL_C.SBIGINT, 8, 19, true);
    /// <summary>
    /// Same as _BigInt except for the unsigned C type and ulong; FromValue returns it for UInt64
    /// values.
    /// </summary>
    internal static readonly TypeMap _UBigInt = new TypeMap("BIGINT", DB2Type.BigInt, System.Data.DbType.Int64, DDTypes.SQLDD_NINT8_LE, DDTypes.SQLDD_NINT8_LE, CTypes.CLI_C_UBIGINT, typeof (ulong), false, DB232.SQL_TYPE.BIGINT, DB232.SQL_C.SBIGINT, DB232.SQL_C.SBIGINT, 8, 19, true);
    internal static readonly TypeMap _Real = new TypeMap("REAL", DB2Type.Real, System.Data.DbType.Single, DDTypes.SQLDD_NFLT4_IEEE_LE, DDTypes.SQLDD_NFLT4_IEEE_LE, CTypes.CLI_C_FLOAT, typeof (float), false, DB232.SQL_TYPE.REAL, DB232.SQL_C.REAL, DB232.SQL_C.REAL, 4, 7, true);
    /// <summary>
    /// Named REAL but bound as an 8-byte DOUBLE with a double CLR type; FromValue picks it for
    /// DB2Real370 values.
    /// </summary>
    internal static readonly TypeMap _Real370 = new TypeMap("REAL", DB2Type.Real370, System.Data.DbType.Double, DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE, CTypes.CLI_C_DOUBLE, typeof (double), false, DB232.SQL_TYPE.DOUBLE, DB232.SQL_C.DOUBLE, DB232.SQL_C.DOUBLE, 8, 15, true);
    internal static readonly TypeMap _Double = new TypeMap("DOUBLE PRECISION", DB2Type.Double, System.Data.DbType.Double, DDTypes.SQLDD_NFLT8_IEEE_LE, DDTypes.SQLDD_NFLT8_IEEE_LE, CTypes.CLI_C_DOUBLE, typeof (double), false, DB232.SQL_TYPE.DOUBLE, DB232.SQL_C.DOUBLE, DB232.SQL_C.DOUBLE, 8, 15, true);
    /// <summary>
    /// Carries the two-placeholder DEC template, so GetTypeName needs precision and scale for it.
    /// </summary>
    internal static readonly TypeMap _Decimal = new TypeMap("DEC({0},{1})", DB2Type.Decimal, System.Data.DbType.Decimal, DDTypes.SQLDD_NDECIMAL, DDTypes.SQLDD_NDECIMAL, CTypes.CLI_C_DECIMAL_OLEDB, typeof (decimal), false, DB232.SQL_TYPE.DECIMAL, DB232.SQL_C.DECIMAL_OLEDB, DB232.SQL_C.DECIMAL_OLEDB, 16, 31, true);
    internal static readonly TypeMap _Date = new TypeMap("DATE", DB2Type.Date, System.Data.DbType.Date, DDTypes.SQLDD_NDATE, DDTypes.SQLDD_NDATE, CTypes.CLI_C_TYPE_DATE, typeof (System.DateTime), true, DB232.SQL_TYPE.TYPE_DATE, DB232.SQL_C.TYPE_DATE, DB232.SQL_C.TYPE_DATE, 6, 10, false);
    internal static readonly TypeMap _Time = new TypeMap("TIME", DB2Type.Time, System.Data.DbType.Time, DDTypes.SQLDD_NTIME, DDTypes.SQLDD_NTIME, CTypes.CLI_C_TYPE_TIME, typeof (System.TimeSpan), true, DB232.SQL_TYPE.TYPE_TIME, DB232.SQL_C.TYPE_TIME, DB232.SQL_C.TYPE_TIME, 6, 8, false);
    /// <summary>
    /// FromValue uses this map with a 16-byte length when the connection lacks variable-length
    /// timestamp support or is null.
    /// </summary>
    internal static readonly TypeMap _Timestamp = new TypeMap("TIMESTAMP", DB2Type.Timestamp, System.Data.DbType.DateTime, DDTypes.SQLDD_NTIMESTAMP, DDTypes.SQLDD_NTIMESTAMP, CTypes.CLI_C_TYPE_TIMESTAMP, typeof (System.DateTime), true, DB232.SQL_TYPE.TYPE_TIMESTAMP, DB232.SQL_C.TYPE_TIMESTAMP, DB232.SQL_C.TYPE_TIMESTAMP, 16, 26, false);
    /// <summary>
    /// Shares DB2Type and DbType with _Timestamp, but has a {0} digit placeholder, 20-byte buffer,
    /// 32-wide column and the extended SQL and C types.
    /// </summary>
    internal static readonly TypeMap _TimestampExt = new TypeMap("TIMESTAMP({0})", DB2Type.Timestamp, System.Data.DbType.DateTime, DDTypes.SQLDD_NTIMESTAMP, DDTypes.SQLDD_NTIMESTAMP, CTypes.CLI_C_TYPE_TIMESTAMP_EXT, typeof (System.DateTime), true, DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT, DB232.SQL_C.TYPE_TIMESTAMP_EXT, DB232.SQL_C.TYPE_TIMESTAMP_EXT, 20, 32, false);
    /// <summary>
    /// 24-byte buffer, as FromValue reports for DateTimeOffset and DB2TimeStampOffset.
    /// </summary>
    internal static readonly TypeMap _TimestampOffset = new TypeMap("TIMESTAMP ({0}) WITH TIME ZONE", DB2Type.TimeStampWithTimeZone, System.Data.DbType.DateTimeOffset, DDTypes.SQLDD_NTIMESTAMP_TIMEZONE, DDTypes.SQLDD_NTIMESTAMP_TIMEZONE, CTypes.CLI_C_TYPE_TIMESTAMP_EXT_TZ, typeof (System.DateTimeOffset), true, DB232.SQL_TYPE.TYPE_TIMESTAMP_EXT_TZ, DB232.SQL_C.TYPE_TIMESTAMP_EXT_TZ, DB232.SQL_C.TYPE_TIMESTAMP_EXT_TZ, 24, 38, false);
    internal static readonly TypeMap _Char = new TypeMap("CHAR({0})", DB2Type.Char, System.Data.DbType.StringFixedLength, DDTypes.SQLDD_NFCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), true, DB232.SQL_TYPE.CHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
    internal static readonly TypeMap _VarChar = new TypeMap("VARCHAR({0})", DB2Type.VarChar, System.Data.DbType.String, DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.VARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
    internal static readonly TypeMap _LongVarChar = new TypeMap("LONG VARCHAR", DB2Type.LongVarChar, System.Data.DbType.String, DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.LONGVARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
    /// <summary>
    /// _CharForBit and _VarCharForBit use byte-string DD codes, while _Binary and _VarBinary below
    /// use SQLDD_NBINARY and SQLDD_NVARBINARY; all four bind through the BINARY C type.
    /// </summary>
    internal static readonly TypeMap _CharForBit = new TypeMap("CHAR({0})", DB2Type.Binary, System.Data.DbType.Binary, DDTypes.SQLDD_NFBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
    internal static readonly TypeMap _VarCharForBit = new TypeMap("VARCHAR({0})", DB2Type.VarBinary, System.Data.DbType.Binary, DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.VARBINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
    internal static readonly TypeMap _Binary = new TypeMap("BINARY({0})", DB2Type.Binary, System.Data.DbType.Binary, DDTypes.SQLDD_NBINARY, DDTypes.SQLDD_NBINARY, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
    internal static readonly TypeMap _VarBinary = new TypeMap("VARBINARY({0})", DB2Type.VarBinary, System.Data.DbType.Binary, DDTypes.SQLDD_NVARBINARY, DDTypes.SQLDD_NVARBINARY, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.VARBINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
    internal static readonly TypeMap _LongVarBinary = new TypeMap("LONG VARCHAR", DB2Type.LongVarBinary, System.Data.DbType.Binary, DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.LONGVARBINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
    /// <summary>
    /// The GRAPHIC family binds through WCHAR for both columns and parameters, unlike CHAR and
    /// VARCHAR.
    /// </summary>
    internal static readonly TypeMap _Graphic = new TypeMap("GRAPHIC({0})", DB2Type.Graphic, System.Data.DbType.String, DDTypes.SQLDD_NFCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.WCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
    internal static readonly TypeMap _VarGraphic = new TypeMap("VARGRAPHIC({0})", DB2Type.VarGraphic, System.Data.DbType.String, DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.WVARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
    internal static readonly TypeMap _LongVarGraphic = new TypeMap("LONG VARGRAPHIC", DB2Type.LongVarGraphic, System.Data.DbType.String, DDTypes.SQLDD_NVCDBCS, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.WLONGVARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
    /// <summary>
    /// _Clob and _DbClob share the CLOB-style template; _Clob takes its DD code and parameter C
    /// type from the mixed and CHAR side, _DbClob from the DBCS and WCHAR side.
    /// </summary>
    internal static readonly TypeMap _Clob = new TypeMap("CLOB({0})", DB2Type.Clob, System.Data.DbType.String, DDTypes.SQLDD_NLOBCMIXED, DDTypes.SQLDD_NLOBCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.CLOB, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
    internal static readonly TypeMap _Blob = new TypeMap("BLOB({0})", DB2Type.Blob, System.Data.DbType.Binary, DDTypes.SQLDD_NLOBBYTES, DDTypes.SQLDD_NLOBBYTES, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.BLOB, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -1, false);
    internal static readonly TypeMap _DbClob = new TypeMap("DBCLOB({0})", DB2Type.DbClob, System.Data.DbType.String, DDTypes.SQLDD_NLOBCDBCS, DDTypes.SQLDD_NLOBCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.DBCLOB, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
    internal static readonly TypeMap _Datalink = new TypeMap("DATALINK LINKTYPE URL", DB2Type.Datalink, System.Data.DbType.String, DDTypes.SQLDD_NMIXEDDLINK, DDTypes.SQLDD_NMIXEDDLINK, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.DATALINK, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, -1, -1, false);
    /// <summary>
    /// Fixed at 40 bytes for both buffer and column size.
    /// </summary>
    internal static readonly TypeMap _RowId = new TypeMap("ROWID NOT NULL GENERATED ALWAYS", DB2Type.RowId, System.Data.DbType.Binary, DDTypes.SQLDD_NROWID, DDTypes.SQLDD_NROWID, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, 40, 40, false);
    /// <summary>
    /// One-byte binary map with DB2Type Binary, shared by byte and sbyte in FromValue, FromDbType
    /// and FromSystemType.
    /// </summary>
    internal static readonly TypeMap _Byte = new TypeMap("CHAR(l) FOR BIT DATA", DB2Type.Binary, System.Data.DbType.Binary, DDTypes.SQLDD_NVBYTES, DDTypes.SQLDD_NVBYTES, CTypes.CLI_C_BINARY, typeof (byte[]), false, DB232.SQL_TYPE.BINARY, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, 1, 1, false);
    /// <summary>
    /// Boolean values travel as a 2-byte signed SMALLINT but surface as bool.
    /// </summary>
    internal static readonly TypeMap _Boolean = new TypeMap("SMALLINT", DB2Type.SmallInt, System.Data.DbType.Boolean, DDTypes.SQLDD_NINT2_LE, DDTypes.SQLDD_NINT2_LE, CTypes.CLI_C_SHORT, typeof (bool), false, DB232.SQL_TYPE.SMALLINT, DB232.SQL_C.SSHORT, DB232.SQL_C.SSHORT, 2, 5, true);
    /// <summary>
    /// Character XML binds through the BINARY C type; column size -2, as in _BinaryXml.
    /// </summary>
    internal static readonly TypeMap _Xml = new TypeMap("XML", DB2Type.Xml, System.Data.DbType.Xml, DDTypes.SQLDD_NXMLSTR_INTENC, DDTypes.SQLDD_NXMLSTR_INTENC, CTypes.CLI_C_BINARY, typeof (string), false, DB232.SQL_TYPE.XML, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -2, false);
    internal static readonly TypeMap _BinaryXml = new TypeMap("XML", DB2Type.BinaryXml, System.Data.DbType.Binary, DDTypes.SQLDD_NXMLBIN, DDTypes.SQLDD_NXMLBIN, CTypes.CLI_C_BINARYXML, typeof (byte[]), false, DB232.SQL_TYPE.XML, DB232.SQL_C.BINARY, DB232.SQL_C.BINARY, -1, -2, false);
    /// <summary>
    /// Same DB2 name and SQL type as _Decimal, but DbType String and CLR string with WCHAR binding,
    /// so values travel as text.
    /// </summary>
    internal static readonly TypeMap _DB2Decimal = new TypeMap("DEC({0},{1})", DB2Type.Decimal, System.Data.DbType.String, DDTypes.SQLDD_NDECIMAL, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.DECIMAL, DB232.SQL_C.WCHAR, DB232.SQL_C.WCHAR, 16, 31, false);
    /// <summary>
    /// The two DECFLOAT maps share DB2Type, DbType and DD code and differ in C type (DECIMAL64 or
    /// DECIMAL128), name and sizes.
    /// </summary>
    internal static readonly TypeMap _DecimalFloat16 = new TypeMap("DECFLOAT(16)", DB2Type.DecimalFloat, System.Data.DbType.Decimal, DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT, CTypes.CLI_C_DECIMAL64, typeof (decimal), false, DB232.SQL_TYPE.DECFLOAT, DB232.SQL_C.DECIMAL64, DB232.SQL_C.DECIMAL64, 16, 23, true);
    internal static readonly TypeMap _DecimalFloat34 = new TypeMap("DECFLOAT(34)", DB2Type.DecimalFloat, System.Data.DbType.Decimal, DDTypes.SQLDD_NDECFLOAT, DDTypes.SQLDD_NDECFLOAT, CTypes.CLI_C_DECIMAL128, typeof (decimal), false, DB232.SQL_TYPE.DECFLOAT, DB232.SQL_C.DECIMAL128, DB232.SQL_C.DECIMAL128, 34, 42, true);
    /// <summary>
    /// Binds exactly like _VarChar but carries its own name, and FromDB2Type returns it for
    /// DynArray.
    /// </summary>
    internal static readonly TypeMap _DynArray = new TypeMap("UNIDYNARRAY", DB2Type.VarChar, System.Data.DbType.String, DDTypes.SQLDD_NVCMIXED, DDTypes.SQLDD_NVCDBCS, CTypes.CLI_C_WCHAR, typeof (string), false, DB232.SQL_TYPE.VARCHAR, DB232.SQL_C.WCHAR, DB232.SQL_C.CHAR, -1, -1, false);
    /// <summary>
    /// Binds through CLI_C_CURSORHANDLE with DEFAULT C types and an int CLR type.
    /// </summary>
    internal static readonly TypeMap _Cursor = new TypeMap("CURSOR", DB2Type.Cursor, System.Data.DbType.Int32, DDTypes.SQLDD_NCURSOR_LE, DDTypes.SQLDD_NCURSOR_LE, CTypes.CLI_C_CURSORHANDLE, typeof (int), false, DB232.SQL_TYPE.CURSORHANDLE, DB232.SQL_C.DEFAULT, DB232.SQL_C.DEFAULT, -1, -1, false);
    /// <summary>
    /// Returned by FromSqlType for unknown SQL codes and by FromDB2Type for DB2Type.Invalid; it
    /// binds as VARCHAR with DEFAULT C types.
    /// </summary>
    internal static readonly TypeMap _Invalid = new TypeMap("INVALID", DB2Type.Invalid, System.Data.DbType.Object, DDTypes.SQLDD_INVALID, DDTypes.SQLDD_INVALID, CTypes.CLI_C_INVALID, typeof (string), false, DB232.SQL_TYPE.VARCHAR, DB232.SQL_C.DEFAULT, DB232.SQL_C.DEFAULT, -1, -1, false);

    /// <summary>
    /// Field values and shift amounts that ECF_ID_PACK combines into trace ids.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = (uint) 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = (uint) 3;
    internal static uint PROD_DB2 = (uint) 3;
    internal static uint SQLT_NMP = (uint) 84;
    internal static uint ECF_ID_CAT_SHIFT = (uint) 16;
    internal static uint ECF_ID_COMP_SHIFT = (uint) 19;
    internal static uint ECF_ID_PROD_SHIFT = (uint) 27;

    internal static uint PD_TYPE_BOOL = (uint) 34;
    internal static uint PD_TYPE_STRING = (uint) 6;
    internal static uint PD_TYPE_SINT = (uint) 13;
    internal static uint PD_TYPE_UINT = (uint) 3;
    internal static uint PD_TYPE_PTR = (uint) 1;
    internal static uint PD_TYPE_HEXDUMP = (uint) 4;
    internal static uint PD_TYPE_DECIMAL = (uint) 35;

    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = (uint) 178257923;

    /// <summary>
    /// Shifts prod to bit 27, comp to bit 19 and cat to bit 16, then ORs in func, which stays apart
    /// from the other fields only while it fits in the low 16 bits. For example, prod 3, comp 84,
    /// cat 2 and func 1501 give 402653184 | 44040192 | 131072 | 1501 = 446825949.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return func | cat << (int) TypeMap.ECF_ID_CAT_SHIFT | comp << (int) TypeMap.ECF_ID_COMP_SHIFT | prod << (int) TypeMap.ECF_ID_PROD_SHIFT;
    }

    /// <summary>
    /// Uses the external category 3, so NMP_API_ID(1501) is 446891485, while NMP_FNC_ID(1501) is
    /// 446825949.
    /// </summary>
    internal static uint NMP_API_ID(uint fnc)
    {
      return TypeMap.ECF_ID_PACK(TypeMap.PROD_DB2, TypeMap.SQLT_NMP, TypeMap.ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    /// <summary>
    /// Uses the internal category 2; every pdFnc entry, exit and data helper packs its id here.
    /// </summary>
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return TypeMap.ECF_ID_PACK(TypeMap.PROD_DB2, TypeMap.SQLT_NMP, TypeMap.ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// The pdApi helpers pack fnc with NMP_API_ID and forward to the matching DB2Trace method. The
    /// digit in each name counts the (type, size, data) triples passed through.
    /// </summary>
    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(TypeMap.NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(TypeMap.NMP_API_ID(fnc), t1, s1, d1);
    }

    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(TypeMap.NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(TypeMap.NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(TypeMap.NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(TypeMap.NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(TypeMap.NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    /// <summary>
    /// Every exit helper passes 0 as the trace id argument; pdApiExit also reports return code 0,
    /// while pdApiExitRC passes the given code.
    /// </summary>
    internal static void pdApiExit(uint fnc)
    {
      ulong id = 0;
      DB2Trace.PDExit(TypeMap.NMP_API_ID(fnc), 0, id);
    }

    internal static void pdApiExitRC(uint fnc, int rc)
    {
      ulong id = 0;
      DB2Trace.PDExit(TypeMap.NMP_API_ID(fnc), rc, id);
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong id = 0;
      DB2Trace.PDExit1(TypeMap.NMP_API_ID(fnc), rc, id, t1, s1, d1);
    }

    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong id = 0;
      DB2Trace.PDExit2(TypeMap.NMP_API_ID(fnc), rc, id, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong id = 0;
      DB2Trace.PDExit3(TypeMap.NMP_API_ID(fnc), rc, id, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData(uint fnc, uint probe)
    {
      // Records a probe with one empty string payload.
      DB2Trace.PDData1(TypeMap.NMP_API_ID(fnc), probe, TypeMap.PD_TYPE_STRING, 0, string.Empty);
    }

    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(TypeMap.NMP_API_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(TypeMap.NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(TypeMap.NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(TypeMap.NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    /// <summary>
    /// The pdFnc helpers mirror the pdApi helpers but pack ids with NMP_FNC_ID; FromValue brackets
    /// its work with pdFncEntry3 and pdFncExit2.
    /// </summary>
    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(TypeMap.NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(TypeMap.NMP_FNC_ID(fnc), t1, s1, oData1);
    }

    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(TypeMap.NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }

    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(TypeMap.NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }

    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(TypeMap.NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }

    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(TypeMap.NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }

    internal static void pdFncExit(uint fnc)
    {
      ulong id = 0;
      // Reports return code 0; pdFncExitRC below passes the caller's code instead.
      DB2Trace.PDExit(TypeMap.NMP_FNC_ID(fnc), 0, id);
    }

    internal static void pdFncExitRC(uint fnc, int rc)
    {
      ulong id = 0;
      DB2Trace.PDExit(TypeMap.NMP_FNC_ID(fnc), rc, id);
    }

    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong id = 0;
      DB2Trace.PDExit1(TypeMap.NMP_FNC_ID(fnc), rc, id, t1, s1, d1);
    }

    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong id = 0;
      DB2Trace.PDExit2(TypeMap.NMP_FNC_ID(fnc), rc, id, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong id = 0;
      DB2Trace.PDExit3(TypeMap.NMP_FNC_ID(fnc), rc, id, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData(uint fnc, uint probe)
    {
      // Records a probe whose only payload is the fixed text "PROBE ONLY".
      DB2Trace.PDData1(TypeMap.NMP_FNC_ID(fnc), probe, TypeMap.PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      // The numbered pdFncData helpers pass the probe number and up to five typed values straight
      // to DB2Trace.
      DB2Trace.PDData1(TypeMap.NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }

    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(TypeMap.NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(TypeMap.NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(TypeMap.NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(TypeMap.NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      DB2Trace.PDStackTrace(TypeMap.NMP_API_ID(fnc), probe);
    }

    internal static void pdTraceCodePath(uint nbit)
    {
    }
  }
}
