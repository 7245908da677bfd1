using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Column name constants for meta data collections.
    /// </summary>
    public sealed class DB2MetaDataColumnNames
    {
        /// <summary>
        /// The constructor is public but no instance members exist; every name is read through the
        /// static fields.
        /// </summary>
        public DB2MetaDataColumnNames()
        {
            // empty
        }

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string CollectionName = DbMetaDataColumnNames.CollectionName;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string NumberOfRestrictions = DbMetaDataColumnNames.NumberOfRestrictions;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string CompositeIdentifierSeparatorPattern = DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string DataSourceProductName = DbMetaDataColumnNames.DataSourceProductName;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string DataSourceProductVersion = DbMetaDataColumnNames.DataSourceProductVersion;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string DataSourceProductVersionNormalized = DbMetaDataColumnNames.DataSourceProductVersionNormalized;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string GroupByBehavior = DbMetaDataColumnNames.GroupByBehavior;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string IdentifierPattern = DbMetaDataColumnNames.IdentifierPattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string IdentifierCase = DbMetaDataColumnNames.IdentifierCase;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string OrderByColumnsInSelect = DbMetaDataColumnNames.OrderByColumnsInSelect;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string ParameterMarkerFormat = DbMetaDataColumnNames.ParameterMarkerFormat;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string ParameterMarkerPattern = DbMetaDataColumnNames.ParameterMarkerPattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string ParameterNameMaxLength = DbMetaDataColumnNames.ParameterNameMaxLength;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string ParameterNamePattern = DbMetaDataColumnNames.ParameterNamePattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string QuotedIdentifierPattern = DbMetaDataColumnNames.QuotedIdentifierPattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string QuotedIdentifierCase = DbMetaDataColumnNames.QuotedIdentifierCase;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string StatementSeparatorPattern = DbMetaDataColumnNames.StatementSeparatorPattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string StringLiteralPattern = DbMetaDataColumnNames.StringLiteralPattern;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string SupportedJoinOperators = DbMetaDataColumnNames.SupportedJoinOperators;

        /// <summary>
        /// Standard meta data collection column.
        /// </summary>
        public static readonly string ReservedWord = DbMetaDataColumnNames.ReservedWord;

        /// <summary>
        /// Tables table.
        /// </summary>
        public static readonly string TableCatalog = "TABLE_CATALOG";

        /// <summary>
        /// Tables table.
        /// </summary>
        public static readonly string TableSchema = "TABLE_SCHEMA";

        /// <summary>
        /// Tables table.
        /// </summary>
        public static readonly string TableName = "TABLE_NAME";

        /// <summary>
        /// Tables table.
        /// </summary>
        public static readonly string TableType = "TABLE_TYPE";

        /// <summary>
        /// Tables table.
        /// </summary>
        public static readonly string Remarks = "REMARKS";

        /// <summary>
        /// ImportKeys/ExportKeys or FORIEGN_KEY columns.
        /// </summary>
        public static readonly string PKCATALOG_NAME = "PKCATALOG_NAME";

        /// <summary>
        /// ImportKeys/ExportKeys or FORIEGN_KEY columns.
        /// </summary>
        public static readonly string PKSCHEMA_NAME = "PKSCHEMA_NAME";

        /// <summary>
        /// ImportKeys/ExportKeys or FORIEGN_KEY columns.
        /// </summary>
        public static readonly string PKTABLE_NAME = "PKTABLE_NAME";

        /// <summary>
        /// ImportKeys/ExportKeys or FORIEGN_KEY columns.
        /// </summary>
        public static readonly string FKCATALOG_NAME = "FKCATALOG_NAME";

        /// <summary>
        /// ImportKeys/ExportKeys or FORIEGN_KEY columns.
        /// </summary>
        public static readonly string FKSCHEMA_NAME = "FKSCHEMA_NAME";

        /// <summary>
        /// ImportKeys/ExportKeys or FORIEGN_KEY columns.
        /// </summary>
        public static readonly string FKTABLE_NAME = "FKTABLE_NAME";
    }
}
