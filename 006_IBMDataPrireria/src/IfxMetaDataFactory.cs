/*
 * Builds the ADO.NET schema collections for one IfxConnection. GetSchema matches the requested
 * collection name without regard to case and hands it to a builder, taking the Uci builder when
 * the connection's _bIsU2ServerType setting is true. Builders that query the server first pad and
 * case-adjust the caller's restriction array. They then load SQL text or a catalog procedure call
 * into the one shared command, run it and copy the reader into a DataTable, which they reshape by
 * renaming, adding and dropping columns. The constructor must fill the restriction-count table
 * first, since ValidateRestrictions and GetMetaDataCollections read it. The restrictions table,
 * the collections table and the procedure options string are each built once per instance and then
 * reused.
 */
namespace IBM.Data.Prireria
{
  using System;
  using System.Collections;
  using System.Data;
  using System.Data.Common;
  using System.Runtime.InteropServices;
  using System.Text;
  using IBM.Data.Prireria;

  /// <summary>
  /// Holds per-instance caches and a single command that every query reuses. A builder's reader
  /// must be fully read and closed before the next SetupCommandObject call replaces that command's
  /// text and parameters; the two fill helpers close it in a finally block.
  /// </summary>
  internal sealed class IfxMetaDataFactory
  {
    //
    // PRIVATELY SCOPED MEMBER VARIABLES
    //

    private IfxCommand     _cmd = null;
    /// <summary>
    /// The source of server type, server version, database name, user id and connection settings.
    /// These shape every query, every options string and the case rules applied to restriction
    /// values.
    /// </summary>
    private IfxConnection  _connection = null;
    /// <summary>
    /// Filled by the first GetMetaDataCollections call and returned as-is afterwards. Callers
    /// therefore share one DataTable object, and any edit a caller makes to it is seen by every
    /// later caller.
    /// </summary>
    private DataTable      _metaDataCollectionsTableCache = null;
    /// <summary>
    /// Assigned only after GetRestrictions has added every key to _RestrictionsHash. While it is
    /// non-null, GetRestrictions returns it at once and never calls Add again; a second Add of the
    /// same key would throw ArgumentException.
    /// </summary>
    private DataTable      _RestrictionsTableCache = null;
    /// <summary>
    /// Maps each collection name to the largest number of restriction values it accepts: Tables to
    /// 4, ForeignKeys to 6, and each collection without restrictions to 0. ValidateRestrictions
    /// sizes its padded array from this number, and GetMetaDataCollections publishes it as
    /// NumberOfRestrictions.
    /// </summary>
    private Hashtable      _RestrictionsHash = null;

