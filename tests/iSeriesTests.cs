/*
 * Checks, with no open connection, how the iSeries data provider handles parameter lookup and
 * refuses to run commands or read schema.
 */
using System;
using System.Data;
using IBM.Data.DB2.iSeries;
using Xunit;

// Part 011 without its native library: what a caller does before a connection is open.
public class iSeriesTests
{
    [Fact]
    public void CommandParametersAreFoundByNameWithoutCase()
    {
        iDB2Command cmd = new iDB2Command("SELECT NAME FROM STAFF WHERE ID = ?", new iDB2Connection("DataSource=127.0.0.1"));
        iDB2Parameter p = cmd.Parameters.Add("@Id", 10);
        // A lookup with different casing returns the same instance that Add created.
        Assert.Same(p, cmd.Parameters["@ID"]);
        Assert.Equal(0, cmd.Parameters.IndexOf("@id"));
        // An unknown name throws instead of returning null.
        Assert.Throws<IndexOutOfRangeException>(() => cmd.Parameters["@Name"]);
    }

    [Fact]
    public void CommandOnClosedConnectionDoesNotRun()
    {
        iDB2Connection cn = new iDB2Connection("DataSource=127.0.0.1");
        iDB2Command cmd = cn.CreateCommand();
        cmd.CommandText = "DELETE FROM STAFF";
        Assert.Equal(ConnectionState.Closed, cn.State);
        // The DELETE is expected to be refused because the connection was never opened.
        Assert.Throws<InvalidOperationException>(() => cmd.ExecuteNonQuery());
        Assert.Throws<InvalidOperationException>(() => cn.GetSchema("Tables"));
    }

    [Fact]
    public void CommandWithoutConnectionDoesNotRun()
    {
        // Here no connection is set at all.
        Assert.Throws<InvalidOperationException>(() => new iDB2Command("SELECT 1 FROM SYSIBM.SYSDUMMY1").ExecuteScalar());
    }
}
