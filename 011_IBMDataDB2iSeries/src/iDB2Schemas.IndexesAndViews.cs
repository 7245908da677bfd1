/*
 * Builds the Indexes, IndexColumns, Views and ViewColumns schema collections by writing SQL text
 * against the QSYS2 catalog tables, filling a DataTable through iDB2DataAdapter, and then renaming
 * and reshaping its columns. Each public method first checks the restriction count. It then takes
 * the schema filter from restriction 0, or from the connection's parsed search list when that is
 * absent. Further WHERE or AND clauses are appended, with a local isFirst flag deciding which
 * keyword comes next; the private helpers read and update the same flag by ref. Names supplied by
 * the caller pass through RemoveQuotesOrUpperCase before they are embedded as SQL literals, and
 * names read back pass through DelimitNameIfNeeded. Views and ViewColumns copy their rows into a
 * cloned table whose flag column is Boolean.
 */
using System;

using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Text;
using IBM.Data.DB2.iSeries;

namespace IBM.Data.DB2.iSeries
{
  internal static partial class iDB2Schemas
  {
    #region Schema Collection Methods

    /// <summary>
    /// Returns one row per primary key or unique constraint and one per unique index, with the
    /// restrictions read as schema, table and index name. Two SELECTs are built side by side, each
    /// with seven columns in the same order, and each filter goes into both so the halves stay in
    /// step.
    /// </summary>
    public static DataTable Indexes(iDB2Connection cn, string[] restrictions)
    {
      //
      // Unique and primary key constraints come from QSYS2.SYSCST and unique
      // indexes come from QSYS2.SYSINDEXES; both are combined with a UNION ALL
      //
      int count = 0;
      // A null restrictions array counts as zero restrictions, so the query runs with only the
      // search-list filter and the uniqueness filter.
      if (restrictions != null)
        count = restrictions.GetLength(0);
      // A caller asking for more restrictions than the collection defines is traced when logging
      // is on, then rejected with an ArgumentException before any SQL is built.
      if (count > numIndexRestrictions)
      {
        if (iDB2Trace.Logging)
          iDB2Trace.Log("The Indexes schema collection only supports {0} restrictions, but {1} restrictions were requested.", numIndexRestrictions, count);
        throw new ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Indexes));
      }

      DataTable schemaTable = new DataTable(iDB2MetaDataCollectionNames.Indexes);
      // The first half selects from SYSCST and aliases its columns; a UNION takes its column names
      // from its first SELECT, which is why the ORDER BY below can use TABLE_SCHEMA and
      // TABLE_NAME.
      StringBuilder query = new StringBuilder("SELECT CURRENT_SERVER AS CONSTRAINT_CATALOG, CONSTRAINT_SCHEMA, CONSTRAINT_NAME, ");
        
      query.Append("CURRENT_SERVER AS TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, ");
      // Primary key constraints are reported as 'PRIMARY'; UNIQUE passes through unchanged.
      query.Append("CASE WHEN CONSTRAINT_TYPE = 'PRIMARY KEY' THEN 'PRIMARY' ");
      query.Append("ELSE CONSTRAINT_TYPE END AS CONSTRAINT_TYPE ");
      query.Append("FROM QSYS2" + cn.NameSeparator + "SYSCST");

      // The second half has no aliases and labels every row 'UNIQUE', so unique indexes and unique
      // constraints look alike in the ConstraintType column.
      StringBuilder ls = new StringBuilder("SELECT CURRENT_SERVER, INDEX_SCHEMA, INDEX_NAME, ");
      ls.Append("CURRENT_SERVER, TABLE_SCHEMA, TABLE_NAME, ");
      ls.Append("'UNIQUE' ");
      ls.Append("FROM QSYS2" + cn.NameSeparator + "SYSINDEXES");

      // Starts true because neither SELECT has a WHERE clause yet.
      bool isFirst = true;

      string[] searchList = null;
      //
      // Schema Name (i.e. collection name on the iSeries database - use as search list)
      //
      if (count >= 1 && restrictions[0] != null && restrictions[0] != string.Empty)
      {
        // Schema name restriction provided - wrap it in an array 
        searchList = new string[1];
        searchList.SetValue(restrictions[0], 0);
      }
      else
      {
        // Not asking for a specific schema - use the user's search list
        searchList = cn.ParsedSchemaSearchList;
      }