    /// <summary>
    /// Stays null until the SchemaProcOptions getter first runs. After that the built string is
    /// reused as is, so it reflects the connection settings as they were at that first read.
    /// </summary>
    private String _schemaProcOptions = null;

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/constructor[@name='IfxMetaDataFactory']/overload[@name='IfxMetaDataFactory(IfxConnection)']/*" />
    internal IfxMetaDataFactory (IfxConnection connection)
    {
      // trace entry
      bool  tron = IfxTrace.IsTraceOn();
      // Most methods here follow one pattern: read the trace switch once, write an entry record,
      // and write an exit record carrying traceId before returning. In the constructor traceId is
      // never changed from 0.
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.CTOR);
      }

      _connection = connection;
      
      // The one command that the whole factory uses is created here. SetupCommandObject resets its
      // text and parameters for each query instead of creating a new command.
      _cmd = _connection.CreateCommand();
      
      // Must exist before the GetRestrictions call below, which fills it.
      _RestrictionsHash = new Hashtable();

      // Called with no restrictions only to fill _RestrictionsHash and cache the restrictions
      // table. ValidateRestrictions casts the hash lookup straight to int, so skipping this step
      // would make every restricted collection call fail on the missing entry.
      GetRestrictions(null);

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.CTOR, 0, traceId);
      }
    } // end IfxMetaDataFactory()


    #region INTERNAL PROPERTIES

      /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/property[@name='schemaProcOptions']/name" />
    internal String SchemaProcOptions
    {
      // Builds, on first read, the options string passed as the last argument of each SYSIBM
      // catalog procedure call. Each part has the form KEY=value followed by a semicolon, and
      // parts are simply concatenated.
      get
      {
        // trace
        bool  tron = IfxTrace.IsTraceOn();
        ulong traceId = 0;

        if (tron)
        {
          IfxTrace.PDEntry(IFX_TRACE.GET_SCHEMAPROCOPTIONS);
        }

        // lazy load/open the connection
        if (_schemaProcOptions == null)
        {
          if (tron)
          {
            // traceId gets a flag only on this building path, so the exit trace distinguishes a
            // freshly built string from a cached one.
            traceId |= IFX_TRACE_FLAGS.FLOW_SECONDARY;
          }

          // Each optional keyword below is appended only when its setting is present. String
          // settings count as present when they are non-null, and integer settings when they
          // differ from -99999, the value these checks treat as unset.
          IfxConnPool.IfxConnSettings connSettings = _connection._connSettings;

          StringBuilder options = new StringBuilder();
          // These three keywords are always written first, so the shortest possible result is
          // exactly this text. SUPPORTEDNEWTYPES is added next only for Ifx_UW or Ifx_390 servers
          // whose major version is 9 or higher.
          options.Append("DATATYPE='ODBC';RETCAT=1;REPORTUDTS=0;");
          // BLOB and CLOB columns as type "IBM.Data.Prireria.IfxBlob" and "IBM.Data.Prireria.IfxClob"
          if((this._connection.eServerType == IfxServerTypes.Ifx_UW
            || this._connection.eServerType == IfxServerTypes.Ifx_390)
            && this._connection.ServerMajorVersion >= 9)
            options.Append("SUPPORTEDNEWTYPES=XML,DECFLOAT;");

          // Set the keywords in the call sp
          if (connSettings._kwCLISchema != null)
          {
            // SingleQuoteKeyWord leaves values that already start with a single quote, or are
            // wrapped in double quotes, as they are, and wraps all others in single quotes without
            // a case change. For example, a CLI schema setting of abc gives CLISCHEMA='abc';.
            options.Append("CLISCHEMA=" + SingleQuoteKeyWord(connSettings._kwCLISchema) + ";");
          }

          if (connSettings._kwDbName != null)
          {
            options.Append("DBNAME=" + SingleQuoteKeyWord(connSettings._kwDbName) + ";");
          }

          if (connSettings._kwSchemaList != null)
          {
            options.Append("SCHEMALIST=");
            // List settings go through FixUpRestrictionValueList with bOpt true. A schema list of
            // a,b becomes SCHEMALIST="'A','B'";, with the items uppercased, each single-quoted,
            // and the whole list wrapped in double quotes.
            options.Append(FixUpRestrictionValueList(connSettings._kwSchemaList, true));
            options.Append(";");
          }
          
          if (connSettings._kwSysSchema != null)
          {
            options.Append("SYSSCHEMA=" + SingleQuoteKeyWord(connSettings._kwSysSchema) + ";");
          }

          if (connSettings._kwTableType != null)
          {
            options.Append("TABLETYPE=");
            options.Append(FixUpRestrictionValueList(connSettings._kwTableType, true));
            options.Append(";");
          }
          
          // Integer keywords are written with default int formatting, for example CONVERTTOLONG=1;
          // when that setting is 1.
          if (connSettings._kwConvertToLong != -99999)
          {
            options.Append("CONVERTTOLONG=" + connSettings._kwConvertToLong + ";");
          }

          if (connSettings._kwGraphic != -99999)
          {
            options.Append("GRAPHIC=" + connSettings._kwGraphic + ";");
          }
          
          if (connSettings._kwMapDate != -99999)
          {
            options.Append("MAPDATE=" + connSettings._kwMapDate + ";");
          }

          if (connSettings._kwMapTime != -99999)
          {
            options.Append("MAPTIME=" + connSettings._kwMapTime + ";");
          }

          if (connSettings._kwMapTimeStamp != -99999)
          {
            options.Append("MAPTIMESTAMP=" + connSettings._kwMapTimeStamp + ";");
          }
          
          // Assigned only once per instance. With nothing but a DBNAME of test set, on a server
          // that gets no SUPPORTEDNEWTYPES part, the result is
          // DATATYPE='ODBC';RETCAT=1;REPORTUDTS=0;DBNAME='test';.
          _schemaProcOptions = options.ToString();
        } // end if (_schemaProcOptions == null)

        if (tron)
        {
          IfxTrace.PDExit(IFX_TRACE.GET_SCHEMAPROCOPTIONS, null, 0, traceId, IFX_TRACE_DATATYPES.IFXSTRING, 0, _schemaProcOptions);
        }

        return _schemaProcOptions;
      }
    }
    #endregion INTERNAL PROPERTIES
    

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetSchema']/overload[@name='GetSchema(String,String[])']/*" />
    internal DataTable GetSchema (String collectionName, String[] restrictionValues)
    {      
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_SCHEMA, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, collectionName,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Stays null if a builder throws, and the finally block below then traces that null table.
      DataTable   dataTable = null;

      try
      {
        // Every test passes ignoreCase true, so for example tables and TABLES both reach the
        // Tables branch.
        if (String.Compare(collectionName, IfxMetaDataCollectionNames.MetaDataCollections, true) == 0)
        {
          dataTable = GetMetaDataCollections(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.DataSourceInformation, true) == 0)
        {
          dataTable = GetDataSourceInformation(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.DataTypes, true) == 0)
        {
          // When _bIsU2ServerType is true the Uci builder runs; it queries U2 catalogs or returns
          // fixed layouts instead of calling SYSIBM procedures. The four collections built without
          // any server query, namely MetaDataCollections, DataSourceInformation, Restrictions and
          // ReservedWords, have no Uci form.
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetDataTypes(restrictionValues);
          else
            dataTable = GetDataTypesUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Restrictions, true) == 0)
        {
          dataTable = GetRestrictions(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.ReservedWords, true) == 0)
        {
          dataTable = GetReservedWords(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Tables, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetTables(restrictionValues);
          else
            dataTable = GetTablesUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Columns, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetColumns(restrictionValues);
          else
            dataTable = GetColumnsUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.TablePrivileges, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetTablePrivileges(restrictionValues);
          else
            dataTable = GetTablePrivilegesUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Schemas, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetSchemas(restrictionValues);
          else
            dataTable = GetSchemasUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Procedures, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetProcedures(restrictionValues);
          else
            dataTable = GetProceduresUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.ProcedureParameters, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetProcedureParameters(restrictionValues);
          else
            dataTable = GetProcedureParametersUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.PrimaryKeys, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetPrimaryKeys(restrictionValues);
          else
            dataTable = GetPrimaryKeysUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Indexes, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetIndexes(restrictionValues);
          else
            dataTable = GetIndexesUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.ForeignKeys, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetForeignKeys(restrictionValues);
          else
            dataTable = GetForeignKeysUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.ColumnPrivileges, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetColumnPrivileges(restrictionValues);
          else
            dataTable = GetColumnPrivilegesUci(restrictionValues);
        }
        else if (String.Compare(collectionName, IfxMetaDataCollectionNames.Catalogs, true) == 0)
        {
          if(!_connection._connSettings._bIsU2ServerType)
            dataTable = GetCatalogs(restrictionValues);
          else
            dataTable = GetCatalogsUci(restrictionValues);
        }
        else
        {
          // Any name outside the sixteen collections handled above is rejected here, before the
          // shared command is touched.
          throw ADP.Argument("collectionName - " + collectionName);
        }
      }
      finally
      {
        // trace
        if (tron)
        {
          // Runs whether the builder succeeded or threw; on failure it dumps a null table.
          IfxTrace.PDData1(IFX_TRACE.GET_SCHEMA, 500, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, IfxConnPool.DumpDataTableAsString(dataTable));
        }

        // trace exit
        if (tron)
        {
          IfxTrace.PDExit(IFX_TRACE.GET_SCHEMA, null, 0, traceId);
        }
      }

      return dataTable;
    } // end GetSchema
    
    #region GET DataTable procs
    
    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetMetaDataCollections']/overload[@name='GetMetaDataCollections(String[])']/*" />
    private DataTable GetMetaDataCollections (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_METADATACOLLECTIONS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // These fixed collections accept no restrictions. A null or zero-length array is accepted,
      // while any array with entries throws through HandleTooManyRestrictions.
      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.MetaDataCollections);
      }
      
      // Built from _RestrictionsHash on the first call only. Hashtable enumeration order is not
      // defined, so the row order of this table is not fixed.
      if (_metaDataCollectionsTableCache == null)
      {
        DataTable dataTable = new DataTable(IfxMetaDataCollectionNames.MetaDataCollections);
        DataColumnCollection dataColumns = dataTable.Columns;
        
        dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.CollectionName, typeof(string)));
        dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.NumberOfRestrictions, typeof(int)));

        // Each hash entry becomes one row: the key as CollectionName and its count as
        // NumberOfRestrictions. For example, the Columns entry gives a row Columns, 4.
        IDictionaryEnumerator enumerator = _RestrictionsHash.GetEnumerator();
        while (enumerator.MoveNext())
        {
          DataRow metaRow = dataTable.NewRow();
          metaRow[0] = (string)enumerator.Key;
          metaRow[1] = (int)enumerator.Value;

          dataTable.Rows.Add(metaRow);

          // Each row is accepted as it is added, and the table once more afterwards, so callers
          // see every row as Unchanged.
          metaRow.AcceptChanges();
        }

        dataTable.AcceptChanges();

        // The same object is returned on every later call, not a copy.
        _metaDataCollectionsTableCache = dataTable;
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_METADATACOLLECTIONS, null, 0, traceId);
      }

      return _metaDataCollectionsTableCache;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetDataSourceInformation']/overload[@name='GetDataSourceInformation(String[])']/*" />
    private DataTable GetDataSourceInformation (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_DATASOURCEINFO, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.DataSourceInformation);
      }
      
      // Not cached: the product name and version columns depend on whether the connection is open
      // at the moment of each call, so a fresh one-row table is built every time.
      DataTable dataTable = new DataTable(IfxMetaDataCollectionNames.DataSourceInformation);
      DataColumnCollection dataColumns = dataTable.Columns;

      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.CompositeIdentifierSeparatorPattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.DataSourceProductName, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.DataSourceProductVersion, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.DataSourceProductVersionNormalized, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.IdentifierPattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.IdentifierCase, typeof(System.Data.Common.IdentifierCase)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.OrderByColumnsInSelect, typeof(bool)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.ParameterMarkerFormat, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.ParameterMarkerPattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.ParameterNameMaxLength, typeof(int)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.ParameterNamePattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.QuotedIdentifierPattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.StatementSeparatorPattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.StringLiteralPattern, typeof(string)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.GroupByBehavior, typeof(System.Data.Common.GroupByBehavior)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.QuotedIdentifierCase, typeof(System.Data.Common.IdentifierCase)));
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.SupportedJoinOperators, typeof(System.Data.Common.SupportedJoinOperators)));
	  
      DataRow dataRow = dataTable.NewRow();

      // A regular expression for the separator between parts of a composite name. It is an escaped
      // dot, so schema.table splits at the dot.
      dataRow[IfxMetaDataColumnNames.CompositeIdentifierSeparatorPattern] = "\\.";

      // set the product columns only if the connection is open,
      // to avoid trying to open the connection from here.
      if (_connection.IsOpen)
      {
        // When the connection is closed these three columns stay DBNull. The normalized version
        // column gets the same ServerVersion string as the raw version, with no reformatting.
        dataRow[IfxMetaDataColumnNames.DataSourceProductName] = _connection.ServerType;
        dataRow[IfxMetaDataColumnNames.DataSourceProductVersion] = _connection.ServerVersion;
        dataRow[IfxMetaDataColumnNames.DataSourceProductVersionNormalized] = _connection.ServerVersion;
      }
      dataRow[IfxMetaDataColumnNames.IdentifierCase] = IdentifierCase.Sensitive;
      dataRow[IfxMetaDataColumnNames.IdentifierPattern] = String.Empty;
      dataRow[IfxMetaDataColumnNames.OrderByColumnsInSelect] = false;
      // Markers are a bare ? whatever the parameter is called; the format contains no {0}
      // placeholder. ParameterNamePattern is left empty.
      dataRow[IfxMetaDataColumnNames.ParameterMarkerFormat] = "?";
      dataRow[IfxMetaDataColumnNames.ParameterMarkerPattern] = "?";
      dataRow[IfxMetaDataColumnNames.ParameterNameMaxLength] = 128;
      dataRow[IfxMetaDataColumnNames.ParameterNamePattern] = String.Empty;
      // Regex for a double-quoted identifier in which a doubled quote stands for one quote
      // character. For "a""b" the whole token matches and group 1 captures a""b.
      dataRow[IfxMetaDataColumnNames.QuotedIdentifierPattern] = @"""(([^""]|"""")*)""";
      dataRow[IfxMetaDataColumnNames.QuotedIdentifierCase] = IdentifierCase.Sensitive;
      dataRow[IfxMetaDataColumnNames.StatementSeparatorPattern] = ";";
      // The same shape applied to single-quoted string literals: 'it''s' matches, and group 1
      // captures it''s.
      dataRow[IfxMetaDataColumnNames.StringLiteralPattern] = @"'(([^']|'')*)'";
      // Unrelated is the GroupByBehavior value meaning that GROUP BY columns need no relation to
      // the nonaggregated columns in the select list.
      dataRow[IfxMetaDataColumnNames.GroupByBehavior] = System.Data.Common.GroupByBehavior.Unrelated;
      // The flags combine into one value reporting inner, left, right and full outer joins; the
      // Cross flag is not set.
      dataRow[IfxMetaDataColumnNames.SupportedJoinOperators] = (SupportedJoinOperators.Inner | 
                                                              SupportedJoinOperators.LeftOuter | 
                                                              SupportedJoinOperators.RightOuter | 
                                                              SupportedJoinOperators.FullOuter);

      dataTable.Rows.Add(dataRow);
      dataRow.AcceptChanges();
      dataTable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_DATASOURCEINFO, null, 0, traceId);
      }

      return dataTable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetReservedWords']/overload[@name='GetReservedWords(String[])']/*" />
    private DataTable GetReservedWords (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_RESERVEDWORDS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.ReservedWords);
      }

      // Ifx keywords
      String rws = "AFTER, ALIAS, ALLOW, APPLICATION, ASSOCIATE, ASUTIME, AUDIT, AUX, AUXILIARY, BEFORE, BINARY, BUFFERPOOL, CACHE, CALL, CALLED," +
        "  CAPTURE, CARDINALITY, CCSID, CLUSTER, COLLECTION, COLLID, COMMENT, CONCAT, CONDITION, CONTAINS, COUNT_BIG, CURRENT_LC_CTYPE, CURRENT_PATH, CURRENT_SERVER, CURRENT_TIMEZONE, CYCLE, DATA, " +
        "DATABASE, DAYS, DB2GENERAL, DB2GENRL, DB2SQL, DBINFO, DEFAULTS, DEFINITION, DETERMINISTIC, DISALLOW, DO, DSNHATTR, DSSIZE, DYNAMIC, EACH, EDITPROC, ELSEIF, ENCODING, END-EXEC1, ERASE, EXCLUDING, EXIT," +
        "FENCED, FIELDPROC, FILE, FINAL, FREE, FUNCTION, GENERAL, GENERATED, GRAPHIC, HANDLER, HOLD, HOURS, IF, INCLUDING, INCREMENT, INDEX, INHERIT, INOUT, INTEGRITY, ISOBID, ITERATE, JAR, JAVA, LABEL, LC_CTYPE, LEAVE, LINKTYPE, LOCALE, LOCATOR, LOCATORS, LOCK, LOCKMAX, LOCKSIZE, LONG, LOOP, MAXVALUE, MICROSECOND, MICROSECONDS, MINUTES, MINVALUE, MODE, MODIFIES, MONTHS, NEW," +
        " NEW_TABLE, NOCACHE, NOCYCLE, NODENAME, NODENUMBER, NOMAXVALUE, NOMINVALUE, NOORDER, NULLS, NUMPARTS, OBID, OLD, OLD_TABLE, OPTIMIZATION, OPTIMIZE, OUT," +
        "OVERRIDING, PACKAGE, PARAMETER, PART, PARTITION, PATH, PIECESIZE, PLAN, PRIQTY," +
        "PROGRAM, PSID, QUERYNO, READS, RECOVERY, REFERENCING, RELEASE, RENAME, REPEAT," +
        "RESET, RESIGNAL, RESTART, RESULT, RESULT_SET_LOCATOR, RETURN, RETURNS, ROUTINE, ROW, RRN, RUN, SAVEPOINT, SCRATCHPAD, SECONDS, SECQTY, SECURITY, SENSITIVE, SIGNAL, SIMPLE, SOURCE, SPECIFIC, SQLID, STANDARD, START, STATIC, STAY, STOGROUP, STORES, STYLE, SUBPAGES, SYNONYM, SYSFUN, SYSIBM, SYSPROC, SYSTEM, TABLESPACE, TRIGGER, TYPE, UNDO, UNTIL, VALIDPROC, VARIABLE, VARIANT, VCAT, VOLUMES, WHILE, WLM, YEARS";

      DataTable dataTable = new DataTable(IfxMetaDataCollectionNames.ReservedWords);
      DataColumnCollection dataColumns = dataTable.Columns;

      // ReservedWord column
      dataColumns.Add(new DataColumn(IfxMetaDataColumnNames.ReservedWord, typeof(string)));

      // put reserved words into table rows
      string[] rowValues = rws.Split(',');
      // Splitting on commas leaves spaces around most words, for example " CALLED". Blank pieces,
      // which a doubled or trailing comma would produce, are skipped, and every kept piece is
      // trimmed before it is stored.
      foreach (string rw in rowValues)
      {
        if(rw.Trim() != "")
          {
            DataRow dataRow = dataTable.NewRow();
            dataRow[0] = rw.Trim();
            dataTable.Rows.Add(dataRow);
            dataRow.AcceptChanges();
        }
      }

      // The table is accepted so that every row is Unchanged. It is rebuilt on every call and not
      // cached.
      dataTable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_RESERVEDWORDS, null, 0, traceId);
      }

      return dataTable;
    } 

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetRestrictions']/overload[@name='GetRestrictions(String[])']/*" />
    private DataTable GetRestrictions (String[] restrictionValues)
    {      
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_RESTRICTIONS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Like the other fixed collections, this one takes no restrictions; the constructor passes
      // null.
      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.Restrictions);
      }

      try
      {
        // This early return still runs the finally block, so the exit trace is written on the
        // cached path as well.
        if (_RestrictionsTableCache != null)
          return _RestrictionsTableCache;

        // Collections that take no restrictions are recorded only in the hash, with count 0, and
        // get no rows in the table.
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.MetaDataCollections, 0);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.DataSourceInformation, 0);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.DataTypes, 0);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Restrictions, 0);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.ReservedWords, 0);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Schemas, 0);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Catalogs, 0);

        DataTable dataTable = new DataTable(IfxMetaDataCollectionNames.Restrictions);
        DataColumnCollection dataColumns = dataTable.Columns;

        // The column names are literal strings here. AddResRow fills cells by position, so the
        // order CollectionName, RestrictionName, RestrictionDefault, RestrictionNumber must not
        // change.
        dataColumns.Add(new DataColumn("CollectionName", typeof(String)));
        dataColumns.Add(new DataColumn("RestrictionName", typeof(String)));
        dataColumns.Add(new DataColumn("RestrictionDefault", typeof(String)));
        dataColumns.Add(new DataColumn("RestrictionNumber", typeof(int)));

        // Rows for one collection are numbered from 1 in the order that a caller's restriction
        // array must follow. The hash entry written after each group must equal that group's
        // highest number, because ValidateRestrictions sizes its arrays from it. For Tables, index
        // 0 is the catalog, 1 the schema, 2 the table name and 3 the table type list.
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Tables, "CATALOG_NAME", null, 1);
        // A default of % marks a restriction that the SYSIBM builder turns into a match-all
        // pattern when it is left null. A null default marks a restriction that is passed on as
        // null.
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Tables, "SCHEMA_NAME", "%", 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Tables, "TABLE_NAME", "%", 3);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Tables, "TABLE_TYPE", null, 4);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Tables, 4);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Columns, "CATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Columns, "SCHEMA_NAME", "%", 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Columns, "TABLE_NAME", "%", 3);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Columns, "COL_NAME", "%", 4);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Columns, 4);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.TablePrivileges, "CATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.TablePrivileges, "SCHEMA_NAME", "%", 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.TablePrivileges, "TABLE_NAME", "%", 3);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.TablePrivileges, 3);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ColumnPrivileges, "CATALOG_NAME", null, 1);
        // Unlike the Columns group, schema and table have no default here, which matches
        // GetColumnPrivileges passing them to the procedure unchanged.
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ColumnPrivileges, "SCHEMA_NAME", null, 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ColumnPrivileges, "TABLE_NAME", null, 3);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ColumnPrivileges, "COL_NAME", "%", 4);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.ColumnPrivileges, 4);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Procedures, "CATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Procedures, "SCHEMA_NAME", "%", 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Procedures, "PROC_NAME", "%", 3);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Procedures, 3);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ProcedureParameters, "CATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ProcedureParameters, "SCHEMA_NAME", "%", 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ProcedureParameters, "PROC_NAME", "%", 3);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ProcedureParameters, "PARM_NAME", "%", 4);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.ProcedureParameters, 4);

        // Restrictions 1 to 3 describe the primary-key table and 4 to 6 the foreign-key table.
        // GetForeignKeys reads them from array indexes 0 to 2 and 3 to 5.
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ForeignKeys, "PKCATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ForeignKeys, "PKSCHEMA_NAME", null, 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ForeignKeys, "PKTABLE_NAME", null, 3);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ForeignKeys, "FKCATALOG_NAME", null, 4);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ForeignKeys, "FKSCHEMA_NAME", null, 5);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.ForeignKeys, "FKTABLE_NAME", null, 6);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.ForeignKeys, 6);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.PrimaryKeys, "CATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.PrimaryKeys, "SCHEMA_NAME", null, 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.PrimaryKeys, "TABLE_NAME", null, 3);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.PrimaryKeys, 3);

        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Indexes, "CATALOG_NAME", null, 1);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Indexes, "SCHEMA_NAME", null, 2);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Indexes, "TABLE_NAME", null, 3);
        // These two restrictions take the strings true or false, and GetIndexes compares them
        // without regard to case. The defaults listed here are the same as its built-in ones: all
        // indexes, approximate statistics.
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Indexes, "UNIQUE", "false", 4);
        AddResRow(ref dataTable, IfxMetaDataCollectionNames.Indexes, "APPROXIMATE", "true", 5);
        _RestrictionsHash.Add(IfxMetaDataCollectionNames.Indexes, 5);
	  
        // Assigned only after every Add above has succeeded, so the cache never holds a partly
        // built table.
        _RestrictionsTableCache = dataTable;
      }
      finally
      {
        // trace exit
        if (tron)
        {
          IfxTrace.PDExit(IFX_TRACE.GET_RESTRICTIONS, null, 0, traceId);
        }
      }

      return _RestrictionsTableCache;
    }

    /// <summary>
    /// Appends one restriction row, filling cells by position, and accepts both the row and the
    /// table at once so the table never holds pending changes.
    /// </summary>
    private void AddResRow(ref DataTable table, String collectionName, string restrictionName, string restrictionDefault, int restrictionNumber)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.ADD_RESROW, null, 0, traceId,
          IFX_TRACE_DATATYPES.IFXSTRING, 0, collectionName,
          IFX_TRACE_DATATYPES.IFXSTRING, 0, restrictionName,
          IFX_TRACE_DATATYPES.IFXSTRING, 0, restrictionDefault,
          IFX_TRACE_DATATYPES.IFXINT, 0, restrictionNumber);
      }

      DataRow dataRow = table.NewRow();
      dataRow[0] = collectionName;
      dataRow[1] = restrictionName;
      dataRow[2] = restrictionDefault;
      dataRow[3] = restrictionNumber;
      table.Rows.Add(dataRow);

      dataRow.AcceptChanges();
      table.AcceptChanges();

      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.ADD_RESROW, null, 0, traceId);
      }
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetTables']/overload[@name='GetTables(String[])']/*" />
    private DataTable GetTables (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_TABLES, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // The command text is set before validation. Its five markers take the catalog, the schema
      // pattern, the table name pattern, the table type list and the options string, in that
      // order.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLTABLES(?,?,?,?,?)");
      
      // valid always has four entries, with null wherever the caller supplied no value.
      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Tables, restrictionValues);
      
      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      // schema
      String schema = HandleSchemaRestriction(valid[1], true);

      // table name
      String table = HandleDefaultValue(valid[2], true);

      // table types
      String tableType = FixUpRestrictionValueList(valid[3], false);
      
      // With no restrictions the call receives a null catalog, schema %, table % and a null type
      // list, plus the options. A table type restriction of table,view is sent as 'TABLE','VIEW',
      // with no outer double quotes because bOpt is false.
      cmd.Parameters.Add(new IfxParameter("Catalog", catalog));
      cmd.Parameters.Add(new IfxParameter("Schema", schema));
      cmd.Parameters.Add(new IfxParameter("Table", table));
      cmd.Parameters.Add(new IfxParameter("TableTypes", tableType));
      cmd.Parameters.Add(new IfxParameter("Options", SchemaProcOptions));
      
      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Tables);
    
      // The procedure returns ODBC-style names, and these renames give the ADO.NET names. If one
      // of these source columns were missing, the indexer would return null and the assignment
      // would throw NullReferenceException.
      datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
      datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
      datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;
      datatable.Columns["TABLE_TYPE"].ColumnName = IfxMetaDataColumnNames.TableType;
      datatable.Columns["REMARKS"].ColumnName = IfxMetaDataColumnNames.Remarks;
      
      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_TABLES, null, 0, traceId);
      }

      return datatable;
    } // end GetTables

    /// <summary>
    /// Builds the Tables collection for U2 servers. A UNIDATA server is queried with SQL text
    /// against SQLTables; any other server gets an OLEDBINFO call. Either way the result is renamed
    /// to the same five column names that GetTables produces.
    /// </summary>
    private DataTable GetTablesUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_TABLES_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Tables, restrictionValues);
      
      // catalog
      String catalog = valid[0];

      // schema
      String schema = valid[1];

      // table name
      String table = valid[2];

      // table type
      string tableType = valid[3];

      IfxCommand cmd = null;
      DataTable datatable = null;

      // ServerType is compared with the exact, case-sensitive string UNIDATA.
      if (_connection.ServerType == "UNIDATA")
      {
        // Before the text is built, a schema of exactly % is dropped to null, so no owner filter
        // is added. Other values, including patterns such as AB%, go into a LIKE test.
        StringBuilder stBuilder = new StringBuilder();

        // map '%' to null
        if (schema == "%")
          schema = null;

        // The first select item is an empty literal, so the result has a catalog column at
        // position 0. The name the server reports for it is not relied on; the column is renamed
        // by index below.
        stBuilder.Append("SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, ");
        stBuilder.Append("TABLE_TYPE, REMARKS FROM SQLTables ");
        stBuilder.Append("WHERE 1 = 1 ");
        // Restriction values are written into the SQL text as quoted literals after
        // EscapeSqlLiteral doubles any single quote, so an owner of a'b becomes LIKE 'a''b'. No
        // case adjustment is applied on this path.
        if (schema != null)
          stBuilder.Append("AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schema) + "' ");
        if (table != null)
          stBuilder.Append(" AND TABLE_NAME like '" + EscapeSqlLiteral(table) + "' ");
        // Sorts by table type, then catalog, owner and name, using select-list positions.
        stBuilder.Append("ORDER BY 4, 1, 2, 3;");

        cmd = SetupCommandObject(stBuilder.ToString());
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Tables);

        datatable.Columns[0].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_OWNER"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;
        datatable.Columns["TABLE_TYPE"].ColumnName = IfxMetaDataColumnNames.TableType;
        datatable.Columns["REMARKS"].ColumnName = IfxMetaDataColumnNames.Remarks;
      }
      else
      {
        // Here schema and table are bound as parameters and passed unchanged, null included. The
        // remaining arguments are fixed literals in the call text.
        cmd = SetupCommandObject("call *HS.OLEDBINFO('TABS', ?, ?, '', 'TABLE', '1', '', 0, 1)");
        cmd.Parameters.Add(new IfxParameter("Schema", schema));
        cmd.Parameters.Add(new IfxParameter("Table", table));
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Tables);

        datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;
        datatable.Columns["TABLE_TYPE"].ColumnName = IfxMetaDataColumnNames.TableType;
        datatable.Columns["REMARKS"].ColumnName = IfxMetaDataColumnNames.Remarks;
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_TABLES_UCI, null, 0, traceId);
      }

      return datatable;
    } // end GetTablesUci

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetColumns']/overload[@name='GetColumns(String[])']/*" />
    private DataTable GetColumns (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_COLUMNS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Five markers: catalog, schema pattern, table pattern, column name pattern and the options
      // string.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLCOLUMNS(?,?,?,?,?)");

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Columns, restrictionValues);
      // Values are case-adjusted on the way in: the catalog through HandleCatalogRestriction, the
      // schema through HandleSchemaRestriction, and the table and column names through
      // HandleDefaultValue. A null schema, table or column each becomes %.
      cmd.Parameters.Add(new IfxParameter("catalog", HandleCatalogRestriction(valid[0])));
      cmd.Parameters.Add(new IfxParameter("schema",  HandleSchemaRestriction(valid[1], true)));
      cmd.Parameters.Add(new IfxParameter("table", HandleDefaultValue(valid[2], true)));
      cmd.Parameters.Add(new IfxParameter("columnName", HandleDefaultValue(valid[3], true)));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));
      
      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Columns);
    
      datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
      datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
      datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;

      // Two columns are added to hold the provider type for each row's ODBC DATA_TYPE code. Rows
      // whose code TypeMap cannot map keep DBNull in both columns.
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));

      // add apropriate provider types and names
      int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");
      int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
      int iDataType = datatable.Columns.IndexOf("DATA_TYPE");
      foreach (DataRow row in datatable.Rows)
      {
        // The (short) cast expects DATA_TYPE to arrive as Int16. The same value is cast to
        // Ifx32.SQL_TYPE, and the TypeMap lookup on it supplies both the provider type number and
        // its IfxType name.
        short iDType = (short)row[iDataType];
        try
        {
          Ifx32.SQL_TYPE sqldatatype = (Ifx32.SQL_TYPE)iDType;
          TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
          row[provType] = (int)typeMap._db2Type;
          row[provName] = ((IfxType)typeMap._db2Type).ToString();
        }
        catch (System.ArgumentException ae)
        {
          // An unmappable code only leaves this row's provider columns empty. The
          // ArgumentException is traced when tracing is on and never reaches the caller, and the
          // loop continues with the next row.
          if (tron)
          {
            IfxTrace.PDData1(IFX_TRACE.GET_COLUMNS, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
          }
        }
      }

      // Columns are dropped by name. DataColumnCollection.Remove throws ArgumentException if the
      // procedure did not return one of them.
      datatable.Columns.Remove("SQL_DATETIME_SUB");
      datatable.Columns.Remove("BUFFER_LENGTH");
      datatable.Columns.Remove("NULLABLE");
      
      // TYPE_NAME becomes DATA_TYPE_NAME, the name the Uci builder also uses, so both paths share
      // that column.
      datatable.Columns["TYPE_NAME"].ColumnName = "DATA_TYPE_NAME";
      
      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_COLUMNS, null, 0, traceId);
      }

      return datatable;
    }

    /// <summary>
    /// Builds the Columns collection for U2 servers. The UNIDATA path selects from SQLColumns and
    /// renames its columns toward the layout that GetColumns returns; the other path calls
    /// OLEDBINFO and keeps most of that procedure's names.
    /// </summary>
    private DataTable GetColumnsUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_COLUMNS_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Columns, restrictionValues);
      
      // catalog
      String catalog = valid[0];

      // schema
      String schema = valid[1];

      // table name
      String table = valid[2];

      // column name
      String column = valid[3];

      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        // map '%' to null
        if (schema == "%")
          schema = null;

        // NULLABLE values 0 and 1 become NO and YES through DECODE, and any other value becomes an
        // empty string. NULLABLE itself is dropped after the type loop.
        string query = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " +
          " COLUMN_NAME, DATA_TYPE, " +
          " TYPE_NAME, LENGTH, SCALE, RADIX, " +
          " NULLABLE, REMARKS, COLUMN_DEFAULT" +
          ",CHAR_OCTET_LENGTH, COLUMN_POSITION, " +
          " DECODE(NULLABLE, 0, 'NO', 1, 'YES', '') IS_NULLABLE " +
          " FROM SQLColumns " +
          " WHERE 1 = 1 ";

        // Each non-null restriction adds a LIKE test with an escaped literal. A null value adds
        // nothing, so with no restrictions every column of every table is returned.
        if (schema != null)
          query += " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schema) + "' ";
        if (table != null)
          query += " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(table) + "' ";
        if (column != null)
          query += " AND COLUMN_NAME LIKE '" + EscapeSqlLiteral(column) + "' ";

        // Positions 3 and 14 are TABLE_NAME and COLUMN_POSITION, so rows come grouped by table, in
        // column order.
        query += " ORDER BY 3, 14;";

        cmd = SetupCommandObject(query);

        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Columns);

        // The code expects the two unnamed select expressions, the empty literal and the DECODE,
        // to appear as Column1 and Column2. They are renamed to the catalog and IS_NULLABLE
        // columns, and the other renames map SQLColumns names to those used by GetColumns.
        datatable.Columns["Column1"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_OWNER"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;
        datatable.Columns["Column2"].ColumnName = "IS_NULLABLE";
        datatable.Columns["LENGTH"].ColumnName = "COLUMN_SIZE";
        datatable.Columns["RADIX"].ColumnName = "NUM_PREC_RADIX";
        datatable.Columns["SCALE"].ColumnName = "DECIMAL_DIGITS";
        datatable.Columns["COLUMN_DEFAULT"].ColumnName = "COLUMN_DEF";
        datatable.Columns["COLUMN_POSITION"].ColumnName = "ORDINAL_POSITION";

        // SQL_DATA_TYPE is added because the select list has no such column. The loop below fills
        // it from the TypeMap, together with the two provider columns.
        datatable.Columns.Add(new DataColumn("SQL_DATA_TYPE", typeof(int)));
        datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
        datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));

        // add apropriate provider types and names
        int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");
        int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
        int iSqlDataType = datatable.Columns.IndexOf("SQL_DATA_TYPE");
        int iDataType = datatable.Columns.IndexOf("DATA_TYPE");
        foreach (DataRow row in datatable.Rows)
        {
          // DATA_TYPE is unboxed as int on this path, not as short as in GetColumns.
          int iDType = (int)row[iDataType];
          try
          {
            Ifx32.SQL_TYPE sqldatatype = (Ifx32.SQL_TYPE)iDType;
            TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
            row[provType] = (int)typeMap._db2Type;
            row[provName] = ((IfxType)typeMap._db2Type).ToString();
            row[iSqlDataType] = (int)typeMap._sql_type;
          }
          catch (System.ArgumentException ae)
          {
            if (tron)
            {
              IfxTrace.PDData1(IFX_TRACE.GET_COLUMNS_UCI, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
            }
          }
        }

        datatable.Columns.Remove("NULLABLE");

        datatable.Columns["TYPE_NAME"].ColumnName = "DATA_TYPE_NAME";
      }
      else
      {
        // Unlike the UNIDATA branch, this path case-adjusts schema, table and column the way the
        // SYSIBM builders do, so a null schema is sent as %.
        cmd = SetupCommandObject("call *HS.OLEDBINFO('COLS', ?, ?, ?, '', '1', '', 0, 1)");
        cmd.Parameters.Add(new IfxParameter("schema", HandleSchemaRestriction(schema, true)));
        cmd.Parameters.Add(new IfxParameter("table", HandleDefaultValue(table, true)));
        cmd.Parameters.Add(new IfxParameter("columnName", HandleDefaultValue(column, true)));
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Columns);

        datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;

        datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
        datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));

        // add apropriate provider types and names
        int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");
        int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
        // This path expects the OLEDBINFO result to contain SQL_DATA_TYPE, which the loop
        // overwrites from the TypeMap, and BUFFER_LENGTH, which is removed after the loop.
        int iSqlDataType = datatable.Columns.IndexOf("SQL_DATA_TYPE");
        int iDataType = datatable.Columns.IndexOf("DATA_TYPE");
        foreach (DataRow row in datatable.Rows)
        {
          int iDType = (int)row[iDataType];
          try
          {
            Ifx32.SQL_TYPE sqldatatype = (Ifx32.SQL_TYPE)iDType;
            TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
            row[provType] = (int)typeMap._db2Type;
            row[provName] = ((IfxType)typeMap._db2Type).ToString();
            row[iSqlDataType] = (int)typeMap._sql_type;
          }
          catch (System.ArgumentException ae)
          {
            if (tron)
            {
              IfxTrace.PDData1(IFX_TRACE.GET_COLUMNS_UCI, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
            }
          }
        }

        datatable.Columns.Remove("BUFFER_LENGTH");
        datatable.Columns.Remove("NULLABLE");

        datatable.Columns["TYPE_NAME"].ColumnName = "DATA_TYPE_NAME";
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_COLUMNS_UCI, null, 0, traceId);
      }

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetSchemas']/overload[@name='GetSchemas(String[])']/*" />
    private DataTable GetSchemas (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_SCHEMAS);
      }

      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.Schemas);
      }

      // Uses the ODBC SQLTables enumeration form, in which schema % with an empty catalog and an
      // empty table name asks for the list of schemas instead of tables. The empty strings are not
      // null, so HandleDefaultValue keeps the table name empty rather than turning it into %.
      DataTable datatable = GetTables(new String[] {"", "%", "", null});
      datatable.TableName = "Schemas";

      // Only the schema column remains after these four removals, and the table is renamed Schemas
      // above.
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableCatalog);
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableName);
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableType);
      datatable.Columns.Remove(IfxMetaDataColumnNames.Remarks);

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_SCHEMAS, null, 0, traceId);
      }

      return datatable;
    }

    private DataTable GetSchemasUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_SCHEMAS_UCI);
      }

      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.Schemas);
      }

      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        // DISTINCT gives one row per owner, and the single column is renamed to the schema column
        // name that GetSchemas also returns.
        cmd = SetupCommandObject("SELECT DISTINCT TABLE_OWNER FROM SQLTables;");
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Schemas);
        datatable.Columns["TABLE_OWNER"].ColumnName = IfxMetaDataColumnNames.TableSchema;
      }
      else
      {
        cmd = SetupCommandObject("call *HS.OLEDBINFO('ACCTS', '', '', '', '', '1', '', 0, 1)");
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Schemas);
        datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_SCHEMAS_UCI, null, 0, traceId);
      }

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetCatalogs']/overload[@name='GetCatalogs(String[])']/*" />
    private DataTable GetCatalogs (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_CATALOGS);
      }


      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.Catalogs);
      }

      // The matching ODBC enumeration form for catalogs: catalog % with an empty schema and an
      // empty table name. Uppercasing leaves % as it is, so HandleCatalogRestriction passes it
      // through, unless % equals the connection's database name.
      DataTable datatable = GetTables(new String[] {"%", "", "", null});
      datatable.TableName = "Catalogs";

      // The catalog column alone remains.
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableSchema);
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableName);
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableType);
      datatable.Columns.Remove(IfxMetaDataColumnNames.Remarks);

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_CATALOGS, null, 0, traceId);
      }
      return datatable;
    }

    /// <summary>
    /// Mirrors GetCatalogs by calling GetTablesUci with the same four values and pruning to the
    /// catalog column. It writes no trace records of its own.
    /// </summary>
    private DataTable GetCatalogsUci(String[] restrictionValues)
    {
      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.Catalogs);
      }

      DataTable datatable = GetTablesUci(new String[] { "%", "", "", null });
      datatable.TableName = "Catalogs";

      datatable.Columns.Remove(IfxMetaDataColumnNames.TableSchema);
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableName);
      datatable.Columns.Remove(IfxMetaDataColumnNames.TableType);
      datatable.Columns.Remove(IfxMetaDataColumnNames.Remarks);

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetColumnPrivileges']/overload[@name='GetColumnPrivileges(String[])']/*" />
    private DataTable GetColumnPrivileges (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_COLUMNPRIVS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Five markers: catalog, schema, table, column pattern and the options string.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLCOLPRIVILEGES(?,?,?,?,?)");

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.ColumnPrivileges, restrictionValues);

      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      cmd.Parameters.Add(new IfxParameter("catalog", catalog));
      // Schema and table are passed exactly as given, with no case change and no % default. Only
      // the catalog and column restrictions get the usual handling.
      cmd.Parameters.Add(new IfxParameter("schema", valid[1]));
      cmd.Parameters.Add(new IfxParameter("tablename", valid[2]));
      cmd.Parameters.Add(new IfxParameter("columnPattern", HandleDefaultValue(valid[3], true)));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));

      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.ColumnPrivileges);
      
      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_COLUMNPRIVS, null, 0, traceId);
      }
      return datatable;
    }

    private DataTable GetColumnPrivilegesUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_COLUMNPRIVS_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.ColumnPrivileges, restrictionValues);

      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      // schema
      String schema = valid[1];

      // table name
      String table = valid[2];

      // Returns the ODBC column-privilege layout with no rows. The restrictions are still
      // validated first, so passing more than four values throws.
      DataTable datatable = new DataTable(IfxMetaDataCollectionNames.ColumnPrivileges);
      datatable.Columns.Add(new DataColumn("TABLE_CAT", typeof(string)));
      datatable.Columns.Add(new DataColumn("TABLE_SCHEM", typeof(string)));
      datatable.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("GRANTOR", typeof(string)));
      datatable.Columns.Add(new DataColumn("GRANTEE", typeof(string)));
      datatable.Columns.Add(new DataColumn("PRIVILEGE", typeof(string)));
      datatable.Columns.Add(new DataColumn("IS_GRANTABLE", typeof(string)));

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_COLUMNPRIVS_UCI, null, 0, traceId);
      }
      
      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetTablePrivileges']/overload[@name='GetTablePrivileges(String[])']/*" />
    private DataTable GetTablePrivileges (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_TABLEPRIVS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Four markers: catalog, schema pattern, table pattern and options. A null schema or table
      // becomes %.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLTABLEPRIVILEGES(?,?,?,?)");

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.TablePrivileges, restrictionValues);

      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      // schema
      cmd.Parameters.Add(new IfxParameter("catalog", catalog));
      // HandleDefaultValue is used for the schema, not HandleSchemaRestriction, so a value quoted
      // at both ends has its quotes stripped here.
      cmd.Parameters.Add(new IfxParameter("schema", HandleDefaultValue(valid[1], true)));
      
      // tableName
      cmd.Parameters.Add(new IfxParameter("tablePattern", HandleDefaultValue(valid[2], true)));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));

      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.TablePrivileges);
      
      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_TABLEPRIVS, null, 0, traceId);
      }
      return datatable;
    }

    private DataTable GetTablePrivilegesUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_TABLEPRIVS_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.TablePrivileges, restrictionValues);

      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      // schema
      String schema = valid[1];

      // table
      String table = valid[2];

      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        // On UNIDATA the result is the table-privilege layout with no rows.
        datatable = new DataTable(IfxMetaDataCollectionNames.TablePrivileges);
        datatable.Columns.Add(new DataColumn("TABLE_CAT", typeof(string)));
        datatable.Columns.Add(new DataColumn("TABLE_SCHEM", typeof(string)));
        datatable.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("GRANTOR", typeof(string)));
        datatable.Columns.Add(new DataColumn("GRANTEE", typeof(string)));
        datatable.Columns.Add(new DataColumn("PRIVILEGE", typeof(string)));
        datatable.Columns.Add(new DataColumn("IS_GRANTABLE", typeof(string)));
      }
      else
      {
        // Schema and table are written into the command text as quoted literals. A null value
        // yields an empty literal, because EscapeSqlLiteral returns null and string.Format writes
        // a null argument as nothing.
        string query = string.Format("CALL LIST UV_USERS WHEN SCHEMAS='{0}' AND TABLES='{1}' TOXML", EscapeSqlLiteral(schema), EscapeSqlLiteral(table)); 
        cmd = SetupCommandObject(query);
      
        datatable = new DataTable(IfxMetaDataCollectionNames.TablePrivileges);
        datatable.Columns.Add(new DataColumn("TABLE_CAT", typeof(string)));
        datatable.Columns.Add(new DataColumn("TABLE_SCHEM", typeof(string)));
        datatable.Columns.Add(new DataColumn("TABLE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("GRANTOR", typeof(string)));
        datatable.Columns.Add(new DataColumn("GRANTEE", typeof(string)));
        datatable.Columns.Add(new DataColumn("PRIVILEGE", typeof(string)));
        datatable.Columns.Add(new DataColumn("IS_GRANTABLE", typeof(string)));

        // The command returns XML. The reader is closed in the finally block below even if reading
        // fails.
        System.Xml.XmlReader reader = cmd.ExecuteXmlReader();

        string xmlString;
        try
        {
          // Read moves to the first node, and ReadOuterXml returns that node with all its content
          // as one string.
          reader.Read();
          xmlString = reader.ReadOuterXml();
        }
        finally
        {
          reader.Close();
        }

        // An empty string means no element came back, which leaves a table with columns only.
        if(xmlString != "")
        {
          DataSet dataset = new DataSet();
          System.Xml.XmlReaderSettings xmlSettings = new System.Xml.XmlReaderSettings();
          // With a null XmlResolver, ReadXml does not fetch any external resource that the XML
          // refers to.
          xmlSettings.XmlResolver = null;
          dataset.ReadXml(System.Xml.XmlReader.Create(new System.IO.StringReader(xmlString), xmlSettings));

          // ReadXml infers tables from the shape of the XML. The code treats the second inferred
          // table as the user rows and the first as the one holding AUTHOR and RESOURCEAUTH, of
          // which only the first row is read.
          DataRow[] users = dataset.Tables[1].Select(null, null, DataViewRowState.CurrentRows);
          DataRow[] author = dataset.Tables[0].Select(null, null, DataViewRowState.CurrentRows);

          foreach (DataRow row in users)
          {
            DataRow newrow = datatable.NewRow();

            newrow["TABLE_SCHEM"] = row["SCHEMAS"];
            newrow["TABLE_NAME"] = row["TABLES"];
            newrow["GRANTEE"] = author[0]["AUTHOR"];
            // Each user row yields one privilege row, with PRIVILEGE fixed to ALL and GRANTEE and
            // IS_GRANTABLE taken from that first author row. The catalog and grantor cells stay
            // DBNull.
            newrow["PRIVILEGE"] = "ALL";
            newrow["IS_GRANTABLE"] = author[0]["RESOURCEAUTH"];

            datatable.Rows.Add(newrow);
          }
        }
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_TABLEPRIVS_UCI, null, 0, traceId);
      }

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetPrimaryKeys']/overload[@name='GetPrimaryKeys(String[])']/*" />
    private DataTable GetPrimaryKeys (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_PRIMARYKEYS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLPRIMARYKEYS(?,?,?,?)");
      
      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.PrimaryKeys, restrictionValues);

      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      // schema
      SetDefaultSchema(ref valid[1], valid[2]);
      // SetDefaultSchema has just filled an empty schema with the user id when a table name was
      // given; for table ORDERS and user id app on Ifx_IDS the schema becomes app. allowPattern is
      // false, so with neither table nor schema the call receives null rather than %.
      String schema = HandleSchemaRestriction(valid[1], false);

      // table name
      String tablename= HandleDefaultValue(valid[2], false);

      cmd.Parameters.Add(new IfxParameter("catalog", catalog));
      cmd.Parameters.Add(new IfxParameter("schema",  schema));
      cmd.Parameters.Add(new IfxParameter("tableName", tablename));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));

      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.PrimaryKeys);

      datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
      datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
      datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_PRIMARYKEYS, null, 0, traceId);
      }

      return datatable;
    }

    private DataTable GetPrimaryKeysUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_PRIMARYKEYS_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.PrimaryKeys, restrictionValues);
      
      // catalog
      String catalog = valid[0];

      // schema
      String schema = valid[1];

      // tableName
      String tableName = valid[2];

      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        // map '%' to null
        if (schema == "%")
          schema = null;

        // Key columns come from SQLSpecialColumns. PK_NAME is an empty literal that the code
        // expects to appear as Column2 and renames below, and rows are ordered by table and then
        // KEY_SEQ.
        string query = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " +
          " COLUMN_NAME, KEY_SEQ, '' PK_NAME " +
          " FROM SQLSpecialColumns " +
          " WHERE 1 = 1 ";

        if (schema != null)
          query += " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schema) + "' ";
        if (tableName != null)
          query += " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(tableName) + "' ";

        query += " ORDER BY TABLE_NAME, KEY_SEQ;";

        cmd = SetupCommandObject(query);

        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.PrimaryKeys);

        datatable.Columns["Column1"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_OWNER"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;

        datatable.Columns["Column2"].ColumnName = "PK_NAME";
      }
      else
      {
        cmd = SetupCommandObject("call *HS.OLEDBINFO('KEYS', ?, ?, '', '', '1', '', 0, 1)");
        // This path binds the raw schema and table values, with no case change and no % default.
        cmd.Parameters.Add(new IfxParameter("schema", valid[1]));
        cmd.Parameters.Add(new IfxParameter("tableName", valid[2]));
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.PrimaryKeys);

        datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_PRIMARYKEYS_UCI, null, 0, traceId);
      }

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetForeignKeys']/overload[@name='GetForeignKeys(String[])']/*" />
    private DataTable GetForeignKeys (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_FOREIGNKEYS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Seven markers: catalog, schema and table of the primary-key side, the same three for the
      // foreign-key side, and then the options string.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLFOREIGNKEYS(?,?,?,?,?,?,?)");
      
      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.ForeignKeys, restrictionValues);

      // catalog
      String pkCatalog = HandleCatalogRestriction(valid[0]);

      // catalog
      String fkCatalog = HandleCatalogRestriction(valid[3]);      

      // schema
      SetDefaultSchema(ref valid[1], valid[2]);
      // Each side gets its own default: a table named without a schema, on either side, takes the
      // user id as its schema before case handling.
      SetDefaultSchema(ref valid[4], valid[5]); 
      String pkSchema = HandleSchemaRestriction(valid[1], false);
      String fkSchema = HandleSchemaRestriction(valid[4], false);
      
      // table name
      String pkTablename = HandleDefaultValue(valid[2], false);
      String fkTablename = HandleDefaultValue(valid[5], false);
      
      cmd.Parameters.Add(new IfxParameter("PKcatalog", pkCatalog));
      cmd.Parameters.Add(new IfxParameter("PKschema",  pkSchema));
      cmd.Parameters.Add(new IfxParameter("PKtableName", pkTablename));
      cmd.Parameters.Add(new IfxParameter("FKcatalog", fkCatalog));
      cmd.Parameters.Add(new IfxParameter("FKschema",  fkSchema));
      cmd.Parameters.Add(new IfxParameter("FKtableName", fkTablename));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));
      
      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.ForeignKeys);
      // Only the catalog and schema columns are renamed; table and column names keep the
      // procedure's names.
      datatable.Columns["PKTABLE_CAT"].ColumnName = "PKTABLE_CATALOG";
      datatable.Columns["PKTABLE_SCHEM"].ColumnName = "PKTABLE_SCHEMA";
      datatable.Columns["FKTABLE_CAT"].ColumnName = "FKTABLE_CATALOG";
      datatable.Columns["FKTABLE_SCHEM"].ColumnName = "FKTABLE_SCHEMA";
      
      // Remove column "UNIQUE_OR_PRIMARY" if the catalog proc returned it.
      if (datatable.Columns.IndexOf("UNIQUE_OR_PRIMARY") != -1)
        datatable.Columns.Remove("UNIQUE_OR_PRIMARY");
            
      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_FOREIGNKEYS, null, 0, traceId);
      }
      return datatable;
    }

    /// <summary>
    /// Validates the restrictions, so more than six values throw, and then returns the foreign-key
    /// layout with no rows.
    /// </summary>
    private DataTable GetForeignKeysUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_FOREIGNKEYS_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.ForeignKeys, restrictionValues);

      DataTable datatable = new DataTable(IfxMetaDataCollectionNames.ForeignKeys);
      datatable.Columns.Add(new DataColumn("PKTABLE_CATALOG", typeof(string)));
      datatable.Columns.Add(new DataColumn("PKTABLE_SCHEMA", typeof(string)));
      datatable.Columns.Add(new DataColumn("PKTABLE_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("PKCOLUMN_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("FKTABLE_CATALOG", typeof(string)));
      datatable.Columns.Add(new DataColumn("FKTABLE_SCHEMA", typeof(string)));
      datatable.Columns.Add(new DataColumn("FKTABLE_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("FKCOLUMN_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("KEY_SEQ", typeof(Int16)));
      datatable.Columns.Add(new DataColumn("UPDATE_RULE", typeof(Int16)));
      datatable.Columns.Add(new DataColumn("DELETE_RULE", typeof(Int16)));
      datatable.Columns.Add(new DataColumn("FK_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("PK_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("DEFERRABILITY", typeof(Int16)));


      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_FOREIGNKEYS_UCI, null, 0, traceId);
      }
      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetIndexes']/overload[@name='GetIndexes(String[])']/*" />
    private DataTable GetIndexes (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_INDEXES, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Six markers: catalog, schema, table, the unique flag, the approximate flag and the options
      // string.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLSTATISTICS(?,?,?,?,?,?)");
      
      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Indexes, restrictionValues);
      
      // catalog
      String catalog = HandleCatalogRestriction(valid[0]);

      // schema
      SetDefaultSchema(ref valid[1], valid[2]);
      String schema = HandleSchemaRestriction(valid[1], false);

      // table name
      String table = HandleDefaultValue(valid[2], false);

      // default parameters
      int indexUnique = 0;
      int indexAll = 1;
      // Both flags are passed as integers. unique is 0 for unique indexes only and 1 for all
      // indexes; approxi is 1 unless approximation is turned off, in which case it is 0.
      int unique = indexAll;
      int approxiOff = 0;
      int approxiOn = 1;
      int approxi = approxiOn; 
      
      // Only the text true, in any case, selects unique indexes only, and only false turns
      // approximation off. For example, UNIQUE=TRUE with APPROXIMATE=yes gives unique 0 and
      // approxi 1.
      if ((valid[3] != null) && (String.Compare(valid[3], "true", true) == 0))
        unique = indexUnique;
      if ((valid[4] != null) && (String.Compare(valid[4], "false", true) == 0))
        approxi = approxiOff;

      cmd.Parameters.Add(new IfxParameter("catalog", catalog));
      cmd.Parameters.Add(new IfxParameter("schema",  schema));
      cmd.Parameters.Add(new IfxParameter("table", table));
      // default for IsUnique is all indexes
      cmd.Parameters.Add(new IfxParameter("IsUnique",  unique));
      // default for IsApproximate is 1
      cmd.Parameters.Add(new IfxParameter("IsApproximate",  approxi));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));

      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Indexes);
   
      datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
      datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;


      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_INDEXES, null, 0, traceId);
      }
      
      return datatable;
    }

    private DataTable GetIndexesUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_INDEXES_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Indexes, restrictionValues);

      // catalog
      String catalog = valid[0];

      // schema
      String schema = valid[1];

      // table name
      String table = valid[2];

      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        // map '%' to null
        if (schema == "%")
          schema = null;

        // Reads SQLSpecialColumns with the same query as GetPrimaryKeysUci, so the index rows are
        // key columns. The ODBC statistics columns are added with no values, KEY_SEQ becomes
        // ORDINAL_POSITION, and the empty Column2 literal becomes INDEX_NAME.
        string query = "SELECT '' TABLE_CAT, TABLE_OWNER, TABLE_NAME, " +
          " COLUMN_NAME, KEY_SEQ, '' PK_NAME " +
          " FROM SQLSpecialColumns " +
          " WHERE 1 = 1 ";

        if (schema != null)
          query += " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(schema) + "' ";
        if (table != null)
          query += " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(table) + "' ";

        query += " ORDER BY TABLE_NAME, KEY_SEQ;";

        cmd = SetupCommandObject(query);

        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Indexes);

        datatable.Columns["Column1"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_OWNER"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["TABLE_NAME"].ColumnName = IfxMetaDataColumnNames.TableName;
        datatable.Columns.Add(new DataColumn("NON_UNIQUE", typeof(Int16))); 
        datatable.Columns.Add(new DataColumn("INDEX_QUALIFIER", typeof(string))); 
        datatable.Columns.Add(new DataColumn("TYPE", typeof(Int16))); 
        datatable.Columns.Add(new DataColumn("ASC_OR_DESC", typeof(string))); 
        datatable.Columns.Add(new DataColumn("CARDINALITY", typeof(Int32))); 
        datatable.Columns.Add(new DataColumn("PAGES ", typeof(Int32))); 
        datatable.Columns.Add(new DataColumn(" FILTER_CONDITION", typeof(string))); 
        datatable.Columns["KEY_SEQ"].ColumnName = "ORDINAL_POSITION";
        datatable.Columns["Column2"].ColumnName = "INDEX_NAME";
      }
      else
      {
        // Runs the same KEYS request as GetPrimaryKeysUci, with raw schema and table values, and
        // reshapes the result: PK_NAME becomes INDEX_NAME and KEY_SEQ becomes ORDINAL_POSITION.
        cmd = SetupCommandObject("call *HS.OLEDBINFO('KEYS', ?, ?, '', '', '1', '', 0, 1)");
        cmd.Parameters.Add(new IfxParameter("schema", valid[1]));
        cmd.Parameters.Add(new IfxParameter("table", valid[2]));
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Indexes);

        datatable.Columns.Add(new DataColumn("NON_UNIQUE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("INDEX_QUALIFIER", typeof(string)));
        datatable.Columns.Add(new DataColumn("TYPE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("ASC_OR_DESC", typeof(string)));
        datatable.Columns.Add(new DataColumn("CARDINALITY", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("PAGES ", typeof(Int32)));
        datatable.Columns.Add(new DataColumn(" FILTER_CONDITION", typeof(string)));
        datatable.Columns["TABLE_CAT"].ColumnName = IfxMetaDataColumnNames.TableCatalog;
        datatable.Columns["TABLE_SCHEM"].ColumnName = IfxMetaDataColumnNames.TableSchema;
        datatable.Columns["KEY_SEQ"].ColumnName = "ORDINAL_POSITION";
        datatable.Columns["PK_NAME"].ColumnName = "INDEX_NAME";
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_INDEXES_UCI, null, 0, traceId);
      }

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetDataTypes']/overload[@name='GetDataTypes(String[])']/*" />
    private DataTable GetDataTypes (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;
      
      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_DATATYPES);
      }

      if ((restrictionValues != null) && (restrictionValues.Length > 0))
      {
        HandleTooManyRestrictions(IfxMetaDataCollectionNames.DataTypes);
      }

      // Two markers: the SQL type code to describe and the options string.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLGETTYPEINFO(?,?)");

      // create a command that will get all datatypes (use 0 for the int value in the call proc)
      int dataType = 0; 

      cmd.Parameters.Add(new IfxParameter("datatype", dataType));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));

      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.DataTypes);
    
      // Both columns are dropped by name and must exist. DATA_TYPE and TYPE_NAME are then renamed,
      // and the loop below finds the type code by its new SQL_TYPE name.
      datatable.Columns.Remove("SQL_DATETIME_SUB");
      datatable.Columns.Remove("SQL_DATA_TYPE");

      datatable.Columns["DATA_TYPE"].ColumnName = "SQL_TYPE";
      datatable.Columns["TYPE_NAME"].ColumnName = "SQL_TYPE_NAME";      
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));

      // add apropriate provider types and names
      //
      int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");      
      int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
      int iSqlType = datatable.Columns.IndexOf("SQL_TYPE");    
      int frameworkType = datatable.Columns.IndexOf("FRAMEWORK_TYPE");
      foreach (DataRow row in datatable.Rows)
      {
        // SQL_TYPE must unbox as Int16. Through Ifx32.SQL_TYPE and TypeMap each row gets the
        // provider type number, its IfxType name and the full name of the mapped .NET type; rows
        // that cannot be mapped keep DBNull in all three.
        short iSqlDType = (short)row[iSqlType];
        try
        {
          Ifx32.SQL_TYPE sqldatatype;

          sqldatatype = (Ifx32.SQL_TYPE)iSqlDType;
    
          TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
          row[provType] = (int)typeMap._db2Type;
          row[provName] = ((IfxType)typeMap._db2Type).ToString();
          row[frameworkType] = typeMap._type.FullName;
        }
        catch (System.ArgumentException ae)
        {
          if (tron)
          {
            IfxTrace.PDData1(IFX_TRACE.GET_DATATYPES, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
          }
        }
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_DATATYPES, null, 0, traceId);
      }
      return datatable;
    }

    private DataTable GetDataTypesUci(String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_DATATYPES_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }
      
      // Builds a fixed list of twelve types, SQL type codes 1 to 12, without any server query. The
      // restriction values are only traced, never checked, so any array is accepted.
      DataTable datatable = new DataTable("DataTypes");
      datatable.Columns.Add("SQL_TYPE_NAME", typeof(string));
      datatable.Columns.Add("SQL_TYPE", typeof(Int16));
      datatable.Columns.Add("PRECISION", typeof(Int32));
      datatable.Columns.Add("LITERAL_PREFIX", typeof(string));
      datatable.Columns.Add("LITERAL_SUFFIX", typeof(string));
      datatable.Columns.Add("CREATE_PARAMS", typeof(string));
      datatable.Columns.Add("NULLABLE", typeof(Int16));
      datatable.Columns.Add("CASE_SENSITIVE", typeof(Int16));
      datatable.Columns.Add("SEARCHABLE", typeof(Int16));
      datatable.Columns.Add("UNSIGNED_ATTRIBUTE", typeof(Int16));
      datatable.Columns.Add("MONEY", typeof(Int16));
      datatable.Columns.Add("AUTO_INCREMENT", typeof(Int16));
      datatable.Columns.Add("LOCAL_TYPE_NAME", typeof(string));
      datatable.Columns.Add("MINIMUM_SCALE", typeof(Int16));
      datatable.Columns.Add("MAXIMUM_SCALE", typeof(Int16));
      datatable.Columns.Add("NUM_PREC_RADIX", typeof(Int32));
      datatable.Columns.Add("INTERVAL_PRECISION", typeof(Int16));

      // default values
      DataRow dataRow;

      // Each row sets every column. DBNull marks an attribute that does not apply to the type,
      // such as scale for CHAR.
      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "CHAR";
      dataRow["SQL_TYPE"] = (Int16)1;
      // The SQL_TYPE values written in these rows must stay Int16, because the loop at the end
      // unboxes them with a short cast.
      dataRow["PRECISION"] = (Int32)254; //Width
      dataRow["LITERAL_PREFIX"] = "\"\"";
      dataRow["LITERAL_SUFFIX"] = "\"\"";
      dataRow["CREATE_PARAMS"] = "SIZE";
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)1;
      // Only CHAR and VARCHAR get SEARCHABLE 3; every other type gets 2. In ODBC terms, 3 means
      // searchable with any operator and 2 means searchable with all except LIKE.
      dataRow["SEARCHABLE"] = (Int16)3;
      dataRow["UNSIGNED_ATTRIBUTE"] = DBNull.Value;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "CHAR";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = DBNull.Value;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "NUMERIC";
      dataRow["SQL_TYPE"] = (Int16)2;
      dataRow["PRECISION"] = (Int32)38;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = "PRECISION,SCALE";
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "NUMERIC";
      dataRow["MINIMUM_SCALE"] = (Int16)0;
      dataRow["MAXIMUM_SCALE"] = (Int16)9;
      dataRow["NUM_PREC_RADIX"] = (Int32)10;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "DECIMAL";
      dataRow["SQL_TYPE"] = (Int16)3;
      dataRow["PRECISION"] = (Int32)38;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = "PRECISION,SCALE";
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "DECIMAL";
      dataRow["MINIMUM_SCALE"] = (Int16)0;
      dataRow["MAXIMUM_SCALE"] = (Int16)9;
      dataRow["NUM_PREC_RADIX"] = (Int32)10;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "INTEGER";
      dataRow["SQL_TYPE"] = (Int16)4;
      dataRow["PRECISION"] = (Int32)10;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "INTEGER";
      dataRow["MINIMUM_SCALE"] = (Int16)0;
      dataRow["MAXIMUM_SCALE"] = (Int16)0;
      dataRow["NUM_PREC_RADIX"] = (Int32)10;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "SMALLINT";
      dataRow["SQL_TYPE"] = (Int16)5;
      dataRow["PRECISION"] = (Int32)5;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "SMALLINT";
      dataRow["MINIMUM_SCALE"] = (Int16)0;
      dataRow["MAXIMUM_SCALE"] = (Int16)0;
      dataRow["NUM_PREC_RADIX"] = (Int32)10;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "FLOAT";
      dataRow["SQL_TYPE"] = (Int16)6;
      dataRow["PRECISION"] = (Int32)15;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = "PRECISION";
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "FLOAT";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = (Int32)10;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "REAL";
      dataRow["SQL_TYPE"] = (Int16)7;
      dataRow["PRECISION"] = (Int32)7;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "REAL";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = (Int32)2;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "DOUBLE PRECISION";
      dataRow["SQL_TYPE"] = (Int16)8;
      dataRow["PRECISION"] = (Int32)15;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "DOUBLE PRECISION";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = (Int32)2;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "DATE";
      dataRow["SQL_TYPE"] = (Int16)9;
      dataRow["PRECISION"] = (Int32)10;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "DATE";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = DBNull.Value;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "TIME";
      dataRow["SQL_TYPE"] = (Int16)10;
      dataRow["PRECISION"] = (Int32)8;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = (Int16)0;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "TIME";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = DBNull.Value;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "TIMESTAMP";
      dataRow["SQL_TYPE"] = (Int16)11;
      dataRow["PRECISION"] = (Int32)26;
      dataRow["LITERAL_PREFIX"] = DBNull.Value;
      dataRow["LITERAL_SUFFIX"] = DBNull.Value;
      dataRow["CREATE_PARAMS"] = DBNull.Value;
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)0;
      dataRow["SEARCHABLE"] = (Int16)2;
      dataRow["UNSIGNED_ATTRIBUTE"] = DBNull.Value;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "TIMESTAMP";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = DBNull.Value;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      dataRow = datatable.NewRow();
      dataRow["SQL_TYPE_NAME"] = "VARCHAR";
      dataRow["SQL_TYPE"] = (Int16)12;
      // VARCHAR reports 65535, the largest precision in this list, against 254 for CHAR.
      dataRow["PRECISION"] = (Int32)65535;
      dataRow["LITERAL_PREFIX"] = "\"\"";
      dataRow["LITERAL_SUFFIX"] = "\"\"";
      dataRow["CREATE_PARAMS"] = "SIZE";
      dataRow["NULLABLE"] = (Int16)1;
      dataRow["CASE_SENSITIVE"] = (Int16)1;
      dataRow["SEARCHABLE"] = (Int16)3;
      dataRow["UNSIGNED_ATTRIBUTE"] = DBNull.Value;
      dataRow["MONEY"] = (Int16)0;
      dataRow["AUTO_INCREMENT"] = DBNull.Value;
      dataRow["LOCAL_TYPE_NAME"] = "VARCHAR";
      dataRow["MINIMUM_SCALE"] = DBNull.Value;
      dataRow["MAXIMUM_SCALE"] = DBNull.Value;
      dataRow["NUM_PREC_RADIX"] = DBNull.Value;
      dataRow["INTERVAL_PRECISION"] = DBNull.Value;
      datatable.Rows.Add(dataRow);

      // The provider columns are added after the rows, so they start as DBNull in every row and
      // are filled by the loop below.
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));

      // add apropriate provider types and names
      //
      int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");
      int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
      int iSqlType = datatable.Columns.IndexOf("SQL_TYPE");
      int frameworkType = datatable.Columns.IndexOf("FRAMEWORK_TYPE");
      foreach (DataRow row in datatable.Rows)
      {
        // This cast matches the Int16 SQL_TYPE column created above, so it cannot fail for these
        // rows.
        short iSqlDType = (short)row[iSqlType];
        try
        {
          Ifx32.SQL_TYPE sqldatatype = (Ifx32.SQL_TYPE)iSqlDType;

          TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
          row[provType] = (int)typeMap._db2Type;
          row[provName] = ((IfxType)typeMap._db2Type).ToString();
          row[frameworkType] = typeMap._type.FullName;
        }
        catch (System.ArgumentException ae)
        {
          if (tron)
          {
            IfxTrace.PDData1(IFX_TRACE.GET_DATATYPES_UCI, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
          }
        }
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_DATATYPES_UCI, null, 0, traceId);
      }
      return datatable;
    }
    
    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetProcedures']/overload[@name='GetProcedures(String[])']/*" />   
    private DataTable GetProcedures (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_PROCEDURES, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Four markers: catalog, schema pattern, procedure name pattern and options.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLPROCEDURES(?,?,?,?)");
      
      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Procedures, restrictionValues);

      cmd.Parameters.Add(new IfxParameter("catalog", HandleCatalogRestriction(valid[0])));
      cmd.Parameters.Add(new IfxParameter("schema", HandleSchemaRestriction(valid[1], true)));
      cmd.Parameters.Add(new IfxParameter("procname", HandleDefaultValue(valid[2], true)));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));

      DataTable datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Procedures);
    
      datatable.Columns["PROCEDURE_CAT"].ColumnName = "PROCEDURE_CATALOG";
      datatable.Columns["PROCEDURE_SCHEM"].ColumnName = "PROCEDURE_SCHEMA";

      datatable.Columns.Add(new DataColumn("PROCEDURE_TYPE_NAME", typeof(string)));
      int ptNameC = datatable.Columns.IndexOf("PROCEDURE_TYPE_NAME");
      int ptTypeC = datatable.Columns.IndexOf("PROCEDURE_TYPE");
      // PROCEDURE_TYPE 1 is named SQL_PT_PROCEDURE, 2 SQL_PT_FUNCTION, and any other value
      // SQL_PT_UNKNOWN.
      foreach (DataRow row in datatable.Rows)
      {
        if (row[ptTypeC] != null)
        {
          // The switch unboxes PROCEDURE_TYPE as short, so the reader must report that column as
          // Int16.
          switch ((short)row[ptTypeC])
          {
            case 1:
              row[ptNameC] = "SQL_PT_PROCEDURE";
              break;
            case 2:
              row[ptNameC] = "SQL_PT_FUNCTION";
              break;
            default:
              row[ptNameC] = "SQL_PT_UNKNOWN";
              break;
          }
        }
      }
      
      // Remove column "NUM_INOUT_PARAMS" if the catalog proc returned it.
      if (datatable.Columns.IndexOf("NUM_INOUT_PARAMS") != -1)
        datatable.Columns.Remove("NUM_INOUT_PARAMS");
            
      datatable.AcceptChanges();      

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_PROCEDURES, null, 0, traceId);
      }
      
      return datatable;
    }

    private DataTable GetProceduresUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_PROCEDURES_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.Procedures, restrictionValues);

      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        datatable = new DataTable(IfxMetaDataCollectionNames.Procedures);
        datatable.Columns.Add(new DataColumn("PROCEDURE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROCEDURE_SCHEMA", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROCEDURE_TYPE_NAME", typeof(string)));
      }
      else
      {
        // Lists every entry of &MAP& with no WHERE clause and labels each row SQL_PT_PROCEDURE.
        // The UNIDATA branch above returns an empty three-column table instead.
        cmd = SetupCommandObject("SELECT NAME AS PROCEDURE_NAME,WHO AS PROCEDURE_SCHEMA FROM &MAP&");
        datatable = GetDataTableForCommand(ref cmd, IfxMetaDataCollectionNames.Procedures);

        datatable.Columns.Add(new DataColumn("PROCEDURE_TYPE_NAME", typeof(string)));

        foreach (DataRow row in datatable.Rows)
        {
            row["PROCEDURE_TYPE_NAME"] = "SQL_PT_PROCEDURE";
        }
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_PROCEDURES_UCI, null, 0, traceId);
      }

      return datatable;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetProcedureParameters']/overload[@name='GetProcedureParameters(String[])']/*" />    
    private DataTable GetProcedureParameters (String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_PROCPARMS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // Five markers: catalog, schema pattern, procedure pattern, parameter name pattern and
      // options.
      IfxCommand cmd = SetupCommandObject("CALL SYSIBM.SQLPROCEDURECOLS(?,?,?,?,?)");
      
      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.ProcedureParameters, restrictionValues);

      cmd.Parameters.Add(new IfxParameter("catalog", HandleCatalogRestriction(valid[0])));
      cmd.Parameters.Add(new IfxParameter("schema", HandleSchemaRestriction(valid[1], true)));
      cmd.Parameters.Add(new IfxParameter("procname", HandleDefaultValue(valid[2], true)));
      cmd.Parameters.Add(new IfxParameter("parm_name", HandleDefaultValue(valid[3], true)));
      cmd.Parameters.Add(new IfxParameter("options", SchemaProcOptions));
      
      // GetDataTableForProcedureColumns is used instead of GetDataTableForCommand so that
      // DATA_TYPE arrives as Int16. The (short) cast in the loop below needs that after DATA_TYPE
      // is renamed to SQL_TYPE.
      DataTable datatable = GetDataTableForProcedureColumns(ref cmd, IfxMetaDataCollectionNames.ProcedureParameters);
    
      datatable.Columns.Remove("SQL_DATETIME_SUB");
      datatable.Columns.Remove("BUFFER_LENGTH");
      datatable.Columns.Remove("SQL_DATA_TYPE");
      datatable.Columns["DATA_TYPE"].ColumnName = "SQL_TYPE";
      datatable.Columns["TYPE_NAME"].ColumnName = "SQL_TYPE_NAME";
      datatable.Columns["PROCEDURE_CAT"].ColumnName = "PROCEDURE_CATALOG";
      datatable.Columns["PROCEDURE_SCHEM"].ColumnName = "PROCEDURE_SCHEMA";
      
      // Translate Value of Provider Type Column into SqlTypes, Framework Types and add as separate column
      //
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
      datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
      datatable.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));
      // COLUMN_TYPE_NAME receives a text name for each row's ODBC COLUMN_TYPE code.
      datatable.Columns.Add(new DataColumn("COLUMN_TYPE_NAME", typeof(string)));

      // add apropriate provider types and names
      //
      int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");
      int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
      int frameworkType = datatable.Columns.IndexOf("FRAMEWORK_TYPE");
      int columnType = datatable.Columns.IndexOf("COLUMN_TYPE");
      int columnTypeName = datatable.Columns.IndexOf("COLUMN_TYPE_NAME");
      int iSqlType = datatable.Columns.IndexOf("SQL_TYPE");
      foreach (DataRow row in datatable.Rows)
      {
        short iSqlDType = (short)row[iSqlType];
        try
        {
          Ifx32.SQL_TYPE sqldatatype;
          
          sqldatatype = (Ifx32.SQL_TYPE)iSqlDType;

          TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
          row[provType] = (int)typeMap._db2Type;
          row[provName] = ((IfxType)typeMap._db2Type).ToString();
          row[frameworkType] = typeMap._type.FullName;
        }
        catch (System.ArgumentException ae)
        {
          if (tron)
          {
            IfxTrace.PDData1(IFX_TRACE.GET_PROCPARMS, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
          }
        }

        // This step sits outside the try, so it runs even when the type lookup failed; COLUMN_TYPE
        // is unboxed as short. Codes 1 to 5 name input, input-output, result column, output and
        // return value, so for example 4 gives SQL_PARAM_OUTPUT.
        short value_type = (short)row[columnType];
        switch (value_type)
        {
          case 1:
            row[columnTypeName] = "SQL_PARAM_INPUT";
            break;
          case 2:
            row[columnTypeName] = "SQL_PARAM_INPUT_OUTPUT";
            break;
          case 3:
            row[columnTypeName] = "SQL_RESULT_COL";
            break;
          case 4:
            row[columnTypeName] = "SQL_PARAM_OUTPUT";
            break;
          case 5:
            row[columnTypeName] = "SQL_RETURN_VALUE";
            break;
          default:
            row[columnTypeName] = "SQL_PARAM_TYPE_UNKNOWN";
            break;
        }
      }
      
      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_PROCPARMS, null, 0, traceId);
      }
      return datatable;
    }

    private DataTable GetProcedureParametersUci(String[] restrictionValues)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_PROCPARMS_UCI, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      String[] valid = ValidateRestrictions(IfxMetaDataCollectionNames.ProcedureParameters, restrictionValues);

      // catalog
      String catalog = valid[0];

      // schema
      String schema = valid[1];

      // procedure name
      String procName = valid[2];

      // parameter name
      string paramName = valid[3];


      IfxCommand cmd = null;
      DataTable datatable = null;

      if (_connection.ServerType == "UNIDATA")
      {
        // On UNIDATA the result is the full parameter layout, including the provider and type-name
        // columns, with no rows.
        datatable = new DataTable(IfxMetaDataCollectionNames.ProcedureParameters);
        datatable.Columns.Add(new DataColumn("PROCEDURE_CATALOG", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROCEDURE_SCHEMA", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROCEDURE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_TYPE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("SQL_TYPE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("SQL_TYPE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_SIZE", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("DECIMAL_DIGITS", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("NUM_PREC_RADIX", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("NULLABLE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("REMARKS", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_DEF", typeof(string)));
        datatable.Columns.Add(new DataColumn("CHAR_OCTET_LENGTH", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("ORDINAL_POSITION", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("IS_NULLABLE", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
        datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_TYPE_NAME", typeof(string)));
      }
      else
      {
        string baseQuery = "SELECT NAME AS PROCNAME,WHO AS PROCSCHEMA,VAR,ARGS AS PARM_COUNT,CONSTANTS FROM &MAP&";
        // Schema and procedure name are matched exactly with =, not LIKE. A null value becomes an
        // empty literal, because EscapeSqlLiteral returns null and string concatenation writes
        // null as nothing.
        string restrictionQuery = " where WHO = '" + EscapeSqlLiteral(schema) + "' and NAME = '" + EscapeSqlLiteral(procName) + "'";
            
        cmd = SetupCommandObject(baseQuery + restrictionQuery);
        // The fill helper uppercases result column names, so PROCSCHEMA, PROCNAME and PARM_COUNT
        // can be found by those names below.
        datatable = GetDataTableForProcedureColumns(ref cmd, IfxMetaDataCollectionNames.ProcedureParameters);

        string schemaName = string.Empty;
        string procedureName = string.Empty;
        int parameterCount = 0;
        // Only the first matching row is read, and PARM_COUNT must unbox as int. With no match the
        // count stays 0 and the table ends up with columns only.
        if (datatable.Rows.Count > 0)
        {
          schemaName = (string)datatable.Rows[0]["PROCSCHEMA"];
          procedureName = (string)datatable.Rows[0]["PROCNAME"];
          parameterCount = (int)datatable.Rows[0]["PARM_COUNT"];
        }

        // construct set of fake params
        datatable.Rows.Clear();
        // The query result is discarded and the same DataTable is rebuilt with the ODBC
        // procedure-column layout.
        datatable.Columns.Clear();
        datatable.Columns.Add(new DataColumn("PROCEDURE_CATALOG", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROCEDURE_SCHEMA", typeof(string)));
        datatable.Columns.Add(new DataColumn("PROCEDURE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_TYPE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("SQL_TYPE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("SQL_TYPE_NAME", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_SIZE", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("DECIMAL_DIGITS", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("NUM_PREC_RADIX", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("NULLABLE", typeof(Int16)));
        datatable.Columns.Add(new DataColumn("REMARKS", typeof(string)));
        datatable.Columns.Add(new DataColumn("COLUMN_DEF", typeof(string)));
        datatable.Columns.Add(new DataColumn("CHAR_OCTET_LENGTH", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("ORDINAL_POSITION", typeof(Int32)));
        datatable.Columns.Add(new DataColumn("IS_NULLABLE", typeof(string)));

        // add parameters
        for (int i = 0; i < parameterCount; i++)
        {
          // One row is made per parameter, alike except for name and position. For PARM_COUNT 3
          // the rows are Arg1, Arg2 and Arg3 with ORDINAL_POSITION 1 to 3, each VARCHAR of size
          // 254 with COLUMN_TYPE 2.
          DataRow dataRow = datatable.NewRow();
          dataRow["PROCEDURE_CATALOG"] = string.Empty;
          dataRow["PROCEDURE_SCHEMA"] = schemaName;
          dataRow["PROCEDURE_NAME"] = procedureName;
          dataRow["COLUMN_NAME"] = "Arg" + (i + 1);
          dataRow["COLUMN_TYPE"] = (Int16)2;
          dataRow["SQL_TYPE"] = (Int16)12;
          dataRow["SQL_TYPE_NAME"] = "VARCHAR";
          dataRow["COLUMN_SIZE"] = (Int32)254;
          dataRow["DECIMAL_DIGITS"] = DBNull.Value;
          dataRow["NUM_PREC_RADIX"] = DBNull.Value;
          dataRow["NULLABLE"] = (Int16)1;
          dataRow["REMARKS"] = DBNull.Value;
          dataRow["COLUMN_DEF"] = DBNull.Value;
          dataRow["CHAR_OCTET_LENGTH"] = (Int32)254;
          dataRow["ORDINAL_POSITION"] = (Int32)(i + 1);
          dataRow["IS_NULLABLE"] = "YES";
          datatable.Rows.Add(dataRow);
        }

          // add apropriate provider types and names
          //
          datatable.Columns.Add(new DataColumn("PROVIDER_TYPE", typeof(int)));
          datatable.Columns.Add(new DataColumn("PROVIDER_TYPE_NAME", typeof(string)));
          datatable.Columns.Add(new DataColumn("FRAMEWORK_TYPE", typeof(string)));
          datatable.Columns.Add(new DataColumn("COLUMN_TYPE_NAME", typeof(string)));
          int provType = datatable.Columns.IndexOf("PROVIDER_TYPE");
          int provName = datatable.Columns.IndexOf("PROVIDER_TYPE_NAME");
          int frameworkType = datatable.Columns.IndexOf("FRAMEWORK_TYPE");
          int columnType = datatable.Columns.IndexOf("COLUMN_TYPE");
          int columnTypeName = datatable.Columns.IndexOf("COLUMN_TYPE_NAME");
          int iSqlType = datatable.Columns.IndexOf("SQL_TYPE");

          // Every row built above has COLUMN_TYPE 2 and SQL type 12, so each gets COLUMN_TYPE_NAME
          // SQL_PARAM_INPUT_OUTPUT and the same provider values that TypeMap gives for code 12.
          foreach (DataRow row in datatable.Rows)
          {
            short iSqlDType = (short)row[iSqlType];
            try
            {
              Ifx32.SQL_TYPE sqldatatype = (Ifx32.SQL_TYPE)iSqlDType;

              TypeMap typeMap = TypeMap.FromSqlType(sqldatatype);
              row[provType] = (int)typeMap._db2Type;
              row[provName] = ((IfxType)typeMap._db2Type).ToString();
              row[frameworkType] = typeMap._type.FullName;
            }
            catch (System.ArgumentException ae)
            {
              if (tron)
              {
                IfxTrace.PDData1(IFX_TRACE.GET_PROCPARMS_UCI, 77, IFX_TRACE_DATATYPES.IFXOBJECT_STRING, 0, ae.ToString());
              }
            }

            short value_type = (short)row[columnType];
            switch (value_type)
            {
              case 1:
                row[columnTypeName] = "SQL_PARAM_INPUT";
                break;
              case 2:
                row[columnTypeName] = "SQL_PARAM_INPUT_OUTPUT";
                break;
              case 3:
                row[columnTypeName] = "SQL_RESULT_COL";
                break;
              case 4:
                row[columnTypeName] = "SQL_PARAM_OUTPUT";
                break;
              case 5:
                row[columnTypeName] = "SQL_RETURN_VALUE";
                break;
              default:
                row[columnTypeName] = "SQL_PARAM_TYPE_UNKNOWN";
                break;
            }
          }
      }

      datatable.AcceptChanges();

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_PROCPARMS_UCI, null, 0, traceId);
      }

      return datatable;
    }

    #endregion GET DataTable procs

    #region HELPER METHODS
   
    // helper method for returning recordsets into DataTable
    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='GetDataTableForCommand']/overload[@name='GetDataTableForCommand(ref IfxCommand,String)']/*" />    
    private DataTable GetDataTableForCommand(ref IfxCommand cmd, string tableName)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;
      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_DATATABLE_FOR_CMD, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, tableName);
      }

      // The table takes the name the caller passes. FillDataTableFromDataReader uppercases the
      // result column names and closes the reader, and callers then rename columns by those
      // uppercase names.
      DataTable datatable = new DataTable(tableName);

      // SingleResult asks for the first result set only, and only that one is copied.
      IfxDataReader reader = cmd.ExecuteReaderObject(CommandBehavior.SingleResult, "ExecuteReader");
      FillDataTableFromDataReader(ref datatable, reader);

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_DATATABLE_FOR_CMD, null, 0, traceId);
      }

      return datatable;
    } // end GetDataTableForCommand

    // Copy ProcedureColumns DataReader into DataTable
    //
    private DataTable GetDataTableForProcedureColumns(ref IfxCommand cmd, string tableName)
    {
      // trace
      bool tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;
      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.GET_DATATABLE_FOR_PROCCOLS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, tableName);
      }

      DataTable datatable = new DataTable(tableName);

      IfxDataReader reader = cmd.ExecuteReaderObject(CommandBehavior.SingleResult, "ExecuteReader");
      FillDataTableFromDataReaderForProcedureColumns(ref datatable, reader);

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.GET_DATATABLE_FOR_PROCCOLS, null, 0, traceId);
      }

      return datatable;
    } // end GetDataTableForProcedureColumns

    //
    // Copy DataReader into DataTable for sqlprocedurecolumns stored procedure results
    //
    private int FillDataTableFromDataReaderForProcedureColumns(ref DataTable table, IfxDataReader reader)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.FILL_DATATABLE_FROM_DATAREADER_FOR_PROCCOLS);
      }

      int rows= -1;

      try
      {
        DataColumnCollection columns = table.Columns;
        // The reader's schema table has one row per result column. Its ColumnName is uppercased in
        // place before the DataColumn is created, so every name in the result is uppercase.
        DataTable schema = reader.GetSchemaTable();
        DataRow schemaRow;

        // create columns of table from the schemaTable
        //
        foreach (object item in schema.Rows)
        {
          schemaRow = (DataRow)item;
          schemaRow["ColumnName"] = ((string)schemaRow["ColumnName"]).ToUpper();

          // Four integer columns are forced to Int16 and ORDINAL_POSITION to Int32, whatever type
          // the reader reports. All other columns take the reader's DataType.
          switch (schemaRow["ColumnName"] as string)
          {
            case ("DATA_TYPE"):           // IDS 9.4 Changes DataType from Int16 to Int32
            case ("DECIMAL_DIGITS"):      // IDS 9.4 Changes DataType from Int16 to Int32
            case ("NUM_PREC_RADIX"):
            case ("SQL_DATETIME_SUB"):
              columns.Add(new DataColumn(schemaRow["ColumnName"] as string, typeof(System.Int16)));
              break;
            case ("ORDINAL_POSITION"):
              columns.Add(new DataColumn(schemaRow["ColumnName"] as string, typeof(System.Int32)));
              break;
            default:
              columns.Add(new DataColumn(schemaRow["ColumnName"] as string, schemaRow["DataType"] as Type));
              break;
          }
        }

        // read in data
        while (reader.Read()) 
        {
          schemaRow = table.NewRow();
          // Values are copied by position, which lines up because the columns were added in
          // schema-table order.
          for (int i = 0; i < reader.FieldCount; i++) 
          {
            schemaRow[i] = reader.GetValue(i);
          }
          table.Rows.Add(schemaRow);
          // Each row is accepted as it is added, and the table once more at the end, so the result
          // holds no pending changes.
          schemaRow.AcceptChanges();
          rows++;
        }

        table.AcceptChanges();
      } 
      finally 
      {
        // The reader is closed even when building the columns or reading the rows throws.
        reader.Close();
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.FILL_DATATABLE_FROM_DATAREADER_FOR_PROCCOLS, null, 0, traceId);
      }

      return rows;
    } // end FillDataTableFromDataReaderForProcedureColumns

    //
    // Copy DataReader into DataTable
    //
    private int FillDataTableFromDataReader(ref DataTable table, IfxDataReader reader)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.FILL_DATATABLE_FROM_DATAREADER);
      }

      int rows=-1;

      try 
      {
        DataColumnCollection columns = table.Columns;
        DataTable schema = reader.GetSchemaTable();
        DataRow schemaRow;

        // create columns of table from the schemaTable
        //
        foreach (object item in schema.Rows)
        {
          schemaRow = (DataRow)item;
          // Unlike the procedure-column fill, every column here takes the type the reader reports.
          // The short and int casts in the builders therefore depend on those reported types.
          schemaRow["ColumnName"] = ((string)schemaRow["ColumnName"]).ToUpper();
          
          // IDS 9.4 ChangesDecimal_Digits from Int16 to Int32, so be careful.
          columns.Add(new DataColumn(schemaRow["ColumnName"] as string, schemaRow["DataType"] as Type));
        }
      
       
        while (reader.Read()) 
        {
          schemaRow = table.NewRow();
          for (int i = 0; i < reader.FieldCount; i++) 
          {
            schemaRow[i] = reader.GetValue(i);
          }
          table.Rows.Add(schemaRow);
          schemaRow.AcceptChanges();
          rows++;
        }

        table.AcceptChanges();
      } 
      finally 
      {
        reader.Close();
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.FILL_DATATABLE_FROM_DATAREADER, null, 0, traceId,
                        IFX_TRACE_DATATYPES.SIGNED32, 0, rows);
      }

      return rows;
    } // end FillDataTableFromDataReader

    // Misc Helper Methods

    private IfxCommand SetupCommandObject(string callSql)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.SETUP_CMD, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, callSql);
      }

      // The connection state check runs before the shared command is touched.
      _connection.CheckState("SetupCommandObject");
            
      // Each builder adds its parameters to this same command, so leftovers from an earlier call
      // would otherwise shift the bindings of the ? markers.
      _cmd.Parameters.Clear();
      
      _cmd.CommandType = CommandType.Text;
      _cmd.CommandText = callSql;
      
      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.SETUP_CMD, null, 0, traceId);
      }

      // Returns the shared command itself, not a copy, so every caller receives the same object.
      return _cmd;
    }

    /// <summary>
    /// Always throws. It takes the exception that ADP.IfxMetaDataFactory_TooManyRestrictions
    /// returns for the collection, writes the trace exit, and then throws it, so callers need no
    /// code after the call.
    /// </summary>
    private void HandleTooManyRestrictions(string collectionName)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.HANDLE_2MANY_RESTRICTS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, collectionName);
      }

      Exception e = ADP.IfxMetaDataFactory_TooManyRestrictions(collectionName);

      // trace
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.HANDLE_2MANY_RESTRICTS, null, 0, traceId);
      }

      throw e;
    }

    /// <include file='doc\IFX_MetaDataFactory.cs.eem' path="class/method[@name='HandleCatalogRestrictionValue']/overload[@name='HandleCatalogRestriction(String)']/*" />    
    private String HandleCatalogRestriction(String catalogPattern)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.HANDLE_CATALOGRESTRICT, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, catalogPattern);
      }

      String sysTablesCatalogRestriction;

      // A null catalog becomes null, so no catalog is sent. So does one equal to the connection's
      // database name, except on Ifx_400 servers. The comparison is exact, so a name that differs
      // only in case is treated as a different catalog.
      if ((catalogPattern == null) ||
          ((catalogPattern == _connection.Database) && (_connection.eServerType != IfxServerTypes.Ifx_400))) 
      {
        // default dbname
        sysTablesCatalogRestriction = null;
      } 
      else 
      {
        // A value starting with a double quote is passed as is, quotes kept. Any other value is
        // uppercased, so sales becomes SALES.
        if (catalogPattern.StartsWith("\"")) 
        {
          sysTablesCatalogRestriction = catalogPattern;
        } 
        else 
        {
          sysTablesCatalogRestriction = catalogPattern.ToUpper();
        }
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.HANDLE_CATALOGRESTRICT, null, 0, traceId,
                        IFX_TRACE_DATATYPES.IFXSTRING, 0, sysTablesCatalogRestriction);
      }
      
      return sysTablesCatalogRestriction;
    }

    // the default for this implementation is "PATTERN"
    private String HandleSchemaRestriction(String schemaPattern, bool allowPattern)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.HANDLE_SCHEMARESTRICT, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, schemaPattern);
      }

      // Quoted values keep their quotes and case. Unquoted ones are lowercased on Ifx_IDS and
      // uppercased elsewhere, so Sales becomes sales or SALES. Null becomes % only when
      // allowPattern is true and otherwise stays null.
      String schemaSql = null;
      if (schemaPattern != null) 
      {
        // Only a leading double quote is tested here, and the quotes are not removed;
        // HandleDefaultValue, by contrast, strips them.
        if (schemaPattern.StartsWith("\"")) 
        {
          schemaSql = schemaPattern;
        } 
        else 
        {
          if (_connection.eServerType == IfxServerTypes.Ifx_IDS)
          {
            schemaSql = schemaPattern.ToLower();
          }
          else
          {
            schemaSql = schemaPattern.ToUpper();
          }
        }
      } 
      else if (allowPattern) 
      {
        schemaSql = "%";
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.HANDLE_SCHEMARESTRICT, null, 0, traceId,
                        IFX_TRACE_DATATYPES.IFXSTRING, 0, schemaSql);
      }
      
      return schemaSql;
    }

    // helper method for handling default string. (ie, null restriction value)
    private String HandleDefaultValue(String restrictValue, bool allowPattern)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.HANDLE_DEFAULTVALUE, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, restrictValue);
      }

      // A value quoted at both ends has its quotes stripped and its case kept, so "MyTab" becomes
      // MyTab. Other values follow the rule of lowercase on Ifx_IDS and uppercase elsewhere, and
      // null becomes % only when allowPattern is set.
      String retValue = null;

      if (restrictValue != null)
      {
        if (restrictValue.StartsWith("\"") && restrictValue.EndsWith("\""))
        {
          retValue = restrictValue.Substring(1, restrictValue.Length - 2);
        }
        else
        {
          if (_connection.eServerType == IfxServerTypes.Ifx_IDS)
          {
            retValue = restrictValue.ToLower();
          }
          else
          {
            retValue = restrictValue.ToUpper();
          }
        }
      }
      else if (allowPattern)
      {
        retValue = "%";
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.HANDLE_DEFAULTVALUE, null, 0, traceId,
                        IFX_TRACE_DATATYPES.IFXSTRING, 0, retValue);
      }

      return retValue;
    }

    // helper method to ensure restrictions are valid for a collection and create a proc restricted
    // restrictions array.
    private String[] ValidateRestrictions(String collectionName, String[] restrictionValues)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.VAL_RESTRICTS, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, collectionName,
                         IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(restrictionValues));
      }

      // The count comes from _RestrictionsHash, which the constructor fills. The unboxing cast
      // requires collectionName to be one of its keys.
      int maxCntRestrictions = (int)_RestrictionsHash[collectionName];

      // Set all values to NULL initially
      String[] retVal = new String[maxCntRestrictions];
      // The array always has the collection's full length, so builders can index every restriction
      // position even when the caller gave fewer values.
      for (int i = 0; i < retVal.Length; i++)
      {
        retVal[i] = null;
      }
      
      if ((restrictionValues == null) || (restrictionValues.Length == 0))
      {
        // do nothing...
      }
      else
      {
        // Shorter arrays are padded with nulls; for Columns, {null, "APP"} gives {null, "APP",
        // null, null}. A longer array throws before anything is copied.
        if (restrictionValues.Length > maxCntRestrictions)
        {
          HandleTooManyRestrictions(collectionName);
        }
        
        for (int i = 0; i < restrictionValues.Length; i++)
        {
          retVal[i] = restrictionValues[i];
        }
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.VAL_RESTRICTS, null, 0, traceId,
                        IFX_TRACE_DATATYPES.IFXJAVA_OBJECT_ARRAY, 0, IfxConnPool.DumpObjectArrayAsString(retVal));
      }

      return retVal;
    }
    
    private void VerifyIsOrdinaryValue(String val, String collectionName, String restrictionName)
    {
    }
   
    // helper method for passing list of string values in as referenced values
    private string FixUpRestrictionValueList(string keywordList, bool bOpt)
    {
      // trace
      bool  tron = IfxTrace.IsTraceOn();
      ulong traceId = 0;

      if (tron)
      {
        IfxTrace.PDEntry(IFX_TRACE.FIXUP_RESTRREFVALUE, null, 0, traceId,
                         IFX_TRACE_DATATYPES.IFXSTRING, 0, keywordList);
      }

      // Null passes through unchanged, which leaves the TableTypes parameter null in GetTables.
      string retVal = keywordList;

      if (keywordList != null)
      {
        // The whole list is trimmed and uppercased, then one pair of outer double quotes is
        // stripped. Items are split on commas and are not trimmed one by one.
        keywordList = keywordList.Trim().ToUpper();

        if (keywordList.StartsWith("\"") && keywordList.EndsWith("\""))
        {
          keywordList = keywordList.Substring(1, keywordList.Length-2);
        }

        // create single quoted string list
        string[] values = keywordList.Split(new char[] {','});
        StringBuilder fixedList = new StringBuilder();

        // With bOpt set, the finished list is wrapped in double quotes, the form used for the
        // SCHEMALIST and TABLETYPE options.
        if (bOpt)
          fixedList.Append("\"");

        for (int i = 0; i < values.Length; i++)
        {
          // Items that already start with a single quote are kept as they are, and the others are
          // wrapped. For example, TABLE,'VIEW' gives 'TABLE','VIEW'.
          if (values[i].StartsWith("'"))
          {
            fixedList.Append(values[i]);
          }
          else
          {
            fixedList.Append("'" + values[i] + "'");
          }

          if (i+1 < values.Length)
          {
            fixedList.Append(',');
          }
        }

        if (bOpt)
          fixedList.Append("\"");

        retVal = fixedList.ToString();
      }

      // trace exit
      if (tron)
      {
        IfxTrace.PDExit(IFX_TRACE.FIXUP_RESTRREFVALUE, null, 0, traceId,
                        IFX_TRACE_DATATYPES.IFXSTRING, 0, retVal);
      }

      return retVal;
    }

    // helper method to set the default schema if the table was specified
    private void SetDefaultSchema(ref string schema, string tableName)
    {
      // default pkschema to userid if pktable is specified and pkschema not
      if (tableName != null && tableName.Length != 0) 
      {
        // Only a null or empty schema is filled, and only when a table name is given. The UserId
        // is lowercased on Ifx_IDS and uppercased otherwise, and the ref parameter writes the
        // result back into the caller's restriction array element.
        if (schema == null || schema.Length == 0) 
        {
          if (_connection.eServerType == IfxServerTypes.Ifx_IDS)
          {
            schema = _connection.UserId.ToLower();
          }
          else
          {
            schema = _connection.UserId.ToUpper();
          }
        }
      }
    }

    // helper method to ensure single quoted keywords... appends quotes if needed.
    private string SingleQuoteKeyWord(string keyword)
    {
      // Keeps values that already start with a single quote, or are wrapped in double quotes, and
      // otherwise wraps the value in single quotes, so abc gives 'abc'. StartsWith is called
      // directly, so the keyword must be non-null; SchemaProcOptions checks that before calling.
      if(keyword.StartsWith("'"))
      {
        return keyword;
      }
      else if (keyword.StartsWith("\"") && keyword.EndsWith("\""))
      {
        return keyword;
      }

      return ("'" + keyword + "'");
    }

    // helper method to double single quotes in a value placed inside a quoted SQL literal
    private static string EscapeSqlLiteral(string value)
    {
      // Null is returned as null, which callers that concatenate or format text then write as
      // nothing.
      if (value == null)
      {
        return null;
      }

      // Doubling each single quote keeps the value inside its surrounding quotes, so a'b becomes
      // a''b. Nothing else is changed, so % and _ still act as LIKE wildcards.
      return value.Replace("'", "''");
    }

    #endregion HELPER METHODS
  } // end internal sealed class IfxMetaDataFactory
} // end namespace
