/*
 * Describes the columns of a schema table in three parallel forms: a static array of initializers,
 * a class of column-name string constants and an enum of column positions. Each initializer entry
 * joins one enum value, the matching name constant and the .NET type that column's values take.
 * The array lists all 28 columns in the same order as the enum, so an entry's array position
 * equals its enum value and can be found by casting that colIndex value to int.
 */
namespace IBM.Data.DB2.iSeries
{
	using System;
    using System.Data;
    using System.Data.Common;

    // schema table columns ColumnSize, etc. can be int, short or something else...
	internal class iDB2SchemaTable
	{
		/// <summary>
		/// The class holds only static and nested members, so an instance carries no state of its
		/// own.
		/// </summary>
		public iDB2SchemaTable()
		{
		}

		/// <summary>
		/// The order here must track colIndex: for example, (int)colIndex.DataType is 5, and the
		/// entry at index 5 is DataType with System.Type. Adding a column means adding a name
		/// constant, an enum member and an entry here at the matching position; otherwise every
		/// entry after it falls out of step with the enum. The field is static, so this one array
		/// is shared by every user of the class.
		/// </summary>
		internal static iDB2SchemaTableInitializer[] initializer = new iDB2SchemaTableInitializer[] {
			new iDB2SchemaTableInitializer(colIndex.ColumnName          , colNames.ColumnName          , typeof(System.String)),
			new iDB2SchemaTableInitializer(colIndex.ColumnOrdinal       , colNames.ColumnOrdinal       , typeof(System.Int32)),
			new iDB2SchemaTableInitializer(colIndex.ColumnSize          , colNames.ColumnSize          , typeof(System.Int32)),
			new iDB2SchemaTableInitializer(colIndex.NumericPrecision    , colNames.NumericPrecision    , typeof(System.Int16)),
			new iDB2SchemaTableInitializer(colIndex.NumericScale        , colNames.NumericScale        , typeof(System.Int16)),
			new iDB2SchemaTableInitializer(colIndex.DataType            , colNames.DataType            , typeof(System.Type)),
			new iDB2SchemaTableInitializer(colIndex.ProviderType        , colNames.ProviderType        , typeof(System.Int32)),
			new iDB2SchemaTableInitializer(colIndex.IsLong              , colNames.IsLong              , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.AllowDBNull         , colNames.AllowDBNull         , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.IsReadOnly          , colNames.IsReadOnly          , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.IsRowVersion        , colNames.IsRowVersion        , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.IsUnique            , colNames.IsUnique            , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.IsKey               , colNames.IsKey               , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.IsAutoIncrement     , colNames.IsAutoIncrement     , typeof(System.Boolean)),
			new iDB2SchemaTableInitializer(colIndex.BaseSchemaName      , colNames.BaseSchemaName      , typeof(System.String)),
			new iDB2SchemaTableInitializer(colIndex.BaseCatalogName     , colNames.BaseCatalogName     , typeof(System.String)),
			new iDB2SchemaTableInitializer(colIndex.BaseTableName       , colNames.BaseTableName       , typeof(System.String)),
			new iDB2SchemaTableInitializer(colIndex.BaseColumnName      , colNames.BaseColumnName      , typeof(System.String)),
			new iDB2SchemaTableInitializer(colIndex.DbType              , colNames.DbType              , typeof(System.Data.DbType)),
            new iDB2SchemaTableInitializer(colIndex.ColumnHeading       , colNames.ColumnHeading       , typeof(System.String)),
            new iDB2SchemaTableInitializer(colIndex.Searchability       , colNames.Searchability       , typeof(System.Int32)),
            new iDB2SchemaTableInitializer(colIndex.GenerationMode      , colNames.GenerationMode      , typeof(System.Int32)),
            new iDB2SchemaTableInitializer(colIndex.IsIdentity          , colNames.IsIdentity          , typeof(System.Boolean)),
            new iDB2SchemaTableInitializer(colIndex.IsHidden            , colNames.IsHidden            , typeof(System.Boolean)),
            new iDB2SchemaTableInitializer(colIndex.ProviderSpecificDataType, colNames.ProviderSpecificDataType,    typeof(System.Type)),
            new iDB2SchemaTableInitializer(colIndex.DataTypeName       , colNames.DataTypeName         , typeof(System.String)),
            new iDB2SchemaTableInitializer(colIndex.IsRowChangeToken    , colNames.IsRowChangeToken    , typeof(System.Boolean)),
            new iDB2SchemaTableInitializer(colIndex.IsRID               , colNames.IsRID               , typeof(System.Boolean))
		};

		/// <summary>
		/// Column names as they appear in the schema table; each constant's text is identical to
		/// its own identifier and to the matching colIndex member name.
		/// </summary>
		internal class colNames
		{
            internal const string ColumnName = "ColumnName";
            internal const string ColumnOrdinal = "ColumnOrdinal";
            internal const string ColumnSize = "ColumnSize";
            internal const string NumericPrecision = "NumericPrecision";
            internal const string NumericScale = "NumericScale";
            internal const string DataType = "DataType";
            internal const string ProviderType = "ProviderType";
            internal const string IsLong = "IsLong";
            internal const string AllowDBNull = "AllowDBNull";
            internal const string IsReadOnly = "IsReadOnly";
            internal const string IsRowVersion = "IsRowVersion";
            internal const string IsUnique = "IsUnique";
            internal const string IsKey = "IsKey";
            internal const string IsAutoIncrement = "IsAutoIncrement";
            internal const string BaseSchemaName = "BaseSchemaName";
            internal const string BaseCatalogName = "BaseCatalogName";
            internal const string BaseTableName = "BaseTableName";
            internal const string BaseColumnName = "BaseColumnName";
            /// <summary>
            /// Per its initializer entry, this column holds System.Data.DbType enum values, kept
            /// apart from the integer ProviderType column.
            /// </summary>
            internal const string DbType = "DbType";
            internal const string ColumnHeading = "ColumnHeading";
            internal const string Searchability = "Searchability";
            internal const string GenerationMode = "GenerationMode";
            internal const string IsIdentity = "IsIdentity";
            internal const string IsHidden = "IsHidden";
            internal const string ProviderSpecificDataType = "ProviderSpecificDataType";
            internal const string DataTypeName = "DataTypeName";
            internal const string IsRowChangeToken = "IsRowChangeToken";
            internal const string IsRID = "IsRID";
		}

		/// <summary>
		/// Members take implicit values from 0 upward, so ColumnName is 0 and IsRID is 27; these
		/// values act as positions into initializer.
		/// </summary>
		internal enum colIndex
		{
			ColumnName,			
			ColumnOrdinal,		
			ColumnSize,			
			NumericPrecision,	
			NumericScale,		
			DataType,			
			ProviderType,		
			IsLong,				
			AllowDBNull,		
			IsReadOnly,			
			IsRowVersion,		
			IsUnique,			
			IsKey,				
			IsAutoIncrement,	
			BaseSchemaName,		
			BaseCatalogName,	
			BaseTableName,		
			BaseColumnName,		
			DbType,				
            /// <summary>
            /// Members from here on continue the count without explicit values: ColumnHeading is
            /// 19, after DbType at 18, so inserting a member earlier renumbers all of these.
            /// </summary>
            ColumnHeading,
            Searchability,
            GenerationMode,
            IsIdentity,
            IsHidden,
            ProviderSpecificDataType,
            DataTypeName,
            IsRowChangeToken,
            /// <summary>
            /// The last member, with value 27, makes 28 columns in total, the same count as
            /// initializer; C# allows the trailing comma in an enum.
            /// </summary>
            IsRID,
		}

	}
}
