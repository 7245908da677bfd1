/*
 * Builds the DataTables for the Schemas, Tables, Columns, Databases, Procedures and
 * ProcedureParameters metadata collections of a DB2 for i connection. Each collection method first
 * rejects a restrictions array longer than its allowed count. It then builds a SELECT over a host
 * catalog view, adding clauses from the restrictions; a firstOption flag decides whether the next
 * clause starts with WHERE or AND. In the schema-filtered collections, a missing schema
 * restriction falls back to the connection's parsed schema search list, and a first entry of *ALL
 * lifts the schema limit. Results are filled through an iDB2DataAdapter on the same connection,
 * columns are renamed by position, and most collections pass returned names through
 * DelimitNameIfNeeded.
 */
using System;
using System.Data;
using System.Text;

namespace IBM.Data.DB2.iSeries
{

	//---------------------------------------------------------------------------------
	//
	//	iDB2Schemas:
	//
	//		Provides the Schemas information
	//		returned by the iDB2Connection.GetSchema method.
	//
	//---------------------------------------------------------------------------------
	internal static partial class iDB2Schemas
	{
		//-----------------------------------------------------------------------------
		// Schemas
		//-----------------------------------------------------------------------------
		static public DataTable Schemas(iDB2Connection cn,
									    string[] restrictions)
		{
			// The restriction count is 0 when the array is null, so the index checks below never
			// touch a missing array. A count above numSchemaRestrictions skips the whole body and
			// reaches the error at the end.
			int i = 0;
			if (restrictions != null)
			{
				i = restrictions.GetLength(0);
			}

			// The order returned by getMetaData is:
			//   TABLE_SCHEM and TABLE_CATALOG

			// The Collection returned must have:
			//	 TABLE_CATALOG followed by TABLE_SCHEMA
			
			// Get the data only if needed restrictions are matched.
			if (i <= numSchemaRestrictions)
			{
				// The table takes the collection name. Its columns are either added by hand in the
				// search-list branch or created by Fill in the host branch.
				DataTable dt = new DataTable(iDB2MetaDataCollectionNames.Schemas);

				string[] schemaSearchList;

				// A non-empty first restriction replaces the connection's search list with a
				// one-entry list. Passing *ALL here therefore asks the host for every schema,
				// while a null or empty value falls back to cn.ParsedSchemaSearchList.
				if (i >= 1 &&
				    restrictions[0]				  != null &&
				    restrictions[0]				  != String.Empty)
				{
					schemaSearchList = new String[1];
					schemaSearchList.SetValue(restrictions[0], 0);
				}
				else
				{
					schemaSearchList = cn.ParsedSchemaSearchList;
				}

				// An empty list, or one whose first entry is *ALL in any letter case, goes to the
				// host query; any other list is answered locally. Only the first entry is tested,
				// so a *ALL further down the list is treated as an ordinary schema name.
				if (schemaSearchList.Length > 0 &&
					String.Compare(schemaSearchList[0], "*ALL", true) != 0)
				{
					// The catalog/schema info is being faked. Return a
					// table that contains the schemas that were specified
					// as the initial schema search list or
					// in the restrictions.

					// No need to go to the host and get this info

					dt.Columns.Add(iDB2MetaDataColumnNames.CatalogName, typeof(String));
					dt.Columns.Add(iDB2MetaDataColumnNames.SchemaName, typeof(String));
					dt.Columns.Add(iDB2MetaDataColumnNames.Description, typeof(String));

					// Writes one row per search list entry, in list order, with duplicates kept.
					// Example: the restriction {"mylib"} gives one row holding
					// UpperCaseIfNeeded(cn.Database), UpperCaseIfNeeded("mylib") and an empty
					// description.
					for (int j = 0; j < schemaSearchList.Length; j++)
					{
						DataRow r1 = dt.NewRow();
						r1[iDB2MetaDataColumnNames.CatalogName] =
						   UpperCaseIfNeeded(cn.Database);
						r1[iDB2MetaDataColumnNames.SchemaName] =
						   UpperCaseIfNeeded(schemaSearchList[j]);
						r1[iDB2MetaDataColumnNames.Description] = String.Empty;
						dt.Rows.Add(r1);
					}
				}
				else
				{
					// Only the value No is refused; any other value of ServerSupportsSqlschemas
					// goes on to the SQLSCHEMAS query. The trace line is written only while
					// logging is on, but the exception is thrown either way.
					if (cn.ServerSupportsSqlschemas == iDB2Connection.Supported.No)
					{
						// The catalog/schema info cannot be retrieved from the host.
						if (iDB2Trace.Logging)
						{
							iDB2Trace.Log("The Schemas schema collection cannot support the option " +
								"*ALL on this server version.  Use a different search list.");
						}
						throw new ArgumentException(MPResourceManager.HostDoesNotSupportThisFeature);
					}
					
					// The SELECT list order is catalog, schema, text, and the renames after Fill
					// rely on those positions. NameSeparator from the connection joins the SYSIBM
					// library to the SQLSCHEMAS view.
					StringBuilder sb = new StringBuilder("SELECT CURRENT_SERVER AS TABLE_CATALOG, TABLE_SCHEM, SCHEMA_TEXT ");
					sb.Append("FROM SYSIBM");
					sb.Append(cn.NameSeparator);
					sb.Append("SQLSCHEMAS ORDER BY TABLE_SCHEM FOR FETCH ONLY");

					string cmdText = sb.ToString();
					iDB2DataAdapter da = new iDB2DataAdapter(cmdText, cn);
					// By the ADO.NET convention, a CommandTimeout of 0 sets no time limit on this
					// catalog query.
					da.SelectCommand.CommandTimeout = 0;
					da.Fill(dt);

					// Fill names the columns after the result set; here they get the collection's
					// standard names by index, so this order must follow the SELECT list.
					dt.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
					dt.Columns[1].ColumnName = iDB2MetaDataColumnNames.SchemaName;
					dt.Columns[2].ColumnName = iDB2MetaDataColumnNames.Description;

					// Delimit the schema names where needed on V5R4 and later.
					if (cn.HostVersion >= iDB2Constants.VRM_V5R4)
					{
						// Names are rewritten only when the host is V5R4 or later; older hosts
						// return schema names exactly as read.
						for (int j=0; j<dt.Rows.Count; j++)
						{
							dt.Rows[j][iDB2MetaDataColumnNames.SchemaName] =
								DelimitNameIfNeeded((String) dt.Rows[j][iDB2MetaDataColumnNames.SchemaName]);
						}
					}
				}
				return dt;
			}

			// The number of restrictions passed to iSeries.GetSchema does not match
			// the actual number of restrictions available - (too many)
			if (iDB2Trace.Logging)
			{
				iDB2Trace.Log("The Schemas schema collection only supports {0} restrictions, but {1} restrictions were requested.",
					numSchemaRestrictions, i);
			}
			// Reached only when more restrictions were passed than numSchemaRestrictions allows;
			// no query has been run at this point.
			throw new System.ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Schemas));
		}

		//-----------------------------------------------------------------------------
		// Tables
		//-----------------------------------------------------------------------------
		static public DataTable Tables(iDB2Connection cn,
									   string[] restrictions)
		{
			// Counts the restrictions the same way as Schemas does: 0 for a null array, so every
			// later index check is guarded by i.
			int i = 0;
			if (restrictions != null)
			{
				i = restrictions.GetLength(0);
			}

			// If the restirctions array is longer than the maximum number of
			// restrictions permitted, throw an exception.
			if (i > numTableRestrictions)
			{
				// The number of restrictions passed to iSeries.GetSchema does not match
				// the actual number of restrictions available - (too many)
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("The Tables schema collection only supports {0} restrictions, but {1} restrictions were requested.",
						numTableRestrictions, i);
				}
				throw new System.ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Tables));
			}

			DataTable dt = new DataTable(iDB2MetaDataCollectionNames.Tables);
			
			// The CASE folds the host's one-letter type codes into TABLE, VIEW, ALIAS and MQT. It
			// has no ELSE, so any other code yields NULL in TABLE_TYPE.
			StringBuilder sb = new StringBuilder("SELECT CURRENT_SERVER  AS TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, ");
			sb.Append("CASE WHEN TABLE_TYPE = 'T' OR TABLE_TYPE = 'P' THEN 'TABLE' "); // Physical file
			sb.Append("WHEN TABLE_TYPE = 'V' OR TABLE_TYPE = 'L' THEN 'VIEW' ");       // Logical file
			sb.Append("WHEN TABLE_TYPE = 'A' THEN 'ALIAS' "); // Alias
			sb.Append("WHEN TABLE_TYPE = 'M' THEN 'MQT' ");   // MQT
			sb.Append("END AS TABLE_TYPE ");
			sb.Append("FROM QSYS2");
			sb.Append(cn.NameSeparator);
			sb.Append("SYSTABLES");

			// firstOption stays true until a clause has been written. The first clause therefore
			// gets WHERE and each later one gets AND.
			bool firstOption = true;

			string[] schemaSearchList;

			// A non-empty first restriction becomes a one-entry search list; otherwise the
			// connection's parsed search list is used, as in Schemas.
			if (i >= 1 &&
				restrictions[0]				  != null &&
				restrictions[0]				  != String.Empty)
			{
				schemaSearchList = new String[1];
				schemaSearchList.SetValue(restrictions[0], 0);
			}
			else
			{
				schemaSearchList = cn.ParsedSchemaSearchList;
			}

			if (schemaSearchList.Length > 0 &&
				String.Compare(schemaSearchList[0], "*ALL", true) != 0)
			{
				// addSchemaNameRestriction returns the schema filter text and takes firstOption by
				// ref, so that the name and type clauses after it can see whether a WHERE was
				// already written.
				sb.Append(addSchemaNameRestriction("TABLE_SCHEMA", schemaSearchList, ref firstOption));
			}

			if (i >= 2 &&
				restrictions[1]		  != null &&
				restrictions[1]		  != String.Empty)
			{
				// Specific Table name specified.

				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				// The name passes through RemoveQuotesOrUpperCase and then EscapeQuotes, in that
				// order, so any quote left after normalizing is doubled before it sits between the
				// literal's quotes.
				sb.Append("(TABLE_NAME = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[1])));
				sb.Append("')");
			}

			if (i >= 3 &&
				restrictions[2]        != null &&
				restrictions[2]        != String.Empty)
			{
				// Table type of specified.

				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				// The type is matched without regard to case, so "view" and "VIEW" add the same
				// clause. It must be one of the four names the CASE in the SELECT list produces.
				string restrictionValue = restrictions[2].ToUpper();

				if (String.Compare(restrictionValue, "ALIAS", true) == 0)
				{
					// Alias
					sb.Append("(TABLE_TYPE = 'A')");
				}
				else if (String.Compare(restrictionValue, "TABLE", true) == 0)
				{
					// Physical file
					sb.Append("(TABLE_TYPE = 'T' OR TABLE_TYPE = 'P')");
				}
				else if (String.Compare(restrictionValue, "VIEW", true) == 0)
				{
					// Logical file
					sb.Append("(TABLE_TYPE = 'V' OR TABLE_TYPE = 'L')");
				}
				else if (String.Compare(restrictionValue, "MQT", true) == 0)
				{
					// MQT
					sb.Append("(TABLE_TYPE = 'M')");
				}
				else
				{
					// Any other type string is rejected. The partly built SQL is simply dropped,
					// because the exception leaves the method before any query runs.
					if (iDB2Trace.Logging)
					{
						iDB2Trace.Log("The Tables schema collection does not recognize the requested table " +
							"type '" + restrictionValue + "'.");
					}
					throw new System.ArgumentException(
						MPResourceManager.InvalidRestrictionValue(iDB2MetaDataCollectionNames.Tables,
																  restrictionValue));
				}
			}

			// Exclude certain tables in the QSYS2 and SYSIBM schema.
			if (firstOption)
			{
				// This clause is written on every call, so the final query always has a WHERE.
				// Names listed in tablesToExclude are dropped from every schema except QSYS2.
				sb.Append(" WHERE ");
				firstOption = false;
			}
			else
			{
				sb.Append(" AND ");
			}
			sb.Append("(TABLE_NAME NOT IN " + tablesToExclude + " OR (TABLE_SCHEMA = 'QSYS2'))");

			// Rows are sorted by schema, then name, then the mapped type.
			sb.Append(" ORDER BY TABLE_SCHEMA, TABLE_NAME, TABLE_TYPE FOR FETCH ONLY");

			string cmdText = sb.ToString();
			iDB2DataAdapter adapter = new iDB2DataAdapter(cmdText, cn);
			adapter.SelectCommand.CommandTimeout = 0;
			adapter.Fill(dt);

			// The four renames match the four items of the SELECT list by position.
			dt.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
			dt.Columns[1].ColumnName = iDB2MetaDataColumnNames.SchemaName;
			dt.Columns[2].ColumnName = iDB2MetaDataColumnNames.TableName;
			dt.Columns[3].ColumnName = iDB2MetaDataColumnNames.TableType;

			// Delimit any tables, schemas, or columns that came back
			// with names with leading numerics or leading/embedded blanks.
			for (i = 0; i<dt.Rows.Count; i++)
			{
				// The loop reuses i as the row index, since the restriction count is no longer
				// needed.
				dt.Rows[i][iDB2MetaDataColumnNames.SchemaName] =
					DelimitNameIfNeeded((String) dt.Rows[i][iDB2MetaDataColumnNames.SchemaName]);

				dt.Rows[i][iDB2MetaDataColumnNames.TableName] =
					DelimitNameIfNeeded((String) dt.Rows[i][iDB2MetaDataColumnNames.TableName]);
			}
			
			return dt;
		}

		//-----------------------------------------------------------------------------
		// Columns
		//-----------------------------------------------------------------------------
		static public DataTable Columns(iDB2Connection cn,
									   string[] restrictions)
		{
			// Counts the restrictions, giving 0 for a null array; a count above
			// numColumnRestrictions is rejected before any SQL is built.
			int i = 0;
			if (restrictions != null)
			{
				i = restrictions.GetLength(0);
			}

			// If the restirctions array is longer than the maximum number of
			// restrictions permitted, throw an exception.
			if (i > numColumnRestrictions)
			{
				// The number of restrictions passed to iSeries.GetSchema does not match
				// the actual number of restrictions available - (too many)
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("The Columns schema collection only supports {0} restrictions, but {1} restrictions were requested.",
						numColumnRestrictions, i);
				}
				throw new System.ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Columns));				
			}

			DataTable dt = new DataTable(iDB2MetaDataCollectionNames.Columns);
			
			// IS_NULLABLE is turned into 1 or 0 on the host so it can later be stored as a
			// Boolean. CCSID is fetched only to choose the FOR BIT DATA type names below.
			StringBuilder sb = new StringBuilder("SELECT CURRENT_SERVER  AS TABLE_CATALOG, TABLE_SCHEMA, TABLE_NAME, COLUMN_NAME, ");
			sb.Append("ORDINAL_POSITION, COLUMN_DEFAULT, ");
			sb.Append("CASE WHEN IS_NULLABLE = 'Y' THEN 1 ELSE 0 END AS IS_NULLABLE, ");
			sb.Append("DATA_TYPE, ");
			sb.Append("CHARACTER_MAXIMUM_LENGTH, CHARACTER_OCTET_LENGTH, ");
			sb.Append("NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ");
			sb.Append("CCSID ");
			sb.Append("FROM QSYS2");
			sb.Append(cn.NameSeparator);
			sb.Append("SYSCOLUMNS");

			bool firstOption = true;

			string[] schemaSearchList;

			// A non-empty schema restriction becomes a one-entry search list; otherwise the
			// connection's parsed list is used.
			if (i >= 1 &&
				restrictions[0]				  != null &&
				restrictions[0]				  != String.Empty)
			{
				schemaSearchList = new String[1];
				schemaSearchList.SetValue(restrictions[0], 0);
			}
			else
			{
				schemaSearchList = cn.ParsedSchemaSearchList;
			}

			if (schemaSearchList.Length > 0 &&
				String.Compare(schemaSearchList[0], "*ALL", true) != 0)
			{
				// The schema filter may set firstOption through the ref argument, which decides
				// whether the table-name clause below opens with WHERE or AND.
				sb.Append(addSchemaNameRestriction("TABLE_SCHEMA", schemaSearchList, ref firstOption));
			}

			if (i >= 2 &&
				restrictions[1]		  != null &&
				restrictions[1]		  != String.Empty)
			{
				// Specific Table name specified.
				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				sb.Append("(TABLE_NAME = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[1])));
				sb.Append("')");
			}

			if (i >= 3 &&
				restrictions[2]        != null &&
				restrictions[2]        != String.Empty)
			{
				// Specific Column name specified.

				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				// The column name gets the same normalizing and quote doubling as the table name
				// before being placed in the literal.
				sb.Append("(COLUMN_NAME = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[2])));
				sb.Append("')");
			}

			// Exclude certain tables in the QSYS2 and SYSIBM schema.
			if (firstOption)
			{
				sb.Append(" WHERE ");
				firstOption = false;
			}
			else
			{
				sb.Append(" AND ");
			}
			// Always written, so the query always has a WHERE; excluded table names are kept only
			// when they are in QSYS2.
			sb.Append("(TABLE_NAME NOT IN " + tablesToExclude + " OR (TABLE_SCHEMA = 'QSYS2'))");

			// Rows come back grouped by schema and table, with each table's columns in their
			// ordinal order.
			sb.Append(" ORDER BY TABLE_SCHEMA, TABLE_NAME, ORDINAL_POSITION FOR FETCH ONLY");

			string cmdText = sb.ToString();
			iDB2DataAdapter da = new iDB2DataAdapter(cmdText, cn);
			da.SelectCommand.CommandTimeout = 0;
			da.Fill(dt);

			// Columns 0 to 12 are renamed by position to match the SELECT list. Column 13 keeps
			// the name CCSID, which the row lookups below depend on.
			dt.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
			dt.Columns[1].ColumnName = iDB2MetaDataColumnNames.SchemaName;
			dt.Columns[2].ColumnName = iDB2MetaDataColumnNames.TableName;
			dt.Columns[3].ColumnName = iDB2MetaDataColumnNames.ColumnName;
			dt.Columns[4].ColumnName = iDB2MetaDataColumnNames.OrdinalPosition;
			dt.Columns[5].ColumnName = iDB2MetaDataColumnNames.ColumnDefault;
			dt.Columns[6].ColumnName = iDB2MetaDataColumnNames.IsNullable;
			dt.Columns[7].ColumnName = iDB2MetaDataColumnNames.DataType;
			dt.Columns[8].ColumnName = iDB2MetaDataColumnNames.CharacterMaximumLength;
			dt.Columns[9].ColumnName = iDB2MetaDataColumnNames.CharacterOctetLength;
			dt.Columns[10].ColumnName = iDB2MetaDataColumnNames.NumericPrecision;
			dt.Columns[11].ColumnName = iDB2MetaDataColumnNames.NumericPrecisionRadix;
			dt.Columns[12].ColumnName = iDB2MetaDataColumnNames.NumericScale;

			// Hide the CCSID column, since that is not listed in the spec.
			dt.Columns[13].ColumnMapping = MappingType.Hidden;

			// Fix the is_nullable column to be a boolean
			DataTable d2 = dt.Clone();
			// Clone copies the column layout but not the rows, so the IsNullable type can be
			// changed here while d2 is still empty. Each fixed-up row is added at the end of the
			// loop, and its 1 or 0 is converted to true or false as it goes in.
			d2.Columns[iDB2MetaDataColumnNames.IsNullable].DataType = typeof(System.Boolean);

			// Fix data returned by the SYSCOLUMNS query - it needs
			// changed a bit to be what it needs to be for OleDb Schemas.
			for (i = 0; i<dt.Rows.Count; i++)
			{
				// Delimit any tables, schemas, or columns that came back
				// with names with leading numerics or leading/embedded blanks.
				dt.Rows[i][iDB2MetaDataColumnNames.SchemaName] =
					DelimitNameIfNeeded((String) dt.Rows[i][iDB2MetaDataColumnNames.SchemaName]);

				dt.Rows[i][iDB2MetaDataColumnNames.TableName] =
					DelimitNameIfNeeded((String) dt.Rows[i][iDB2MetaDataColumnNames.TableName]);

				dt.Rows[i][iDB2MetaDataColumnNames.ColumnName] =
					DelimitNameIfNeeded((String) dt.Rows[i][iDB2MetaDataColumnNames.ColumnName]);

				// Trim the datatypes.
				dt.Rows[i][iDB2MetaDataColumnNames.DataType] =
					((String) dt.Rows[i][iDB2MetaDataColumnNames.DataType]).Trim();

				// Rename data type names from SYS datatype to Jdbc datatype.
				String dataType = (String) dt.Rows[i][iDB2MetaDataColumnNames.DataType];
				// FLOAT is split by its precision. Up to 24 it becomes REAL with precision 7, and
				// above that DOUBLE with precision 15. Example: a FLOAT with precision 53 is
				// reported as DOUBLE, 15.
				if (dataType.CompareTo("FLOAT") == 0)
				{
					// FLOAT is either REAL or DOUBLE, based on the precision of the column.
					if ((int)dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] <= 24)
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "REAL";
						dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 7;
					}
					else
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "DOUBLE";
						dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 15;
					}
				}
				else if (dataType.CompareTo("TIMESTMP") == 0)
				{
					// The short catalog spellings TIMESTMP, VARBIN and VARG are replaced by the
					// full type names.
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "TIMESTAMP";
				}
				else if (dataType.CompareTo("VARBIN") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARBINARY";
				}
				else if (dataType.CompareTo("VARG") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARGRAPHIC";
				}
				else if (dataType.CompareTo("CHAR") == 0)
				{
					// Only a CCSID of exactly 65535 changes the name; any other CHAR column keeps
					// CHAR.
					if ((int)dt.Rows[i]["CCSID"] == 65535)
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "CHAR FOR BIT DATA";
					}
				}
				else if (dataType.CompareTo("VARCHAR") == 0)
				{
					// The same CCSID test applies to VARCHAR, and other VARCHAR columns keep their
					// name.
					if ((int)dt.Rows[i]["CCSID"] == 65535)
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARCHAR FOR BIT DATA";
					}
				}
				else if (dataType.CompareTo("DATALINK") == 0 &&
						 cn.HostVersion < iDB2Constants.VRM_V7R2)
				{
					// The host returns incorrect size for the lengths - give the
					// user what the docs say.
					dt.Rows[i][iDB2MetaDataColumnNames.CharacterMaximumLength] =
						(int)dt.Rows[i][iDB2MetaDataColumnNames.CharacterMaximumLength] - 2;

					// Both lengths drop by 2 only on hosts before V7R2; example: a reported 202
					// becomes 200. On V7R2 and later a DATALINK column keeps its lengths.
					dt.Rows[i][iDB2MetaDataColumnNames.CharacterOctetLength] =
						(int)dt.Rows[i][iDB2MetaDataColumnNames.CharacterOctetLength] - 2;
				}

				// The type is read again so the precision fixes below see the name after any
				// renaming above.
				dataType = (String) dt.Rows[i][iDB2MetaDataColumnNames.DataType];
				// The integer types get fixed decimal precisions, BIGINT 19, INTEGER 10 and
				// SMALLINT 5, whatever the catalog reported.
				if (dataType.CompareTo("BIGINT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 19;
				}
				else if (dataType.CompareTo("INTEGER") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 10;
				}
				if (dataType.CompareTo("SMALLINT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 5;
				}

				// Copy the row into the new data table.
				d2.Rows.Add(dt.Rows[i].ItemArray);
			}

			// The copy d2 is returned, not dt. All fix-ups were made on dt first and then carried
			// over through each row's ItemArray.
			return d2;
		}

		//-----------------------------------------------------------------------------
		// Databases
		//-----------------------------------------------------------------------------
		static public DataTable Databases(iDB2Connection cn,
									       string[] restrictions)
		{
			// A null restrictions array counts as 0 restrictions.
			int i = 0;
			if (restrictions != null)
			{
				i = restrictions.GetLength(0);
			}

			if (i > numDatabaseRestrictions)
			{
				// The number of restrictions passed to iSeries.GetSchema does not match
				// the actual number of restrictions available - (too many)
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("The Databases schema collection only supports {0} restrictions, but {1} restrictions were requested.",
						numDatabaseRestrictions, i);
				}
				throw new System.ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Databases));				
			}

			DataTable dt = new DataTable(iDB2MetaDataCollectionNames.Databases);
			
			// Reads CURRENT_SERVER from QSYS2 QSQPTABL and pairs it with a fixed description cast
			// to VARCHAR(100).
			StringBuilder sb = new StringBuilder("SELECT CURRENT_SERVER  AS DATABASE_NAME, ");
			sb.Append("CAST('");
			sb.Append("IBM DB2 for i");
			sb.Append(" Catalog' AS VARCHAR(100)) FROM QSYS2");
			sb.Append(cn.NameSeparator);
			sb.Append("QSQPTABL");

			// firstOption is still true at its only check here, so a catalog restriction always
			// opens the WHERE.
			bool firstOption = true;

			if (i >= 1 &&
				restrictions[0]				  != null &&
				restrictions[0]				  != String.Empty)
			{
				// Specific Catalog name specified.
				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				// The catalog restriction is compared with CURRENT_SERVER. A name that is not the
				// current server gives an empty table rather than an error.
				sb.Append("(CURRENT_SERVER = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[0])));
				sb.Append("')");
			}

			sb.Append(" FOR FETCH ONLY");

			string cmdText = sb.ToString();
			iDB2DataAdapter da = new iDB2DataAdapter(cmdText, cn);
			da.SelectCommand.CommandTimeout = 0;
			da.Fill(dt);

			// Only two columns come back. They are renamed by position, and this collection
			// applies no name delimiting.
			dt.Columns[0].ColumnName = iDB2MetaDataColumnNames.DatabaseName;
			dt.Columns[1].ColumnName = iDB2MetaDataColumnNames.Description;

			return dt;
		}

		//-----------------------------------------------------------------------------
		// Procedures
		//-----------------------------------------------------------------------------
		static public DataTable Procedures(iDB2Connection cn,
									       string[] restrictions)
		{
			// A null restrictions array counts as 0; more than numProcedureRestrictions is
			// rejected before any SQL is built.
			int i = 0;
			if (restrictions != null)
			{
				i = restrictions.GetLength(0);
			}

			if (i > numProcedureRestrictions)
			{
				// The number of restrictions passed to iSeries.GetSchema does not match
				// the actual number of restrictions available - (too many)
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("The Procedures schema collection only supports {0} restrictions, but {1} restrictions were requested.",
						numProcedureRestrictions, i);
				}
				throw new System.ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.Procedures));				
			}

			DataTable dt = new DataTable(iDB2MetaDataCollectionNames.Procedures);

			// ROUTINE_TYPE is the constant PROCEDURE on every row. This matches the only type
			// value that the restriction check below accepts.
			StringBuilder sb = new StringBuilder("SELECT CURRENT_SERVER AS SPECIFIC_CATALOG, SPECIFIC_SCHEMA, SPECIFIC_NAME, ");
			sb.Append("ROUTINE_SCHEMA, ROUTINE_NAME, ");
			sb.Append("CAST('PROCEDURE' AS VARCHAR(20)) AS ROUTINE_TYPE, ");
			sb.Append("ROUTINE_CREATED ");
			sb.Append("FROM QSYS2");
			sb.Append(cn.NameSeparator);
			sb.Append("SYSPROCS");

			bool firstOption = true;

			string[] schemaSearchList;

			// A non-empty schema restriction becomes a one-entry search list; otherwise the
			// connection's parsed list is used.
			if (i >= 1 &&
				restrictions[0]				  != null &&
				restrictions[0]				  != String.Empty)
			{
				schemaSearchList = new String[1];
				schemaSearchList.SetValue(restrictions[0], 0);
			}
			else
			{
				schemaSearchList = cn.ParsedSchemaSearchList;
			}

			if (schemaSearchList.Length > 0 &&
				String.Compare(schemaSearchList[0], "*ALL", true) != 0)
			{
				// Schemas are filtered on SPECIFIC_SCHEMA, not ROUTINE_SCHEMA.
				sb.Append(addSchemaNameRestriction("SPECIFIC_SCHEMA", schemaSearchList, ref firstOption));
			}

			if (i >= 2 &&
				restrictions[1]		  != null &&
				restrictions[1]		  != String.Empty)
			{
				// Specific procedure name specified.
				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				// The name restriction is matched against SPECIFIC_NAME, not ROUTINE_NAME.
				sb.Append("(SPECIFIC_NAME = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[1])));
				sb.Append("')");
			}

			// The type restriction adds no clause. After trimming and upper-casing it must equal
			// PROCEDURE, so " procedure " passes; any other value is logged and rejected.
			if (i >= 3 &&
				restrictions[2]        != null &&
				restrictions[2]        != String.Empty &&
				restrictions[2].Trim().ToUpper().CompareTo("PROCEDURE") != 0)
			{
				// Procedure type of specified - fail because only "procedure" is
				// the only option we allow.
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("The Procedures schema collection does not recognize the requested procedure " +
						"type '" + restrictions[2] + "'.");
				}
				throw new System.ArgumentException(
					MPResourceManager.InvalidRestrictionValue(iDB2MetaDataCollectionNames.Procedures,
															  restrictions[2]));
			}
			
			// Sorts by the specific name pair first, then by the routine name pair.
			sb.Append(" ORDER BY SPECIFIC_SCHEMA, SPECIFIC_NAME, ROUTINE_SCHEMA, ROUTINE_NAME FOR FETCH ONLY");

			string cmdText = sb.ToString();
			iDB2DataAdapter da = new iDB2DataAdapter(cmdText, cn);
			da.SelectCommand.CommandTimeout = 0;
			da.Fill(dt);

			// Renames by position, matching the seven items of the SELECT list.
			dt.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
			dt.Columns[1].ColumnName = iDB2MetaDataColumnNames.SpecificSchema;
			dt.Columns[2].ColumnName = iDB2MetaDataColumnNames.SpecificName;
			dt.Columns[3].ColumnName = iDB2MetaDataColumnNames.RoutineSchema;
			dt.Columns[4].ColumnName = iDB2MetaDataColumnNames.RoutineName;
			dt.Columns[5].ColumnName = iDB2MetaDataColumnNames.RoutineType;
			dt.Columns[6].ColumnName = iDB2MetaDataColumnNames.Created;

			// Delimit any names that came back with names with leading numerics or leading/embedded blanks.
			for (i = 0; i < dt.Rows.Count; i++)
			{
				// All four name columns are passed through DelimitNameIfNeeded; the catalog and
				// created columns are left as filled.
				dt.Rows[i][iDB2MetaDataColumnNames.SpecificSchema] =
					DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.SpecificSchema]);

				dt.Rows[i][iDB2MetaDataColumnNames.SpecificName] =
					DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.SpecificName]);

				dt.Rows[i][iDB2MetaDataColumnNames.RoutineSchema] =
					DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.RoutineSchema]);

				dt.Rows[i][iDB2MetaDataColumnNames.RoutineName] =
					DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.RoutineName]);
			}

			return dt;
		}

		//-----------------------------------------------------------------------------
		// ProcedureParameters
		//-----------------------------------------------------------------------------
		static public DataTable ProcedureParameters(iDB2Connection cn,
									                string[] restrictions)
		{
			// A null restrictions array counts as 0; more than numProcedureParmRestrictions is
			// rejected before any SQL is built.
			int i = 0;
			if (restrictions != null)
			{
				i = restrictions.GetLength(0);
			}

			// If the restirctions array is longer than the maximum number of
			// restrictions permitted, throw an exception.
			if (i > numProcedureParmRestrictions)
			{
				// The number of restrictions passed to iSeries.GetSchema does not match
				// the actual number of restrictions available - (too many)
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("The ProcedureParameters schema collection only supports {0} restrictions, but {1} restrictions were requested.",
						numProcedureParmRestrictions, i);
				}
				throw new System.ArgumentException(MPResourceManager.InvalidNumberOfRestrictions(iDB2MetaDataCollectionNames.ProcedureParameters));				
			}

			DataTable dt = new DataTable(iDB2MetaDataCollectionNames.ProcedureParameters);
			
			// The SELECT list order fixes the column indexes used in the renames below, with CCSID
			// last at index 12.
			StringBuilder sb = new StringBuilder("SELECT CURRENT_SERVER AS SPECIFIC_CATALOG, SPECIFIC_SCHEMA, SPECIFIC_NAME, ");
			sb.Append("PARAMETER_NAME, ");
			sb.Append("ORDINAL_POSITION, PARAMETER_MODE, DATA_TYPE, ");
			sb.Append("CHARACTER_MAXIMUM_LENGTH, CHARACTER_OCTET_LENGTH, ");
			sb.Append("NUMERIC_PRECISION, NUMERIC_PRECISION_RADIX, NUMERIC_SCALE, ");
			sb.Append("CCSID ");
			sb.Append("FROM QSYS2");
			sb.Append(cn.NameSeparator);
			sb.Append("SYSPARMS");

			bool firstOption = true;

			string[] schemaSearchList;

			// A non-empty schema restriction becomes a one-entry search list; otherwise the
			// connection's parsed list is used.
			if (i >= 1 &&
				restrictions[0]				  != null &&
				restrictions[0]				  != String.Empty)
			{
				schemaSearchList = new String[1];
				schemaSearchList.SetValue(restrictions[0], 0);
			}
			else
			{
				schemaSearchList = cn.ParsedSchemaSearchList;
			}

			if (schemaSearchList.Length > 0 &&
				String.Compare(schemaSearchList[0], "*ALL", true) != 0)
			{
				// The schema filter is applied to SPECIFIC_SCHEMA and may set firstOption through
				// the ref argument.
				sb.Append(addSchemaNameRestriction("SPECIFIC_SCHEMA", schemaSearchList, ref firstOption));
			}

			if (i >= 2 &&
				restrictions[1]		  != null &&
				restrictions[1]		  != String.Empty)
			{
				// Specific procedure name specified.

				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				sb.Append("(SPECIFIC_NAME = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[1])));
				sb.Append("')");
			}

			if (i >= 3 &&
				restrictions[2]        != null &&
				restrictions[2]        != String.Empty)
			{
				// Specific parameter name specified.

				if (firstOption)
				{
					sb.Append(" WHERE ");
					firstOption = false;
				}
				else
				{
					sb.Append(" AND ");
				}

				// The parameter name is normalized and has its quotes doubled before going into
				// the literal, as the other names are.
				sb.Append("(PARAMETER_NAME = '");
				sb.Append(EscapeQuotes(RemoveQuotesOrUpperCase(restrictions[2])));
				sb.Append("')");
			}

			sb.Append(" ORDER BY SPECIFIC_SCHEMA, SPECIFIC_NAME, ORDINAL_POSITION FOR FETCH ONLY");

			string cmdText = sb.ToString();
			iDB2DataAdapter da = new iDB2DataAdapter(cmdText, cn);
			da.SelectCommand.CommandTimeout = 0;
			da.Fill(dt);

			// Columns 0 to 11 are renamed by position. Column 12 keeps the name CCSID, which the
			// type checks below read by that name.
			dt.Columns[0].ColumnName = iDB2MetaDataColumnNames.CatalogName;
			dt.Columns[1].ColumnName = iDB2MetaDataColumnNames.SpecificSchema;
			dt.Columns[2].ColumnName = iDB2MetaDataColumnNames.SpecificName;
			dt.Columns[3].ColumnName = iDB2MetaDataColumnNames.ParameterName;
			dt.Columns[4].ColumnName = iDB2MetaDataColumnNames.OrdinalPosition;
			dt.Columns[5].ColumnName = iDB2MetaDataColumnNames.ParameterMode;
			dt.Columns[6].ColumnName = iDB2MetaDataColumnNames.DataType;
			dt.Columns[7].ColumnName = iDB2MetaDataColumnNames.CharacterMaximumLength;
			dt.Columns[8].ColumnName = iDB2MetaDataColumnNames.CharacterOctetLength;
			dt.Columns[9].ColumnName = iDB2MetaDataColumnNames.NumericPrecision;
			dt.Columns[10].ColumnName = iDB2MetaDataColumnNames.NumericPrecisionRadix;
			dt.Columns[11].ColumnName = iDB2MetaDataColumnNames.NumericScale;

			// Hide the CCSID column, since that is not listed in the spec.
			dt.Columns[12].ColumnMapping = MappingType.Hidden;

			// Fix data returned by the SYSPARMS query - it needs
			// changed a bit to be what it needs to be for OleDb Schemas.
			for (i = 0; i < dt.Rows.Count; i++)
			{
				// Delimit any tables, schemas, or columns that came back
				// with names with leading numerics or leading/embedded blanks.
				dt.Rows[i][iDB2MetaDataColumnNames.SpecificSchema] =
					DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.SpecificSchema]);

				dt.Rows[i][iDB2MetaDataColumnNames.SpecificName] =
					DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.SpecificName]);

				// A null parameter name comes back as DBNull, which the String cast would reject,
				// so such rows keep the null.
				if (!dt.Rows[i].IsNull(iDB2MetaDataColumnNames.ParameterName))
				{
					dt.Rows[i][iDB2MetaDataColumnNames.ParameterName] =
						DelimitNameIfNeeded((String)dt.Rows[i][iDB2MetaDataColumnNames.ParameterName]);
				}

				// Rename data type names from SYS datatype to Jdbc datatype.
				dt.Rows[i][iDB2MetaDataColumnNames.DataType] =
					((String)dt.Rows[i][iDB2MetaDataColumnNames.DataType]).Trim();

				// Maps the long SQL type names to short forms such as CHAR, VARCHAR, CLOB,
				// VARBINARY and BLOB. Any name not listed keeps its trimmed value.
				String dataType = (String)dt.Rows[i][iDB2MetaDataColumnNames.DataType];
				// DOUBLE PRECISION is also given precision 15, the same value Columns gives a
				// DOUBLE.
				if (dataType.CompareTo("DOUBLE PRECISION") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "DOUBLE";
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 15;
				}
				else if (dataType.CompareTo("CHARACTER") == 0)
				{
					// A CCSID of 65535 selects the FOR BIT DATA form; otherwise the plain short
					// name CHAR is used, and VARCHAR below follows the same rule.
					if ((int)dt.Rows[i]["CCSID"] == 65535)
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "CHAR FOR BIT DATA";
					}
					else
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "CHAR";
					}
				}
				else if (dataType.CompareTo("CHARACTER VARYING") == 0)
				{
					if ((int)dt.Rows[i]["CCSID"] == 65535)
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARCHAR FOR BIT DATA";
					}
					else
					{
						dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARCHAR";
					}
				}
				else if (dataType.CompareTo("CHARACTER LARGE OBJECT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "CLOB";
				}
				else if (dataType.CompareTo("GRAPHIC VARYING") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARGRAPHIC";
				}
				else if (dataType.CompareTo("DOUBLE-BYTE CHARACTER LARGE OBJECT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "DBCLOB";
				}
				else if (dataType.CompareTo("BINARY VARYING") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "VARBINARY";
				}
				else if (dataType.CompareTo("BINARY LARGE OBJECT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.DataType] = "BLOB";
				}

				// The type is read again so the precision fixes see the short name after any
				// renaming.
				dataType = (String) dt.Rows[i][iDB2MetaDataColumnNames.DataType];
				if (dataType.CompareTo("BIGINT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 19;
				}
				else if (dataType.CompareTo("INTEGER") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 10;
				}
				if (dataType.CompareTo("SMALLINT") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 5;
				}
				// REAL gets precision 7 here. There is no FLOAT case, unlike Columns.
				if (dataType.CompareTo("REAL") == 0)
				{
					dt.Rows[i][iDB2MetaDataColumnNames.NumericPrecision] = 7;
				}
			}

			// Unlike Columns, this table is returned as filled, with no Boolean copy.
			return dt;
		}

		// Doubles single quotes so a value can be placed inside an SQL string literal.
		private static String EscapeQuotes(String value)
		{
			// Example: A'B becomes A''B, so the quote is read as part of the value inside the
			// literal. A null input returns null.
			return value == null ? null : value.Replace("'", "''");
		}
	}
}
