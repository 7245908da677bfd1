/*
 * Covers provider behaviour in two classes. PrireriaTests needs no server: it checks time-span
 * parsing, the IfxDecimal constants, and closing a native connection that still has an open
 * transaction and reader. PrireriaU2Tests runs against a networked server that U2ServerFixture
 * supplies, shared across the class through IClassFixture and reached through Open. Tests that
 * need the server to disappear create and dispose their own fixtures. Two tests run their
 * connections in a child csharp process and judge it only by its printed output and exit code.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IBM.Data;
using IBM.Data.Prireria;
using Xunit;

namespace BackEnd.Tests
{
    public class PrireriaTests
    {
        [Fact]
        public void TimeSpanTextIsReadAsHoursMinutesSeconds()
        {
            // The text is read as hours:minutes with optional seconds. "26:10" rolls 26 hours over
            // into 1 day and 2 hours, and text without a colon throws InvalidCastException.
            Assert.Equal(new TimeSpan(10, 20, 30), IfxTimeSpanParser.Parse("10:20:30"));
            Assert.Equal(new TimeSpan(1, 2, 10, 0), IfxTimeSpanParser.Parse("26:10"));
            Assert.Throws<InvalidCastException>(() => IfxTimeSpanParser.Parse("1020"));
        }

        [Fact]
        public void DecimalPiAndEHoldTheirValues()
        {
            // Each constant's Value is converted to double and compared with the Math constant to
            // 12 decimal places.
            Assert.Equal(Math.PI, (double)IfxDecimal.Pi.Value, 12);
            Assert.Equal(Math.E, (double)IfxDecimal.E.Value, 12);
        }

        [Fact]
        public void ANativeConnectionWithATransactionAndAnOpenReaderClosesAndRollsBack()
        {
            // One temporary file serves all three phases: creating the table, the two close runs,
            // and the final count.
            string file = Path.Combine(Path.GetTempPath(), "ifxclose-" + Guid.NewGuid().ToString("N") + ".db");
            using (IfxConnection conn = new IfxConnection("Database=" + file))
            {
                conn.Open();
                new IfxCommand("CREATE TABLE T (H INTEGER)", conn).ExecuteNonQuery();
            }
            // The same scenario runs twice, ending the connection with Close on the first pass and
            // Dispose on the second.
            foreach (bool dispose in new[] { false, true })
            {
                IfxConnection conn = new IfxConnection("Database=" + file);
                conn.Open();
                IfxTransaction tx = conn.BeginTransaction();
                new IfxCommand("INSERT INTO T VALUES (1)", conn) { Transaction = tx }.ExecuteNonQuery();
                // The reader is left open with one row read, so ending the connection has to close
                // the reader and end the pending transaction as well.
                IfxDataReader reader = new IfxCommand("SELECT H FROM T", conn) { Transaction = tx }.ExecuteReader();
                Assert.True(reader.Read());
                if (dispose) conn.Dispose(); else conn.Close();
                // State and IsClosed are joined into one string so a single assert checks both.
                Assert.Equal("Closed True", conn.State + " " + reader.IsClosed);
            }
            using (IfxConnection conn = new IfxConnection("Database=" + file))
            {
                conn.Open();
                // A fresh connection counts 0 rows, so neither pass's insert survived: both
                // pending transactions were rolled back.
                Assert.Equal(0, Convert.ToInt32(new IfxCommand("SELECT COUNT(*) FROM T", conn).ExecuteScalar()));
            }
            File.Delete(file);
        }
    }

    public class PrireriaU2Tests : IClassFixture<U2ServerFixture>
    {
        /// <summary>
        /// The fixture's server is created once for the class and shared by every test in it.
        /// </summary>
        private readonly U2ServerFixture _server;

        public PrireriaU2Tests(U2ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// serverType defaults to "UNIVERSE". Each test passes its own database name, so tables
        /// created by different tests stay apart.
        /// </summary>
        private IfxConnection Open(string database, string serverType = "UNIVERSE")
        {
            IfxConnection conn = new IfxConnection("Server=127.0.0.1:" + _server.Port + ";Database=" + database + ";UID=" +
                U2ServerFixture.User + ";PWD=" + U2ServerFixture.Password + ";ServerType=" + serverType);
            conn.Open();
            return conn;
        }

        [Fact]
        public void OpenExecuteAndReadThroughTheU2Client()
        {
            using (IfxConnection conn = Open("ifxjob"))
            {
                Assert.Equal("UNIVERSE", conn.ServerType);
                IfxCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20), PRICE DECIMAL(10,2))";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO ITEMS VALUES (?, ?, ?)";
                // Parameters.Add(name, type) returns the new parameter, so Value is set in the
                // same statement. The three values fill the ? markers in order.
                cmd.Parameters.Add("id", IfxType.Integer).Value = 7;
                cmd.Parameters.Add("name", IfxType.VarChar).Value = "seven";
                cmd.Parameters.Add("price", IfxType.Decimal).Value = 7.25m;
                Assert.Equal(1, cmd.ExecuteNonQuery());

                // The insert's parameters are cleared before the select, which has no markers.
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT ID, NAME, PRICE FROM ITEMS";
                using (IfxDataReader reader = cmd.ExecuteReader())
                {
                    Assert.Equal("NAME", reader.GetName(1));
                    Assert.True(reader.Read());
                    Assert.Equal(7, reader.GetInt32(0));
                    Assert.Equal("seven", reader.GetString(1));
                    Assert.Equal(7.25m, reader.GetDecimal(2));
                    Assert.False(reader.Read());
                }
                // text holding "call" runs again, and so does a stored procedure written with CALL (each second run sent an empty statement)
                cmd.CommandText = "UPDATE ITEMS SET PRICE = 7.25 WHERE NAME <> 'recall'";
                // The same unchanged text runs twice, and each run updates the single ITEMS row.
                Assert.Equal(new[] { 1, 1 }, new[] { cmd.ExecuteNonQuery(), cmd.ExecuteNonQuery() });
                IfxCommand call = conn.CreateCommand();
                call.CommandType = CommandType.StoredProcedure;
                call.CommandText = "call *HS.OLEDBINFO('ACCTS', '', '', '', '', '1', '', 0, 1)";
                // On each of the two runs, the first column of the first row is expected to be the
                // database name.
                for (int run = 0; run < 2; run++)
                    using (IfxDataReader reader = call.ExecuteReader())
                    {
                        Assert.True(reader.Read());
                        Assert.Equal("ifxjob", reader.GetString(0));
                    }
                cmd.CommandText = "CREATE TABLE EVENTS (DATA VARBINARY(4), NAME VARCHAR(10), AT TIMESTAMP)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO EVENTS VALUES (?, 'start', ?)";
                cmd.Parameters.Add("data", new byte[] { 1, 2 });
                cmd.Parameters.Add("at", new DateTime(2024, 3, 5, 10, 30, 0));
                cmd.ExecuteNonQuery();
                cmd.Parameters.Clear();
                cmd.CommandText = "SELECT DATA, NAME, AT FROM EVENTS";
                using (IfxDataReader reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.Read());
                    Assert.Equal(new byte[] { 1, 2 }, reader.GetValue(0));
                    // GetChars with a null buffer returns the field's length, which is 5 for
                    // "start".
                    Assert.Equal(5L, reader.GetChars(1, 0, null, 0, 0));
                    Assert.Equal(new DateTime(2024, 3, 5, 10, 30, 0), reader.GetDateTime(2));
                }
                cmd.CommandText = "SELECT ID * 1000000000, NAME FROM ITEMS";
                // ID 7 times 1000000000 exceeds Int32.MaxValue and is read with GetInt64.
                // CloseConnection makes closing the reader close the connection.
                IfxDataReader closing = cmd.ExecuteReader(CommandBehavior.CloseConnection);
                Assert.True(closing.Read());
                Assert.Equal(7000000000L, closing.GetInt64(0));
                byte[] bytes = new byte[5];
                // GetBytes on the text column copies its five characters, which decode as ASCII
                // back to "seven".
                Assert.Equal(5L, closing.GetBytes(1, 0, bytes, 0, 5));
                Assert.Equal("seven", System.Text.Encoding.ASCII.GetString(bytes));
                // The command is disposed before the reader is closed, and closing the reader
                // still closes the connection.
                cmd.Dispose();
                closing.Close();
                Assert.Equal(ConnectionState.Closed, conn.State);
            }
        }

        [Fact]
        public void TransactionWithoutALevelTakesTheServerDefaultAndRollsBack()
        {
            using (IfxConnection conn = Open("ifxtx"))
            {
                IfxCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE LEDGER (ID INTEGER)";
                cmd.ExecuteNonQuery();
                IfxTransaction tx = conn.BeginTransaction();
                // Without an isolation level argument, BeginTransaction reports ReadUncommitted.
                Assert.Equal(IsolationLevel.ReadUncommitted, tx.IsolationLevel);
                IfxCommand insert = conn.CreateCommand();
                insert.Transaction = tx;
                insert.CommandText = "INSERT INTO LEDGER VALUES (1)";
                insert.ExecuteNonQuery();
                tx.Rollback();
                cmd.CommandText = "SELECT COUNT(*) FROM LEDGER";
                // The rollback undoes the insert, so the count read through cmd, which has no
                // transaction, is 0.
                Assert.Equal(0, Convert.ToInt32(cmd.ExecuteScalar()));
            }
        }

        [Fact]
        public void ServerErrorIsAnIfxExceptionAndTheConnectionStaysOpen()
        {
            using (IfxConnection conn = Open("ifxerrors"))
            {
                IfxCommand cmd = conn.CreateCommand();
                cmd.CommandText = "SELECT * FROM MISSING";
                IfxException ex = Assert.Throws<IfxException>(() => cmd.ExecuteReader());
                // The exception message carries the server's text for the missing table.
                Assert.Contains("no such table", ex.Message);
                Assert.Equal(ConnectionState.Open, conn.State);
            }
        }

        [Fact]
        public void DatabaseAndDataSourceNameTheAccount()
        {
            using (IfxConnection conn = Open("ifxname"))
            {
                // Database and DataSource both report the database name given in the connection
                // string.
                Assert.Equal("ifxname", conn.Database);
                Assert.Equal("ifxname", conn.DataSource);
            }
        }

        [Fact]
        public void AConnectionWithoutPoolingOpensAgain()
        {
            // With Pooling=false, Close really ends the session, so the second Open has to
            // reconnect.
            using (IfxConnection conn = new IfxConnection("Server=127.0.0.1:" + _server.Port + ";Database=ifxpool;UID=" +
                U2ServerFixture.User + ";PWD=" + U2ServerFixture.Password + ";ServerType=UNIVERSE;Pooling=false"))
            {
                conn.Open();
                conn.Close();
                conn.Open();
                Assert.Equal(ConnectionState.Open, conn.State);
            }
        }

        [Fact]
        public void ConnectionsWhoseServerHasGoneAreClosedOrCollectedAndTheProcessEndsNormally()
        {
            // The test host drops an exception that a finalizer throws, so the connections live in a child process,
            // which such an exception ends with exit code 255: one is closed, the other only collected.
            U2ServerFixture server = new U2ServerFixture();
            // The script opens two connections and prints the first one's state, then waits on
            // standard input. After that it closes one connection and leaves the other to the
            // collector, forcing a collection and pending finalizers.
            string script = Path.GetTempFileName();
            File.WriteAllText(script, "using IBM.Data.Prireria;\nstring cs = \"Server=127.0.0.1:" + server.Port + ";Database=ifxgone;UID=" + U2ServerFixture.User +
                ";PWD=" + U2ServerFixture.Password + ";ServerType=UNIVERSE;Pooling=false\";\nvar conn = new IfxConnection(cs); var left = new IfxConnection(cs);\n" +
                "conn.Open(); left.Open(); print(conn.State); var line = Console.ReadLine();\n" +
                "try { conn.Close(); } catch (IfxException) { print(\"error\"); }\nprint(conn.State); conn = left = null; GC.Collect(); GC.WaitForPendingFinalizers();");
            // The script runs under the csharp command, with System.Data and the provider assembly
            // referenced by path.
            ProcessStartInfo start = new ProcessStartInfo("csharp", "-r:System.Data.dll \"-r:" + typeof(IfxConnection).Assembly.Location + "\" \"" + script + "\"")
                { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true };
            using (Process child = Process.Start(start))
            {
                // Once "Open" is printed the server is disposed. Closing the child's input then
                // ends its ReadLine so the script continues.
                Assert.Equal("Open", child.StandardOutput.ReadLine());
                server.Dispose();
                child.StandardInput.Close();
                string output = child.StandardOutput.ReadToEnd();
                child.WaitForExit();
                File.Delete(script);
                // The expected output is "error" from the failing Close, then "Closed", then exit
                // code 0. Exit code 0 shows that no finalizer exception ended the process.
                Assert.Equal("error\nClosed\nexit 0", output + "exit " + child.ExitCode);
            }
        }

        [Fact]
        public void AConnectionWithATransactionAndAReaderWhoseServerHasGoneIsClosedAndOpensAgain()
        {
            // gone is disposed mid-test, and back is the server the connection reopens against
            // afterwards.
            U2ServerFixture gone = new U2ServerFixture(), back = new U2ServerFixture();
            string rest = ";Database=ifxbusy;UID=" + U2ServerFixture.User + ";PWD=" + U2ServerFixture.Password + ";ServerType=UNIVERSE;Pooling=false";
            IfxConnection conn = new IfxConnection("Server=127.0.0.1:" + gone.Port + rest);
            int closings = 0;
            // The handler counts only transitions into Closed, so the assert below can require
            // exactly one.
            conn.StateChange += (sender, e) => closings += e.CurrentState == ConnectionState.Closed ? 1 : 0;
            conn.Open();
            IfxCommand cmd = conn.CreateCommand();
            cmd.CommandText = "CREATE TABLE LOTS (N INTEGER)";
            cmd.ExecuteNonQuery();
            cmd.Transaction = conn.BeginTransaction();
            cmd.CommandText = "SELECT N FROM LOTS";
            IfxDataReader reader = cmd.ExecuteReader();
            gone.Dispose();
            // Close throws because the server is gone. Even so, the state becomes Closed with a
            // single Closed event, and the open reader is closed.
            Assert.Throws<IfxException>(() => conn.Close());
            Assert.Equal("Closed 1 True", conn.State + " " + closings + " " + reader.IsClosed);
            // Changing the connection string on the closed connection points it at the second
            // server, which it opens and closes normally.
            conn.ConnectionString = "Server=127.0.0.1:" + back.Port + rest;
            conn.Open();
            conn.Close();
            back.Dispose();
        }

        [Fact]
        public void CommandBuilderOnUniDataUpdatesARowWithTwoNullableColumns()
        {
            using (IfxConnection conn = Open("ifxnullables", "UNIDATA"))
            {
                IfxCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE TOOLS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20), SIZE VARCHAR(5))";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO TOOLS VALUES (1, 'saw', 'M')";
                cmd.ExecuteNonQuery();
                using (IfxDataAdapter adapter = new IfxDataAdapter("SELECT ID, NAME, SIZE FROM TOOLS", conn))
                using (IfxCommandBuilder builder = new IfxCommandBuilder(adapter))
                {
                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    // Only SIZE changes. NAME and SIZE are both nullable, and Update must still
                    // report one row changed.
                    table.Rows[0]["SIZE"] = "XL";
                    Assert.Equal(1, adapter.Update(table));
                }
                cmd.CommandText = "SELECT SIZE FROM TOOLS";
                Assert.Equal("XL", cmd.ExecuteScalar());
            }
        }

        [Fact]
        public void GetSchemaOnUniVerseListsProceduresAndTablePrivileges()
        {
            using (IfxConnection conn = Open("ifxprivs"))
            {
                IfxCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE BINS (ID INTEGER)";
                cmd.ExecuteNonQuery();
                Assert.Empty(conn.GetSchema("Procedures").Rows);
                // Both the Procedures collection and the parameters restricted to BINSUB come back
                // empty.
                Assert.Empty(conn.GetSchema("ProcedureParameters", new[] { null, "ifxprivs", "BINSUB" }).Rows);
                DataRow privilege = conn.GetSchema("TablePrivileges", new[] { null, "ifxprivs", "BINS" }).Rows.Cast<DataRow>().Single();
                // The row's fields are joined into one string: schema ifxprivs, table BINS,
                // privilege ALL, and the fixture user as grantee.
                Assert.Equal("ifxprivs.BINS: ALL to " + U2ServerFixture.User, privilege["TABLE_SCHEM"] + "." + privilege["TABLE_NAME"] + ": " + privilege["PRIVILEGE"] + " to " + privilege["GRANTEE"]);
            }
        }

        [Theory]
        [InlineData("UNIVERSE")]
        [InlineData("UNIDATA")]
        public void CommandBuilderUpdatesAndGetSchemaReadsTheCatalog(string serverType)
        {
            // The database name carries the server type, so the two theory cases work in separate
            // databases.
            using (IfxConnection conn = Open("ifxbuild" + serverType, serverType))
            {
                IfxCommand cmd = conn.CreateCommand();
                cmd.CommandText = "CREATE TABLE PARTS (ID INTEGER PRIMARY KEY, NAME VARCHAR(20))";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO PARTS VALUES (1, 'bolt'), (2, 'nut')";
                cmd.ExecuteNonQuery();
                using (IfxDataAdapter adapter = new IfxDataAdapter("SELECT ID, NAME FROM PARTS", conn))
                using (IfxCommandBuilder builder = new IfxCommandBuilder(adapter))
                {
                    DataTable table = new DataTable();
                    adapter.Fill(table);
                    table.Rows[0]["NAME"] = "screw";
                    table.Rows[1].Delete();
                    table.Rows.Add(3, "washer");
                    // 3 counts one modified row, one deleted row and one added row.
                    Assert.Equal(3, adapter.Update(table));
                }
                cmd.CommandText = "SELECT NAME FROM PARTS ORDER BY ID";
                using (IfxDataReader reader = cmd.ExecuteReader())
                {
                    Assert.True(reader.HasRows);
                    Assert.True(reader.Read());
                    Assert.Equal("screw", reader.GetString(0));
                    Assert.True(reader.Read());
                    Assert.Equal("washer", reader.GetString(0));
                    // Array elements are evaluated in order, so Read runs first and returns false,
                    // and HasRows still reports true afterwards.
                    Assert.Equal(new[] { false, true }, new[] { reader.Read(), reader.HasRows });
                }
                DataTable tables = conn.GetSchema("Tables");
                Assert.Equal("PARTS", tables.Select("TABLE_TYPE = 'TABLE'")[0]["TABLE_NAME"]);
                DataTable columns = conn.GetSchema("Columns", new[] { null, null, "PARTS" });
                Assert.Equal("NAME", columns.Rows[1]["COLUMN_NAME"]);
                Assert.Equal("INTEGER", columns.Rows[0]["DATA_TYPE_NAME"]);
                // PrimaryKeys is called without restrictions, and its first row is the ID column
                // of PARTS.
                Assert.Equal("ID", conn.GetSchema("PrimaryKeys").Rows[0]["COLUMN_NAME"]);
            }
        }

        [Fact]
        public void ATransactionLeftToTheCollectorIsRolledBackWhenTheConnectionCloses()
        {
            // A crash in the rollback would end the test host, so the job runs in a child process.
            string script = Path.GetTempFileName();
            // The script creates DROPS, inserts one row inside a transaction, and then drops the
            // command's reference to that transaction. It forces a collection before closing, then
            // reopens and prints the row count.
            File.WriteAllText(script, "using IBM.Data.Prireria;\nvar conn = new IfxConnection(\"Server=127.0.0.1:" + _server.Port + ";Database=ifxdropped;UID=" +
                U2ServerFixture.User + ";PWD=" + U2ServerFixture.Password + ";ServerType=UNIVERSE;Pooling=false\"); conn.Open();\n" +
                "var cmd = conn.CreateCommand(); cmd.CommandText = \"CREATE TABLE DROPS (N INTEGER)\"; int n = cmd.ExecuteNonQuery();\n" +
                "cmd.Transaction = conn.BeginTransaction(); cmd.CommandText = \"INSERT INTO DROPS VALUES (1)\"; n = cmd.ExecuteNonQuery();\n" +
                "cmd.Transaction = null; GC.Collect(); GC.WaitForPendingFinalizers(); conn.Close(); print(conn.State);\n" +
                "conn.Open(); cmd.CommandText = \"SELECT COUNT(*) FROM DROPS\"; print(cmd.ExecuteScalar()); conn.Close();");
            ProcessStartInfo start = new ProcessStartInfo("csharp", "-r:System.Data.dll \"-r:" + typeof(IfxConnection).Assembly.Location + "\" \"" + script + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true };
            using (Process child = Process.Start(start))
            {
                string output = child.StandardOutput.ReadToEnd();
                child.WaitForExit();
                File.Delete(script);
                // "Closed" then "0" with exit code 0 means the transaction left to the collector
                // was rolled back and the child process ended normally.
                Assert.Equal("Closed\n0\nexit 0", output + "exit " + child.ExitCode);
            }
        }
    }
}
