/*
 * Reads every schema.table pair from the server's catalog into a case-insensitive set, then tests
 * the model's tables against it, skipping the context's metadata table. The connection is left in
 * the state it came in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Core.Objects;
using System.Data.Entity.Infrastructure;
using System.Linq;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Tells EF whether any table of the model is already in the database, from the server's
    /// catalog (SYSCAT.TABLES; systables on IDS).
    /// </summary>
    internal sealed class DB2TableExistenceChecker : TableExistenceChecker
    {
        public override bool AnyModelTableExistsInDatabase(ObjectContext context, DbConnection connection,
            IEnumerable<EntitySet> modelTables, string edmMetadataContextTableName)
        {
            HashSet<string> tables = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
            // Records whether this method opened the connection, so finally closes only what it
            // opened and leaves a caller's open connection open.
            bool opened = false;
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                opened = true;
            }
            // The catalog query is chosen from ServerType, and a null ServerType counts as not
            // IDS. The connection must be a DB2Connection, or the cast throws.
            bool ids = ((DB2Connection)connection).ServerType != null && ((DB2Connection)connection).ServerType.StartsWith("IDS");
            try
            {
                using (DbCommand command = connection.CreateCommand())
                {
                    command.CommandText = ids ? "SELECT owner, tabname FROM systables WHERE tabid >= 100"
                                              : "SELECT TABSCHEMA, TABNAME FROM SYSCAT.TABLES";
                    using (DbDataReader reader = command.ExecuteReader())
                    {
                        while (reader.Read())
                        {
                            // Names are trimmed and joined as schema.table, the same form built
                            // from the model below.
                            tables.Add(reader.GetString(0).Trim() + "." + reader.GetString(1).Trim());
                        }
                    }
                }
            }
            finally
            {
                if (opened)
                {
                    connection.Close();
                }
            }
            // A table named edmMetadataContextTableName never counts, in any schema. Any one other
            // match returns true, and an empty model returns false.
            return modelTables.Any(t => GetTableName(t) != edmMetadataContextTableName && tables.Contains(t.Schema + "." + GetTableName(t)));
        }
    }
}
