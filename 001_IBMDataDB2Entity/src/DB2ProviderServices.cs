/*
 * Translates Entity Framework command trees into DB2 commands, computes the provider-manifest
 * token for a connection, and creates manifests from such tokens. CreateDbCommandDefinition drives
 * CreateCommand, which takes SQL text and extra settings from SqlGenerator and builds parameters
 * with CreateDB2Parameter. CreateDB2Parameter uses the GetDB2Type helpers to map EDM primitive
 * kinds and facets to DB2Type values. GetDbProviderManifestToken opens the connection if it has to
 * and resolves a schema filter, which is registered in the shared static FilterInfoSList under a
 * lock. The rest of the class is a set of trace helpers that pack component and function ids and
 * call DB2Trace only when tracing is on.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.Metadata.Edm;
using System.Data.Common.CommandTrees;
using System.Reflection;
using System.Linq.Expressions;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace IBM.Data.DB2.Entity
{
  [Obfuscation(Exclude = true, ApplyToMembers = false)]
  internal class DB2ProviderServices : DbProviderServices
  {
    /// <summary>
    /// Single shared provider instance; the class holds no per-instance state, so one object serves
    /// all callers.
    /// </summary>
    internal static readonly DB2ProviderServices Instance = new DB2ProviderServices();

    /// <summary>
    /// Process-wide registry of distinct schema-filter settings, keyed by a small integer id that
    /// is written into the manifest token; reads and writes happen under a lock on this list in
    /// GetDbProviderManifestToken.
    /// </summary>
    internal static SortedList<int, InternalStruct6> FilterInfoSList = new SortedList<int, InternalStruct6>();

/// <summary>
/// Entry point used by Entity Framework: builds a prototype DB2Command from the tree and wraps it
/// in a command definition, with trace entry and exit under function number 2.
/// </summary>
protected override DbCommandDefinition CreateDbCommandDefinition(
      DbProviderManifest manifest,
      DbCommandTree commandTree)
    {
      DB2Trace.Entity_CheckDB2Trace();
      pdApiEntry2 (2, PD_TYPE_STRING,0, manifest, PD_TYPE_STRING,0, commandTree);
      // The prototype carries the SQL text, command type, parameters and DB2-specific settings;
      // CreateCommandDefinition derives the definition from it.
      DbCommand prototype = this.CreateCommand(manifest, commandTree);
      DbCommandDefinition dbCommandDefinition = (DbCommandDefinition) this.CreateCommandDefinition(prototype);        
      pdApiExit (2);
      return dbCommandDefinition;
    }

    /// <summary>
    /// Produces a DB2Command for one command tree: SQL and post-processing settings come from
    /// SqlGenerator, and parameters come from both the tree and the generator. Tree parameters are
    /// always added before generator parameters.
    /// </summary>
    private DbCommand CreateCommand(DbProviderManifest manifest, DbCommandTree commandTree)
    {
      pdFncEntry2 (3, PD_TYPE_STRING,0, manifest, PD_TYPE_STRING,0, commandTree);

      if (manifest == null)
        throw new ArgumentNullException("manifest");
      if (commandTree == null)
        throw new ArgumentNullException("commandTree");

      List<DbParameter> parameters;
      CommandType commandType;
      Dictionary<int, TypeCode> overrideColumnReturnTypes;
      List<string> replaceParametersWithValues;
      string[] rowsToSkipAndLimit;

      // bEFCaller is set before any other property, so the command is marked as coming from this
      // provider from the start.
      DB2Command db2Command = new DB2Command();
      db2Command.bEFCaller = true ;
      // SqlGenerator returns the SQL text and, through out arguments, generated parameters,
      // command type, column type overrides, parameters to inline as values, and skip/limit
      // settings; all of them are copied onto the command below.
      db2Command.CommandText = SqlGenerator.GenerateSql((DbCommandTree) commandTree, (DB2ProviderManifest) manifest, out parameters, out commandType, out overrideColumnReturnTypes, out replaceParametersWithValues, out rowsToSkipAndLimit);
      pdFncData1 (3, 20, PD_TYPE_STRING,0, db2Command.CommandText);
      db2Command.CommandType = commandType;
      // Only function-call trees carry an EdmFunction, whose declared parameter metadata (name,
      // type, mode) is preferred over the tree's own parameter types.
      EdmFunction function = (EdmFunction) null;
      if (commandTree is DbFunctionCommandTree)
        function = ((DbFunctionCommandTree) commandTree).EdmFunction;
      db2Command.OverrideColumnReturnTypes = overrideColumnReturnTypes;
      db2Command.ReplaceParametersWithValues = replaceParametersWithValues;
      db2Command.RowsToSkipAndLimit = rowsToSkipAndLimit;
      db2Command.AllowBooleanInputInParameters = true ;
      // Every tree parameter becomes a DB2Parameter with a DBNull value; Entity Framework fills in
      // real values later.
      foreach (KeyValuePair<string, TypeUsage> keyValuePair in commandTree.Parameters)
      {
        FunctionParameter functionParameter;
        // A parameter matched on the function, with the case-sensitive lookup (false for
        // ignoreCase), takes the function's mode, so it can be Out or InOut; any other parameter
        // is treated as input.
        DB2Parameter parameter =
          (function == null || !function.Parameters.TryGetValue(keyValuePair.Key, false, out functionParameter))
          ? CreateDB2Parameter(keyValuePair.Key, keyValuePair.Value, ParameterMode.In, DBNull.Value)
          : CreateDB2Parameter(functionParameter.Name, functionParameter.TypeUsage, functionParameter.Mode, DBNull.Value);
        db2Command.Parameters.Add(parameter);
      }
      // Generator-made parameters are accepted only for insert, update and delete trees; for a
      // query or function tree their presence is an error.
      if (parameters != null && 0 < parameters.Count)
      {
        if (!((commandTree is DbInsertCommandTree) || (commandTree is DbUpdateCommandTree) || (commandTree is DbDeleteCommandTree)))
        {
          throw new InvalidOperationException("SqlGenParametersNotPermitted");
        }
        foreach (DbParameter parameter in parameters)
        {
          db2Command.Parameters.Add(parameter);
        }
      }
      pdFncExit (3);
      return (DbCommand) db2Command;
    }

    /// <summary>
    /// Builds the token that Entity Framework later passes to GetDbProviderManifest: "type,
    /// version, mask, filterId", with ",true" added when EF case sensitivity is on. For example,
    /// with server version V, bitmask M and a filter registered as 0, the result is "T, V, M, 0".
    /// </summary>
    protected override string GetDbProviderManifestToken(DbConnection connection)
    {
      DB2Trace.Entity_CheckDB2Trace();
      pdApiEntry (4);
      if (connection == null)
        throw new ArgumentException("connection");

      DB2Connection conn = connection as DB2Connection;
      if (conn == null)
        throw new ArgumentException("The connection is not of type 'DB2Connection'.");
      if (string.IsNullOrEmpty(conn.ConnectionString))
        throw new ArgumentException("Could not determine storage version; a valid storage connection or a version hint is required.");
      pdApiData1 (4,10, PD_TYPE_NMP_CONNECTIONSTRING,0,conn.ConnectionString);
      
      // Server properties require an open connection; the flag makes sure only a connection opened
      // here is closed in the finally block, so a connection the caller passed in open stays open.
      bool fOpenedConnection = false;
      try
      {
        if (conn.State != ConnectionState.Open)
        {
          conn.Open();
          fOpenedConnection = true;
        }

        string filterCode = "";
        // The lock covers both the containment check and the add, so two threads with the same new
        // filter can't register it under two ids.
        lock (FilterInfoSList)
        {
          InternalStruct6 filterString = InternalStruct6.GetNew();
          filterString.SetDefault();
          // In design time the filter comes from the connection's VsToolsFilter, and its schema
          // part is normalized by the format its Version names; "1.0" uses the space-separated
          // form.
          if (DB2ConnPool.InDesignTime)
          {
            filterString = conn.VsToolsFilter;
            if (filterString.Version.Equals("1.0"))
            {
              filterString.SchemaFilter = Process_VSAI_SchemaFilter(filterString.SchemaFilter);
            }
            else
            {
              filterString.SchemaFilter = Process_ConnectionSetting_SchemaFilter(conn, filterString.SchemaFilter);
            }
          
          }
          else if (!String.IsNullOrEmpty(conn._connSettings._szInternalProperty9))
          {
            // When this connection setting is non-empty, the connection's filter is used as it
            // stands, with no schema processing.
            filterString = conn.VsToolsFilter;
          }
          else
          {
            // Passing null makes the schema list come from the connection settings.
            filterString.SchemaFilter = Process_ConnectionSetting_SchemaFilter(conn, null);
          }
          #region ObtainFilterCode
          int filterId = 0;
          // Ids are handed out as the current count, so entries get 0, 1, 2 and so on; an equal
          // filter seen before reuses its id. For example, with two entries stored, a new filter
          // gets id 2.
          if (!FilterInfoSList.ContainsValue(filterString))
          {
            filterId = FilterInfoSList.Count;
            FilterInfoSList.Add(filterId, filterString);
          }
          else
          {
            // IndexOfValue gives the position in key order, and Keys at that position maps it back
            // to the id.
            filterId = FilterInfoSList.Keys[FilterInfoSList.IndexOfValue(filterString)];
          }
          filterCode = filterId.ToString();
          #endregion
        }
        string serverName = null;
        // Prireria servers get a major.minor.revision version, where the revision is read from the
        // server. Other servers use ServerVersion as it is.
        if (conn.ServerType != null && conn.ServerType.StartsWith("IDS"))
        {
          // For a server type starting with "IDS", the version is rebuilt as major.minor.revision;
          // for example, major 11, minor 70 and revision "7300" give "11.70.7300".
          serverName = conn.ServerType + ", " + conn.ServerMajorVersion + "." + conn.ServerMinorVersion + "." + GetPrireriaServerRevisionVersion(conn) + ", ";
        }
        else
        {
          serverName = conn.ServerType + ", " + conn.ServerVersion + ", ";
        }
        // The support bitmask and the filter id always close the token, so equal servers with
        // different filters get different tokens and therefore different manifests.
        serverName = serverName + conn._dbcWrapper.ServerSupportBitMask1 + ", " + filterCode;
        if (conn._connSettings._bEnableEFCaseSensitivity)
        {
          // The flag's ToString is lowercased, so the suffix is ",true"; no space follows the
          // comma, unlike the other separators.
          serverName = serverName + "," + conn._connSettings._bEnableEFCaseSensitivity.ToString().ToLower();
        }
        pdApiData1 (4,20, PD_TYPE_STRING,0 ,serverName);
        return serverName;
      }
      finally
      {
        // Runs even when building the token throws, so a connection opened here is never left
        // open.
        if (fOpenedConnection)
        {
          conn.Close();
        }
        pdApiExit (4);
      }
    }

    /// <summary>
    /// Turns a token from GetDbProviderManifestToken into a manifest; a null or empty token throws
    /// because no version can be derived.
    /// </summary>
    protected override DbProviderManifest GetDbProviderManifest(string versionHint)
    {
      DB2Trace.Entity_CheckDB2Trace();
      pdApiEntry1 (5,PD_TYPE_STRING, 0, versionHint);
      if (string.IsNullOrEmpty(versionHint))
        throw new ArgumentException("Could not determine store version; a valid store connection or a version hint is required.");
      DB2ProviderManifest pm = new DB2ProviderManifest(versionHint);
      pdApiExit (5);
      return pm;
    }

    /// <summary>
    /// Creates a parameter with the given name and value, then fixes its direction, DB2 type, size
    /// and nullability from the EDM type. Each property is written only when it differs from the
    /// default, except that size and nullability are always written for output parameters.
    /// </summary>
    internal static DB2Parameter CreateDB2Parameter(string name, TypeUsage type, ParameterMode mode, object value)
    {
      pdFncEntry4 (6, PD_TYPE_STRING,0,name, PD_TYPE_STRING,0,type, PD_TYPE_STRING,0,mode, PD_TYPE_STRING,0,value);

      int? parameterSize;
      DB2Parameter oDB2Parameter = new DB2Parameter(name, value);
      // The direction comes from the EDM parameter mode, for example Out to Output and InOut to
      // InputOutput.
      ParameterDirection direction = MetadataHelpers.ParameterModeToParameterDirection(mode);
      if (direction != oDB2Parameter.Direction)
      {
        oDB2Parameter.Direction = direction;
      }
      // Any mode other than In counts as output here, which changes sizing and forces size and
      // nullability to be written.
      bool isOutParam = (mode != ParameterMode.In);
      DB2Type dbType = GetDB2Type(type, isOutParam, out parameterSize);
      // GetDB2Type returns Invalid for Boolean on purpose, so booleans get the generic
      // DbType.Boolean; any other Invalid kind has no store type and throws NotSupportedException.
      if (dbType == DB2Type.Invalid)
      {
        if (MetadataHelpers.GetPrimitiveTypeKind(type) == PrimitiveTypeKind.Boolean)
        {
          oDB2Parameter.DbType = System.Data.DbType.Boolean;
        }
        else
        {
          throw new NotSupportedException(
            string.Format(
              "There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.",
              type, MetadataHelpers.GetPrimitiveTypeKind(type)));
        }
      }
      else if (oDB2Parameter.DB2Type != dbType)
      {
        oDB2Parameter.DB2Type = dbType;
      }
      // A size is set only when GetParameterSize gave one: always for output parameters, and for
      // inputs only when it differs from the current size.
      if (parameterSize != null && (isOutParam || oDB2Parameter.Size != parameterSize.Value))
      {
        oDB2Parameter.Size = parameterSize.Value;
      }
      bool isNullable = MetadataHelpers.IsNullable(type);
      // Nullability comes from the EDM type facets and is always written for output parameters.
      if (isOutParam || isNullable != oDB2Parameter.IsNullable)
      {
        oDB2Parameter.IsNullable = isNullable;
      }
      pdFncExit (6);
      return oDB2Parameter;
    }

    /// <summary>
    /// Maps the EDM primitive kind to a DB2Type; size stays null except for String and Binary,
    /// where it holds the max length (or int.MaxValue for outputs without one).
    /// </summary>
    private static DB2Type GetDB2Type(TypeUsage type, bool isOutParam, out int? size)
    {
      pdFncEntry2 (7, PD_TYPE_STRING,0, type, PD_TYPE_BOOL,0, isOutParam);

      DB2Type dbType;

      PrimitiveTypeKind primitiveTypeKind = MetadataHelpers.GetPrimitiveTypeKind(type);

      size = null;
      switch (primitiveTypeKind)
      {
        // Boolean has no DB2Type mapping here; CreateDB2Parameter treats this Invalid as a boolean
        // parameter.
        case PrimitiveTypeKind.Boolean:
          dbType = DB2Type.Invalid;
          break;

        case PrimitiveTypeKind.DateTime:
          dbType = GetDatetimeDbType(type);
          break;

        case PrimitiveTypeKind.Time:
          dbType = DB2Type.Time;
          break;

        case PrimitiveTypeKind.Decimal:
          dbType = DB2Type.Decimal;
          break;

        case PrimitiveTypeKind.Double:
          dbType = DB2Type.Float;
          break;

        case PrimitiveTypeKind.Int16:
          dbType = DB2Type.SmallInt;
          break;

        case PrimitiveTypeKind.Int32:
          dbType = DB2Type.Integer;
          break;

        case PrimitiveTypeKind.Int64:
          dbType = DB2Type.BigInt;
          break;

        case PrimitiveTypeKind.Single:
          dbType = DB2Type.Real;
          break;

        case PrimitiveTypeKind.String:
          // The size is computed before the type so that the out value is set whatever the string
          // mapping yields.
          size = GetParameterSize(type, isOutParam);
          dbType = GetStringDbType(type);
          break;

        case PrimitiveTypeKind.Binary:
          size = GetParameterSize(type, isOutParam);
          dbType = GetBinaryDbType(type);
          break;

        // Unmapped kinds (for example Guid or Byte) are traced with their kind and returned as
        // Invalid, which makes CreateDB2Parameter throw.
        default:
          pdFncData1 (7,10,PD_TYPE_STRING,0,primitiveTypeKind);
          dbType = DB2Type.Invalid;
          break;
      }
      pdFncExit1 (7, 0,PD_TYPE_SINT, 0, size.HasValue ? size.Value : -1);
      return dbType;
    }

    /// <summary>
    /// Returns the MaxLength facet when there is one; otherwise output parameters get int.MaxValue
    /// so they can hold any returned length, and inputs get null so their size is left unset.
    /// </summary>
    private static int? GetParameterSize(TypeUsage type, bool isOutParam)
    {
      pdFncEntry2 (8, PD_TYPE_STRING,0, type, PD_TYPE_BOOL,0, isOutParam);

      int maxLength;

      int? returnedSize;

      if (MetadataHelpers.TryGetMaxLength(type, out maxLength))
      {
        returnedSize = new int?(maxLength);
      }
      else
      {
        returnedSize = isOutParam ? new int?(int.MaxValue) : null;
      }
      pdFncExit1 (8, 0, PD_TYPE_SINT, 0, returnedSize.HasValue ? returnedSize.Value : -1);
      return returnedSize;
    }

    /// <summary>
    /// Chooses Xml, Char or VarChar for a string type; a primitive type that is not String gives
    /// Invalid.
    /// </summary>
    private static DB2Type GetStringDbType(TypeUsage type)
    {
      pdFncEntry1 (9, PD_TYPE_STRING, 0, type);

      DB2Type returnedDbType;

      if ((type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType)
          && (((PrimitiveType)type.EdmType).PrimitiveTypeKind != PrimitiveTypeKind.String))
      {
        returnedDbType = DB2Type.Invalid;
      }
      else
      {
        string name = type.EdmType.Name;

        // The type name is compared without regard to case, so "XML" and "Xml" both map to
        // DB2Type.Xml.
        if (name.ToLowerInvariant() == "xml")
        {
          returnedDbType = DB2Type.Xml;
        }
        else
        {
          bool isUnicode;
          if (!MetadataHelpers.TryGetIsUnicode(type, out isUnicode))
          {
            isUnicode = true;
          }
          bool isFixedLength;
          if (!MetadataHelpers.TryGetIsFixedLength(type, out isFixedLength))
          {
            isFixedLength = false;
          }

          // A missing FixedLength facet counts as variable length, so strings default to VarChar;
          // Char is used only when the facet is true.
          if (isFixedLength)
          {
            returnedDbType = DB2Type.Char;
          }
          else
          {
            returnedDbType = DB2Type.VarChar;
          }
        }
      }
      pdFncExit1 (9, 0,PD_TYPE_STRING, 0, returnedDbType);
      return returnedDbType;

    }

    /// <summary>
    /// Chooses Binary for fixed-length binary types and VarBinary otherwise, including when the
    /// FixedLength facet is missing; a primitive type that is not Binary gives Invalid.
    /// </summary>
    private static DB2Type GetBinaryDbType(TypeUsage type)
    {
      pdFncEntry1 (10, PD_TYPE_STRING, 0, type);

      DB2Type returnedDbType;

      if ((type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType)
          && (((PrimitiveType)type.EdmType).PrimitiveTypeKind != PrimitiveTypeKind.Binary))
      {
        returnedDbType = DB2Type.Invalid;
      }
      else
      {
        bool isFixedLength;
        if (!MetadataHelpers.TryGetIsFixedLength(type, out isFixedLength))
        {
          isFixedLength = false;
        }

        returnedDbType = isFixedLength ? DB2Type.Binary : DB2Type.VarBinary;
      }
      pdFncExit1 (10, 0, PD_TYPE_STRING, 0, returnedDbType);
      return returnedDbType;
    }

    /// <summary>
    /// Tells date-only columns from timestamps by the precision facet.
    /// </summary>
    private static DB2Type GetDatetimeDbType(TypeUsage type)
    {
      DB2Type returnedDbType;

      if ((type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType)
          && (((PrimitiveType)type.EdmType).PrimitiveTypeKind != PrimitiveTypeKind.DateTime))
      {
        returnedDbType = DB2Type.Invalid;
      }
      else
      {
        // A missing precision defaults to 6, so DateTime without a precision facet maps to
        // Timestamp; only an explicit precision of 0 gives Date.
        byte facetValueOrDefault = MetadataHelpers.GetFacetValueOrDefault<byte>(type, MetadataHelpers.PrecisionFacetName, 6);
        if (facetValueOrDefault == 0)
        {
          returnedDbType = DB2Type.Date;
        }
        else
        {
          returnedDbType = DB2Type.Timestamp;
        }
      }
      return returnedDbType;
    }

    /// <summary>
    /// Normalizes a schema filter from connection settings: null falls back to the connection's
    /// schema list, "*ALL" or empty means no filter, surrounding double quotes are removed, and
    /// "*USRLIBL" is expanded into a quoted schema list.
    /// </summary>
    private string Process_ConnectionSetting_SchemaFilter(DB2Connection conn, string SchemaFilter)
    {
      pdFncEntry3 (65, PD_TYPE_STRING, 0, conn._connSettings._kwSchemaList, PD_TYPE_STRING, 0, SchemaFilter, PD_TYPE_SINT, 0, conn.eServerType);
      if (SchemaFilter == null)
      {
        SchemaFilter = conn._connSettings._kwSchemaList;
      }
      // Any filter containing "*ALL" is cleared entirely, even if it also names other schemas.
      if (
        String.IsNullOrEmpty(SchemaFilter)
        ||
        SchemaFilter.Contains("*ALL")
        )
      {
        SchemaFilter = String.Empty;
      }
      // Stripping runs after the *ALL check, so for example "\"A,B\"" becomes "A,B".
      if (SchemaFilter.StartsWith("\"") && SchemaFilter.EndsWith("\""))
      {
        SchemaFilter = SchemaFilter.Substring(1, SchemaFilter.Length - 2);
      }
      // The expansion query runs only for ISERIES servers at major version 6 or later; on other
      // servers the token is replaced with an empty string.
      if (SchemaFilter.Contains("*USRLIBL"))
      {
        StringBuilder strBuilder = new StringBuilder();
        if (conn.eServerType == DB2ServerTypes.ISERIES
          &&
          conn.ServerMajorVersion >= 6
          )
        {
          try
          {
            DB2Command Iseries_SchemaFilter_Cmd = conn.CreateCommand();
            // The catalog procedure is asked for schemas only (GETSCHEMAS=1), with the *USRLIBL
            // token passed as the schema pattern; the doubled single quotes escape the inner
            // quotes in the SQL literal.
            Iseries_SchemaFilter_Cmd.CommandText = "call sysibm.sqltables ('', '*USRLIBL', '', '', 'GETSCHEMAS=1;DATATYPE=''JDBC''')";

            DB2DataReader reader = Iseries_SchemaFilter_Cmd.ExecuteReader();
            bool first = true;
            while (reader.Read())
            {
              if (!first)
              {
                strBuilder.Append(",");
              }
              // Each schema name is wrapped in single quotes and joined with commas, so schemas A
              // and B give 'A','B'.
              strBuilder.Append("'").Append(reader.GetString(0)).Append("'");
              first = false;
            }
            reader.Close();
          }
          catch (Exception ex)
          {
            // A failing lookup is only traced, so the token is replaced with whatever was
            // collected before the error, possibly nothing.
            ADP.TraceException(ex);
          }

        }
        // Every occurrence of the token is replaced with the same list.
        SchemaFilter = SchemaFilter.Replace("*USRLIBL", strBuilder.ToString());
      }
      pdFncExit1 (65, 0, PD_TYPE_STRING, 0, SchemaFilter);
      return SchemaFilter;
    }

    /// <summary>
    /// Turns a space-separated schema list into a comma-separated list of quoted names; for example
    /// "A B" becomes " 'A' , 'B' " and "A" becomes "'A'".
    /// </summary>
    private string Process_VSAI_SchemaFilter(string SchemaFilter)
    {
      // Only a space after the first character triggers splitting; a filter starting with a space
      // is quoted whole, for example " A B" becomes "' A B'".
      if (SchemaFilter.IndexOf(" ") > 0)
      {
        string DELIMITED = " ";
        char[] delimArray = DELIMITED.ToCharArray();
        string[] strArray = SchemaFilter.Split(delimArray);
        StringBuilder strBuilder = new StringBuilder();
        // Despite its name, this flag turns true once the first name is written, so commas go only
        // between names; empty pieces from repeated spaces are skipped.
        bool first = false;
        foreach (string str in strArray)
        {
          if (str.Trim() != String.Empty)
          {
            if (first)
            {
              strBuilder.Append(",");
            }
            strBuilder.Append(" '" + str + "' ");
            first = true;
          }
        }
        SchemaFilter = strBuilder.ToString();

      }
      else
      {
        // An empty filter stays empty instead of becoming a pair of quotes.
        if (SchemaFilter.Length > 0)
        {
          SchemaFilter = "'" + SchemaFilter + "'";
        }
      }
      return SchemaFilter;

    }

    /// <summary>
    /// Reads the server's level string and turns it into a four-character revision for the manifest
    /// token; any failure or unrecognized text gives "0000".
    /// </summary>
    private string GetPrireriaServerRevisionVersion(DB2Connection Conn)
    {
      pdFncEntry(67);
      // Default returned when the query finds no row, throws, or the text matches no rule below.
      string PrireriaVersion = "0000";
      DB2DataReader reader = null;
      DB2Command cmd = null;
      try
      {
        string stmt = "select first 1 dbinfo('version', 'level') from systables;";
        cmd = new DB2Command(stmt, Conn);
        reader = cmd.ExecuteReader();
        string dataReturned = null;
        if (reader.Read())
        {
          dataReturned = reader.GetString(0);
        }
        pdFncData1 (67, 0, PD_TYPE_STRING, 0, dataReturned);
        // Special case: a server at 11.70 whose level text contains "7W3" reports "7300"
        // regardless of the other rules.
        if (dataReturned != null && Conn.ServerMajorVersion == 11 && Conn.ServerMinorVersion == 70 && dataReturned.Contains("7W3"))
        {
          PrireriaVersion = "7300";
        }
        else if (dataReturned != null && dataReturned.Length >= 2)
        {
          string relVers = null;
          // Characters from index 1 are used, one or two of them; for example "A57" gives "57" and
          // "A5" gives "5".
          if (dataReturned.Length >= 3)
          {
            relVers = dataReturned.Substring(1, 2);
          }
          else
          {
            relVers = dataReturned.Substring(1, 1);
          }

          char[] relArray = relVers.ToCharArray();

          // Two digits become digits plus "00" ("57" to "5700"); otherwise a leading digit becomes
          // digit plus "000" ("5C" to "5000"); if neither matches, "0000" stays.
          if (relArray.Length == 2 && Char.IsDigit(relArray[0]) && Char.IsDigit(relArray[1]))
          {
            PrireriaVersion = relVers + "00";
          }
          else if (Char.IsDigit(relArray[0]))
          {
            // A char plus a string concatenates as text, so '5' + "000" yields "5000" and not a
            // numeric sum.
            PrireriaVersion = relArray[0] + "000";
          }

        }
      }
      catch (Exception ex)
      {
        // Any error in the query or parsing is traced and the default is restored.
        pdFncData1 (67, 1, PD_TYPE_STRING, 0, ex);
        PrireriaVersion = "0000";
      }

      finally
      {
        // The reader is closed before the command is disposed, on both success and failure paths.
        if (reader != null)
        {
          reader.Close();
        }
        if (cmd != null)
        {
          cmd.Dispose();
        }
        pdFncExit1 (67, 0, PD_TYPE_STRING, 0, PrireriaVersion);
      }
      return PrireriaVersion;

    }

    /// <summary>
    /// Category codes put into trace ids: external for public entry points (the pdApi helpers),
    /// internal for private functions (the pdFnc helpers).
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
     internal static uint PROD_DB2 = 3;
     internal static uint SQLT_EF = 193;
     /// <summary>
     /// Bit positions for packing: category from bit 16, component from bit 19, product from bit
     /// 27.
     /// </summary>
     internal static uint ECF_ID_CAT_SHIFT = 16;
     internal static uint ECF_ID_COMP_SHIFT = 19;
     internal static uint ECF_ID_PROD_SHIFT = 27;
     internal static uint PD_TYPE_BOOL = 34;
     internal static uint PD_TYPE_STRING = 6;
     internal static uint PD_TYPE_SINT = 13;
     internal static uint PD_TYPE_UINT = 3;
     internal static uint PD_TYPE_PTR = 1;
     internal static uint PD_TYPE_HEXDUMP = 4;
     internal static uint PD_TYPE_DECIMAL = 35;
     internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    /// <summary>
    /// Packs product, component, category and function into one id with OR, so fields stay separate
    /// only while func is below 65536, cat below 8 and comp below 256. For example, EF_API_ID(2) =
    /// 3&lt;&lt;27 | 193&lt;&lt;19 | 3&lt;&lt;16 | 2 = 504037378.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func) {
       return (uint)(func) | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
    }

    /// <summary>
    /// Trace id for a public entry point, given its function number.
    /// </summary>
    internal static uint EF_API_ID(uint fnc) {
       return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_EXTERNAL_API, fnc);
    }

    /// <summary>
    /// Same as EF_API_ID but with the internal category, so internal function 3 and public function
    /// 3 get different ids.
    /// </summary>
    internal static uint EF_FNC_ID(uint fnc) {
       return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_INTERNAL_API, fnc);
    }

    /// <summary>
    /// Checks whether tracing is on for this component; every helper below checks it first, so
    /// nothing is built or sent when tracing is off.
    /// </summary>
    internal static bool isTraceOn() {
       return DB2Trace.IsTraceOn(SQLT_EF);
    }

    /// <summary>
    /// In the pdApi helpers, each t/s/d triple is a PD_TYPE code, a size (0 in every call in this
    /// file) and the value to trace.
    /// </summary>
    internal static void pdApiEntry(uint  fnc) {
       if (isTraceOn()) {
          DB2Trace.PDEntry(EF_API_ID(fnc));
       }
    }

    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1) {
       if (isTraceOn()) {
          DB2Trace.PDEntry1(EF_API_ID(fnc), t1, s1, d1);
       }
    }

    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2) {
       if (isTraceOn()) {
          DB2Trace.PDEntry2(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2);
       }
    }

    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) {
       if (isTraceOn()) {
          DB2Trace.PDEntry3(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
       }
    }

    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) {
       if (isTraceOn()) {
          DB2Trace.PDEntry4(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
       }
    }

    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) {
       if (isTraceOn()) {
          DB2Trace.PDEntry5(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
       }
    }

    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7) {
       if (isTraceOn()) {
          DB2Trace.PDEntry7(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
       }
    }

    /// <summary>
    /// Exit helpers without an rc argument report a return code of 0; every exit helper passes 0
    /// for the extra ulong.
    /// </summary>
    internal static void pdApiExit(uint fnc) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit(EF_API_ID(fnc), 0, l1);
       }
    }

    internal static void pdApiExitRC(uint fnc, int rc) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit(EF_API_ID(fnc), rc, l1);
       }
    }

    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit1(EF_API_ID(fnc), rc, l1, t1, s1, d1);
       }
    }

    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit2(EF_API_ID(fnc), rc, l1, t1, s1, d1, t2, s2, d2);
       }
    }

    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit3(EF_API_ID(fnc), rc, l1, t1, s1, d1, t2, s2, d2, t3, s3, d3);
       }
    }

    /// <summary>
    /// The probe argument tells apart several data points traced inside one function, for example
    /// probes 10 and 20 in GetDbProviderManifestToken.
    /// </summary>
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1) {
       if (isTraceOn()) {
          DB2Trace.PDData1(EF_API_ID(fnc), probe, t1, s1, d1);
       }
    }

    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) {
       if (isTraceOn()) {
          DB2Trace.PDData2(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
       }
    }

    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) {
       if (isTraceOn()) {
          DB2Trace.PDData3(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
       }
    }

    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) {
       if (isTraceOn()) {
          DB2Trace.PDData4(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
       }
    }

    /// <summary>
    /// The pdFnc helpers mirror the pdApi ones but use the internal-category id, and are called
    /// from the private helpers of this class.
    /// </summary>
    internal static void pdFncEntry(uint fnc) {
       if (isTraceOn()) {
          DB2Trace.PDEntry(EF_FNC_ID(fnc));
       }
    }

    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1) {
       if (isTraceOn()) {
          DB2Trace.PDEntry1(EF_FNC_ID(fnc), t1, s1, oData1);
       }
    }

    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2) {
       if (isTraceOn()) {
          DB2Trace.PDEntry2(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
       }
    }

    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3) {
       if (isTraceOn()) {
          DB2Trace.PDEntry3(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
       }
    }

    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4) {
       if (isTraceOn()) {
          DB2Trace.PDEntry4(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
       }
    }

    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5) {
       if (isTraceOn()) {
          DB2Trace.PDEntry5(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
       }
    }

    internal static void pdFncExit(uint fnc) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit(EF_FNC_ID(fnc), 0, l1);
       }
    }

    internal static void pdFncExitRC(uint fnc, int rc) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit(EF_FNC_ID(fnc), rc, l1);
       }
    }

    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit1(EF_FNC_ID(fnc), rc, l1, t1, s1, d1);
       }
    }

    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2) {
       if (isTraceOn()) {
          ulong l1 = 0;
          DB2Trace.PDExit2(EF_FNC_ID(fnc), rc, l1, t1, s1, d1, t2, s2, d2);
       }
    }

    /// <summary>
    /// Marks that a probe point was reached, with no payload of its own, by tracing a fixed "PROBE
    /// ONLY" string.
    /// </summary>
    internal static void pdFncData(uint fnc, uint probe) {
       if (isTraceOn()) {
          DB2Trace.PDData1(EF_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
       }
    }

    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1) {
       if (isTraceOn()) {
          DB2Trace.PDData1(EF_FNC_ID(fnc), probe, t1, s1, d1);
       }
    }

    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2) {
       if (isTraceOn()) {
          DB2Trace.PDData2(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
       }
    }

    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3) {
       if (isTraceOn()) {
          DB2Trace.PDData3(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
       }
    }

    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4) {
       if (isTraceOn()) {
          DB2Trace.PDData4(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
       }
    }

    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5) {
       if (isTraceOn()) {
          DB2Trace.PDData5(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
       }
    }

    /// <summary>
    /// Writes a stack trace for the given function and probe under the external-category id.
    /// </summary>
    internal static void pdFncStackTrace(uint fnc, uint probe) {
       if (isTraceOn()) {
          DB2Trace.PDStackTrace(EF_API_ID(fnc), probe);
       }
    }

  }
}
