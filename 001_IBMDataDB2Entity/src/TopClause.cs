/*
 * Holds a row-limit count and a with-ties flag and renders them as a row-limiting clause. The
 * count is stored as a SqlBuilder whether it arrives as a fragment or an int, and the text
 * WriteSql emits depends on the manifest's m_bIDS flag.
 */
using System.Data.Common.CommandTrees;
using System.Globalization;

namespace IBM.Data.DB2.Entity
{
    /// <summary>
    /// A TOP clause, which includes a topCount expression and a boolean indicating whether ties should be included.
    /// </summary>
    internal class TopClause : ISqlFragment
    {

        private SqlBuilder topCount;
        private bool withTies;

        internal bool WithTies { get { return withTies; } }

        internal ISqlFragment TopCount { get { return topCount; } }
        private DB2ProviderManifest m_manifest = null;

        internal TopClause(ISqlFragment topCount, bool withTies, DB2ProviderManifest manifest)
        {
            // The cast throws InvalidCastException if the fragment is not a SqlBuilder.
            this.topCount = (SqlBuilder)topCount;
            this.withTies = withTies;
            m_manifest = manifest;
        }

        internal TopClause(int topCount, bool withTies, DB2ProviderManifest manifest)
        {
            SqlBuilder sqlBuilder = new SqlBuilder();
            // Invariant culture keeps the number free of culture-specific digits or separators.
            sqlBuilder.Append(topCount.ToString(CultureInfo.InvariantCulture));
            this.topCount = sqlBuilder;
            this.withTies = withTies;
            m_manifest = manifest;
         }

        public void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator)
        {
            // For a count of 10, m_bIDS false gives " FETCH  FIRST 10 ROWS ONLY "; m_bIDS true
            // gives " FIRST 10 ".
            if (!m_manifest.m_bIDS)
            {
                writer.Write(" FETCH ");
            }
            writer.Write(" FIRST ");
            TopCount.WriteSql(writer, sqlGenerator);
            if (!m_manifest.m_bIDS)
            {
                writer.Write(" ROWS ONLY");
            }
            writer.Write(" ");
            if (WithTies)
            {
                writer.Write("WITH TIES ");
            }
        }
    }
}
