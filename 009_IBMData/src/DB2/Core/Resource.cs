/*
 * Exposes the provider's localized message and label strings as static string properties, each
 * fetched on demand from a resource table embedded in this assembly. The ResourceManager property
 * creates one ResourceManager lazily on its first read and caches it in a static field. Every
 * string property goes through that manager, passing the shared culture held by the Culture
 * property. When that culture is left null, the calling thread's current UI culture decides which
 * satellite resources are searched. No call order is required: reading any string property first
 * also builds the manager.
 */
namespace IBM.Data.DB2
{
    using System.Diagnostics;
    using System.Resources;
    using System.Globalization;
    using System.ComponentModel;
    using System.Reflection;

    /// <summary>
    /// DebuggerNonUserCode marks these members as non-user code, so a debugger using Just My Code
    /// steps over the getters instead of stopping inside them.
    /// </summary>
    [DebuggerNonUserCode()]
    public class Resource
    {
        /// <summary>
        /// Cached manager shared by the whole process. It stays null until the ResourceManager
        /// getter first runs, and afterwards it is reused for every lookup. Nothing in this class
        /// ever resets it.
        /// </summary>
        private static ResourceManager resourceMan;

        /// <summary>
        /// Culture override for every lookup in this class. Because it is static, it is shared by
        /// all threads. It stays null until the Culture setter assigns a value. While it is null,
        /// GetString resolves strings against CultureInfo.CurrentUICulture of whichever thread is
        /// calling.
        /// </summary>
        private static CultureInfo resourceCulture;

        /// <summary>
        /// Being internal, this constructor lets only code in this assembly create an instance.
        /// Since every member is static, an instance carries no state of its own.
        /// </summary>
        internal Resource()
        {
        }

        /// <summary>
        /// EditorBrowsableState.Advanced only hides the property from basic IntelliSense member
        /// lists. It stays public and callable like any other member.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            // The base name must match the name under which the .resources table is embedded,
            // including the namespace prefix. If it does not match, GetString throws
            // MissingManifestResourceException once no resources can be found for the requested
            // culture or for the neutral fallback.
            get
            {
                string resourceType = "";
                resourceType = "IBM.Data.DB2.Resource";
                // Because of this null check, only the first read constructs a manager. Every
                // later read returns the same instance, so the base name and assembly fixed here
                // cannot change for the rest of the process.
                if ((resourceMan == null))
                {
                    // The assembly that defines this class becomes the main assembly, where the
                    // neutral resources are expected. Culture-specific satellite assemblies are
                    // probed relative to it. GetTypeInfo comes from System.Reflection and returns
                    // the type information whose Assembly property is read here.
                    resourceMan = new ResourceManager(resourceType, typeof(Resource).GetTypeInfo().Assembly);
                }
                // The same cached instance is returned to callers and to each string getter below.
                // Code that changes manager settings, such as IgnoreCase, therefore affects every
                // lookup in this class.
                return resourceMan;
            }
        }

