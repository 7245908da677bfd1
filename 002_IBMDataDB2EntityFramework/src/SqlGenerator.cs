using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Text;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Turns EF command trees into SQL for the server the manifest describes. Queries are built as
    /// nested SqlSelectStatement objects: a relational node joins the statement of its input when
    /// the clauses allow it (IsCompatible), else the input becomes a subquery. Names of extents are
    /// unique in the whole statement; column names are renamed on a clash when written (Symbol).
    /// Constants of queries are written as literals; the values of inserts, updates and deletes are
    /// parameters (DmlSqlGenerator).
    /// </summary>
    internal sealed class SqlGenerator : DbExpressionVisitor<ISqlFragment>
    {
        /// <summary>
        /// Decides between SQL forms by the server's abilities (ROW_NUMBER, boolean type, INTERSECT
        /// and EXCEPT, LATERAL) and by case sensitivity; it is internal, so other classes of the
        /// assembly can read it through a generator.
        /// </summary>
        internal readonly DB2ProviderManifest m_manifest;

        /// <summary>
        /// The innermost statement still open; relational visits push their statement before
        /// visiting children and pop it afterwards, and a join that is itself a join input writes
        /// into the statement found here.
        /// </summary>
        private readonly Stack<SqlSelectStatement> selectStatementStack = new Stack<SqlSelectStatement>();
        /// <summary>
        /// VisitJoinExpression pushes one value around each input: true lets a scan or a leading
        /// nested join write straight into the current FROM. It pushes false around the ON
        /// condition, so that a subquery there builds its own statement.
        /// </summary>
        private readonly Stack<bool> isParentAJoinStack = new Stack<bool>();
        /// <summary>
        /// Maps binding variable names to the symbols that DbVariableReferenceExpression returns;
        /// scopes are entered and exited in pairs around each visit that binds a variable.
        /// </summary>
        private readonly SymbolTable symbolTable = new SymbolTable();
        /// <summary>
        /// Every extent alias handed out in this walk, each with the last numeric suffix tried for
        /// its base name (see UniqueName); the comparison ignores case, so names that differ only
        /// in case still get distinct aliases.
        /// </summary>
        private readonly Dictionary<string, int> allExtentNames = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        /// <summary>
        /// Column names met in this walk, registered with 0 by AddColumns and by the Skip visit
        /// when absent; exposed through AllColumnNames for use outside this class.
        /// </summary>
        private readonly Dictionary<string, int> allColumnNames = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Names of parameters whose values the command writes into the text (row counts).
        /// </summary>
        private List<string> replaceParametersWithValues;

        /// <summary>
        /// Skip of the outermost query, done by the reader where the server has no ROW_NUMBER.
        /// </summary>
        private DbSkipExpression clientSkip;
        /// <summary>
        /// The Limit directly above clientSkip in the outermost query; it is kept only when a
        /// client skip was found, and its count becomes the second entry of rowsToSkipAndLimit.
        /// </summary>
        private DbLimitExpression clientLimit;
        private string[] rowsToSkipAndLimit;

        internal Dictionary<string, int> AllColumnNames { get { return allColumnNames; } }

        /// <summary>
        /// Null when no statement is open, which is the case for a join at the top of a query and
        /// for the outermost visit.
        /// </summary>
        private SqlSelectStatement CurrentSelectStatement
        {
            get { return selectStatementStack.Count == 0 ? null : selectStatementStack.Peek(); }
        }

        /// <summary>
        /// False when the stack is empty, so a join at the top of a query or under any non-join
        /// node opens its own statement.
        /// </summary>
        private bool IsParentAJoin
        {
            get { return isParentAJoinStack.Count != 0 && isParentAJoinStack.Peek(); }
        }

        /// <summary>
        /// The constructor is private, so a generator is made by the static GenerateSql for one
        /// command tree; its stacks and name dictionaries grow over that single walk.
        /// </summary>
        private SqlGenerator(DB2ProviderManifest manifest)
        {
            m_manifest = manifest;
        }

        #region Entry point

        /// <summary>
        /// The out values start as null and CommandType.Text, and each branch fills only its own:
        /// parameters for inserts, updates and deletes, commandType for functions,
        /// overrideColumnReturnTypes for queries. A tree of any other kind throws
        /// NotSupportedException before the out values for counts are assigned.
        /// </summary>
        internal static string GenerateSql(DbCommandTree tree, DB2ProviderManifest manifest,
            out List<DbParameter> parameters, out CommandType commandType,
            out Dictionary<int, TypeCode> overrideColumnReturnTypes,
            out List<String> replaceParametersWithValues, out String[] rowsToSkipAndLimit)
        {
            SqlGenerator sqlGen = new SqlGenerator(manifest);
            parameters = null;
            commandType = CommandType.Text;
            overrideColumnReturnTypes = null;
            string sql;

            DbQueryCommandTree queryTree = tree as DbQueryCommandTree;
            DbFunctionCommandTree functionTree = tree as DbFunctionCommandTree;
            if (queryTree != null)
            {
                sql = sqlGen.GenerateSql(queryTree);
                // Worked out from the query's result row after the SQL is built; its keys are
                // column ordinals of that row.
                overrideColumnReturnTypes = sqlGen.GetOverrideColumnReturnTypes(queryTree.Query.ResultType);
            }
            else if (functionTree != null)
            {
                sql = sqlGen.GenerateFunctionSql(functionTree, out commandType);
            }
            else if (tree is DbInsertCommandTree)
            {
                sql = DmlSqlGenerator.GenerateInsertSql((DbInsertCommandTree)tree, sqlGen, out parameters);
            }
            else if (tree is DbUpdateCommandTree)
            {
                sql = DmlSqlGenerator.GenerateUpdateSql((DbUpdateCommandTree)tree, sqlGen, out parameters);
            }
            else if (tree is DbDeleteCommandTree)
            {
                sql = DmlSqlGenerator.GenerateDeleteSql((DbDeleteCommandTree)tree, sqlGen, out parameters);
            }
            else
            {
                throw new NotSupportedException("Unrecognized command tree type: " + tree.GetType().Name);
            }

            // These two are read only after generation, because HandleCountExpression and the
            // client-skip visit fill them as side effects of visiting; both stay null when no row
            // count was inlined and no client skip occurred.
            replaceParametersWithValues = sqlGen.replaceParametersWithValues;
            rowsToSkipAndLimit = sqlGen.rowsToSkipAndLimit;
            return sql;
        }

        private string GenerateSql(DbQueryCommandTree tree)
        {
            // Where the server has no ROW_NUMBER, a Skip of the outermost query (under a Project and
            // at most one Limit) is left to the reader: the SQL only sorts.
            if (!m_manifest.StoreSupportsRowNumberSyntax())
            {
                // Example: Project(Limit(Skip(input))) sets clientLimit to the Limit and
                // clientSkip to the Skip; Project(Skip(input)) sets only clientSkip;
                // Project(Limit(Filter(...))) finds no Skip, so clientLimit is cleared below.
                DbExpression e = tree.Query;
                if (e.ExpressionKind == DbExpressionKind.Project)
                {
                    e = ((DbProjectExpression)e).Input.Expression;
                }
                if (e.ExpressionKind == DbExpressionKind.Limit)
                {
                    clientLimit = (DbLimitExpression)e;
                    e = clientLimit.Argument;
                }
                clientSkip = e as DbSkipExpression;
                if (clientSkip == null)
                {
                    // A Limit with no Skip below it is written as the server's own row limit, so
                    // it is not left to the reader.
                    clientLimit = null;
                }
            }

            ISqlFragment result;
            // A collection result becomes a full SELECT, with default columns added when the visit
            // left the select list empty; a single value, such as a count over a whole set, is
            // written as SELECT value FROM a one-row table.
            if (MetadataHelpers.IsCollectionType(tree.Query.ResultType))
            {
                SqlSelectStatement sqlStatement = VisitExpressionEnsureSqlStatement(tree.Query);
                sqlStatement.IsTopMost = true;
                result = sqlStatement;
            }
            else
            {
                SqlBuilder sqlBuilder = new SqlBuilder();
                sqlBuilder.Append("SELECT ");
                sqlBuilder.Append(tree.Query.Accept(this));
                // The scalar SELECT needs a FROM: m_bIDS servers read the single row of systables
                // with tabid 1, others SYSIBM.SYSDUMMY1.
                sqlBuilder.Append(m_manifest.m_bIDS ? " FROM systables WHERE tabid = 1" : " FROM SYSIBM.SYSDUMMY1");
                result = sqlBuilder;
            }
            return WriteSql(result);
        }

        /// <summary>
        /// A function with command text is run as that text; otherwise it is called as a stored
        /// procedure by its store name (StoreFunctionName when set, else Name), schema-qualified
        /// when a schema is set. Example: schema S and name P with case sensitivity on give
        /// "S"."P"; with it off, S.P.
        /// </summary>
        private string GenerateFunctionSql(DbFunctionCommandTree tree, out CommandType commandType)
        {
            EdmFunction function = tree.EdmFunction;
            if (!String.IsNullOrEmpty(function.CommandTextAttribute))
            {
                commandType = CommandType.Text;
                return function.CommandTextAttribute;
            }
            commandType = CommandType.StoredProcedure;
            string name = String.IsNullOrEmpty(function.StoreFunctionNameAttribute) ? function.Name : function.StoreFunctionNameAttribute;
            string schema = String.IsNullOrEmpty(function.Schema) ? null : QuoteIdentifier(function.Schema) + ".";
            return schema + QuoteIdentifier(name);
        }

        /// <summary>
        /// Columns of the result that the reader returns as another type than the store's: Boolean
        /// where the server has no boolean type (stored as smallint), and Byte.
        /// </summary>
        private Dictionary<int, TypeCode> GetOverrideColumnReturnTypes(TypeUsage resultType)
        {
            // A result that is not a collection has no element type and so no columns to override.
            TypeUsage elementType = MetadataHelpers.GetElementTypeUsage(resultType);
            if (elementType == null)
            {
                return null;
            }
            Dictionary<int, TypeCode> result = null;
            IList<EdmProperty> properties = MetadataHelpers.GetProperties(elementType);
            // The dictionary is made only when a first column needs it, so null means no override.
            // Example: a row (Id Int32, Flag Boolean, Level Byte) on a server without a boolean
            // type gives {1: Boolean, 2: Byte}; with a boolean type, {2: Byte}.
            for (int i = 0; i < properties.Count; i++)
            {
                PrimitiveType primitiveType = properties[i].TypeUsage.EdmType as PrimitiveType;
                if (primitiveType == null)
                {
                    continue;
                }
                if (primitiveType.PrimitiveTypeKind == PrimitiveTypeKind.Boolean && !m_manifest.StoreSupportsBoolean())
                {
                    (result = result ?? new Dictionary<int, TypeCode>())[i] = TypeCode.Boolean;
                }
                else if (primitiveType.PrimitiveTypeKind == PrimitiveTypeKind.Byte)
                {
                    (result = result ?? new Dictionary<int, TypeCode>())[i] = TypeCode.Byte;
                }
            }
            return result;
        }

        /// <summary>
        /// Writes a fragment into a fresh builder through a SqlWriter, passing this generator so
        /// fragments can use its state while they write; the writer is disposed before the text is
        /// read.
        /// </summary>
        internal string WriteSql(ISqlFragment sqlStatement)
        {
            StringBuilder builder = new StringBuilder(1024);
            using (SqlWriter writer = new SqlWriter(builder))
            {
                sqlStatement.WriteSql(writer, this);
            }
            return builder.ToString();
        }

        #endregion

        #region Identifiers and literals

        /// <summary>
        /// With EF case sensitivity on, names are quoted and kept as written; otherwise they are
        /// written bare and the server folds them to upper case.
        /// </summary>
        internal static string QuoteIdentifier(string name, bool caseSensitive)
        {
            // Example: with case sensitivity on, a"b becomes "a""b", the inner quote doubled; with
            // it off, the name comes back unchanged.
            return caseSensitive ? "\"" + name.Replace("\"", "\"\"") + "\"" : name;
        }

        internal string QuoteIdentifier(string name)
        {
            return QuoteIdentifier(name, m_manifest.isEFCaseSensitive);
        }

        /// <summary>
        /// The table (schema.name) or the defining query of an entity set.
        /// </summary>
        internal string GetTargetSql(EntitySetBase entitySetBase)
        {
            // A defining query is put in parentheses so that it can stand in FROM like a table.
            // Otherwise Table falls back to the set's Name and Schema to the container's name;
            // example: set Orders with neither in container Shop gives Shop.Orders, quoted when
            // case sensitivity is on.
            if (!String.IsNullOrEmpty(entitySetBase.DefiningQuery))
            {
                return "(" + entitySetBase.DefiningQuery + ")";
            }
            string table = String.IsNullOrEmpty(entitySetBase.Table) ? entitySetBase.Name : entitySetBase.Table;
            string schema = String.IsNullOrEmpty(entitySetBase.Schema) ? entitySetBase.EntityContainer.Name : entitySetBase.Schema;
            return QuoteIdentifier(schema) + "." + QuoteIdentifier(table);
        }

        /// <summary>
        /// The store type of an EDM type as written in CAST, with its length or precision.
        /// </summary>
        private string CastType(TypeUsage type)
        {
            // The manifest maps the EDM type and its facets to a store type, which
            // GetSqlPrimitiveType formats with its length or precision.
            return GetSqlPrimitiveType(m_manifest.GetStoreType(type));
        }

        internal static string GetSqlPrimitiveType(TypeUsage storeType)
        {
            string name = storeType.EdmType.Name.ToUpperInvariant();
            switch (MetadataHelpers.GetPrimitiveTypeKind(storeType))
            {
                case PrimitiveTypeKind.String:
                case PrimitiveTypeKind.Binary:
                    // A length is written only where the type takes one (not LONG VARCHAR, CLOB ...).
                    Facet lengthFacet;
                    int maxLength;
                    // A constant MaxLength facet means the store type takes no length, so only its
                    // name is written. Example: VARCHAR with MaxLength 50 gives VARCHAR(50);
                    // VARCHAR FOR BIT DATA with 16 gives VARCHAR(16) FOR BIT DATA, the length put
                    // before the suffix.
                    if (storeType.Facets.TryGetValue(MetadataHelpers.MaxLengthFacetName, false, out lengthFacet) && !lengthFacet.Description.IsConstant
                        && MetadataHelpers.TryGetMaxLength(storeType, out maxLength))
                    {
                        int forBitData = name.IndexOf(" FOR BIT DATA", StringComparison.Ordinal);
                        return forBitData < 0 ? name + "(" + maxLength.ToString(CultureInfo.InvariantCulture) + ")"
                            : name.Substring(0, forBitData) + "(" + maxLength.ToString(CultureInfo.InvariantCulture) + ")" + name.Substring(forBitData);
                    }
                    return name;
                case PrimitiveTypeKind.Decimal:
                    // DECFLOAT is written without precision or scale.
                    if (name == "DECFLOAT")
                    {
                        return name;
                    }
                    // Missing facets fall back to precision 18 and scale 0: a decimal store type
                    // without facets gives DECIMAL(18,0), one with precision 10 and scale 2 gives
                    // DECIMAL(10,2).
                    return name + "(" + MetadataHelpers.GetFacetValueOrDefault<byte>(storeType, MetadataHelpers.PrecisionFacetName, 18).ToString(CultureInfo.InvariantCulture)
                        + "," + MetadataHelpers.GetFacetValueOrDefault<byte>(storeType, MetadataHelpers.ScaleFacetName, 0).ToString(CultureInfo.InvariantCulture) + ")";
                default:
                    return name;
            }
        }

        /// <summary>
        /// A constant of a query. A bare integer is an INTEGER to the server, so Int16 and Int64 are
        /// cast to their type (not in GetLiteral: a column's DEFAULT takes no CAST).
        /// </summary>
        private string GetLiteral(object value, TypeUsage type)
        {
            // Example: an Int64 constant 5 becomes CAST(5 AS t), where t is the store type
            // CastType gives for that EDM type; an Int32 constant 5 stays 5.
            PrimitiveTypeKind kind = MetadataHelpers.GetPrimitiveTypeKind(type);
            string literal = GetLiteral(m_manifest, value, type);
            return kind == PrimitiveTypeKind.Int16 || kind == PrimitiveTypeKind.Int64 ? "CAST(" + literal + " AS " + CastType(type) + ")" : literal;
        }

        /// <summary>
        /// Boolean, decimal, string, date and time and binary values are cast to their CLR type, so
        /// a value of another CLR type throws InvalidCastException; the integer kinds go through
        /// Convert and take any convertible number.
        /// </summary>
        internal static string GetLiteral(DB2ProviderManifest manifest, object value, TypeUsage type)
        {
            PrimitiveTypeKind kind = MetadataHelpers.GetPrimitiveTypeKind(type);
            switch (kind)
            {
                case PrimitiveTypeKind.Boolean:
                    // Without a boolean type flags are stored as small integers, so 1 and 0 are
                    // written; GetOverrideColumnReturnTypes makes the reader return such columns
                    // as Boolean.
                    if (manifest.StoreSupportsBoolean())
                    {
                        return (bool)value ? "TRUE" : "FALSE";
                    }
                    return (bool)value ? "1" : "0";
                case PrimitiveTypeKind.Byte:
                case PrimitiveTypeKind.SByte:
                case PrimitiveTypeKind.Int16:
                case PrimitiveTypeKind.Int32:
                case PrimitiveTypeKind.Int64:
                    return Convert.ToString(value, CultureInfo.InvariantCulture);
                case PrimitiveTypeKind.Decimal:
                    // Example: 5m prints as "5", which would read as an integer, so ".0" is added
                    // to give 5.0; 2.50m has a point and stays 2.50.
                    string dec = ((decimal)value).ToString(CultureInfo.InvariantCulture);
                    return dec.IndexOf('.') < 0 ? dec + ".0" : dec;
                case PrimitiveTypeKind.Double:
                case PrimitiveTypeKind.Single:
                    // A floating point constant of the server has an exponent.
                    string number = Convert.ToDouble(value, CultureInfo.InvariantCulture).ToString("R", CultureInfo.InvariantCulture);
                    return number.Contains("E") ? number.Replace("E+", "E") : number + "E0";
                case PrimitiveTypeKind.String:
                    // Single quotes are doubled inside the literal: it's becomes 'it''s'.
                    return "'" + ((string)value).Replace("'", "''") + "'";
                case PrimitiveTypeKind.DateTime:
                    // m_bIDS servers get a DATETIME literal with five fractional digits and the
                    // qualifier YEAR TO FRACTION(5); others get TIMESTAMP('...') with six.
                    if (manifest.m_bIDS)
                    {
                        return "DATETIME (" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.fffff", CultureInfo.InvariantCulture) + ") YEAR TO FRACTION(5)";
                    }
                    return "TIMESTAMP('" + ((DateTime)value).ToString("yyyy-MM-dd HH:mm:ss.ffffff", CultureInfo.InvariantCulture) + "')";
                case PrimitiveTypeKind.Time:
                    if (manifest.m_bIDS)
                    {
                        // The TimeSpan's ticks are put on a DateTime so that they can be formatted
                        // as a time of day; the m_bIDS form carries five fractional digits, while
                        // the TIME form below is written to whole seconds.
                        return "DATETIME (" + new DateTime(((TimeSpan)value).Ticks).ToString("HH:mm:ss.fffff", CultureInfo.InvariantCulture) + ") HOUR TO FRACTION(5)";
                    }
                    return "TIME('" + new DateTime(((TimeSpan)value).Ticks).ToString("HH:mm:ss", CultureInfo.InvariantCulture) + "')";
                case PrimitiveTypeKind.DateTimeOffset:
                    // The zzz specifier adds the offset, as +02:00, after six fractional digits.
                    return "TIMESTAMP '" + ((DateTimeOffset)value).ToString("yyyy-MM-dd HH:mm:ss.ffffffzzz", CultureInfo.InvariantCulture) + "'";
                case PrimitiveTypeKind.Binary:
                    // Each byte becomes two upper-case hex digits: bytes 0x0A and 0xFF give
                    // X'0AFF', and an empty array gives X''.
                    StringBuilder hex = new StringBuilder("X'");
                    foreach (byte b in (byte[])value)
                    {
                        hex.Append(b.ToString("X2", CultureInfo.InvariantCulture));
                    }
                    return hex.Append("'").ToString();
                default:
                    // Kinds with no case above, such as Guid, throw NotSupportedException.
                    throw new NotSupportedException(String.Format("There is no literal for the primitive type '{0}'.", kind));
            }
        }

        #endregion

        #region Relational expressions

        /// <summary>
        /// Only the table or defining query is returned; whoever takes the scan as input writes "
        /// AS alias" through AddFromSymbol.
        /// </summary>
        public override ISqlFragment Visit(DbScanExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append(GetTargetSql(e.Target));
            return result;
        }

        public override ISqlFragment Visit(DbFilterExpression e)
        {
            return VisitFilterExpression(e.Input, e.Predicate, false);
        }

        /// <summary>
        /// Shared by Filter and by quantifiers: with negatePredicate the predicate is written as
        /// NOT (...), which All needs. The input statement is reused when it has no select list,
        /// WHERE, GROUP BY or row limit; an ORDER BY does not stop reuse. Because reuse needs an
        /// empty WHERE, the predicate is appended with no AND.
        /// </summary>
        private SqlSelectStatement VisitFilterExpression(DbExpressionBinding input, DbExpression predicate, bool negatePredicate)
        {
            Symbol fromSymbol;
            SqlSelectStatement result = VisitInputExpression(input.Expression, input.VariableName, input.VariableType, out fromSymbol);
            if (!IsCompatible(result, DbExpressionKind.Filter))
            {
                result = CreateNewSelectStatement(result, input.VariableName, input.VariableType, out fromSymbol);
            }
            selectStatementStack.Push(result);
            symbolTable.EnterScope();
            AddFromSymbol(result, input.VariableName, fromSymbol);
            if (negatePredicate)
            {
                result.Where.Append("NOT (");
            }
            result.Where.Append(predicate.Accept(this));
            if (negatePredicate)
            {
                result.Where.Append(")");
            }
            symbolTable.ExitScope();
            selectStatementStack.Pop();
            return result;
        }

        /// <summary>
        /// Example: Project over Filter over a scan gives one statement, SELECT ... FROM t AS x
        /// WHERE ...; a Project over a statement that already selects, groups or is distinct wraps
        /// that statement as a subquery. A row constructor becomes one aliased item for each
        /// member, any other projection a single item.
        /// </summary>
        public override ISqlFragment Visit(DbProjectExpression e)
        {
            Symbol fromSymbol;
            SqlSelectStatement result = VisitInputExpression(e.Input.Expression, e.Input.VariableName, e.Input.VariableType, out fromSymbol);
            if (!IsCompatible(result, e.ExpressionKind))
            {
                result = CreateNewSelectStatement(result, e.Input.VariableName, e.Input.VariableType, out fromSymbol);
            }
            selectStatementStack.Push(result);
            symbolTable.EnterScope();
            AddFromSymbol(result, e.Input.VariableName, fromSymbol);
            DbNewInstanceExpression newInstance = e.Projection as DbNewInstanceExpression;
            if (newInstance != null)
            {
                result.Select.Append(VisitNewInstanceExpression(newInstance));
            }
            else
            {
                result.Select.Append(e.Projection.Accept(this));
            }
            symbolTable.ExitScope();
            selectStatementStack.Pop();
            return result;
        }

        public override ISqlFragment Visit(DbSortExpression e)
        {
            return VisitSort(e.Input, e.SortOrder);
        }

        /// <summary>
        /// Also used by the client-skip path, where the Skip's sort order is written as a plain
        /// ORDER BY. A sort is added only to a statement with no select list, GROUP BY, ORDER BY or
        /// DISTINCT.
        /// </summary>
        private SqlSelectStatement VisitSort(DbExpressionBinding input, IList<DbSortClause> sortOrder)
        {
            Symbol fromSymbol;
            SqlSelectStatement result = VisitInputExpression(input.Expression, input.VariableName, input.VariableType, out fromSymbol);
            if (!IsCompatible(result, DbExpressionKind.Sort))
            {
                result = CreateNewSelectStatement(result, input.VariableName, input.VariableType, out fromSymbol);
            }
            selectStatementStack.Push(result);
            symbolTable.EnterScope();
            AddFromSymbol(result, input.VariableName, fromSymbol);
            AddSortKeys(result.OrderBy, sortOrder);
            symbolTable.ExitScope();
            selectStatementStack.Pop();
            return result;
        }

        /// <summary>
        /// Keys are written in order and separated by commas: keys a ascending and b descending
        /// give "a ASC, b DESC", each key as its visited SQL.
        /// </summary>
        private void AddSortKeys(SqlBuilder orderByClause, IList<DbSortClause> sortKeys)
        {
            string separator = "";
            foreach (DbSortClause sortClause in sortKeys)
            {
                orderByClause.Append(separator);
                orderByClause.Append(sortClause.Expression.Accept(this));
                orderByClause.Append(sortClause.Ascending ? " ASC" : " DESC");
                separator = ", ";
            }
        }

        public override ISqlFragment Visit(DbLimitExpression e)
        {
            if (e == clientLimit)
            {
                // The reader stops after the limit; the server returns all rows.
                return e.Argument.Accept(this);
            }
            // No default columns are added here, so a Project above the limit can still fill the
            // select list of the same statement; IsCompatible for Project does not look at the row
            // limit.
            SqlSelectStatement result = VisitExpressionEnsureSqlStatement(e.Argument, false);
            if (!IsCompatible(result, e.ExpressionKind))
            {
                Symbol fromSymbol;
                TypeUsage inputType = MetadataHelpers.GetElementTypeUsage(e.Argument.ResultType);
                // The wrapper alias "top" is not put in the symbol table: no binding variable
                // refers to it, and the node above reaches the wrapper through its only extent.
                result = CreateNewSelectStatement(result, "top", inputType, out fromSymbol);
                AddFromSymbol(result, "top", fromSymbol, false);
            }
            // With a parameter count, the parameter's name is recorded so that the command writes
            // its value into the text; TopClause is given the count, WithTies and the manifest.
            result.Top = new TopClause(HandleCountExpression(e.Limit, true), e.WithTies, m_manifest);
            return result;
        }

        /// <summary>
        /// Skip with ROW_NUMBER() OVER (ORDER BY ...): the input gets a row number column, and the
        /// outer statement keeps the rows past the count, in row number order. Its columns are left
        /// to the node above, as for a limit, so that a join's columns are reached by extent.
        /// </summary>
        public override ISqlFragment Visit(DbSkipExpression e)
        {
            if (e == clientSkip)
            {
                // Both counts are taken as text without inlining, a number or "@name"; only the
                // Skip's sort is written as SQL, and the reader skips the rows and stops after the
                // limit.
                rowsToSkipAndLimit = new String[] {
                    HandleCountExpression(e.Count, false).GetStringValue(),
                    clientLimit == null ? null : HandleCountExpression(clientLimit.Limit, false).GetStringValue() };
                return VisitSort(e.Input, e.SortOrder);
            }
            // On such a server a Skip below the outermost query cannot be written, so it throws
            // NotSupportedException.
            if (!m_manifest.StoreSupportsRowNumberSyntax())
            {
                throw new NotSupportedException("The server does not support ROW_NUMBER, which Skip needs here.");
            }

            Symbol fromSymbol;
            SqlSelectStatement input = VisitInputExpression(e.Input.Expression, e.Input.VariableName, e.Input.VariableType, out fromSymbol);
            if (!IsCompatible(input, e.ExpressionKind))
            {
                input = CreateNewSelectStatement(input, e.Input.VariableName, e.Input.VariableType, out fromSymbol);
            }
            selectStatementStack.Push(input);
            symbolTable.EnterScope();
            AddFromSymbol(input, e.Input.VariableName, fromSymbol);
            // The input's columns are selected first and kept in inputColumns, so that the outer
            // statement can reach them through the nested symbol; the row number column is then
            // appended after a comma.
            List<Symbol> inputColumns = AddDefaultColumns(input);
            input.Select.Append(", ROW_NUMBER() OVER (ORDER BY ");
            AddSortKeys(input.Select, e.SortOrder);
            input.Select.Append(") AS ");
            // The row number column is registered in allColumnNames when absent, as AddColumns
            // does for every column it selects.
            Symbol rowNumberSymbol = new Symbol("row_number", null);
            if (!allColumnNames.ContainsKey(rowNumberSymbol.Name))
            {
                allColumnNames[rowNumberSymbol.Name] = 0;
            }
            input.Select.Append(rowNumberSymbol);
            symbolTable.ExitScope();
            selectStatementStack.Pop();

            // The outer statement reads FROM ( input ) AS alias WHERE alias.row_number > count
            // ORDER BY alias.row_number. Example: Skip 10 keeps row numbers 11 and up, in the
            // order of the Skip's sort keys.
            SqlSelectStatement result = new SqlSelectStatement();
            result.From.Append("( ");
            result.From.Append(input);
            result.From.AppendLine();
            result.From.Append(")");

            Symbol resultFromSymbol = NestedSymbol(input, e.Input.VariableName, e.Input.VariableType, inputColumns);
            selectStatementStack.Push(result);
            symbolTable.EnterScope();
            AddFromSymbol(result, e.Input.VariableName, resultFromSymbol);
            result.OrderBy.Append(resultFromSymbol);
            result.OrderBy.Append(".");
            result.OrderBy.Append(rowNumberSymbol);
            result.Where.Append(resultFromSymbol);
            result.Where.Append(".");
            result.Where.Append(rowNumberSymbol);
            result.Where.Append(" > ");
            // The count is not inlined here: a parameter marker can stand in WHERE.
            result.Where.Append(HandleCountExpression(e.Count, false));
            symbolTable.ExitScope();
            selectStatementStack.Pop();
            return result;
        }

        /// <summary>
        /// A count of Limit or Skip: a constant, or a parameter. A parameter in a row limit is
        /// written into the text by the command, since the limit takes no parameter marker.
        /// </summary>
        private SqlBuilder HandleCountExpression(DbExpression e, bool inlineParameter)
        {
            // Example: constant 10 gives "10"; parameter p gives "@p", and with inlineParameter p
            // is also added to replaceParametersWithValues, whose list is made on first use.
            SqlBuilder result = new SqlBuilder();
            if (e.ExpressionKind == DbExpressionKind.Constant)
            {
                result.Append(Convert.ToString(((DbConstantExpression)e).Value, CultureInfo.InvariantCulture));
            }
            else if (e.ExpressionKind == DbExpressionKind.ParameterReference)
            {
                string name = ((DbParameterReferenceExpression)e).ParameterName;
                if (inlineParameter)
                {
                    (replaceParametersWithValues = replaceParametersWithValues ?? new List<string>()).Add(name);
                }
                result.Append("@" + name);
            }
            else
            {
                throw new NotSupportedException("The row count must be a constant or a parameter.");
            }
            return result;
        }

        /// <summary>
        /// DISTINCT is set on the argument's statement unless it has a row limit or an ORDER BY, in
        /// which case that statement is wrapped; default columns are added when the argument
        /// selected nothing.
        /// </summary>
        public override ISqlFragment Visit(DbDistinctExpression e)
        {
            SqlSelectStatement result = VisitExpressionEnsureSqlStatement(e.Argument);
            if (!IsCompatible(result, e.ExpressionKind))
            {
                Symbol fromSymbol;
                TypeUsage inputType = MetadataHelpers.GetElementTypeUsage(e.Argument.ResultType);
                // Not "distinct": a name is written bare where names are not quoted, and DISTINCT is reserved.
                result = CreateNewSelectStatement(result, "dist", inputType, out fromSymbol);
                AddFromSymbol(result, "dist", fromSymbol, false);
            }
            result.IsDistinct = true;
            return result;
        }

        /// <summary>
        /// GROUP BY over a subquery that selects the keys and the aggregate arguments, so that the
        /// keys and arguments can be any expression.
        /// </summary>
        public override ISqlFragment Visit(DbGroupByExpression e)
        {
            Symbol fromSymbol;
            SqlSelectStatement innerQuery = VisitInputExpression(e.Input.Expression, e.Input.VariableName, e.Input.VariableType, out fromSymbol);
            if (!IsCompatible(innerQuery, e.ExpressionKind))
            {
                innerQuery = CreateNewSelectStatement(innerQuery, e.Input.VariableName, e.Input.VariableType, out fromSymbol);
            }
            selectStatementStack.Push(innerQuery);
            symbolTable.EnterScope();
            AddFromSymbol(innerQuery, e.Input.VariableName, fromSymbol);
            // The group variable is bound to the same input symbol, so group references inside the
            // aggregates' arguments resolve to the input alias in the inner query.
            symbolTable.Add(e.Input.GroupVariableName, fromSymbol);

            // The old statement is not filled with default columns: the keys and aggregate
            // arguments below make up its select list, and the outer alias is a plain new symbol.
            SqlSelectStatement result = CreateNewSelectStatement(innerQuery, e.Input.VariableName, e.Input.VariableType, false, out fromSymbol);
            AddFromSymbol(result, e.Input.VariableName, fromSymbol, false);

            RowType groupByType = MetadataHelpers.GetEdmType<RowType>(MetadataHelpers.GetElementTypeUsage(e.ResultType));
            int member = 0;
            string separator = "";
            foreach (DbExpression key in e.Keys)
            {
                // Aliases come from the members of the result row in order, keys first and then
                // aggregates, which is why one counter runs through both loops. Example: key k and
                // aggregate count c give an inner SELECT key AS k, argument AS c and an outer
                // SELECT x.k AS k, COUNT(x.c) AS c ... GROUP BY x.k.
                string alias = QuoteIdentifier(groupByType.Properties[member++].Name);
                innerQuery.Select.Append(separator);
                innerQuery.Select.Append(key.Accept(this));
                innerQuery.Select.Append(" AS " + alias);
                result.Select.Append(separator);
                result.Select.Append(fromSymbol);
                result.Select.Append("." + alias + " AS " + alias);
                result.GroupBy.Append(separator);
                result.GroupBy.Append(fromSymbol);
                result.GroupBy.Append("." + alias);
                separator = ", ";
            }
            foreach (DbAggregate aggregate in e.Aggregates)
            {
                string alias = QuoteIdentifier(groupByType.Properties[member++].Name);
                innerQuery.Select.Append(separator);
                // The aggregate's first argument is selected in the inner query under the
                // aggregate's own alias, and the outer aggregate reads it back through that alias.
                innerQuery.Select.Append(aggregate.Arguments[0].Accept(this));
                innerQuery.Select.Append(" AS " + alias);
                SqlBuilder argument = new SqlBuilder();
                argument.Append(fromSymbol);
                argument.Append("." + alias);
                result.Select.Append(separator);
                result.Select.Append(VisitAggregate(aggregate, argument));
                result.Select.Append(" AS " + alias);
                separator = ", ";
            }
            // With no keys and no aggregates the inner query would have an empty select list, so
            // the constant column 1 AS C is written.
            if (innerQuery.Select.IsEmpty)
            {
                innerQuery.Select.Append("1 AS C");
            }
            symbolTable.ExitScope();
            selectStatementStack.Pop();
            return result;
        }

        /// <summary>
        /// Canonical names listed in the switch map to server names, and any other name is written
        /// upper-cased. Example: Edm Sum gives SUM(x); Edm BigCount with Distinct gives
        /// COUNT_BIG(DISTINCT x). Any aggregate other than a function aggregate throws.
        /// </summary>
        private ISqlFragment VisitAggregate(DbAggregate aggregate, ISqlFragment argument)
        {
            DbFunctionAggregate functionAggregate = aggregate as DbFunctionAggregate;
            if (functionAggregate == null)
            {
                throw new NotSupportedException("Only function aggregates are supported.");
            }
            EdmFunction function = functionAggregate.Function;
            string name = function.Name.ToUpperInvariant();
            if (function.NamespaceName == "Edm")
            {
                switch (function.Name)
                {
                    case "BigCount": name = "COUNT_BIG"; break;
                    case "StDev": name = "STDDEV_SAMP"; break;
                    case "StDevP": name = "STDDEV"; break;
                    case "Var": name = "VARIANCE_SAMP"; break;
                    case "VarP": name = "VARIANCE"; break;
                }
            }
            SqlBuilder result = new SqlBuilder();
            result.Append(name + "(");
            if (functionAggregate.Distinct)
            {
                result.Append("DISTINCT ");
            }
            result.Append(argument);
            result.Append(")");
            return result;
        }

        public override ISqlFragment Visit(DbJoinExpression e)
        {
            string joinString;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.FullOuterJoin: joinString = "FULL OUTER JOIN"; break;
                case DbExpressionKind.InnerJoin: joinString = "INNER JOIN"; break;
                case DbExpressionKind.LeftOuterJoin: joinString = "LEFT OUTER JOIN"; break;
                default: throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            return VisitJoinExpression(new DbExpressionBinding[] { e.Left, e.Right }, e.ExpressionKind, joinString, e.JoinCondition);
        }

        public override ISqlFragment Visit(DbCrossJoinExpression e)
        {
            return VisitJoinExpression(e.Inputs, e.ExpressionKind, "CROSS JOIN", null);
        }

        /// <summary>
        /// CROSS APPLY and OUTER APPLY become joins of a LATERAL subquery.
        /// </summary>
        public override ISqlFragment Visit(DbApplyExpression e)
        {
            if (m_manifest.m_bIDS && !m_manifest.m_bIDSSupportLateral)
            {
                throw new NotSupportedException("The server does not support LATERAL, which APPLY needs.");
            }
            // CROSS APPLY becomes a CROSS JOIN and OUTER APPLY a LEFT OUTER JOIN;
            // VisitJoinExpression marks the applied side LATERAL so it can refer to the left
            // input, and writes the ON clause that OUTER APPLY needs.
            return VisitJoinExpression(new DbExpressionBinding[] { e.Input, e.Apply }, e.ExpressionKind,
                e.ExpressionKind == DbExpressionKind.CrossApply ? "CROSS JOIN" : "LEFT OUTER JOIN", null);
        }

        /// <summary>
        /// A join under a non-join opens its own statement; a join that is an input of a join
        /// writes into the parent's FROM, so a chain such as (a JOIN b) JOIN c gives one flat FROM:
        /// a INNER JOIN b ... INNER JOIN c.
        /// </summary>
        private ISqlFragment VisitJoinExpression(IList<DbExpressionBinding> inputs, DbExpressionKind joinKind, string joinString, DbExpression joinCondition)
        {
            SqlSelectStatement result;
            if (!IsParentAJoin)
            {
                result = new SqlSelectStatement();
                selectStatementStack.Push(result);
            }
            else
            {
                result = CurrentSelectStatement;
            }
            symbolTable.EnterScope();

            bool isApply = joinKind == DbExpressionKind.CrossApply || joinKind == DbExpressionKind.OuterApply;
            string separator = "";
            for (int idx = 0; idx < inputs.Count; idx++)
            {
                DbExpressionBinding input = inputs[idx];
                if (separator.Length != 0)
                {
                    result.From.AppendLine();
                }
                result.From.Append(separator + " ");
                // A scan, or a join or apply in first position, is written directly into this
                // FROM; any other input, including a join on the right, builds its own statement
                // and becomes a parenthesized subquery.
                bool needsJoinContext = input.Expression.ExpressionKind == DbExpressionKind.Scan
                    || (idx == 0 && (IsJoinExpression(input.Expression) || IsApplyExpression(input.Expression)));
                isParentAJoinStack.Push(needsJoinContext);
                // The count of extents before this input, so that extents a nested join adds to
                // this same statement can be gathered into one JoinSymbol afterwards.
                int fromSymbolStart = result.FromExtents.Count;
                ISqlFragment fromExtentFragment = input.Expression.Accept(this);
                isParentAJoinStack.Pop();
                // Only the applied side of an APPLY, the input at index 1 or later, is prefixed
                // with LATERAL.
                ProcessJoinInputResult(fromExtentFragment, result, input, fromSymbolStart, isApply && idx > 0 ? "LATERAL " : "");
                separator = joinString;
            }

            // OUTER APPLY has no condition, but LEFT OUTER JOIN requires an ON clause; ON 1 = 1
            // matches every pair and keeps left rows with no match.
            if (joinKind == DbExpressionKind.OuterApply)
            {
                result.From.Append(" ON 1 = 1");
            }
            else if (joinCondition != null)
            {
                result.From.Append(" ON ");
                // False is pushed so that a subquery inside the condition builds its own statement
                // instead of writing into this FROM.
                isParentAJoinStack.Push(false);
                result.From.Append(joinCondition.Accept(this));
                isParentAJoinStack.Pop();
            }
            symbolTable.ExitScope();
            // The input loop has pushed and popped in pairs, so this test sees the same stack top
            // as at entry and pops only a statement this call pushed.
            if (!IsParentAJoin)
            {
                selectStatementStack.Pop();
            }
            return result;
        }

        private void ProcessJoinInputResult(ISqlFragment fromExtentFragment, SqlSelectStatement result, DbExpressionBinding input, int fromSymbolStart, string lateral)
        {
            Symbol fromSymbol = null;
            // A fragment other than the current statement means the input produced text of its
            // own; the current statement itself means a nested join wrote its extents into this
            // FROM.
            if (result != fromExtentFragment)
            {
                SqlSelectStatement sqlSelectStatement = fromExtentFragment as SqlSelectStatement;
                if (sqlSelectStatement != null)
                {
                    // A subquery that selected nothing gets default columns; when it reads from a
                    // join, its symbol is a nested JoinSymbol holding those columns, so properties
                    // of the join row can still reach each extent through the subquery's alias.
                    if (sqlSelectStatement.Select.IsEmpty)
                    {
                        List<Symbol> columns = AddDefaultColumns(sqlSelectStatement);
                        if (IsJoinExpression(input.Expression) || IsApplyExpression(input.Expression))
                        {
                            JoinSymbol joinSymbol = new JoinSymbol(input.VariableName, input.VariableType, sqlSelectStatement.FromExtents);
                            joinSymbol.IsNestedJoin = true;
                            joinSymbol.ColumnList = columns;
                            fromSymbol = UniqueName(joinSymbol);
                        }
                        else
                        {
                            fromSymbol = NestedSymbol(sqlSelectStatement, input.VariableName, input.VariableType, columns);
                        }
                    }
                    result.From.Append(" " + lateral + "(");
                    result.From.Append(sqlSelectStatement);
                    result.From.Append(" )");
                }
                else if (input.Expression is DbScanExpression)
                {
                    result.From.Append(fromExtentFragment);
                }
                else
                {
                    // Other fragments, such as the text of a set operation or a collection
                    // constructor, are put in parentheses.
                    WrapNonQueryExtent(result, fromExtentFragment, input.Expression.ExpressionKind);
                }
                if (fromSymbol == null)
                {
                    fromSymbol = NewSymbol(input.VariableName, input.VariableType);
                }
                AddFromSymbol(result, input.VariableName, fromSymbol);
            }
            else
            {
                // A nested join was written into this statement: its extents become one join symbol.
                List<Symbol> extents = new List<Symbol>();
                for (int i = fromSymbolStart; i < result.FromExtents.Count; ++i)
                {
                    extents.Add(result.FromExtents[i]);
                }
                // Example: (a JOIN b) as the left input of a join leaves extents a and b from
                // fromSymbolStart on; they are replaced by one JoinSymbol bound to the input's
                // variable, so a property of that variable resolves to a or b by name.
                result.FromExtents.RemoveRange(fromSymbolStart, result.FromExtents.Count - fromSymbolStart);
                fromSymbol = new JoinSymbol(input.VariableName, input.VariableType, extents);
                result.FromExtents.Add(fromSymbol);
                symbolTable.Add(input.VariableName, fromSymbol);
            }
        }

        public override ISqlFragment Visit(DbUnionAllExpression e)
        {
            return VisitSetOpExpression(e.Left, e.Right, "UNION ALL");
        }

        public override ISqlFragment Visit(DbIntersectExpression e)
        {
            CheckIntersectAndExcept();
            return VisitSetOpExpression(e.Left, e.Right, "INTERSECT");
        }

        public override ISqlFragment Visit(DbExceptExpression e)
        {
            CheckIntersectAndExcept();
            return VisitSetOpExpression(e.Left, e.Right, "EXCEPT");
        }

        private void CheckIntersectAndExcept()
        {
            if (!m_manifest.StoreSupportsIntersectAndExcept())
            {
                throw new NotSupportedException("The server does not support INTERSECT and EXCEPT.");
            }
        }

        /// <summary>
        /// The sides are written as left, a new line, the operator, a new line, right, with no
        /// parentheses around them; this is why VisitSetOpSide wraps a side that has a row limit.
        /// </summary>
        private ISqlFragment VisitSetOpExpression(DbExpression left, DbExpression right, string separator)
        {
            SqlSelectStatement leftSelectStatement = VisitSetOpSide(left);
            SqlSelectStatement rightSelectStatement = VisitSetOpSide(right);
            SqlBuilder setStatement = new SqlBuilder();
            setStatement.Append(leftSelectStatement);
            setStatement.AppendLine();
            setStatement.Append(separator);
            setStatement.AppendLine();
            setStatement.Append(rightSelectStatement);
            return setStatement;
        }

        /// <summary>
        /// A side with a row limit (the only side whose ORDER BY is written) is a derived table,
        /// SELECT * FROM ( ... ) AS side: a server takes neither clause before the set operator.
        /// </summary>
        private SqlSelectStatement VisitSetOpSide(DbExpression e)
        {
            // Each side is a complete statement with a select list, default columns added when its
            // visit selected nothing.
            SqlSelectStatement result = VisitExpressionEnsureSqlStatement(e);
            if (result.Top != null)
            {
                Symbol fromSymbol;
                result = CreateNewSelectStatement(result, "side", MetadataHelpers.GetElementTypeUsage(e.ResultType), out fromSymbol);
                AddFromSymbol(result, "side", fromSymbol, false);
            }
            return result;
        }

        public override ISqlFragment Visit(DbElementExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("(");
            // The argument becomes a scalar subquery in parentheses, with default columns when it
            // selected nothing.
            result.Append(VisitExpressionEnsureSqlStatement(e.Argument));
            result.Append(")");
            return result;
        }

        public override ISqlFragment Visit(DbIsEmptyExpression e)
        {
            return VisitIsEmptyExpression(e, false);
        }

        /// <summary>
        /// negate is set by Visit(DbNotExpression), so NOT(IsEmpty(x)) becomes EXISTS (...) rather
        /// than NOT (NOT EXISTS (...)).
        /// </summary>
        private SqlBuilder VisitIsEmptyExpression(DbIsEmptyExpression e, bool negate)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append(negate ? "EXISTS (" : "NOT EXISTS (");
            result.Append(VisitExpressionEnsureSqlStatement(e.Argument));
            result.AppendLine();
            result.Append(")");
            return result;
        }

        public override ISqlFragment Visit(DbQuantifierExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            // Any(x, p) becomes EXISTS (SELECT ... WHERE p); All(x, p) becomes NOT EXISTS (SELECT
            // ... WHERE NOT (p)), true when no row fails p.
            bool negatePredicate = e.ExpressionKind == DbExpressionKind.All;
            result.Append(negatePredicate ? "NOT EXISTS (" : "EXISTS (");
            SqlSelectStatement filter = VisitFilterExpression(e.Input, e.Predicate, negatePredicate);
            // The subquery of EXISTS needs a select list, so default columns are added when the
            // filter selected nothing.
            if (filter.Select.IsEmpty)
            {
                AddDefaultColumns(filter);
            }
            result.Append(filter);
            result.Append(")");
            return result;
        }

        #endregion

        #region Helpers of relational expressions

        private static bool IsJoinExpression(DbExpression e)
        {
            return e.ExpressionKind == DbExpressionKind.CrossJoin || e.ExpressionKind == DbExpressionKind.FullOuterJoin
                || e.ExpressionKind == DbExpressionKind.InnerJoin || e.ExpressionKind == DbExpressionKind.LeftOuterJoin;
        }

        private static bool IsApplyExpression(DbExpression e)
        {
            return e.ExpressionKind == DbExpressionKind.CrossApply || e.ExpressionKind == DbExpressionKind.OuterApply;
        }

        /// <summary>
        /// Whether a node of the given kind can add its clause to the statement of its input.
        /// </summary>
        private static bool IsCompatible(SqlSelectStatement result, DbExpressionKind expressionKind)
        {
            // Example: a Filter over a Sort reuses the sorted statement, since ORDER BY is not
            // checked for Filter; a Sort over a Project wraps it, since its select list is filled.
            // Kinds without a case throw InvalidOperationException.
            switch (expressionKind)
            {
                case DbExpressionKind.Distinct:
                    return result.Top == null && result.OrderBy.IsEmpty;
                case DbExpressionKind.Filter:
                    return result.Select.IsEmpty && result.Where.IsEmpty && result.GroupBy.IsEmpty && result.Top == null;
                case DbExpressionKind.GroupBy:
                    return result.Select.IsEmpty && result.GroupBy.IsEmpty && result.OrderBy.IsEmpty && result.Top == null;
                case DbExpressionKind.Limit:
                    return result.Top == null;
                case DbExpressionKind.Project:
                    return result.Select.IsEmpty && result.GroupBy.IsEmpty && !result.IsDistinct;
                case DbExpressionKind.Skip:
                case DbExpressionKind.Sort:
                    return result.Select.IsEmpty && result.GroupBy.IsEmpty && result.OrderBy.IsEmpty && !result.IsDistinct;
                default:
                    throw new InvalidOperationException(expressionKind.ToString());
            }
        }

        /// <summary>
        /// Visits the input of a relational node. A scan or another fragment is wrapped in a new
        /// statement; the symbol by which the node refers to its input is returned.
        /// </summary>
        private SqlSelectStatement VisitInputExpression(DbExpression inputExpression, string inputVarName, TypeUsage inputVarType, out Symbol fromSymbol)
        {
            ISqlFragment sqlFragment = inputExpression.Accept(this);
            SqlSelectStatement result = sqlFragment as SqlSelectStatement;
            if (result == null)
            {
                result = new SqlSelectStatement();
                WrapNonQueryExtent(result, sqlFragment, inputExpression.ExpressionKind);
            }

            // No extent yet means the statement was just built around a fragment, so a fresh alias
            // is made; a set operation input marks it so that the set operator's columns are named
            // explicitly.
            if (result.FromExtents.Count == 0)
            {
                fromSymbol = NewSymbol(inputVarName, inputVarType);
                switch (inputExpression.ExpressionKind)
                {
                    case DbExpressionKind.UnionAll:
                    case DbExpressionKind.Intersect:
                    case DbExpressionKind.Except:
                        fromSymbol.IsExplicitColumnNamesNeededInSetOperatorExtent = true;
                        break;
                }
            }
            else if (result.FromExtents.Count == 1)
            {
                // A single extent is reused, so the node above refers to its input by that
                // extent's alias.
                fromSymbol = result.FromExtents[0];
            }
            else
            {
                // Several extents from a join are folded into one JoinSymbol, so the node above
                // sees one input whose properties are the extents; the JoinSymbol keeps its own
                // copy of the list cleared here.
                fromSymbol = UniqueName(new JoinSymbol(inputVarName, inputVarType, result.FromExtents));
                result.FromExtents.Clear();
                result.FromExtents.Add(fromSymbol);
            }
            return result;
        }

        private void WrapNonQueryExtent(SqlSelectStatement result, ISqlFragment sqlFragment, DbExpressionKind expressionKind)
        {
            // A scan's table name goes in as is; anything else, such as a UNION ALL text, goes in
            // parentheses.
            if (expressionKind == DbExpressionKind.Scan)
            {
                result.From.Append(sqlFragment);
            }
            else
            {
                result.From.Append(" (");
                result.From.Append(sqlFragment);
                result.From.Append(")");
            }
        }

        private SqlSelectStatement VisitExpressionEnsureSqlStatement(DbExpression e)
        {
            return VisitExpressionEnsureSqlStatement(e, true);
        }

        private SqlSelectStatement VisitExpressionEnsureSqlStatement(DbExpression e, bool addDefaultColumns)
        {
            SqlSelectStatement result;
            // Project, Filter, GroupBy and Sort visits return a statement themselves; any other
            // expression is visited as an input bound to the name c, in a scope of its own. Limit
            // calls with addDefaultColumns false to leave the select list to a Project above.
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Project:
                case DbExpressionKind.Filter:
                case DbExpressionKind.GroupBy:
                case DbExpressionKind.Sort:
                    result = (SqlSelectStatement)e.Accept(this);
                    break;
                default:
                    Symbol fromSymbol;
                    string inputVarName = "c";
                    symbolTable.EnterScope();
                    TypeUsage type = MetadataHelpers.GetElementTypeUsage(e.ResultType);
                    result = VisitInputExpression(e, inputVarName, type, out fromSymbol);
                    AddFromSymbol(result, inputVarName, fromSymbol);
                    symbolTable.ExitScope();
                    break;
            }
            if (addDefaultColumns && result.Select.IsEmpty)
            {
                AddDefaultColumns(result);
            }
            return result;
        }

        private void AddFromSymbol(SqlSelectStatement selectStatement, string inputVarName, Symbol fromSymbol)
        {
            AddFromSymbol(selectStatement, inputVarName, fromSymbol, true);
        }

        private void AddFromSymbol(SqlSelectStatement selectStatement, string inputVarName, Symbol fromSymbol, bool addToSymbolTable)
        {
            // " AS alias" is written only when the symbol is not already the first extent: a
            // statement reused by a compatible node already carries its alias. Wrapper aliases
            // such as top, dist and side pass false, since no variable refers to them.
            if (selectStatement.FromExtents.Count == 0 || fromSymbol != selectStatement.FromExtents[0])
            {
                selectStatement.FromExtents.Add(fromSymbol);
                selectStatement.From.Append(" AS ");
                selectStatement.From.Append(fromSymbol);
            }
            if (addToSymbolTable)
            {
                symbolTable.Add(inputVarName, fromSymbol);
            }
        }

        private SqlSelectStatement CreateNewSelectStatement(SqlSelectStatement oldStatement, string inputVarName, TypeUsage inputVarType, out Symbol fromSymbol)
        {
            return CreateNewSelectStatement(oldStatement, inputVarName, inputVarType, true, out fromSymbol);
        }

        /// <summary>
        /// Makes the old statement a subquery of a new one. Unless told otherwise, the old
        /// statement's columns are filled in first.
        /// </summary>
        private SqlSelectStatement CreateNewSelectStatement(SqlSelectStatement oldStatement, string inputVarName, TypeUsage inputVarType, bool finalizeOldStatement, out Symbol fromSymbol)
        {
            fromSymbol = null;
            // Example: a sorted statement wrapped by a Project becomes FROM ( SELECT x.a AS a, ...
            // FROM t AS x ORDER BY ... ); the new statement has no extents yet, and the caller
            // adds the returned symbol and its alias through AddFromSymbol. With finalize off, or
            // a filled select list, the symbol is a plain new one.
            if (finalizeOldStatement && oldStatement.Select.IsEmpty)
            {
                List<Symbol> columns = AddDefaultColumns(oldStatement);
                fromSymbol = NestedSymbol(oldStatement, inputVarName, inputVarType, columns);
            }
            else
            {
                fromSymbol = NewSymbol(inputVarName, inputVarType);
            }

            SqlSelectStatement selectStatement = new SqlSelectStatement();
            selectStatement.From.Append("( ");
            selectStatement.From.Append(oldStatement);
            selectStatement.From.AppendLine();
            selectStatement.From.Append(")");
            return selectStatement;
        }

        /// <summary>
        /// The symbol of a finished statement used as a subquery: a nested join symbol when the
        /// statement reads from a join, so that its columns can still be reached by extent.
        /// </summary>
        private Symbol NestedSymbol(SqlSelectStatement statement, string inputVarName, TypeUsage inputVarType, List<Symbol> columns)
        {
            // Only a statement whose single extent is a JoinSymbol keeps its join structure:
            // wrapping FROM (a JOIN b) gives a nested join whose properties still reach a and b by
            // name through the new alias.
            JoinSymbol oldJoinSymbol = statement.FromExtents.Count == 1 ? statement.FromExtents[0] as JoinSymbol : null;
            if (oldJoinSymbol == null)
            {
                return NewSymbol(inputVarName, inputVarType);
            }
            JoinSymbol newJoinSymbol = new JoinSymbol(inputVarName, inputVarType, oldJoinSymbol.ExtentList);
            newJoinSymbol.IsNestedJoin = true;
            newJoinSymbol.ColumnList = columns;
            return UniqueName(newJoinSymbol);
        }

        private Symbol NewSymbol(string name, TypeUsage type)
        {
            return UniqueName(new Symbol(name, type));
        }

        /// <summary>
        /// Gives an extent symbol a name not used yet in this statement tree (Name stays).
        /// </summary>
        private Symbol UniqueName(Symbol symbol)
        {
            // Example: a first x keeps the alias x and records x with 0; a second x finds 0, tries
            // x1, records x with 1 and x1 with 0; a third x gets x2. If x1 was already taken on
            // its own, the loop goes on to x2. Only NewName is set here.
            string newName = symbol.Name;
            int i;
            if (allExtentNames.TryGetValue(newName, out i))
            {
                do
                {
                    ++i;
                    newName = symbol.Name + i.ToString(CultureInfo.InvariantCulture);
                } while (allExtentNames.ContainsKey(newName));
                allExtentNames[symbol.Name] = i;
            }
            allExtentNames[newName] = 0;
            symbol.NewName = newName;
            return symbol;
        }

        /// <summary>
        /// Selects every column of the statement's extents, each under an alias; aliases that
        /// clash are renamed when written.
        /// </summary>
        private List<Symbol> AddDefaultColumns(SqlSelectStatement selectStatement)
        {
            List<Symbol> columnList = new List<Symbol>();
            Dictionary<string, Symbol> columnDictionary = new Dictionary<string, Symbol>(StringComparer.OrdinalIgnoreCase);
            // The separator starts as ", " when the statement already selects something, so the
            // columns are appended after the items already there.
            string separator = selectStatement.Select.IsEmpty ? "" : ", ";
            foreach (Symbol symbol in selectStatement.FromExtents)
            {
                AddColumns(selectStatement, symbol, columnList, columnDictionary, ref separator);
            }
            return columnList;
        }

        private void AddColumns(SqlSelectStatement selectStatement, Symbol symbol, List<Symbol> columnList, Dictionary<string, Symbol> columnDictionary, ref string separator)
        {
            JoinSymbol joinSymbol = symbol as JoinSymbol;
            if (joinSymbol != null)
            {
                // A flat join is expanded into its extents recursively; extents with no type or
                // with a primitive type have no properties to select and are skipped.
                if (!joinSymbol.IsNestedJoin)
                {
                    foreach (Symbol sym in joinSymbol.ExtentList)
                    {
                        if (sym.Type == null || sym.Type.EdmType.BuiltInTypeKind == BuiltInTypeKind.PrimitiveType)
                        {
                            continue;
                        }
                        AddColumns(selectStatement, sym, columnList, columnDictionary, ref separator);
                    }
                }
                else
                {
                    // A nested join's columns were selected inside its subquery, so they are read
                    // through the join's alias by their own symbols.
                    foreach (Symbol joinColumn in joinSymbol.ColumnList)
                    {
                        selectStatement.Select.Append(separator);
                        selectStatement.Select.Append(symbol);
                        selectStatement.Select.Append(".");
                        selectStatement.Select.Append(joinColumn);
                        AddColumn(columnList, columnDictionary, joinColumn.Name, joinColumn);
                        separator = ", ";
                    }
                }
            }
            else
            {
                // Example: extent x of a type with Id and Name gives x.Id AS Id, x.Name AS Name.
                // The column symbol is kept per extent in symbol.Columns, so a later property
                // access reaches the same symbol this select list uses.
                foreach (EdmProperty property in MetadataHelpers.GetProperties(symbol.Type))
                {
                    string recordMemberName = property.Name;
                    if (!allColumnNames.ContainsKey(recordMemberName))
                    {
                        allColumnNames[recordMemberName] = 0;
                    }
                    Symbol columnSymbol;
                    if (!symbol.Columns.TryGetValue(recordMemberName, out columnSymbol))
                    {
                        columnSymbol = new Symbol(recordMemberName, property.TypeUsage);
                        symbol.Columns.Add(recordMemberName, columnSymbol);
                    }
                    selectStatement.Select.Append(separator);
                    selectStatement.Select.Append(symbol);
                    selectStatement.Select.Append(".");
                    selectStatement.Select.Append(QuoteIdentifier(recordMemberName));
                    selectStatement.Select.Append(" AS ");
                    selectStatement.Select.Append(columnSymbol);
                    AddColumn(columnList, columnDictionary, recordMemberName, columnSymbol);
                    separator = ", ";
                }
            }
        }

        private static void AddColumn(List<Symbol> columnList, Dictionary<string, Symbol> columnDictionary, string name, Symbol column)
        {
            // A name already in this list, ignoring case, marks both symbols NeedsRenaming;
            // example: a JOIN b, both with Id, marks both Id symbols. Every column is added to the
            // list in order whether or not it clashes.
            Symbol existing;
            if (columnDictionary.TryGetValue(name, out existing))
            {
                existing.NeedsRenaming = true;
                column.NeedsRenaming = true;
            }
            else
            {
                columnDictionary[name] = column;
            }
            columnList.Add(column);
        }

        #endregion

        #region Scalar expressions

        /// <summary>
        /// Fallback for expression kinds without an overload of their own here; each throws
        /// NotSupportedException.
        /// </summary>
        public override ISqlFragment Visit(DbExpression e)
        {
            throw new NotSupportedException(e.ExpressionKind.ToString());
        }

        public override ISqlFragment Visit(DbVariableReferenceExpression e)
        {
            // Returns the symbol bound to this name by the relational visit that encloses the
            // reference; the symbol is written later as its alias.
            return symbolTable.Lookup(e.VariableName);
        }

        public override ISqlFragment Visit(DbPropertyExpression e)
        {
            ISqlFragment instanceSql = e.Instance.Accept(this);

            JoinSymbol joinSymbol = instanceSql as JoinSymbol;
            // A property of a join row names an extent: a flat join gives the extent's symbol, and
            // a nested join gives a pair, so the extent's columns are reached through the join's
            // alias.
            if (joinSymbol != null)
            {
                if (joinSymbol.IsNestedJoin)
                {
                    return new SymbolPair(joinSymbol, joinSymbol.NameToExtent[e.Property.Name]);
                }
                return joinSymbol.NameToExtent[e.Property.Name];
            }

            SqlBuilder result;
            SymbolPair symbolPair = instanceSql as SymbolPair;
            // A pair goes one level deeper: a join extent inside is replaced by its named extent,
            // and a column known to the inner extent is written as alias.column through the column
            // symbol that AddColumns selected.
            if (symbolPair != null)
            {
                JoinSymbol columnJoinSymbol = symbolPair.Column as JoinSymbol;
                if (columnJoinSymbol != null)
                {
                    symbolPair.Column = columnJoinSymbol.NameToExtent[e.Property.Name];
                    return symbolPair;
                }
                if (symbolPair.Column.Columns.ContainsKey(e.Property.Name))
                {
                    result = new SqlBuilder();
                    result.Append(symbolPair.Source);
                    result.Append(".");
                    result.Append(symbolPair.Column.Columns[e.Property.Name]);
                    return result;
                }
            }

            // Otherwise the property is written as instance.property, such as x.Name, with the
            // name quoted as case sensitivity requires.
            result = new SqlBuilder();
            result.Append(instanceSql);
            result.Append(".");
            result.Append(QuoteIdentifier(e.Property.Name));
            return result;
        }

        public override ISqlFragment Visit(DbNewInstanceExpression e)
        {
            if (e.ResultType.EdmType.BuiltInTypeKind == BuiltInTypeKind.RowType)
            {
                return VisitNewInstanceExpression(e);
            }
            if (e.ResultType.EdmType.BuiltInTypeKind == BuiltInTypeKind.CollectionType)
            {
                return VisitCollectionConstructor(e);
            }
            throw new NotSupportedException("Only row types can be constructed in a query.");
        }

        /// <summary>
        /// A collection of values (such as the single-row table of Any and All): one row a value, in
        /// column X; no row for an empty collection.
        /// </summary>
        private ISqlFragment VisitCollectionConstructor(DbNewInstanceExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            string dummy = m_manifest.m_bIDS ? " FROM systables WHERE tabid = 1" : " FROM SYSIBM.SYSDUMMY1";
            // An empty collection still needs a typed column X: one NULL cast to the element type,
            // with a 1 = 0 condition so that no row is returned; the m_bIDS one-row table already
            // has a WHERE, hence AND.
            if (e.Arguments.Count == 0)
            {
                result.Append("SELECT CAST(NULL AS " + CastType(((CollectionType)e.ResultType.EdmType).TypeUsage) + ") AS X" + dummy
                    + (m_manifest.m_bIDS ? " AND " : " WHERE ") + "1 = 0");
            }
            string separator = "";
            // Example: {1, 2} gives SELECT 1 AS X FROM SYSIBM.SYSDUMMY1 UNION ALL SELECT 2 AS X
            // FROM SYSIBM.SYSDUMMY1 on a server without m_bIDS.
            foreach (DbExpression argument in e.Arguments)
            {
                result.Append(separator);
                result.Append("SELECT ");
                result.Append(argument.Accept(this));
                result.Append(" AS X" + dummy);
                separator = " UNION ALL ";
            }
            return result;
        }

        private ISqlFragment VisitNewInstanceExpression(DbNewInstanceExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            RowType rowType = e.ResultType.EdmType as RowType;
            if (rowType == null)
            {
                throw new NotSupportedException("Only row types can be constructed in a query.");
            }
            string separator = "";
            // Each argument is aliased with the row member at the same index and starts on a new
            // line; a row-typed argument cannot be a single column and throws.
            for (int i = 0; i < e.Arguments.Count; ++i)
            {
                DbExpression argument = e.Arguments[i];
                if (argument.ResultType.EdmType.BuiltInTypeKind == BuiltInTypeKind.RowType)
                {
                    throw new NotSupportedException("Nested rows cannot be selected.");
                }
                result.Append(separator);
                result.AppendLine();
                result.Append(argument.Accept(this));
                result.Append(" AS ");
                result.Append(QuoteIdentifier(rowType.Properties[i].Name));
                separator = ", ";
            }
            return result;
        }

        public override ISqlFragment Visit(DbConstantExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            // Constants are written as literals, with Int16 and Int64 cast to their type by the
            // instance GetLiteral.
            result.Append(GetLiteral(e.Value, e.ResultType));
            return result;
        }

        public override ISqlFragment Visit(DbNullExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            // The CAST gives the NULL the expression's store type.
            result.Append("CAST(NULL AS " + CastType(e.ResultType) + ")");
            return result;
        }

        public override ISqlFragment Visit(DbParameterReferenceExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            // Parameters are written as @name in the text.
            result.Append("@" + e.ParameterName);
            return result;
        }

        public override ISqlFragment Visit(DbAndExpression e)
        {
            return VisitBinaryExpression(" AND ", e.Left, e.Right);
        }

        public override ISqlFragment Visit(DbOrExpression e)
        {
            return VisitBinaryExpression(" OR ", e.Left, e.Right);
        }

        public override ISqlFragment Visit(DbNotExpression e)
        {
            // NOT over IsEmpty or IsNull folds into EXISTS or IS NOT NULL; any other argument is
            // written as NOT (...).
            DbIsEmptyExpression isEmpty = e.Argument as DbIsEmptyExpression;
            if (isEmpty != null)
            {
                return VisitIsEmptyExpression(isEmpty, true);
            }
            DbIsNullExpression isNull = e.Argument as DbIsNullExpression;
            if (isNull != null)
            {
                return VisitIsNullExpression(isNull, true);
            }
            SqlBuilder result = new SqlBuilder();
            result.Append("NOT (");
            result.Append(e.Argument.Accept(this));
            result.Append(")");
            return result;
        }

        public override ISqlFragment Visit(DbIsNullExpression e)
        {
            return VisitIsNullExpression(e, false);
        }

        /// <summary>
        /// A parameter is cast to its type here, since an untyped marker cannot be tested for null.
        /// </summary>
        private SqlBuilder VisitIsNullExpression(DbIsNullExpression e, bool negate)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("(");
            // The test is written in parentheses, such as (x.a IS NOT NULL) or (CAST(@p AS t) IS
            // NULL).
            if (e.Argument.ExpressionKind == DbExpressionKind.ParameterReference)
            {
                result.Append("CAST(");
                result.Append(e.Argument.Accept(this));
                result.Append(" AS " + CastType(e.Argument.ResultType) + ")");
            }
            else
            {
                result.Append(e.Argument.Accept(this));
            }
            result.Append(negate ? " IS NOT NULL)" : " IS NULL)");
            return result;
        }

        public override ISqlFragment Visit(DbComparisonExpression e)
        {
            string op;
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Equals: op = " = "; break;
                case DbExpressionKind.NotEquals: op = " <> "; break;
                case DbExpressionKind.LessThan: op = " < "; break;
                case DbExpressionKind.LessThanOrEquals: op = " <= "; break;
                case DbExpressionKind.GreaterThan: op = " > "; break;
                case DbExpressionKind.GreaterThanOrEquals: op = " >= "; break;
                default: throw new NotSupportedException(e.ExpressionKind.ToString());
            }
            // Each comparison comes out in parentheses through VisitBinaryExpression, such as (x.a
            // = 5).
            return VisitBinaryExpression(op, e.Left, e.Right);
        }

        public override ISqlFragment Visit(DbArithmeticExpression e)
        {
            switch (e.ExpressionKind)
            {
                case DbExpressionKind.Plus: return VisitBinaryExpression(" + ", e.Arguments[0], e.Arguments[1]);
                case DbExpressionKind.Minus: return VisitBinaryExpression(" - ", e.Arguments[0], e.Arguments[1]);
                case DbExpressionKind.Multiply: return VisitBinaryExpression(" * ", e.Arguments[0], e.Arguments[1]);
                case DbExpressionKind.Divide: return VisitBinaryExpression(" / ", e.Arguments[0], e.Arguments[1]);
                // Modulo is written as the function call MOD(a, b).
                case DbExpressionKind.Modulo: return VisitFunction("MOD", e.Arguments);
                case DbExpressionKind.UnaryMinus:
                    SqlBuilder result = new SqlBuilder();
                    // The parentheses keep a negative operand such as -5 from forming --5, which
                    // SQL reads as the start of a comment.
                    result.Append("(-(");
                    result.Append(e.Arguments[0].Accept(this));
                    result.Append("))");
                    return result;
                default: throw new NotSupportedException(e.ExpressionKind.ToString());
            }
        }

        /// <summary>
        /// Each binary operation is put in parentheses, so the tree's grouping holds whatever the
        /// operators' precedence: Plus(a, Multiply(b, c)) gives (a + (b * c)).
        /// </summary>
        private SqlBuilder VisitBinaryExpression(string op, DbExpression left, DbExpression right)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("(");
            result.Append(left.Accept(this));
            result.Append(op);
            result.Append(right.Accept(this));
            result.Append(")");
            return result;
        }

        public override ISqlFragment Visit(DbLikeExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("(");
            result.Append(e.Argument.Accept(this));
            result.Append(" LIKE ");
            result.Append(e.Pattern.Accept(this));
            // ESCAPE is written only when the escape expression is not a null constant.
            if (e.Escape.ExpressionKind != DbExpressionKind.Null)
            {
                result.Append(" ESCAPE ");
                result.Append(e.Escape.Accept(this));
            }
            result.Append(")");
            return result;
        }

        public override ISqlFragment Visit(DbInExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("(");
            result.Append(e.Item.Accept(this));
            result.Append(" IN (");
            string separator = "";
            // Example: item x.a with the list 1, 2 gives (x.a IN (1, 2)).
            foreach (DbExpression item in e.List)
            {
                result.Append(separator);
                result.Append(item.Accept(this));
                separator = ", ";
            }
            result.Append("))");
            return result;
        }

        public override ISqlFragment Visit(DbCaseExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("CASE");
            for (int i = 0; i < e.When.Count; ++i)
            {
                result.Append(" WHEN ");
                result.Append(e.When[i].Accept(this));
                result.Append(" THEN ");
                result.Append(e.Then[i].Accept(this));
            }
            // A null ELSE is left out; CASE without ELSE yields NULL when no WHEN matches.
            if (e.Else != null && e.Else.ExpressionKind != DbExpressionKind.Null)
            {
                result.Append(" ELSE ");
                result.Append(e.Else.Accept(this));
            }
            result.Append(" END");
            return result;
        }

        public override ISqlFragment Visit(DbCastExpression e)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append("CAST(");
            result.Append(e.Argument.Accept(this));
            // The cast goes to the store type of the result, with length or precision from
            // GetSqlPrimitiveType.
            result.Append(" AS " + CastType(e.ResultType) + ")");
            return result;
        }

        public override ISqlFragment Visit(DbFunctionExpression e)
        {
            EdmFunction function = e.Function;
            // Edm functions go to the canonical mapping; store functions use StoreFunctionName
            // when set, and functions not marked built-in are quoted and schema-qualified. Niladic
            // functions are written without parentheses.
            if (function.NamespaceName == "Edm")
            {
                return VisitCanonicalFunction(e);
            }
            string name = String.IsNullOrEmpty(function.StoreFunctionNameAttribute) ? function.Name : function.StoreFunctionNameAttribute;
            if (!function.BuiltInAttribute)
            {
                name = (String.IsNullOrEmpty(function.Schema) ? "" : QuoteIdentifier(function.Schema) + ".") + QuoteIdentifier(name);
            }
            if (function.NiladicFunctionAttribute)
            {
                SqlBuilder niladic = new SqlBuilder();
                niladic.Append(name);
                return niladic;
            }
            return VisitFunction(name, e.Arguments);
        }

        private SqlBuilder VisitFunction(string name, IList<DbExpression> arguments)
        {
            SqlBuilder result = new SqlBuilder();
            result.Append(name + "(");
            string separator = "";
            foreach (DbExpression argument in arguments)
            {
                result.Append(separator);
                result.Append(argument.Accept(this));
                separator = ", ";
            }
            result.Append(")");
            return result;
        }

        /// <summary>
        /// Canonical (Edm) functions written in the server's SQL: a same-named server function, or
        /// a template where {0}, {1} ... stand for the arguments.
        /// </summary>
        private static readonly Dictionary<string, string> canonicalFunctions = new Dictionary<string, string>
        {
            { "Abs", "ABS" }, { "Ceiling", "CEILING" }, { "Floor", "FLOOR" }, { "Power", "POWER" },
            { "Truncate", "TRUNCATE" }, { "ToLower", "LOWER" }, { "ToUpper", "UPPER" }, { "Trim", "TRIM" },
            { "LTrim", "LTRIM" }, { "RTrim", "RTRIM" }, { "Length", "LENGTH" }, { "Replace", "REPLACE" },
            { "Left", "LEFT" }, { "Right", "RIGHT" }, { "Substring", "SUBSTR" }, { "Concat", "CONCAT" },
            { "IndexOf", "LOCATE" }, { "Year", "YEAR" }, { "Month", "MONTH" }, { "Day", "DAY" },
            { "Hour", "HOUR" }, { "Minute", "MINUTE" }, { "Second", "SECOND" }, { "DayOfYear", "DAYOFYEAR" },
            { "BitwiseAnd", "BITAND" }, { "BitwiseOr", "BITOR" }, { "BitwiseXor", "BITXOR" }, { "BitwiseNot", "BITNOT" },
            { "Contains", "(LOCATE({1}, {0}) > 0)" }, { "StartsWith", "(LOCATE({1}, {0}) = 1)" },
            { "EndsWith", "(RIGHT({0}, LENGTH({1})) = {1})" }, { "Millisecond", "(MICROSECOND({0}) / 1000)" },
            { "AddYears", "({0} + {1} YEARS)" }, { "AddMonths", "({0} + {1} MONTHS)" }, { "AddDays", "({0} + {1} DAYS)" },
            { "AddHours", "({0} + {1} HOURS)" }, { "AddMinutes", "({0} + {1} MINUTES)" }, { "AddSeconds", "({0} + {1} SECONDS)" },
            { "DiffDays", "(DAYS({1}) - DAYS({0}))" }, { "TruncateTime", "TIMESTAMP(DATE({0}))" },
        };

        private ISqlFragment VisitCanonicalFunction(DbFunctionExpression e)
        {
            string name = e.Function.Name;
            SqlBuilder result = new SqlBuilder();
            switch (name)
            {
                case "CurrentDateTime":
                    // m_bIDS servers write CURRENT for the current date and time, others CURRENT
                    // TIMESTAMP; the UTC form subtracts CURRENT TIMEZONE from CURRENT TIMESTAMP.
                    result.Append(m_manifest.m_bIDS ? "CURRENT" : "CURRENT TIMESTAMP");
                    return result;
                case "CurrentUtcDateTime":
                    result.Append("(CURRENT TIMESTAMP - CURRENT TIMEZONE)");
                    return result;
                case "Round":
                    // Round with one argument becomes ROUND(x, 0); with two, both are passed on.
                    if (e.Arguments.Count == 1)
                    {
                        result.Append("ROUND(");
                        result.Append(e.Arguments[0].Accept(this));
                        result.Append(", 0)");
                        return result;
                    }
                    return VisitFunction("ROUND", e.Arguments);
            }
            string template;
            if (!canonicalFunctions.TryGetValue(name, out template))
            {
                throw new NotSupportedException(String.Format("The canonical function '{0}' is not supported.", name));
            }
            // A mapping without braces is a plain function name: Substring(s, 2, 3) gives
            // SUBSTR(s, 2, 3). A name not in the mapping throws NotSupportedException.
            if (template.IndexOf('{') < 0)
            {
                return VisitFunction(template, e.Arguments);
            }
            // Write the template, putting each argument where its number stands.
            int pos = 0;
            int open;
            // Example: Contains(s, t) with (LOCATE({1}, {0}) > 0) gives (LOCATE(t, s) > 0): text
            // before each brace is copied, the number picks the argument, and the text after the
            // last brace is appended. Arguments are visited in template order, and {1} of EndsWith
            // is visited twice.
            while ((open = template.IndexOf('{', pos)) >= 0)
            {
                int close = template.IndexOf('}', open);
                result.Append(template.Substring(pos, open - pos));
                result.Append(e.Arguments[int.Parse(template.Substring(open + 1, close - open - 1), CultureInfo.InvariantCulture)].Accept(this));
                pos = close + 1;
            }
            result.Append(template.Substring(pos));
            return result;
        }

        /// <summary>
        /// These expression kinds have no SQL form here and throw NotSupportedException.
        /// </summary>
        public override ISqlFragment Visit(DbIsOfExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbTreatExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbOfTypeExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbDerefExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbEntityRefExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbRefKeyExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbRefExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbRelationshipNavigationExpression e) { throw new NotSupportedException(); }
        public override ISqlFragment Visit(DbLambdaExpression e) { throw new NotSupportedException(); }

        #endregion
    }

    /// <summary>
    /// The symbol of a join: its extents by name, so that a property of the join row (an extent)
    /// resolves to the extent's symbol. A nested join is a join used as a subquery; its columns
    /// are then reached through the subquery's alias (SymbolPair).
    /// </summary>
    internal sealed class JoinSymbol : Symbol
    {
        /// <summary>
        /// Set only for nested joins: the columns the join's subquery selects, read back by
        /// AddColumns through the join's alias.
        /// </summary>
        internal List<Symbol> ColumnList;
        /// <summary>
        /// The extents in FROM order, which AddColumns expands for a flat join.
        /// </summary>
        internal List<Symbol> ExtentList;
        /// <summary>
        /// Looks up an extent by its binding name, ignoring case; of two extents with the same name
        /// the later one wins here, while ExtentList keeps both.
        /// </summary>
        internal Dictionary<string, Symbol> NameToExtent;
        internal bool IsNestedJoin;

        /// <summary>
        /// The extents are copied into new collections, since callers clear FromExtents or remove a
        /// range from it right after building the join symbol.
        /// </summary>
        public JoinSymbol(string name, TypeUsage type, List<Symbol> extents)
            : base(name, type)
        {
            ExtentList = new List<Symbol>(extents.Count);
            NameToExtent = new Dictionary<string, Symbol>(extents.Count, StringComparer.OrdinalIgnoreCase);
            foreach (Symbol symbol in extents)
            {
                NameToExtent[symbol.Name] = symbol;
                ExtentList.Add(symbol);
            }
        }
    }

    /// <summary>
    /// An extent reached through the alias of a nested join: Source is the alias, Column the extent
    /// (or its column) inside.
    /// </summary>
    internal sealed class SymbolPair : ISqlFragment
    {
        internal Symbol Source;
        /// <summary>
        /// Reassigned by Visit(DbPropertyExpression) when a further property steps into an extent
        /// of a join inside.
        /// </summary>
        internal Symbol Column;

        public SymbolPair(Symbol source, Symbol column)
        {
            Source = source;
            Column = column;
        }

        public void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator)
        {
            // Only columns of the pair are written, through the property that reads them.
            throw new InvalidOperationException("A join extent cannot be written as a value.");
        }
    }
}
