/*
 * TopClause writes a row limit, normally " FETCH  FIRST n ROWS ONLY ", or only " FIRST n " when
 * the manifest's m_bIDS flag is set, and appends "WITH TIES " when requested.
 */
using System.Data.Common;
using System.Data.Entity.Core.Common.Utils;
using System.Globalization;
using System.Data.Entity;

namespace IBM.Data.DB2.EntityFramework
{
    internal class TopClause : ISqlFragment
    {
        internal bool WithTies
        {
            get
            {
                return withTies;
            }
        }

        internal ISqlFragment TopCount
        {
            get
            {
                return topCount;
            }
        }
        DB2ProviderManifest m_manifest = null;
        internal TopClause(ISqlFragment topCount
            , bool withTies, DB2ProviderManifest manifest)
        {
            // The count fragment is cast to SqlBuilder, so any other ISqlFragment implementation
            // throws InvalidCastException here.
            this.topCount = (SqlBuilder)topCount;
            this.withTies = withTies;
            m_manifest = manifest;
        }

        internal TopClause(int topCount, bool withTies, DB2ProviderManifest manifest)
        {
            SqlBuilder sb = new SqlBuilder();
            // The invariant culture keeps the numeric literal independent of the current culture's
            // number format.
            sb.Append(topCount.ToString(CultureInfo.InvariantCulture));
            this.topCount = sb;
            this.withTies = withTies;
            m_manifest = manifest;
        }

        public void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator)
        {
            if (!m_manifest.m_bIDS)
                writer.Write(" FETCH ");
            writer.Write(" FIRST ");
            TopCount.WriteSql(writer, sqlGenerator);
            if (!m_manifest.m_bIDS)
                writer.Write(" ROWS ONLY");
            writer.Write(" ");
            // WITH TIES follows the trailing space whichever form the m_bIDS flag selected.
            if (WithTies)
                writer.Write("WITH TIES ");
        }

        SqlBuilder topCount;
        bool withTies;
    }
}
