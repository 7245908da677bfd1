using System;
using System.Data;
using IBM.Data.Prireria;

namespace IBM.Data.Prireria
{
   /// <summary>
   /// Describes one result column: its type mapping, size, key and nullability flags and the table
   /// and column it came from.
   /// </summary>
   internal sealed class MetaData
   {
      // the ordinal (position) of this column in the resultset
      internal int ordinal;

      // sql to oledb type mapping and size of type
      internal TypeMap typemap;

      // the size of the column in chars, not bytes.
      internal int size;

      // numeric precision
      internal short precision;

      // numeric scale
      internal short scale;

      // is this column auto increment?
      internal bool isAutoIncrement;

      // is this column unique?
      internal bool isUnique;

      // is this column read only?
      internal bool isReadOnly;

      // is this column nullable?
      internal bool isNullable;

      // is this column timestamp?
      internal bool isRowVersion;

      // is this column long?
      internal bool isLong;

      // is this column an identity column?
      internal bool isIdentity;

      // is this column a key?
      internal bool isKeyColumn;

      // BaseSchemaName
      internal string baseSchemaName;

      // BaseCatalogName
      internal string baseCatalogName;

      // BaseTableName
      internal string baseTableName;

      // BaseColumnName
      internal string baseColumnName;

      internal bool isGenerated
      {
         get
         {
            // A column with no base table name, null or empty, is treated as computed by the query
            // rather than read from a table.
            return (null == baseTableName) || (0 == baseTableName.Length);
         }
      }
      
      /// <summary>
      /// True only when the column is neither Single nor Double, not long and not generated; any
      /// one of these rules the column out of a WHERE clause.
      /// </summary>
      internal bool ColumnCanBeUsedInWhereClause
      {
         get
         {
            // Find out if it's OK to use the column in a where clause
            // We can use the column if it's a numeric type, but 
            // not single or double, or if it's not long and not generated
            if (
               typemap._dbType != DbType.Single &&
               typemap._dbType != DbType.Double &&
               (false == isLong) &&
               (false == isGenerated)
               )
            {
               return true;
            }
            else
            {
               return false;
            }
         }
      }
   }
}
