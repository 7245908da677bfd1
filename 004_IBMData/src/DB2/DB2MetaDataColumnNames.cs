/*
 * Column names for the metadata tables, as string constants, all static readonly.
 */
using System;

namespace IBM.Data.DB2 {
    // Constants for column names of different MetaData tables that can be viewed via GetSchema method
    public sealed class DB2MetaDataColumnNames {

        // constants for MetaDataCollections
        public static readonly String CollectionName = "CollectionName";
        /// <summary>
        /// Paired with CollectionName; each row of MetaDataCollections gives a collection and how
        /// many restrictions it takes.
        /// </summary>
        public static readonly String NumberOfRestrictions = "NumberOfRestrictions";

        // Constants for columns of DataSourceInformationTable
        public static readonly String CompositeIdentifierSeparatorPattern = "CompositeIdentifierSeparatorPattern";

        /// <summary>
        /// The DataSourceInformation columns through SupportedJoinOperators use mixed-case values
        /// equal to their member names.
        /// </summary>
        public static readonly String DataSourceProductName = "DataSourceProductName";
        public static readonly String DataSourceProductVersion = "DataSourceProductVersion";
        public static readonly String DataSourceProductVersionNormalized = "DataSourceProductVersionNormalized";
        public static readonly String GroupByBehavior = "GroupByBehavior";
        public static readonly String IdentifierPattern = "IdentifierPattern";
        public static readonly String IdentifierCase = "IdentifierCase";
        public static readonly String OrderByColumnsInSelect = "OrderByColumnsInSelect";
        public static readonly String ParameterMarkerFormat = "ParameterMarkerFormat";
        public static readonly String ParameterMarkerPattern = "ParameterMarkerPattern";
        public static readonly String ParameterNameMaxLength = "ParameterNameMaxLength";
        public static readonly String ParameterNamePattern = "ParameterNamePattern";
        public static readonly String QuotedIdentifierPattern = "QuotedIdentifierPattern";
        public static readonly String QuotedIdentifierCase = "QuotedIdentifierCase";
        public static readonly String StatementSeparatorPattern = "StatementSeparatorPattern";
        public static readonly String StringLiteralPattern = "StringLiteralPattern";
        public static readonly String SupportedJoinOperators = "SupportedJoinOperators";

    //  DB2MetaDataCollectionNames.ReservedWords
        public static readonly String ReservedWord = "ReservedWord";

    // Constants for DB2MetaDataCollectionNames.Tables
        public static readonly String TableCatalog = "TABLE_CATALOG"; 
        /// <summary>
        /// The Tables columns, like TableCatalog above, use upper-case values with underscores, so
        /// the values differ from the member names; lookups must use the values.
        /// </summary>
        public static readonly String TableSchema = "TABLE_SCHEMA";
        public static readonly String TableName = "TABLE_NAME";
        public static readonly String TableType = "TABLE_TYPE";
        public static readonly String Remarks = "REMARKS";

    // Constants for DB2MetaDataCollectionNames.ForeignKeys
        public static readonly String PKCATALOG_NAME = "PKCATALOG_NAME";
        /// <summary>
        /// The ForeignKeys columns give the catalog, schema and table of the primary key side
        /// first, then the same three for the foreign key side.
        /// </summary>
        public static readonly String PKSCHEMA_NAME = "PKSCHEMA_NAME";
        public static readonly String PKTABLE_NAME = "PKTABLE_NAME";
        public static readonly String FKCATALOG_NAME = "FKCATALOG_NAME";
        public static readonly String FKSCHEMA_NAME = "FKSCHEMA_NAME";
        public static readonly String FKTABLE_NAME = "FKTABLE_NAME";
    }
}
