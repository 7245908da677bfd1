using System.Data.Common;

namespace IBM.Data.DB2
{
  /// <summary>
  /// The provider's factory (DB2Connection.DbProviderFactory returns Instance). One shared
  /// instance; each Create call returns a new object.
  /// </summary>
  public sealed class DB2Factory : DbProviderFactory
  {
    public static readonly DB2Factory Instance = new DB2Factory();

    private DB2Factory()
    {
    }

    public override DbConnection CreateConnection()
    {
      return new DB2Connection();
    }

    public override DbCommand CreateCommand()
    {
      return new DB2Command();
    }

    public override DbDataAdapter CreateDataAdapter()
    {
      return new DB2DataAdapter();
    }

    public override DbConnectionStringBuilder CreateConnectionStringBuilder()
    {
      return new DB2ConnectionStringBuilder();
    }

    public override DbParameter CreateParameter()
    {
      return new DB2Parameter();
    }
  }
}
