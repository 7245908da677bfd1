using System.Data.Common;
using System.Data.Entity.Infrastructure;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Makes the connection of a context that names no connection string: a name becomes the
    /// database of BaseConnectionString; a full connection string is used as it is.
    /// </summary>
    public sealed class DB2ConnectionFactory : IDbConnectionFactory
    {
        private const string BaseConnectionString = "Server=127.0.0.1:50000";

        public DbConnection CreateConnection(string nameOrConnectionString)
        {
            Check.NotNull(nameOrConnectionString, "nameOrConnectionString");
            if (nameOrConnectionString.Contains("="))
            {
                return new DB2Connection(nameOrConnectionString);
            }
            return new DB2Connection(BaseConnectionString + ";Database=" + nameOrConnectionString);
        }
    }
}
