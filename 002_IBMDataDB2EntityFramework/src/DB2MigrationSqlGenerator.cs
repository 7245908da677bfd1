/*
 * Builds DDL text for a batch of migration operations. The public Generate resolves the provider
 * manifest for the token and stores it, with a fresh statement list, in fields. It then sends each
 * operation through a Generate that dispatches on type and appends one or more statements. Helpers
 * turn columns into definitions, names into quoted identifiers and history-table changes into SQL
 * with the values written inline. Statements come out in operation order. The public Generate
 * resets the fields on every call, so an instance cannot serve two batches at once, and the
 * private helpers only work after that call has set them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Migrations.Model;
using System.Data.Entity.Migrations.Sql;
using System.Linq;
using System.Text;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Turns migration operations into DDL statements for the server of the manifest token. Names
    /// are written as the SQL generator writes them; constraint and index names are always quoted,
    /// since EF puts dots in them.
    /// </summary>
    internal sealed class DB2MigrationSqlGenerator : MigrationSqlGenerator
    {
        /// <summary>
        /// Set by the public Generate. Its m_bIDS flag picks the dialect in every branch below, and
        /// its isEFCaseSensitive flag decides identifier quoting.
        /// </summary>
        private DB2ProviderManifest manifest;
        /// <summary>
        /// Holds the output of the current batch: Statement and the SqlOperation branch append to
        /// it, and the public Generate returns it.
        /// </summary>
        private List<MigrationStatement> statements;

        public override IEnumerable<MigrationStatement> Generate(IEnumerable<MigrationOperation> migrationOperations, string providerManifestToken)
        {
            Check.NotNull(migrationOperations, "migrationOperations");
            Check.NotNull(providerManifestToken, "providerManifestToken");
            // The cast to the provider's own manifest lets the m_bIDS and isEFCaseSensitive fields
            // be read; a manifest of another type would throw InvalidCastException.
            manifest = (DB2ProviderManifest)DB2ProviderServices.Instance.GetProviderManifest(providerManifestToken);
            // Also sets the base class's ProviderManifest, which the base helper
            // BuildStoreTypeUsage (called from ColumnType) reads to resolve explicit store types.
            ProviderManifest = manifest;
            // A new list on each call, so statements from an earlier batch never carry into this
            // one.
            statements = new List<MigrationStatement>();
            foreach (MigrationOperation operation in migrationOperations)
            {
                // An unsupported operation throws from here, and no part of the batch is returned.
                Generate(operation);
            }
            return statements;
        }

        private void Generate(MigrationOperation operation)
        {
            if (operation is CreateTableOperation)
            {
                CreateTableOperation create = (CreateTableOperation)operation;
                StringBuilder sql = new StringBuilder("CREATE TABLE " + Name(create.Name) + " (");
                // Columns are written with adding false, so a new table never gets WITH DEFAULT;
                // the key follows them as a named table constraint.
                sql.Append(String.Join(", ", create.Columns.Select(c => ColumnSql(c, false))));
                if (create.PrimaryKey != null)
                {
                    sql.Append(", CONSTRAINT " + Quoted(create.PrimaryKey.Name) + " PRIMARY KEY (" + Columns(create.PrimaryKey.Columns) + ")");
                }
                Statement(sql.Append(")").ToString());
            }
            else if (operation is DropTableOperation)
            {
                Statement("DROP TABLE " + Name(((DropTableOperation)operation).Name));
            }
            else if (operation is AddColumnOperation)
            {
                AddColumnOperation add = (AddColumnOperation)operation;
                // On the m_bIDS dialect the COLUMN keyword is left out: adding Age to dbo.People
                // gives ALTER TABLE dbo.People ADD COLUMN Age ... otherwise ALTER TABLE dbo.People
                // ADD Age .... Here adding is true, so a required column can get WITH DEFAULT.
                Statement("ALTER TABLE " + Name(add.Table) + " ADD " + (manifest.m_bIDS ? "" : "COLUMN ") + ColumnSql(add.Column, true));
            }
            else if (operation is DropColumnOperation)
            {
                DropColumnOperation drop = (DropColumnOperation)operation;
                Statement("ALTER TABLE " + Name(drop.Table) + " DROP " + (manifest.m_bIDS ? "" : "COLUMN ") + Identifier(drop.Name));
            }
            else if (operation is AlterColumnOperation)
            {
                AlterColumnOperation alter = (AlterColumnOperation)operation;
                string table = "ALTER TABLE " + Name(alter.Table);
                // The m_bIDS path restates the whole column in one MODIFY. The other path changes
                // type and nullability with separate ALTER COLUMN statements.
                if (manifest.m_bIDS)
                {
                    Statement(table + " MODIFY (" + ColumnSql(alter.Column, false) + ")");
                }
                else
                {
                    string column = " ALTER COLUMN " + Identifier(alter.Column.Name);
                    Statement(table + column + " SET DATA TYPE " + ColumnType(alter.Column));
                    // When nullability is unspecified, only the type statement is emitted. True
                    // gives DROP NOT NULL and false gives SET NOT NULL, so one alter can produce
                    // two statements.
                    if (alter.Column.IsNullable.HasValue)
                    {
                        Statement(table + column + (alter.Column.IsNullable.Value ? " DROP NOT NULL" : " SET NOT NULL"));
                    }
                }
            }
            else if (operation is RenameColumnOperation)
            {
                RenameColumnOperation rename = (RenameColumnOperation)operation;
                // Both forms name the table along with the old column; the m_bIDS form writes the
                // column qualified as table.column.
                Statement(manifest.m_bIDS
                    ? "RENAME COLUMN " + Name(rename.Table) + "." + Identifier(rename.Name) + " TO " + Identifier(rename.NewName)
                    : "ALTER TABLE " + Name(rename.Table) + " RENAME COLUMN " + Identifier(rename.Name) + " TO " + Identifier(rename.NewName));
            }
            else if (operation is RenameTableOperation)
            {
                RenameTableOperation rename = (RenameTableOperation)operation;
                // Only the part of the new name after its first dot is kept, and it is written
                // unqualified. For example, dbo.Orders2 becomes Orders2. A name with no dot has
                // IndexOf -1, so Substring(0) keeps it whole.
                Statement("RENAME TABLE " + Name(rename.Name) + " TO " + Identifier(rename.NewName.Substring(rename.NewName.IndexOf('.') + 1)));
            }
            else if (operation is AddPrimaryKeyOperation)
            {
                AddPrimaryKeyOperation add = (AddPrimaryKeyOperation)operation;
                Statement("ALTER TABLE " + Name(add.Table) + " ADD CONSTRAINT " + Quoted(add.Name) + " PRIMARY KEY (" + Columns(add.Columns) + ")");
            }
            else if (operation is DropPrimaryKeyOperation)
            {
                DropPrimaryKeyOperation drop = (DropPrimaryKeyOperation)operation;
                Statement("ALTER TABLE " + Name(drop.Table) + " DROP CONSTRAINT " + Quoted(drop.Name));
            }
            else if (operation is AddForeignKeyOperation)
            {
                AddForeignKeyOperation add = (AddForeignKeyOperation)operation;
                // Cascade is the only delete rule written; otherwise no ON DELETE clause is added.
                Statement("ALTER TABLE " + Name(add.DependentTable) + " ADD CONSTRAINT " + Quoted(add.Name)
                    + " FOREIGN KEY (" + Columns(add.DependentColumns) + ") REFERENCES " + Name(add.PrincipalTable)
                    + " (" + Columns(add.PrincipalColumns) + ")" + (add.CascadeDelete ? " ON DELETE CASCADE" : ""));
            }
            else if (operation is DropForeignKeyOperation)
            {
                DropForeignKeyOperation drop = (DropForeignKeyOperation)operation;
                Statement("ALTER TABLE " + Name(drop.DependentTable) + " DROP CONSTRAINT " + Quoted(drop.Name));
            }
            else if (operation is CreateIndexOperation)
            {
                CreateIndexOperation create = (CreateIndexOperation)operation;
                // The index name goes into the table's schema and is always quoted, while the
                // table itself follows identifier quoting.
                Statement("CREATE " + (create.IsUnique ? "UNIQUE " : "") + "INDEX " + IndexName(create.Table, create.Name)
                    + " ON " + Name(create.Table) + " (" + Columns(create.Columns) + ")");
            }
            else if (operation is DropIndexOperation)
            {
                DropIndexOperation drop = (DropIndexOperation)operation;
                // The drop uses the same schema rule as the create, so both name the same object.
                Statement("DROP INDEX " + IndexName(drop.Table, drop.Name));
            }
            else if (operation is SqlOperation)
            {
                SqlOperation sqlOperation = (SqlOperation)operation;
                // Raw SQL passes through unchanged. This is the only branch that carries
                // SuppressTransaction; every other statement leaves it at its default.
                statements.Add(new MigrationStatement { Sql = sqlOperation.Sql, SuppressTransaction = sqlOperation.SuppressTransaction });
            }
            else if (operation is HistoryOperation)
            {
                foreach (DbModificationCommandTree commandTree in ((HistoryOperation)operation).CommandTrees)
                {
                    // Each command tree of the history change becomes a statement of its own.
                    Statement(HistorySql(commandTree));
                }
            }
            else
            {
                // Any other operation type stops the batch with NotSupportedException naming the
                // type.
                throw new NotSupportedException(String.Format("The migration operation '{0}' is not supported.", operation.GetType().Name));
            }
        }

        /// <summary>
        /// A row of the migration history table. A migration statement carries text only, so the
        /// values of the row (the migration's own id, model and version) are written as literals.
        /// </summary>
        private string HistorySql(DbModificationCommandTree commandTree)
        {
            List<DbParameter> parameters;
            CommandType commandType;
            Dictionary<int, TypeCode> overrideColumnReturnTypes;
            List<String> replaceParametersWithValues;
            String[] rowsToSkipAndLimit;
            // Uses the same SqlGenerator as runtime commands. Only the SQL text and the parameters
            // are used; the other outputs are dropped.
            string sql = SqlGenerator.GenerateSql(commandTree, manifest, out parameters, out commandType,
                out overrideColumnReturnTypes, out replaceParametersWithValues, out rowsToSkipAndLimit);
            if (parameters != null)
            {
                // Highest number first, so that @p1 does not replace the start of @p10.
                for (int i = parameters.Count - 1; i >= 0; i--)
                {
                    // Each @name is replaced by its value as written by Literal; for example, @p0
                    // holding a migration id string becomes that string as a SQL literal.
                    sql = sql.Replace("@" + parameters[i].ParameterName, Literal(parameters[i].Value));
                }
            }
            return sql;
        }

        private string ColumnSql(ColumnModel column, bool adding)
        {
            StringBuilder sql = new StringBuilder(Identifier(column.Name) + " ");
            // On the m_bIDS dialect, identity columns become SERIAL, or BIGSERIAL for Int64, in
            // place of a declared type plus an identity clause.
            bool serial = manifest.m_bIDS && column.IsIdentity;
            sql.Append(serial ? (column.Type == PrimitiveTypeKind.Int64 ? "BIGSERIAL" : "SERIAL") : ColumnType(column));
            // DefaultValueSql wins when both defaults are set. SQL text goes in as written, while
            // a value goes through Literal.
            if (column.DefaultValueSql != null)
            {
                sql.Append(" DEFAULT " + column.DefaultValueSql);
            }
            else if (column.DefaultValue != null)
            {
                sql.Append(" DEFAULT " + Literal(column.DefaultValue));
            }
            // IsNullable is a bool?, so null (unspecified) writes neither NULL nor NOT NULL.
            if (column.IsNullable == false)
            {
                sql.Append(" NOT NULL");
                if (adding && !column.IsIdentity && column.DefaultValue == null && column.DefaultValueSql == null && !manifest.m_bIDS)
                {
                    // Rows already in the table get the type's default.
                    sql.Append(" WITH DEFAULT");
                }
            }
            // BY DEFAULT still lets inserts supply explicit values. Serial columns already get
            // their numbering from the type, so they are skipped.
            if (column.IsIdentity && !serial)
            {
                sql.Append(" GENERATED BY DEFAULT AS IDENTITY");
            }
            return sql.ToString();
        }

        private string ColumnType(ColumnModel column)
        {
            TypeUsage storeType = null;
            // An explicit store type name on the column wins; otherwise the manifest maps the
            // column's EDM type usage to a store type.
            if (!String.IsNullOrWhiteSpace(column.StoreType))
            {
                storeType = BuildStoreTypeUsage(column.StoreType, column);
            }
            return SqlGenerator.GetSqlPrimitiveType(storeType ?? manifest.GetStoreType(column.TypeUsage));
        }

        private string Literal(object value)
        {
            // DBNull counts as null too.
            if (value == null || value == DBNull.Value)
            {
                return "NULL";
            }
            // The EDM primitive type is found by an exact CLR type match, so an int value picks
            // Int32. A CLR type with no EDM equivalent makes First throw
            // InvalidOperationException.
            return SqlGenerator.GetLiteral(manifest, value, TypeUsage.CreateDefaultTypeUsage(PrimitiveType.GetEdmPrimitiveTypes()
                .First(t => t.ClrEquivalentType == value.GetType())));
        }

        private void Statement(string sql)
        {
            // Plain statements keep the default SuppressTransaction.
            statements.Add(new MigrationStatement { Sql = sql });
        }

        /// <summary>
        /// A name "schema.table" written as the two parts.
        /// </summary>
        private string Name(string name)
        {
            int dot = name.IndexOf('.');
            // Splits at the first dot only: dbo.Blogs gives Identifier(dbo) + "." +
            // Identifier(Blogs). A name without a dot is one identifier, and any further dots stay
            // in the second part.
            return dot < 0 ? Identifier(name) : Identifier(name.Substring(0, dot)) + "." + Identifier(name.Substring(dot + 1));
        }

        private string IndexName(string table, string name)
        {
            int dot = table.IndexOf('.');
            // The schema comes from the table, since index operations carry a bare index name.
            // Table dbo.Blogs with index IX_Name gives Identifier(dbo).Quoted(IX_Name); with no
            // schema, only the quoted name is written.
            return dot < 0 ? Quoted(name) : Identifier(table.Substring(0, dot)) + "." + Quoted(name);
        }

        private string Columns(IEnumerable<string> columns)
        {
            return String.Join(", ", columns.Select(Identifier));
        }

        private string Identifier(string name)
        {
            // Passes the manifest's isEFCaseSensitive flag to QuoteIdentifier, so table, column
            // and schema names all follow that one setting.
            return SqlGenerator.QuoteIdentifier(name, manifest.isEFCaseSensitive);
        }

        private static string Quoted(string name)
        {
            // Unlike Identifier, this ignores isEFCaseSensitive. It is static because it needs no
            // manifest.
            return SqlGenerator.QuoteIdentifier(name, true);
        }
    }
}