      // An empty search list, or one whose first entry is *ALL in any letter case, adds no schema
      // filter at all.
      if (searchList.Length > 0 && string.Compare(searchList[0], "*ALL", true) != 0)
      {
        // The user elected to use *ALL schemas - if not, continue processing
        query.Append(addSchemaNameRestriction("TABLE_SCHEMA",
          searchList, ref isFirst));
        // The first helper call sets isFirst to false; resetting it lets the index SELECT get its
        // own WHERE keyword rather than starting with AND.
        isFirst = true;
        ls.Append(addSchemaNameRestriction("TABLE_SCHEMA",
          searchList, ref isFirst));
      }


      
      //
      // Table Name
      //
      if (count >= 2 && restrictions[1] != null && restrictions[1] != string.Empty)
      {
        // By this point both SELECTs are in the same WHERE/AND state, so one flag drives both of
        // them.
        if (isFirst)
        {
          query.Append(" WHERE ");
          ls.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
          ls.Append(" AND ");
        }
        //check for quotes around the name
        query.Append("(TABLE_NAME = '" + RemoveQuotesOrUpperCase(restrictions[1]) + "')");
        // The same table-name literal is used for both halves, for example restriction "orders"
        // becomes 'ORDERS' while "\"Orders\"" stays 'Orders'.
        ls.Append("(TABLE_NAME = '" + RemoveQuotesOrUpperCase(restrictions[1]) + "')");
      }

      //
      // Index Name
      //
      if (count >= 3 && restrictions[2] != null && restrictions[2] != string.Empty)
      {
        if (isFirst)
        {
          query.Append(" WHERE ");
          ls.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
          ls.Append(" AND ");
        }
        //check for quotes around the name
        query.Append("(CONSTRAINT_NAME = '" + RemoveQuotesOrUpperCase(restrictions[2]) + "')");
        // The index-name restriction matches CONSTRAINT_NAME in the constraint half and INDEX_NAME
        // in the index half.
        ls.Append("(INDEX_NAME = '" + RemoveQuotesOrUpperCase(restrictions[2]) + "')");
      }


      // This clause is always added, so it supplies the WHERE when no earlier restriction did.
      if (isFirst)
      {
        query.Append(" WHERE ");
        ls.Append(" WHERE ");
        isFirst = false;
      }
      else
      {
        query.Append(" AND ");
        ls.Append(" AND ");
      }
      // The trailing space separates this clause from the UNION ALL keyword that follows. Foreign
      // key and check constraints are dropped here.
      query.Append("((CONSTRAINT_TYPE = 'PRIMARY KEY') OR (CONSTRAINT_TYPE = 'UNIQUE')) ");
      // Keeps only indexes marked unique; the trailing space keeps the ORDER BY from running into
      // the literal.
      ls.Append("(IS_UNIQUE = 'U') ");
      // UNION ALL keeps duplicate rows, so a name present in both catalogs appears once per
      // source.
      query.Append("UNION ALL ");
      query.Append(ls);

      // Position 3 is the third column of the combined result, the constraint or index name.
      query.Append("ORDER BY TABLE_SCHEMA, TABLE_NAME, 3 FOR FETCH ONLY");

      string sql = query.ToString();
      iDB2DataAdapter adapter = new iDB2DataAdapter(sql, cn);
      // A CommandTimeout of 0 is the ADO.NET convention for waiting without a limit, since catalog
      // queries over many schemas can run long.
      adapter.SelectCommand.CommandTimeout = 0;	
      adapter.Fill(schemaTable);
      // Renaming by position relies on the SELECT order above; adding or moving a selected column
      // means changing these indexes too.
      schemaTable.Columns[0].ColumnName = iDB2MetaDataColumnNames.ConstraintCatalog;
      schemaTable.Columns[1].ColumnName = iDB2MetaDataColumnNames.ConstraintSchema;
      schemaTable.Columns[2].ColumnName = iDB2MetaDataColumnNames.ConstraintName;
      schemaTable.Columns[3].ColumnName = iDB2MetaDataColumnNames.CatalogName;
      schemaTable.Columns[4].ColumnName = iDB2MetaDataColumnNames.SchemaName;
      schemaTable.Columns[5].ColumnName = iDB2MetaDataColumnNames.TableName;
      schemaTable.Columns[6].ColumnName = iDB2MetaDataColumnNames.ConstraintType;

