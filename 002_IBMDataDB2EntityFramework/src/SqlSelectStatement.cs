using System.Collections.Generic;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// One SELECT statement being built: its clauses, the extents of its FROM clause and the row
    /// limit. Written as SELECT [FIRST n] [DISTINCT] ... FROM ... WHERE ... GROUP BY ... ORDER BY ...
    /// [FETCH FIRST n ROWS ONLY]; IDS takes the limit after SELECT, the other servers at the end.
    /// </summary>
    internal sealed class SqlSelectStatement : ISqlFragment
    {
        internal bool IsDistinct;

        /// <summary>
        /// The outermost statement of a query; only there (or with a row limit) is ORDER BY written.
        /// </summary>
        internal bool IsTopMost;

        private readonly List<Symbol> fromExtents = new List<Symbol>();
        internal List<Symbol> FromExtents { get { return fromExtents; } }

        internal TopClause Top;

        private readonly SqlBuilder select = new SqlBuilder();
        internal SqlBuilder Select { get { return select; } }

        private readonly SqlBuilder from = new SqlBuilder();
        internal SqlBuilder From { get { return from; } }

        private readonly SqlBuilder where = new SqlBuilder();
        internal SqlBuilder Where { get { return where; } }

        private readonly SqlBuilder groupBy = new SqlBuilder();
        internal SqlBuilder GroupBy { get { return groupBy; } }

        private readonly SqlBuilder orderBy = new SqlBuilder();
        internal SqlBuilder OrderBy { get { return orderBy; } }

        public void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator)
        {
            bool limitAfterSelect = sqlGenerator.m_manifest.m_bIDS;

            writer.Write("SELECT ");
            if (Top != null && limitAfterSelect)
            {
                Top.WriteSql(writer, sqlGenerator);
            }
            if (IsDistinct)
            {
                writer.Write("DISTINCT ");
            }
            if (select.IsEmpty)
            {
                writer.Write("*");
            }
            else
            {
                select.WriteSql(writer, sqlGenerator);
            }

            writer.Write("\r\nFROM ");
            from.WriteSql(writer, sqlGenerator);

            if (!where.IsEmpty)
            {
                writer.Write("\r\nWHERE ");
                where.WriteSql(writer, sqlGenerator);
            }
            if (!groupBy.IsEmpty)
            {
                writer.Write("\r\nGROUP BY ");
                groupBy.WriteSql(writer, sqlGenerator);
            }
            if (!orderBy.IsEmpty && (IsTopMost || Top != null))
            {
                writer.Write("\r\nORDER BY ");
                orderBy.WriteSql(writer, sqlGenerator);
            }
            if (Top != null && !limitAfterSelect)
            {
                Top.WriteSql(writer, sqlGenerator);
            }
        }
    }
}
