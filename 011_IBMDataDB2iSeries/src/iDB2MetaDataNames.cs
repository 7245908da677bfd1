/*
 * Holds the string keys used to request a schema collection and to read the columns of its result.
 * Collection names are mixed case, while column names are upper case with underscores. The keys
 * are static readonly fields rather than constants, so callers read their values at run time
 * instead of compiling copies into their own assemblies.
 */
namespace IBM.Data.DB2.iSeries
{
    /// <summary>
    /// Names of the schema collections returned by iDB2Connection.GetSchema.
    /// </summary>
    public static class iDB2MetaDataCollectionNames
    {
        /// <summary>
        /// Each collection value is identical to its field name, so passing
        /// iDB2MetaDataCollectionNames.Tables is the same request as passing the literal "Tables",
        /// and a misspelled field fails at compile time where a misspelled literal would not.
        /// </summary>
        public static readonly string Columns = "Columns";
        public static readonly string Databases = "Databases";
        public static readonly string IndexColumns = "IndexColumns";
        public static readonly string Indexes = "Indexes";
        public static readonly string ProcedureParameters = "ProcedureParameters";
        public static readonly string Procedures = "Procedures";
        public static readonly string Schemas = "Schemas";
        public static readonly string Tables = "Tables";
        public static readonly string ViewColumns = "ViewColumns";
        public static readonly string Views = "Views";
    }

    /// <summary>
    /// Column names of the schema collections.
    /// </summary>
    public static class iDB2MetaDataColumnNames
    {
        /// <summary>
        /// Each value is the field name split at its capital letters, joined with underscores and
        /// upper-cased; for example, CharacterMaximumLength becomes CHARACTER_MAXIMUM_LENGTH and
        /// IsNullable becomes IS_NULLABLE.
        /// </summary>
        public static readonly string CatalogName = "CATALOG_NAME";
        public static readonly string CharacterMaximumLength = "CHARACTER_MAXIMUM_LENGTH";
        public static readonly string CharacterOctetLength = "CHARACTER_OCTET_LENGTH";
        public static readonly string CheckOption = "CHECK_OPTION";
        public static readonly string ColumnDefault = "COLUMN_DEFAULT";
        public static readonly string ColumnName = "COLUMN_NAME";
        public static readonly string ConstraintCatalog = "CONSTRAINT_CATALOG";
        public static readonly string ConstraintName = "CONSTRAINT_NAME";
        public static readonly string ConstraintSchema = "CONSTRAINT_SCHEMA";
        public static readonly string ConstraintType = "CONSTRAINT_TYPE";
        public static readonly string Created = "CREATED";
        public static readonly string DataType = "DATA_TYPE";
        public static readonly string DatabaseName = "DATABASE_NAME";
        public static readonly string Description = "DESCRIPTION";
        public static readonly string IsNullable = "IS_NULLABLE";
        public static readonly string IsUpdatable = "IS_UPDATABLE";
        public static readonly string NumericPrecision = "NUMERIC_PRECISION";
        public static readonly string NumericPrecisionRadix = "NUMERIC_PRECISION_RADIX";
        public static readonly string NumericScale = "NUMERIC_SCALE";
        public static readonly string OrdinalPosition = "ORDINAL_POSITION";
        public static readonly string ParameterMode = "PARAMETER_MODE";
        public static readonly string ParameterName = "PARAMETER_NAME";
        public static readonly string RoutineName = "ROUTINE_NAME";
        public static readonly string RoutineSchema = "ROUTINE_SCHEMA";
        public static readonly string RoutineType = "ROUTINE_TYPE";
        public static readonly string SchemaName = "SCHEMA_NAME";
        public static readonly string SpecificName = "SPECIFIC_NAME";
        public static readonly string SpecificSchema = "SPECIFIC_SCHEMA";
        public static readonly string TableName = "TABLE_NAME";
        public static readonly string TableType = "TABLE_TYPE";
        /// <summary>
        /// VIEW_COLUMN_NAME is a separate key from COLUMN_NAME, so a row can carry both names
        /// without one overwriting the other.
        /// </summary>
        public static readonly string ViewColumnName = "VIEW_COLUMN_NAME";
        public static readonly string ViewName = "VIEW_NAME";
        public static readonly string ViewSchema = "VIEW_SCHEMA";
    }
}
