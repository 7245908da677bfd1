/*
 * Builds the provider's DataTypes metadata collection as an in-memory DataTable with the standard
 * DbMetaDataColumnNames columns. The method first declares 22 typed columns. It then appends one
 * row per SQL type, in alphabetical order of type name. Each row is filled almost entirely with
 * literals. The connection's HostVersion is the only input: it decides whether some rows exist at
 * all, and for a few rows it picks the size, scale or best-match value. Nothing is kept between
 * calls, so every call builds and returns a new table.
 */
using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2.iSeries
{

	/// <summary>
	/// Provides support of a managed provider's metadata.
	/// </summary>
	static partial class iDB2Schemas 
	{

		/// <summary>
		/// Reads only cn.HostVersion from the connection, comparing it with iDB2Constants
		/// thresholds and with one literal threshold. cn must not be null, because the first
		/// comparison dereferences it before any row exists. Nineteen rows are added for every host
		/// version, and seven more depend on version checks, so a host that meets every threshold
		/// gets 26 rows. Exceptions are not caught, so a failure part-way leaves no table for the
		/// caller.
		/// </summary>
		public static DataTable DataTypes (iDB2Connection cn) 
		{

			//------------------------------------------------------------------
			// Build data types schema
			//------------------------------------------------------------------

			DataTable dataTypes = new DataTable (DbMetaDataCollectionNames.DataTypes);

			// Setup columns

			dataTypes.Columns.Add (DbMetaDataColumnNames.TypeName, typeof (string));
			// ProviderDbType is declared as int, but every row assigns an iDB2DbType member. The
			// column's storage converts the enum to its underlying integer, so consumers read back
			// a plain int, not the enum.
			dataTypes.Columns.Add (DbMetaDataColumnNames.ProviderDbType, typeof (int));
			// ColumnSize is a long column, but the rows store int literals or provider constants.
			// For string, binary and LOB rows it is a length; for numeric rows it is a precision.
			// Its meaning therefore depends on the row.
			dataTypes.Columns.Add (DbMetaDataColumnNames.ColumnSize, typeof (long));
			// CreateFormat is a composite format string. Its {0} and {1} placeholders are filled,
			// in order, with the values named in the same row's comma-separated CreateParameters.
			// Every row whose format has no placeholder, such as BIGINT or DATE, gets string.Empty
			// in CreateParameters.
			dataTypes.Columns.Add (DbMetaDataColumnNames.CreateFormat, typeof (string));
			// CreateParameters uses "length" for the fixed-length rows: CHAR, CHAR FOR BIT DATA,
			// GRAPHIC and BINARY. It uses "max length" for the variable-length and LOB rows, and
			// "precision, scale" for DECIMAL and NUMERIC.
			dataTypes.Columns.Add (DbMetaDataColumnNames.CreateParameters, typeof (string));
			// DataType stores a type name string, not a Type object. The string comes from
			// Type.ToString(): for example, typeof(long) yields "System.Int64" and typeof(byte[])
			// yields "System.Byte[]".
			dataTypes.Columns.Add (DbMetaDataColumnNames.DataType, typeof (string));
			// IsAutoIncrementable is true only on the BIGINT, INTEGER and SMALLINT rows. Those
			// three are also the only rows with IsFixedPrecisionScale set to true.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsAutoIncrementable, typeof (bool));
			// Across the rows, at most one row per DataType string has IsBestMatch true. Worked
			// through: DECIMAL wins over NUMERIC and the DECFLOAT rows; TIMESTAMP wins over DATE
			// and TIME; VARGRAPHIC is the only string row; exactly one byte[] row wins, depending
			// on version. Keep this property when adding a row.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsBestMatch, typeof (bool));
			// Every character-valued row reports IsCaseSensitive true, including DATALINK and XML.
			// The FOR BIT DATA rows and the binary rows report false, even though they are created
			// with CHAR and VARCHAR syntax.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsCaseSensitive, typeof (bool));
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsFixedLength, typeof (bool));
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsFixedPrecisionScale, typeof (bool));
			// IsLong is true only for BLOB, CLOB, DBCLOB and XML. All four take their ColumnSize
			// from a provider constant, not a literal.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsLong, typeof (bool));
			// IsNullable is true on every row added below. No data type here is reported as
			// non-nullable.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsNullable, typeof (bool));
			// IsSearchable is false only for DATALINK and XML. Those two rows also set
			// IsSearchableWithLike and IsLiteralSupported to false.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsSearchable, typeof (bool));
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsSearchableWithLike, typeof (bool));
			// IsUnsigned holds false on most numeric rows and DBNull.Value on many character and
			// binary rows. Every column accepts DBNull because none is created with AllowDBNull
			// set to false.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsUnsigned, typeof (bool));
			// MaximumScale and MinimumScale are short columns. Only DECIMAL, NUMERIC, DECFLOAT16
			// and DECFLOAT34 fill them, always with MinimumScale 0. The largest value stored,
			// 6144, fits within short's range of up to 32767.
			dataTypes.Columns.Add (DbMetaDataColumnNames.MaximumScale, typeof (short));
			dataTypes.Columns.Add (DbMetaDataColumnNames.MinimumScale, typeof (short));
			// IsConcurrencyType is false on every row.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsConcurrencyType, typeof (bool));
			// Literal prefixes and suffixes follow three patterns. Binary-valued rows use "x'" and
			// "'", so the bytes 0x1F 0xA0 would be written x'1FA0'. Character and date rows wrap
			// values in single quotes, as in 'ABC'. Numeric rows leave both as DBNull, so their
			// literals are written bare.
			dataTypes.Columns.Add (DbMetaDataColumnNames.IsLiteralSupported, typeof (bool));
			dataTypes.Columns.Add (DbMetaDataColumnNames.LiteralPrefix, typeof (string));
			dataTypes.Columns.Add (DbMetaDataColumnNames.LiteralSuffix, typeof (string));

			// Add supported itypes

			DataRow row;

			//------------------------------------------------------------------
			// BIGINT type
			//------------------------------------------------------------------
			// This type is supported by DB2 V5R1 and forward

			if (cn.HostVersion >= iDB2Constants.VRM_V5R1) 
			{

				// Added only when HostVersion meets the VRM_V5R1 threshold. Below it, the table
				// has no row at all with DataType System.Int64.
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "BIGINT";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2BigInt;
				// 19 is the number of digits in long.MaxValue, 9223372036854775807.
				row[DbMetaDataColumnNames.ColumnSize] = 19;
				row[DbMetaDataColumnNames.CreateFormat] = "BIGINT";
				row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
				row[DbMetaDataColumnNames.DataType] = typeof (long).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = true;
				row[DbMetaDataColumnNames.IsBestMatch] = true;
				row[DbMetaDataColumnNames.IsCaseSensitive] = false;
				row[DbMetaDataColumnNames.IsFixedLength] = true;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = true;
				row[DbMetaDataColumnNames.IsLong] = false;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = true;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
				row[DbMetaDataColumnNames.IsUnsigned] = false;
				row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = true;
				row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
				row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;

				// Each block calls NewRow afresh because a DataRow that has already been added to
				// a table cannot be added again. Each block assigns all 22 columns explicitly, so
				// no value depends on column defaults.
				dataTypes.Rows.Add (row);
			}

			//------------------------------------------------------------------      
			// BINARY type
			//------------------------------------------------------------------
			// This type is supported by DB2 V5R3 and forward

			if (cn.HostVersion >= iDB2Constants.VRM_V5R3) 
			{
				// Gated on the same VRM_V5R3 test as VARBINARY, so the two binary rows appear
				// together. This row is fixed-length (IsFixedLength true) and takes a "length"
				// parameter. VARBINARY is variable-length and takes "max length".
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "BINARY";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Binary;
				// ColumnSize is read from a constant on the matching provider type rather than
				// written as a literal. Changing that constant therefore changes this metadata
				// too.
				row[DbMetaDataColumnNames.ColumnSize] = iDB2Binary.MaxLengthNullable;
				row[DbMetaDataColumnNames.CreateFormat] = "BINARY({0})";
				row[DbMetaDataColumnNames.CreateParameters] = "length";
				row[DbMetaDataColumnNames.DataType] = typeof (byte[]).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
				row[DbMetaDataColumnNames.IsBestMatch] = false;
				row[DbMetaDataColumnNames.IsCaseSensitive] = false;
				row[DbMetaDataColumnNames.IsFixedLength] = true;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
				row[DbMetaDataColumnNames.IsLong] = false;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = true;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
				row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
				row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = true;
				row[DbMetaDataColumnNames.LiteralPrefix] = "x'";
				row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
				dataTypes.Rows.Add (row);

			}

			//------------------------------------------------------------------              
			// BLOB type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// BLOB has no version gate and is present for every host.
			row[DbMetaDataColumnNames.TypeName] = "BLOB";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Blob;
			// MaxLength is written first and then overwritten on older hosts; the last write wins.
			// The override must stay after this line, or newer hosts would get the smaller limit.
			row[DbMetaDataColumnNames.ColumnSize] = iDB2Blob.MaxLength;

			// The test is a strict less-than. A host exactly at VRM_V5R1 keeps MaxLength, and only
			// hosts below it get MaxLengthPreV5R1.
			if (cn.HostVersion < iDB2Constants.VRM_V5R1) 
			{

				row[DbMetaDataColumnNames.ColumnSize] = iDB2Blob.MaxLengthPreV5R1;
			}

			row[DbMetaDataColumnNames.CreateFormat] = "BLOB({0})";
			// A consumer supplying 1048576 for "max length" would produce "BLOB(1048576)" from the
			// CreateFormat above.
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (byte[]).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			// Unlike BINARY and VARBINARY, BLOB is reported as long, variable-length data, and it
			// still accepts the x' literal form.
			row[DbMetaDataColumnNames.IsLong] = true;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = "x'";
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------    
			// CHAR type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// CHAR is fixed-length text mapped to System.String. It is not the best match for
			// string; that role goes to VARGRAPHIC.
			row[DbMetaDataColumnNames.TypeName] = "CHAR";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Char;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2Char.MaxLengthNullable;
			// A length of 10 yields "CHAR(10)".
			row[DbMetaDataColumnNames.CreateFormat] = "CHAR({0})";
			row[DbMetaDataColumnNames.CreateParameters] = "length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------  
			// CHAR FOR BIT DATA type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// Although created with CHAR syntax, this row maps to System.Byte[]. It uses the
			// binary literal form, so it groups with the binary rows, not the character rows.
			row[DbMetaDataColumnNames.TypeName] = "CHAR FOR BIT DATA";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2CharBitData;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2CharBitData.MaxLengthNullable;
			// The length goes inside CHAR() and the FOR BIT DATA clause follows it. For example,
			// 16 gives "CHAR(16) FOR BIT DATA".
			row[DbMetaDataColumnNames.CreateFormat] = "CHAR({0}) FOR BIT DATA";
			row[DbMetaDataColumnNames.CreateParameters] = "length";
			row[DbMetaDataColumnNames.DataType] = typeof (byte[]).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = "x'";
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------      
			// CLOB type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// CLOB mirrors BLOB except that its values map to System.String and its literals use
			// single quotes.
			row[DbMetaDataColumnNames.TypeName] = "CLOB";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Clob;
			// Same override pattern as BLOB: MaxLength first, then MaxLengthPreV5R1 for hosts
			// strictly below VRM_V5R1.
			row[DbMetaDataColumnNames.ColumnSize] = iDB2Clob.MaxLength;

			if (cn.HostVersion < iDB2Constants.VRM_V5R1) 
			{
				row[DbMetaDataColumnNames.ColumnSize] = iDB2Clob.MaxLengthPreV5R1;
			}

			row[DbMetaDataColumnNames.CreateFormat] = "CLOB({0})";
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = true;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------
			// DATALINK type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// DATALINK is the only row whose CreateFormat carries extra clauses after the
			// placeholder. A max length of 200 yields "DATALINK(200) LINKTYPE URL NO LINK
			// CONTROL".
			row[DbMetaDataColumnNames.TypeName] = "DATALINK";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2DataLink;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2DataLink.MaxLength;
			row[DbMetaDataColumnNames.CreateFormat] = "DATALINK({0}) LINKTYPE URL NO LINK CONTROL";
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			// Not searchable and with no literal support, so consumers should not build WHERE
			// clauses or inline literals for this type from this metadata.
			row[DbMetaDataColumnNames.IsSearchable] = false;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = false;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// DATE type
			//------------------------------------------------------------------

			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// DATE, TIME and TIMESTAMP all map to System.DateTime, and only TIMESTAMP is marked
			// best match. A DateTime lookup by best match therefore resolves to TIMESTAMP.
			row[DbMetaDataColumnNames.TypeName] = "DATE";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Date;
			row[DbMetaDataColumnNames.ColumnSize] = 10;
			row[DbMetaDataColumnNames.CreateFormat] = "DATE";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (DateTime).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// DBCLOB type
			//------------------------------------------------------------------

			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// DBCLOB has the same version-dependent ColumnSize pattern as BLOB and CLOB, using its
			// own pair of constants.
			row[DbMetaDataColumnNames.TypeName] = "DBCLOB";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2DbClob;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2DbClob.MaxLength;

			if (cn.HostVersion < iDB2Constants.VRM_V5R1) 
			{
				row[DbMetaDataColumnNames.ColumnSize] = iDB2DbClob.MaxLengthPreV5R1;
			}

			// The CreateFormat appends a fixed CCSID clause, as GRAPHIC and VARGRAPHIC do. A max
			// length of 1000 yields "DBCLOB(1000) CCSID 13488".
			row[DbMetaDataColumnNames.CreateFormat] = "DBCLOB({0}) CCSID 13488";
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = true;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------  
			// DECFLOAT16 type
			//------------------------------------------------------------------
			// This type is supported by DB2 V6R1 and forward

			if (cn.HostVersion >= 393472) 
			{

				// This gate compares against a literal, not an iDB2Constants member, and the
				// DECFLOAT34 block repeats the same literal. Both literals must change together,
				// or one DECFLOAT row could appear without the other.
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "DECFLOAT16";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2DecFloat16;
				// ColumnSize 16 matches the digit count in the CreateFormat. No CreateParameters
				// are needed because the precision is fixed in the format text.
				row[DbMetaDataColumnNames.ColumnSize] = 16;
				row[DbMetaDataColumnNames.CreateFormat] = "DECFLOAT(16)";
				row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
				row[DbMetaDataColumnNames.DataType] = typeof (decimal).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
				row[DbMetaDataColumnNames.IsBestMatch] = false;
				row[DbMetaDataColumnNames.IsCaseSensitive] = false;
				row[DbMetaDataColumnNames.IsFixedLength] = true;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
				row[DbMetaDataColumnNames.IsLong] = false;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = true;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
				row[DbMetaDataColumnNames.IsUnsigned] = false;
				// 384 is stored into the short MaximumScale column. DECFLOAT34 stores 6144 there.
				row[DbMetaDataColumnNames.MaximumScale] = 384;
				row[DbMetaDataColumnNames.MinimumScale] = 0;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = true;
				row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
				row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
				dataTypes.Rows.Add (row);

			}

			//------------------------------------------------------------------
			// DECFLOAT34 type
			//------------------------------------------------------------------
			// This type is supported by DB2 V6R1 and forward

			if (cn.HostVersion >= 393472) 
			{

				// Same literal gate as DECFLOAT16. Both rows map to System.Decimal and neither is
				// the best match for it.
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "DECFLOAT34";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2DecFloat34;
				// ColumnSize 34 matches the digit count in the fixed "DECFLOAT(34)" format.
				row[DbMetaDataColumnNames.ColumnSize] = 34;
				row[DbMetaDataColumnNames.CreateFormat] = "DECFLOAT(34)";
				row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
				row[DbMetaDataColumnNames.DataType] = typeof (decimal).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
				row[DbMetaDataColumnNames.IsBestMatch] = false;
				row[DbMetaDataColumnNames.IsCaseSensitive] = false;
				row[DbMetaDataColumnNames.IsFixedLength] = true;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
				row[DbMetaDataColumnNames.IsLong] = false;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = true;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
				row[DbMetaDataColumnNames.IsUnsigned] = false;
				row[DbMetaDataColumnNames.MaximumScale] = 6144;
				row[DbMetaDataColumnNames.MinimumScale] = 0;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = true;
				row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
				row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
				dataTypes.Rows.Add (row);

			}

			//------------------------------------------------------------------
			// DECIMAL type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// DECIMAL is the best match for System.Decimal. NUMERIC has otherwise identical
			// metadata but is not marked best match.
			row[DbMetaDataColumnNames.TypeName] = "DECIMAL";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Decimal;

			// Strict less-than: hosts below VRM_V5R3 get a precision of 31, and a host exactly at
			// VRM_V5R3 or later gets 63.
			if (cn.HostVersion < iDB2Constants.VRM_V5R3) 
			{
				row[DbMetaDataColumnNames.ColumnSize] = 31;
			} 
			else 
			{
				row[DbMetaDataColumnNames.ColumnSize] = 63;
			}

			// Placeholders fill in CreateParameters order. Precision 10 and scale 2 give
			// "DECIMAL(10, 2)".
			row[DbMetaDataColumnNames.CreateFormat] = "DECIMAL({0}, {1})";
			row[DbMetaDataColumnNames.CreateParameters] = "precision, scale";
			row[DbMetaDataColumnNames.DataType] = typeof (decimal).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;

			// This repeats the VRM_V5R3 test used for ColumnSize, so MaximumScale always equals
			// ColumnSize for this row (31 and 31, or 63 and 63). The two tests must stay in step.
			if (cn.HostVersion < iDB2Constants.VRM_V5R3) 
			{
				row[DbMetaDataColumnNames.MaximumScale] = 31;
			} 
			else 
			{
				row[DbMetaDataColumnNames.MaximumScale] = 63;
			}

			row[DbMetaDataColumnNames.MinimumScale] = 0;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// DOUBLE type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// DOUBLE is the best match for System.Double, and REAL is the best match for
			// System.Single. Both report fixed length and no literal delimiters.
			row[DbMetaDataColumnNames.TypeName] = "DOUBLE";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Double;
			row[DbMetaDataColumnNames.ColumnSize] = 53;
			row[DbMetaDataColumnNames.CreateFormat] = "DOUBLE";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (double).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// GRAPHIC type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// GRAPHIC is fixed-length text with the same CCSID clause as DBCLOB and VARGRAPHIC. A
			// length of 50 gives "GRAPHIC(50) CCSID 13488".
			row[DbMetaDataColumnNames.TypeName] = "GRAPHIC";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Graphic;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2Graphic.MaxLengthNullable;
			row[DbMetaDataColumnNames.CreateFormat] = "GRAPHIC({0}) CCSID 13488";
			row[DbMetaDataColumnNames.CreateParameters] = "length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------      
			// INTEGER type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// INTEGER is present for every host and is the best match for System.Int32.
			row[DbMetaDataColumnNames.TypeName] = "INTEGER";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Integer;
			// 10 is the number of digits in int.MaxValue, 2147483647.
			row[DbMetaDataColumnNames.ColumnSize] = 10;
			row[DbMetaDataColumnNames.CreateFormat] = "INTEGER";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (int).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = true;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = true;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------
			// NUMERIC type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// NUMERIC copies DECIMAL's version-dependent ColumnSize and MaximumScale. It differs
			// only in TypeName, ProviderDbType, CreateFormat and IsBestMatch.
			row[DbMetaDataColumnNames.TypeName] = "NUMERIC";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Numeric;

			// The same strict VRM_V5R3 split as DECIMAL: 31 below, 63 at or above.
			if (cn.HostVersion < iDB2Constants.VRM_V5R3) 
			{
				row[DbMetaDataColumnNames.ColumnSize] = 31;
			} 
			else 
			{
				row[DbMetaDataColumnNames.ColumnSize] = 63;
			}

			row[DbMetaDataColumnNames.CreateFormat] = "NUMERIC({0}, {1})";
			row[DbMetaDataColumnNames.CreateParameters] = "precision, scale";
			row[DbMetaDataColumnNames.DataType] = typeof (decimal).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;

			// This repeats the ColumnSize test, so MaximumScale equals ColumnSize here too.
			if (cn.HostVersion < iDB2Constants.VRM_V5R3) 
			{
				row[DbMetaDataColumnNames.MaximumScale] = 31;
			} 
			else 
			{
				row[DbMetaDataColumnNames.MaximumScale] = 63;
			}

			row[DbMetaDataColumnNames.MinimumScale] = 0;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// REAL type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// REAL maps to System.Single and is that type's only row.
			row[DbMetaDataColumnNames.TypeName] = "REAL";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Real;
			row[DbMetaDataColumnNames.ColumnSize] = 24;
			row[DbMetaDataColumnNames.CreateFormat] = "REAL";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (float).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------
			// ROWID type
			//------------------------------------------------------------------
			// This type is supported by DB2 V5R2 and forward

			if (cn.HostVersion >= iDB2Constants.VRM_V5R2) 
			{

				// Added only for hosts at or above VRM_V5R2. It maps to System.Byte[], is
				// variable-length, and uses the x' literal form, but it is never the byte[] best
				// match.
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "ROWID";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Rowid;
				row[DbMetaDataColumnNames.ColumnSize] = 40;
				row[DbMetaDataColumnNames.CreateFormat] = "ROWID";
				row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
				row[DbMetaDataColumnNames.DataType] = typeof (byte[]).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
				row[DbMetaDataColumnNames.IsBestMatch] = false;
				row[DbMetaDataColumnNames.IsCaseSensitive] = false;
				row[DbMetaDataColumnNames.IsFixedLength] = false;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
				row[DbMetaDataColumnNames.IsLong] = false;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = true;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
				row[DbMetaDataColumnNames.IsUnsigned] = false;
				row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = true;
				row[DbMetaDataColumnNames.LiteralPrefix] = "x'";
				row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
				dataTypes.Rows.Add (row);
			}


			//------------------------------------------------------------------
			// SMALLINT type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// SMALLINT is present for every host and is the best match for System.Int16.
			row[DbMetaDataColumnNames.TypeName] = "SMALLINT";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2SmallInt;
			// 5 is the number of digits in short.MaxValue, 32767.
			row[DbMetaDataColumnNames.ColumnSize] = 5;
			row[DbMetaDataColumnNames.CreateFormat] = "SMALLINT";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (short).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = true;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = true;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
			row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// TIME type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// TIME has no CreateParameters and a fixed ColumnSize. Its literals are single-quoted,
			// like DATE and TIMESTAMP.
			row[DbMetaDataColumnNames.TypeName] = "TIME";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Time;
			row[DbMetaDataColumnNames.ColumnSize] = 8;
			row[DbMetaDataColumnNames.CreateFormat] = "TIME";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (DateTime).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------    
			// TIMESTAMP type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// TIMESTAMP carries the DateTime best-match flag, so it is the row chosen when a
			// DateTime value needs a column type.
			row[DbMetaDataColumnNames.TypeName] = "TIMESTAMP";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2TimeStamp;
			row[DbMetaDataColumnNames.ColumnSize] = 26;
			row[DbMetaDataColumnNames.CreateFormat] = "TIMESTAMP";
			row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
			row[DbMetaDataColumnNames.DataType] = typeof (DateTime).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = true;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
			row[DbMetaDataColumnNames.IsUnsigned] = false;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------
			// VARBINARY type
			//------------------------------------------------------------------
			// This type is supported by DB2 V5R3 and forward

			if (cn.HostVersion >= iDB2Constants.VRM_V5R3) 
			{

				// VARBINARY exists only at or above VRM_V5R3, and whenever present it is the
				// byte[] best match. The VARCHAR FOR BIT DATA row below turns its own best-match
				// flag off at exactly the same threshold.
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "VARBINARY";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2VarBinary;
				row[DbMetaDataColumnNames.ColumnSize] = iDB2VarBinary.MaxLengthNullable;
				// A max length of 256 gives "VARBINARY(256)".
				row[DbMetaDataColumnNames.CreateFormat] = "VARBINARY({0})";
				row[DbMetaDataColumnNames.CreateParameters] = "max length";
				row[DbMetaDataColumnNames.DataType] = typeof (byte[]).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
				row[DbMetaDataColumnNames.IsBestMatch] = true;
				row[DbMetaDataColumnNames.IsCaseSensitive] = false;
				row[DbMetaDataColumnNames.IsFixedLength] = false;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
				row[DbMetaDataColumnNames.IsLong] = false;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = true;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
				row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
				row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = true;
				row[DbMetaDataColumnNames.LiteralPrefix] = "x'";
				row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
				dataTypes.Rows.Add (row);

			}


			//------------------------------------------------------------------      
			// VARCHAR type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// VARCHAR is variable-length text and searchable with LIKE. It is not the string best
			// match; that is VARGRAPHIC.
			row[DbMetaDataColumnNames.TypeName] = "VARCHAR";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2VarChar;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2VarChar.MaxLengthNullable;
			// A max length of 100 gives "VARCHAR(100)".
			row[DbMetaDataColumnNames.CreateFormat] = "VARCHAR({0})";
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = false;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------  
			// VARCHAR FOR BIT DATA type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// Created with VARCHAR syntax but mapped to System.Byte[], with the x' literal form.
			row[DbMetaDataColumnNames.TypeName] = "VARCHAR FOR BIT DATA";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2VarCharBitData;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2VarCharBitData.MaxLengthNullable;
			row[DbMetaDataColumnNames.CreateFormat] = "VARCHAR({0}) FOR BIT DATA";
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (byte[]).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;

			// This branch keeps exactly one byte[] best match at every host version. Below
			// VRM_V5R3 there is no VARBINARY row, so this row is true. At or above it, VARBINARY
			// is added as true, so this row is set false.
			if (cn.HostVersion < iDB2Constants.VRM_V5R3) 
			{
				row[DbMetaDataColumnNames.IsBestMatch] = true;
			} 
			else 
			{
				row[DbMetaDataColumnNames.IsBestMatch] = false;
			}

			row[DbMetaDataColumnNames.IsCaseSensitive] = false;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = "x'";
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------     
			// VARGRAPHIC type
			//------------------------------------------------------------------
			// This type is supported by DB2 V3 and forward

			row = dataTypes.NewRow ();
			// VARGRAPHIC is the only string-typed row marked best match. A lookup of the best
			// match for System.String therefore returns this row, not VARCHAR.
			row[DbMetaDataColumnNames.TypeName] = "VARGRAPHIC";
			row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2VarGraphic;
			row[DbMetaDataColumnNames.ColumnSize] = iDB2VarGraphic.MaxLengthNullable;
			// A max length of 100 gives "VARGRAPHIC(100) CCSID 13488".
			row[DbMetaDataColumnNames.CreateFormat] = "VARGRAPHIC({0}) CCSID 13488";
			row[DbMetaDataColumnNames.CreateParameters] = "max length";
			row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
			row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
			row[DbMetaDataColumnNames.IsBestMatch] = true;
			row[DbMetaDataColumnNames.IsCaseSensitive] = true;
			row[DbMetaDataColumnNames.IsFixedLength] = false;
			row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
			row[DbMetaDataColumnNames.IsLong] = false;
			row[DbMetaDataColumnNames.IsNullable] = true;
			row[DbMetaDataColumnNames.IsSearchable] = true;
			row[DbMetaDataColumnNames.IsSearchableWithLike] = true;
			row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
			row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
			row[DbMetaDataColumnNames.IsConcurrencyType] = false;
			row[DbMetaDataColumnNames.IsLiteralSupported] = true;
			row[DbMetaDataColumnNames.LiteralPrefix] = '\'';
			row[DbMetaDataColumnNames.LiteralSuffix] = '\'';
			dataTypes.Rows.Add (row);

			//------------------------------------------------------------------      
			// XML type
			//------------------------------------------------------------------
			// This type is supported by DB2 V7R1 and forward

			if (cn.HostVersion >= iDB2Constants.VRM_V7R1) 
			{

				// Added only for hosts at or above VRM_V7R1. XML is the only long type that is
				// neither searchable nor literal-capable. Its CreateFormat takes no parameters, so
				// the size in ColumnSize cannot be passed when creating a column.
				row = dataTypes.NewRow ();
				row[DbMetaDataColumnNames.TypeName] = "XML";
				row[DbMetaDataColumnNames.ProviderDbType] = iDB2DbType.iDB2Xml;
				row[DbMetaDataColumnNames.ColumnSize] = iDB2Xml.MaxLength;
				row[DbMetaDataColumnNames.CreateFormat] = "XML";
				row[DbMetaDataColumnNames.CreateParameters] = string.Empty;
				row[DbMetaDataColumnNames.DataType] = typeof (string).ToString ();
				row[DbMetaDataColumnNames.IsAutoIncrementable] = false;
				row[DbMetaDataColumnNames.IsBestMatch] = false;
				row[DbMetaDataColumnNames.IsCaseSensitive] = true;
				row[DbMetaDataColumnNames.IsFixedLength] = false;
				row[DbMetaDataColumnNames.IsFixedPrecisionScale] = false;
				row[DbMetaDataColumnNames.IsLong] = true;
				row[DbMetaDataColumnNames.IsNullable] = true;
				row[DbMetaDataColumnNames.IsSearchable] = false;
				row[DbMetaDataColumnNames.IsSearchableWithLike] = false;
				row[DbMetaDataColumnNames.IsUnsigned] = DBNull.Value;
				row[DbMetaDataColumnNames.MaximumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.MinimumScale] = DBNull.Value;
				row[DbMetaDataColumnNames.IsConcurrencyType] = false;
				row[DbMetaDataColumnNames.IsLiteralSupported] = false;
				row[DbMetaDataColumnNames.LiteralPrefix] = DBNull.Value;
				row[DbMetaDataColumnNames.LiteralSuffix] = DBNull.Value;
				dataTypes.Rows.Add (row);
			}

			// Rows are returned in insertion order, alphabetical by TypeName, with gated rows
			// simply absent. No primary key or sort is set, so callers looking up a type name must
			// scan or filter the rows.
			return dataTypes;

		}

	}
}	
