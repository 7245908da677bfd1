/*
 * Builds a new in-memory table telling callers which restriction values each metadata collection
 * accepts and in what order. Nothing is queried: every row is a fixed literal, and a new table is
 * built on each call, so a caller may change the result without affecting later calls.
 */
using System.Data.Common; 
 
namespace IBM.Data.DB2.iSeries 
{ 
	internal static partial class iDB2Schemas 
	{ 
		public static System.Data.DataTable Restrictions(iDB2Connection cn) 
		{ 
			// The table is named after the standard Restrictions metadata collection, which is the
			// collection it describes.
			System.Data.DataTable table = new System.Data.DataTable(DbMetaDataCollectionNames.Restrictions); 
 
			table.Columns.Add(DbMetaDataColumnNames.CollectionName, typeof(string)); 
			// Only the first column name comes from the framework constants. These three names are
			// literal strings, so the compiler will not catch a typo in them.
			table.Columns.Add("RestrictionName", typeof(string)); 
			table.Columns.Add("RestrictionDefault", typeof(string)); 
			// RestrictionNumber is 1-based and gives a value's slot in the restriction array
			// passed for that collection. For Tables, the table name is restriction 2, so it goes
			// at index 1 of the array.
			table.Columns.Add("RestrictionNumber", typeof(int)); 
 
			// Every row leaves RestrictionDefault as an empty string. Within one collection, rows
			// are numbered consecutively from 1 in the order their values are expected.
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Schemas, iDB2MetaDataColumnNames.SchemaName, string.Empty, 1}); 
 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Tables, iDB2MetaDataColumnNames.SchemaName, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Tables, iDB2MetaDataColumnNames.TableName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Tables, iDB2MetaDataColumnNames.TableType, string.Empty, 3}); 
 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Columns, iDB2MetaDataColumnNames.SchemaName, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Columns, iDB2MetaDataColumnNames.TableName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Columns, iDB2MetaDataColumnNames.ColumnName, string.Empty, 3}); 
 
			// Databases takes a single restriction, the database name.
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Databases, iDB2MetaDataColumnNames.DatabaseName, string.Empty, 1}); 
 
			// Procedures and their parameters are restricted by specific schema and specific name,
			// not by plain schema and table names.
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Procedures, iDB2MetaDataColumnNames.SpecificSchema, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Procedures, iDB2MetaDataColumnNames.SpecificName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Procedures, iDB2MetaDataColumnNames.RoutineType, string.Empty, 3}); 
 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.ProcedureParameters, iDB2MetaDataColumnNames.SpecificSchema, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.ProcedureParameters, iDB2MetaDataColumnNames.SpecificName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.ProcedureParameters, iDB2MetaDataColumnNames.ParameterName, string.Empty, 3}); 
 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Indexes, iDB2MetaDataColumnNames.SchemaName, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Indexes, iDB2MetaDataColumnNames.TableName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Indexes, iDB2MetaDataColumnNames.ConstraintName, string.Empty, 3}); 
 
			// Index columns are keyed by constraint schema and constraint name. Indexes instead
			// use the table's schema and name, plus the constraint name.
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.IndexColumns, iDB2MetaDataColumnNames.ConstraintSchema, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.IndexColumns, iDB2MetaDataColumnNames.ConstraintName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.IndexColumns, iDB2MetaDataColumnNames.ColumnName, string.Empty, 3}); 
 
			// Views take only two restrictions, schema and name. View columns add the column name
			// as a third.
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Views, iDB2MetaDataColumnNames.ViewSchema, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.Views, iDB2MetaDataColumnNames.ViewName, string.Empty, 2}); 
 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.ViewColumns, iDB2MetaDataColumnNames.ViewSchema, string.Empty, 1}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.ViewColumns, iDB2MetaDataColumnNames.ViewName, string.Empty, 2}); 
			table.Rows.Add(new object[] { iDB2MetaDataCollectionNames.ViewColumns, iDB2MetaDataColumnNames.ViewColumnName, string.Empty, 3}); 
 
			return table; 
		} 
	} 
}
