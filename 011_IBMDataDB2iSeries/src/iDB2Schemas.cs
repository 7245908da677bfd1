/*
 * Provides the ADO.NET schema metadata for an iDB2Connection. GetSchema matches a collection name
 * without regard to case and hands the restriction array and connection to the builder for that
 * collection. MetaDataCollections lists the standard collections and the driver's own collections,
 * taking restriction counts from static fields that the static constructor sets.
 * DataSourceInformation builds one row from the connection's naming mode, server version and host
 * version. The restriction index constants give the positions that callers fill in the
 * restrictionValues array.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Security;
using System.Security.Permissions;

namespace IBM.Data.DB2.iSeries
{
    internal static partial class iDB2Schemas
    {
        /// <summary>
        /// Positions in the restrictionValues array. Each constant applies to one collection, so
        /// values repeat across collections: TableNameRestriction, SpecificNameRestriction and
        /// ViewNameRestriction are all 1.
        /// </summary>
        private const int SchemaNameRestriction = 0; 
        private const int TableNameRestriction = 1; 
        private const int SpecificSchemaRestriction = 0;
        private const int SpecificNameRestriction = 1;
        private const int ViewSchemaRestriction = 0;
        private const int ViewNameRestriction = 1;
        private const int TableTypeRestriction = 2;

        private const int ColumnNameRestriction = 2;
        private const int DatabaseNameRestriction = 0;
        private const int RoutineTypeRestriction = 2;
        private const int ParameterNameRestriction = 2;
        private const int ConstraintNameRestriction = 2;
        private const int IndexColumnsConstraintSchemaRestriction = 0;
        private const int IndexColumnsConstraintNameRestriction = 1;
        private const int IndexColumnsColumnNameRestriction = 2; 
        private const int ViewColumnNameRestriction = 2;

        /// <summary>
        /// Restriction counts reported in the NumberOfRestrictions column of MetaDataCollections.
        /// They are readonly, so only the static constructor assigns them.
        /// </summary>
        private static readonly int numSchemaRestrictions;
        private static readonly int numTableRestrictions;
        private static readonly int numColumnRestrictions;
        private static readonly int numDatabaseRestrictions; 

        private static readonly int numProcedureRestrictions;
        private static readonly int numProcedureParmRestrictions;
        private static readonly int numIndexRestrictions;
        private static readonly int numIndexColumnRestrictions;
        private static readonly int numViewRestrictions;
        private static readonly int numViewColumnRestrictions;

        /// <summary>
        /// Each count spans the index constants for its collection. For example, Tables reports 3,
        /// covering schema (0), table name (1) and table type (2). Views reports 2, covering schema
        /// (0) and name (1).
        /// </summary>
        static iDB2Schemas()
        {
            numSchemaRestrictions = 1; 
            numTableRestrictions = 3; 
            numColumnRestrictions = 3; 
            numDatabaseRestrictions = 1; 
            
            numProcedureRestrictions = 3;
            numProcedureParmRestrictions = 3;
            numIndexRestrictions = 3;
            numIndexColumnRestrictions = 3;
            numViewRestrictions = 2;
            numViewColumnRestrictions = 3;
        }


        /// <summary>
        /// Built as a parenthesised list of single-quoted names separated by commas, which is the
        /// shape an SQL IN (...) list takes. A new entry needs its own quotes and a trailing comma,
        /// and the closing parenthesis must stay after the last name.
        /// </summary>
        private static string tablesToExclude =
          "('SYSCHKCST', " +
          "'SYSCOLUMNS', " +
          "'SYSCST', " +
          "'SYSCSTCOL', " +
          "'SYSCSTDEP', " +
          "'SYSFIELDS', " +
          "'SYSFUNCS', " +
          "'SYSINDEXES', " +
          "'SYSKEYCST', " +
          "'SYSKEYS', " +
          "'SYSPACKAGE', " +
          "'SYSPARMS', " +
          "'SYSPROCS', " +
          "'SYSREFCST', " +
          "'SYSTABLEDEP', " +
          "'SYSTABLES', " +
          "'SYSTRIGCOL', " +
          "'SYSTRIGDEP', " +
          "'SYSTRIGGERS', " +
          "'SYSTRIGUPD', " +
          "'SYSVARIABLES', " +
          "'SYSVIEWDEP', " +
          "'SYSVIEWS')";

        /// <summary>
        /// Each comparison passes ignoreCase true, so "tables" and "TABLES" both select the Tables
        /// builder. dt starts as null, but every branch that does not throw assigns it. The
        /// restriction array and connection are passed on unchanged.
        /// </summary>
        public static DataTable GetSchema(string collectionName, string[] restrictionValues, iDB2Connection cn)
        {
            DataTable dt = null;

            if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Schemas, true))
            {
                dt = Schemas(cn, restrictionValues);
            }
            else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Tables, true))
            {
                dt = Tables(cn, restrictionValues);
            }
            else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Columns, true))
            {
                dt = Columns(cn, restrictionValues);
            }
            else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Databases, true))
            {
                dt = Databases(cn, restrictionValues);
            }
            else
            {
                // This nested block continues the same name chain. It adds no separate condition.
                if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Procedures, true))
                {
                    dt = Procedures(cn, restrictionValues);
                }
                else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.ProcedureParameters, true))
                {
                    dt = ProcedureParameters(cn, restrictionValues);
                }
                else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Indexes, true))
                {
                    dt = Indexes(cn, restrictionValues);
                }
                else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.IndexColumns, true))
                {
                    dt = IndexColumns(cn, restrictionValues);
                }
                else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.Views, true))
                {
                    dt = Views(cn, restrictionValues);
                }
                else if (0 == string.Compare(collectionName, iDB2MetaDataCollectionNames.ViewColumns, true))
                {
                    dt = ViewColumns(cn, restrictionValues);
                }
                else
                {
                    // The trace entry is written only while logging is on. It carries the same
                    // message as the exception thrown next.
                    if (iDB2Trace.Logging)
                    {
                        iDB2Trace.Log("iDB2Connection.GetSchema - " + MPResourceManager.InvalidSchemaRequested(collectionName));
                    }
                    // An unknown collection name, including one that matches no entry, ends here
                    // with an ArgumentException rather than a null result.
                    throw new ArgumentException(MPResourceManager.InvalidSchemaRequested(collectionName));
                }
            }

            return dt;
        }
        /// <summary>
        /// The five standard collections report 0 restrictions and 0 identifier parts. Each driver
        /// collection reports its restriction count and the number of parts in its full name.
        /// Columns reports 3 and 3 (schema, table, column). Procedures reports 3 restrictions but
        /// only 2 parts, because its third restriction is the routine type at index 2, not a name
        /// part. A collection added here also needs a branch in GetSchema, or requesting it throws.
        /// </summary>
        public static DataTable MetaDataCollections()
        {
            DataTable dt = new DataTable(DbMetaDataCollectionNames.MetaDataCollections);

            dt.Columns.Add(DbMetaDataColumnNames.CollectionName, typeof(string));
            dt.Columns.Add(DbMetaDataColumnNames.NumberOfRestrictions, typeof(int));
            dt.Columns.Add(DbMetaDataColumnNames.NumberOfIdentifierParts, typeof(int));

            // The array order must match the column order added above: name, restriction count,
            // identifier parts.
            dt.Rows.Add(new object[3] {
                DbMetaDataCollectionNames.MetaDataCollections,
                0,
                0 });

            dt.Rows.Add(new object[3] {
                DbMetaDataCollectionNames.DataSourceInformation,
                0,
                0 });

            dt.Rows.Add(new object[3] {
                DbMetaDataCollectionNames.DataTypes,
                0,
                0 });

            dt.Rows.Add(new object[3] {
                DbMetaDataCollectionNames.Restrictions,
                0,
                0 });

            dt.Rows.Add(new object[3] {
                DbMetaDataCollectionNames.ReservedWords,
                0,
                0 });

            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Schemas,
                numSchemaRestrictions,
                1 });
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Tables,
                numTableRestrictions,
                2 });
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Columns,
                numColumnRestrictions,
                3 });
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Databases,
                numDatabaseRestrictions,
                1 });

            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Procedures,
                numProcedureRestrictions,
                2});
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.ProcedureParameters,
                numProcedureParmRestrictions,
                3});
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Indexes,
                numIndexRestrictions,
                2});
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.IndexColumns,
                numIndexColumnRestrictions,
                3});
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.Views,
                numViewRestrictions,
                2});
            dt.Rows.Add(new object[3] {
                iDB2MetaDataCollectionNames.ViewColumns,
                numViewColumnRestrictions,
                3});  
            return dt;
        }
        /// <summary>
        /// Returns a table with exactly one row. Most values are fixed, but the separator pattern,
        /// version strings and ORDER BY flag come from the connection.
        /// </summary>
        public static DataTable DataSourceInformation(iDB2Connection cn)
        {
            DataTable dt = new DataTable(DbMetaDataCollectionNames.DataSourceInformation);

            dt.Columns.Add(DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern, typeof(string));
            dt.Columns.Add(DbMetaDataColumnNames.DataSourceProductName, typeof(string));
            dt.Columns.Add(DbMetaDataColumnNames.DataSourceProductVersion, typeof(string));
            dt.Columns.Add(DbMetaDataColumnNames.DataSourceProductVersionNormalized, typeof(string));
            dt.Columns.Add(DbMetaDataColumnNames.GroupByBehavior, typeof(GroupByBehavior));
            dt.Columns.Add(DbMetaDataColumnNames.IdentifierPattern, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.IdentifierCase, typeof(IdentifierCase));
            dt.Columns.Add(DbMetaDataColumnNames.OrderByColumnsInSelect, typeof(Boolean));
            dt.Columns.Add(DbMetaDataColumnNames.ParameterMarkerFormat, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.ParameterMarkerPattern, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.ParameterNameMaxLength, typeof(Int32));
            dt.Columns.Add(DbMetaDataColumnNames.ParameterNamePattern, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.QuotedIdentifierPattern, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.QuotedIdentifierCase, typeof(IdentifierCase));
            dt.Columns.Add(DbMetaDataColumnNames.StatementSeparatorPattern, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.StringLiteralPattern, typeof(String));
            dt.Columns.Add(DbMetaDataColumnNames.SupportedJoinOperators, typeof(SupportedJoinOperators));

            DataRow newRow = dt.NewRow();
            // Under SQL naming the separator pattern is the regex "\\.", which matches a literal
            // dot. Otherwise the connection's NameSeparator is stored as is.
            if (NamingMode.Sql == cn.Naming)
            {
                newRow[DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern] = "\\.";
            }
            else
            {
                newRow[DbMetaDataColumnNames.CompositeIdentifierSeparatorPattern] = cn.NameSeparator;
            }

            newRow[DbMetaDataColumnNames.DataSourceProductName] = "IBM DB2 for i";
            // The same ServerVersion string fills both the plain and the normalized version
            // columns.
            newRow[DbMetaDataColumnNames.DataSourceProductVersion] = cn.ServerVersion;
            newRow[DbMetaDataColumnNames.DataSourceProductVersionNormalized] = cn.ServerVersion;
            newRow[DbMetaDataColumnNames.GroupByBehavior] = GroupByBehavior.MustContainAll;
            // This pattern has three alternatives: an unquoted name, a bracketed name and a
            // double-quoted name. Inside the brackets or quotes, doubled closers are allowed.
            newRow[DbMetaDataColumnNames.IdentifierPattern] = "(^\\[\\p{Lo}\\p{Lu}\\p{Ll}_@#][\\p{Lo}\\p{Lu}\\p{Ll}\\p{Nd}@$#_]*$)|(^\\[[^\\]\\0]|\\]\\]+\\]$)|(^\\\"[^\\\"\\0]|\\\"\\\"+\\\"$)";
            newRow[DbMetaDataColumnNames.IdentifierCase] = IdentifierCase.Sensitive;

            // Hosts below 0x50200 report that ORDER BY columns must appear in the select list. For
            // example, a HostVersion of 0x50100 gives true, and 0x50200 or higher gives false.
            if (cn.HostVersion < 0x50200)
            {
                newRow[DbMetaDataColumnNames.OrderByColumnsInSelect] = true;
            }
            else
            {
                newRow[DbMetaDataColumnNames.OrderByColumnsInSelect] = false;
            }
            // With "{0}" the parameter name is inserted as given. The name must therefore already
            // carry its @ marker to match the pattern on the next line.
            newRow[DbMetaDataColumnNames.ParameterMarkerFormat] = "{0}";
            newRow[DbMetaDataColumnNames.ParameterMarkerPattern] = "(@[A-Za-z0-9_$#]*)";
            // Parameter names may be up to 512 characters. The name pattern below starts with a
            // letter, underscore, @ or # and stops before whitespace or the end of the text.
            newRow[DbMetaDataColumnNames.ParameterNameMaxLength] = 512;
            newRow[DbMetaDataColumnNames.ParameterNamePattern] = "^[\\p{Lo}\\p{Lu}\\p{Ll}\\p{Lm}_@#][\\p{Lo}\\p{Lu}\\p{Ll}\\p{Lm}\\p{Nd}\\uff3f_@#\\$]*(?=\\s+|$)";
            // The quoted-identifier pattern captures the text between brackets, allowing "]]" as
            // an escaped closing bracket.
            newRow[DbMetaDataColumnNames.QuotedIdentifierPattern] = "(([^\\[]|\\]\\])*)";
            newRow[DbMetaDataColumnNames.QuotedIdentifierCase] = IdentifierCase.Sensitive;
            newRow[DbMetaDataColumnNames.StatementSeparatorPattern] = ";";
            // String literals are single-quoted, and a doubled quote inside them stands for one
            // quote.
            newRow[DbMetaDataColumnNames.StringLiteralPattern] = "'(([^']|'')*)'";
            // Four join kinds are combined into one flags value: inner, left outer, right outer
            // and full outer.
            newRow[DbMetaDataColumnNames.SupportedJoinOperators] =
                SupportedJoinOperators.Inner |
                SupportedJoinOperators.LeftOuter |
                SupportedJoinOperators.RightOuter |
                SupportedJoinOperators.FullOuter;

            // The row is added only after every field is set. Without this call the returned table
            // would have columns but no rows.
            dt.Rows.Add(newRow);
            return dt;
        }
    }
}
