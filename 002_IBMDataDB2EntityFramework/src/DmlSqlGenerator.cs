/*
 * Builds the text and parameters of one insert, update or delete from EF's modification command
 * trees. Each Generate method appends fixed keywords to a StringBuilder and lets an
 * ExpressionTranslator write the tree parts into the same builder. The translator collects a
 * parameter for each constant in visit order, and that list becomes the out parameters. Insert and
 * update then go through WrapReturning, which wraps the statement in a SELECT when the tree has a
 * Returning projection. Delete never reads values back.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Globalization;
using System.Text;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// INSERT, UPDATE and DELETE for the update pipeline. Values go in as parameters @p0, @p1 ...;
    /// columns the server fills (Returning) are read back with
    /// SELECT ... FROM FINAL TABLE (INSERT/UPDATE ...).
    /// </summary>
    internal static class DmlSqlGenerator
    {
        internal static string GenerateInsertSql(DbInsertCommandTree tree, SqlGenerator sqlGenerator, out List<DbParameter> parameters)
        {
            StringBuilder commandText = new StringBuilder();
            // One translator per statement, so parameter numbering starts again at p0 for each
            // command.
            ExpressionTranslator translator = new ExpressionTranslator(commandText, sqlGenerator);

            commandText.Append("INSERT INTO ");
            tree.Target.Expression.Accept(translator);
            if (tree.SetClauses.Count > 0)
            {
                commandText.Append("(");
                string separator = "";
                foreach (DbSetClause setClause in tree.SetClauses)
                {
                    commandText.Append(separator);
                    // Columns and values are visited in the same SetClauses order, so the nth
                    // column lines up with the nth value. For two clauses this gives INSERT INTO
                    // target(A, B) VALUES (@p0, @p1).
                    setClause.Property.Accept(translator);
                    separator = ", ";
                }
                commandText.Append(") VALUES (");
                separator = "";
                foreach (DbSetClause setClause in tree.SetClauses)
                {
                    commandText.Append(separator);
                    setClause.Value.Accept(translator);
                    separator = ", ";
                }
                commandText.Append(")");
            }
            else
            {
                // Every column is filled by the server: give the first one its default.
                EntitySetBase table = ((DbScanExpression)tree.Target.Expression).Target;
                // Only the first member of the entity type is named. VALUES (DEFAULT) lets the
                // server fill it, and the remaining columns take their own defaults.
                commandText.Append("(" + sqlGenerator.QuoteIdentifier(table.ElementType.Members[0].Name) + ") VALUES (DEFAULT)");
            }
            // The translator keeps the same list object, so parameters added later in
            // WrapReturning still appear in this out value.
            parameters = translator.Parameters;
            return WrapReturning(commandText.ToString(), tree.Returning, translator);
        }

        internal static string GenerateUpdateSql(DbUpdateCommandTree tree, SqlGenerator sqlGenerator, out List<DbParameter> parameters)
        {
            StringBuilder commandText = new StringBuilder();
            ExpressionTranslator translator = new ExpressionTranslator(commandText, sqlGenerator);

            if (tree.SetClauses.Count == 0)
            {
                // Nothing to change: only read back the server values of the row, if it is found.
                if (tree.Returning == null)
                {
                    // Without Returning there is neither a change to make nor a value to read, so
                    // no command can be built.
                    throw new NotSupportedException("An update without values needs values to return.");
                }
                commandText.Append("SELECT ");
                // The SELECT reads the returning columns of the row that the same predicate would
                // match; if no row matches, the result is empty.
                tree.Returning.Accept(translator);
                commandText.Append(" FROM ");
                tree.Target.Expression.Accept(translator);
                commandText.Append(" WHERE ");
                tree.Predicate.Accept(translator);
                parameters = translator.Parameters;
                return commandText.ToString();
            }

            commandText.Append("UPDATE ");
            tree.Target.Expression.Accept(translator);
            commandText.Append(" SET ");
            string separator = "";
            foreach (DbSetClause setClause in tree.SetClauses)
            {
                commandText.Append(separator);
                setClause.Property.Accept(translator);
                commandText.Append(" = ");
                // Each clause writes column = value, with values becoming parameters in clause
                // order. The predicate is visited afterwards, so its parameters follow: SET A =
                // @p0 WHERE Id = @p1.
                setClause.Value.Accept(translator);
                separator = ", ";
            }
            commandText.Append(" WHERE ");
            tree.Predicate.Accept(translator);
            parameters = translator.Parameters;
            return WrapReturning(commandText.ToString(), tree.Returning, translator);
        }

        internal static string GenerateDeleteSql(DbDeleteCommandTree tree, SqlGenerator sqlGenerator, out List<DbParameter> parameters)
        {
            StringBuilder commandText = new StringBuilder();
            ExpressionTranslator translator = new ExpressionTranslator(commandText, sqlGenerator);
            commandText.Append("DELETE FROM ");
            tree.Target.Expression.Accept(translator);
            commandText.Append(" WHERE ");
            tree.Predicate.Accept(translator);
            parameters = translator.Parameters;
            // There is no Returning step here, so a delete never reads values back.
            return commandText.ToString();
        }

        private static string WrapReturning(string dml, DbExpression returning, ExpressionTranslator translator)
        {
            if (returning == null)
            {
                // Without Returning, the DML is used as built.
                return dml;
            }
            if (translator.SqlGenerator.m_manifest.m_bIDS)
            {
                // On the m_bIDS dialect, a tree that needs server-generated values cannot be
                // written, so it is refused.
                throw new NotSupportedException("The server cannot return the values it generates in the same statement.");
            }
            StringBuilder commandText = translator.CommandText;
            // The builder is cleared only after the DML was copied into dml. It is then reused, so
            // the returning columns are written by the same translator and any new parameters
            // continue its numbering.
            commandText.Length = 0;
            commandText.Append("SELECT ");
            returning.Accept(translator);
            // Example: SELECT Id FROM FINAL TABLE (INSERT INTO t(A) VALUES (@p0)) returns Id as
            // the server set it in the inserted row.
            commandText.Append(" FROM FINAL TABLE (" + dml + ")");
            return commandText.ToString();
        }

        /// <summary>
        /// Writes the expressions of modification trees: the table, columns, parameters for the
        /// values, and the equality predicates EF builds for keys and concurrency tokens.
        /// </summary>
        private sealed class ExpressionTranslator : DbExpressionVisitor
        {
            internal readonly StringBuilder CommandText;
            internal readonly SqlGenerator SqlGenerator;
            /// <summary>
            /// Filled by the constant visit; its Count gives the number of the next parameter.
            /// </summary>
            internal readonly List<DbParameter> Parameters = new List<DbParameter>();

            internal ExpressionTranslator(StringBuilder commandText, SqlGenerator sqlGenerator)
            {
                CommandText = commandText;
                SqlGenerator = sqlGenerator;
            }

            public override void Visit(DbScanExpression expression)
            {
                CommandText.Append(SqlGenerator.GetTargetSql(expression.Target));
            }

            public override void Visit(DbPropertyExpression expression)
            {
                // Only the property name is written, never its instance, so columns come out
                // unqualified.
                CommandText.Append(SqlGenerator.QuoteIdentifier(expression.Property.Name));
            }

            public override void Visit(DbConstantExpression expression)
            {
                // The invariant culture keeps names as p0, p1 … p10 on any locale. Each constant,
                // even a repeated one, gets its own parameter.
                string name = "p" + Parameters.Count.ToString(CultureInfo.InvariantCulture);
                // The constant's EDM result type and value go to CreateDB2Parameter as an input
                // parameter.
                Parameters.Add(DB2ProviderServices.CreateDB2Parameter(name, expression.ResultType, ParameterMode.In, expression.Value));
                CommandText.Append("@" + name);
            }

            public override void Visit(DbNullExpression expression)
            {
                // Null is written inline rather than as a parameter.
                CommandText.Append("NULL");
            }

            public override void Visit(DbAndExpression expression)
            {
                expression.Left.Accept(this);
                CommandText.Append(" AND ");
                expression.Right.Accept(this);
            }

            public override void Visit(DbComparisonExpression expression)
            {
                if (expression.ExpressionKind != DbExpressionKind.Equals)
                {
                    // Any comparison kind other than Equals throws, with the kind name as the
                    // message.
                    throw new NotSupportedException(expression.ExpressionKind.ToString());
                }
                expression.Left.Accept(this);
                CommandText.Append(" = ");
                expression.Right.Accept(this);
            }

            public override void Visit(DbIsNullExpression expression)
            {
                expression.Argument.Accept(this);
                // The argument is written first, without parentheses, followed by IS NULL.
                CommandText.Append(" IS NULL");
            }

            public override void Visit(DbNotExpression expression)
            {
                // The parentheses keep the negated argument grouped, for example NOT (A IS NULL).
                CommandText.Append("NOT (");
                expression.Argument.Accept(this);
                CommandText.Append(")");
            }

            /// <summary>
            /// Writes nothing, because the row variable a property is read from has no text, which
            /// leaves the bare column name.
            /// </summary>
            public override void Visit(DbVariableReferenceExpression expression)
            {
            }

            public override void Visit(DbNewInstanceExpression expression)
            {
                // Writes the arguments as a comma list without parentheses, which forms the column
                // list of a Returning projection.
                string separator = "";
                foreach (DbExpression argument in expression.Arguments)
                {
                    CommandText.Append(separator);
                    argument.Accept(this);
                    separator = ", ";
                }
            }

            public override void Visit(DbExpression expression)
            {
                // Catch-all: any expression kind not handled above ends here and throws
                // NotSupportedException with its kind.
                throw new NotSupportedException(expression.ExpressionKind.ToString());
            }

            /// <summary>
            /// These overrides send each remaining kind to the catch-all, since the base visitor
            /// declares one abstract Visit per kind.
            /// </summary>
            public override void Visit(DbOrExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbCrossJoinExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbJoinExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbFilterExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbProjectExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbSortExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbLimitExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbSkipExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbGroupByExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbApplyExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbQuantifierExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbDistinctExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbElementExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbIsEmptyExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbUnionAllExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbIntersectExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbExceptExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbTreatExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbIsOfExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbCastExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbCaseExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbOfTypeExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbRelationshipNavigationExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbRefExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbDerefExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbRefKeyExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbEntityRefExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbFunctionExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbLambdaExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbLikeExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbArithmeticExpression expression) { Visit((DbExpression)expression); }
            public override void Visit(DbParameterReferenceExpression expression) { Visit((DbExpression)expression); }
        }
    }
}
