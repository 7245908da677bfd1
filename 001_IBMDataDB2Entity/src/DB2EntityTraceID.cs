/*
 * Maps small integer trace codes to readable method names for the DB2 Entity Framework provider's
 * tracing. The TraceStr array holds the names, and each SQLT_EF_ constant is the array index of
 * its own name, so TraceStr[code] turns a code into text. The class holds no instance state: the
 * public constructor creates an empty object, and all lookups go through the static array and
 * constants. The two lists stay matched only by position, so any change to one must be made to the
 * other at the same index.
 */
using System;
namespace IBM.Data.DB2.Entity
{
	/// <summary>
	///  DB2 .Net Provider TraceID record.  Should not be described in public APIs
	/// </summary>
    public class DB2EntityTraceID
	{
		/// <summary>
		/// Constructor of DB2EntityTraceID object
		/// </summary>
		public DB2EntityTraceID() { }

        /// <summary>
        /// Holds 68 entries, indexes 0 through 67, one per code plus index 0. Index 0 holds
        /// "UnknownFunction" and no constant in this class equals 0. The constants stay matched
        /// only while entries keep their positions. Inserting or removing a string shifts every
        /// later name onto the wrong code, so new names belong at the end, with a constant equal to
        /// the new last index. Indexing with a value outside 0..67 throws IndexOutOfRangeException.
        /// </summary>
        static internal String[] TraceStr = {	"UnknownFunction",
														"entityTraceOn",
														"DB2ProviderServices.CreateDbCommandDefinition",
														"DB2ProviderServices.CreateCommand",
														"DB2ProviderServices.GetDbProviderManifestToken",
														"DB2ProviderServices.GetDbProviderManifest",
														"DB2ProviderServices.CreateDB2Parameter",
														"DB2ProviderServices.GetDB2Type",
														"DB2ProviderServices.GetParameterSize",
														"DB2ProviderServices.GetStringDbType",
														"DB2ProviderServices.GetBinaryDbType",
														"DB2ProviderManifest.DB2ProviderManifest",
														"DB2ProviderManifest.GetProviderManifest",
														"DB2ProviderManifest.GetDbInformation",
														"DB2ProviderManifest.GetStoreTypes",
														"DB2ProviderManifest.GetStoreFunctions",
														"DB2ProviderManifest.GetEdmType",
														"DB2ProviderManifest.GetStoreType",
														"DB2ProviderManifest.GetStoreSchemaMapping",
														"DB2ProviderManifest.GetStoreSchemaDescription",
														"DB2ProviderManifest.GetXmlResource",
														"DB2ProviderManifest.Process_ExcludeSystemSchemas",
														"DB2ProviderManifest.ProcessSchemaFilterTag_Table",
														"DB2ProviderManifest.ProcessSchemaFilterTag_TableColumns",
														"DB2ProviderManifest.ProcessSchemaFilterTag_ViewColumns",
														"DB2ProviderManifest.ProcessSchemaFilterTag_FunctionParameters",
														"DB2ProviderManifest.ProcessSchemaFilterTag_ProcedureParameters",
														"DB2ProviderManifest.ProcessSchemaFilterTag_View",
														"DB2ProviderManifest.ProcessSchemaFilterTag_Procedure",
														"DB2ProviderManifest.ProcessSchemaFilterTag_Function",
														"DB2ProviderManifest.ProcessTableTypeTag",
														"DB2ProviderManifest.ProcessTableColumnInfo_TableTypeTag",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_Table",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_TableColumn",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_View",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_ViewColumn",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_Procedure",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_ProcedureParameters",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_Function",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_FunctionParameters",
														"DB2ProviderManifest.GetFilterInfo",
														"DB2ProviderManifest.GetSchemaFilter",
														"DB2ProviderManifest.GetTableType",
                                                        "DB2ProviderManifest.ProcessWhereClauseTag_View",
                                                        "DB2ProviderManifest.IsWhereClauseForView",
                                                        "DB2ProviderManifest.EscapeLikeArgument",
                                                        "DB2ProviderManifest.TypeHelpers.TryGetPrecision",
                                                        "DB2ProviderManifest.TypeHelpers.TryGetMaxLength",
                                                        "DB2ProviderManifest.TypeHelpers.TryGetScale",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_SConstraints",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_SCheckConstraints",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_SConstraintColumns",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_SForeignKeyConstraints",
														"DB2ProviderManifest.ProcessObjectNameFilterTag_SForeignKeys",
														"DB2ProviderManifest.ProcessSchemaFilterTag_SConstraints",
														"DB2ProviderManifest.ProcessSchemaFilterTag_SCheckConstraints",
														"DB2ProviderManifest.ProcessSchemaFilterTag_SConstraintColumns",
														"DB2ProviderManifest.ProcessSchemaFilterTag_SForeignKeyConstraints",
														"DB2ProviderManifest.ProcessSchemaFilterTag_SForeignKeys",
														"DB2ProviderManifest.ProcessWhereClauseTag_SConstraintColumns",
														"DB2ProviderManifest.ProcessWhereClauseTag_SConstraints",
														"DB2ProviderManifest.ProcessWhereClauseTag_SCheckConstraints",
														"DB2ProviderManifest.ProcessWhereClauseTag_SForeignKeyConstraints",
														"DB2ProviderManifest.ProcessWhereClauseTag_TableColumns",
														"DB2ProviderManifest.ProcessWhereClauseTag_ViewColumns",
														"DB2ProviderServices.Process_ConnectionSetting_SchemaFilter",
														"DB2ProviderManifest.ProcessDbNameFilterTag_Table",
														"DB2ProviderServices.GetPrireriaServerRevisionVersion"};

