/*
 * Casts a general DbConnection to DB2Connection for callers that need the DB2 type, and throws
 * ArgumentException for any other connection.
 */
namespace IBM.Data.DB2.EntityFramework
{
    using System;
    using System.Data.Common;
    using System.Data.Entity.Core;

    using IBM.Data.DB2;

    internal class DB2ProviderUtilities
    {
        internal static DB2Connection GetRequiredDB2Connection(DbConnection connection)
        {
            // The as-cast gives null both for a null argument and for a non-DB2 connection, so
            // either one throws.
            DB2Connection db2Connection = connection as DB2Connection;
            if (null == db2Connection)
            {
                throw new ArgumentException("The connection is not of type" + typeof(DB2Connection).ToString() + ".");
            }

            return db2Connection;
        }
    }
}
