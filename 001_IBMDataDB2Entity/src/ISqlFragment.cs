/*
 * Code pieces that append their own SQL text to a writer.
 */
namespace IBM.Data.DB2.EntityFramework {
    internal interface ISqlFragment {
        void WriteSql(SqlWriter writer, SqlGenerator sqlGenerator);
    }
}