        /// <summary>
        /// Lets callers pin one culture for all strings read from this class, independent of the
        /// thread's UI culture.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            // Returns the stored override and performs no lookup. A result of null means lookups
            // currently follow each calling thread's UI culture.
            get
            {
                return resourceCulture;
            }
            set
            {
                // The new value applies to every later property read on any thread, because each
                // getter reads the static field at call time. Strings already returned keep their
                // old text. Assigning null restores the thread-UI-culture behaviour.
                resourceCulture = value;
            }
        }

        /// <summary>
        /// Each string property re-runs the lookup on every read and keeps no copy of the result.
        /// If neither the chosen culture nor any of its fallbacks holds the key, GetString returns
        /// null. The key comparison is case-sensitive unless IgnoreCase is set on the manager.
        /// </summary>
        public static string ADP_ClosedConnectionError
        {
            get
            {
                // Worked example: with Culture left null and a thread UI culture of fr-CA,
                // GetString searches fr-CA resources, then fr, then the neutral table in this
                // assembly, and returns the first entry named "ADP_ClosedConnectionError" that it
                // finds.
                return ResourceManager.GetString("ADP_ClosedConnectionError", resourceCulture);
            }
        }
        /// <summary>
        /// The string literal, not the property name, decides which entry is read. Renaming the
        /// property leaves the lookup unchanged. Editing the literal without also renaming the
        /// resource entry makes this getter return null.
        /// </summary>
        public static string ADP_CollectionIndexInt32
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionIndexInt32", resourceCulture);
            }
        }

        /// <summary>
        /// This property and the one above read two separate entries, one ending in Int32 and one
        /// in String. Callers choose between them; this class does not.
        /// </summary>
        public static string ADP_CollectionIndexString
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionIndexString", resourceCulture);
            }
        }

        public static string ADP_CollectionInvalidType
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionInvalidType", resourceCulture);
            }
        }

        public static string ADP_CollectionIsNotParent
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionIsNotParent", resourceCulture);
            }
        }

        public static string ADP_CollectionIsParent
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionIsParent", resourceCulture);
            }
        }

        public static string ADP_CollectionNullValue
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionNullValue", resourceCulture);
            }
        }

        public static string ADP_CollectionRemoveInvalidObject
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionRemoveInvalidObject", resourceCulture);
            }
        }

        public static string ADP_CollectionUniqueValue
        {
            get
            {
                return ResourceManager.GetString("ADP_CollectionUniqueValue", resourceCulture);
            }
        }

        /// <summary>
        /// Like the other string properties, the result is the raw resource text. Any placeholders
        /// in that text are filled in by callers, not here.
        /// </summary>
        public static string ADP_ColumnSchemaExpression
        {
            get
            {
                return ResourceManager.GetString("ADP_ColumnSchemaExpression", resourceCulture);
            }
        }

        public static string ADP_ColumnSchemaMismatch
        {
            get
            {
                return ResourceManager.GetString("ADP_ColumnSchemaMismatch", resourceCulture);
            }
        }

        /// <summary>
        /// ADP_ColumnSchemaMissing1 and the next property, ADP_ColumnSchemaMissing2, are distinct
        /// keys with distinct entries. Changing the text of one leaves the other unchanged.
        /// </summary>
        public static string ADP_ColumnSchemaMissing1
        {
            get
            {
                return ResourceManager.GetString("ADP_ColumnSchemaMissing1", resourceCulture);
            }
        }

        public static string ADP_ColumnSchemaMissing2
        {
            get
            {
                return ResourceManager.GetString("ADP_ColumnSchemaMissing2", resourceCulture);
            }
        }

        public static string ADP_CommandIsActive
        {
            get
            {
                return ResourceManager.GetString("ADP_CommandIsActive", resourceCulture);
            }
        }

        public static string ADP_CommandTextRequired
        {
            get
            {
                return ResourceManager.GetString("ADP_CommandTextRequired", resourceCulture);
            }
        }

        public static string ADP_ConnectionAlreadyOpen
        {
            get
            {
                return ResourceManager.GetString("ADP_ConnectionAlreadyOpen", resourceCulture);
            }
        }

        public static string ADP_ConnectionRequired
        {
            get
            {
                return ResourceManager.GetString("ADP_ConnectionRequired", resourceCulture);
            }
        }

        public static string ADP_DataReaderClosed
        {
            get
            {
                return ResourceManager.GetString("ADP_DataReaderClosed", resourceCulture);
            }
        }

        public static string ADP_DataReaderNoData
        {
            get
            {
                return ResourceManager.GetString("ADP_DataReaderNoData", resourceCulture);
            }
        }

        public static string ADP_DeriveParametersNotSupported
        {
            get
            {
                return ResourceManager.GetString("ADP_DeriveParametersNotSupported", resourceCulture);
            }
        }

        public static string ADP_DynamicSQLJoinUnsupported
        {
            get
            {
                return ResourceManager.GetString("ADP_DynamicSQLJoinUnsupported", resourceCulture);
            }
        }

        public static string ADP_DynamicSQLNestedQuote
        {
            get
            {
                return ResourceManager.GetString("ADP_DynamicSQLNestedQuote", resourceCulture);
            }
        }

        public static string ADP_DynamicSQLNoKeyInfo
        {
            get
            {
                return ResourceManager.GetString("ADP_DynamicSQLNoKeyInfo", resourceCulture);
            }
        }

        public static string ADP_DynamicSQLNoTableInfo
        {
            get
            {
                return ResourceManager.GetString("ADP_DynamicSQLNoTableInfo", resourceCulture);
            }
        }

        public static string ADP_DynamicSQLReadOnly
        {
            get
            {
                return ResourceManager.GetString("ADP_DynamicSQLReadOnly", resourceCulture);
            }
        }

        public static string ADP_EmptyDatabaseName
        {
            get
            {
                return ResourceManager.GetString("ADP_EmptyDatabaseName", resourceCulture);
            }
        }

        public static string ADP_FillChapterAutoIncrement
        {
            get
            {
                return ResourceManager.GetString("ADP_FillChapterAutoIncrement", resourceCulture);
            }
        }

        public static string ADP_FillRequiresSourceTableName
        {
            get
            {
                return ResourceManager.GetString("ADP_FillRequiresSourceTableName", resourceCulture);
            }
        }

        public static string ADP_FillSchemaRequiresSourceTableName
        {
            get
            {
                return ResourceManager.GetString("ADP_FillSchemaRequiresSourceTableName", resourceCulture);
            }
        }

        /// <summary>
        /// The lookup works the same way as the other properties: the culture is read at call time
        /// and the key is a fixed literal.
        /// </summary>
        public static string ADP_Interrupted
        {
            get
            {
                return ResourceManager.GetString("ADP_Interrupted", resourceCulture);
            }
        }

        public static string ADP_InvalidAction
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidAction", resourceCulture);
            }
        }

        public static string ADP_InvalidCommandTimeout
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidCommandTimeout", resourceCulture);
            }
        }

        public static string ADP_InvalidCommandType
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidCommandType", resourceCulture);
            }
        }

        public static string ADP_InvalidConnectionOption
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidConnectionOption", resourceCulture);
            }
        }

        public static string ADP_InvalidConnectTimeoutValue
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidConnectTimeoutValue", resourceCulture);
            }
        }

        public static string ADP_InvalidDataRowVersion
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidDataRowVersion", resourceCulture);
            }
        }

        public static string ADP_InvalidDataType
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidDataType", resourceCulture);
            }
        }

        public static string ADP_InvalidDestinationBufferIndex
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidDestinationBufferIndex", resourceCulture);
            }
        }

        public static string ADP_InvalidIsolationLevel
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidIsolationLevel", resourceCulture);
            }
        }

        public static string ADP_InvalidMaxRecords
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidMaxRecords", resourceCulture);
            }
        }

        public static string ADP_InvalidParameterDirection
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidParameterDirection", resourceCulture);
            }
        }

        public static string ADP_InvalidPersistSecurityInfo
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidPersistSecurityInfo", resourceCulture);
            }
        }

        public static string ADP_InvalidSizeValue
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidSizeValue", resourceCulture);
            }
        }

        public static string ADP_InvalidSourceBufferIndex
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidSourceBufferIndex", resourceCulture);
            }
        }

        public static string ADP_InvalidSourceColumn
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidSourceColumn", resourceCulture);
            }
        }

        public static string ADP_InvalidSourceTable
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidSourceTable", resourceCulture);
            }
        }

        public static string ADP_InvalidStartRecord
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidStartRecord", resourceCulture);
            }
        }

        public static string ADP_InvalidUpdateRowSource
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidUpdateRowSource", resourceCulture);
            }
        }

        public static string ADP_InvalidUpdateStatus
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidUpdateStatus", resourceCulture);
            }
        }

        /// <summary>
        /// Nothing is cached between calls, so a Culture change made just before this read is
        /// honoured.
        /// </summary>
        public static string ADP_InvalidXMLBadVersion
        {
            get
            {
                return ResourceManager.GetString("ADP_InvalidXMLBadVersion", resourceCulture);
            }
        }

        public static string ADP_MissingColumnMapping
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingColumnMapping", resourceCulture);
            }
        }

        public static string ADP_MissingSelectCommand
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingSelectCommand", resourceCulture);
            }
        }

        public static string ADP_MissingSourceCommand
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingSourceCommand", resourceCulture);
            }
        }

        public static string ADP_MissingSourceCommandConnection
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingSourceCommandConnection", resourceCulture);
            }
        }

        public static string ADP_MissingTableMapping
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingTableMapping", resourceCulture);
            }
        }

        public static string ADP_MissingTableMappingDestination
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingTableMappingDestination", resourceCulture);
            }
        }

        public static string ADP_MissingTableSchema
        {
            get
            {
                return ResourceManager.GetString("ADP_MissingTableSchema", resourceCulture);
            }
        }

        public static string ADP_NoConnectionString
        {
            get
            {
                return ResourceManager.GetString("ADP_NoConnectionString", resourceCulture);
            }
        }

        public static string ADP_NonSeqByteAccess
        {
            get
            {
                return ResourceManager.GetString("ADP_NonSeqByteAccess", resourceCulture);
            }
        }

        public static string ADP_NonSequentialColumnAccess
        {
            get
            {
                return ResourceManager.GetString("ADP_NonSequentialColumnAccess", resourceCulture);
            }
        }

        public static string ADP_NoQuoteChange
        {
            get
            {
                return ResourceManager.GetString("ADP_NoQuoteChange", resourceCulture);
            }
        }

        public static string ADP_NoStoredProcedureExists
        {
            get
            {
                return ResourceManager.GetString("ADP_NoStoredProcedureExists", resourceCulture);
            }
        }

        public static string ADP_NotAPermissionElement
        {
            get
            {
                return ResourceManager.GetString("ADP_NotAPermissionElement", resourceCulture);
            }
        }

        /// <summary>
        /// The getter and the one after it read independent entries that differ only in the final
        /// word of their key.
        /// </summary>
        public static string ADP_NullDataSet
        {
            get
            {
                return ResourceManager.GetString("ADP_NullDataSet", resourceCulture);
            }
        }

        public static string ADP_NullDataTable
        {
            get
            {
                return ResourceManager.GetString("ADP_NullDataTable", resourceCulture);
            }
        }

        public static string ADP_OpenConnectionPropertySet
        {
            get
            {
                return ResourceManager.GetString("ADP_OpenConnectionPropertySet", resourceCulture);
            }
        }

        public static string ADP_OpenConnectionRequired
        {
            get
            {
                return ResourceManager.GetString("ADP_OpenConnectionRequired", resourceCulture);
            }
        }

        public static string ADP_OpenReaderExists
        {
            get
            {
                return ResourceManager.GetString("ADP_OpenReaderExists", resourceCulture);
            }
        }

        public static string ADP_ParallelTransactionsNotSupported
        {
            get
            {
                return ResourceManager.GetString("ADP_ParallelTransactionsNotSupported", resourceCulture);
            }
        }

        /// <summary>
        /// The result can be null when no resources for the current culture, or its fallbacks,
        /// contain this key. Callers that concatenate the text should expect that case.
        /// </summary>
        public static string ADP_PoolFull
        {
            get
            {
                return ResourceManager.GetString("ADP_PoolFull", resourceCulture);
            }
        }

        public static string ADP_PrepareParameterScale
        {
            get
            {
                return ResourceManager.GetString("ADP_PrepareParameterScale", resourceCulture);
            }
        }

        public static string ADP_PrepareParameterSize
        {
            get
            {
                return ResourceManager.GetString("ADP_PrepareParameterSize", resourceCulture);
            }
        }

        public static string ADP_PrepareParameterType
        {
            get
            {
                return ResourceManager.GetString("ADP_PrepareParameterType", resourceCulture);
            }
        }

        public static string ADP_PropertyOrKeywordNotSupported
        {
            get
            {
                return ResourceManager.GetString("ADP_PropertyOrKeywordNotSupported", resourceCulture);
            }
        }

        public static string ADP_Reenlist
        {
            get
            {
                return ResourceManager.GetString("ADP_Reenlist", resourceCulture);
            }
        }

        public static string ADP_RowUpdateErrors
        {
            get
            {
                return ResourceManager.GetString("ADP_RowUpdateErrors", resourceCulture);
            }
        }

        public static string ADP_StreamClosed
        {
            get
            {
                return ResourceManager.GetString("ADP_StreamClosed", resourceCulture);
            }
        }

        public static string ADP_SumOverflow
        {
            get
            {
                return ResourceManager.GetString("ADP_SumOverflow", resourceCulture);
            }
        }

        public static string ADP_TransactionCompleted
        {
            get
            {
                return ResourceManager.GetString("ADP_TransactionCompleted", resourceCulture);
            }
        }

        public static string ADP_TransactionConnectionMismatch
        {
            get
            {
                return ResourceManager.GetString("ADP_TransactionConnectionMismatch", resourceCulture);
            }
        }

        public static string ADP_TransactionRequired_Execute
        {
            get
            {
                return ResourceManager.GetString("ADP_TransactionRequired_Execute", resourceCulture);
            }
        }

        public static string ADP_TransactionZombied
        {
            get
            {
                return ResourceManager.GetString("ADP_TransactionZombied", resourceCulture);
            }
        }

        public static string ADP_TruncatedBytes
        {
            get
            {
                return ResourceManager.GetString("ADP_TruncatedBytes", resourceCulture);
            }
        }

        public static string ADP_TruncatedString
        {
            get
            {
                return ResourceManager.GetString("ADP_TruncatedString", resourceCulture);
            }
        }

        public static string ADP_UninitializedParameterSize
        {
            get
            {
                return ResourceManager.GetString("ADP_UninitializedParameterSize", resourceCulture);
            }
        }

        public static string ADP_UnknownDataType
        {
            get
            {
                return ResourceManager.GetString("ADP_UnknownDataType", resourceCulture);
            }
        }

        public static string ADP_UnknownDataTypeCode
        {
            get
            {
                return ResourceManager.GetString("ADP_UnknownDataTypeCode", resourceCulture);
            }
        }

        /// <summary>
        /// Reading the property has no side effects apart from building the shared manager on the
        /// very first access.
        /// </summary>
        public static string ADP_UpdateConcurrencyViolation
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateConcurrencyViolation", resourceCulture);
            }
        }

        public static string ADP_UpdateMismatchRowTable
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateMismatchRowTable", resourceCulture);
            }
        }

        public static string ADP_UpdateNullRow
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateNullRow", resourceCulture);
            }
        }

        public static string ADP_UpdateNullRowTable
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateNullRowTable", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresCommandClone
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresCommandClone", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresCommandDelete
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresCommandDelete", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresCommandInsert
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresCommandInsert", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresCommandSelect
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresCommandSelect", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresCommandUpdate
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresCommandUpdate", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresSourceTable
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresSourceTable", resourceCulture);
            }
        }

        public static string ADP_UpdateRequiresSourceTableName
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateRequiresSourceTableName", resourceCulture);
            }
        }

        public static string ADP_UpdateUnknownRowState
        {
            get
            {
                return ResourceManager.GetString("ADP_UpdateUnknownRowState", resourceCulture);
            }
        }

        public static string ADP_WhereClauseUnspecifiedValue
        {
            get
            {
                return ResourceManager.GetString("ADP_WhereClauseUnspecifiedValue", resourceCulture);
            }
        }

        public static string ADP_WrongType
        {
            get
            {
                return ResourceManager.GetString("ADP_WrongType", resourceCulture);
            }
        }

        /// <summary>
        /// From here on, the keys follow several different prefixes and casings. Each must still
        /// match its resource entry exactly, character for character, under the default
        /// case-sensitive comparison.
        /// </summary>
        public static string ApplicationId_not_found
        {
            get
            {
                return ResourceManager.GetString("ApplicationId_not_found", resourceCulture);
            }
        }

        public static string ArrayLength_InvalidParameterDirection
        {
            get
            {
                return ResourceManager.GetString("ArrayLength_InvalidParameterDirection", resourceCulture);
            }
        }

        public static string ArrayLength_InvalidParameterPrecisionOrScale
        {
            get
            {
                return ResourceManager.GetString("ArrayLength_InvalidParameterPrecisionOrScale", resourceCulture);
            }
        }

        public static string ArrayLength_InvalidParameterValue
        {
            get
            {
                return ResourceManager.GetString("ArrayLength_InvalidParameterValue", resourceCulture);
            }
        }

        public static string ArrayLength_InvalidValue
        {
            get
            {
                return ResourceManager.GetString("ArrayLength_InvalidValue", resourceCulture);
            }
        }

        public static string Auth_rule_names_cant_contain_char
        {
            get
            {
                return ResourceManager.GetString("Auth_rule_names_cant_contain_char", resourceCulture);
            }
        }

        public static string BlockForNRows_WrongValue
        {
            get
            {
                return ResourceManager.GetString("BlockForNRows_WrongValue", resourceCulture);
            }
        }

        public static string Cannot_use_integrated_security
        {
            get
            {
                return ResourceManager.GetString("Cannot_use_integrated_security", resourceCulture);
            }
        }

        public static string Cant_connect_sql_session_database
        {
            get
            {
                return ResourceManager.GetString("Cant_connect_sql_session_database", resourceCulture);
            }
        }

        public static string Cant_connect_sql_session_database_partition_resolver
        {
            get
            {
                return ResourceManager.GetString("Cant_connect_sql_session_database_partition_resolver", resourceCulture);
            }
        }

        /// <summary>
        /// This key and the next one share the Config_base prefix but map to separate entries.
        /// </summary>
        public static string Config_base_no_child_nodes
        {
            get
            {
                return ResourceManager.GetString("Config_base_no_child_nodes", resourceCulture);
            }
        }

        public static string Config_base_unrecognized_attribute
        {
            get
            {
                return ResourceManager.GetString("Config_base_unrecognized_attribute", resourceCulture);
            }
        }

        public static string Connection_name_not_specified
        {
            get
            {
                return ResourceManager.GetString("Connection_name_not_specified", resourceCulture);
            }
        }

        public static string Connection_string_not_found
        {
            get
            {
                return ResourceManager.GetString("Connection_string_not_found", resourceCulture);
            }
        }

        /// <summary>
        /// The DataCategory_ properties are looked up in the same way as the message strings. Their
        /// text is whatever the resource table stores under these keys.
        /// </summary>
        public static string DataCategory_Behavior
        {
            get
            {
                return ResourceManager.GetString("DataCategory_Behavior", resourceCulture);
            }
        }

        public static string DataCategory_Data
        {
            get
            {
                return ResourceManager.GetString("DataCategory_Data", resourceCulture);
            }
        }

        public static string DataCategory_Fill
        {
            get
            {
                return ResourceManager.GetString("DataCategory_Fill", resourceCulture);
            }
        }

        public static string DataCategory_InfoMessage
        {
            get
            {
                return ResourceManager.GetString("DataCategory_InfoMessage", resourceCulture);
            }
        }

        public static string DataCategory_StateChange
        {
            get
            {
                return ResourceManager.GetString("DataCategory_StateChange", resourceCulture);
            }
        }

        public static string DataCategory_Update
        {
            get
            {
                return ResourceManager.GetString("DataCategory_Update", resourceCulture);
            }
        }

        /// <summary>
        /// The DataParameter_ group is resolved through the same shared manager and culture as
        /// every other property in this class.
        /// </summary>
        public static string DataParameter_DbType
        {
            get
            {
                return ResourceManager.GetString("DataParameter_DbType", resourceCulture);
            }
        }

        public static string DataParameter_Direction
        {
            get
            {
                return ResourceManager.GetString("DataParameter_Direction", resourceCulture);
            }
        }

        public static string DataParameter_IsNullable
        {
            get
            {
                return ResourceManager.GetString("DataParameter_IsNullable", resourceCulture);
            }
        }

        public static string DataParameter_ParameterName
        {
            get
            {
                return ResourceManager.GetString("DataParameter_ParameterName", resourceCulture);
            }
        }

        public static string DataParameter_SourceColumn
        {
            get
            {
                return ResourceManager.GetString("DataParameter_SourceColumn", resourceCulture);
            }
        }

        public static string DataParameter_SourceVersion
        {
            get
            {
                return ResourceManager.GetString("DataParameter_SourceVersion", resourceCulture);
            }
        }

        public static string DataParameter_Value
        {
            get
            {
                return ResourceManager.GetString("DataParameter_Value", resourceCulture);
            }
        }

        /// <summary>
        /// The DB2_ prefix here is distinct from the DB2BulkCopy_, DB2Command_ and DB2Connection_
        /// prefixes further down. Each prefix names its own set of keys.
        /// </summary>
        public static string DB2_CanNotMixStreaming
        {
            get
            {
                return ResourceManager.GetString("DB2_CanNotMixStreaming", resourceCulture);
            }
        }

        public static string DB2_CantAllocateEnvironmentHandle
        {
            get
            {
                return ResourceManager.GetString("DB2_CantAllocateEnvironmentHandle", resourceCulture);
            }
        }

        public static string DB2_CantEnableConnectionpooling
        {
            get
            {
                return ResourceManager.GetString("DB2_CantEnableConnectionpooling", resourceCulture);
            }
        }

        public static string DB2_CantSetPropertyOnOpenConnection
        {
            get
            {
                return ResourceManager.GetString("DB2_CantSetPropertyOnOpenConnection", resourceCulture);
            }
        }

        /// <summary>
        /// This key and DB2_ExceptionNoInfoMsg below are separate entries. Callers pick one; this
        /// getter only returns the stored text.
        /// </summary>
        public static string DB2_ExceptionMessage
        {
            get
            {
                return ResourceManager.GetString("DB2_ExceptionMessage", resourceCulture);
            }
        }

        public static string DB2_ExceptionNoInfoMsg
        {
            get
            {
                return ResourceManager.GetString("DB2_ExceptionNoInfoMsg", resourceCulture);
            }
        }

        public static string DB2_ExclusiveUseOfConnection
        {
            get
            {
                return ResourceManager.GetString("DB2_ExclusiveUseOfConnection", resourceCulture);
            }
        }

        public static string DB2_InvalidArgument
        {
            get
            {
                return ResourceManager.GetString("DB2_InvalidArgument", resourceCulture);
            }
        }

        public static string DB2_InvalidHandle
        {
            get
            {
                return ResourceManager.GetString("DB2_InvalidHandle", resourceCulture);
            }
        }

        public static string DB2_MissingProperty
        {
            get
            {
                return ResourceManager.GetString("DB2_MissingProperty", resourceCulture);
            }
        }

        public static string DB2_NegativeArgument
        {
            get
            {
                return ResourceManager.GetString("DB2_NegativeArgument", resourceCulture);
            }
        }

        public static string DB2_NoMoreData
        {
            get
            {
                return ResourceManager.GetString("DB2_NoMoreData", resourceCulture);
            }
        }

        public static string DB2_NotInTransaction
        {
            get
            {
                return ResourceManager.GetString("DB2_NotInTransaction", resourceCulture);
            }
        }

        public static string DB2_ObjectNotAccessibleFromCurrentRow
        {
            get
            {
                return ResourceManager.GetString("DB2_ObjectNotAccessibleFromCurrentRow", resourceCulture);
            }
        }

        public static string DB2_UnknownDB2Type
        {
            get
            {
                return ResourceManager.GetString("DB2_UnknownDB2Type", resourceCulture);
            }
        }

        public static string DB2_UnknownSQLCType
        {
            get
            {
                return ResourceManager.GetString("DB2_UnknownSQLCType", resourceCulture);
            }
        }

        public static string DB2_UnknownSQLType
        {
            get
            {
                return ResourceManager.GetString("DB2_UnknownSQLType", resourceCulture);
            }
        }

        public static string DB2_UnknownURTType
        {
            get
            {
                return ResourceManager.GetString("DB2_UnknownURTType", resourceCulture);
            }
        }

        public static string DB2_UnsupportedCommandTypeTableDirect
        {
            get
            {
                return ResourceManager.GetString("DB2_UnsupportedCommandTypeTableDirect", resourceCulture);
            }
        }

        public static string DB2_UnsupportedIsolationLevel
        {
            get
            {
                return ResourceManager.GetString("DB2_UnsupportedIsolationLevel", resourceCulture);
            }
        }

        public static string DB2_webevent_provider_events_dropped
        {
            get
            {
                return ResourceManager.GetString("DB2_webevent_provider_events_dropped", resourceCulture);
            }
        }

        /// <summary>
        /// Each DB2BulkCopy_ property performs its own independent lookup. No entries are shared
        /// between properties.
        /// </summary>
        public static string DB2BulkCopy_Aborted
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_Aborted", resourceCulture);
            }
        }

        public static string DB2BulkCopy_DestinationNotExist
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_DestinationNotExist", resourceCulture);
            }
        }

        public static string DB2BulkCopy_InTransaction
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_InTransaction", resourceCulture);
            }
        }

        public static string DB2BulkCopy_InvalidSourceColumnType
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_InvalidSourceColumnType", resourceCulture);
            }
        }

        public static string DB2BulkCopy_LeftOverMapping
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_LeftOverMapping", resourceCulture);
            }
        }

        public static string DB2BulkCopy_MappingConflict
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_MappingConflict", resourceCulture);
            }
        }

        public static string DB2BulkCopy_NumSrcColumnsGtDest
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_NumSrcColumnsGtDest", resourceCulture);
            }
        }

        public static string DB2BulkCopy_SourceNotExist
        {
            get
            {
                return ResourceManager.GetString("DB2BulkCopy_SourceNotExist", resourceCulture);
            }
        }

        /// <summary>
        /// The DB2Command_ExtendedIndicators_Prepared key below and
        /// DB2Connection_ExtendedIndicators_Prepared further on differ only in their prefix. Each
        /// must exist separately in the resource table.
        /// </summary>
        public static string DB2Command_ArrayBindCount
        {
            get
            {
                return ResourceManager.GetString("DB2Command_ArrayBindCount", resourceCulture);
            }
        }

        public static string DB2Command_AtomicArrayInput
        {
            get
            {
                return ResourceManager.GetString("DB2Command_AtomicArrayInput", resourceCulture);
            }
        }

        public static string DB2Command_DisableCursorHold
        {
            get
            {
                return ResourceManager.GetString("DB2Command_DisableCursorHold", resourceCulture);
            }
        }

        public static string DB2Command_ExtendedIndicators_Prepared
        {
            get
            {
                return ResourceManager.GetString("DB2Command_ExtendedIndicators_Prepared", resourceCulture);
            }
        }

        public static string DB2Command_SelectOnly
        {
            get
            {
                return ResourceManager.GetString("DB2Command_SelectOnly", resourceCulture);
            }
        }

        public static string DB2CommandBuilder_DataAdapter
        {
            get
            {
                return ResourceManager.GetString("DB2CommandBuilder_DataAdapter", resourceCulture);
            }
        }

        public static string DB2CommandBuilder_QuotePrefix
        {
            get
            {
                return ResourceManager.GetString("DB2CommandBuilder_QuotePrefix", resourceCulture);
            }
        }

        public static string DB2CommandBuilder_QuoteSuffix
        {
            get
            {
                return ResourceManager.GetString("DB2CommandBuilder_QuoteSuffix", resourceCulture);
            }
        }

        /// <summary>
        /// The DB2Connection_ group begins here. Each key repeats the full DB2Connection_ prefix
        /// and must match the resource entry exactly.
        /// </summary>
        public static string DB2Connection_BatchCommandTimeout
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_BatchCommandTimeout", resourceCulture);
            }
        }

        public static string DB2Connection_ClientAccountingInformation
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientAccountingInformation", resourceCulture);
            }
        }

        public static string DB2Connection_ClientApplicationInformation
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientApplicationInformation", resourceCulture);
            }
        }

        public static string DB2Connection_ClientCorrelationToken
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientCorrelationToken", resourceCulture);
            }
        }

        public static string DB2Connection_ClientProgramID
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientProgramID", resourceCulture);
            }
        }

        public static string DB2Connection_ClientProgramName
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientProgramName", resourceCulture);
            }
        }

        public static string DB2Connection_ClientUser
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientUser", resourceCulture);
            }
        }

        public static string DB2Connection_ClientWorkStation
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ClientWorkStation", resourceCulture);
            }
        }

        public static string DB2Connection_ConnectionBusyWithUpdateBatch
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ConnectionBusyWithUpdateBatch", resourceCulture);
            }
        }

        public static string DB2Connection_ConnectionString
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ConnectionString", resourceCulture);
            }
        }

        public static string DB2Connection_ConnectionStringTooLong
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ConnectionStringTooLong", resourceCulture);
            }
        }

        public static string DB2Connection_ConnectionTimeout
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ConnectionTimeout", resourceCulture);
            }
        }

        public static string DB2Connection_Database
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_Database", resourceCulture);
            }
        }

        public static string DB2Connection_DataSource
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_DataSource", resourceCulture);
            }
        }

        public static string DB2Connection_Driver
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_Driver", resourceCulture);
            }
        }

        public static string DB2Connection_ExtendedIndicators_Prepared
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ExtendedIndicators_Prepared", resourceCulture);
            }
        }

        public static string DB2Connection_ExtendedIndicatorsUnsupported
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ExtendedIndicatorsUnsupported", resourceCulture);
            }
        }

        public static string DB2Connection_GetSchema_MissingDescribeInfo
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_GetSchema_MissingDescribeInfo", resourceCulture);
            }
        }

        public static string DB2Connection_ServerType
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ServerType", resourceCulture);
            }
        }

        public static string DB2Connection_ServerVersion
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_ServerVersion", resourceCulture);
            }
        }

        public static string DB2Connection_SystemNaming
        {
            get
            {
                return ResourceManager.GetString("DB2Connection_SystemNaming", resourceCulture);
            }
        }

        /// <summary>
        /// The lower-case first letter after the underscore is part of the key. With the default
        /// case-sensitive lookup, an entry stored as DB2ConnectionStringBuilder_AllowDynamicSQL
        /// would not be found, and this getter would return null.
        /// </summary>
        public static string DB2ConnectionStringBuilder_allowDynamicSQL
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_allowDynamicSQL", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Authentication
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Authentication", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_capturedOnly
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_capturedOnly", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_captureMode
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_captureMode", resourceCulture);
            }
        }

        /// <summary>
        /// The keys containing _Category_ are ordinary entries. They are resolved the same way as
        /// the message strings.
        /// </summary>
        public static string DB2ConnectionStringBuilder_Category_Initialization
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Category_Initialization", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Category_Pooling
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Category_Pooling", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Category_pureQuery
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Category_pureQuery", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Category_SchemaKeywords
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Category_SchemaKeywords", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Category_Security
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Category_Security", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Category_Source
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Category_Source", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ClientCorrelationToken
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ClientCorrelationToken", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ClientEncAlg
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ClientEncAlg", resourceCulture);
            }
        }

        /// <summary>
        /// The mixed casing in CLISchema must appear exactly as written here in the resource entry
        /// name.
        /// </summary>
        public static string DB2ConnectionStringBuilder_CLISchema
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_CLISchema", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_CodePage
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_CodePage", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_collection
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_collection", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ConcurrentAccessResolution
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ConcurrentAccessResolution", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ConnectionLifetime
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ConnectionLifetime", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ConnectionReset
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ConnectionReset", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ConnectionTimeout
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ConnectionTimeout", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ConnectNodeNumber
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ConnectNodeNumber", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ConvertToLong
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ConvertToLong", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_CurrentFunctionPath
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_CurrentFunctionPath", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_CurrentPackageSet
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_CurrentPackageSet", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_CurrentSchema
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_CurrentSchema", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_CurrentSQLID
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_CurrentSQLID", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Database
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Database", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_DB2Explain
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_DB2Explain", resourceCulture);
            }
        }

        /// <summary>
        /// DBName and Database are different keys, each with its own entry.
        /// </summary>
        public static string DB2ConnectionStringBuilder_DBName
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_DBName", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_DelimIdent
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_DelimIdent", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_DisableCursorHold
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_DisableCursorHold", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_enableDynamicSQLReplacement
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_enableDynamicSQLReplacement", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_EnableEFCaseSensitivity
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_EnableEFCaseSensitivity", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Enlist
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Enlist", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_EnsureDefaultDFRM
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_EnsureDefaultDFRM", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_executionMode
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_executionMode", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_FitHighPrecisionType
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_FitHighPrecisionType", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Graphic
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Graphic", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_HostVarParameters
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_HostVarParameters", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Instance
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Instance", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Interrupt
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Interrupt", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_IsolationLevel
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_IsolationLevel", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_MapDate
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_MapDate", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_MapTime
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_MapTime", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_MapTimestamp
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_MapTimestamp", resourceCulture);
            }
        }

        /// <summary>
        /// The lower-case maxNonParmSQL spelling is what GetString receives, so a resource entry
        /// with any other casing would not match.
        /// </summary>
        public static string DB2ConnectionStringBuilder_maxNonParmSQL
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_maxNonParmSQL", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_MaxPoolSize
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_MaxPoolSize", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_MinPoolSize
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_MinPoolSize", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_NamedParameters
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_NamedParameters", resourceCulture);
            }
        }

        /// <summary>
        /// Only the resource text for this key is returned. The getter takes no input and reads no
        /// connection data.
        /// </summary>
        public static string DB2ConnectionStringBuilder_NewPWD
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_NewPWD", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Password
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Password", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_PersistSecurityInfo
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_PersistSecurityInfo", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Pooling
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Pooling", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_propertiesGroupId
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_propertiesGroupId", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_pureQueryXML
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_pureQueryXML", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_pureQueryXmlRepository
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_pureQueryXmlRepository", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_QueryTimeout
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_QueryTimeout", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_repositoryRequired
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_repositoryRequired", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_RetrieveXmlInBinaryFormat", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_RetryParameterBindingOnError
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_RetryParameterBindingOnError", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_rootPkgName
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_rootPkgName", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SchemaList
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SchemaList", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Security
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Security", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_Server
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_Server", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_ServerType
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_ServerType", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SessionTimeZone
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SessionTimeZone", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SkipSynonymProcessing
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SkipSynonymProcessing", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_sqlLiteralSubstitution
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_sqlLiteralSubstitution", resourceCulture);
            }
        }

        /// <summary>
        /// The SSL-related keys from here down are spelled with mixed casing, such as Keystoredb
        /// against KeystoreDBPassword. Each literal must match its entry as written.
        /// </summary>
        public static string DB2ConnectionStringBuilder_SSLClientKeystash
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SSLClientKeystash", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SSLClientKeystoredb
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SSLClientKeystoredb", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SSLClientKeystoreDBPassword", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SSLClientLabel
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SSLClientLabel", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_StatementConcentrator
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_StatementConcentrator", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_StaticLatch
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_StaticLatch", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_SysSchema
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_SysSchema", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_TableType
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_TableType", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_TargetPrincipal
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_TargetPrincipal", resourceCulture);
            }
        }

        /// <summary>
        /// Both trace keys, here and below, start lower-case after the prefix. That casing is part
        /// of the key.
        /// </summary>
        public static string DB2ConnectionStringBuilder_traceFile
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_traceFile", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_traceLevel
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_traceLevel", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_TrustedContextSystemPassword
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_TrustedContextSystemPassword", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_TrustedContextSystemUserID
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_TrustedContextSystemUserID", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_UseIsnullSP
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_UseIsnullSP", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_UserID
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_UserID", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_WalletID
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_WalletID", resourceCulture);
            }
        }

        public static string DB2ConnectionStringBuilder_WalletPwd
        {
            get
            {
                return ResourceManager.GetString("DB2ConnectionStringBuilder_WalletPwd", resourceCulture);
            }
        }

        public static string DB2DataAdapter_UpdateNotAllowedWhenChainingOn
        {
            get
            {
                return ResourceManager.GetString("DB2DataAdapter_UpdateNotAllowedWhenChainingOn", resourceCulture);
            }
        }

        /// <summary>
        /// This getter's key and the DB2Express key below read independent entries from the same
        /// table.
        /// </summary>
        public static string DB2Error_Connection_String
        {
            get
            {
                return ResourceManager.GetString("DB2Error_Connection_String", resourceCulture);
            }
        }

        public static string DB2Express_file_not_found_in_connection_string
        {
            get
            {
                return ResourceManager.GetString("DB2Express_file_not_found_in_connection_string", resourceCulture);
            }
        }

        /// <summary>
        /// The DB2MetaDataFactory_ entries are resolved exactly like the others; the culture used
        /// is whatever the Culture property holds at the moment of the call.
        /// </summary>
        public static string DB2MetaDataFactory_NullOrPatternRestrictionValueSpecified
        {
            get
            {
                return ResourceManager.GetString("DB2MetaDataFactory_NullOrPatternRestrictionValueSpecified", resourceCulture);
            }
        }

        public static string DB2MetaDataFactory_TooManyRestrictions
        {
            get
            {
                return ResourceManager.GetString("DB2MetaDataFactory_TooManyRestrictions", resourceCulture);
            }
        }

        /// <summary>
        /// DB2Parameter_ArrayLength and the two _Error variants that follow are three separate
        /// keys. Each returns null if its own entry is missing.
        /// </summary>
        public static string DB2Parameter_ArrayLength
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_ArrayLength", resourceCulture);
            }
        }

        public static string DB2Parameter_ArrayLength_ArrayBindCount_Error
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_ArrayLength_ArrayBindCount_Error", resourceCulture);
            }
        }

        public static string DB2Parameter_ArrayLength_Error
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_ArrayLength_Error", resourceCulture);
            }
        }

        public static string DB2Parameter_CursorOutparam_ExecNonQuery
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_CursorOutparam_ExecNonQuery", resourceCulture);
            }
        }

        public static string DB2Parameter_DB2Type
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_DB2Type", resourceCulture);
            }
        }

        public static string DB2Parameter_Default_Unassigned_Conflict
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_Default_Unassigned_Conflict", resourceCulture);
            }
        }

        public static string DB2Parameter_ExtendedIndicatorsNotEnabled
        {
            get
            {
                return ResourceManager.GetString("DB2Parameter_ExtendedIndicatorsNotEnabled", resourceCulture);
            }
        }

        /// <summary>
        /// The description keys for the DB2 providers, here and further down, are plain entries
        /// that go through the same GetString call.
        /// </summary>
        public static string DB2PersonalizationProvider_Description
        {
            get
            {
                return ResourceManager.GetString("DB2PersonalizationProvider_Description", resourceCulture);
            }
        }

        public static string DB2ResultSet_CanNotUpdateNewRow
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_CanNotUpdateNewRow", resourceCulture);
            }
        }

        public static string DB2ResultSet_ColumnNotUpdatable
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_ColumnNotUpdatable", resourceCulture);
            }
        }

        public static string DB2ResultSet_CursorClosed
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_CursorClosed", resourceCulture);
            }
        }

        public static string DB2ResultSet_CursorDowngraded
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_CursorDowngraded", resourceCulture);
            }
        }

        public static string DB2ResultSet_InvalidResultSetOptions
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_InvalidResultSetOptions", resourceCulture);
            }
        }

        public static string DB2ResultSet_NeedsScrollableCursor
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_NeedsScrollableCursor", resourceCulture);
            }
        }

        public static string DB2ResultSet_NeedsUpdatableCursor
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_NeedsUpdatableCursor", resourceCulture);
            }
        }

        public static string DB2ResultSet_RowsHasBeenDeleted
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_RowsHasBeenDeleted", resourceCulture);
            }
        }

        public static string DB2ResultSet_UpdatableRecordNotCreatedByResultSet
        {
            get
            {
                return ResourceManager.GetString("DB2ResultSet_UpdatableRecordNotCreatedByResultSet", resourceCulture);
            }
        }

        /// <summary>
        /// The DB2Types_ group reads four independent entries, each resolved through the cached
        /// manager.
        /// </summary>
        public static string DB2Types_DecimalOverflow
        {
            get
            {
                return ResourceManager.GetString("DB2Types_DecimalOverflow", resourceCulture);
            }
        }

        public static string DB2Types_InvalidFormat
        {
            get
            {
                return ResourceManager.GetString("DB2Types_InvalidFormat", resourceCulture);
            }
        }

        public static string DB2Types_NullValue
        {
            get
            {
                return ResourceManager.GetString("DB2Types_NullValue", resourceCulture);
            }
        }

        public static string DB2Types_TruncateValue
        {
            get
            {
                return ResourceManager.GetString("DB2Types_TruncateValue", resourceCulture);
            }
        }

        public static string DB2XmlCommand_InvalidCommandText
        {
            get
            {
                return ResourceManager.GetString("DB2XmlCommand_InvalidCommandText", resourceCulture);
            }
        }

        public static string DB2XmlCommand_InvalidRootTag
        {
            get
            {
                return ResourceManager.GetString("DB2XmlCommand_InvalidRootTag", resourceCulture);
            }
        }

        /// <summary>
        /// The DbCommand_, DbConnection_, DbDataAdapter_ and DbDataParameter_ groups start with Db
        /// in mixed case, unlike the DB2 prefixes above. The key literals keep that casing.
        /// </summary>
        public static string DbCommand_CommandText
        {
            get
            {
                return ResourceManager.GetString("DbCommand_CommandText", resourceCulture);
            }
        }

        public static string DbCommand_CommandTimeout
        {
            get
            {
                return ResourceManager.GetString("DbCommand_CommandTimeout", resourceCulture);
            }
        }

        public static string DbCommand_CommandType
        {
            get
            {
                return ResourceManager.GetString("DbCommand_CommandType", resourceCulture);
            }
        }

        public static string DbCommand_Connection
        {
            get
            {
                return ResourceManager.GetString("DbCommand_Connection", resourceCulture);
            }
        }

        public static string DbCommand_Parameters
        {
            get
            {
                return ResourceManager.GetString("DbCommand_Parameters", resourceCulture);
            }
        }

        public static string DbCommand_Transaction
        {
            get
            {
                return ResourceManager.GetString("DbCommand_Transaction", resourceCulture);
            }
        }

        public static string DbCommand_UpdatedRowSource
        {
            get
            {
                return ResourceManager.GetString("DbCommand_UpdatedRowSource", resourceCulture);
            }
        }

        public static string DbConnection_InfoMessage
        {
            get
            {
                return ResourceManager.GetString("DbConnection_InfoMessage", resourceCulture);
            }
        }

        public static string DbConnection_State
        {
            get
            {
                return ResourceManager.GetString("DbConnection_State", resourceCulture);
            }
        }

        public static string DbConnection_StateChange
        {
            get
            {
                return ResourceManager.GetString("DbConnection_StateChange", resourceCulture);
            }
        }

        public static string DbDataAdapter_DeleteCommand
        {
            get
            {
                return ResourceManager.GetString("DbDataAdapter_DeleteCommand", resourceCulture);
            }
        }

        public static string DbDataAdapter_InsertCommand
        {
            get
            {
                return ResourceManager.GetString("DbDataAdapter_InsertCommand", resourceCulture);
            }
        }

        public static string DbDataAdapter_SelectCommand
        {
            get
            {
                return ResourceManager.GetString("DbDataAdapter_SelectCommand", resourceCulture);
            }
        }

        public static string DbDataAdapter_UpdateCommand
        {
            get
            {
                return ResourceManager.GetString("DbDataAdapter_UpdateCommand", resourceCulture);
            }
        }

        public static string DbDataParameter_Precision
        {
            get
            {
                return ResourceManager.GetString("DbDataParameter_Precision", resourceCulture);
            }
        }

        public static string DbDataParameter_Scale
        {
            get
            {
                return ResourceManager.GetString("DbDataParameter_Scale", resourceCulture);
            }
        }

        public static string DbDataParameter_Size
        {
            get
            {
                return ResourceManager.GetString("DbDataParameter_Size", resourceCulture);
            }
        }

        /// <summary>
        /// From here the keys use underscore-separated words with varied casing, each taken as a
        /// literal key.
        /// </summary>
        public static string DbFileName_can_not_contain_invalid_chars
        {
            get
            {
                return ResourceManager.GetString("DbFileName_can_not_contain_invalid_chars", resourceCulture);
            }
        }

        public static string Empty_attribute
        {
            get
            {
                return ResourceManager.GetString("Empty_attribute", resourceCulture);
            }
        }

        public static string Error_parsing_session_sqlConnectionString
        {
            get
            {
                return ResourceManager.GetString("Error_parsing_session_sqlConnectionString", resourceCulture);
            }
        }

        public static string Error_parsing_sql_partition_resolver_string
        {
            get
            {
                return ResourceManager.GetString("Error_parsing_sql_partition_resolver_string", resourceCulture);
            }
        }

        public static string ExtendedIndicators_WrongValue
        {
            get
            {
                return ResourceManager.GetString("ExtendedIndicators_WrongValue", resourceCulture);
            }
        }

        public static string Invalid_boolean_attribute
        {
            get
            {
                return ResourceManager.GetString("Invalid_boolean_attribute", resourceCulture);
            }
        }

        public static string Invalid_max_event_details_length
        {
            get
            {
                return ResourceManager.GetString("Invalid_max_event_details_length", resourceCulture);
            }
        }

        public static string Invalid_provider_positive_attributes
        {
            get
            {
                return ResourceManager.GetString("Invalid_provider_positive_attributes", resourceCulture);
            }
        }

        public static string Invalid_session_state
        {
            get
            {
                return ResourceManager.GetString("Invalid_session_state", resourceCulture);
            }
        }

        public static string Login_failed_sql_session_database
        {
            get
            {
                return ResourceManager.GetString("Login_failed_sql_session_database", resourceCulture);
            }
        }

        /// <summary>
        /// The Membership_ properties, like the rest, return only stored text. Nothing here checks
        /// passwords, users or answers.
        /// </summary>
        public static string Membership_AccountLockOut
        {
            get
            {
                return ResourceManager.GetString("Membership_AccountLockOut", resourceCulture);
            }
        }

        public static string Membership_Custom_Password_Validation_Failure
        {
            get
            {
                return ResourceManager.GetString("Membership_Custom_Password_Validation_Failure", resourceCulture);
            }
        }

        public static string Membership_InvalidAnswer
        {
            get
            {
                return ResourceManager.GetString("Membership_InvalidAnswer", resourceCulture);
            }
        }

        public static string Membership_InvalidEmail
        {
            get
            {
                return ResourceManager.GetString("Membership_InvalidEmail", resourceCulture);
            }
        }

        public static string Membership_InvalidPassword
        {
            get
            {
                return ResourceManager.GetString("Membership_InvalidPassword", resourceCulture);
            }
        }

        public static string Membership_InvalidProviderUserKey
        {
            get
            {
                return ResourceManager.GetString("Membership_InvalidProviderUserKey", resourceCulture);
            }
        }

        public static string Membership_InvalidQuestion
        {
            get
            {
                return ResourceManager.GetString("Membership_InvalidQuestion", resourceCulture);
            }
        }

        public static string Membership_more_than_one_user_with_email
        {
            get
            {
                return ResourceManager.GetString("Membership_more_than_one_user_with_email", resourceCulture);
            }
        }

        public static string Membership_password_too_long
        {
            get
            {
                return ResourceManager.GetString("Membership_password_too_long", resourceCulture);
            }
        }

        public static string Membership_PasswordReset_not_supported
        {
            get
            {
                return ResourceManager.GetString("Membership_PasswordReset_not_supported", resourceCulture);
            }
        }

        public static string Membership_PasswordRetrieval_not_supported
        {
            get
            {
                return ResourceManager.GetString("Membership_PasswordRetrieval_not_supported", resourceCulture);
            }
        }

        public static string Membership_UserNotFound
        {
            get
            {
                return ResourceManager.GetString("Membership_UserNotFound", resourceCulture);
            }
        }

        public static string Membership_WrongAnswer
        {
            get
            {
                return ResourceManager.GetString("Membership_WrongAnswer", resourceCulture);
            }
        }

        public static string Membership_WrongPassword
        {
            get
            {
                return ResourceManager.GetString("Membership_WrongPassword", resourceCulture);
            }
        }

        public static string MembershipDB2Provider_description
        {
            get
            {
                return ResourceManager.GetString("MembershipDB2Provider_description", resourceCulture);
            }
        }

        /// <summary>
        /// Long key names are passed unchanged. GetString compares the full literal against the
        /// entry names.
        /// </summary>
        public static string MinRequiredNonalphanumericChars_can_not_be_more_than_MinRequiredPasswordLen
        {
            get
            {
                return ResourceManager.GetString("MinRequiredNonalphanumericChars_can_not_be_more_than_MinRequiredPasswordLen", resourceCulture);
            }
        }

        public static string Missing_required_attribute
        {
            get
            {
                return ResourceManager.GetString("Missing_required_attribute", resourceCulture);
            }
        }

        public static string Must_specify_connection_string_or_name
        {
            get
            {
                return ResourceManager.GetString("Must_specify_connection_string_or_name", resourceCulture);
            }
        }

        public static string No_database_allowed_in_sql_partition_resolver_string
        {
            get
            {
                return ResourceManager.GetString("No_database_allowed_in_sql_partition_resolver_string", resourceCulture);
            }
        }

        public static string No_database_allowed_in_sqlConnectionString
        {
            get
            {
                return ResourceManager.GetString("No_database_allowed_in_sqlConnectionString", resourceCulture);
            }
        }

        public static string Not_configured_to_support_password_resets
        {
            get
            {
                return ResourceManager.GetString("Not_configured_to_support_password_resets", resourceCulture);
            }
        }

        public static string Only_one_connection_string_allowed
        {
            get
            {
                return ResourceManager.GetString("Only_one_connection_string_allowed", resourceCulture);
            }
        }

        /// <summary>
        /// PageIndex_bad, PageIndex_PageSize_bad and PageSize_bad are three distinct entries, one
        /// per property.
        /// </summary>
        public static string PageIndex_bad
        {
            get
            {
                return ResourceManager.GetString("PageIndex_bad", resourceCulture);
            }
        }

        public static string PageIndex_PageSize_bad
        {
            get
            {
                return ResourceManager.GetString("PageIndex_PageSize_bad", resourceCulture);
            }
        }

        public static string PageSize_bad
        {
            get
            {
                return ResourceManager.GetString("PageSize_bad", resourceCulture);
            }
        }

        /// <summary>
        /// Each Parameter_ key below maps to one entry of its own. None of these getters inspects
        /// any parameter.
        /// </summary>
        public static string Parameter_array_empty
        {
            get
            {
                return ResourceManager.GetString("Parameter_array_empty", resourceCulture);
            }
        }

        public static string Parameter_can_not_be_empty
        {
            get
            {
                return ResourceManager.GetString("Parameter_can_not_be_empty", resourceCulture);
            }
        }

        public static string Parameter_can_not_contain_comma
        {
            get
            {
                return ResourceManager.GetString("Parameter_can_not_contain_comma", resourceCulture);
            }
        }

        public static string Parameter_collection_empty
        {
            get
            {
                return ResourceManager.GetString("Parameter_collection_empty", resourceCulture);
            }
        }

        public static string Parameter_duplicate_array_element
        {
            get
            {
                return ResourceManager.GetString("Parameter_duplicate_array_element", resourceCulture);
            }
        }

        public static string Parameter_too_long
        {
            get
            {
                return ResourceManager.GetString("Parameter_too_long", resourceCulture);
            }
        }

        public static string Password_does_not_match_regular_expression
        {
            get
            {
                return ResourceManager.GetString("Password_does_not_match_regular_expression", resourceCulture);
            }
        }

        public static string Password_need_more_non_alpha_numeric_chars
        {
            get
            {
                return ResourceManager.GetString("Password_need_more_non_alpha_numeric_chars", resourceCulture);
            }
        }

        public static string Password_too_short
        {
            get
            {
                return ResourceManager.GetString("Password_too_short", resourceCulture);
            }
        }

        /// <summary>
        /// The doubled i in this key is part of the literal. Lookup succeeds only if the resource
        /// entry is spelled the same way.
        /// </summary>
        public static string PersonaliizationProviderHelper_Null_Entries
        {
            get
            {
                return ResourceManager.GetString("PersonaliizationProviderHelper_Null_Entries", resourceCulture);
            }
        }

        /// <summary>
        /// The PersonalizationProvider_ and PersonalizationProviderHelper_ keys below use different
        /// prefixes and are resolved independently.
        /// </summary>
        public static string PersonalizationAdmin_UnexpectedPersonalizationProviderReturnValue
        {
            get
            {
                return ResourceManager.GetString("PersonalizationAdmin_UnexpectedPersonalizationProviderReturnValue", resourceCulture);
            }
        }

        public static string PersonalizationProvider_ApplicationNameExceedMaxLength
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProvider_ApplicationNameExceedMaxLength", resourceCulture);
            }
        }

        public static string PersonalizationProvider_BadConnection
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProvider_BadConnection", resourceCulture);
            }
        }

        public static string PersonalizationProvider_CantAccess
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProvider_CantAccess", resourceCulture);
            }
        }

        public static string PersonalizationProvider_NoConnection
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProvider_NoConnection", resourceCulture);
            }
        }

        public static string PersonalizationProvider_UnknownProp
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProvider_UnknownProp", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_CannotHaveCommaInString
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_CannotHaveCommaInString", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_Empty_Collection
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_Empty_Collection", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_Invalid_Less_Than_Parameter
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_Invalid_Less_Than_Parameter", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_More_Than_One_Path
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_More_Than_One_Path", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_Negative_Integer
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_Negative_Integer", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_No_Usernames_Set_In_Shared_Scope
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_No_Usernames_Set_In_Shared_Scope", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_Null_Or_Empty_String_Entries
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_Null_Or_Empty_String_Entries", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_Trimmed_Entry_Value_Exceed_Maximum_Length
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_Trimmed_Entry_Value_Exceed_Maximum_Length", resourceCulture);
            }
        }

        public static string PersonalizationProviderHelper_TrimmedEmptyString
        {
            get
            {
                return ResourceManager.GetString("PersonalizationProviderHelper_TrimmedEmptyString", resourceCulture);
            }
        }

        /// <summary>
        /// Profile_empty and ProfileDB2Provider_description are unrelated keys that happen to share
        /// a starting word.
        /// </summary>
        public static string Profile_empty
        {
            get
            {
                return ResourceManager.GetString("Profile_empty", resourceCulture);
            }
        }

        public static string ProfileDB2Provider_description
        {
            get
            {
                return ResourceManager.GetString("ProfileDB2Provider_description", resourceCulture);
            }
        }

        public static string Property_Had_Malformed_Url
        {
            get
            {
                return ResourceManager.GetString("Property_Had_Malformed_Url", resourceCulture);
            }
        }

        public static string Provider_application_name_too_long
        {
            get
            {
                return ResourceManager.GetString("Provider_application_name_too_long", resourceCulture);
            }
        }

        public static string Provider_bad_password_format
        {
            get
            {
                return ResourceManager.GetString("Provider_bad_password_format", resourceCulture);
            }
        }

        public static string Provider_can_not_decode_hashed_password
        {
            get
            {
                return ResourceManager.GetString("Provider_can_not_decode_hashed_password", resourceCulture);
            }
        }

        public static string Provider_can_not_retrieve_hashed_password
        {
            get
            {
                return ResourceManager.GetString("Provider_can_not_retrieve_hashed_password", resourceCulture);
            }
        }

        /// <summary>
        /// Provider_Error and Provider_Not_Found keep their capitals. The lower-case Provider_ keys
        /// below are different entries.
        /// </summary>
        public static string Provider_Error
        {
            get
            {
                return ResourceManager.GetString("Provider_Error", resourceCulture);
            }
        }

        public static string Provider_Not_Found
        {
            get
            {
                return ResourceManager.GetString("Provider_Not_Found", resourceCulture);
            }
        }

        public static string Provider_role_already_exists
        {
            get
            {
                return ResourceManager.GetString("Provider_role_already_exists", resourceCulture);
            }
        }

        public static string Provider_role_not_found
        {
            get
            {
                return ResourceManager.GetString("Provider_role_not_found", resourceCulture);
            }
        }

        public static string Provider_Schema_Version_Not_Match
        {
            get
            {
                return ResourceManager.GetString("Provider_Schema_Version_Not_Match", resourceCulture);
            }
        }

        public static string Provider_this_user_already_in_role
        {
            get
            {
                return ResourceManager.GetString("Provider_this_user_already_in_role", resourceCulture);
            }
        }

        public static string Provider_this_user_already_not_in_role
        {
            get
            {
                return ResourceManager.GetString("Provider_this_user_already_not_in_role", resourceCulture);
            }
        }

        public static string Provider_this_user_not_found
        {
            get
            {
                return ResourceManager.GetString("Provider_this_user_not_found", resourceCulture);
            }
        }

        public static string Provider_unknown_failure
        {
            get
            {
                return ResourceManager.GetString("Provider_unknown_failure", resourceCulture);
            }
        }

        public static string Provider_unrecognized_attribute
        {
            get
            {
                return ResourceManager.GetString("Provider_unrecognized_attribute", resourceCulture);
            }
        }

        public static string Provider_user_not_found
        {
            get
            {
                return ResourceManager.GetString("Provider_user_not_found", resourceCulture);
            }
        }

        public static string Role_is_not_empty
        {
            get
            {
                return ResourceManager.GetString("Role_is_not_empty", resourceCulture);
            }
        }

        public static string RoleDB2Provider_description
        {
            get
            {
                return ResourceManager.GetString("RoleDB2Provider_description", resourceCulture);
            }
        }

        public static string SessionStateStore_Description
        {
            get
            {
                return ResourceManager.GetString("SessionStateStore_Description", resourceCulture);
            }
        }

        /// <summary>
        /// The key is spelled with Parovider, and the resource entry must use that same spelling
        /// for the lookup to find it.
        /// </summary>
        public static string SiteMapParovider_Invalid_ParentID
        {
            get
            {
                return ResourceManager.GetString("SiteMapParovider_Invalid_ParentID", resourceCulture);
            }
        }

        /// <summary>
        /// The SiteMapProvider_ keys from here on use the Provider spelling and are looked up
        /// separately from the entry above.
        /// </summary>
        public static string SiteMapProvider_cannot_remove_root_node
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_cannot_remove_root_node", resourceCulture);
            }
        }

        public static string SiteMapProvider_description
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_description", resourceCulture);
            }
        }

        public static string SiteMapProvider_Duplicate_NodeID
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_Duplicate_NodeID", resourceCulture);
            }
        }

        public static string SiteMapProvider_Empty_ConnString
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_Empty_ConnString", resourceCulture);
            }
        }

        public static string SiteMapProvider_Invalid_ConnString
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_Invalid_ConnString", resourceCulture);
            }
        }

        public static string SiteMapProvider_Missing_ConnString
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_Missing_ConnString", resourceCulture);
            }
        }

        public static string SiteMapProvider_MissingNodeID
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_MissingNodeID", resourceCulture);
            }
        }

        public static string SiteMapProvider_MissingParentID
        {
            get
            {
                return ResourceManager.GetString("SiteMapProvider_MissingParentID", resourceCulture);
            }
        }

        public static string StringUtil_Trimmed_String_Exceed_Maximum_Length
        {
            get
            {
                return ResourceManager.GetString("StringUtil_Trimmed_String_Exceed_Maximum_Length", resourceCulture);
            }
        }

        public static string Unexpected_provider_attribute
        {
            get
            {
                return ResourceManager.GetString("Unexpected_provider_attribute", resourceCulture);
            }
        }

        /// <summary>
        /// The Value_ properties, like all others, return text only. They validate no values
        /// themselves.
        /// </summary>
        public static string Value_must_be_boolean
        {
            get
            {
                return ResourceManager.GetString("Value_must_be_boolean", resourceCulture);
            }
        }

        public static string Value_must_be_non_negative_integer
        {
            get
            {
                return ResourceManager.GetString("Value_must_be_non_negative_integer", resourceCulture);
            }
        }

        public static string Value_must_be_positive_integer
        {
            get
            {
                return ResourceManager.GetString("Value_must_be_positive_integer", resourceCulture);
            }
        }

        /// <summary>
        /// As with every property in this class, the text is fetched again on each read through the
        /// shared manager, using the culture held at that moment.
        /// </summary>
        public static string Value_too_big
        {
            get
            {
                return ResourceManager.GetString("Value_too_big", resourceCulture);
            }
        }
    }
}
