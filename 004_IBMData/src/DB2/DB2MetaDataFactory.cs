/*
 * Builds the DataTables behind a DB2 connection's GetSchema requests. GetSchema matches the
 * collection name without regard to case and hands the restriction array to one builder. Four
 * collections are built in memory: MetaDataCollections, DataSourceInformation, ReservedWords and
 * Restrictions. The rest run a CALL SYSIBM.SQL* catalog procedure on one shared command, then
 * rename, drop or add result columns. Restriction arrays are checked and padded against the counts
 * in _RestrictionsHash, which the constructor fills by calling GetRestrictions once. Every catalog
 * call ends with the options string from SchemaProcOptions, which is built on first use and then
 * cached.
 */
namespace IBM.Data.DB2
{
	using System;
	using System.Collections;
	using System.Data;
	using System.Text;

	/// <summary>
	/// Each catalog query takes the single _cmd from SetupCommandObject, which clears the previous
	/// query's parameters. The query's reader is closed before its builder returns, so one instance
	/// handles one query at a time.
	/// </summary>
	sealed class DB2MetaDataFactory
	{
		/// <summary>
		/// These are the type tags passed to the DB2Trace calls ahead of each traced value: a
		/// string, an int, exception text and a dumped DataTable.
		/// </summary>
		const uint TraceString = 5u;
		const uint TraceInt = 11u;
		const uint TraceException = 77u;
		const uint TraceSchemaTable = 500u;

		/// <summary>
		/// These are the identifiers passed to PDEntry, PDExit and PDData. Each method traces under
		/// its own identifier, so entry and exit records can be paired in the trace.
		/// </summary>
		const uint TraceConstructor = 446891020u;
		const uint TraceSchemaProcOptions = 446825511u;
		const uint TraceGetSchema = 446825485u;
		const uint TraceGetMetaDataCollections = 446825486u;
		const uint TraceGetDataSrcInfo = 446825487u;
		const uint TraceGetReservedWds = 446825488u;
		const uint TraceGetRestrictions = 446825489u;
		const uint TraceAddResRow = 446825490u;
		const uint TraceGetTables = 446825491u;
		const uint TraceGetColumns = 446825492u;
		const uint TraceGetSchemas = 446825493u;
		const uint TraceGetCatalogs = 446825494u;
		const uint TraceGetColumnPrivileges = 446825495u;
		const uint TraceGetTablePrivileges = 446825496u;
		const uint TraceGetPrimaryKeys = 446825497u;
		const uint TraceGetForeignKeys = 446825498u;
		const uint TraceGetIndexes = 446825499u;
		const uint TraceGetDataTypes = 446825500u;
		const uint TraceGetProcedures = 446825501u;
		const uint TraceGetProcParams = 446825502u;
		const uint TraceGetDataTableForCmd = 446825503u;
		const uint TraceGetDataTableForProcColumns = 446825623u;
		const uint TraceFillDataTableFromDataReaderForProcedureColumns = 446825624u;
		const uint TraceFillDataTableFromDataReader = 446825504u;
		const uint TraceSetupCmdObj = 446825505u;
		const uint TraceHandleTooManyRestrictions = 446825506u;
		const uint TraceHandleCatalogRev = 446825507u;
		const uint TraceHandleSchemaRev = 446825508u;
		const uint TraceHandleDefaultValue = 446825509u;
		const uint TraceValidateRestrictions = 446825510u;
		const uint TraceFixUpRestrictionValueList = 446825512u;

		/// <summary>
		/// Created once in the constructor from the connection. Every catalog builder reuses it
		/// through SetupCommandObject, so its parameters and text always belong to the most recent
		/// query.
		/// </summary>
		DB2Command _cmd = null;
		DB2Connection _connection = null;

		/// <summary>
		/// Filled by the first GetMetaDataCollections call and returned as the same instance
		/// afterwards, so changes a caller makes to it persist into later calls.
		/// </summary>
		DataTable _metaDataCollectionsTableCache = null;
		/// <summary>
		/// Besides caching the table, a non-null value tells GetRestrictions the hash is already
		/// filled. This keeps the Hashtable.Add calls from running twice, which would throw on the
		/// duplicate keys.
		/// </summary>
		DataTable _RestrictionsTableCache = null;
		/// <summary>
		/// Maps each collection name to its restriction count. ValidateRestrictions sizes its
		/// arrays from this map, and GetMetaDataCollections lists its keys as the supported
		/// collections.
		/// </summary>
		Hashtable _RestrictionsHash = null;

		/// <summary>
		/// Built lazily by SchemaProcOptions and never rebuilt, so the connection settings it
		/// reflects are those present on its first use.
		/// </summary>
		string _schemaProcOptions = null;
		
		/// <summary>
		/// The hash must exist before GetRestrictions fills it. Passing null there skips the
		/// too-many-restrictions check, so construction cannot fail on it.
		/// </summary>
		internal DB2MetaDataFactory(DB2Connection connection)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry(TraceConstructor);
			
