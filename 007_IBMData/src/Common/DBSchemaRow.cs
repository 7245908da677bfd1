using System;
using System.Data;
using System.Data.Common;

namespace IBM.Data
{
  /// <summary>
  /// Typed read access to one row of a reader's schema table (GetSchemaTable). A column the table
  /// lacks, or a DBNull value, reads as null, false or 0; AllowDBNull reads as true then, and
  /// BaseColumnName as empty (no base column), as the command builders test it.
  /// </summary>
  internal sealed class DBSchemaRow
  {
    private readonly DataRow dataRow;

    private DBSchemaRow(DataRow dataRow)
    {
      this.dataRow = dataRow;
    }

    /// <summary>
    /// The current rows of the schema table in ColumnOrdinal order, so that the index of a row is
    /// the reader's ordinal of its column.
    /// </summary>
    internal static DBSchemaRow[] GetSortedSchemaRows(DataTable schemaTable)
    {
      DataRow[] rows = schemaTable.Columns.Contains(SchemaTableColumn.ColumnOrdinal)
        ? schemaTable.Select(null, SchemaTableColumn.ColumnOrdinal + " ASC", DataViewRowState.CurrentRows)
        : schemaTable.Select(null, null, DataViewRowState.CurrentRows);
      DBSchemaRow[] schemaRows = new DBSchemaRow[rows.Length];
      for (int i = 0; i < rows.Length; i++)
        schemaRows[i] = new DBSchemaRow(rows[i]);
      return schemaRows;
    }

    private object Value(string column)
    {
      if (!dataRow.Table.Columns.Contains(column))
        return null;
      object value = dataRow[column];
      return Convert.IsDBNull(value) ? null : value;
    }

    private string GetString(string column) { return (string)Value(column); }
    private bool GetBoolean(string column) { object v = Value(column); return v != null && Convert.ToBoolean(v); }
    private int GetInt32(string column) { object v = Value(column); return v == null ? 0 : Convert.ToInt32(v); }

    internal string ColumnName { get { return GetString(SchemaTableColumn.ColumnName); } }
    internal int Size { get { return GetInt32(SchemaTableColumn.ColumnSize); } }
    internal int Precision { get { return GetInt32(SchemaTableColumn.NumericPrecision); } }
    internal int Scale { get { return GetInt32(SchemaTableColumn.NumericScale); } }
    internal Type DataType { get { return (Type)Value(SchemaTableColumn.DataType); } }
    internal int ProviderType { get { return GetInt32(SchemaTableColumn.ProviderType); } }
    internal bool IsLong { get { return GetBoolean(SchemaTableColumn.IsLong); } }
    internal bool AllowDBNull { get { object v = Value(SchemaTableColumn.AllowDBNull); return v == null || Convert.ToBoolean(v); } }
    internal bool IsReadOnly { get { return GetBoolean(SchemaTableOptionalColumn.IsReadOnly); } }
    internal bool IsRowVersion { get { return GetBoolean(SchemaTableOptionalColumn.IsRowVersion); } }
    internal bool IsUnique { get { return GetBoolean(SchemaTableColumn.IsUnique); } }
    internal bool IsKey { get { return GetBoolean(SchemaTableColumn.IsKey); } }
    internal bool IsAutoIncrement { get { return GetBoolean(SchemaTableOptionalColumn.IsAutoIncrement); } }
    internal bool IsHidden { get { return GetBoolean(SchemaTableOptionalColumn.IsHidden); } }
    internal bool IsExpression { get { return GetBoolean(SchemaTableColumn.IsExpression); } }
    internal string BaseServerName { get { return GetString(SchemaTableOptionalColumn.BaseServerName); } }
    internal string BaseCatalogName { get { return GetString(SchemaTableOptionalColumn.BaseCatalogName); } }
    internal string BaseSchemaName { get { return GetString(SchemaTableColumn.BaseSchemaName); } }
    internal string BaseTableName { get { return GetString(SchemaTableColumn.BaseTableName); } }
    internal string BaseColumnName { get { return GetString(SchemaTableColumn.BaseColumnName) ?? ""; } }
  }
}
