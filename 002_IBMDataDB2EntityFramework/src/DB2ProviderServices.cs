/*
 * Supplies the Entity Framework provider services for DB2. It registers the provider's connection
 * factory, execution strategy, migration generators and table-existence checker, checks for,
 * creates and drops databases, turns command trees into DB2Command objects, and builds the
 * manifest token and manifest for a connection. GetDbProviderManifestToken queries the connection,
 * resolves a schema filter, stores it in the shared static FilterInfoSList and puts that entry's
 * key into the token; GetDbProviderManifest later receives a token string and builds a
 * DB2ProviderManifest from it. CreateCommand runs the SQL generator, then maps each EDM parameter
 * type to a DB2 store type through CreateDB2Parameter and the Get…DbType helpers. The static pd*
 * helpers at the end write entry, exit and data records to the DB2 trace only when tracing for
 * this component is on, each tagged with a 32-bit ID packed by ECF_ID_PACK.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Infrastructure.DependencyResolution;
using System.Data.Entity.Migrations.Sql;
using System.Data.Entity.Migrations.Design;
using System.Data.Entity.Utilities;
using System.Collections.Generic;


namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Sealed singleton: the constructor is private, so the instance held in _providerInstance and
    /// returned by the public static Instance property is the one Entity Framework uses as this
    /// provider's services.
    /// </summary>
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = false)]
    public sealed class DB2ProviderServices : DbProviderServices
    {
        /// <summary>
        /// Invariant name that keys four of the five resolvers registered in the constructor, so
        /// those services are handed out only for requests made for this provider.
        /// </summary>
        public const string ProviderInvariantName = "IBM.Data.DB2";

        /// <summary>
        /// Created once when the type is first initialized; its constructor registers every
        /// resolver below, so each resolver exists once per process.
        /// </summary>
        private static readonly DB2ProviderServices _providerInstance = new DB2ProviderServices();

        // Per-connection mutable values, filled by GetDbProviderManifestToken(), used by GetDbProviderManifest()
        // Key is an index to the SortedList.
        // Value is a identifier that represent the token and manifest stuff for this connection.
        internal static SortedList<int, InternalStruct6> FilterInfoSList = new SortedList<int, InternalStruct6>();


        //////////////////////////////
        // Constructor & Properties
        //////////////////////////////
        private DB2ProviderServices()
        {

            // Registered without an invariant-name key, so this one connection factory instance
            // answers any IDbConnectionFactory request that reaches this resolver, not only ones
            // for this provider.
            this.AddDependencyResolver(
                new SingletonDependencyResolver<IDbConnectionFactory>(new DB2ConnectionFactory()));

            // A null server name makes the strategy apply to every server reached under this
            // invariant name; the factory lambda creates a new DB2DefaultSqlExecutionStrategy each
            // time a strategy is requested.
            this.AddDependencyResolver(
                new ExecutionStrategyResolver<DB2DefaultSqlExecutionStrategy>(
                    ProviderInvariantName,
                    null,
                    () => new DB2DefaultSqlExecutionStrategy()));

            // The resolver holds a Func rather than a generator, so each caller that invokes it
            // gets its own new DB2MigrationSqlGenerator.
            this.AddDependencyResolver(
                new SingletonDependencyResolver<Func<MigrationSqlGenerator>>(() => new DB2MigrationSqlGenerator(), ProviderInvariantName));

            // Unlike the generators, one checker instance is shared by every request keyed by this
            // provider's invariant name.
            this.AddDependencyResolver(
                new SingletonDependencyResolver<TableExistenceChecker>(new DB2TableExistenceChecker(), ProviderInvariantName));

            // Same pattern as the SQL generator: each invocation of the Func creates a fresh C#
            // migration code generator.
            this.AddDependencyResolver(
                new SingletonDependencyResolver<Func<MigrationCodeGenerator>>(
                    () => new IBM.Data.DB2.EntityFramework.Migration.Design.Db2CSharpMigrationCodeGenerator(),
                    ProviderInvariantName));
        }

        /////////////////////////////////
        // DB2ProviderServices Instance Property that.
        /////////////////////////////////
        public static DB2ProviderServices Instance
        {
            get
            {
                return _providerInstance;
            }
        }


        protected override bool DbDatabaseExists(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            // Wraps the already built collection in a Lazy whose factory just returns it, so both
            // overloads run through the one implementation below.
            return DbDatabaseExists(
                connection, commandTimeout,
                new Lazy<StoreItemCollection>(() => storeItemCollection));
        }

        /// <summary>
        /// Implement DbDatabaseExists. This API is called when a new database is created
        /// </summary>
        /// <param name="connection"> Open <see cref="System.Data.Common.DbConnection" /> through which to check for the existence of the database/schema. - connection</param>
        /// <param name="commandTimeout">Timeout to use when executing database/schema existence checks. - commandTimeout</param>
        /// <param name="storeItemCollection">Gets the store item collection for the specified connection - storeItemCollection</param>
        /// <returns>boolean: True if the database/schema exists. False otherwise.</returns>
        protected override bool DbDatabaseExists(
           DbConnection connection, int? commandTimeout, Lazy<StoreItemCollection> storeItemCollection)
        {
            // A null connection or collection fails here, before any server work is attempted.
            Check.NotNull(connection, "connection");
            Check.NotNull(storeItemCollection, "storeItemCollection");
            
            // An already open connection is taken as proof that the database exists, so no lookup
            // is made and the connection string is not read.
            if (connection.State == ConnectionState.Open)
            {
                return true;
            }
            
            var db2Connection = DB2ProviderUtilities.GetRequiredDB2Connection(connection);
            // The connection string is fetched through the interception dispatcher, so registered
            // connection interceptors see it, and can change the value returned, before it is
            // parsed.
            var connectionBuilder =
                new DB2ConnectionStringBuilder(DbInterception.Dispatch.Connection.GetConnectionString(db2Connection, new DbInterceptionContext()));
            
            // With no Database keyword there is nothing to look up and the method falls through to
            // false.
            if (!string.IsNullOrEmpty(connectionBuilder.Database))
            {
                if(this.CheckDatabaseExists(db2Connection, commandTimeout, connectionBuilder.Database))
                    return true;              
            }
            
            return false;
        }

        /// <summary>
        /// Looks the database up in the list the data source enumerator reports for the server
        /// host. Returns false when the connection string has no Server, when the enumerator
        /// returns null or an empty table, or when no row matches.
        /// </summary>
        private bool CheckDatabaseExists(DB2Connection db2Connection, int? commandTimeout, string databaseName)
        {
            bool databaseExists = false;
            DB2ConnectionStringBuilder connectionBuilder =
                new DB2ConnectionStringBuilder(db2Connection.ConnectionString);

            // This builder reads the connection's ConnectionString property directly, unlike the
            // caller, which went through the interception dispatcher.
            if (!String.IsNullOrEmpty(connectionBuilder.Server))
            {
                // Only the host part goes to the enumerator: a Server value of "h:p" gives "h",
                // and a Server with no colon is used whole.
                string server = connectionBuilder.Server.Split(':').GetValue(0).ToString();
                
                DataTable dataSources = EnumerateDBs(server);

                // The null and empty checks let a missing or empty enumerator result simply leave
                // databaseExists false.
                if (dataSources != null && dataSources.Rows.Count > 0)
                {
                    // The match is on the DatabaseName column and ignores case, so a name that
                    // differs from the connection string's only in letter case still counts as
                    // existing.
                    databaseExists = dataSources.AsEnumerable().Where<DataRow>(c => c.Field<string>("DatabaseName").Equals(databaseName, StringComparison.OrdinalIgnoreCase)).Count<DataRow>() > 0;
                }
            }
            return databaseExists;
        }

        /// <summary>
        /// Asks the DB2 data source enumerator for the databases on one host; the three trailing
        /// nulls leave the other lookup arguments unset. The result can be null, and each caller
        /// decides how to handle that.
        /// </summary>
        internal static DataTable EnumerateDBs(string server)
        {
            DB2DataSourceEnumerator instance = DB2DataSourceEnumerator.Instance;
            DataTable dataSources = null;
            dataSources = instance.GetDataSources(server, null, null, null);

            return dataSources;
        }

        

        /// <summary>
        /// Implement DbCreateDatabase.
        /// </summary>
        /// <param name="connection"> Open <see cref="DbConnection" /> through which the database/schema is to be created. </param>
        /// <param name="commandTimeout">The timeout value to use when issuing database/schema creation commands.</param>
        /// <param name="storeItemCollection">StoreItemCollection that represents the database/schema to be created.</param>
        protected override void DbCreateDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Check.NotNull(connection, "connection");
            Check.NotNull(storeItemCollection, "storeItemCollection");

            // GetRequiredDB2Connection supplies the DB2Connection that carries the connection
            // string read below.
            var db2Connection = DB2ProviderUtilities.GetRequiredDB2Connection(connection);
            DB2ConnectionStringBuilder connectionBuilder =
                new DB2ConnectionStringBuilder(db2Connection.connectionString);

            String databaseName = connectionBuilder.Database;
            // Server must be in host:port form: the port is taken as the second colon-separated
            // piece, and a Server without a colon makes GetValue(1) throw
            // IndexOutOfRangeException.
            String server = connectionBuilder.Server.Split(':').GetValue(0).ToString();
            String port = connectionBuilder.Server.Split(':').GetValue(1).ToString();
            String userName = connectionBuilder.UserID;
            String locationItem = null;
            
            // Creation goes through DB2ConnPool using the host, port, user and password from the
            // connection string, with locationItem passed as null, rather than by running a
            // command on the given connection.
            DB2ConnPool.CreateDatabase(databaseName, server, port, userName, connectionBuilder.Password, locationItem);
        }

        /// <summary>
        /// Implement DbDeleteDatabase.
        /// </summary>
        /// <param name="connection"> Open <see cref="DbConnection" /> through which the database is to be created. </param>
        /// <param name="commandTimeout">The timeout value to use when issuing database/schema creation commands.</param>
        /// <param name="storeItemCollection">StoreItemCollection that represents the database to be created.</param>
        protected override void DbDeleteDatabase(DbConnection connection, int? commandTimeout, StoreItemCollection storeItemCollection)
        {
            Check.NotNull(connection, "connection");
            Check.NotNull(storeItemCollection, "storeItemCollection");

            var db2Connection = DB2ProviderUtilities.GetRequiredDB2Connection(connection);
            // As in DbDatabaseExists, the connection string is read through the interception
            // dispatcher before parsing.
            var connectionBuilder =
                new DB2ConnectionStringBuilder(DbInterception.Dispatch.Connection.GetConnectionString(db2Connection, new DbInterceptionContext()));

            String databaseName = connectionBuilder.Database;
            String server = connectionBuilder.Server.Split(':').GetValue(0).ToString();
            String port = connectionBuilder.Server.Split(':').GetValue(1).ToString();

            // Host part only, as in CheckDatabaseExists; the port read above is not needed for the
            // lookup.
            DataTable dataSources = EnumerateDBs(server);

            // The drop runs only when the enumerator lists a database with the same name, ignoring
            // case, so deleting a database the server does not list does nothing.
            if (dataSources.AsEnumerable().Where<DataRow>(c => c.Field<string>("DatabaseName").Equals(databaseName, StringComparison.OrdinalIgnoreCase)).Count<DataRow>() > 0)
            {
                // DropDatabase reads the database name, host, port and credentials again from the
                // connection string.
                this.DropDatabase(db2Connection, commandTimeout, databaseName);
            }
        }

        ///Drops database
        private void DropDatabase(DB2Connection db2Connection, int? commandTimeout, string databaseName)
        {
            // Pooled connections are purged before the drop, so none of this process's cached
            // connections are left in the pool when it runs.
            DB2ConnPool.PurgePool();

            var dB2Connection = DB2ProviderUtilities.GetRequiredDB2Connection(db2Connection);
            DB2ConnectionStringBuilder connectionBuilder =
                new DB2ConnectionStringBuilder(dB2Connection.connectionString);

            String dbName = connectionBuilder.Database;
            String server = connectionBuilder.Server.Split(':').GetValue(0).ToString();
            String port = connectionBuilder.Server.Split(':').GetValue(1).ToString();
            String userName = connectionBuilder.UserID;
            
            // Database, host, port and credentials come from the connection string in the same way
            // DbCreateDatabase reads them; Server must again be in host:port form.
            DB2ConnPool.DropDatabase(dbName, server, port, userName, connectionBuilder.Password);
        }

        /// <summary>
        /// This creates a System.Data.Common.DbCommandDefinition object from the given DbCommandTree.
        /// </summary>
        /// <param name="manifest">The manifest token</param>
        /// <param name="commandTree">The command tree for the command definition which is to be created</param>
        /// <returns>This function constructs a useful DbCommandDefinition representation for the given command tree.</returns>
        protected override DbCommandDefinition CreateDbCommandDefinition(DbProviderManifest manifest, DbCommandTree commandTree)
        {
            DB2Trace.Entity_CheckDB2Trace();
            // The first argument is this method's trace function number, repeated by the matching
            // exit; each method in this file uses a different number (2 here, 3 in CreateCommand,
            // 4 in GetDbProviderManifestToken).
            pdApiEntry2(2, PD_TYPE_STRING, 0, manifest, PD_TYPE_STRING, 0, commandTree);

            // If CreateCommand throws, control leaves before pdApiExit(2), so the trace holds an
            // entry record without its exit.
            DbCommand command = CreateCommand(manifest, commandTree);

            // The base-class helper wraps the finished command as a prototype; Entity Framework
            // then clones it for each execution, so everything set in CreateCommand carries over
            // to every run.
            DbCommandDefinition commandDefinition = CreateCommandDefinition(command);
            pdApiExit(2);
            return commandDefinition;
        }

        /// <summary>
        /// This converts the given DbCommandTree into a useful DbCommand object.
        /// </summary>
        /// <param name="manifest">The provider manifest</param>
        /// <param name="commandTree">The command tree for the command which is to be created</param>
        /// <returns>This constructs a useful DbCommand representation for the given command tree.</returns>
        private DbCommand CreateCommand(DbProviderManifest manifest, DbCommandTree commandTree)
        {
            pdFncEntry2(3, PD_TYPE_STRING, 0, manifest, PD_TYPE_STRING, 0, commandTree);

            // These checks run after the entry trace, so a null argument still leaves an entry
            // record for function 3.
            if (manifest == null) throw new ArgumentNullException("manifest");
            if (commandTree == null) throw new ArgumentNullException("commandTree");

            // The command is built with no connection; Entity Framework attaches one to the cloned
            // command when it executes.
            DB2Command ecmd = new DB2Command();
            ecmd.bEFCaller = true;

            // Get the parameters from the command tree or from the intercepted store command.
            List<DbParameter> param;
            CommandType commandType;
            Dictionary<int, TypeCode> overrideColumnReturnTypes;
            List<String> replaceParametersWithValues;
            String[] rowsToSkipAndLimit;

            // GenerateSql returns the SQL text and, through its out arguments, the parameters it
            // created itself, the command type, per-column return-type overrides, parameters to be
            // replaced by literal values and the skip/limit row values. The cast requires the
            // manifest to be a DB2ProviderManifest, otherwise an InvalidCastException is thrown.
            ecmd.CommandText = SqlGenerator.GenerateSql(commandTree, (DB2ProviderManifest)manifest, out param, out commandType, out overrideColumnReturnTypes, out replaceParametersWithValues, out rowsToSkipAndLimit);

            pdFncData1(3, 20, PD_TYPE_STRING, 0, ecmd.CommandText);

            // The command type comes from the generator, not from the tree kind, so a function
            // tree can still produce text or a stored procedure call as the generator chooses.
            ecmd.CommandType = commandType;

            EdmFunction cmdFunction = null;
            // Only function command trees carry an EdmFunction; for every other tree cmdFunction
            // stays null and each tree parameter becomes an input below.
            if (commandTree is DbFunctionCommandTree)
            {
                cmdFunction = ((DbFunctionCommandTree)commandTree).EdmFunction;
            }

            // These three values from GenerateSql are stored on the command unchanged; this method
            // does not read them.
            ecmd.OverrideColumnReturnTypes = overrideColumnReturnTypes;
            ecmd.ReplaceParametersWithValues = replaceParametersWithValues;
            ecmd.RowsToSkipAndLimit = rowsToSkipAndLimit;

            ecmd.AllowBooleanInputInParameters = true;

            // Now make sure we populate the command's parameters from the CQT's parameters:
            foreach (KeyValuePair<string, TypeUsage> queryParameter in commandTree.Parameters)
            {
                DB2Parameter parameter;

                // Use the corresponding function parameter TypeUsage where available (currently, only
                // for non-composable functions).
                FunctionParameter functionParameter;

                // TryGetValue with ignoreCase false matches the function parameter name exactly. A
                // hit takes the function's own type and mode, so out and in-out parameters keep
                // their direction; a miss falls back to the query parameter's type as an input.
                // Either way the initial value is DBNull.Value.
                if (cmdFunction != null
                    && cmdFunction.Parameters.TryGetValue(queryParameter.Key, false, out functionParameter))
                {
                    parameter = DB2ProviderServices.CreateDB2Parameter(
                        functionParameter.Name, functionParameter.TypeUsage, functionParameter.Mode, DBNull.Value);
                }
                else
                {
                    parameter = DB2ProviderServices.CreateDB2Parameter(
                        queryParameter.Key, queryParameter.Value, ParameterMode.In, DBNull.Value);
                }
                // Tree parameters are added first, in the order commandTree.Parameters yields
                // them, ahead of any the generator produced.
                ecmd.Parameters.Add(parameter);
            }

            // Now add parameters added as part of SQL gen (note: this feature is only safe for DML SQL gen
            // which does not support user parameters, where there is no risk of name collision)
            if (param != null && 0 < param.Count)
            {
                // Generator-made parameters are accepted only for insert, update and delete trees;
                // for a query or function tree that yields any, the command is not returned and
                // InvalidOperationException is thrown.
                if (!(commandTree is DbInsertCommandTree) && !(commandTree is DbUpdateCommandTree)
                    && !(commandTree is DbDeleteCommandTree))
                {
                    throw new InvalidOperationException("SqlGenParametersNotPermitted");
                }

                // Generated parameters are added as the generator built them, without passing
                // through CreateDB2Parameter.
                foreach (DbParameter p in param)
                {
                    ecmd.Parameters.Add(p);
                }
            }

            pdFncExit(3);
            return ecmd;
        }

        /// <summary>
        /// Determines the store-specific DbProviderManifestToken value to be used for the specified connection.
        /// </summary>
        /// <param name="connection">connection</param>
        /// <returns>Your best guesstimate of the token to be used by GetDbProviderManifest().</returns>
        protected override string GetDbProviderManifestToken(DbConnection connection)
        {
            DB2Trace.Entity_CheckDB2Trace();
            pdApiEntry(4);

            // A null connection throws ArgumentException rather than ArgumentNullException, as do
            // a connection of another type and one with an empty connection string.
            if (connection == null)
                throw new System.ArgumentException("connection");

            DB2Connection conn = connection as DB2Connection;

            if (conn == null)
            {
                throw new System.ArgumentException("The connection is not of type 'DB2Connection'.");
            }

            if (String.IsNullOrEmpty(conn.ConnectionString))
            {
                throw new System.ArgumentException(
                    "Could not determine storage version; a valid storage connection or a version hint is required.");
            }

            pdApiData1(4, 10, PD_TYPE_STRING, 0, conn.ConnectionString);

            // openConnection records whether this method opened the connection itself. finally
            // closes only a connection opened here, leaving a caller's open connection open, and
            // the catch block uses it to allow a retry only when the failure did not follow a
            // successful Open in this method.
            bool openConnection = false;
            String token = null;
            try
            {
                if (conn.State != ConnectionState.Open)
                {
                    conn.Open();
                    openConnection = true;
                }

                // Save the given hash value in the Dictionary.
                String hashKey = "";
                // FilterInfoSList is shared by all connections, so the lookup-or-add below runs
                // under its lock; without it two threads could both miss the same filter, compute
                // the same Count as key, and the second Add would throw ArgumentException.
                lock (FilterInfoSList)
                {
                    // For the last parameter of the token string:
                    // VSTools sends us Filter along with its connection;
                    // Real EF run-time provider but does not have this info.
                    InternalStruct6 localFilter = InternalStruct6.GetNew();
                    // The filter starts from defaults and is then replaced, or has its
                    // SchemaFilter set, by one of three cases: design time, a connection whose
                    // internal property is set, or plain run time.
                    localFilter.SetDefault();

                    // At design time the whole filter is taken from the connection's
                    // VsToolsFilter, so the defaults set just above are discarded.
                    if (DB2ConnPool.InDesignTime)
                    {
                        // Store here & fill these info in Open() or ChangeDatabase()
                        localFilter = conn.VsToolsFilter;

                        // Version "1.0" filters are split on spaces and quoted by
                        // Process_VSAI_SchemaFilter; any other version goes through the same
                        // processing as run time, but starting from the filter's own SchemaFilter
                        // instead of null.
                        if (localFilter.Version.Equals("1.0"))
                        {
                            localFilter.SchemaFilter = Process_VSAI_SchemaFilter(localFilter.SchemaFilter);
                        }
                        else
                        {
                            localFilter.SchemaFilter = Process_ConnectionSetting_SchemaFilter(conn, localFilter.SchemaFilter);
                        }
                    }
                    else if (!String.IsNullOrEmpty(conn._connSettings._szInternalProperty9))
                    {
                        // This is the case for WizardPPEntityConnection case (Copy methods)
                        //   WizardPPEntityConnection case will set Version, Filter, and SchemaFilter
                        //    for us.
                        localFilter = conn.VsToolsFilter;
                    }
                    else
                    {
                        // EF run-time
                        localFilter.SchemaFilter = Process_ConnectionSetting_SchemaFilter(conn, null);
                    }

                    // ContainsValue and IndexOfValue compare entries with the type's default
                    // equality, so an equal filter from another connection reuses its key. A new
                    // filter gets key Count: the first distinct filter is 0, the second 1, and a
                    // repeat of the first gets 0 again. This code only adds, so each key it
                    // assigns equals that entry's list position.
                    int hashVal = 0;

                    if (!FilterInfoSList.ContainsValue(localFilter))
                    {
                        hashVal = FilterInfoSList.Count;
                        FilterInfoSList.Add(hashVal, localFilter);
                    }
                    else
                    {
                        // IndexOfValue gives the position of the first matching entry, and Keys
                        // maps that position back to its key.
                        hashVal = FilterInfoSList.Keys[FilterInfoSList.IndexOfValue(localFilter)];
                    }
                    hashKey = hashVal.ToString();
                }

                // Servers whose type starts with "IDS" report major.minor.revision, with the
                // revision read by a query on the open connection; for example major 11, minor 70
                // and revision "6200" give "11.70.6200". Other servers use ServerVersion as
                // reported.
                if (conn.ServerType != null && conn.ServerType.StartsWith("IDS"))
                {
                    token = conn.ServerType + ", " + conn.ServerMajorVersion + "." + conn.ServerMinorVersion + "." + GetPrireriaServerRevisionVersion(conn) + ", ";
                }
                else
                {
                    token = conn.ServerType + ", " + conn.ServerVersion + ", ";
                }
                  
                // The finished token reads "<type>, <version>, <support mask>, <filter key>", the
                // key being the FilterInfoSList key chosen above.
                token   = token + conn._dbcWrapper.ServerSupportBitMask1 + ", "
                                + hashKey;
                
                // When EF case sensitivity is enabled, ",true" is appended with no space after the
                // comma, so such a token has five comma-separated parts.
                if (conn._connSettings._bEnableEFCaseSensitivity)
                {
                    token = token + "," + conn._connSettings._bEnableEFCaseSensitivity.ToString().ToLower();
                }
                pdApiData1(4, 20, PD_TYPE_STRING, 0, token);
            }

            catch (Exception)
            {
                // A database the server does not hold yet (a code-first program's first start, before
                // it creates it): the server's instance gives its type, version and features, as
                // later starts get them. In rare scenario when connection string is wrong, VSTools
                // PPEdit case can still reach here. We will just return a default token.
                var instance = new DB2ConnectionStringBuilder(conn.ConnectionString);
                // A retry happens only when this method did not open the connection, the
                // connection is not already an attach connection, a Server is set and the string
                // had a Database keyword to remove. The && operators stop at the first false test,
                // so Remove runs only after the first three pass. The inner call uses a new
                // unpooled attach connection to the server alone; since it sets Attach, a second
                // failure cannot retry and yields the fixed default token, which is also used
                // whenever any test here is false.
                token = !openConnection && !conn.Attach && !String.IsNullOrEmpty(instance.Server) && instance.Remove("Database")
                    ? GetDbProviderManifestToken(new DB2Connection { Attach = true, ConnectionString = instance.ConnectionString + ";Pooling=false" })
                    : "DB2/NT64, 10.05.0005, 4684447, 0,true";
            }
            finally
            {
                // finally runs on every path, including the retry and default-token ones, so the
                // connection is closed and pdApiExit(4) is written each time.
                if (openConnection)
                {
                    conn.Close();   
                }
                pdApiExit(4);
            }
            return token;
        }

        /// <summary>
        /// Gets an DbProviderManifest for the connection.
        /// </summary>
        /// <param name="versionHint">Hint of DB2ProviderManifestToken. A string passed into GetDbProviderManifest.</param>
        /// <returns>This function returns a DbProviderManifest object, which represents a particular version of store manifest.</returns>
        protected override DbProviderManifest GetDbProviderManifest(string versionHint)
        {
            DB2Trace.Entity_CheckDB2Trace();
            pdApiEntry1(5, PD_TYPE_STRING, 0, versionHint);
            // A null or empty hint throws; any other string is passed to DB2ProviderManifest as
            // is, with no parsing in this method.
            if (String.IsNullOrEmpty(versionHint))
            {
                throw new System.ArgumentException("Could not determine store version; a valid store connection or a version hint is required.");
            }
            DbProviderManifest manifest = new DB2ProviderManifest(versionHint);
            pdApiExit(5);
            return manifest;
        }

        ///Function  to Create DB2 Parameter
        internal static DB2Parameter CreateDB2Parameter(string name, TypeUsage type, ParameterMode mode, object value)
        {
            pdFncEntry4(6, PD_TYPE_STRING, 0, name, PD_TYPE_STRING, 0, type, PD_TYPE_STRING, 0, mode, PD_TYPE_STRING, 0, value);

            int? size;
            // The parameter is created with its name and value; direction, store type, size and
            // nullability are then assigned only where they differ from what the constructor set
            // or where the parameter is not a plain input.
            DB2Parameter parameter = new DB2Parameter(name, value);
            // .Net Framwork Parameter ParameterDirection has Input = 1 and ParameterMode has InOut = 2.
            ParameterDirection direction = MetadataHelpers.ParameterModeToParameterDirection(mode);
            // The direction is converted from the EDM mode rather than copied, because the two
            // enumerations use different numeric values for the same meaning.
            if (parameter.Direction != direction)
            {
                parameter.Direction = direction;
            }

            // DB2Parameter has no "Scale".
            bool isSize = mode != ParameterMode.In;
            // isSize is true for out, in-out and return-value modes; those parameters get an
            // explicit size and nullability, while an input's size can come from its value.
            DB2Type storeType = GetDB2Type(type, isSize, out size);
            // A zero store type means GetDB2Type found no DB2 type for the kind.
            if (storeType == 0)
            {
                // In DB2, there is no store type corresponding to the edm type Boolean.  Use DbType instead.
                PrimitiveTypeKind valueType = MetadataHelpers.GetPrimitiveTypeKind(type);
                // Boolean is the one kind that falls back to DbType instead of a DB2Type.
                if (valueType == PrimitiveTypeKind.Boolean)
                {
                    parameter.DbType = DbType.Boolean;
                }
                else
                {
                    // Any other unmapped kind, such as Byte or Guid, which the switch in
                    // GetDB2Type does not list, ends parameter creation with
                    // NotSupportedException.
                    throw new NotSupportedException(String.Format("There is no store type corresponding to the EDM type '{0}' of primitive type '{1}'.", type, valueType));
                }
            }
            else if (parameter.DB2Type != storeType)
            {
                parameter.DB2Type = storeType;
            }

            // Examples: an input string with MaxLength 50 gets Size 50 if the constructor chose a
            // different size; an output string with no MaxLength gets int.MaxValue from
            // GetParameterSize; an input string with no MaxLength keeps the constructor's size,
            // because size stays null.
            if (size.HasValue && (isSize || parameter.Size != size.Value))
            {
                parameter.Size = size.Value;
            }

            bool isNullable = MetadataHelpers.IsNullable(type);
            // Non-input parameters always get IsNullable from the type's facets; inputs are
            // updated only when the constructor's value differs.
            if (isSize || (isNullable != parameter.IsNullable))
            {
                parameter.IsNullable = isNullable;
            }

            pdFncExit(6);

            return parameter;
        }

        ///Function  to get DB2 Type
        private static DB2Type GetDB2Type(TypeUsage type, bool isOutParam, out int? size)
        {
            pdFncEntry2(7, PD_TYPE_STRING, 0, type, PD_TYPE_BOOL, 0, isOutParam);

            // size stays null for every kind except Binary and String, the only two cases that
            // call GetParameterSize.
            PrimitiveTypeKind primitiveTypeKind = MetadataHelpers.GetPrimitiveTypeKind(type);
            size = null;

            DB2Type dbType;
            // Double maps to DB2 Float and Single to Real; Time, Decimal and the integer kinds map
            // to one fixed type each, while DateTime, String and Binary consult the type's facets
            // through their helpers.
            switch (primitiveTypeKind)
            {
                // Binary
                case PrimitiveTypeKind.Binary:
                    size = GetParameterSize(type, isOutParam);
                    dbType = GetBinaryDbType(type);
                    break;
                // Boolean
                case PrimitiveTypeKind.Boolean:
                    // There is no store type for Boolean.
                    dbType = 0;
                    // Zero here is what CreateDB2Parameter tests to switch to DbType.Boolean.
                    break;
                // Time
                case PrimitiveTypeKind.Time:
                    dbType = DB2Type.Time;
                    break;
                // DateTime
                case PrimitiveTypeKind.DateTime:
                    dbType = GetDatetimeDbType(type);
                    break;
                // Decimal
                case PrimitiveTypeKind.Decimal:
                    dbType = DB2Type.Decimal;
                    break;
                // Double
                case PrimitiveTypeKind.Double:
                    dbType = DB2Type.Float;
                    break;
                // Int64
                case PrimitiveTypeKind.Int64:
                    dbType = DB2Type.BigInt;
                    break;
                // Int32
                case PrimitiveTypeKind.Int32:
                    dbType = DB2Type.Integer;
                    break;
                // Int16
                case PrimitiveTypeKind.Int16:
                    dbType = DB2Type.SmallInt;
                    break;
                // Single
                case PrimitiveTypeKind.Single:
                    dbType = DB2Type.Real;
                    break;
                // String
                case PrimitiveTypeKind.String:
                    size = GetParameterSize(type, isOutParam);
                    dbType = GetStringDbType(type);
                    break;
                // Kinds not listed, for example Byte, SByte, Guid or DateTimeOffset, land here;
                // the zero result makes CreateDB2Parameter throw.
                default:
                    // Unknown primitive type: trace it and return no store type.
                    pdFncData1(7, 10, PD_TYPE_STRING, 0, primitiveTypeKind);
                    dbType = 0;
                    break;
            }

            // The exit trace records -1 when no size was chosen.
            pdFncExit1(7, 0, PD_TYPE_SINT, 0, size.HasValue ? size.Value : -1);
            return dbType;
        }

        ///Function  to get parameter size
        private static int? GetParameterSize(TypeUsage type, bool isOutParam)
        {
            pdFncEntry2(8, PD_TYPE_STRING, 0, type, PD_TYPE_BOOL, 0, isOutParam);

            // For in parameter, the size will be inferred from the value, so we don't need to specify it.
            // Specifying the truncated size may cause DB2 to throw an out of bounds exception.?
            int length;
            int? result;
            // A MaxLength facet wins whenever it can be read; an out parameter without one gets
            // int.MaxValue, and an input without one gets null so its size follows its value.
            if (MetadataHelpers.TryGetMaxLength(type, out length))
            {
                result = length;
            }
            else if (isOutParam)
            {
                // It means unbounded, but out parameter need to specify it.
                result = int.MaxValue;
            }
            else
            {
                result = null;
            }

            pdFncExit1(8, 0, PD_TYPE_SINT, 0, result.HasValue ? result.Value : -1);
            return result;
        }

        ///Function  to get custom string type
        private static DB2Type GetStringDbType(TypeUsage type)
        {
            pdFncEntry1(9, PD_TYPE_STRING, 0, type);

            DB2Type dbType;
            // Returns zero for a primitive type of another kind; a type that is not primitive
            // skips this test and goes on to the name check.
            if (type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType
                && PrimitiveTypeKind.String != ((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                dbType = 0;
            }
            else
            {
                // A type named "xml" in any letter case maps to the XML store type before the
                // Unicode and FixedLength facets are read.
                if (type.EdmType.Name.ToLowerInvariant() == "xml")
                {
                    dbType = DB2Type.Xml;
                }
                else
                {
                    bool isUnicode;
                    // Could not read "Unicode" -> default to true:
                    if (!MetadataHelpers.TryGetIsUnicode(type, out isUnicode))
                    {
                        isUnicode = true;
                    }

                    bool isFixedLength;
                    // Could not read "FixedLength" -> default to false:
                    if (!MetadataHelpers.TryGetIsFixedLength(type, out isFixedLength))
                    {
                        isFixedLength = false;
                    }

                    // FixedLength true gives Char; false, or a facet that could not be read, gives
                    // VarChar.
                    if (isFixedLength)
                    {
                        dbType = DB2Type.Char;
                    }
                    else
                    {
                        dbType = DB2Type.VarChar;
                    }
                }
            }

            pdFncExit1(9, 0, PD_TYPE_STRING, 0, dbType);
            return dbType;
        }

        ///Function  to get custom Binary DB Type
        private static DB2Type GetBinaryDbType(TypeUsage type)
        {
            pdFncEntry1(10, PD_TYPE_STRING, 0, type);

            DB2Type dbType;
            if (type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType
                && PrimitiveTypeKind.Binary != ((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                dbType = 0;
            }
            else
            {
                // Could not read "FixedLength" -> default to false
                bool isFixedLength;
                if (!MetadataHelpers.TryGetIsFixedLength(type, out isFixedLength))
                {
                    isFixedLength = false;
                }
                // FixedLength true gives Binary; false, or a facet that could not be read, gives
                // VarBinary.
                dbType = isFixedLength ? DB2Type.Binary : DB2Type.VarBinary;
            }

            pdFncExit1(10, 0, PD_TYPE_STRING, 0, dbType);
            return dbType;
        }

        ///Function  to get DateTime DBTYPe
        private static DB2Type GetDatetimeDbType(TypeUsage type)
        {
            DB2Type dbType;
            // Same guard as the string and binary helpers: a primitive type of another kind
            // returns zero.
            if (type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType
                && PrimitiveTypeKind.DateTime != ((PrimitiveType)type.EdmType).PrimitiveTypeKind)
            {
                dbType = 0;
            }
            else
            {
                // Precision 0 -> date, otherwise (default 6) -> timestamp.
                byte precision = MetadataHelpers.GetFacetValueOrDefault<byte>(type, MetadataHelpers.PrecisionFacetName, 6);
                // A missing Precision facet reads as 6 and so gives Timestamp; only an explicit
                // precision of 0 gives Date.
                if (precision == 0)
                {
                    dbType = DB2Type.Date;
                }
                else
                {
                    dbType = DB2Type.Timestamp;
                }
            }
            return dbType;
        }

        /// <summary>
        /// Process ConnectionSetting Filter.
        /// </summary>
        private String Process_ConnectionSetting_SchemaFilter(DB2Connection conn, String SchemaFilter)
        {
            pdFncEntry3(65, PD_TYPE_STRING, 0, conn._connSettings._kwSchemaList, PD_TYPE_STRING, 0, SchemaFilter, PD_TYPE_SINT, 0, conn.eServerType);

            // Only null means no filter was supplied, so the connection's schema list keyword is
            // used; an empty string passed in is kept as is.
            if (SchemaFilter == null)
            {
                SchemaFilter = conn._connSettings._kwSchemaList;
            }

            // An empty list, or one that contains "*ALL" anywhere, becomes the empty string; the
            // later steps then leave it empty.
            if (String.IsNullOrEmpty(SchemaFilter) || SchemaFilter.Contains("*ALL"))
            {
                SchemaFilter = String.Empty;
            }
            // One pair of enclosing double quotes is removed, so "\"A,B\"" becomes "A,B"; quotes
            // inside the list are kept.
            if (SchemaFilter.StartsWith("\"") && SchemaFilter.EndsWith("\""))
            {
                SchemaFilter = SchemaFilter.Substring(1, SchemaFilter.Length - 2);
            }

            // "*USRLIBL" is replaced by the schemas the server returns, each in single quotes and
            // comma-separated. The lookup runs only on AS400 servers of major version 6 or later;
            // on other servers it is replaced by an empty string, and if the call fails, by
            // whatever rows were read before the failure.
            if (SchemaFilter.Contains("*USRLIBL"))
            {
                StringBuilder list = new StringBuilder();
                if (conn.eServerType == DB2ServerTypes.AS400
                    && conn.ServerMajorVersion >= 6)
                {
                    try
                    {  
                        DB2Command cmd = conn.CreateCommand();
                        cmd.CommandText = "call sysibm.sqltables ('', '*USRLIBL', '', '', 'GETSCHEMAS=1;DATATYPE=''JDBC''')";

                        DB2DataReader reader = cmd.ExecuteReader();

                        bool firstrow = true;
                        // firstrow keeps the comma off the first entry: rows A and B give 'A','B'.
                        while (reader.Read())
                        {
                            if (!firstrow)
                            {
                                list.Append(",");
                            }
                            list.Append("'").Append(reader.GetString(0)).Append("'");
                            firstrow = false;
                        }
                        reader.Close();
                    }
                    catch (Exception ex)
                    {
                        // Trace this exception and continue.
                        ADP.TraceException(ex);
                    }
                }
                // Replace swaps every occurrence of the token, and any other text in the filter is
                // kept.
                SchemaFilter = SchemaFilter.Replace("*USRLIBL", list.ToString());
            }

            pdFncExit1(65, 0, PD_TYPE_STRING, 0, SchemaFilter);
            return SchemaFilter;
        }

        /// <summary>
        /// Process Schema Filter from VS (GetConnectionSchemaTable).
        /// </summary>
        private String Process_VSAI_SchemaFilter(String SchemaFilter)
        {
            // IndexOf greater than zero means a space after the first character; a filter that
            // starts with a space goes to the single-name branch and is quoted whole, spaces
            // included.
            if (SchemaFilter.IndexOf(" ") > 0)
            {
                char[] separator = " ".ToCharArray();
                string[] SchemaArray = SchemaFilter.Split(separator);

                StringBuilder list = new StringBuilder();
                // FirstRow is false until a name has been written, so commas go only between
                // names, and empty pieces from repeated spaces are skipped: "A  B" gives " 'A' ,
                // 'B' ", with a space on each side of every quoted name.
                bool FirstRow = false;

                foreach (string name in SchemaArray)
                {
                    if (name.Trim() != "")
                    {
                        if (FirstRow) list.Append(",");

                        list.Append(" \'" + name + "\' ");

                        FirstRow = true;
                    }
                }

                SchemaFilter = list.ToString();
            }
            else
            {
                // A single name is wrapped in single quotes, so A gives 'A'; an empty filter stays
                // empty. A null filter throws at IndexOf above.
                if (SchemaFilter.Length > 0) 
                    SchemaFilter = "\'" + SchemaFilter + "\'";
            }

            return SchemaFilter;
        }

        /// <summary>
        /// Builds the four-character revision used in an IDS version token from the server's
        /// version level. A failed query, a missing row or an unrecognized level returns "0000".
        /// </summary>
        private String GetPrireriaServerRevisionVersion(DB2Connection Conn)
        {
            pdFncEntry(67);
            String serverVersion = "0000";
            DB2DataReader dr = null;
            DB2Command cmd = null;
            try
            {
                // Reads one row; when none comes back, verionLevel stays null, both branches below
                // are skipped and "0000" is returned.
                String sql = "select first 1 dbinfo(\'version\', \'level\') from systables;";
                cmd = new DB2Command(sql, Conn);
                dr = cmd.ExecuteReader();
                String verionLevel = null;

                if (dr.Read())
                {
                    verionLevel = dr.GetString(0);
                }

                pdFncData1(67, 0, PD_TYPE_STRING, 0, verionLevel);
                // An 11.70 server whose level contains "7W3" is mapped to revision 7300.
                if (verionLevel != null && Conn.ServerMajorVersion == 11 && Conn.ServerMinorVersion == 70 && verionLevel.Contains("7W3"))
                {
                    serverVersion = "7300";
                }
                else if (verionLevel != null && verionLevel.Length >= 2)
                {
                    // The first character of DBINFO('version','level') is alphabetic (for example "A62801"),
                    // so it is skipped and the next two (or one) characters are used.
                    String tempVersionLevel = null;
                    // Examples: "A62801" gives "62" and then "6200"; "A6" gives "6" and then
                    // "6000"; "A6x" gives "6x", whose first character alone is a digit, so "6000";
                    // "AB1" gives "B1", which starts with a letter, so "0000" stays.
                    if (verionLevel.Length >= 3)
                    {
                        tempVersionLevel = verionLevel.Substring(1, 2);
                    }
                    else
                    {
                        tempVersionLevel = verionLevel.Substring(1, 1);
                    }
                    // Two digits: append "00" to get a four-digit revision.
                    char[] charVersionLevel = tempVersionLevel.ToCharArray();
                    if (charVersionLevel.Length == 2 && char.IsDigit(charVersionLevel[0]) && char.IsDigit(charVersionLevel[1]))
                    {
                        serverVersion = tempVersionLevel + "00";
                    }
                    // Only the first character is a digit: append "000".
                    else if (char.IsDigit(charVersionLevel[0]))
                    {
                        serverVersion = charVersionLevel[0].ToString() + "000";
                    }
                }
            }
            catch (Exception e)
            {
                pdFncData1(67, 1, PD_TYPE_STRING, 0, e);
                // if a problem occurs, fall back to generic revision string 0000, no need to throw out the exception
                serverVersion = "0000";
            }
            finally
            {
                // The reader and command are released on every path, including a failed query,
                // before the exit trace is written.
                if (dr != null)
                {
                    dr.Close();
                }
                if (cmd != null)
                {
                    cmd.Dispose();
                }
                pdFncExit1(67, 0, PD_TYPE_STRING, 0, serverVersion);
            }
            return serverVersion;
        }

        /// <summary>
        /// Component number checked by isTraceOn to decide whether this code traces at all, and
        /// packed as the component field of every trace ID built here.
        /// </summary>
        internal static UInt32 SQLT_EF = 193;
        /// <summary>
        /// Bit positions of the category, component and product fields; ECF_ID_PACK uses the same
        /// shifts as literals.
        /// </summary>
        internal static UInt32 ECF_ID_CAT_SHIFT = 16;
        internal static UInt32 ECF_ID_COMP_SHIFT = 19;
        internal static UInt32 ECF_ID_PROD_SHIFT = 27;

        /// <summary>
        /// Category values: 3 tags provider entry points and 2 tags internal functions, which is
        /// the only difference between EF_API_ID and EF_FNC_ID.
        /// </summary>
        internal static UInt32 ECF_ID_CAT_INTERNAL_API = 2;
        internal static UInt32 ECF_ID_CAT_EXTERNAL_API = 3;
        internal static UInt32 PROD_DB2 = 3;

        /// <summary>
        /// Type codes handed to DB2Trace alongside each traced value, as the t arguments of the
        /// helpers below, which pass them through unchanged.
        /// </summary>
        internal static UInt32 PD_TYPE_BOOL = 34;
        internal static UInt32 PD_TYPE_STRING = 6;
        internal static UInt32 PD_TYPE_SINT = 13;
        internal static UInt32 PD_TYPE_UINT = 3;
        internal static UInt32 PD_TYPE_PTR = 1;
        internal static UInt32 PD_TYPE_HEXDUMP = 4;
        internal static UInt32 PD_TYPE_DECIMAL = 35;
        internal static UInt32 PD_TYPE_NMP_CONNECTIONSTRING = 0x0AA00003;

        /// <summary>
        /// Packs four fields into one uint by OR: func in the low 16 bits, cat from bit 16, comp
        /// from bit 19 and prod from bit 27. Nothing is masked, so a func of 65536 or more would
        /// overlap the category bits. Example: EF_API_ID(4) = 4 | 3&lt;&lt;16 | 193&lt;&lt;19 |
        /// 3&lt;&lt;27 = 4 + 196608 + 101187584 + 402653184 = 504037380.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
        {
            return (func | (cat << 16) | (comp << 19) | (prod << 27));
        }

        internal static uint EF_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_EXTERNAL_API, fnc);
        }

        /// <summary>
        /// Same packing with category 2, so EF_FNC_ID(4) is 65536 less than EF_API_ID(4): 504037380
        /// - 65536 = 503971844.
        /// </summary>
        internal static uint EF_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_DB2, SQLT_EF, ECF_ID_CAT_INTERNAL_API, fnc);
        }

        /// <summary>
        /// Every helper below checks this first, so with tracing off none of them packs an ID or
        /// calls DB2Trace; only the caller's argument evaluation remains.
        /// </summary>
        internal static bool isTraceOn()
        {
            return DB2Trace.IsTraceOn(SQLT_EF);
        }
        
        /// <summary>
        /// The Api helpers tag records with EF_API_ID and are used by the overridden provider
        /// methods; the Fnc helpers further down use EF_FNC_ID for the private and internal
        /// methods.
        /// </summary>
        internal static void pdApiEntry(uint fnc)
        {
            if (isTraceOn())
                DB2Trace.PDEntry(EF_API_ID(fnc));
        }

        internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
        {
            if (isTraceOn())
                DB2Trace.PDEntry1(EF_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (isTraceOn())
                DB2Trace.PDEntry2(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiEntry3(uint fnc,
                                               uint t1, int s1, object d1,
                                               uint t2, int s2, object d2,
                                               uint t3, int s3, object d3)
        {
            if (isTraceOn())
                DB2Trace.PDEntry3(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiEntry4(uint fnc,
                                               uint t1, int s1, object d1,
                                               uint t2, int s2, object d2,
                                               uint t3, int s3, object d3,
                                               uint t4, int s4, object d4)
        {
            if (isTraceOn())
                DB2Trace.PDEntry4(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdApiEntry5(uint fnc,
                                               uint t1, int s1, object d1,
                                               uint t2, int s2, object d2,
                                               uint t3, int s3, object d3,
                                               uint t4, int s4, object d4,
                                               uint t5, int s5, object d5)
        {
            if (isTraceOn())
                DB2Trace.PDEntry5(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        internal static void pdApiEntry7(uint fnc,
                                               uint t1, int s1, object d1,
                                               uint t2, int s2, object d2,
                                               uint t3, int s3, object d3,
                                               uint t4, int s4, object d4,
                                               uint t5, int s5, object d5,
                                               uint t6, int s6, object d6,
                                               uint t7, int s7, object d7)
        {
            if (isTraceOn())
                DB2Trace.PDEntry7(EF_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
        }

        /// <summary>
        /// Exit records from this helper carry return code 0 and a zero address; pdApiExitRC and
        /// the Exit1 to Exit3 variants pass a caller's code or traced values instead.
        /// </summary>
        internal static void pdApiExit(uint fnc)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit(EF_API_ID(fnc), 0, uladdress);
            }
        }

        internal static void pdApiExitRC(uint fnc, int rc)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit(EF_API_ID(fnc), rc, uladdress);
            }
        }

        internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit1(EF_API_ID(fnc), rc, uladdress, t1, s1, d1);
            }
        }

        internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit2(EF_API_ID(fnc), rc, uladdress, t1, s1, d1, t2, s2, d2);
            }
        }

        internal static void pdApiExit3(uint fnc, int rc,
                                              uint t1, int s1, object d1,
                                              uint t2, int s2, object d2,
                                              uint t3, int s3, object d3)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit3(EF_API_ID(fnc), rc, uladdress, t1, s1, d1, t2, s2, d2, t3, s3, d3);
            }
        }

        /// <summary>
        /// Data helpers add a probe number so several data records inside one function can be told
        /// apart, as GetDbProviderManifestToken does with probes 10 and 20.
        /// </summary>
        internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            if (isTraceOn())
                DB2Trace.PDData1(EF_API_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (isTraceOn())
                DB2Trace.PDData2(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdApiData3(uint fnc, uint probe,
                                              uint t1, int s1, object d1,
                                              uint t2, int s2, object d2,
                                              uint t3, int s3, object d3)
        {
            if (isTraceOn())
                DB2Trace.PDData3(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdApiData4(uint fnc, uint probe,
                                              uint t1, int s1, object d1,
                                              uint t2, int s2, object d2,
                                              uint t3, int s3, object d3,
                                              uint t4, int s4, object d4)
        {
            if (isTraceOn())
                DB2Trace.PDData4(EF_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        /// <summary>
        /// Internal-function counterpart of pdApiEntry, identical except for the category packed
        /// into the ID.
        /// </summary>
        internal static void pdFncEntry(uint fnc)
        {
            if (isTraceOn())
                DB2Trace.PDEntry(EF_FNC_ID(fnc));
        }
        
        internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
        {
            if (isTraceOn())
                DB2Trace.PDEntry1(EF_FNC_ID(fnc), t1, s1, oData1);
        }

        internal static void pdFncEntry2(uint fnc,
                                               uint t1, int s1, object oData1,
                                               uint t2, int s2, object oData2)
        {
            if (isTraceOn())
                DB2Trace.PDEntry2(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }

        internal static void pdFncEntry3(uint fnc,
                                               uint t1, int s1, object oData1,
                                               uint t2, int s2, object oData2,
                                               uint t3, int s3, object oData3)
        {
            if (isTraceOn())
                DB2Trace.PDEntry3(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }

        internal static void pdFncEntry4(uint fnc,
                                               uint t1, int s1, object oData1,
                                               uint t2, int s2, object oData2,
                                               uint t3, int s3, object oData3,
                                               uint t4, int s4, object oData4)
        {
            if (isTraceOn())
                DB2Trace.PDEntry4(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
        }

        internal static void pdFncEntry5(uint fnc,
                                               uint t1, int s1, object oData1,
                                               uint t2, int s2, object oData2,
                                               uint t3, int s3, object oData3,
                                               uint t4, int s4, object oData4,
                                               uint t5, int s5, object oData5)
        {
            if (isTraceOn())
                DB2Trace.PDEntry5(EF_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
        }

        /// <summary>
        /// Internal-function exit with return code 0, matching the pdFncEntry variants used at the
        /// start of each helper method.
        /// </summary>
        internal static void pdFncExit(uint fnc)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit(EF_FNC_ID(fnc), 0, uladdress);
            }
        }

        internal static void pdFncExitRC(uint fnc, int rc)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit(EF_FNC_ID(fnc), rc, uladdress);
            }
        }

        internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit1(EF_FNC_ID(fnc), rc, uladdress, t1, s1, d1);
            }
        }

        internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (isTraceOn())
            {
                ulong uladdress = 0;
                DB2Trace.PDExit2(EF_FNC_ID(fnc), rc, uladdress, t1, s1, d1, t2, s2, d2);
            }
        }

        /// <summary>
        /// Writes the fixed string "PROBE ONLY" so a probe point can be marked in the trace without
        /// a value.
        /// </summary>
        internal static void pdFncData(uint fnc, uint probe)
        {
            if (isTraceOn())
                DB2Trace.PDData1(EF_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
        }

        internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
        {
            if (isTraceOn())
                DB2Trace.PDData1(EF_FNC_ID(fnc), probe, t1, s1, d1);
        }

        internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
        {
            if (isTraceOn())
                DB2Trace.PDData2(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
        }

        internal static void pdFncData3(uint fnc, uint probe,
                                              uint t1, int s1, object d1,
                                              uint t2, int s2, object d2,
                                              uint t3, int s3, object d3)
        {
            if (isTraceOn())
                DB2Trace.PDData3(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
        }

        internal static void pdFncData4(uint fnc, uint probe,
                                              uint t1, int s1, object d1,
                                              uint t2, int s2, object d2,
                                              uint t3, int s3, object d3,
                                              uint t4, int s4, object d4)
        {
            if (isTraceOn())
                DB2Trace.PDData4(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
        }

        internal static void pdFncData5(uint fnc, uint probe,
                                              uint t1, int s1, object d1,
                                              uint t2, int s2, object d2,
                                              uint t3, int s3, object d3,
                                              uint t4, int s4, object d4,
                                              uint t5, int s5, object d5)
        {
            if (isTraceOn())
                DB2Trace.PDData5(EF_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
        }

        /// <summary>
        /// Records the current stack trace under the given function and probe, only when tracing is
        /// on.
        /// </summary>
        internal static void pdFncStackTrace(uint fnc, uint probe)
        {
            if (isTraceOn())
                DB2Trace.PDStackTrace(EF_API_ID(fnc), probe);
        }
    }
}