      // Schema, constraint and table names are rewritten into their delimited form where needed,
      // for example MY TABLE becomes "MY TABLE". The catalog columns are left as they are.
      for (int i = 0; i < schemaTable.Rows.Count; ++i)
      {
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintSchema] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintSchema]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintName]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.SchemaName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.SchemaName]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.TableName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.TableName]);
      }
      return schemaTable;
    }

    /// <summary>
    /// Returns the key columns of unique and primary key constraints plus the columns of unique
    /// indexes, with the restrictions read as schema, index name and column name. Each half joins a
    /// key table to its parent table so that only unique objects are included.
    /// </summary>
    public static DataTable IndexColumns(iDB2Connection cn, string[] restrictions)
    {
      //
      // Index columns are provided by joining QSYS2.SYSKEYCST with QSYS2.SYSCST
      // and QSYS2.SYSKEYS with QSYS2.SYSINDEXES
      //
      int count = 0;
      if (restrictions != null)
        count = restrictions.GetLength(0);
      if (count > numIndexColumnRestrictions)
      {
        if (iDB2Trace.Logging)
          iDB2Trace.Log("The IndexColumns schema collection only supports {0} restrictions, but {1} restrictions were requested.", numIndexColumnRestrictions, count);
        throw new ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.IndexColumns));
      }

      DataTable schemaTable = new DataTable(iDB2MetaDataCollectionNames.IndexColumns);
      // Columns are qualified with A because both joined tables share column names; the outer
      // names come from this first SELECT.
      StringBuilder query = new StringBuilder("SELECT CURRENT_SERVER AS CONSTRAINT_CATALOG , A.CONSTRAINT_SCHEMA, A.CONSTRAINT_NAME, ");
        
      query.Append("CURRENT_SERVER AS TABLE_CATALOG, A.TABLE_SCHEMA, A.TABLE_NAME, A.COLUMN_NAME, A.ORDINAL_POSITION ");
      query.Append("FROM QSYS2" + cn.NameSeparator + "SYSKEYCST A JOIN QSYS2" + cn.NameSeparator + "SYSCST B ON ((A.CONSTRAINT_SCHEMA = B.CONSTRAINT_SCHEMA) AND ");
      query.Append("(A.CONSTRAINT_NAME = B.CONSTRAINT_NAME)) WHERE ");
      // Both halves already end in a WHERE clause, so every later filter must begin with AND.
      query.Append("((B.CONSTRAINT_TYPE = 'UNIQUE') OR (B.CONSTRAINT_TYPE = 'PRIMARY KEY'))");

      StringBuilder ls = new StringBuilder("SELECT CURRENT_SERVER, A.INDEX_SCHEMA, A.INDEX_NAME, ");
      ls.Append("CURRENT_SERVER, B.TABLE_SCHEMA, B.TABLE_NAME, A.COLUMN_NAME, A.ORDINAL_POSITION ");
      ls.Append("FROM QSYS2" + cn.NameSeparator + "SYSKEYS A JOIN QSYS2" + cn.NameSeparator + "SYSINDEXES B ON ((A.INDEX_SCHEMA = B.INDEX_SCHEMA) AND ");
      ls.Append("(A.INDEX_NAME = B.INDEX_NAME)) WHERE ");
      ls.Append("(IS_UNIQUE = 'U')");

      // Starts false for the reason above; it would only turn true again if a helper changed it,
      // which it does not do when the flag is false.
      bool isFirst = false;

      string[] searchList = null;
      //
      // Schema Name (i.e. collection name on the iSeries database - use as search list)
      //
      if (count >= 1 && restrictions[0] != null && restrictions[0] != string.Empty)
      {
        // Schema name restriction provided - wrap it in an array 
        searchList = new string[1];
        searchList.SetValue(restrictions[0], 0);
      }
      else
      {
        // Not asking for a specific schema - use the user's search list
        searchList = cn.ParsedSchemaSearchList;
      }

      // The schema filter compares CONSTRAINT_SCHEMA in the first half and INDEX_SCHEMA in the
      // second half, one helper call per half.
      if (searchList.Length > 0 && string.Compare(searchList[0], "*ALL", true) != 0)
      {
        // The user elected to use *ALL schemas - if not, continue processing
        query.Append(addSchemaNameRestriction("A.CONSTRAINT_SCHEMA",
          searchList, ref isFirst));
        // This keeps the second helper call emitting AND as well, matching the WHERE already
        // written into the index SELECT.
        isFirst = false;
        ls.Append(addSchemaNameRestriction("A.INDEX_SCHEMA",
          searchList, ref isFirst));
      }

      
      //
      // Index Name
      //
      if (count >= 2 && restrictions[1] != null && restrictions[1] != string.Empty)
      {
        // With isFirst false from the start, this branch and the one under the column-name
        // restriction always take the AND path.
        if (isFirst)
        {
          query.Append(" WHERE ");
          ls.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
          ls.Append(" AND ");
        }
        //check for quotes around the name
        query.Append("(A.CONSTRAINT_NAME = '" + RemoveQuotesOrUpperCase(restrictions[1]) + "')");
        ls.Append("(A.INDEX_NAME = '" + RemoveQuotesOrUpperCase(restrictions[1]) + "')");
      }

      //
      // Column Name
      //
      if (count >= 3 && restrictions[2] != null && restrictions[2] != string.Empty)
      {
        if (isFirst)
        {
          query.Append(" WHERE ");
          ls.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
          ls.Append(" AND ");
        }
        //check for quotes around the name
        query.Append("(A.COLUMN_NAME = '" + RemoveQuotesOrUpperCase(restrictions[2]) + "')");
        ls.Append("(A.COLUMN_NAME = '" + RemoveQuotesOrUpperCase(restrictions[2]) + "')");
      }

      // The leading space is needed because the constraint half ends in a closing parenthesis with
      // no trailing blank.
      query.Append(" UNION ALL ");
      query.Append(ls);

      // Positions 2 and 3 are the constraint or index schema and name, so the columns of one index
      // come out together in key order.
      query.Append(" ORDER BY 2, 3, ORDINAL_POSITION FOR FETCH ONLY");

      string sql = query.ToString();
      iDB2DataAdapter adapter = new iDB2DataAdapter(sql, cn);
      adapter.SelectCommand.CommandTimeout = 0;	
      adapter.Fill(schemaTable);

      // Column 6 is the key column and column 7 its position within the key, as selected above.
      schemaTable.Columns[0].ColumnName = iDB2MetaDataColumnNames.ConstraintCatalog;
      schemaTable.Columns[1].ColumnName = iDB2MetaDataColumnNames.ConstraintSchema;
      schemaTable.Columns[2].ColumnName = iDB2MetaDataColumnNames.ConstraintName;
      schemaTable.Columns[3].ColumnName = iDB2MetaDataColumnNames.CatalogName;
      schemaTable.Columns[4].ColumnName = iDB2MetaDataColumnNames.SchemaName;
      schemaTable.Columns[5].ColumnName = iDB2MetaDataColumnNames.TableName;
      schemaTable.Columns[6].ColumnName = iDB2MetaDataColumnNames.ColumnName;
      schemaTable.Columns[7].ColumnName = iDB2MetaDataColumnNames.OrdinalPosition;

      // ColumnName is delimited too, since column names in this collection are also catalog names.
      for (int i = 0; i < schemaTable.Rows.Count; ++i)
      {
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintSchema] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintSchema]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ConstraintName]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.SchemaName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.SchemaName]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.TableName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.TableName]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ColumnName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ColumnName]);
      }
      return schemaTable;
    }

    /// <summary>
    /// Returns one row per view, filtered by schema and view name, with the check option and
    /// updatable flag turned into readable values.
    /// </summary>
    public static DataTable Views(iDB2Connection cn, string[] restrictions)
    {
      //
      // Views are simple queries against QSYS2.SYSVIEWS (a catalog table)
      //
      int count = 0;
      if (restrictions != null)
        count = restrictions.GetLength(0);
      if (count > numViewRestrictions)
      {
        if (iDB2Trace.Logging)
          iDB2Trace.Log("The Views schema collection only supports {0} restrictions, but {1} restrictions were requested.", numViewRestrictions, count);
        throw new ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Views));
      }

      DataTable schemaTable = new DataTable(iDB2MetaDataCollectionNames.Views);
      StringBuilder query = new StringBuilder("SELECT CURRENT_SERVER AS TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, ");
      
      // The catalog's one-letter check option is turned into a word. Any value other than N or L
      // becomes CASCADED.
      query.Append("CASE WHEN CHECK_OPTION = 'N' THEN 'NONE' WHEN CHECK_OPTION = 'L' THEN 'LOCAL' ELSE 'CASCADED' END AS CHECK_OPTION, ");
      // The flag is returned as the strings 'true' and 'false'; the Boolean column of the cloned
      // table below takes these values.
      query.Append("CASE WHEN IS_UPDATABLE = 'Y' THEN 'true' ELSE 'false' END AS IS_UPDATABLE ");
      query.Append("FROM QSYS2" + cn.NameSeparator + "SYSVIEWS ");

      // Starts true because the SELECT ends at FROM with no WHERE clause.
      bool isFirst = true;

      string[] searchList = null;
      //
      // Schema Name (i.e. collection name on the iSeries database - use as search list)
      //
      if (count >= 1 && restrictions[0] != null && restrictions[0] != string.Empty)
      {
        // Schema name restriction provided - wrap it in an array 
        searchList = new string[1];
        searchList.SetValue(restrictions[0], 0);
      }
      else
      {
        // Not asking for a specific schema - use the user's search list
        searchList = cn.ParsedSchemaSearchList;
      }

      // Only one SELECT is built here, so no reset of isFirst is needed after the helper call.
      if (searchList.Length > 0 && string.Compare(searchList[0], "*ALL", true) != 0)
      {
        // The user elected to use *ALL schemas - if not, continue processing
        query.Append(addSchemaNameRestriction("TABLE_SCHEMA",searchList, ref isFirst));
      }
      
      //
      // Table Name
      //
      if (count >= 2 && restrictions[1] != null && restrictions[1] != string.Empty)
      {
        if (isFirst)
        {
          query.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
        }
        //Check for quotes around the name
        query.Append("(TABLE_NAME = '" + RemoveQuotesOrUpperCase(restrictions[1]) + "')");
      }

      // The exclusion clause is always added, so it supplies the WHERE when no restriction did.
      if (isFirst)
      {
        query.Append(" WHERE ");
        isFirst = false;
      }
      else
      {
        query.Append(" AND ");
      }
      // Views named in tablesToExclude are dropped unless they belong to QSYS2, where they are
      // kept.
      query.Append("(TABLE_NAME NOT IN " + tablesToExclude + " OR (TABLE_SCHEMA = 'QSYS2'))");

      query.Append(" ORDER BY TABLE_SCHEMA, TABLE_NAME FOR FETCH ONLY");

      string sql = query.ToString();
      iDB2DataAdapter adapter = new iDB2DataAdapter(sql, cn);
      adapter.SelectCommand.CommandTimeout = 0;	
      adapter.Fill(schemaTable);
      schemaTable.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
      schemaTable.Columns[1].ColumnName = iDB2MetaDataColumnNames.ViewSchema;
      schemaTable.Columns[2].ColumnName = iDB2MetaDataColumnNames.ViewName;
      schemaTable.Columns[3].ColumnName = iDB2MetaDataColumnNames.CheckOption;
      schemaTable.Columns[4].ColumnName = iDB2MetaDataColumnNames.IsUpdatable;

      // Clone copies only the structure, so its column types can still be changed before any row
      // is added.
      DataTable translatedTable = schemaTable.Clone();
      // The query returned IS_UPDATABLE as text; the returned table has it as Boolean.
      translatedTable.Columns[iDB2MetaDataColumnNames.IsUpdatable].DataType = typeof(System.Boolean);

      for (int i = 0; i < schemaTable.Rows.Count; ++i)
      {
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewSchema] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewSchema]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewName]);
        // The row is delimited in schemaTable first and then copied, so the copy holds the
        // rewritten names.
        translatedTable.Rows.Add(schemaTable.Rows[i].ItemArray);
      }
      return translatedTable;
    }

    /// <summary>
    /// Returns the columns of each view by joining SYSVIEWS to SYSCOLUMNS on schema and name. The
    /// restrictions are read as schema, view name and column name, and catalog type names and
    /// precisions are adjusted per row.
    /// </summary>
    public static DataTable ViewColumns(iDB2Connection cn, string[] restrictions)
    {
      //
      // View columns are queries joining QSYS2.SYSVIEWS and QSYS2.SYSCOLUMNS (catalog tables)
      //
      int count = 0;
      if (restrictions != null)
        count = restrictions.GetLength(0);
      if (count > numViewColumnRestrictions)
      {
        if (iDB2Trace.Logging)
          iDB2Trace.Log("The ViewColumns schema collection only supports {0} restrictions, but {1} restrictions were requested.", numViewColumnRestrictions, count);
        throw new ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.ViewColumns));
      }

      DataTable schemaTable = new DataTable(iDB2MetaDataCollectionNames.ViewColumns);
      StringBuilder query = new StringBuilder("SELECT CURRENT_SERVER AS VIEW_CATALOG, A.TABLE_SCHEMA, A.TABLE_NAME, ");
      
      query.Append("B.COLUMN_NAME, B.ORDINAL_POSITION, B.COLUMN_DEFAULT, ");
      // Nullability is returned as 1 or 0 and becomes Boolean in the translated table.
      query.Append("CASE WHEN B.IS_NULLABLE = 'Y' THEN 1 ELSE 0 END, ");
      query.Append("B.DATA_TYPE, ");
      query.Append("B.CHARACTER_MAXIMUM_LENGTH, B.CHARACTER_OCTET_LENGTH, ");
      query.Append("B.NUMERIC_PRECISION, B.NUMERIC_PRECISION_RADIX, B.NUMERIC_SCALE, ");
      query.Append("B.CCSID ");
      query.Append("FROM QSYS2" + cn.NameSeparator + "SYSVIEWS A, QSYS2" + cn.NameSeparator + "SYSCOLUMNS B WHERE ");
      query.Append("((A.TABLE_SCHEMA=B.TABLE_SCHEMA) AND (A.TABLE_NAME=B.TABLE_NAME)) ");

      // Starts false because the join condition already opened the WHERE clause.
      bool isFirst = false;

      string[] searchList = null;
      //
      // Schema Name (i.e. collection name on the iSeries database - use as search list)
      //
      if (count >= 1 && restrictions[0] != null && restrictions[0] != string.Empty)
      {
        // Schema name restriction provided - wrap it in an array 
        searchList = new string[1];
        searchList.SetValue(restrictions[0], 0);
      }
      else
      {
        // Not asking for a specific schema - use the user's search list
        searchList = cn.ParsedSchemaSearchList;
      }

      if (searchList.Length > 0 && string.Compare(searchList[0], "*ALL", true) != 0)
      {
        // The user elected to use *ALL schemas - if not, continue processing
        query.Append(addSchemaNameRestriction("A.TABLE_SCHEMA", searchList, ref isFirst));
      }

    
      //
      // View Name
      //
      if (count >= 2 && restrictions[1] != null && restrictions[1] != string.Empty)
      {
        if (isFirst)
        {
          query.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
        }
        // Check for quotes around the name
        query.Append("(A.TABLE_NAME = '" + RemoveQuotesOrUpperCase(restrictions[1]) + "')");
      }

      //
      // Column Name
      //
      if (count >= 3 && restrictions[2] != null && restrictions[2] != string.Empty)
      {
        if (isFirst)
        {
          query.Append(" WHERE ");
          isFirst = false;
        }
        else
        {
          query.Append(" AND ");
        }
        // Check for quotes around the name
        query.Append("(B.COLUMN_NAME = '" + RemoveQuotesOrUpperCase(restrictions[2]) + "')");
      }

      // The WHERE branch cannot run here because the join already began the WHERE clause, so this
      // adds AND.
      if (isFirst)
      {
        query.Append(" WHERE ");
        isFirst = false;
      }
      else
      {
        query.Append(" AND ");
      }
      // Same exclusion as in Views: listed names are dropped unless their schema is QSYS2.
      query.Append("(A.TABLE_NAME NOT IN " + tablesToExclude + " OR (A.TABLE_SCHEMA = 'QSYS2'))");
      
      query.Append(" ORDER BY A.TABLE_SCHEMA, A.TABLE_NAME, B.ORDINAL_POSITION FOR FETCH ONLY");


      string sql = query.ToString();
      iDB2DataAdapter adapter = new iDB2DataAdapter(sql, cn);
      adapter.SelectCommand.CommandTimeout = 0;	
      adapter.Fill(schemaTable);
      schemaTable.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
      schemaTable.Columns[1].ColumnName = iDB2MetaDataColumnNames.ViewSchema;
      schemaTable.Columns[2].ColumnName = iDB2MetaDataColumnNames.ViewName;
      schemaTable.Columns[3].ColumnName = iDB2MetaDataColumnNames.ColumnName;
      schemaTable.Columns[4].ColumnName = iDB2MetaDataColumnNames.OrdinalPosition;
      schemaTable.Columns[5].ColumnName = iDB2MetaDataColumnNames.ColumnDefault;
      schemaTable.Columns[6].ColumnName = iDB2MetaDataColumnNames.IsNullable;
      schemaTable.Columns[7].ColumnName = iDB2MetaDataColumnNames.DataType;
      schemaTable.Columns[8].ColumnName = iDB2MetaDataColumnNames.CharacterMaximumLength;
      schemaTable.Columns[9].ColumnName = iDB2MetaDataColumnNames.CharacterOctetLength;
      schemaTable.Columns[10].ColumnName = iDB2MetaDataColumnNames.NumericPrecision;
      schemaTable.Columns[11].ColumnName = iDB2MetaDataColumnNames.NumericPrecisionRadix;
      schemaTable.Columns[12].ColumnName = iDB2MetaDataColumnNames.NumericScale;
      // CCSID is not renamed, so the type checks below can still reach it as "CCSID". Hidden
      // mapping keeps it out of XML written from the table.
      schemaTable.Columns[13].ColumnMapping = MappingType.Hidden;

      // The clone carries the hidden CCSID column as well, and IsNullable changes from the query's
      // numeric value to Boolean.
      DataTable translatedTable = schemaTable.Clone();
      translatedTable.Columns[iDB2MetaDataColumnNames.IsNullable].DataType = typeof(System.Boolean);
      for (int i = 0; i < schemaTable.Rows.Count; ++i)
      {
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewSchema] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewSchema]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ViewName]);
        schemaTable.Rows[i][iDB2MetaDataColumnNames.ColumnName] = DelimitNameIfNeeded((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.ColumnName]);

        // trim the trailing spaces on data type
        schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = ((string)schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType]).Trim();
        // The trimmed type name picks the rewrite; types not listed keep their catalog spelling.
        string temp = (string)schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType];

        // set the SQL type names correctly
        if (temp.CompareTo("FLOAT") == 0)
        {
          // FLOAT with precision up to 24 is reported as REAL with 7 digits, anything larger as
          // DOUBLE with 15. For example FLOAT precision 53 becomes DOUBLE with precision 15.
          if ((int)schemaTable.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] <= 24)
          {
            schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "REAL";
            schemaTable.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 7; 
          }
          else
          {
            schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "DOUBLE";
            schemaTable.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 15; 
          }      
        }
        else if (temp.CompareTo("TIMESTMP") == 0) {
          schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "TIMESTAMP";
        }
        else if (temp.CompareTo("VARBIN") == 0) {
          schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARBINARY";
        }
        else if (temp.CompareTo("VARG") == 0) {
          schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARGRAPHIC";
        }
        else if (temp.CompareTo("CHAR") == 0) {
          // CHAR and VARCHAR with CCSID 65535 are reported as their FOR BIT DATA forms; any other
          // CCSID keeps the plain name.
          if ( ((int) schemaTable.Rows[i]["CCSID"]) == 65535)
            schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "CHAR FOR BIT DATA";
        }
        else if (temp.CompareTo("VARCHAR") == 0) {
          if ( ((int) schemaTable.Rows[i]["CCSID"]) == 65535)
            schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARCHAR FOR BIT DATA";
        }

        // Set the right value for NUMERIC_PRECISION
        temp = (string)schemaTable.Rows[i][iDB2MetaDataColumnNames.DataType];
        // The type is read again after the renaming above. The three integer types get fixed
        // decimal digit counts: 19, 10 and 5.
        if (temp.CompareTo("BIGINT") == 0)
          schemaTable.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 19;
        else if (temp.CompareTo("INTEGER") == 0)
          schemaTable.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 10;
        if (temp.CompareTo("SMALLINT") == 0)
          schemaTable.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 5;

        // ItemArray hands over all fourteen values, including CCSID, in column order; the clone
        // has the same column order, so they line up.
        translatedTable.Rows.Add(schemaTable.Rows[i].ItemArray);
      }
      return translatedTable;
    }

    #endregion

    #region Utility Methods

    /// <summary>
    /// Builds the schema clause, for example list {"LIB1", "\"Lib2\""} with first true gives "
    /// WHERE ((TABLE_SCHEMA = 'LIB1') OR (TABLE_SCHEMA = 'Lib2'))". A single entry gives " WHERE
    /// (TABLE_SCHEMA = 'LIB1')".
    /// </summary>
    private static string addSchemaNameRestriction(string compareValue,
      string[] searchList, ref bool first)
    {
      // An empty list returns nothing and leaves the caller's flag unchanged.
      if (searchList.Length == 0)
        return string.Empty;

      StringBuilder retStr = new StringBuilder(string.Empty);
      // The returned text starts with a space, so callers can append it straight after a table
      // name or an earlier clause.
      if (first)
      {
        retStr.Append(" WHERE ");
        first = false;
      }
      else
      {
        retStr.Append(" AND ");
      }

      // Wrap results in parens to isolate ORs from other WHERE clause 
      // entries.  Left parens will be inserted before th first element that
      // returns a result (i.e. not an empty string).
      if (searchList.Length > 1)
        retStr.Append("(");

      // Each entry becomes one equality test joined by OR, so matching any schema in the list is
      // enough.
      for (int i = 0; i < searchList.Length; i++)
      {
        if (i > 0)
          retStr.Append(" OR ");
        retStr.Append("(" + compareValue + " = '");
        retStr.Append(RemoveQuotesOrUpperCase(searchList[i]));
        retStr.Append("')");
      }

      // Close the parens and return
      if (searchList.Length > 1)
        retStr.Append(")");
      return retStr.ToString();
    }

    /// <summary>
    /// Builds the same clause as addSchemaNameRestriction but keeps quoted names quoted. For
    /// example "\"Lib2\"" is compared as '"Lib2"' and LIB1 as 'LIB1'.
    /// </summary>
    private static string addSchemaNameRestrictionWithoutRemovingDelimiters(string compareValue,
      string[] searchList, ref bool first)
    {
      if (searchList.Length == 0)
        return string.Empty;

      StringBuilder retStr = new StringBuilder(string.Empty);
      if (first)
      {
        retStr.Append(" WHERE ");
        first = false;
      }
      else
      {
        retStr.Append(" AND ");
      }

      // Wrap results in parens to isolate ORs from other WHERE clause 
      // entries.  Left parens will be inserted before th first element that
      // returns a result (i.e. not an empty string).
      if (searchList.Length > 1)
        retStr.Append("(");

      for (int i = 0; i < searchList.Length; i++)
      {
        if (i > 0)
          retStr.Append(" OR ");
        retStr.Append("(" + compareValue + " = '");
        // Only single quotes are doubled here; doubled double quotes inside a delimited name are
        // left as they are.
        retStr.Append(UpperCaseIfNeeded(searchList[i]).Replace("'", "''"));
        retStr.Append("')");
      }

      // Close the parens and return
      if (searchList.Length > 1)
        retStr.Append(")");
      return retStr.ToString();
    }
    /// <summary>
    /// Turns a user-supplied name into the text of an SQL string literal. For example "\"My\"\"X\""
    /// becomes My"X, and o'neil becomes O''NEIL.
    /// </summary>
    private static string RemoveQuotesOrUpperCase(string s)
    {
      // A name wrapped in double quotes keeps its case. Its outer quotes are removed and each
      // inner pair of double quotes becomes one.
      if (s.StartsWith("\"") && s.EndsWith("\""))
      {
        StringBuilder awk = new StringBuilder(s.Substring(1,s.Length-2));
        awk.Replace("\"\"","\"");
        awk.Replace("'", "''"); // avoid injection without the quotes
        return awk.ToString();
      }
      // An unquoted name is upper-cased because the catalog stores ordinary names in upper case.
      return s.ToUpper().Replace("'", "''");
    }
    /// <summary>
    /// Quoted names are returned untouched, quotes included; other names are upper-cased.
    /// </summary>
    private static string UpperCaseIfNeeded(string s)
    {
      if (s.StartsWith("\"") && s.EndsWith("\""))
        return s;
      return s.ToUpper();    
    }

    /// <summary>
    /// Decides whether a catalog name must be shown in double quotes. A name stays bare only if it
    /// starts with A-Z, @, # or $ and continues with A-Z, 0-9, @, #, $ or _. For example ORDER_1
    /// stays bare, while my_tab and 1ABC are quoted.
    /// </summary>
    private static String DelimitNameIfNeeded(String s)
    {
      // Null or empty input returns an empty string rather than a quoted one.
      if (s == null || s == string.Empty )
        return string.Empty;
      bool delim = false;
      // Trim trailing blanks
      String tmp = s.TrimEnd(new char[0]);
      // Trailing blanks are removed first, so padded catalog values do not force quoting.
      char ch = tmp[0];
      int i = Convert.ToInt32(ch);
      // Lowercase letters fall outside 65 to 90, so any lowercase first letter makes the name
      // delimited.
      if ( ( i<65 || i >90 ) && ch!='@' && ch!='#' && ch!='$')
        delim = true; // first one is *not* matching 'A'-'Z'
      else // loop [2,len] to find non conforming characters
      for(int ie=1;ie<tmp.Length;++ie)
      {
        ch = tmp[ie];
        i = Convert.ToInt32(ch);
        // The underscore is allowed only after the first character.
        if (i<65 || i>90 ) // if outside of A-Z
        {
         if ( (i<48 || i>57 )) // if also outside of digits
         {
           if ( ch!='@' && ch!='#' && ch!='$' && ch!='_')
           {
             delim=true; // so the name deserves quotes
             break;
           }
         }
        }
      }
      // Inner double quotes are doubled before wrapping, so a name holding a quote remains a valid
      // delimited identifier.
      if (delim) // double the quotes 
      {
        tmp  = tmp.Replace("\"","\"\"");
        tmp = '"' + tmp + '"'; // put the name in quotes
      }
      return tmp;
    }
  
    #endregion
  }
}