        /// <summary>
        /// Codes start at 1 because index 0 is taken by the unknown-function entry; TraceStr[1] is
        /// "entityTraceOn". These are public const values, so C# copies them into any compiled
        /// caller, and changing a number needs those callers rebuilt to see the new value.
        /// </summary>
        public const int SQLT_EF_TraceOn = 1;
        /// <summary>
        /// Codes 2 through 10 name DB2ProviderServices methods. For example, code 7 gives
        /// TraceStr[7] = "DB2ProviderServices.GetDB2Type".
        /// </summary>
        public const int SQLT_EF_DB2ProviderServices_CreateDbCommandDefinition = 2;
        public const int SQLT_EF_DB2ProviderServices_CreateCommand = 3;
        public const int SQLT_EF_DB2ProviderServices_GetDbProviderManifestToken = 4;
        public const int SQLT_EF_DB2ProviderServices_GetDbProviderManifest = 5;
        public const int SQLT_EF_DB2ProviderServices_CreateDB2Parameter = 6;
        public const int SQLT_EF_DB2ProviderServices_GetDB2Type = 7;
        public const int SQLT_EF_DB2ProviderServices_GetParameterSize = 8;
        public const int SQLT_EF_DB2ProviderServices_GetStringDbType = 9;
        public const int SQLT_EF_DB2ProviderServices_GetBinaryDbType = 10;
        /// <summary>
        /// Codes 11 through 20 name DB2ProviderManifest members, starting with its constructor. For
        /// example, code 16 gives TraceStr[16] = "DB2ProviderManifest.GetEdmType".
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_DB2ProviderManifest = 11;
        public const int SQLT_EF_DB2ProviderManifest_GetProviderManifest = 12;
        public const int SQLT_EF_DB2ProviderManifest_GetDbInformation = 13;
        public const int SQLT_EF_DB2ProviderManifest_GetStoreTypes = 14;
        public const int SQLT_EF_DB2ProviderManifest_GetStoreFunctions = 15;
        public const int SQLT_EF_DB2ProviderManifest_GetEdmType = 16;
        public const int SQLT_EF_DB2ProviderManifest_GetStoreType = 17;
        public const int SQLT_EF_DB2ProviderManifest_GetStoreSchemaMapping = 18;
        public const int SQLT_EF_DB2ProviderManifest_GetStoreSchemaDescription = 19;
        public const int SQLT_EF_DB2ProviderManifest_GetXmlResource = 20;
        /// <summary>
        /// Codes 21 through 29 cover excluding system schemas and the per-object schema filters.
        /// Their order here must match the string order exactly: TableColumns is 23 and View is 27
        /// in both lists.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_Process_ExcludeSystemSchemas = 21;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_Table = 22;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_TableColumns = 23;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_ViewColumns = 24;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_FunctionParameters = 25;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_ProcedureParameters = 26;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_View = 27;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_Procedure = 28;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_Function = 29;
        /// <summary>
        /// Codes 30 and 31 name the two table-type tag handlers.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_ProcessTableTypeTag = 30;
        public const int SQLT_EF_DB2ProviderManifest_ProcessTableColumnInfo_TableTypeTag = 31;
        /// <summary>
        /// Codes 32 through 39 are object-name filters, paired the same way: an object kind, then
        /// its columns or parameters.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_Table = 32;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_TableColumn = 33;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_View = 34;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_ViewColumn = 35;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_Procedure = 36;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_ProcedureParameters = 37;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_Function = 38;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_FunctionParameters = 39;
        /// <summary>
        /// Codes 40 through 42 name the filter-lookup helpers.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_GetFilterInfo = 40;
        public const int SQLT_EF_DB2ProviderManifest_GetSchemaFilter = 41;
        public const int SQLT_EF_DB2ProviderManifest_GetTableType = 42;
        /// <summary>
        /// Codes 43 through 45 name the view where-clause handling and LIKE-argument escaping.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_View = 43;
        public const int SQLT_EF_DB2ProviderManifest_IsWhereClauseForView = 44;
        public const int SQLT_EF_DB2ProviderManifest_EscapeLikeArgument = 45;
        /// <summary>
        /// Codes 46 through 48 trace nested TypeHelpers methods. The string keeps the dotted path
        /// "DB2ProviderManifest.TypeHelpers.TryGetPrecision", while the constant name uses
        /// underscores, so the two names do not match character for character.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_TypeHelpers_TryGetPrecision = 46;
        public const int SQLT_EF_DB2ProviderManifest_TypeHelpers_TryGetMaxLength = 47;
        public const int SQLT_EF_DB2ProviderManifest_TypeHelpers_TryGetScale = 48;
        /// <summary>
        /// Codes 49 through 53 are object-name filters for constraint and foreign-key metadata.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_SConstraints = 49;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_SCheckConstraints = 50;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_SConstraintColumns = 51;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_SForeignKeyConstraints = 52;
        public const int SQLT_EF_DB2ProviderManifest_ProcessObjectNameFilterTag_SForeignKeys = 53;
        /// <summary>
        /// Codes 54 through 58 are schema filters for the same five constraint and foreign-key
        /// kinds, in the same order as 49 through 53.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_SConstraints = 54;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_SCheckConstraints = 55;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_SConstraintColumns = 56;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_SForeignKeyConstraints = 57;
        public const int SQLT_EF_DB2ProviderManifest_ProcessSchemaFilterTag_SForeignKeys = 58;
        /// <summary>
        /// Codes 59 through 64 name where-clause handlers for constraints, then for table and view
        /// columns.
        /// </summary>
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_SConstraintColumns = 59;
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_SConstraints = 60;
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_SCheckConstraints = 61;
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_SForeignKeyConstraints = 62;
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_TableColumns = 63;
        public const int SQLT_EF_DB2ProviderManifest_ProcessWhereClauseTag_ViewColumns = 64;
		/// <summary>
		/// From here on the class names alternate: 65 is DB2ProviderServices, 66 is
		/// DB2ProviderManifest and 67 is DB2ProviderServices again. A code's value comes only from
		/// its position in the list, not from which class it belongs to.
		/// </summary>
		public const int SQLT_EF_DB2ProviderServices_Process_ConnectionSetting_SchemaFilter = 65;
        public const int SQLT_EF_DB2ProviderManifest_ProcessDbNameFilterTag_Table = 66;
		/// <summary>
		/// Highest code; it equals TraceStr.Length - 1, so the next new code would be 68, with its
		/// name appended after this entry.
		/// </summary>
		public const int SQLT_EF_DB2ProviderServices_GetPrireriaServerRevisionVersion = 67;
    }
}
