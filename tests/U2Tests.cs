/*
 * Runs the Uci client library against a loopback server process that speaks its protocol.
 * U2ServerFixture starts that process, learns its port from the first line the process prints, and
 * builds connection strings that point at it. xUnit gives the same fixture to every U2Tests test
 * and disposes it after the last one, which stops the process and deletes its data directory. Each
 * test connects under a database name of its own and creates the tables it reads. The Run and
 * Count helpers wrap the statement calls those tests share.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using IBM.Data.U2.Ucinet;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>Starts the loopback server of stubs/u2server for the U2 tests and stops it after them.</summary>
    public sealed class U2ServerFixture : IDisposable
    {
        /// <summary>
        /// These constants are passed to the server on its command line and also put into every
        /// connection string, so the login the server accepts and the one the client sends come
        /// from the same values. Only the wrong-password test overrides the password.
        /// </summary>
        public const string User = "u2user";
        public const string Password = "u2secret";
        private readonly Process _server;
        /// <summary>
        /// A fresh directory under the temp path, handed to the server with --data; Dispose deletes
        /// it once the process has ended.
        /// </summary>
        private readonly string _data;
        public int Port { get; }

        public U2ServerFixture()
        {
            // The GUID in N format is 32 hex digits without dashes, so every fixture instance gets
            // a directory name that no other run shares.
            _data = Path.Combine(Path.GetTempPath(), "u2server-" + Guid.NewGuid().ToString("N"));
            // Both paths are quoted so that spaces in them survive as single arguments. Standard
            // input is redirected only so that Dispose can close it, and standard output carries
            // the port line read below.
            ProcessStartInfo start = new ProcessStartInfo("python3",
                "\"" + FindScript() + "\" --data \"" + _data + "\" --user " + User + " --password " + Password)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            _server = Process.Start(start);
            // ReadLine blocks until the server prints its first line. If the process exits before
            // printing anything, ReadLine returns null and the constructor throws with that line
            // in the message.
            string line = _server.StandardOutput.ReadLine();
            if (line == null || !line.StartsWith("PORT "))
                throw new InvalidOperationException("u2server did not start: " + line);
            // The line has the form "PORT n". For "PORT 40123", Substring(5) skips the five
            // characters of "PORT " and leaves "40123", which becomes Port.
            Port = int.Parse(line.Substring(5));
        }

        public string ConnectionString(string database, string pwd = Password)
        {
            return "servertype=UNIVERSE;hostname=127.0.0.1;Port=" + Port + ";uid=" + User + ";pwd=" + pwd + ";database=" + database;
        }

        /// <summary>
        /// Walks upward from the application base directory, then from the current directory,
        /// checking each ancestor for stubs/u2server/u2server.py and returning the first match. It
        /// throws only when both walks reach the root without finding the script. It is internal
        /// and static because the locale test also locates its directory relative to the script.
        /// </summary>
        internal static string FindScript()
        {
            foreach (string from in new[] { AppDomain.CurrentDomain.BaseDirectory, Environment.CurrentDirectory })
            {
                for (DirectoryInfo dir = new DirectoryInfo(from); dir != null; dir = dir.Parent)
                {
                    string script = Path.Combine(dir.FullName, "stubs", "u2server", "u2server.py");
                    if (File.Exists(script))
                        return script;
                }
            }
            throw new FileNotFoundException("stubs/u2server/u2server.py not found above the test directory");
        }

        public void Dispose()
        {
            // Standard input is closed first. The process then gets up to 5000 ms to exit on its
            // own and is killed only if it has not. The data directory is removed last, after the
            // process is gone, and only if it exists.
            _server.StandardInput.Close();
            if (!_server.WaitForExit(5000))
                _server.Kill();
            _server.Dispose();
            if (Directory.Exists(_data))
                Directory.Delete(_data, true);
        }
    }

    public class U2Tests : IClassFixture<U2ServerFixture>
    {
        private readonly U2ServerFixture _server;

        public U2Tests(U2ServerFixture server)
        {
            _server = server;
        }

        /// <summary>
        /// Executes a statement that returns no rows and closes it at once. The UniData test relies
        /// on this, expecting the connection to list no statements afterwards.
        /// </summary>
        private static void Run(UciConnection conn, string sql)
        {
            UciStatement stmt = conn.CreateUciStatement();
            stmt.ExecuteDirect(sql);
            stmt.Close();
        }

        /// <summary>
        /// Reads one integer, such as a COUNT(*), from column 0 of the first row. The Assert fails
        /// the test when the query yields no row. The first argument of GetUciInt is 0 because only
        /// one Fetch is made.
        /// </summary>
        private static int Count(UciConnection conn, string sql)
        {
            UciStatement stmt = conn.CreateUciStatement();
            stmt.ExecuteDirect(sql);
            UciResult result = stmt.CreateResultSet();
            Assert.True(result.Fetch());
            int count = result.GetUciInt(0, 0);
            stmt.Close();
            return count;
        }

        [Fact]
        public void ConnectAndDisconnect()
        {
            UciEnv env = new UciEnv();
            UciConnection conn = env.CreateConnection(_server.ConnectionString("connect"));
            Assert.True(conn.IsConnected);
            Assert.Equal("connect", conn.AccountName);
            conn.DisconnectServer();
            Assert.False(conn.IsConnected);
            env.Close();
        }

        [Fact]
        public void CreateTableAndInsertRows()
        {
            UciEnv env = new UciEnv();
            UciConnection conn = env.CreateConnection(_server.ConnectionString("insert"));
            // One row goes in with literal values and a second through a prepared statement. The
            // counts at the end are therefore 2 in all, and 1 for the row with ID 2 and NAME two.
            Run(conn, "CREATE TABLE ITEMS (ID INTEGER, NAME VARCHAR(20))");
            UciStatement direct = conn.CreateUciStatement();
            direct.ExecuteDirect("INSERT INTO ITEMS VALUES (1, 'one')");
            Assert.Equal(1, direct.RecordsAffected);
            direct.Close();

            const string insert = "INSERT INTO ITEMS VALUES (?, ?)";
            UciStatement prepared = conn.CreateUciStatement();
            prepared.Prepare(insert);
            // Placeholders are found by 1-based position. The two ? marks in the text give a Count
            // of 2, and positions 1 and 2 receive the ID and NAME values before the statement
            // runs.
            UciParamCollection placeholders = prepared.GetUciParameterCollection();
            Assert.Equal(2, placeholders.Count);
            placeholders.FindUciParameter(1).ParamValue = 2;
            placeholders.FindUciParameter(2).ParamValue = "two";
            // The prepared statement is run with ExecuteDirect on the same text. The values set on
            // its parameter collection are what the second count below finds in the table.
            prepared.ExecuteDirect(insert);
            Assert.Equal(1, prepared.RecordsAffected);
            prepared.Close();

            Assert.Equal(2, Count(conn, "SELECT COUNT(*) FROM ITEMS"));
            Assert.Equal(1, Count(conn, "SELECT COUNT(*) FROM ITEMS WHERE ID = 2 AND NAME = 'two'"));
            env.Close();
        }

        [Fact]
        public void SelectAndFetchWithTypedGetters()
        {
            UciEnv env = new UciEnv();
            UciConnection conn = env.CreateConnection(_server.ConnectionString("select"));
            Run(conn, "CREATE TABLE ORDERS (ID INTEGER, CUSTOMER VARCHAR(30), PRICE DOUBLE, TOTAL DECIMAL(10,2), DAY DATE)");
            Run(conn, "INSERT INTO ORDERS VALUES (1, 'Ada', 2.5, 10.25, '2024-03-05')");
            Run(conn, "INSERT INTO ORDERS VALUES (2, NULL, 4.75, 3.10, '2024-12-31')");

            UciStatement stmt = conn.CreateUciStatement();
            stmt.ExecuteDirect("SELECT ID, CUSTOMER, PRICE, TOTAL, DAY FROM ORDERS ORDER BY ID");
            UciResult result = stmt.CreateResultSet();
            // Metadata is checked before any Fetch: there are five columns, indexed from 0, so
            // index 1 is CUSTOMER and index 0 is the INTEGER column ID.
            Assert.Equal(5, result.FieldCount);
            Assert.Equal("CUSTOMER", result.GetName(1));
            Assert.Equal("INTEGER", result.GetDataTypeName(0));

            Assert.True(result.Fetch());
            bool isNull;
            // In these getters the first argument tracks the fetched row (0 after the first Fetch,
            // 1 after the second), and the second argument is the column index. The DECIMAL(10,2)
            // value comes back as 10.25m, and the DATE text comes back as a DateTime with no time
            // part.
            Assert.Equal(1, result.GetUciInt(0, 0));
            Assert.Equal("Ada", result.GetUciString(0, 1, out isNull));
            Assert.False(isNull);
            Assert.Equal(2.5, result.GetUciDouble(0, 2));
            Assert.Equal(10.25m, result.GetUciDecimal(0, 3));
            Assert.Equal(new DateTime(2024, 3, 5), result.GetUciDateTime(0, 4));

            Assert.True(result.Fetch());
            Assert.Equal(2, result.GetUciInt(1, 0));
            // The second row's CUSTOMER was inserted as NULL, so only the out flag is checked and
            // the returned string is ignored. The third Fetch then returns false because ORDERS
            // holds two rows.
            result.GetUciString(1, 1, out isNull);
            Assert.True(isNull);
            Assert.Equal(4.75, result.GetUciDouble(1, 2));
            Assert.Equal(new DateTime(2024, 12, 31), result.GetUciDateTime(1, 4));

            Assert.False(result.Fetch());
            stmt.Close();
            env.Close();
        }

        [Fact]
        public void TransactionCommittedAndRolledBack()
        {
            UciEnv env = new UciEnv();
            UciConnection conn = env.CreateConnection(_server.ConnectionString("transact"));
            Run(conn, "CREATE TABLE LEDGER (ID INTEGER)");

            // The first transaction wraps the insert of ID 1 and commits it. The second, at
            // ReadCommitted, sees its own uncommitted row (count 2); after Rollback only the
            // committed row is left (count 1).
            UciTransaction kept = new UciTransaction(conn);
            conn.CreateUciStatement().ExecuteDirect("INSERT INTO LEDGER VALUES (1)");
            kept.Commit();

            UciTransaction undone = new UciTransaction(conn, IsolationLevel.ReadCommitted);
            Run(conn, "INSERT INTO LEDGER VALUES (2)");
            Assert.Equal(2, Count(conn, "SELECT COUNT(*) FROM LEDGER"));
            undone.Rollback();

            Assert.Equal(1, Count(conn, "SELECT COUNT(*) FROM LEDGER"));
            env.Close();
        }

        [Fact]
        public void ServerErrorCarriesItsMessageAndMappedSqlState()
        {
            UciEnv env = new UciEnv();
            UciConnection conn = env.CreateConnection(_server.ConnectionString("errors"));
            UciStatement stmt = conn.CreateUciStatement();
            // Selecting from a table that was never created makes ExecuteDirect throw. The message
            // must contain both the server's own text and the mapped SQLSTATE.
            UciException ex = Assert.Throws<UciException>(() => stmt.ExecuteDirect("SELECT * FROM MISSING"));
            Assert.Contains("no such table", ex.Message);
            Assert.Contains("SQLSTATE:S0002", ex.Message);
            stmt.Close();
            env.Close();
        }

        [Fact]
        public void WrongPasswordIsAUciException()
        {
            UciEnv env = new UciEnv();
            // The wrong password fails inside CreateConnection itself, so no connection object
            // exists and only the environment needs closing.
            UciException ex = Assert.Throws<UciException>(() => env.CreateConnection(_server.ConnectionString("connect", "wrong")));
            Assert.Contains("Login failed", ex.Message);
            env.Close();
        }

        [Fact]
        public void PrimaryKeysComeFromTheCatalog()
        {
            UciEnv env = new UciEnv();
            UciConnection conn = env.CreateConnection(_server.ConnectionString("keys"));
            // The key lists C before A, so C has KEY_SEQ 1 and A has KEY_SEQ 2. Expecting A in row
            // 1 means the rows follow key order rather than column order; KEY_SEQ is expected as a
            // short.
            Run(conn, "CREATE TABLE PAIRS (A INTEGER, B VARCHAR(5), C INTEGER, PRIMARY KEY (C, A))");
            DataTable keys = conn.GetPrimaryKeyDataTable("PAIRS");
            Assert.Equal(2, keys.Rows.Count);
            Assert.Equal("A", keys.Rows[1]["COLUMN_NAME"]);
            Assert.Equal((short)2, keys.Rows[1]["KEY_SEQ"]);
            env.Close();
        }

        [Fact]
        public void EnumerateU2DBsListsTheAccountsUnderALatin1Locale()
        {
            // The client splits the list on one-byte marks decoded in the default code page, single-byte
            // on its host: it runs in a child process under the Latin-1 locale that the build makes (README).
            string locale = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(U2ServerFixture.FindScript()), "..", "..", "bin", "locale"));
            // Fails, with the path in the message, when the build has not produced the locale
            // directory under bin two levels above the script's directory.
            Assert.True(Directory.Exists(Path.Combine(locale, "en_US.ISO-8859-1")), "no " + locale + "/en_US.ISO-8859-1: made by the build (stubs/u2server/locale.targets)");
            string script = Path.GetTempFileName();
            // Writes a one-statement script that calls EnumerateU2DBs with host, port, user and
            // password as string literals, then prints the DatabaseName of each row on its own
            // line.
            File.WriteAllText(script, "foreach (System.Data.DataRow r in IBM.Data.U2.Ucinet.UciEnv.EnumerateU2DBs(\"127.0.0.1\", \"" + _server.Port +
                "\", \"" + U2ServerFixture.User + "\", \"" + U2ServerFixture.Password + "\").Rows) print(r[\"DatabaseName\"]);");
            // The csharp runner gets System.Data and the client assembly (by its loaded location)
            // as references. LOCPATH points the C library at the built locale directory, and
            // LC_ALL selects the Latin-1 locale inside it.
            ProcessStartInfo start = new ProcessStartInfo("csharp", "-r:System.Data.dll \"-r:" + typeof(UciEnv).Assembly.Location + "\" \"" + script + "\"")
                { UseShellExecute = false, RedirectStandardOutput = true };
            start.EnvironmentVariables["LOCPATH"] = locale;
            start.EnvironmentVariables["LC_ALL"] = "en_US.ISO-8859-1";
            using (Process child = Process.Start(start))
            {
                // Standard output is read to the end before WaitForExit, so the child cannot block
                // on a full pipe. Splitting on newline gives one entry per printed name, and the
                // assertion message lists them all when uv or demo is missing.
                string[] names = child.StandardOutput.ReadToEnd().Split('\n');
                child.WaitForExit();
                File.Delete(script);
                Assert.True(names.Contains("uv") && names.Contains("demo"), string.Join("\n", names));
            }
        }

        [Fact]
        public void OnUniDataTheKeysOfATableMadeAfterConnectingAreFound()
        {
            UciEnv env = new UciEnv();
            // The same server is reached as UniData by swapping the server type in the connection
            // string. The table is created after connecting, and the key lookup must still find
            // its single column, ID.
            UciConnection conn = env.CreateConnection(_server.ConnectionString("udempty").Replace("UNIVERSE", "UNIDATA"));
            Run(conn, "CREATE TABLE LATE (ID INTEGER PRIMARY KEY)");
            Assert.Empty(conn.GetUciStatements());
            Assert.Equal("ID", Assert.Single(conn.GetPrimaryKeyDataTable("LATE").Rows.Cast<DataRow>())["COLUMN_NAME"]);
            env.Close();
        }

        [Fact]
        public void AResultGivesThePrimaryKeyOfItsTable()
        {
            UciEnv env = new UciEnv();
            // The table is created on one connection and queried on a second one to the same
            // account. The key is requested through the result rather than the connection, and K
            // is found even though it is the second column selected.
            Run(env.CreateConnection(_server.ConnectionString("resultkeys")), "CREATE TABLE CODES (K INTEGER PRIMARY KEY, V VARCHAR(5))");
            UciStatement stmt = env.CreateConnection(_server.ConnectionString("resultkeys")).CreateUciStatement();
            stmt.ExecuteDirect("SELECT V, K FROM CODES");
            Assert.Equal("K", Assert.Single(stmt.CreateResultSet().GetPrimaryKey(0).Rows.Cast<DataRow>())["COLUMN_NAME"]);
            env.Close();
        }
    }
}
