/*
 * Holds descriptive facts about one result column, set field by field elsewhere, plus two rules
 * derived from them.
 */
using System;
using System.Data;

#nullable disable
namespace IBM.Data.DB2
{
    internal sealed class MetaData
    {
        internal int ordinal;
        internal TypeMap typemap;
        internal int size;
        internal short precision;
        internal short scale;
        internal bool isAutoIncrement;
        internal bool isUnique;
        internal bool isReadOnly;
        internal bool isNullable;
        internal bool isRowVersion;
        internal bool isLong;
        internal bool isIdentity;
        internal bool isKeyColumn;
        internal string baseSchemaName;
        internal string baseCatalogName;
        internal string baseTableName;
        internal string baseColumnName;

        /// <summary>
        /// A column with a null or empty base table name counts as generated.
        /// </summary>
        internal bool isGenerated => this.baseTableName == null || this.baseTableName.Length == 0;

        internal bool ColumnCanBeUsedInWhereClause
        {
            get
            {
                // Single and Double columns, long columns and generated columns are never usable
                // in a WHERE clause; every other column is.
                if (this.typemap._dbType != DbType.Single && this.typemap._dbType != DbType.Double && !this.isLong && !this.isGenerated)
                    return true;
                return false;
            }
        }
    }
}