			_connection = connection;
			// The one command reused by every catalog query; SetupCommandObject resets it before
			// each use.
			_cmd = _connection.CreateCommand();
			_RestrictionsHash = new Hashtable();
			GetRestrictions(null); // initialize _RestrictionsHash			

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceConstructor, 0, 0ul);
		}

		/// <summary>
		/// Returns a semicolon-terminated list of KEY=value pairs that is passed as the last
		/// "options" argument of every catalog procedure call. For example, a DB2_UW server of
		/// major version 9 with only CLISCHEMA set to ABC gives
		/// "DATATYPE='ODBC';RETCAT=1;REPORTUDTS=0;SUPPORTEDNEWTYPES=XML,DECFLOAT;CLISCHEMA='ABC';".
		/// </summary>
		internal String SchemaProcOptions
		{
			get 
			{
				ulong tracePoints = 0ul;
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDEntry(TraceSchemaProcOptions);
				
				// Only the first call builds the string; later calls return the cached value even
				// if the settings changed.
				if(null == _schemaProcOptions)
				{
					if(DB2Trace.IsTraceOn())
						tracePoints |= 1ul;
					// Reads the keyword values of the pooled connection settings; each string
					// keyword is appended only when it is not null.
					DB2ConnPool.DB2ConnSettings settings = _connection._connSettings;			

					StringBuilder sb = new StringBuilder();
					sb.Append("DATATYPE='ODBC';RETCAT=1;REPORTUDTS=0;"); 

					// turn on new data type support		
					if (_connection.eServerType == DB2ServerTypes.DB2_UW || 
						_connection.eServerType == DB2ServerTypes.DB2_390) 
					{
						// SUPPORTEDNEWTYPES is appended only for DB2_UW or DB2_390 servers
						// reporting major version 9 or later. Other server types, and older
						// versions, leave it out.
						if (_connection.ServerMajorVersion >= 9)
							sb.Append("SUPPORTEDNEWTYPES=XML,DECFLOAT;"); 
					}
					
					// SingleQuoteKeyWord leaves a value alone if it already starts with a single
					// quote or is wrapped in double quotes, so 'X' stays 'X' and X becomes 'X'.
					if (settings._kwCLISchema != null)
						sb.Append("CLISCHEMA="+SingleQuoteKeyWord(settings._kwCLISchema)+";");					

					if (settings._kwDBName != null)
						sb.Append("DBNAME="+SingleQuoteKeyWord(settings._kwDBName)+";");

					// List keywords go through FixUpRestrictionValueList with bOpt true. For
					// example, "a,b" becomes "'A','B'" wrapped in one pair of double quotes, so
					// the whole list stays one option value despite its commas.
					if (settings._kwSchemaList != null)
					{
						sb.Append("SCHEMALIST=");
						sb.Append(FixUpRestrictionValueList(settings._kwSchemaList, true));
						sb.Append(";");
					}

					if (settings._kwSysSchema != null)
						sb.Append("SYSSCHEMA="+ SingleQuoteKeyWord(settings._kwSysSchema)+";");

					if (settings._kwTableType != null)
					{
						sb.Append("TABLETYPE=");
						sb.Append(FixUpRestrictionValueList(settings._kwTableType, true));
						sb.Append(";");
					}

					// Integer keywords are appended only when they differ from the
					// _IntKeyWordNotSet sentinel, using the number's default string form, e.g.
					// "GRAPHIC=1;".
					if (settings._kwConvertToLong != DB2ConnPool._IntKeyWordNotSet)
						sb.Append("CONVERTTOLONG="+settings._kwConvertToLong+";");
					if (settings._kwGraphic != DB2ConnPool._IntKeyWordNotSet)
						sb.Append("GRAPHIC="+settings._kwGraphic+";");
					if (settings._kwMapDate != DB2ConnPool._IntKeyWordNotSet)
						sb.Append("MAPDATE="+settings._kwMapDate+";");
					if (settings._kwMapTime != DB2ConnPool._IntKeyWordNotSet)
						sb.Append("MAPTIME="+settings._kwMapTime+";");
					if (settings._kwMapTimeStamp != DB2ConnPool._IntKeyWordNotSet)
						sb.Append("MAPTIMESTAMP="+settings._kwMapTimeStamp+";");

					_schemaProcOptions = sb.ToString();
				}

				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit1(TraceSchemaProcOptions, 0, tracePoints, TraceString, 0, _schemaProcOptions);
				return _schemaProcOptions;
			}
		}

		// Options of the catalog call that lists the schemas of the user library list ('*USRLIBL'),
		// as the EF provider passes them to SYSIBM.SQLTABLES.
		internal String UsrLiblProcOptions => "GETSCHEMAS=1;DATATYPE='JDBC'";

		/// <summary>
		/// Dispatches on the collection name, compared with case ignored, so "tables" and "TABLES"
		/// reach the same builder. A name that matches none, including null (String.Compare orders
		/// null before every string), ends in the ADP.Argument exception.
		/// </summary>
		internal DataTable GetSchema(string collectionName, string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry2(TraceGetSchema, TraceString, 0, collectionName, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DataTable retTable = null;
			try
			{
				// The first five names are literal strings and the rest come from
				// DB2MetaDataCollectionNames. Each builder does its own restriction checking.
				if (String.Compare(collectionName, "MetaDataCollections", true) == 0)
					retTable = GetMetaDataCollections(restrictionValues);
				else if (String.Compare(collectionName, "DataSourceInformation", true) == 0)
					retTable = GetDataSourceInformation(restrictionValues);
				else if (String.Compare(collectionName, "DataTypes", true) == 0)
					retTable = GetDataTypes(restrictionValues);
				else if (String.Compare(collectionName, "Restrictions", true) == 0)
					retTable = GetRestrictions(restrictionValues);
				else if (String.Compare(collectionName, "ReservedWords", true) == 0)
					retTable = GetReservedWords(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.Tables, true) == 0)
					retTable = GetTables(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.Columns, true) == 0)
					retTable = GetColumns(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.TablePrivileges, true) == 0)
					retTable = GetTablePrivileges(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.Schemas, true) == 0)
					retTable = GetSchemas(restrictionValues);			    
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.Procedures, true) == 0)
					retTable = GetProcedures(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.ProcedureParameters, true) == 0)
					retTable = GetProcedureParameters(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.PrimaryKeys, true) == 0)
					retTable = GetPrimaryKeys(restrictionValues);
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.Indexes, true) == 0)
					retTable = GetIndexes(restrictionValues);			    
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.ForeignKeys, true) == 0)
					retTable = GetForeignKeys(restrictionValues);			    
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.ColumnPrivileges, true) == 0)
					retTable = GetColumnPrivileges(restrictionValues);							
				else if (String.Compare(collectionName, DB2MetaDataCollectionNames.Catalogs, true) == 0)
					retTable = GetCatalogs(restrictionValues);	
				else
					throw ADP.Argument("collectionName - " + collectionName); 
			}
			finally
			{			
				// The finally block traces the result whether the builder returned or threw. On a
				// throw retTable is still null, and that null is what gets dumped.
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDData1(TraceGetSchema, TraceSchemaTable, TraceString, 0, DB2ConnPool.DumpDataTableAsString(retTable));
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit(TraceGetSchema, 0, 0ul);					
			}
			return retTable;                
		}

		/// <summary>
		/// Returns one row per key in _RestrictionsHash, holding the collection name and its
		/// restriction count. Row order follows Hashtable enumeration, which is not the insertion
		/// order used in GetRestrictions.
		/// </summary>
		DataTable GetMetaDataCollections(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetMetaDataCollections, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			// A null or empty array is accepted; any restriction value at all makes
			// HandleTooManyRestrictions throw.
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions("MetaDataCollections"); 
			}

			DataTable table;
			if (null != _metaDataCollectionsTableCache)
				table = _metaDataCollectionsTableCache;
			else
			{
				table = new DataTable("MetaDataCollections");
				DataColumnCollection columns = table.Columns;
				
				columns.Add(new DataColumn(DB2MetaDataColumnNames.CollectionName, typeof(string)));
				columns.Add(new DataColumn(DB2MetaDataColumnNames.NumberOfRestrictions, typeof(int)));


				// The constructor already filled the hash, so this loop sees every supported
				// collection, including those with zero restrictions.
				IDictionaryEnumerator e = _RestrictionsHash.GetEnumerator();
				while (e.MoveNext())
				{
					DataRow dr = table.NewRow();
					dr[0] = (string)e.Key;
					dr[1] = (int)e.Value;
					table.Rows.Add(dr);
					// Rows are accepted as they are added, and the table again after the loop, so
					// the cached table reports no pending changes.
					dr.AcceptChanges();
				}

				table.AcceptChanges(); 
				_metaDataCollectionsTableCache = table;
			}

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetMetaDataCollections, 0, 0ul);					

			return _metaDataCollectionsTableCache;
		}


		/// <summary>
		/// Built fresh on each call as a single row describing DB2 SQL syntax conventions for
		/// generic tools. It has no cache because the product columns depend on whether the
		/// connection is open at the moment of the call.
		/// </summary>
		DataTable GetDataSourceInformation(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetDataSrcInfo, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions("DataSourceInformation"); 
			}

			DataTable table = new DataTable("DataSourceInformation");
			DataColumnCollection columns = table.Columns;
			
			columns.Add(new DataColumn(DB2MetaDataColumnNames.CompositeIdentifierSeparatorPattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.DataSourceProductName, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.DataSourceProductVersion, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.DataSourceProductVersionNormalized, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.IdentifierPattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.IdentifierCase, typeof(IdentifierCase)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.OrderByColumnsInSelect, typeof(bool)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.ParameterMarkerFormat, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.ParameterMarkerPattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.ParameterNameMaxLength, typeof(int)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.ParameterNamePattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.QuotedIdentifierPattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.StatementSeparatorPattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.StringLiteralPattern, typeof(string)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.GroupByBehavior, typeof(GroupByBehavior)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.QuotedIdentifierCase, typeof(IdentifierCase)));
			columns.Add(new DataColumn(DB2MetaDataColumnNames.SupportedJoinOperators, typeof(SupportedJoinOperators)));			
			
			DataRow row = (DataRow)table.NewRow();
			// A regular expression matching the literal dot that separates parts of a composite
			// name such as SCHEMA.TABLE.
			row[DB2MetaDataColumnNames.CompositeIdentifierSeparatorPattern] = "\\.";
			
			// When the connection is closed, the three product columns are left unset, so they
			// read as DBNull. The normalized version receives the same ServerVersion string
			// without reformatting.
			if (_connection.IsOpen)
			{
				row[DB2MetaDataColumnNames.DataSourceProductName] = _connection.ServerType;
				row[DB2MetaDataColumnNames.DataSourceProductVersion] = _connection.ServerVersion;
				row[DB2MetaDataColumnNames.DataSourceProductVersionNormalized] = _connection.ServerVersion;
			}
			
			row[DB2MetaDataColumnNames.IdentifierCase] = IdentifierCase.Sensitive;
			row[DB2MetaDataColumnNames.IdentifierPattern] = String.Empty;
			row[DB2MetaDataColumnNames.OrderByColumnsInSelect] = false;
			row[DB2MetaDataColumnNames.ParameterMarkerFormat] = "?";
			row[DB2MetaDataColumnNames.ParameterMarkerPattern] = "?";
			row[DB2MetaDataColumnNames.ParameterNameMaxLength] = 128;
			row[DB2MetaDataColumnNames.ParameterNamePattern] = String.Empty;
			// Matches a double-quoted identifier in which an embedded quote is written twice, e.g.
			// "my""col".
			row[DB2MetaDataColumnNames.QuotedIdentifierPattern] = @"""(([^""]|"""")*)""";
			row[DB2MetaDataColumnNames.QuotedIdentifierCase] = IdentifierCase.Sensitive;
			row[DB2MetaDataColumnNames.StatementSeparatorPattern] = ";";
			// Matches a single-quoted literal with doubled embedded quotes, e.g. 'it''s'.
			row[DB2MetaDataColumnNames.StringLiteralPattern] = @"'(([^']|'')*)'";
			row[DB2MetaDataColumnNames.GroupByBehavior] = GroupByBehavior.Unrelated;
			// Combines the four join flags into one enum value, declaring inner, left, right and
			// full outer joins as supported.
			row[DB2MetaDataColumnNames.SupportedJoinOperators] = (SupportedJoinOperators.Inner | SupportedJoinOperators.LeftOuter | SupportedJoinOperators.RightOuter | SupportedJoinOperators.FullOuter);

			table.Rows.Add(row);
			row.AcceptChanges();


			table.AcceptChanges();

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetDataSrcInfo, 0, 0ul);					

			return table;
		}

		/// <summary>
		/// Turns a fixed comma-separated word list into a one-column table. Any restriction value
		/// is rejected, as for the other fixed collections.
		/// </summary>
		DataTable GetReservedWords(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetReservedWds, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions("ReservedWords"); 
			}

			string reservedWords = "AFTER, ALIAS, ALLOW, APPLICATION, ASSOCIATE, ASUTIME, AUDIT, AUX, AUXILIARY, BEFORE, BINARY, BUFFERPOOL, CACHE, CALL, CALLED, " + 
				" CAPTURE, CARDINALITY, CCSID, CLUSTER, COLLECTION, COLLID, COMMENT, CONCAT, CONDITION, " +
				"CONTAINS, COUNT_BIG, CURRENT_LC_CTYPE, CURRENT_PATH, CURRENT_SERVER, CURRENT_TIMEZONE, CYCLE, DATA, DATABASE, " +
				"DAYS, DB2GENERAL, DB2GENRL, DB2SQL, DBINFO, DEFAULTS, DEFINITION, DETERMINISTIC, DISALLOW, DO, DSNHATTR, DSSIZE, DYNAMIC, EACH, " +
				"EDITPROC, ELSEIF, ENCODING, END-EXEC1, ERASE, EXCLUDING, EXIT," +
				"FENCED, FIELDPROC, FILE, FINAL, FREE, FUNCTION, GENERAL, GENERATED, GRAPHIC, HANDLER, HOLD, HOURS, " +
				"IF, INCLUDING, INCREMENT, INDEX, INHERIT, INOUT, INTEGRITY, ISOBID, ITERATE, JAR, JAVA, LABEL, LC_CTYPE, LEAVE, " +
				"LINKTYPE, LOCALE, LOCATOR, LOCATORS, LOCK, LOCKMAX, LOCKSIZE, LONG, LOOP, " +
				"MAXVALUE, MICROSECOND, MICROSECONDS, MINUTES, MINVALUE, MODE, MODIFIES, MONTHS, " +
				"NEW, NEW_TABLE, NOCACHE, NOCYCLE, NODENAME, NODENUMBER, NOMAXVALUE, NOMINVALUE, NOORDER, NULLS, NUMPARTS, " +
				"OBID, OLD, OLD_TABLE, OPTIMIZATION, OPTIMIZE, OUT,OVERRIDING, " +
				"PACKAGE, PARAMETER, PART, PARTITION, PATH, PIECESIZE, PLAN, " +
				"PRIQTY,PROGRAM, PSID, " +
				"QUERYNO, READS, RECOVERY, REFERENCING, RELEASE, RENAME, " +
				"REPEAT,RESET, RESIGNAL, RESTART, RESULT, RESULT_SET_LOCATOR, " +
				"RETURN, RETURNS, ROUTINE, ROW, RRN, RUN, SAVEPOINT, " +
				"SCRATCHPAD, SECONDS, SECQTY, SECURITY, SENSITIVE, SIGNAL, " +
				"SIMPLE, SOURCE, SPECIFIC, SQLID, STANDARD, START, STATIC, " +
				"STAY, STOGROUP, STORES, STYLE, SUBPAGES, SYNONYM, SYSFUN, " +
				"SYSIBM, SYSPROC, SYSTEM, TABLESPACE, TRIGGER, TYPE, UNDO, " +
				"UNTIL, VALIDPROC, VARIABLE, VARIANT, VCAT, VOLUMES, WHILE, " +
				"WLM, YEARS"; 
			
			DataTable table = new DataTable("ReservedWords");
			DataColumnCollection columns = table.Columns;
			
			columns.Add(new DataColumn(DB2MetaDataColumnNames.ReservedWord, typeof(string)));
			// Each piece is trimmed, so the varying spaces around commas ("EXIT,FENCED", "
			// CAPTURE") do not reach the rows. Pieces that trim to nothing are skipped.
			foreach(string word in reservedWords.Split(','))
			{
				if (word.Trim() != "")
				{
					DataRow row = table.NewRow();
					row[0] = word.Trim();
					table.Rows.Add(row);
					row.AcceptChanges();
				}
			}
			table.AcceptChanges();

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetReservedWds, 0, 0ul);					

			return table;
		}

		/// <summary>
		/// On the first call (made by the constructor) this fills _RestrictionsHash and builds the
		/// restrictions table; later calls return the cached table. The try/finally makes the exit
		/// trace run on the early return as well.
		/// </summary>
		DataTable GetRestrictions(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetRestrictions, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions("Restrictions"); 
			}

			try
			{			
				// Returning here before any Add matters: a Hashtable rejects a duplicate key with
				// an ArgumentException, so refilling on a second call would fail.
				if (null != _RestrictionsTableCache)
					return _RestrictionsTableCache;
				
				// These collections get a count of zero and no rows in the table; their builders
				// reject any restriction value themselves.
				_RestrictionsHash.Add("MetaDataCollections", 0);
				_RestrictionsHash.Add("DataSourceInformation", 0);
				_RestrictionsHash.Add("DataTypes", 0);
				_RestrictionsHash.Add("Restrictions", 0);
				_RestrictionsHash.Add("ReservedWords", 0);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.Schemas,0);			
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.Catalogs,0);
				
				DataTable restrictionsTable = new DataTable("Restrictions");
				DataColumnCollection columns = restrictionsTable.Columns;				
			
				columns.Add(new DataColumn("CollectionName", typeof(string)));
				columns.Add(new DataColumn("RestrictionName", typeof(string)));
				columns.Add(new DataColumn("RestrictionDefault", typeof(string)));
				columns.Add(new DataColumn("RestrictionNumber", typeof(int)));
			
				// RestrictionNumber is the 1-based position in the caller's array. For Tables,
				// restrictionValues[3] is TABLE_TYPE. Each count added to the hash equals the
				// number of rows added for that collection, and ValidateRestrictions sizes its
				// padded arrays from it.
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Tables, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Tables, "SCHEMA_NAME", "%", 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Tables, "TABLE_NAME", "%", 3);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Tables, "TABLE_TYPE", null, 4);				
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.Tables, 4);
			
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Columns, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Columns, "SCHEMA_NAME", "%", 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Columns, "TABLE_NAME", "%", 3);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Columns, "COL_NAME", "%", 4);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.Columns, 4);			
			
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.TablePrivileges, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.TablePrivileges, "SCHEMA_NAME", "%", 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.TablePrivileges, "TABLE_NAME", "%", 3);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.TablePrivileges, 3);
			
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ColumnPrivileges, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ColumnPrivileges, "SCHEMA_NAME", null, 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ColumnPrivileges, "TABLE_NAME", null, 3);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ColumnPrivileges, "COL_NAME", "%", 4);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.ColumnPrivileges, 4);
			
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Procedures, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Procedures, "SCHEMA_NAME", "%", 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Procedures, "PROC_NAME", "%", 3);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.Procedures, 3);
			
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ProcedureParameters, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ProcedureParameters, "SCHEMA_NAME", "%", 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ProcedureParameters, "PROC_NAME", "%", 3);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ProcedureParameters, "PARM_NAME", "%", 4);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.ProcedureParameters, 4);

				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ForeignKeys, "PKCATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ForeignKeys, "PKSCHEMA_NAME", null, 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ForeignKeys, "PKTABLE_NAME", null, 3);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ForeignKeys, "FKCATALOG_NAME", null, 4);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ForeignKeys, "FKSCHEMA_NAME", null, 5);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.ForeignKeys, "FKTABLE_NAME", null, 6);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.ForeignKeys, 6);

				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.PrimaryKeys, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.PrimaryKeys, "SCHEMA_NAME", null, 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.PrimaryKeys, "TABLE_NAME", null, 3);
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.PrimaryKeys, 3);

				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Indexes, "CATALOG_NAME", null, 1);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Indexes, "SCHEMA_NAME", null, 2);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Indexes, "TABLE_NAME", null, 3);
				// These defaults match GetIndexes: only "true" in position 4 and only "false" in
				// position 5 change what it sends.
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Indexes, "UNIQUE", "false", 4);
				AddResRow(ref restrictionsTable, DB2MetaDataCollectionNames.Indexes, "APPROXIMATE", "true", 5);				
				_RestrictionsHash.Add(DB2MetaDataCollectionNames.Indexes, 5);

				// The cache is set only after every row and hash entry is in place.
				_RestrictionsTableCache = restrictionsTable;
			}
			finally
			{
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit(TraceGetRestrictions, 0, 0ul);
			}

			return _RestrictionsTableCache;
		}

		/// <summary>
		/// Writes the four values by position, which must follow the column order created in
		/// GetRestrictions: collection, restriction name, default, number.
		/// </summary>
		void AddResRow(ref DataTable table, String collectionName, String restrictionName, string restrictionDefault, int restrictionNumber)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry4(TraceAddResRow, TraceString, 0, collectionName, TraceString, 0, restrictionName, TraceString, 0, restrictionDefault, TraceInt, 0, (object)restrictionNumber);
			
			DataRow row = table.NewRow();
			row[0] = collectionName;
			row[1] = restrictionName;
			row[2] = restrictionDefault;
			row[3] = restrictionNumber;
			table.Rows.Add(row);
			row.AcceptChanges();
			table.AcceptChanges();
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceAddResRow, 0, 0ul);
		}

		/// <summary>
		/// Example: {null, "myschema", null, "table,view"} sends catalog null, schema "MYSCHEMA",
		/// table "%" and table types "'TABLE','VIEW'". A null table type is passed on as null.
		/// </summary>
		DataTable GetTables(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetTables, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			// SetupCommandObject clears the shared command's parameters, so it must run before any
			// Add. The parameters are then added in the order of the five markers.
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLTABLES(?,?,?,?,?)");
			
			// Pads the array to four entries with nulls, or throws if more than four are given.
			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.Tables, restrictionValues);

			string catalogString = HandleCatalogRestriction(restrictions[0]);
			string schemaString = HandleSchemaRestriction(restrictions[1]);
			string tableString = HandleDefaultValue(restrictions[2]);
			// bOpt false yields the bare quoted list, with no surrounding double quotes, because
			// here it is a procedure argument rather than part of the options string.
			String tableTypeString = FixUpRestrictionValueList(restrictions[3],false);

			cmd.Parameters.Add(new DB2Parameter("Catalog", catalogString));
			cmd.Parameters.Add(new DB2Parameter("Schema", schemaString));
			cmd.Parameters.Add(new DB2Parameter("Table", tableString));
			cmd.Parameters.Add(new DB2Parameter("TableTypes", tableTypeString));
			cmd.Parameters.Add(new DB2Parameter("Options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.Tables);
			
			// These renames assume the procedure returned the named columns. For a missing name
			// the column indexer yields null, and the assignment then fails.
			table.Columns["TABLE_CAT"].ColumnName = DB2MetaDataColumnNames.TableCatalog;
			table.Columns["TABLE_SCHEM"].ColumnName = DB2MetaDataColumnNames.TableSchema;
			table.Columns["TABLE_NAME"].ColumnName = DB2MetaDataColumnNames.TableName;
			table.Columns["TABLE_TYPE"].ColumnName = DB2MetaDataColumnNames.TableType;
			table.Columns["REMARKS"].ColumnName = DB2MetaDataColumnNames.Remarks;

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetTables, 0, 0ul);
				
			return table;
		}

		/// <summary>
		/// Table and column patterns go through HandleDefaultValue, so null becomes "%", a
		/// double-quoted value loses its quotes and keeps its case, and anything else is
		/// uppercased. For example, "emp" becomes "EMP" and "\"Emp\"" becomes "Emp".
		/// </summary>
		DataTable GetColumns(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetColumns, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLCOLUMNS(?,?,?,?,?)");
			
			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.Columns, restrictionValues);
			
			cmd.Parameters.Add(new DB2Parameter("catalog", HandleCatalogRestriction(restrictions[0])));
			cmd.Parameters.Add(new DB2Parameter("schema", HandleSchemaRestriction(restrictions[1])));
			cmd.Parameters.Add(new DB2Parameter("table", HandleDefaultValue(restrictions[2])));
			cmd.Parameters.Add(new DB2Parameter("columnName", HandleDefaultValue(restrictions[3])));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.Columns);
			
			table.Columns["TABLE_CAT"].ColumnName = DB2MetaDataColumnNames.TableCatalog;
			table.Columns["TABLE_SCHEM"].ColumnName = DB2MetaDataColumnNames.TableSchema;
			table.Columns["TABLE_NAME"].ColumnName = DB2MetaDataColumnNames.TableName;

			// Adds two provider columns, filled per row by mapping DATA_TYPE through TypeMap. When
			// FromSqlType throws ArgumentException, the row keeps DBNull in both and the exception
			// is only traced.
			table.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
			table.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
			int iProviderType = table.Columns.IndexOf("PROVIDER_TYPE");
			int iProviderTypeName = table.Columns.IndexOf("PROVIDER_TYPE_NAME");
			int iDataType = table.Columns.IndexOf("DATA_TYPE");
			foreach(DataRow row in table.Rows)
			{
				short sqlType;
				DB232.SQL_TYPE sqlTypeName;
				TypeMap map;
				
				// The unboxing cast expects the DATA_TYPE value to arrive as Int16.
				sqlType = (short)row[iDataType];
				try
				{
					sqlTypeName = (DB232.SQL_TYPE)sqlType;
					map = TypeMap.FromSqlType(sqlTypeName, _connection);
					row[iProviderType] = (int)map._db2Type;
					row[iProviderTypeName] = map._db2Type.ToString();
				}
				catch(ArgumentException e)
				{
					if(DB2Trace.IsTraceOn())
						DB2Trace.PDData1(TraceGetColumns, TraceException, TraceString, 0, e.ToString());
				}
			}
			// DataColumnCollection.Remove throws ArgumentException for a name that is not present,
			// so these lines require the procedure to return all three columns.
			table.Columns.Remove("SQL_DATETIME_SUB");
			table.Columns.Remove("BUFFER_LENGTH");
			table.Columns.Remove("NULLABLE");
			table.Columns["TYPE_NAME"].ColumnName = "DATA_TYPE_NAME";
			table.AcceptChanges();
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetColumns, 0, 0ul);

			return table;
		}

		/// <summary>
		/// Lists schemas by calling GetTables with catalog "", schema "%" and table "", the
		/// SQLTables form for listing schemas in ODBC. It then keeps only TABLE_SCHEMA and renames
		/// the table to "Schemas".
		/// </summary>
		DataTable GetSchemas(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry(TraceGetSchemas);
			
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions(DB2MetaDataCollectionNames.Schemas); 
			}

			DataTable schemaTable;

			// The fourth slot stays null, so no table-type filter is sent. The empty strings pass
			// through the Handle* methods unchanged, since uppercasing "" gives "".
			string[] LocalRestrictionValues = new String[4];
			LocalRestrictionValues[0] = "" ;	// catalog
			LocalRestrictionValues[1] = "%";	// all schemas
			LocalRestrictionValues[2] = "";     // table name
			
			schemaTable = GetTables(LocalRestrictionValues);

			schemaTable.TableName = "Schemas";

			// After these four removals only the schema column is left.
			schemaTable.Columns.Remove(DB2MetaDataColumnNames.TableCatalog);		
			schemaTable.Columns.Remove(DB2MetaDataColumnNames.TableName);
			schemaTable.Columns.Remove(DB2MetaDataColumnNames.TableType);
			schemaTable.Columns.Remove(DB2MetaDataColumnNames.Remarks);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetSchemas, 0, 0ul);					
			
			return schemaTable;
		}

		/// <summary>
		/// Mirrors GetSchemas with catalog "%" and empty schema and table, then keeps only the
		/// catalog column. HandleCatalogRestriction passes "%" through unless it equals the
		/// connection's Database name.
		/// </summary>
		DataTable GetCatalogs(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry(TraceGetCatalogs);
			
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions("Catalogs"); 
			}

			DataTable catalogTable;

			string[] LocalRestrictionValues = new String[4];
			LocalRestrictionValues[0] = "%" ;	// all catalogs
			LocalRestrictionValues[1] = "" ;	// schema 
			LocalRestrictionValues[2] = "";     // table name
			
			catalogTable = GetTables(LocalRestrictionValues);

			catalogTable.TableName = "Catalogs";

			catalogTable.Columns.Remove(DB2MetaDataColumnNames.TableSchema);		
			catalogTable.Columns.Remove(DB2MetaDataColumnNames.TableName);
			catalogTable.Columns.Remove(DB2MetaDataColumnNames.TableType);
			catalogTable.Columns.Remove(DB2MetaDataColumnNames.Remarks);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetCatalogs, 0, 0ul);					

			return catalogTable;
		}

		/// <summary>
		/// Unlike the column pattern, schema and table are sent exactly as given: nothing is
		/// uppercased, and null stays null rather than becoming "%". Their restriction defaults are
		/// null to match. The result columns keep the names the procedure returns.
		/// </summary>
		DataTable GetColumnPrivileges(string[] restrictionValues)
		{

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetColumnPrivileges, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLCOLPRIVILEGES(?,?,?,?,?)");
			
			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.ColumnPrivileges, restrictionValues);

			string catalogString = HandleCatalogRestriction(restrictions[0]);

			cmd.Parameters.Add(new DB2Parameter("catalog", catalogString));
			cmd.Parameters.Add(new DB2Parameter("schema", restrictions[1]));
			cmd.Parameters.Add(new DB2Parameter("tablename", restrictions[2]));
			cmd.Parameters.Add(new DB2Parameter("columnPattern", HandleDefaultValue(restrictions[3])));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.ColumnPrivileges);
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetColumnPrivileges, 0, 0ul);

			return table;
		}

		/// <summary>
		/// Schema and table both go through HandleDefaultValue, not HandleSchemaRestriction. A
		/// quoted schema therefore loses its quotes here, and null becomes "%". The result columns
		/// are not renamed.
		/// </summary>
		DataTable GetTablePrivileges(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetTablePrivileges, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLTABLEPRIVILEGES(?,?,?,?)");
			
			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.TablePrivileges, restrictionValues);

			string catalogString = HandleCatalogRestriction(restrictions[0]);

			cmd.Parameters.Add(new DB2Parameter("catalog", catalogString));
			cmd.Parameters.Add(new DB2Parameter("schema", HandleDefaultValue(restrictions[1])));
			cmd.Parameters.Add(new DB2Parameter("tablePattern", HandleDefaultValue(restrictions[2])));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.TablePrivileges);
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetTablePrivileges, 0, 0ul);

			return table;
		}

		/// <summary>
		/// The table name is sent unchanged. When a table is given without a schema,
		/// SetDefaultSchema uses the connection's user id uppercased, e.g. {null, null, "EMP"} with
		/// user "appuser" sends schema "APPUSER".
		/// </summary>
		DataTable GetPrimaryKeys(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetPrimaryKeys, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLPRIMARYKEYS(?,?,?,?)");
			
			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.PrimaryKeys, restrictionValues);

			string catalogString = HandleCatalogRestriction(restrictions[0]);

			// Writes the default straight into the padded array through ref, so the parameter
			// below reads the updated schema.
			SetDefaultSchema(ref restrictions[1], restrictions[2]);

			cmd.Parameters.Add(new DB2Parameter("catalog", catalogString));
			cmd.Parameters.Add(new DB2Parameter("schema", restrictions[1]));
			cmd.Parameters.Add(new DB2Parameter("tableName", restrictions[2]));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.PrimaryKeys);

			table.Columns["TABLE_CAT"].ColumnName = DB2MetaDataColumnNames.TableCatalog;
			table.Columns["TABLE_SCHEM"].ColumnName = DB2MetaDataColumnNames.TableSchema;
			table.Columns["TABLE_NAME"].ColumnName = DB2MetaDataColumnNames.TableName;

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetPrimaryKeys, 0, 0ul);

			return table;
		}

		/// <summary>
		/// Restrictions 0 to 2 describe the primary-key table and 3 to 5 the foreign-key table.
		/// Each side gets its own catalog handling and its own default schema, applied only when
		/// that side names a table.
		/// </summary>
		DataTable GetForeignKeys(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetForeignKeys, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLFOREIGNKEYS(?,?,?,?,?,?,?)");

			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.ForeignKeys, restrictionValues);

			string PKCatalogString = HandleCatalogRestriction(restrictions[0]);
			string FKCatalogString = HandleCatalogRestriction(restrictions[3]);

			SetDefaultSchema(ref restrictions[1], restrictions[2]);
			SetDefaultSchema(ref restrictions[4], restrictions[5]);

			cmd.Parameters.Add(new DB2Parameter("PKcatalog", PKCatalogString));
			cmd.Parameters.Add(new DB2Parameter("PKschema", restrictions[1]));
			cmd.Parameters.Add(new DB2Parameter("PKtableName", restrictions[2]));
			cmd.Parameters.Add(new DB2Parameter("FKcatalog", FKCatalogString));
			cmd.Parameters.Add(new DB2Parameter("FKschema", restrictions[4]));
			cmd.Parameters.Add(new DB2Parameter("FKtableName", restrictions[5]));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.ForeignKeys);

			// Only the catalog and schema columns of both sides are renamed; the table name
			// columns keep the procedure's names.
			table.Columns["PKTABLE_CAT"].ColumnName = "PKTABLE_CATALOG";
			table.Columns["PKTABLE_SCHEM"].ColumnName = "PKTABLE_SCHEMA";
			table.Columns["FKTABLE_CAT"].ColumnName = "FKTABLE_CATALOG";
			table.Columns["FKTABLE_SCHEM"].ColumnName = "FKTABLE_SCHEMA";

			// UNIQUE_OR_PRIMARY is removed only if present, so a result without it does not throw,
			// unlike the unconditional renames.
			if (table.Columns.IndexOf("UNIQUE_OR_PRIMARY") != -1)
				table.Columns.Remove("UNIQUE_OR_PRIMARY") ;

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetForeignKeys, 0, 0ul);

			return table;
		}

		/// <summary>
		/// Restrictions 3 and 4 are not patterns but flags, and they are turned into two integer
		/// arguments below.
		/// </summary>
		DataTable GetIndexes(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetIndexes, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLSTATISTICS(?,?,?,?,?,?)");

			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.Indexes, restrictionValues);

			string catalogString = HandleCatalogRestriction(restrictions[0]);

			SetDefaultSchema(ref restrictions[1], restrictions[2]);

			cmd.Parameters.Add(new DB2Parameter("catalog", catalogString));
			cmd.Parameters.Add(new DB2Parameter("schema", restrictions[1]));
			cmd.Parameters.Add(new DB2Parameter("table", restrictions[2]));

			// Both flags start at 1. IsUnique becomes 0 only when restriction 3 equals "true", and
			// IsApproximate becomes 0 only when restriction 4 equals "false", case ignored. So
			// {null, "S", "T", "TRUE"} sends 0 and 1, and any other text leaves 1.
			int YES=0;
			int UNIQUE=1;			
			int IsUnique = UNIQUE;

			int NO=0;
			int QUICK=1;
			int IsApproximate = QUICK;

			if(restrictions[3] != null && string.Compare(restrictions[3], "true", true) == 0)
				IsUnique = YES;
			
			if(restrictions[4] != null && string.Compare(restrictions[4], "false", true) == 0)
				IsApproximate = NO;
			
			cmd.Parameters.Add(new DB2Parameter("IsUnique", IsUnique));
			cmd.Parameters.Add(new DB2Parameter("IsApproximate", IsApproximate));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));

			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.Indexes);
			table.Columns["TABLE_CAT"].ColumnName = DB2MetaDataColumnNames.TableCatalog;
			table.Columns["TABLE_SCHEM"].ColumnName = DB2MetaDataColumnNames.TableSchema;
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetIndexes, 0, 0ul);
			return table;
		}

		/// <summary>
		/// Sends the type code 0 held in datatype, then reshapes the result: it drops two columns,
		/// renames the type columns and adds provider and framework type names per row through
		/// TypeMap.
		/// </summary>
		DataTable GetDataTypes(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry(TraceGetDataTypes);
			
			if (restrictionValues != null)
			{
				if (restrictionValues.Length > 0)
					HandleTooManyRestrictions("DataTypes"); 
			}
			
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLGETTYPEINFO(?,?)");
			int datatype = 0;
			cmd.Parameters.Add(new DB2Parameter("datatype", datatype));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));
			DataTable table = GetDataTableForCommand(ref cmd, "DataTypes");
			table.Columns.Remove("SQL_DATETIME_SUB");
			table.Columns.Remove("SQL_DATA_TYPE");
			// The renames must come before the IndexOf lookups below, which search for the new
			// name "SQL_TYPE".
			table.Columns["DATA_TYPE"].ColumnName = "SQL_TYPE";
			table.Columns["TYPE_NAME"].ColumnName = "SQL_TYPE_NAME";
			table.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
			table.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
			table.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));						
			int iProviderType = table.Columns.IndexOf("PROVIDER_TYPE");
			int iProviderTypeName = table.Columns.IndexOf("PROVIDER_TYPE_NAME");
			int iSqlType = table.Columns.IndexOf("SQL_TYPE");
			int iFrameworkType = table.Columns.IndexOf("FRAMEWORK_TYPE");
			foreach(DataRow row in table.Rows)
			{
				short sqlType;
				DB232.SQL_TYPE sqlTypeName;
				TypeMap map;
				
				sqlType = (short)row[iSqlType];
				try
				{
					sqlTypeName = (DB232.SQL_TYPE)sqlType;
					map = TypeMap.FromSqlType(sqlTypeName, _connection);
					row[iProviderType] = (int)map._db2Type;
					row[iProviderTypeName] = map._db2Type.ToString();
					// FRAMEWORK_TYPE holds the full .NET type name of the mapped type. Rows whose
					// SQL type TypeMap rejects keep DBNull in all three added columns.
					row[iFrameworkType] = map._type.FullName;
				}
				catch(ArgumentException e)
				{
					if(DB2Trace.IsTraceOn())
						DB2Trace.PDData1(TraceGetDataTypes, TraceException, TraceString, 0, e.ToString());
				}
			}
			table.AcceptChanges();
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetDataTypes, 0, 0ul);

			return table;
		}

		/// <summary>
		/// Lists procedures through SQLPROCEDURES with the usual catalog, schema and name handling.
		/// It adds PROCEDURE_TYPE_NAME, derived per row from the numeric PROCEDURE_TYPE column.
		/// </summary>
		DataTable GetProcedures(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetProcedures, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLPROCEDURES(?,?,?,?)");

			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.Procedures, restrictionValues);

			cmd.Parameters.Add(new DB2Parameter("catalog", HandleCatalogRestriction(restrictions[0])));
			cmd.Parameters.Add(new DB2Parameter("schema", HandleSchemaRestriction(restrictions[1])));
			cmd.Parameters.Add(new DB2Parameter("procname", HandleDefaultValue(restrictions[2])));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));
			DataTable table = GetDataTableForCommand(ref cmd, DB2MetaDataCollectionNames.Procedures);
			table.Columns["PROCEDURE_CAT"].ColumnName = "PROCEDURE_CATALOG";
			table.Columns["PROCEDURE_SCHEM"].ColumnName = "PROCEDURE_SCHEMA";
			table.Columns.Add(new DataColumn("PROCEDURE_TYPE_NAME", typeof(string)));
			int iProcedureTypeName = table.Columns.IndexOf("PROCEDURE_TYPE_NAME");
			int iProcedureType = table.Columns.IndexOf("PROCEDURE_TYPE");
			foreach(DataRow row in table.Rows)
			{
				if (row[iProcedureType]!=null)
				{
					// 1 maps to SQL_PT_PROCEDURE and 2 to SQL_PT_FUNCTION; any other Int16 value,
					// such as 0, becomes SQL_PT_UNKNOWN.
					switch((short)row[iProcedureType])
					{
						case 1:
							row[iProcedureTypeName] = "SQL_PT_PROCEDURE";
							break;
						case 2:
							row[iProcedureTypeName] = "SQL_PT_FUNCTION";
							break;
						default:
							row[iProcedureTypeName] = "SQL_PT_UNKNOWN";
							break;
					}

				}
			}
			// NUM_INOUT_PARAMS is dropped only when the procedure returns it.
			if (table.Columns.IndexOf("NUM_INOUT_PARAMS") != -1)
				table.Columns.Remove("NUM_INOUT_PARAMS");
			table.AcceptChanges();

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetProcedures, 0, 0ul);

			return table;
		}

		/// <summary>
		/// Uses the procedure-columns fill, which types DATA_TYPE and three other columns as Int16
		/// and ORDINAL_POSITION as Int32. The (short) casts below depend on that typing.
		/// </summary>
		DataTable GetProcedureParameters(string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetProcParams, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			DB2Command cmd = SetupCommandObject("CALL SYSIBM.SQLPROCEDURECOLS(?,?,?,?,?)");

			string[] restrictions = ValidateRestrictions(DB2MetaDataCollectionNames.ProcedureParameters, restrictionValues);

			cmd.Parameters.Add(new DB2Parameter("catalog", HandleCatalogRestriction(restrictions[0])));
			cmd.Parameters.Add(new DB2Parameter("schema", HandleSchemaRestriction(restrictions[1])));
			cmd.Parameters.Add(new DB2Parameter("procname", HandleDefaultValue(restrictions[2])));
			cmd.Parameters.Add(new DB2Parameter("parm_name", HandleDefaultValue(restrictions[3])));
			cmd.Parameters.Add(new DB2Parameter("options", SchemaProcOptions));
			DataTable table = GetDataTableForProcedureColumns(ref cmd, DB2MetaDataCollectionNames.ProcedureParameters);
			// Removals and renames come before the IndexOf lookups, which look up "SQL_TYPE" by
			// its new name.
			table.Columns.Remove("SQL_DATETIME_SUB");
			table.Columns.Remove("BUFFER_LENGTH");
			table.Columns.Remove("SQL_DATA_TYPE");
			table.Columns["DATA_TYPE"].ColumnName = "SQL_TYPE";
			table.Columns["TYPE_NAME"].ColumnName = "SQL_TYPE_NAME";
			table.Columns["PROCEDURE_CAT"].ColumnName = "PROCEDURE_CATALOG";
			table.Columns["PROCEDURE_SCHEM"].ColumnName = "PROCEDURE_SCHEMA";
			table.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
			table.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
			table.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));
			table.Columns.Add(new DataColumn("COLUMN_TYPE_NAME", typeof(string)));
			int iProviderType = table.Columns.IndexOf("PROVIDER_TYPE");
			int iProviderTypeName = table.Columns.IndexOf("PROVIDER_TYPE_NAME");
			int iFrameworkType = table.Columns.IndexOf("FRAMEWORK_TYPE");
			int iColumnType = table.Columns.IndexOf("COLUMN_TYPE");
			int iColumnTypeName = table.Columns.IndexOf("COLUMN_TYPE_NAME");
			int iSqlType = table.Columns.IndexOf("SQL_TYPE");
			foreach(DataRow row in table.Rows)
			{
				short sqlType;
				DB232.SQL_TYPE sqlTypeName;
				TypeMap map;
				
				sqlType = (short)row[iSqlType];
				try
				{
					sqlTypeName = (DB232.SQL_TYPE)sqlType;
					map = TypeMap.FromSqlType(sqlTypeName, _connection);
					row[iProviderType] = (int)map._db2Type;
					row[iProviderTypeName] = map._db2Type.ToString();
					row[iFrameworkType] = map._type.FullName;
				}
				catch(ArgumentException e)
				{
					if(DB2Trace.IsTraceOn())
						DB2Trace.PDData1(TraceGetProcParams, TraceException, TraceString, 0, e.ToString());
				}
				// Runs even when the type mapping above failed. 1 maps to input, 2 to
				// input/output, 3 to result column, 4 to output and 5 to return value; anything
				// else becomes SQL_PARAM_TYPE_UNKNOWN.
				switch((short)row[iColumnType])
				{
					case 1:
						row[iColumnTypeName] = "SQL_PARAM_INPUT";
						break;
					case 2:
						row[iColumnTypeName] = "SQL_PARAM_INPUT_OUTPUT";
						break;
					case 3:
						row[iColumnTypeName] = "SQL_RESULT_COL";
						break;
					case 4:
						row[iColumnTypeName] = "SQL_PARAM_OUTPUT";
						break;
					case 5:
						row[iColumnTypeName] = "SQL_RETURN_VALUE";
						break;
					default:
						row[iColumnTypeName] = "SQL_PARAM_TYPE_UNKNOWN";
						break;
				}
			}
			table.AcceptChanges();

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetProcParams, 0, 0ul);
			return table;
		}

		/// <summary>
		/// Runs the prepared command for a single result set and copies it into a new table named
		/// tableName. The fill closes the reader, so no reader stays open on the shared command
		/// after this returns.
		/// </summary>
		DataTable GetDataTableForCommand(ref DB2Command cmd, string tableName)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetDataTableForCmd, TraceString, 0, tableName);
			
			DataTable table = new DataTable(tableName);
			DB2DataReader reader = cmd.ExecuteReaderObject(CommandBehavior.SingleResult, "ExecuteReader");
			FillDataTableFromDataReader(ref table, reader);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetDataTableForCmd, 0, 0ul);
			return table;
		}

		/// <summary>
		/// Same as GetDataTableForCommand, except the fill forces integer types on the numeric
		/// procedure-column fields.
		/// </summary>
		DataTable GetDataTableForProcedureColumns(ref DB2Command cmd, string tableName)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceGetDataTableForProcColumns, TraceString, 0, tableName);
			
			DataTable table = new DataTable(tableName);
			DB2DataReader reader = cmd.ExecuteReaderObject(CommandBehavior.SingleResult, "ExecuteReader");
			FillDataTableFromDataReaderForProcedureColumns(ref table, reader);

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceGetDataTableForProcColumns, 0, 0ul);
			return table;
		}

		/// <summary>
		/// Creates one column per schema-table row in reader order, then copies every row by field
		/// index. The columns named in the switch get fixed Int16 or Int32 types instead of the
		/// reader's reported type.
		/// </summary>
		int FillDataTableFromDataReaderForProcedureColumns(ref DataTable table, DB2DataReader reader)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry(TraceFillDataTableFromDataReaderForProcedureColumns);
			
			// The count starts at -1 and rises once per row, so it returns the row count minus
			// one: no rows give -1, three rows give 2. The shown caller ignores it.
			Int32 cnt=-1;

			try 
			{
				DataColumnCollection columns = table.Columns;
				DataTable schemaTable = reader.GetSchemaTable();
				foreach(DataRow schemaRow in schemaTable.Rows) 
				{
					switch(schemaRow["ColumnName"] as String) 
					{
						case "DATA_TYPE":
						case "DECIMAL_DIGITS":
						case "NUM_PREC_RADIX":
						case "SQL_DATETIME_SUB":
							columns.Add(new DataColumn(schemaRow["ColumnName"] as String, typeof(Int16)));
							break;
						case "ORDINAL_POSITION":
							columns.Add(new DataColumn(schemaRow["ColumnName"] as String, typeof(Int32)));
							break;
						default:
							columns.Add(new DataColumn(schemaRow["ColumnName"] as String, schemaRow["DataType"] as System.Type));
							break;
					}
				}

				while (reader.Read())
				{
					DataRow row = table.NewRow();
					// Copying by index works because the columns were added in the schema table's
					// order, which is the reader's field order.
					for(int i=0; i<reader.FieldCount; i++)
						row[i] = reader.GetValue(i);
					table.Rows.Add(row);
					row.AcceptChanges();
					cnt++;
				}
				table.AcceptChanges();
			}
			finally 
			{
				// The reader is closed even if building the columns or rows throws.
				reader.Close();
			}

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceFillDataTableFromDataReaderForProcedureColumns, 0, 0ul);
			return cnt;
		}
		/// <summary>
		/// Generic fill: each column takes the name and .NET type reported by the reader's schema
		/// table, and each row is copied field by field. Returns rows minus one, as in the
		/// procedure-columns variant.
		/// </summary>
		int FillDataTableFromDataReader(ref DataTable table, DB2DataReader reader)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry(TraceFillDataTableFromDataReader);
			
			Int32 cnt=-1;

			try 
			{
				DataColumnCollection columns = table.Columns;
				DataTable schemaTable = reader.GetSchemaTable();
				foreach(DataRow schemaRow in schemaTable.Rows) 
					columns.Add(new DataColumn(schemaRow["ColumnName"] as String, schemaRow["DataType"] as System.Type));


				while (reader.Read())
				{
					DataRow row = table.NewRow();
					for(int i=0; i<reader.FieldCount; i++)
						row[i] = reader.GetValue(i);
					table.Rows.Add(row);
					row.AcceptChanges();
					cnt++;
				}
				table.AcceptChanges();
			}
			finally 
			{
				reader.Close();
			}
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit1(TraceFillDataTableFromDataReader, 0, 0ul, TraceInt, 0, (object)cnt);			
			return cnt;
		}

		/// <summary>
		/// Runs the connection's state check, then resets the shared command to the given CALL
		/// text. It returns the same _cmd each time, so parameters added by an earlier query are
		/// gone.
		/// </summary>
		DB2Command SetupCommandObject(string callSql)
		{			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceSetupCmdObj, TraceString, 0, callSql);			

			_connection.CheckState("SetupCommandObject"); 

			// reset parameters, CommandType and CommandText
			_cmd.Parameters.Clear();			
			_cmd.CommandType = CommandType.Text;
			_cmd.CommandText = callSql;
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit(TraceSetupCmdObj, 0, 0ul);
			return _cmd;
		}

		/// <summary>
		/// Never returns normally: it always throws the too-many-restrictions exception. The
		/// finally block records the exit trace before the exception leaves.
		/// </summary>
		void HandleTooManyRestrictions(string collectionName)
		{		
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceHandleTooManyRestrictions, TraceString, 0, collectionName);

			try	{throw ADP.DB2MetaDataFactory_TooManyRestrictions(collectionName); }
			finally
			{			
				if(DB2Trace.IsTraceOn())
					DB2Trace.PDExit(TraceHandleTooManyRestrictions, 0, 0ul);					
			}
		}

		/// <summary>
		/// Returns null for a null catalog, and also for one equal to the connection's Database
		/// name (case-sensitive) unless the server is DB2_400. Otherwise a value starting with a
		/// double quote is kept as is, quotes included, and anything else is uppercased. Example
		/// with Database "SAMPLE": on DB2_UW "SAMPLE" gives null, while "sample" gives "SAMPLE".
		/// </summary>
		string HandleCatalogRestriction(string catalogPattern)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceHandleCatalogRev, TraceString, 0, catalogPattern);
			
			String result;

			if (catalogPattern == null ||
				(catalogPattern == _connection.Database &&
				_connection.eServerType != DB2ServerTypes.DB2_400) )
			{
				result			= null;
			}
			else
			{
            
				if (catalogPattern.StartsWith("\""))
					result = catalogPattern;
				else
					result = catalogPattern.ToUpper();
			}
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit1(TraceHandleCatalogRev, 0, 0ul, TraceString, 0, result);
			return result;
		}

		/// <summary>
		/// Null becomes "%" to match every schema. A value starting with a double quote is kept
		/// unchanged, quotes included, unlike HandleDefaultValue, which strips them. Anything else
		/// is uppercased, e.g. "hr" becomes "HR".
		/// </summary>
		string HandleSchemaRestriction(string schemaPattern)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceHandleSchemaRev, TraceString, 0, schemaPattern);
			String result;
			
			if (schemaPattern != null)
			{
				if (schemaPattern.StartsWith("\""))
					result= schemaPattern;
				else
					result= schemaPattern.ToUpper();
			}
			else
				result = "%";
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit1(TraceHandleSchemaRev, 0, 0ul, TraceString, 0, result);
			return result;
		}

		/// <summary>
		/// Null becomes "%". A value both starting and ending with a double quote loses the two
		/// quotes and keeps its case. Anything else is uppercased, e.g. "\"Emp\"" gives "Emp" and
		/// "emp" gives "EMP".
		/// </summary>
		string HandleDefaultValue(string restrictValue)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceHandleDefaultValue, TraceString, 0, restrictValue);
			string result;
			
			if (restrictValue == null)
				result = "%";
			else if (restrictValue.StartsWith("\"") && restrictValue.EndsWith("\""))
			{
				// remove the leading and trailing matching quotes
				result = restrictValue.Substring(1,restrictValue.Length-2);
			}
			else 
				result = restrictValue.ToUpper();

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit1(TraceHandleDefaultValue, 0, 0ul, TraceString, 0, result);
			return result;
		}

		/// <summary>
		/// Returns a new array sized to the collection's restriction count, with the caller's
		/// values copied to the front and nulls after them. Example for Tables (count 4): {"", "S"}
		/// gives {"", "S", null, null}. A null or empty input gives all nulls.
		/// </summary>
		string[] ValidateRestrictions(string collectionName, string[] restrictionValues)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry2(TraceValidateRestrictions, TraceString, 0, collectionName, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(restrictionValues));
			
			// Unboxes the count from the hash; each caller passes a DB2MetaDataCollectionNames
			// constant that GetRestrictions stored.
			int numberOfRestrictions = (int) _RestrictionsHash[collectionName];
			string[] newRestrictionValues;

			newRestrictionValues = new String[numberOfRestrictions];
			for(int i=0; i < newRestrictionValues.Length; i++)
				newRestrictionValues[i] = null;

			if (restrictionValues == null || restrictionValues.Length == 0)
				{}
			else
			{
				// The length check comes before the copy; HandleTooManyRestrictions throws, so the
				// loop never writes past the padded array.
				if (restrictionValues.Length > numberOfRestrictions)
					HandleTooManyRestrictions(collectionName);

				for (int i=0; i < restrictionValues.Length; i++)
				{
					newRestrictionValues[i] = restrictionValues[i];
				}
			}
			
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit1(TraceValidateRestrictions, 0, 0ul, TraceString, 0, DB2ConnPool.DumpObjectArrayAsString(newRestrictionValues));
			return newRestrictionValues;
		}

		void VerifyIsOrdinaryValue(string val, string collectionName, string restrictionName)
		{
		}

		/// <summary>
		/// Turns a comma-separated list into single-quoted, uppercased items. For example,
		/// "table,view" gives 'TABLE','VIEW', and with bOpt the whole list is also wrapped in
		/// double quotes for use inside the options string. A list wrapped in double quotes is
		/// unwrapped first, and null is returned unchanged.
		/// </summary>
		string FixUpRestrictionValueList(string keywordList, Boolean bOpt)
		{
			if(DB2Trace.IsTraceOn())
				DB2Trace.PDEntry1(TraceFixUpRestrictionValueList, TraceString, 0, keywordList);			
			string result = keywordList;

			if(null != keywordList)
			{
				// Only the whole list is trimmed, not its items, so spaces after commas end up
				// inside the item quotes.
				keywordList = keywordList.Trim().ToUpper();
				if (keywordList.StartsWith("\"") && keywordList.EndsWith("\""))
				{
					// remove the leading and trailing matching quotes
					keywordList = keywordList.Substring(1,keywordList.Length-2);
				}

				string[] strList    = keywordList.Split(',');
				StringBuilder sb = new StringBuilder();

				if(bOpt)
					sb.Append("\"");

				for(int i = 0; i < strList.Length; i++ )
				{
					// Items already starting with a single quote are kept, so "'T',v" gives
					// 'T','V'.
					if (strList[i].StartsWith("'"))
						sb.Append(strList[i]);
					else
						sb.Append("'" + strList[i] + "'");

					if (i + 1 < strList.Length)
						sb.Append(',');
				}
				if(bOpt)
					sb.Append("\"");

				result = sb.ToString();
			}

			if(DB2Trace.IsTraceOn())
				DB2Trace.PDExit1(TraceFixUpRestrictionValueList, 0, 0ul, TraceString, 0, result);			

			return result;
		}

		/// <summary>
		/// Fills in the uppercased connection user id as the schema, but only when a non-empty
		/// table name is given and the schema is null or empty. Otherwise the schema is left as
		/// passed.
		/// </summary>
		void SetDefaultSchema(ref string schema, string tableName)
		{
			if(null != tableName && 0 != tableName.Length)
				if(null == schema || 0 == schema.Length)
					schema = _connection.UserId.ToUpper();
		}

		/// <summary>
		/// Wraps a keyword in single quotes unless it already starts with one or is fully wrapped
		/// in double quotes, e.g. ABC gives 'ABC'. Its callers only pass non-null values.
		/// </summary>
		string SingleQuoteKeyWord(string keyword)
		{
			if (keyword.StartsWith("'"))
				return keyword;
			else if (keyword.StartsWith("\"") && keyword.EndsWith("\""))
				return keyword;

			return "'" + keyword + "'";
		}
	}
}
