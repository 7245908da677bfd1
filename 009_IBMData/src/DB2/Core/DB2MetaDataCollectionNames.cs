using System.Data.Common;

namespace IBM.Data.DB2
{
    /// <summary>
    /// Collection name constants for meta data collections.
    /// </summary>
    public sealed class DB2MetaDataCollectionNames
    {
        /// <summary>
        /// The constructor is public but no instance members exist; every name is read through the
        /// static fields.
        /// </summary>
        public DB2MetaDataCollectionNames()
        {
            // empty
        }

        /// <summary>
        /// All collections.
        /// </summary>
        public static readonly string MetaDataCollections = DbMetaDataCollectionNames.MetaDataCollections;

        /// <summary>
        /// The data source information meta data collection.
        /// </summary>
        public static readonly string DataSourceInformation = DbMetaDataCollectionNames.DataSourceInformation;

        /// <summary>
        /// The data types meta data collection.
        /// </summary>
        public static readonly string DataTypes = DbMetaDataCollectionNames.DataTypes;

        /// <summary>
        /// The restrictions meta data collection.
        /// </summary>
        public static readonly string Restrictions = DbMetaDataCollectionNames.Restrictions;

        /// <summary>
        /// The reserved words meta data collection.
        /// </summary>
        public static readonly string ReservedWords = DbMetaDataCollectionNames.ReservedWords;

        /// <summary>
        /// The procedures meta data collection.
        /// </summary>
        public static readonly string Procedures = "Procedures";

        /// <summary>
        /// The procedure parameters meta data collection.
        /// </summary>
        public static readonly string ProcedureParameters = "ProcedureParameters";

        /// <summary>
        /// The tables meta data collection.
        /// </summary>
        public static readonly string Tables = "Tables";

        /// <summary>
        /// The columns meta data collection.
        /// </summary>
        public static readonly string Columns = "Columns";

        /// <summary>
        /// The column privileges meta data collection.
        /// </summary>
        public static readonly string ColumnPrivileges = "ColumnPrivileges";

        /// <summary>
        /// The table privileges meta data collection.
        /// </summary>
        public static readonly string TablePrivileges = "TablePrivileges";

        /// <summary>
        /// The primary keys meta data collection.
        /// </summary>
        public static readonly string PrimaryKeys = "PrimaryKeys";

        /// <summary>
        /// The foreign keys meta data collection.
        /// </summary>
        public static readonly string ForeignKeys = "ForeignKeys";

        /// <summary>
        /// The indexes meta data collection.
        /// </summary>
        public static readonly string Indexes = "Indexes";

        /// <summary>
        /// The schemas meta data collection.
        /// </summary>
        public static readonly string Schemas = "Schemas";

        /// <summary>
        /// The catalogs meta data collection.
        /// </summary>
        public static readonly string Catalogs = "Catalogs";
    }
}
