/*
 * Runs the DB2 provider's public classes end to end. Each test instance builds a database file
 * under the temp folder, named with a new GUID. The constructor opens one shared connection to
 * that file and creates the fruit table, and Dispose closes the connection and deletes the file,
 * so xUnit's new instance per test gives every test its own empty database. The helpers Run,
 * Scalar, Ids and Lines bind positional values as parameters named p0, p1 and so on, and return
 * the affected-row count, the first value or a space-joined first column. The tests check reader
 * typing, transactions, adapters, bulk copy, LOBs, XML, scrollable result sets, procedures, schema
 * collections and the SQL states of errors.
 */
using System;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using System.Xml.XPath;
using IBM.Data.DB2;
using IBM.Data.DB2Types;
using Xunit;

// The DB2 family's jobs through its public classes, against the call-level library stand-in
// (stubs/cli, SQLite underneath): each test opens its own database file.
public class DB2Tests : IDisposable
{
    /// <summary>
    /// The GUID keeps repeated or parallel runs off each other's file. The constructor opens this
    /// path and Dispose deletes it, so both must use the same field.
    /// </summary>
    readonly string file = Path.Combine(Path.GetTempPath(), "db2tests-" + Guid.NewGuid().ToString("N") + ".db");
    readonly DB2Connection conn;

    public DB2Tests()
    {
        // Database= takes a file path that doesn't exist yet, and Open succeeds on it, since the
        // CREATE TABLE right after needs an open connection to a fresh file.
        conn = new DB2Connection("Database=" + file);
        conn.Open();
        // Every test starts from this four-column table. The primary key on id is what the
        // key-info, FillSchema, keyset and command-builder tests rely on, and stock is BIGINT so
        // values past Int32 can be stored.
        Run("CREATE TABLE fruit (id INTEGER PRIMARY KEY, name VARCHAR(20), price DOUBLE, stock BIGINT)");
    }

    public void Dispose()
    {
        // The connection is disposed before File.Delete, so the delete doesn't run while the
        // connection still has the file open.
        conn.Dispose();
        File.Delete(file);
    }

    /// <summary>
    /// Adds one parameter per value, in order, and returns ExecuteNonQuery's count of affected
    /// rows. The ? markers take the values by position, so the order of the values must follow the
    /// order of the markers.
    /// </summary>
    int Run(string sql, params object[] values)
    {
        using (DB2Command cmd = new DB2Command(sql, conn))
        {
            foreach (object value in values)
                cmd.Parameters.Add(new DB2Parameter("p" + cmd.Parameters.Count, value));
            return cmd.ExecuteNonQuery();
        }
    }

    [Fact]
    public void OpenAndClose()
    {
        // A second connection to the same file checks Open and Close on their own, leaving the
        // shared connection untouched.
        using (DB2Connection other = new DB2Connection("Database=" + file))
        {
            other.Open();
            Assert.Equal(ConnectionState.Open, other.State);
            other.Close();
            Assert.Equal(ConnectionState.Closed, other.State);
        }
        // The pool matches a connection string with a password by its encrypted form.
        Assert.Equal(DB2ConnPool.EncryptString("secret"), DB2ConnPool.EncryptString("secret"));
        // DecryptString must give back the exact plain text from EncryptString's output.
        Assert.Equal("secret", DB2ConnPool.DecryptString(DB2ConnPool.EncryptString("secret")));
    }

    [Fact]
    public void OpenOfADatabaseThatCannotBeOpenedThrowsDB2Exception()
    {
        // The file sits in a folder that doesn't exist (the test file's name plus .missing), so it
        // can't be created and Open must fail.
        using (DB2Connection other = new DB2Connection("Database=" + Path.Combine(file + ".missing", "x.db")))
        {
            DB2Exception e = Assert.Throws<DB2Exception>(() => other.Open());
            // The failure carries SQL state 08001 in its first error, and the connection stays
            // Closed rather than half open.
            Assert.Equal("08001", e.Errors[0].SQLState);
            Assert.Equal(ConnectionState.Closed, other.State);
        }
    }

    [Fact]
    public void ExecuteNonQueryWithParametersReturnsRowsAffected()
    {
        // Each single-row INSERT reports 1 affected row.
        Assert.Equal(1, Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 1, "apple", 0.5, 10L));
        Assert.Equal(1, Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 2, "pear", 0.75, 20L));
        // Both rows have a price above 0.1, so stock changes in 2 rows: 10 becomes 15 and 20
        // becomes 25.
        Assert.Equal(2, Run("UPDATE fruit SET stock = stock + ? WHERE price > ?", 5L, 0.1));
        // No row is named plum, so the DELETE reports 0.
        Assert.Equal(0, Run("DELETE FROM fruit WHERE name = ?", "plum"));
    }

    [Fact]
    public void AFailingStatementThrowsDB2ExceptionAndTheConnectionGoesOn()
    {
        Run("INSERT INTO fruit (id) VALUES (1)");
        // Inserting id 1 a second time breaks the primary key and raises 23505.
        DB2Exception e = Assert.Throws<DB2Exception>(() => Run("INSERT INTO fruit (id) VALUES (1)"));
        Assert.Equal("23505", e.Errors[0].SQLState);
        // The next insert, with id 2, still succeeds on the same connection, so the failed
        // statement didn't leave the connection unusable.
        Assert.Equal(1, Run("INSERT INTO fruit (id) VALUES (2)"));
    }

    [Fact]
    public void APreparedCommandRunsAgainWithNewValues()
    {
        using (DB2Command cmd = new DB2Command("INSERT INTO fruit (id, name) VALUES (?, ?)", conn))
        {
            // Parameters are typed and sized before Prepare. The values set after it are read at
            // each ExecuteNonQuery, so one prepared statement inserts two different rows.
            DB2Parameter id = cmd.Parameters.Add("id", DB2Type.Integer);
            DB2Parameter name = cmd.Parameters.Add("name", DB2Type.VarChar, 20);
            cmd.Prepare();
            id.Value = 1;
            name.Value = "apple";
            Assert.Equal(1, cmd.ExecuteNonQuery());
            id.Value = 2;
            name.Value = "pear";
            Assert.Equal(1, cmd.ExecuteNonQuery());
        }
        // ExecuteScalar returns the VARCHAR as a string, so it compares directly with pear.
        using (DB2Command cmd = new DB2Command("SELECT name FROM fruit WHERE id = 2", conn))
            Assert.Equal("pear", cmd.ExecuteScalar());
    }

    [Fact]
    public void ExecuteReaderReadsTypedValuesAndDescribesItsColumns()
    {
        // Row 1 fills every column, with a non-ASCII name and a stock of 5000000000, past
        // Int32.MaxValue, so GetString and GetInt64 must carry both unchanged. Row 2 below leaves
        // name, price and stock null.
        Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 1, "äpfel", 1.25, 5000000000L);
        Run("INSERT INTO fruit (id) VALUES (?)", 2);
        using (DB2Command cmd = new DB2Command("SELECT id, name, price, stock FROM fruit ORDER BY id", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.Equal(4, reader.FieldCount);
            // The name's case isn't fixed by this check, hence ToUpperInvariant.
            Assert.Equal("NAME", reader.GetName(1).ToUpperInvariant());
            Assert.True(reader.Read());
            Assert.Equal(1, reader.GetInt32(0));
            Assert.Equal("äpfel", reader.GetString(1));
            Assert.Equal(1.25, reader.GetDouble(2));
            Assert.Equal(5000000000L, reader.GetInt64(3));
            Assert.True(reader.Read());
            // IsDBNull and GetValue both see the nulls of row 2: true for the name, DBNull.Value
            // for the price.
            Assert.True(reader.IsDBNull(1));
            Assert.Equal(DBNull.Value, reader.GetValue(2));
            Assert.False(reader.Read());
            // After the last row, ReadAsync and NextResultAsync given an already cancelled token
            // must return a cancelled task.
            Assert.True(reader.ReadAsync(new System.Threading.CancellationToken(true)).IsCanceled);
            Assert.True(reader.NextResultAsync(new System.Threading.CancellationToken(true)).IsCanceled);

            // The schema table has one row per column. DataType follows the SQL type (INTEGER int,
            // VARCHAR string, DOUBLE double, BIGINT long), and the name's ColumnSize is its
            // declared 20.
            DataTable schema = reader.GetSchemaTable();
            Assert.Equal(4, schema.Rows.Count);
            Assert.Equal(typeof(int), schema.Rows[0]["DataType"]);
            Assert.Equal(typeof(string), schema.Rows[1]["DataType"]);
            Assert.Equal(typeof(double), schema.Rows[2]["DataType"]);
            Assert.Equal(typeof(long), schema.Rows[3]["DataType"]);
            Assert.Equal(20, schema.Rows[1]["ColumnSize"]);
        }
        // CHAR(5) and GRAPHIC(3) both read as strings with their declared lengths.
        Run("CREATE TABLE tug (hp CHAR(5), g GRAPHIC(3))");
        Run("INSERT INTO tug VALUES ('ab', 'xy')");
        using (DB2Command cmd = new DB2Command("SELECT hp, g FROM tug", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            // 'ab' stored in a CHAR(5) reads back as ab, with no trailing blanks. The type names
            // CHAR and GRAPHIC and the sizes 5 and 3 come from the reader and from its schema
            // table.
            Assert.Equal(new object[] { "ab", "xy", "CHAR", "GRAPHIC", typeof(string), 5, 3 }, new[] { reader.GetValue(0), reader.GetValue(1),
                reader.GetDataTypeName(0), reader.GetDataTypeName(1), reader.GetFieldType(0), reader.GetSchemaTable().Rows[0]["ColumnSize"], reader.GetSchemaTable().Rows[1]["ColumnSize"] });
        }
        // The Columns collection takes restrictions in the order catalog, schema, table, and
        // reports the same type names and sizes as the reader.
        Assert.Equal(new[] { "CHAR 5", "GRAPHIC 3" }, conn.GetSchema("Columns", new[] { null, null, "tug" }).Rows.Cast<DataRow>().Select(r => r["DATA_TYPE_NAME"] + " " + r["COLUMN_SIZE"]));
    }

    [Fact]
    public void DatesTimesAndDecimalsGoInAndComeBackAsTheirTypes()
    {
        // Four temporal and exact types. DECIMAL(9,2) leaves seven digits before the point, which
        // is enough for -1234567.89.
        Run("CREATE TABLE sale (day DATE, at TIME, stamp TIMESTAMP, amount DECIMAL(9,2))");
        DateTime day = new DateTime(2024, 2, 29), stamp = new DateTime(2024, 2, 29, 13, 45, 30, 250);
        // The date and time go in as DB2Date and DB2Time. The timestamp is a plain DateTime with
        // 250 milliseconds, so the round trip must keep fractional seconds.
        Run("INSERT INTO sale VALUES (?, ?, ?, ?)", new DB2Date(day), new DB2Time(new TimeSpan(13, 45, 30)), stamp, -1234567.89m);
        using (DB2Command cmd = new DB2Command("SELECT day, at, stamp, amount FROM sale", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            // GetDateTime and the DB2-typed getters must agree on each column, milliseconds
            // included.
            Assert.Equal(day, reader.GetDateTime(0));
            Assert.Equal(day, reader.GetDB2Date(0).Value);
            Assert.Equal(new TimeSpan(13, 45, 30), reader.GetDB2Time(1).Value);
            Assert.Equal(stamp, reader.GetDateTime(2));
            Assert.Equal(stamp, reader.GetDB2TimeStamp(2).Value);
            Assert.Equal(-1234567.89m, reader.GetDecimal(3));
            Assert.Equal(-1234567.89m, reader.GetDB2Decimal(3).Value);
            // A DATE column reports DateTime as its field type, and DECIMAL reports decimal in the
            // schema table.
            Assert.Equal(typeof(DateTime), reader.GetFieldType(0));
            Assert.Equal(typeof(decimal), reader.GetSchemaTable().Rows[3]["DataType"]);
        }
        // A DateTime with a time part sent to the DATE column keeps only its date, and sent to the
        // TIME column keeps only 14:05:09. The next UPDATE's WHERE matches exactly that.
        Run("INSERT INTO sale (day, at) VALUES (?, ?)", new DateTime(2030, 6, 15, 14, 5, 9), new DateTime(2030, 6, 15, 14, 5, 9));
        // The DateTime at midnight compares equal to the stored date, and the row's time becomes
        // 08:00:00.
        Assert.Equal(1, Run("UPDATE sale SET at = ? WHERE day = ? AND at = '14:05:09'", new DateTime(2030, 1, 1, 8, 0, 0), new DateTime(2030, 6, 15)));
        // BETWEEN with equal bounds matches the first row and the IN list matches the second, so
        // two rows change.
        Assert.Equal(2, Run("UPDATE sale SET amount = 1 WHERE day BETWEEN ? AND ? OR day IN (?, ?)", day, day, new DateTime(2030, 6, 15), stamp));
        // Deletes the row whose time the earlier UPDATE set to 08:00:00, leaving only the first
        // row.
        Assert.Equal(1, Run("DELETE FROM sale WHERE day = '2030-06-15' AND at = '08:00:00'"));
        Run("INSERT INTO sale (stamp) VALUES ('2024-02-29-08.00.00')");             // as the server writes a timestamp
        // The first row and the row just inserted share a day, so DATE(stamp) matches both: 2
        // rows.
        Assert.Equal(2, Run("UPDATE sale SET amount = 2 WHERE DATE(stamp) = ?", day));
        // Only the first row's time, 13:45:30, matches TIME(stamp) against the stamp parameter, so
        // the 08:00 row stays.
        Assert.Equal(1, Run("DELETE FROM sale WHERE DATE(stamp) = ? AND ? = CAST(stamp AS DATE) AND TIME(stamp) IN (?)", day, day, stamp));
        using (DB2Command cmd = new DB2Command("SELECT day FROM sale WHERE CAST(day AS VARCHAR(10)) = ? AND CAST(amount AS INTEGER) = ?", conn))
        {
            DB2CommandBuilder.DeriveParameters(cmd);                                   // each marker its own CAST's type
            // VarChar carries the 10 from its CAST. Integer is checked by type alone.
            Assert.Equal(new[] { "VarChar 10", "Integer" }, cmd.Parameters.Cast<DB2Parameter>().Select(p => p.DB2Type + (p.DB2Type == DB2Type.VarChar ? " " + p.Size : "")));
        }
        using (DB2Command cmd = new DB2Command("INSERT INTO sale (at) VALUES (?)", conn))
        {
            cmd.Parameters.Add("at", DB2Type.VarChar, 8).Direction = ParameterDirection.InputOutput;   // a TimeSpan sent as its text
            // The TimeSpan 9:05:03 goes as the text 09:05:03, with the leading zero, which the
            // DELETE's literal must match exactly.
            cmd.Parameters[0].Value = new TimeSpan(9, 5, 3);
            cmd.ExecuteNonQuery();
        }
        Assert.Equal(1, Run("DELETE FROM sale WHERE at = '09:05:03'"));
    }

    [Fact]
    public void ExecuteScalarReturnsTheFirstValue()
    {
        Run("INSERT INTO fruit (id, name) VALUES (?, ?)", 1, "apple");
        Run("INSERT INTO fruit (id, name) VALUES (?, ?)", 2, "pear");
        // A named @pattern marker binds by the parameter's name. Of apple and pear, only pear
        // matches p%.
        using (DB2Command cmd = new DB2Command("SELECT COUNT(*) FROM fruit WHERE name LIKE @pattern", conn))
        {
            cmd.Parameters.Add(new DB2Parameter("@pattern", "p%"));
            // Convert.ToInt64 accepts whichever integer type COUNT comes back as.
            Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar()));
        }
    }

    [Fact]
    public void ATransactionCommitsAndOneRollsBack()
    {
        using (DB2Transaction tx = conn.BeginTransaction())
        {
            using (DB2Command cmd = new DB2Command("INSERT INTO fruit (id, name) VALUES (1, 'kept')", conn, tx))
                cmd.ExecuteNonQuery();
            // The savepoint is set after id 1 goes in, so rolling back to it undoes only the id 3
            // insert.
            tx.SetSavepoint("sp1");
            using (DB2Command cmd = new DB2Command("INSERT INTO fruit (id, name) VALUES (3, 'undone')", conn, tx))
                cmd.ExecuteNonQuery();
            // The rollback names SP1 in upper case while the savepoint was set as sp1, so the
            // savepoint name is matched without regard to case.
            tx.Rollback("SP1");
            tx.Commit();
        }
        using (DB2Transaction tx = conn.BeginTransaction())
        {
            // The two extra true arguments are not checked here. The savepoint is released, then
            // the whole transaction rolls back, so id 2 is never kept.
            tx.SetSavepoint("sp2", true, true);
            using (DB2Command cmd = new DB2Command("INSERT INTO fruit (id, name) VALUES (2, 'undone')", conn, tx))
                cmd.ExecuteNonQuery();
            tx.ReleaseSavepoint("sp2");
            tx.Rollback();
        }
        // A SAVEPOINT and an INSERT run outside any transaction. The id 4 row is committed at
        // once, so the empty transaction's Rollback below leaves it in place.
        Run("SAVEPOINT sp3 ON ROLLBACK RETAIN CURSORS");
        Run("INSERT INTO fruit (id, name) VALUES (4, 'auto')");
        conn.BeginTransaction().Rollback();
        using (DB2Command cmd = new DB2Command("SELECT name FROM fruit", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            // Reads kept, then the autocommitted id 4 row, then nothing, because ids 2 and 3 were
            // rolled back.
            Assert.True(reader.Read());
            Assert.Equal("kept", reader.GetString(0));
            Assert.True(reader.Read());
            Assert.False(reader.Read());
        }
    }

    [Fact]
    public void DataAdapterFillsAndUpdatesThroughCommandBuilder()
    {
        Run("INSERT INTO fruit VALUES (1, 'apple', 0.5, 10)");
        using (DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, name, price, stock FROM fruit", conn))
        using (DB2CommandBuilder builder = new DB2CommandBuilder(adapter))
        {
            DataTable table = new DataTable();
            // Fill loads the single row. One changed price and one added row make Update report 2,
            // through the UPDATE and INSERT the builder makes from the select and its primary key.
            Assert.Equal(1, adapter.Fill(table));
            table.Rows[0]["price"] = 0.6;
            table.Rows.Add(2, "pear", 0.75, 20L);
            Assert.Equal(2, adapter.Update(table));
        }
        // 0.6 + 0.75 = 1.35, compared to six decimal places since the sum is a double.
        using (DB2Command cmd = new DB2Command("SELECT SUM(price) FROM fruit", conn))
            Assert.Equal(1.35, Convert.ToDouble(cmd.ExecuteScalar()), 6);
    }

    [Fact]
    public void GetSchemaTablesListsTheTables()
    {
        DataTable tables = conn.GetSchema("Tables");
        // A filter on TABLE_NAME must find exactly one row, and its TABLE_TYPE must be TABLE.
        DataRow row = Assert.Single(tables.Select("TABLE_NAME = 'fruit'"));
        Assert.Equal("TABLE", row["TABLE_TYPE"]);
    }

    [Fact]
    public void BulkCopyWritesTheRowsOfADataTable()
    {
        DataTable source = new DataTable();
        source.Columns.Add("id", typeof(int));
        source.Columns.Add("name", typeof(string));
        source.Columns.Add("price", typeof(double));
        source.Columns.Add("stock", typeof(long));
        source.Rows.Add(1, "apple", 0.5, 10L);
        // Row 2's null name and row 3's stock past Int32 check that the copy keeps nulls and
        // 64-bit values.
        source.Rows.Add(2, null, 0.75, 20L);
        source.Rows.Add(3, "plum", 1.25, 5000000000L);
        using (DB2BulkCopy bulk = new DB2BulkCopy(conn))
        {
            bulk.DestinationTableName = "fruit";
            // An empty array of rows writes nothing and must not throw.
            bulk.WriteToServer(new DataRow[0]);
            // With NotifyAfter at 1, the handler runs after the first row and sets Abort, which
            // makes WriteToServer throw InvalidOperationException.
            DB2RowsCopiedEventHandler stop = (sender, e) => e.Abort = true;
            bulk.NotifyAfter = 1;
            bulk.DB2RowsCopied += stop;
            Assert.Throws<InvalidOperationException>(() => bulk.WriteToServer(source));
            // The handler is removed so the second full copy runs to the end.
            bulk.DB2RowsCopied -= stop;
            Run("DELETE FROM fruit");                                                  // a copy after an aborted one copies again
            bulk.WriteToServer(source);
        }
        using (DB2Command cmd = new DB2Command("SELECT COUNT(*), COUNT(name), SUM(price), SUM(stock) FROM fruit", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            // Three rows and two non-null names. Prices sum to 0.5 + 0.75 + 1.25 = 2.5, and stock
            // to 10 + 20 + 5000000000 = 5000000030.
            Assert.Equal(3, reader.GetInt32(0));
            Assert.Equal(2, reader.GetInt32(1));
            Assert.Equal(2.5, reader.GetDouble(2));
            Assert.Equal(5000000030L, reader.GetInt64(3));
        }
    }

    [Fact]
    public void BulkCopyFromAReaderFillsTheColumnsItsMappingsName()
    {
        Run("CREATE TABLE basket (qty BIGINT, note VARCHAR(10), label VARCHAR(20))");
        // The source rows live in a second file, .src, deleted in the finally block whatever
        // happens.
        string other = file + ".src";
        try
        {
            using (DB2Connection source = new DB2Connection("Database=" + other))
            using (DB2BulkCopy bulk = new DB2BulkCopy(conn))
            {
                source.Open();
                using (DB2Command cmd = new DB2Command("CREATE TABLE fruit (id INTEGER, name VARCHAR(20), stock BIGINT)", source))
                    cmd.ExecuteNonQuery();
                // Two rows in one INSERT, with six markers bound in order from the array below.
                using (DB2Command cmd = new DB2Command("INSERT INTO fruit VALUES (?, ?, ?), (?, ?, ?)", source))
                {
                    foreach (object value in new object[] { 1, "apple", 10L, 2, "pear", 20L })
                        cmd.Parameters.Add(new DB2Parameter("p" + cmd.Parameters.Count, value));
                    cmd.ExecuteNonQuery();
                }
                bulk.DestinationTableName = "basket";
                // The mappings send name to label and stock to qty. id has no mapping and basket
                // has no id column, and note is named by no mapping.
                bulk.ColumnMappings.Add("name", "label");
                bulk.ColumnMappings.Add("stock", "qty");
                using (DB2Command cmd = new DB2Command("SELECT id, name, stock FROM fruit", source))
                using (DB2DataReader reader = cmd.ExecuteReader())
                    bulk.WriteToServer(reader);
            }
        }
        finally
        {
            File.Delete(other);
        }
        using (DB2Command cmd = new DB2Command("SELECT label, qty, note FROM basket ORDER BY qty", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            // Rows come back ordered by qty, 10 then 20. note is null because no mapping fills it.
            Assert.True(reader.Read());
            Assert.Equal("apple", reader.GetString(0));
            Assert.Equal(10L, reader.GetInt64(1));
            Assert.True(reader.IsDBNull(2));
            Assert.True(reader.Read());
            Assert.Equal("pear", reader.GetString(0));
            Assert.False(reader.Read());
        }
    }

    [Fact]
    public void LargeLobsGoInAtExecuteAndAreReadThroughLocatorsInPiecesAndWhole()
    {
        // 110000 characters (60000 of them non-ASCII) and 150000 random bytes from seed 1, so both
        // columns are far larger than any one read buffer below.
        string text = new string('\u00e9', 60000) + new string('x', 50000);
        byte[] bytes = new byte[150000];
        new Random(1).NextBytes(bytes);
        Run("CREATE TABLE doc (body CLOB(1000000), data BLOB(1000000))");
        Assert.Equal(1, Run("INSERT INTO doc VALUES (?, ?)", text, bytes));
        using (DB2Command cmd = new DB2Command("SELECT body, data FROM doc", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal("CLOB", reader.GetDataTypeName(0));
            DB2Clob clob = reader.GetDB2Clob(0);
            char[] chars = new char[7000];
            System.Text.StringBuilder read = new System.Text.StringBuilder();
            // Each Read fills up to the buffer's 7000 characters, returns how many it gave and
            // returns 0 at the end. So 110000 characters take 16 reads, the last giving 5000.
            for (long n; (n = clob.Read(chars)) > 0;)
                read.Append(chars, 0, (int)n);
            Assert.Equal(text, read.ToString());
            DB2Blob blob = reader.GetDB2Blob(1);
            byte[] piece = new byte[9000];
            MemoryStream got = new MemoryStream();
            // The same loop for the BLOB in 9000-byte pieces: 16 full reads and one of 6000 make
            // up the 150000 bytes.
            for (long n; (n = blob.Read(piece)) > 0;)
                got.Write(piece, 0, (int)n);
            Assert.Equal(bytes, got.ToArray());
        }
        // A second reader takes the same columns whole: GetString for the CLOB and GetValue, as a
        // byte array, for the BLOB.
        using (DB2Command cmd = new DB2Command("SELECT body, data FROM doc", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal(text, reader.GetString(0));
            Assert.Equal(bytes, (byte[])reader.GetValue(1));
        }
    }

    [Fact]
    public void AnXmlColumnIsReadThroughGetDB2Xml()
    {
        Run("CREATE TABLE feed (doc XML)");
        using (DB2Command cmd = new DB2Command("INSERT INTO feed VALUES (?)", conn))
        {
            // The XML value goes in as a string on a parameter typed Xml.
            cmd.Parameters.Add("doc", DB2Type.Xml).Value = "<item id=\"1\">pear</item>";
            cmd.ExecuteNonQuery();
        }
        using (DB2Command cmd = new DB2Command("SELECT doc FROM feed", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal("XML", reader.GetDataTypeName(0));
            // Only the end of GetDB2Xml's text is checked, so text before the element is allowed.
            Assert.EndsWith("<item id=\"1\">pear</item>", reader.GetDB2Xml(0).GetString());
        }
        DB2Xml held = new DB2Xml(System.Text.Encoding.UTF8.GetBytes("<a/>"), true);   // cached text, then new bytes attached
        Assert.Equal("<a/>", held.GetString());
        // Attach replaces the bytes, and GetString must then give the new text rather than the
        // text cached from the first.
        held.Attach(System.Text.Encoding.UTF8.GetBytes("<b/>"), true);
        Assert.Equal("<b/>", held.GetString());
        // the command's root tag wraps a column read as a stream in small pieces, each at an offset
        Run("CREATE TABLE page (body BLOB(100))");
        // 0xFF 0xFE is the UTF-16 little-endian byte order mark, followed by the element in
        // UTF-16. The next row is an empty BLOB.
        Run("INSERT INTO page VALUES (?)", new byte[] { 0xFF, 0xFE }.Concat(System.Text.Encoding.Unicode.GetBytes("<a/>")).ToArray());
        Run("INSERT INTO page VALUES (?)", new byte[0]);
        Func<string, byte[]> wrapped = where =>
        {
            // Setting _xmlRoot to r makes ExecuteStream wrap the column's content in an r element.
            using (DB2Command cmd = new DB2Command("SELECT body FROM page WHERE " + where, conn) { _xmlRoot = "r" })
            using (Stream stream = cmd.ExecuteStream())
            {
                MemoryStream got = new MemoryStream();
                byte[] piece = new byte[13];
                // Reads at offset 1 of a 13-byte buffer, at most 12 bytes at a time, so the stream
                // must honour both offset and count across many small reads.
                for (int n; (n = stream.Read(piece, 1, 12)) > 0;)
                    got.Write(piece, 1, n);
                return got.ToArray();
            }
        };
        // The byte order mark stays first and the root tags follow it, in the same UTF-16 encoding
        // as the content.
        Assert.Equal(new byte[] { 0xFF, 0xFE }.Concat(System.Text.Encoding.Unicode.GetBytes("<r><a/></r>")), wrapped("LENGTH(body) > 0"));
        // An empty column still gives the root pair, in UTF-16 and with no byte order mark.
        Assert.Equal(System.Text.Encoding.Unicode.GetBytes("<r></r>"), wrapped("LENGTH(body) = 0"));
        // a UTF-16 column's XML declaration stays ahead of the root tag
        Run("INSERT INTO page VALUES (?)", new byte[] { 0xFF, 0xFE }.Concat(System.Text.Encoding.Unicode.GetBytes("<?xml version=\"1.0\"?><a/>")).ToArray());
        // LENGTH(body) > 20 picks only the row with the declaration, 54 bytes long, against 10 for
        // the first row and 0 for the empty one.
        using (DB2Command cmd = new DB2Command("SELECT body FROM page WHERE LENGTH(body) > 20", conn) { _xmlRoot = "r" })
        using (StreamReader text = new StreamReader(cmd.ExecuteStream(), System.Text.Encoding.Unicode))
            Assert.Equal("<?xml version=\"1.0\"?><r><a/></r>", text.ReadToEnd());
    }

    [Fact]
    public void DecFloatTimeStampOffsetAndRowIdGoInAndComeBackAsTheirTypes()
    {
        // rid defaults to the three bytes 00 FF 10, so the INSERT below leaves it out and the
        // value is read back from the default.
        Run("CREATE TABLE reading (id INTEGER, amount DECFLOAT(34), at TIMESTAMP WITH TIME ZONE, rid ROWID DEFAULT X'00FF10')");
        // A -5 hour offset and 250 milliseconds, both of which must survive the round trip through
        // DB2TimeStampOffset.
        DateTimeOffset at = new DateTimeOffset(2024, 2, 29, 13, 45, 30, 250, TimeSpan.FromHours(-5));
        Run("INSERT INTO reading (id, amount, at) VALUES (?, ?, ?)", 1, new DB2DecimalFloat(-1234567.891m), new DB2TimeStampOffset(at));
        DB2RowId rid;
        using (DB2Command cmd = new DB2Command("SELECT amount, at, rid FROM reading", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            // DECFLOAT(34) keeps all ten digits of -1234567.891.
            Assert.Equal(-1234567.891m, reader.GetDB2DecimalFloat(0).Value);
            Assert.Equal(at, reader.GetDB2TimeStampOffset(1).Value);
            rid = reader.GetDB2RowId(2);
            Assert.Equal(new byte[] { 0x00, 0xFF, 0x10 }, rid.Value);
        }
        using (DB2Command cmd = new DB2Command("SELECT id FROM reading WHERE rid = ?", conn))
        {
            // The DB2RowId just read is sent back as a parameter, which finds its row again.
            // ExecuteScalar gives id as the int 1.
            cmd.Parameters.Add(new DB2Parameter("rid", rid));
            Assert.Equal(1, cmd.ExecuteScalar());
        }
    }

    [Fact]
    public void DbConnectionBeginTransactionKeepsTheLevelAndCommits()
    {
        // BeginTransaction through the DbConnection base returns an object that casts to
        // DB2Transaction and works with DB2Command. After Commit the count is 1.
        using (DbTransaction tx = ((DbConnection)conn).BeginTransaction())
        {
            using (DB2Command cmd = new DB2Command("INSERT INTO fruit (id) VALUES (1)", conn, (DB2Transaction)tx))
                cmd.ExecuteNonQuery();
            tx.Commit();
        }
        using (DB2Command cmd = new DB2Command("SELECT COUNT(*) FROM fruit", conn))
            Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar()));
    }

    [Fact]
    public void AClonedParameterSendsItsValue()
    {
        // A parameter made from a string infers DbType.String.
        DB2Parameter name = new DB2Parameter("name", "apple");
        Assert.Equal(DbType.String, name.DbType);
        using (DB2Command cmd = new DB2Command("INSERT INTO fruit (id, name) VALUES (1, ?)", conn))
        {
            // The clone made through ICloneable must carry the value, so it inserts apple.
            cmd.Parameters.Add((DB2Parameter)((ICloneable)name).Clone());
            cmd.ExecuteNonQuery();
        }
        using (DB2Command cmd = new DB2Command("SELECT name FROM fruit", conn))
            Assert.Equal("apple", cmd.ExecuteScalar());
    }

    [Fact]
    public void CancelOfAnIdleCommandLeavesItsNextExecuteAlone()
    {
        Run("INSERT INTO fruit (id) VALUES (1)");
        using (DB2Command cmd = new DB2Command("SELECT COUNT(*) FROM fruit", conn))
        {
            // Cancel with nothing running must not carry over, so the next ExecuteScalar returns
            // normally with the count 1.
            cmd.Cancel();
            Assert.Equal(1L, Convert.ToInt64(cmd.ExecuteScalar()));
        }
    }

    [Fact]
    public void TraceWritesTheCallsAfterStartUp()
    {
        string trace = file + ".trace";
        // DB2NMPTRACE turns tracing on, and DB2NMPCONSOLE names the file the trace goes to.
        Environment.SetEnvironmentVariable("DB2NMPTRACE", "true");
        Environment.SetEnvironmentVariable("DB2NMPCONSOLE", trace);
        // The job runs in a new AppDomain with this domain's setup. Static state there starts
        // afresh, after the variables are set.
        AppDomain domain = AppDomain.CreateDomain("trace", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            // SetData hands the file path across. TraceJob is static and runs in the other domain,
            // so it reads the path back with GetData.
            domain.SetData("file", file);
            domain.DoCallBack(TraceJob);
        }
        finally
        {
            // The variables are cleared and the domain unloaded even if the job throws, so later
            // tests don't trace.
            Environment.SetEnvironmentVariable("DB2NMPTRACE", null);
            Environment.SetEnvironmentVariable("DB2NMPCONSOLE", null);
            AppDomain.Unload(domain);
        }
        // The trace file must hold the text of the statement the job ran.
        Assert.Contains("SELECT COUNT(*) FROM fruit", File.ReadAllText(trace));
        File.Delete(trace);
    }

    /// <summary>
    /// Runs inside the new domain: it calls InternalOperation2 three times, ending with true, then
    /// opens a connection, runs one count and closes the trace output.
    /// </summary>
    static void TraceJob()
    {
        DB2ConnPool.InternalOperation2(true);
        DB2ConnPool.InternalOperation2(false);
        DB2ConnPool.InternalOperation2(true);
        using (DB2Connection other = new DB2Connection("Database=" + AppDomain.CurrentDomain.GetData("file")))
        using (DB2Command cmd = new DB2Command("SELECT COUNT(*) FROM fruit", other))
        {
            other.Open();
            cmd.ExecuteScalar();
        }
        // The trace console is closed and Console.Out flushed before the domain unloads, so the
        // lines are written out before the caller reads the file.
        DB2Trace.CloseTraceConsole();
        Console.Out.Flush();
    }

    [Fact]
    public void ANullTimeStampOffsetParameterStoresNull()
    {
        Run("CREATE TABLE visit (id INTEGER, at TIMESTAMP)");
        // DB2TimeStampOffset.Null sent as a value stores NULL in a plain TIMESTAMP column, and
        // ExecuteScalar then gives DBNull.Value.
        Run("INSERT INTO visit VALUES (?, ?)", 1, DB2TimeStampOffset.Null);
        using (DB2Command cmd = new DB2Command("SELECT at FROM visit", conn))
            Assert.Equal(DBNull.Value, cmd.ExecuteScalar());
    }

    [Fact]
    public void XmlAdapterFillsADocumentFromForXmlAuto()
    {
        Run("INSERT INTO fruit (id, name) VALUES (1, 'apple')");
        Run("INSERT INTO fruit (id, name) VALUES (2, 'pear')");
        // FillSQL returns an XML document with one FRUIT element per row and the columns as
        // attributes, so the count is 2 and the id 2 row's name is pear.
        XPathNavigator doc = new DB2XmlAdapter(conn).FillSQL("SELECT id, name FROM fruit FOR XML AUTO").CreateNavigator();
        Assert.Equal(2.0, doc.Evaluate("count(/FRUIT)"));
        Assert.Equal("pear", doc.SelectSingleNode("/FRUIT[@id='2']/@name").Value);
    }

    [Fact]
    public void AnXmlSchemaSetReadsAnImportOutsideTheRepositoryForASchemaWithoutLocation()
    {
        // xs holds a schema element's opening up to targetNamespace=, and each use appends a
        // namespace and the rest of the document.
        string c = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".xsd"), xs = "<xs:schema xmlns:xs='http://www.w3.org/2001/XMLSchema' targetNamespace=";
        // The urn:c schema exists only in a temp file outside the database.
        File.WriteAllText(c, xs + "'urn:c'/>");
        // These two catalog tables give GetXmlSchemaSet rows to read. Components hold each
        // document's bytes and location. Hierarchies mark, for each object, which component is P
        // and which is D.
        Run("CREATE TABLE syscat.xsrobjectcomponents (objectid BIGINT, objectschema VARCHAR(9), objectname VARCHAR(9), targetnamespace VARCHAR(99), schemalocation VARCHAR(99), componentid BIGINT, component BLOB(9999))");
        Run("CREATE TABLE syscat.xsrobjecthierarchies (objectid BIGINT, componentid BIGINT, htype CHAR(1))");
        Run("INSERT INTO syscat.xsrobjecthierarchies VALUES (1, 1, 'P'), (1, 2, 'D')");
        // The urn:a document has no schemaLocation and imports urn:c by the temp file's file URI,
        // so the set must load the import from disk.
        Run("INSERT INTO syscat.xsrobjectcomponents VALUES (1, 'S', 'PO', 'urn:a', NULL, 1, ?), (1, 'S', 'PO', 'urn:x', 'http://h/x.xsd', 2, ?)",
            System.Text.Encoding.UTF8.GetBytes(xs + "'urn:a'><xs:import namespace='urn:c' schemaLocation='" + new Uri(c).AbsoluteUri + "'/></xs:schema>"),
            System.Text.Encoding.UTF8.GetBytes(xs + "'urn:x'/>"));
        // Containing urn:c proves the import from outside the catalog was read.
        Assert.True(conn.GetXmlSchemaSet("S", "PO").Contains("urn:c"));
        // an include relative to its document is found in the document's own folder, not the one above
        Run("INSERT INTO syscat.xsrobjecthierarchies VALUES (2, 3, 'P'), (2, 4, 'D')");
        // PO2's P document is located in the d folder and includes inc.xsd. Relative to that
        // folder this is the second component's location, so the include resolves there.
        Run("INSERT INTO syscat.xsrobjectcomponents VALUES (2, 'S', 'PO2', 'urn:a', 'http://h/d/a.xsd', 3, ?), (2, 'S', 'PO2', 'urn:a', 'http://h/d/inc.xsd', 4, ?)",
            System.Text.Encoding.UTF8.GetBytes(xs + "'urn:a'><xs:include schemaLocation='inc.xsd'/></xs:schema>"), System.Text.Encoding.UTF8.GetBytes(xs + "'urn:a'/>"));
        // Both documents target urn:a, so the set holds one schema.
        Assert.Equal(1, conn.GetXmlSchemaSet("S", "PO2").Count);
        File.Delete(c);
        // Removes the file the syscat tables leave beside the database file, named with a dot, the
        // database file's name and .syscat.
        File.Delete(Path.Combine(Path.GetDirectoryName(file), "." + Path.GetFileName(file) + ".syscat"));
    }

    [Fact]
    public void GetSchemaAnswersTheCatalogCollectionsFromTheDatabase()
    {
        // The upper-case user id is the schema the unqualified tables land in, used below as the
        // schema restriction.
        string me = conn.UserId.ToUpper();
        // basket has a primary key on id, a foreign key to fruit.id and, just after, a unique
        // index on fruit. Each collection is checked for exactly these.
        Run("CREATE TABLE basket (id INTEGER NOT NULL PRIMARY KEY, fruit INTEGER REFERENCES fruit(id), qty SMALLINT)");
        Run("CREATE UNIQUE INDEX basket_fruit ON basket(fruit)");
        DataRow column = Assert.Single(conn.GetSchema("Columns", new[] { null, null, "basket", "qty" }).Rows.Cast<DataRow>());
        Assert.Equal("SMALLINT", column["DATA_TYPE_NAME"]);
        // PrimaryKeys gives the single key column, id, for basket in the user's schema.
        Assert.Equal("id", Assert.Single(conn.GetSchema("PrimaryKeys", new[] { null, me, "basket" }).Rows.Cast<DataRow>())["COLUMN_NAME"]);
        // ForeignKeys with fruit as the table finds the one key that refers to it, from
        // basket.fruit.
        DataRow key = Assert.Single(conn.GetSchema("ForeignKeys", new[] { null, me, "fruit" }).Rows.Cast<DataRow>());
        Assert.Equal("basket.fruit -> fruit.id", key["FKTABLE_NAME"] + "." + key["FKCOLUMN_NAME"] + " -> " + key["PKTABLE_NAME"] + "." + key["PKCOLUMN_NAME"]);
        Assert.Equal("basket_fruit", Assert.Single(conn.GetSchema("Indexes", new[] { null, me, "basket", "true" }).Rows.Cast<DataRow>())["INDEX_NAME"]);
        Assert.Single(conn.GetSchema("DataTypes").Select("SQL_TYPE_NAME = 'SMALLINT'"));
        Assert.Single(conn.GetSchema("TablePrivileges", new[] { null, null, "basket" }).Select("PRIVILEGE = 'SELECT'"));
        // ColumnPrivileges gives four rows for qty.
        Assert.Equal(4, conn.GetSchema("ColumnPrivileges", new[] { null, null, "basket", "qty" }).Select("COLUMN_NAME = 'qty'").Length);
        Assert.Single(conn.GetSchema("Schemas").Select("TABLE_SCHEMA = '" + me + "'"));
    }

    [Fact]
    public void GetSchemaTableWithKeyInfoDescribesAnExpressionColumn()
    {
        using (DB2Command cmd = new DB2Command("SELECT id, name || '!' AS shout FROM fruit", conn))
        using (DB2DataReader reader = cmd.ExecuteReader(CommandBehavior.KeyInfo))
        {
            DataTable schema = reader.GetSchemaTable();
            // id is flagged as the key. The computed shout column takes its alias as ColumnName
            // and DBNull as BaseColumnName, since no table column lies under it.
            Assert.Equal(true, schema.Rows[0]["IsKey"]);
            Assert.Equal("shout", schema.Rows[1]["ColumnName"]);
            Assert.Equal(DBNull.Value, schema.Rows[1]["BaseColumnName"]);
        }
    }

    [Fact]
    public void FillSchemaSetsThePrimaryKey()
    {
        using (DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, name FROM fruit", conn))
        {
            DataTable table = new DataTable();
            // FillSchema with SchemaType.Source sets PrimaryKey from the key info and MaxLength
            // from the declared VARCHAR(20).
            adapter.FillSchema(table, SchemaType.Source);
            Assert.Equal("id", Assert.Single(table.PrimaryKey).ColumnName);
            Assert.Equal(20, table.Columns["name"].MaxLength);
        }
    }

    [Fact]
    public void ARealColumnReadsAsFloat()
    {
        Run("CREATE TABLE gauge (level REAL)");
        // 1.5f goes as a float. 1.5 is exact in binary, so GetFloat and GetDB2Real can both be
        // compared for equality.
        Run("INSERT INTO gauge VALUES (?)", 1.5f);
        using (DB2Command cmd = new DB2Command("SELECT level FROM gauge", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal(1.5f, reader.GetFloat(0));
            Assert.Equal(1.5f, reader.GetDB2Real(0).Value);
        }
    }

    [Fact]
    public void CommandBuilderUpdatesARowWithADateColumn()
    {
        Run("CREATE TABLE visit (id INTEGER PRIMARY KEY, day DATE, note VARCHAR(9))");
        Run("INSERT INTO visit VALUES (?, ?, ?)", 1, new DateTime(2024, 5, 6), "a");
        using (DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, day, note FROM visit", conn))
        using (DB2CommandBuilder builder = new DB2CommandBuilder(adapter))
        {
            DataTable table = new DataTable();
            // With ADO.NET's default comparison of original values, the built UPDATE also matches
            // on the DATE column. The date read back must therefore compare equal to the stored
            // one for the update to count 1.
            adapter.Fill(table);
            table.Rows[0]["note"] = "b";
            Assert.Equal(1, adapter.Update(table));
        }
    }

    /// <summary>
    /// A recursive count to two billion runs long enough for a timeout or Cancel to stop it first.
    /// </summary>
    const string Endless = "WITH RECURSIVE c(x) AS (SELECT 1 UNION ALL SELECT x + 1 FROM c WHERE x < 2000000000) SELECT COUNT(*) FROM c";

    [Fact]
    public void AStatementRunningPastItsTimeoutIsCancelled()
    {
        // CommandTimeout of 1 second cancels the statement, which raises 57014.
        using (DB2Command cmd = new DB2Command(Endless, conn) { CommandTimeout = 1 })
            Assert.Equal("57014", Assert.Throws<DB2Exception>(() => cmd.ExecuteScalar()).Errors[0].SQLState);
    }

    [Fact]
    public void CancelStopsARunningCommand()
    {
        using (DB2Command cmd = new DB2Command(Endless, conn))
        {
            // ExecuteScalar runs on a pool thread while this thread calls Cancel every 100 ms
            // until the task ends. A Cancel that lands before the statement starts is ignored, as
            // the idle-cancel test shows, so one call alone could miss.
            System.Threading.Tasks.Task<object> run = System.Threading.Tasks.Task.Run(() => cmd.ExecuteScalar());
            while (!run.IsCompleted) { cmd.Cancel(); System.Threading.Thread.Sleep(100); }
            // The task faults with the DB2Exception as its inner exception, carrying 57014.
            Assert.Equal("57014", Assert.IsType<DB2Exception>(run.Exception.InnerException).Errors[0].SQLState);
        }
    }

    [Fact]
    public void ConnectionTimeoutIsTheOneTheConnectionStringSets()
    {
        // Connect Timeout in the connection string sets ConnectionTimeout to 11.
        using (DB2Connection other = new DB2Connection("Database=" + file + ";Connect Timeout=11"))
        {
            other.Open();
            Assert.Equal(11, other.ConnectionTimeout);
        }
    }

    [Fact]
    public void AStatementWithMoreMarkersThanValuesFailsWith07002()
    {
        // Two markers but one value gives SQL state 07002.
        DB2Exception e = Assert.Throws<DB2Exception>(() => Run("INSERT INTO fruit (id, name) VALUES (?, ?)", 1));
        Assert.Equal("07002", e.Errors[0].SQLState);
    }

    [Fact]
    public void DeriveParametersDescribesTheMarkersOfATextCommand()
    {
        using (DB2Command cmd = new DB2Command("UPDATE fruit SET price = ? WHERE name = ? AND stock > ?", conn))
        {
            // Each marker takes the type of the column it's compared with or assigned to: price
            // Double, name VarChar, stock BigInt.
            DB2CommandBuilder.DeriveParameters(cmd);
            Assert.Equal(new[] { "Double", "VarChar", "BigInt" }, cmd.Parameters.Cast<DB2Parameter>().Select(p => p.DB2Type.ToString()));
        }
    }

    [Fact]
    public void DiscoveryListsTheDatabasesOfAServer()
    {
        // A name with no folder, so the file is made in the working directory and deleted there in
        // the finally block.
        string name = "db2tests-" + Guid.NewGuid().ToString("N") + ".db";
        using (DB2Connection other = new DB2Connection("Database=" + name))
            other.Open();
        try
        {
            // GetDataSources for localhost must list the new file by its DatabaseName.
            DataTable found = DB2DataSourceEnumerator.Instance.GetDataSources("localhost", null, null, null);
            Assert.Contains(name, found.Select().Select(row => (string)row["DatabaseName"]));
        }
        finally
        {
            File.Delete(name);
        }
    }

    [Fact]
    public void DataSetReadsTheXmlReaderOfForXmlAuto()
    {
        Run("INSERT INTO fruit (id, name) VALUES (1, 'apple')");
        Run("INSERT INTO fruit (id, name) VALUES (2, 'pear')");
        DataSet ds = new DataSet();
        using (DB2Command cmd = new DB2Command("SELECT id, name FROM fruit FOR XML AUTO", conn))
            ds.ReadXml(cmd.ExecuteXmlReader());
        Assert.Equal(new object[] { "apple", "pear" }, ds.Tables["FRUIT"].Select().Select(row => row["name"]));
        // XMLDATA adds an inline schema, so elements are counted anywhere in the document with //.
        XPathNavigator doc = new DB2XmlAdapter(conn).FillSQL("SELECT id, name FROM fruit FOR XML AUTO, XMLDATA").CreateNavigator();
        Assert.Equal(2.0, doc.Evaluate("count(//FRUIT)"));
        // the XMLDATA schema gives each column an AttributeType entry with its name and type (its attributes were all named AttributeType), so it can be written out
        doc = new DB2XmlAdapter(conn).FillSQL("SELECT id, name, price, stock FROM fruit FOR XML AUTO, XMLDATA").CreateNavigator();
        // Each column's AttributeType carries the CLR type name: Int32, String, Double and Int64
        // for id, name, price and stock.
        Assert.Equal("System.Int32 System.String System.Double System.Int64", string.Join(" ", new[] { "id", "name", "price", "stock" }.Select(c => doc.Evaluate("string(//AttributeType[@name='" + c + "']/@type)"))));
        Assert.Contains("name=\"apple\"", doc.OuterXml);
        // ReadOuterXml moves past the row, escapes its values and leaves out nulls
        Run("UPDATE fruit SET name = 'Bed & Breakfast' WHERE id = 2");
        Run("INSERT INTO fruit (id) VALUES (3)");
        string s = "";
        using (DB2Command cmd = new DB2Command("SELECT id, name FROM fruit FOR XML AUTO", conn))
        using (System.Xml.XmlReader r = cmd.ExecuteXmlReader())
        {
            r.MoveToContent();
            // ReadOuterXml returns each element and moves past it, and other nodes are stepped
            // over with Read. The cap of 9 steps stops the loop if the reader never moves.
            for (int n = 0; !r.EOF && n < 9; n++)
                if (r.NodeType == System.Xml.XmlNodeType.Element) s += r.ReadOuterXml(); else r.Read();
        }
        // Here the elements are lower-case fruit, the ampersand is written &amp; and row 3 has no
        // name attribute.
        Assert.Equal("<fruit id=\"1\" name=\"apple\" /><fruit id=\"2\" name=\"Bed &amp; Breakfast\" /><fruit id=\"3\" />", s);
        // a null first column gives no attribute (it gave name="")
        ds = new DataSet();
        using (DB2Command cmd = new DB2Command("SELECT name, id FROM fruit FOR XML AUTO", conn))
            ds.ReadXml(cmd.ExecuteXmlReader());
        // With name as the first column, row 3 gives no name attribute, so ReadXml fills DBNull
        // rather than an empty string.
        Assert.Equal(new object[] { "apple", "Bed & Breakfast", DBNull.Value }, ds.Tables["FRUIT"].Select().Select(row => row["name"]));
    }

    [Fact]
    public void AScrollableResultSetMovesBothWaysAndAPageReaderSkipsToItsPage()
    {
        // Five rows, ids 1 to 5, in id order.
        for (int i = 1; i <= 5; i++)
            Run("INSERT INTO fruit (id, name) VALUES (?, ?)", i, "f" + i);
        using (DB2Command cmd = new DB2Command("SELECT id FROM fruit ORDER BY id", conn))
        {
            using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable))
            {
                Assert.True(rs.ReadLast());
                Assert.Equal(5, rs.GetInt32(0));
                Assert.True(rs.ReadPrevious());
                Assert.Equal(4, rs.GetInt32(0));
                // ReadAbsolute counts from 1, so 2 is the id 2 row. ReadRelative(2) from there
                // lands on id 4.
                Assert.True(rs.ReadAbsolute(2));
                Assert.Equal(2, rs.GetInt32(0));
                Assert.True(rs.ReadRelative(2));
                Assert.Equal(4, rs.GetInt32(0));
                Assert.True(rs.ReadFirst());
                Assert.Equal(1, rs.GetInt32(0));
                // ReadRelative(9) from row 1 passes the end, so it returns false.
                Assert.False(rs.ReadRelative(9));
            }
            // ExecutePageReader(3, 2) starts at row 3 and reads two rows: ids 3 and 4.
            using (DB2DataReader page = cmd.ExecutePageReader(3, 2))
            {
                Assert.True(page.Read());
                Assert.Equal(3, page.GetInt32(0));
                Assert.True(page.Read());
                Assert.Equal(4, page.GetInt32(0));
                Assert.False(page.Read());
            }
        }
    }
    /// <summary>
    /// The procedure takes IN lo, OUT n and INOUT label, opens two cursors as result sets, and
    /// returns n * 10.
    /// </summary>
    const string StockProcedure = "CREATE PROCEDURE stock (IN lo DOUBLE, OUT n INTEGER, INOUT label VARCHAR(40))"
        + " DYNAMIC RESULT SETS 2 LANGUAGE SQL BEGIN"
        + " DECLARE c1 CURSOR WITH RETURN FOR SELECT name FROM fruit WHERE price > lo ORDER BY id;"
        + " DECLARE c2 CURSOR WITH RETURN FOR SELECT COUNT(*) FROM fruit;"
        + " SET n = (SELECT COUNT(*) FROM fruit WHERE price > lo); SET label = label || '!';"
        + " OPEN c1; OPEN c2; RETURN n * 10; END";

    [Fact]
    public void AStoredProcedureGivesBackItsOutputsItsReturnValueAndTwoResultSets()
    {
        // Of the two prices, only pear's 0.75 is above the lo of 0.6 passed below.
        Run("INSERT INTO fruit (id, name, price) VALUES (?, ?, ?), (?, ?, ?)", 1, "apple", 0.5, 2, "pear", 0.75);
        Run(StockProcedure);
        using (DB2Command cmd = new DB2Command("stock", conn) { CommandType = CommandType.StoredProcedure })
        {
            // The ReturnValue parameter comes first, then lo, n and label in their declared order.
            DB2Parameter ret = cmd.Parameters.Add("ret", DB2Type.Integer);
            ret.Direction = ParameterDirection.ReturnValue;
            cmd.Parameters.Add("lo", 0.6);
            DB2Parameter n = cmd.Parameters.Add("n", DB2Type.Integer);
            n.Direction = ParameterDirection.Output;
            DB2Parameter label = cmd.Parameters.Add("label", DB2Type.VarChar, 40);
            label.Direction = ParameterDirection.InputOutput;
            label.Value = "hi";
            using (DB2DataReader reader = cmd.ExecuteReader())
            {
                // The first result set is the names priced over 0.6, just pear. The second is the
                // count of all rows, 2, and there is no third.
                Assert.True(reader.Read());
                Assert.Equal("pear", reader.GetString(0));
                Assert.False(reader.Read());
                Assert.True(reader.NextResult());
                Assert.True(reader.Read());
                Assert.Equal(2, reader.GetInt32(0));
                Assert.False(reader.NextResult());
            }
            // The outputs are read after the reader is disposed: n is 1, the return value 1 * 10 =
            // 10, and label is hi with ! appended.
            Assert.Equal(10, ret.Value);
            Assert.Equal(1, n.Value);
            Assert.Equal("hi!", label.Value);
        }
    }

    [Fact]
    public void DeriveParametersListsTheParametersOfAStoredProcedure()
    {
        Run(StockProcedure);
        using (DB2Command cmd = new DB2Command("stock", conn) { CommandType = CommandType.StoredProcedure })
        {
            // DeriveParameters adds a return value first, then the three declared parameters.
            // Names come back upper case, as LO, and label keeps its size of 40.
            DB2CommandBuilder.DeriveParameters(cmd);
            Assert.Equal(4, cmd.Parameters.Count);
            Assert.Equal(ParameterDirection.ReturnValue, cmd.Parameters[0].Direction);
            Assert.Equal("LO", cmd.Parameters[1].ParameterName);
            Assert.Equal(DB2Type.Double, cmd.Parameters[1].DB2Type);
            Assert.Equal(ParameterDirection.Output, cmd.Parameters[2].Direction);
            Assert.Equal(ParameterDirection.InputOutput, cmd.Parameters[3].Direction);
            Assert.Equal(40, cmd.Parameters[3].Size);
        }
    }
    [Fact]
    public void ABatchedAdapterUpdateWritesItsRowsThroughAChain()
    {
        DataTable table = new DataTable();
        using (DB2DataAdapter adapter = new DB2DataAdapter("SELECT id, name FROM fruit", conn))
        using (DB2CommandBuilder builder = new DB2CommandBuilder(adapter))
        {
            // With UpdateBatchSize 3 and four added rows, the adapter sends a batch of three and
            // then one of one. Update counts all 4.
            adapter.UpdateBatchSize = 3;
            adapter.Fill(table);
            for (int i = 1; i <= 4; i++)
                table.Rows.Add(i, "f" + i);
            Assert.Equal(4, adapter.Update(table));
        }
        // group_concat in id order shows all four rows were written.
        using (DB2Command cmd = new DB2Command("SELECT group_concat(name, ',') FROM (SELECT name FROM fruit ORDER BY id)", conn))
            Assert.Equal("f1,f2,f3,f4", cmd.ExecuteScalar());
    }
    [Fact]
    public void AContextCommandReachesTheDatabaseTheStandInNames()
    {
        Run("INSERT INTO fruit (id, name) VALUES (?, ?)", 1, "apple");
        // The handle value 15 and DB2APP_CONTEXT_DATABASE, which names this test's file, set up a
        // context whose GetCommand reaches that database.
        IntPtr thread = new IntPtr(15);
        Environment.SetEnvironmentVariable("DB2APP_CONTEXT_DATABASE", file);
        DB2Context.SetupInternalContext(thread, false);
        try
        {
            DB2Command cmd = DB2Context.GetCommand();
            cmd.CommandText = "SELECT name FROM fruit";
            Assert.Equal("apple", cmd.ExecuteScalar());
        }
        finally
        {
            // The managed context is cleared, the one for the handle destroyed and the variable
            // unset, even if the query fails.
            DB2Context.ClearManagedInternalContext();
            DB2Context.DestroyInternalContext(thread);
            Environment.SetEnvironmentVariable("DB2APP_CONTEXT_DATABASE", null);
        }
    }

    [Fact]
    public void AnUpdatableResultSetUpdatesDeletesAndInsertsRows()
    {
        Run("INSERT INTO fruit (id, name) VALUES (?, ?), (?, ?)", 1, "apple", 2, "pear");
        using (DB2Command cmd = new DB2Command("SELECT id, name FROM fruit ORDER BY id", conn))
        using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
        {
            Assert.True(rs.ReadFirst());
            // The first row's name becomes quince through Update, and the last row is then
            // deleted.
            rs.SetString(1, "quince");
            rs.Update();
            Assert.True(rs.ReadLast());
            rs.Delete();
            // CreateRecord gives an empty row in the result set's shape. Insert adds it as id 3,
            // fig.
            DB2UpdatableRecord record = rs.CreateRecord();
            record.SetInt32(0, 3);
            record.SetString(1, "fig");
            rs.Insert(record);
        }
        // 1quince,3fig: row 1 renamed, row 2 gone, row 3 added.
        using (DB2Command cmd = new DB2Command("SELECT group_concat(id || name, ',') FROM (SELECT * FROM fruit ORDER BY id)", conn))
            Assert.Equal("1quince,3fig", cmd.ExecuteScalar());
    }

    // The DB2 family's own faults, found by use.
    [Fact]
    public void AKeysetResultSetMovesOntoARowDeletedThroughIt()
    {
        Run("INSERT INTO fruit (id, name) VALUES (?, ?), (?, ?)", 1, "apple", 2, "pear");
        using (DB2Command cmd = new DB2Command("SELECT id, name FROM fruit ORDER BY id", conn))
        using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
        {
            Assert.True(rs.ReadAbsolute(1));
            // Row 1 is deleted while positioned on it.
            rs.Delete();
            Assert.True(rs.ReadAbsolute(2));
            // Moving away and back to position 1 lands on the same, now deleted, row, and
            // IsDeleted reports it, so positions keep the rows they had when the set opened.
            Assert.True(rs.ReadAbsolute(1));
            Assert.True(rs.IsDeleted);
        }
    }

    [Fact]
    public void ExecuteRowReadsADateColumnThroughGetDB2Date()
    {
        Run("CREATE TABLE visit (id INTEGER, day DATE)");
        Run("INSERT INTO visit VALUES (?, ?)", 1, new DateTime(2024, 2, 29));
        using (DB2Command cmd = new DB2Command("SELECT day FROM visit", conn))
            Assert.Equal(new DateTime(2024, 2, 29), cmd.ExecuteRow().GetDB2Date(0).Value);
    }

    [Fact]
    public void APageReaderPastTheLastRowReadsNoRows()
    {
        for (int i = 1; i <= 5; i++)
            Run("INSERT INTO fruit (id, name) VALUES (?, ?)", i, "f" + i);
        using (DB2Command cmd = new DB2Command("SELECT id FROM fruit ORDER BY id", conn))
        using (DB2DataReader page = cmd.ExecutePageReader(6, 3))
            Assert.False(page.Read());
    }

    [Fact]
    public void TraceWithTimeStampsWritesTheCallsAfterStartUp()
    {
        // Adds DB2NMPTRACETS and reruns the trace test, so the statement must still reach the
        // trace file with time stamps on. The variable is cleared afterwards.
        Environment.SetEnvironmentVariable("DB2NMPTRACETS", "true");
        try
        {
            TraceWritesTheCallsAfterStartUp();
        }
        finally
        {
            Environment.SetEnvironmentVariable("DB2NMPTRACETS", null);
        }
    }

    [Fact]
    public void TheReaderSkipsAndLimitsByTheCommandsRowsToSkipAndLimit()
    {
        for (int i = 1; i <= 5; i++)
            Run("INSERT INTO fruit (id, name) VALUES (?, ?)", i, "f" + i);
        // RowsToSkipAndLimit given as strings: skip 1 and limit to 2, which gives ids 2 and 3 and
        // then nothing.
        using (DB2Command cmd = new DB2Command("SELECT id FROM fruit ORDER BY id", conn) { RowsToSkipAndLimit = new[] { "1", "2" } })
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal(2, reader.GetInt32(0));
            Assert.True(reader.Read());
            Assert.False(reader.Read());
        }
    }

    [Fact]
    public void AForXmlCommandRunsAgainThroughExecuteXmlReader()
    {
        Run("INSERT INTO fruit (id, name) VALUES (1, 'apple')");
        using (DB2Command cmd = new DB2Command("SELECT id, name FROM fruit FOR XML AUTO", conn))
            for (int run = 0; run < 2; run++)
            {
                DataSet ds = new DataSet();
                ds.ReadXml(cmd.ExecuteXmlReader());
                Assert.Equal("apple", ds.Tables["FRUIT"].Rows[0]["name"]);
            }
    }

    // The stand-in's catalog, schema, enumeration, keyset cursor, base columns

    [Fact]
    public void TheProcedureCatalogStaysOutOfTheUsersTablesAndColumns()
    {
        // Asking for Procedures first must leave no tables of its own in sight. Tables still lists
        // only fruit, and Columns only its four columns.
        conn.GetSchema("Procedures");
        Assert.Equal(new[] { "fruit" }, conn.GetSchema("Tables").Select().Select(row => (string)row["TABLE_NAME"]));
        Assert.Equal(4, conn.GetSchema("Columns").Rows.Count);
    }

    [Fact]
    public void ATableMadeWithoutASchemaIsInTheUsersSchema()
    {
        // The INSERT names the user's schema while the SELECT below doesn't, so both reaching the
        // same row shows the unqualified table lives in that schema.
        Run("INSERT INTO " + conn.UserId.ToUpper() + ".fruit (id, name) VALUES (1, 'apple')");
        Assert.Equal("id", Assert.Single(conn.GetSchema("PrimaryKeys", new[] { null, null, "fruit" }).Rows.Cast<DataRow>())["COLUMN_NAME"]);
        using (DB2Command cmd = new DB2Command("SELECT name FROM fruit", conn))
            Assert.Equal("apple", cmd.ExecuteScalar());
    }

    [Fact]
    public void EnumerateDBsListsTheLocalDatabases()
    {
        // A short name beginning with e, opened as a file in the working directory. EnumerateDBs
        // lists it in upper case.
        string name = "e" + Guid.NewGuid().ToString("N").Substring(0, 7);
        using (DB2Connection other = new DB2Connection("Database=" + name))
            other.Open();
        try
        {
            Assert.Contains(name.ToUpper(), DB2Enumerator.EnumerateDBs().Cast<string>());
            // Given host:port, the first entry's InstanceName is the host part.
            Assert.Equal("myhost", DB2Enumerator.EnumerateDBs("myhost:50001").Cast<DB2Enumerator.DB2EnumDatabase>().First().InstanceName);
        }
        finally
        {
            File.Delete(name);
        }
    }

    [Fact]
    public void AKeysetResultSetReadsAnUpdatedRowAnewAndChangesOnlyTheCurrentRow()
    {
        Run("CREATE TABLE tally (name VARCHAR(9), n INTEGER)");
        // Two identical rows, so nothing in their values tells them apart.
        Run("INSERT INTO tally VALUES ('a', 1), ('a', 1)");
        using (DB2Command cmd = new DB2Command("SELECT name, n FROM tally", conn))
        using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
        {
            Assert.True(rs.ReadFirst());
            // Only the current row gets n = 2. After moving to the last row and back, the first is
            // read again and shows 2, and the table holds 1 and 2.
            rs.SetInt32(1, 2);
            rs.Update();
            Assert.True(rs.ReadLast());
            Assert.True(rs.ReadFirst());
            Assert.Equal(2, rs.GetInt32(1));
        }
        using (DB2Command cmd = new DB2Command("SELECT group_concat(n, ',') FROM (SELECT n FROM tally ORDER BY n)", conn))
            Assert.Equal("1,2", cmd.ExecuteScalar());
    }

    [Fact]
    public void ACommandBuilderRefusesAnUpdateOfColumnsWithNoBaseColumn()
    {
        Run("INSERT INTO fruit (id, name, price) VALUES (1, 'apple', 1.5)");
        // Both columns are expressions with no base column, so the builder can't make an UPDATE
        // for them and Update throws InvalidOperationException.
        using (DB2DataAdapter adapter = new DB2DataAdapter("SELECT id + 0 AS i, price * 2 AS p FROM fruit", conn))
        using (DB2CommandBuilder builder = new DB2CommandBuilder(adapter))
        {
            DataTable table = new DataTable();
            adapter.Fill(table);
            table.Rows[0]["p"] = 7;
            Assert.Throws<InvalidOperationException>(() => adapter.Update(table));
        }
    }

    // The stand-in answers as the server it stands in for.

    object Scalar(string sql)
    {
        // Runs sql with no parameters and returns ExecuteScalar's first value.
        using (DB2Command cmd = new DB2Command(sql, conn))
            return cmd.ExecuteScalar();
    }

    [Fact]
    public void ABooleanColumnIsReadAsBoolean()
    {
        Run("CREATE TABLE flag (id INTEGER, ok BOOLEAN)");
        Run("INSERT INTO flag VALUES (1, TRUE), (2, FALSE)");
        // The stored BOOLEAN and a CASE of TRUE and FALSE both read through GetBoolean.
        using (DB2Command cmd = new DB2Command("SELECT ok, CASE WHEN id = 1 THEN TRUE ELSE FALSE END FROM flag ORDER BY id", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read() && reader.GetBoolean(0) && reader.GetBoolean(1));
            // The expression is false only if Read succeeds and both values are false, as for id
            // 2.
            Assert.False(!reader.Read() || reader.GetBoolean(0) || reader.GetBoolean(1));
        }
    }

    [Fact]
    public void ABoolParameterGoesIntoABooleanColumn()
    {
        Run("CREATE TABLE flag (ok BOOLEAN)");
        // The bool values true and false go into a BOOLEAN column, and WHERE ok alone counts only
        // the true row.
        Run("INSERT INTO flag VALUES (?), (?)", true, false);
        Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM flag WHERE ok")));
    }

    [Fact]
    public void ForBitDataAndBooleanColumnsAreReadAndCataloguedByTheirType()
    {
        Run("CREATE TABLE bits (id INTEGER, b VARCHAR(8) FOR BIT DATA, l LONG VARCHAR FOR BIT DATA)");
        // The first value includes a zero byte, which must come back unchanged from VARCHAR FOR
        // BIT DATA, as the single byte does from LONG VARCHAR FOR BIT DATA.
        Run("INSERT INTO bits VALUES (1, ?, ?)", new byte[] { 1, 2, 0 }, new byte[] { 9 });
        Assert.Equal(new byte[] { 1, 2, 0 }, Scalar("SELECT b FROM bits"));
        Assert.Equal(new byte[] { 9 }, Scalar("SELECT l FROM bits"));
        Run("CREATE TABLE flag (ok BOOLEAN)");
        // The catalog names BOOLEAN for ok and VARBINARY for b.
        Assert.Equal(new[] { "BOOLEAN", "VARBINARY" }, new[] { "flag", "bits" }.Select(t => (string)conn.GetSchema("Columns", new[] { null, null, t, t == "flag" ? "ok" : "b" }).Rows[0]["DATA_TYPE_NAME"]));
    }

    [Fact]
    public void CountBigIsABigint()
    {
        Run("INSERT INTO fruit (id) VALUES (1), (2)");
        // COUNT_BIG gives long 2.
        Assert.Equal(2L, Scalar("SELECT COUNT_BIG(*) FROM fruit"));
    }

    [Fact]
    public void AggregatesOfADecimalColumnAreDecimal()
    {
        Run("CREATE TABLE sale (amount DECIMAL(9,2))");
        Run("INSERT INTO sale VALUES (12.5), (9.99), (8)");
        // 12.5 + 9.99 + 8 = 30.49, the minimum is 8, and the average 30.49 / 3 = 10.1633... comes
        // back as a decimal with 13 places.
        Assert.Equal(new object[] { 30.49m, 8m, 10.1633333333333m },
            new[] { Scalar("SELECT SUM(amount) FROM sale"), Scalar("SELECT MIN(amount) FROM sale"), Scalar("SELECT AVG(amount) FROM sale") });
        Run("CREATE PROCEDURE total (OUT s DECIMAL(9,2), OUT a DECIMAL(9,2), OUT d DOUBLE) BEGIN"
            + " SET s = (SELECT SUM(amount) FROM sale); SET a = (SELECT AVG(amount) FROM sale); SET d = s; END");
        using (DB2Command cmd = new DB2Command("CALL total(?, ?, ?)", conn))
        {
            // All three outputs are read as Decimal parameters, including d, which is declared
            // DOUBLE.
            DB2Parameter s = cmd.Parameters.Add("s", DB2Type.Decimal), a = cmd.Parameters.Add("a", DB2Type.Decimal), d = cmd.Parameters.Add("d", DB2Type.Decimal);
            s.Direction = a.Direction = d.Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            // s is 30.49, a is the average held to DECIMAL(9,2) as 10.16, and d, set from s, is
            // 30.49.
            Assert.Equal("30.49 10.16 30.49", s.Value + " " + a.Value + " " + d.Value);
        }
    }

    [Fact]
    public void AggregatesOfAnExpressionTakeItsType()
    {
        Run("CREATE TABLE line (id INTEGER NOT NULL PRIMARY KEY, price DECIMAL(9,2), qty INTEGER, big BIGINT)");
        Run("INSERT INTO line VALUES (1, 2.50, 4, 7), (2, 1.25, 2, 8), (3, 3.00, 1, NULL)");
        using (DB2Command cmd = new DB2Command("SELECT SUM(price * qty), SUM(CASE WHEN qty > 1 THEN price ELSE 0 END), SUM(COALESCE(big, 0)), MAX(COALESCE(big, 0)), SUM(a)"
            + " FROM (SELECT line.*, price * 2 AS a FROM line) AS x", conn))
        using (DB2DataReader r = cmd.ExecuteReader())
        {
            // SUM(price * qty) = 2.50*4 + 1.25*2 + 3.00*1 = 15.50. The CASE sum is 2.50 + 1.25 =
            // 3.75. The COALESCE sum is 7 + 8 + 0 = 15, with a maximum of 8, both BIGINT. SUM(a) =
            // 5.00 + 2.50 + 6.00 = 13.50.
            Assert.Equal("DECIMAL DECIMAL BIGINT BIGINT DECIMAL", string.Join(" ", Enumerable.Range(0, 5).Select(r.GetDataTypeName)));
            Assert.True(r.Read());
            Assert.Equal(new object[] { 15.50m, 3.75m, 15L, 8L, 13.50m }, Enumerable.Range(0, 5).Select(r.GetValue));
        }
        using (DB2Command cmd = new DB2Command("SELECT SUM(qty * 2), SUM(ALL CASE WHEN qty > 1 THEN 1 ELSE 0 END) FROM line WHERE id > 3", conn))
        using (DB2DataReader r = cmd.ExecuteReader())       // no first value: SUM of an INTEGER an INTEGER
            Assert.Equal("INTEGER INTEGER", string.Join(" ", Enumerable.Range(0, 2).Select(r.GetDataTypeName)));
    }

    [Fact]
    public void LikeComparesCase()
    {
        Run("INSERT INTO fruit (id, name) VALUES (1, 'Apple'), (2, 'apple')");
        // LIKE 'a%' matches lower-case apple only, so the count is 1.
        Assert.Equal(1L, Convert.ToInt64(Scalar("SELECT COUNT(*) FROM fruit WHERE name LIKE 'a%'")));
    }

    [Fact]
    public void AddingMonthsKeepsTheDayWithinTheMonth()
    {
        Run("CREATE TABLE member (joined DATE)");
        Run("INSERT INTO member VALUES ('2020-02-29')");
        // The leap-day date plus 12 months, or minus one year, lands on the 28th, the last day of
        // a February with no 29th.
        Assert.Equal(new DateTime(2021, 2, 28), Convert.ToDateTime(Scalar("SELECT (joined + 12 MONTHS) FROM member")));
        Assert.Equal(new DateTime(2019, 2, 28), Convert.ToDateTime(Scalar("SELECT (joined + -1 YEARS) FROM member")));
    }

    [Fact]
    public void ABlankStatementFailsWith42617()
    {
        // A statement of blanks only raises 42617.
        DB2Exception e = Assert.Throws<DB2Exception>(() => Run("   "));
        Assert.Equal("42617", e.Errors[0].SQLState);
    }

    // The stand-in's types, catalog and errors as the server's

    [Fact]
    public void ModOfIntegersIsAnIntegerOfTheOperandsType()
    {
        Run("INSERT INTO fruit (id, stock) VALUES (7, 7000000123)");
        // 7000000123 mod 1000 is 123 as a long. 7 mod 4 is 3 as an int. With id cast to BIGINT, it
        // is 3 as a long.
        Assert.Equal(new object[] { 123L, 3, 3L }, new[] { Scalar("SELECT MOD(stock, 1000) FROM fruit"), Scalar("SELECT MOD(id, 4) FROM fruit"),
            Scalar("SELECT MOD(CAST(id AS BIGINT), 4) FROM fruit") });   // the last is EF's int % long
        Run("CREATE TABLE bin (id INTEGER, q INTEGER, s SMALLINT)");   // typed by the operands, not by a first NULL
        Run("INSERT INTO bin VALUES (1, NULL, NULL), (2, 5, 5)");
        using (DB2Command cmd = new DB2Command("SELECT MOD(q, 4), MOD(s, 4) FROM bin ORDER BY id", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            // Row 1 has nulls in q and s, yet both MOD columns are int. Row 2 gives 5 mod 4 = 1
            // for each.
            Assert.Equal(new[] { typeof(int), typeof(int) }, new[] { reader.GetFieldType(0), reader.GetFieldType(1) });
            Assert.True(reader.Read() && reader.IsDBNull(0) && reader.IsDBNull(1) && reader.Read());
            Assert.Equal(new object[] { 1, 1 }, new[] { reader.GetValue(0), reader.GetValue(1) });
        }
        Run("INSERT INTO fruit (id, price) VALUES (1, 2)");   // CASE and COALESCE typed by their branches, not by a first 0
        using (DB2Command cmd = new DB2Command("SELECT COALESCE(stock, 0), MOD(COALESCE(stock, 0), 1000), CASE WHEN id > 1 THEN (SELECT MAX(stock) FROM fruit) END, COALESCE(price, 0) FROM fruit ORDER BY id", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            // The id 1 row, with a null stock and a price of 2, reads first. The id 7 row gives
            // stock 7000000123, 123 for the MOD, MAX(stock) from the CASE since id > 1, and 0.0
            // for its null price.
            Assert.Equal(new[] { typeof(long), typeof(long), typeof(long), typeof(double) }, Enumerable.Range(0, 4).Select(reader.GetFieldType));
            Assert.True(reader.Read() && reader.Read());
            Assert.Equal(new object[] { 7000000123L, 123L, 7000000123L, 0.0 }, Enumerable.Range(0, 4).Select(reader.GetValue));
        }
    }

    [Fact]
    public void DeriveParametersGivesALikeMarkerItsColumnsType()
    {
        using (DB2Command cmd = new DB2Command("SELECT id FROM fruit WHERE name LIKE ? OR name NOT LIKE ?", conn))
        {
            DB2CommandBuilder.DeriveParameters(cmd);
            // Both LIKE markers take the name column's size, 20.
            Assert.Equal(new[] { 20, 20 }, cmd.Parameters.Cast<DB2Parameter>().Select(p => p.Size));
        }
    }

    [Fact]
    public void SyscatTablesLeavesOutTheProcedureTables()
    {
        Run(StockProcedure);
        // After a procedure is created, SYSCAT.TABLES still counts only fruit.
        Assert.Equal(1, Convert.ToInt32(Scalar("SELECT COUNT(*) FROM SYSCAT.TABLES")));
    }

    [Fact]
    public void EachConstraintErrorHasItsOwnSqlState()
    {
        Run("CREATE TABLE lot (id INTEGER, fruit INTEGER NOT NULL REFERENCES fruit (id), n INTEGER CHECK (n > 0))");
        Run("INSERT INTO fruit (id) VALUES (1)");
        // A null fruit breaks NOT NULL (23502, -407), fruit 9 has no parent row (23503, -530), and
        // n of 0 fails the check (23513, -545).
        Assert.Equal(new[] { "23502 -407", "23503 -530", "23513 -545" }, new[] { "NULL, 1", "9, 1", "1, 0" }.Select(v =>
            Assert.Throws<DB2Exception>(() => Run("INSERT INTO lot VALUES (1, " + v + ")")).Errors[0]).Select(e => e.SQLState + " " + e.NativeError));
        // The procedure inserts k as the fruit, so k = 9 breaks the foreign key inside the body.
        Run("CREATE PROCEDURE addlot (IN k INTEGER) LANGUAGE SQL BEGIN INSERT INTO lot VALUES (1, k, 1); END");
        Assert.Equal("23503", Assert.Throws<DB2Exception>(() => Run("CALL addlot(9)")).Errors[0].SQLState);   // from a procedure's body
    }

    [Fact]
    public void AProcedureMadeWithoutASchemaIsInTheUsersSchema()
    {
        Run(StockProcedure);
        // Every row of Procedures and ProcedureParameters carries the upper-case user id as its
        // schema, and Distinct leaves just that one.
        Assert.Equal(new[] { conn.UserId.ToUpper() }, new[] { "Procedures", "ProcedureParameters" }
            .SelectMany(c => conn.GetSchema(c).Select().Select(row => (string)row["PROCEDURE_SCHEMA"])).Distinct());
    }

    // The stand-in's rows and types, as the server gives them.

    [Fact]
    public void AKeysetResultSetWithoutTheKeyChangesTheRowItStandsOn()
    {
        Run("INSERT INTO fruit (id, name, price) VALUES (1, 'fig', 2), (2, 'fig', 2)");
        // The view figs leaves out id.
        Run("CREATE VIEW figs AS SELECT name, price FROM fruit");
        // The queries use a self-join, DISTINCT, GROUP BY, the view, UNION ALL, a WITH, and a join
        // to a WITH. After ReadFirst, SetDouble and Delete must each throw.
        foreach (string sql in new[] { "SELECT f.name, f.price FROM fruit f JOIN fruit g ON g.id = f.id ORDER BY f.id DESC",
            "SELECT DISTINCT name, price FROM fruit", "SELECT name, price FROM fruit GROUP BY name, price", "SELECT name, price FROM figs",
            "SELECT name, price FROM fruit UNION ALL SELECT name, price FROM fruit", "WITH w AS (SELECT name, price FROM fruit) SELECT * FROM w",
            "WITH w AS (SELECT id FROM fruit) SELECT f.name, f.price FROM fruit f JOIN w ON w.id = f.id" })
            using (DB2Command cmd = new DB2Command(sql, conn))
            using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
            {                                              // rows it can't read again by their ids: read-only
                Assert.True(rs.ReadFirst());
                Assert.Throws<InvalidOperationException>(() => rs.SetDouble(1, 4));
                Assert.Throws<InvalidOperationException>(() => rs.Delete());
            }
        Run("CREATE TABLE shop.fruit (id INTEGER PRIMARY KEY, name VARCHAR(20), price DOUBLE)");   // one of the same name in a schema
        Run("INSERT INTO shop.fruit (id, name, price) VALUES (1, 'fig', 2), (2, 'fig', 2)");
        // In each table, the first row in id descending order, id 2, gets price 3, and the last,
        // id 1, is deleted.
        foreach (string table in new[] { "shop.fruit", "fruit" })
            using (DB2Command cmd = new DB2Command("SELECT name, price FROM " + table + " ORDER BY id DESC", conn))
            using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
            {
                Assert.True(rs.ReadFirst());
                rs.SetDouble(1, 3);
                rs.Update();
                Assert.True(rs.ReadLast());
                rs.Delete();
            }
        // Both tables keep only id 2 at 3.0, so the schema-qualified table and the unqualified one
        // were each changed on their own.
        Assert.Equal(new object[] { "2:3.0", "2:3.0" }, new[] { "fruit", "shop.fruit" }.Select(t => Scalar("SELECT group_concat(id || ':' || price) FROM " + t)));
        // Removes the file the shop schema leaves beside the database file.
        File.Delete(Path.Combine(Path.GetDirectoryName(file), "." + Path.GetFileName(file) + ".shop"));
    }

    [Fact]
    public void ArithmeticIsTypedByItsOperandsTheSameForEveryRow()
    {
        Run("INSERT INTO fruit (id, stock) VALUES (1, 7000000000), (2, 5)");
        using (DB2Command cmd = new DB2Command("SELECT stock + 1000000000, n, id * 2, CAST(id AS DECIMAL(9,2)) FROM (SELECT id, stock, stock / 7 AS n FROM fruit) AS t ORDER BY id DESC", conn))
        using (DB2DataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            // The id 2 row reads first: 5 + 1000000000 = 1000000005, 5 / 7 = 0 as a long, 2 * 2 =
            // 4, and 2 as a decimal.
            Assert.Equal(new object[] { 1000000005L, 0L, 4, 2m }, new[] { reader.GetValue(0), reader.GetValue(1), reader.GetValue(2), reader.GetValue(3) });
            Assert.True(reader.Read());
            // The id 1 row gives 8000000000, 7000000000 / 7 = 1000000000, 2 and 1, in the same
            // types as the first row.
            Assert.Equal(new object[] { 8000000000L, 1000000000L, 2, 1m }, new[] { reader.GetValue(0), reader.GetValue(1), reader.GetValue(2), reader.GetValue(3) });
        }
    }

    [Fact]
    public void AScrollableSelectDistinctKeepsItsRows()
    {
        Run("INSERT INTO fruit (id, name) VALUES (1, 'fig'), (2, 'fig')");
        // The two fig rows fold into one by DISTINCT or GROUP BY, whether comments stand before,
        // inside or around the keywords.
        foreach (string sql in new[] { "SELECT DISTINCT name FROM fruit", "-- names\nSELECT DISTINCT name FROM fruit", "SELECT /* once */ DISTINCT name FROM fruit",
            "SELECT name FROM fruit/* by name */GROUP BY name" })
        using (DB2Command cmd = new DB2Command(sql, conn))
        {
            using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable))
            {
                // ReadPrevious from the last row is false because the set holds a single row.
                // Asking for Updatable gives a set that isn't.
                Assert.True(rs.ReadLast());
                Assert.False(rs.ReadPrevious());
            }
            using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
                Assert.False(rs.Updatable);
        }
        Run("CREATE TABLE tag (distinct_no INTEGER, label VARCHAR(10))");        // one table, no DISTINCT: updatable
        // A column named distinct_no and comments holding FROM must not make these look like
        // DISTINCT queries or joins, so each is updatable.
        foreach (string sql in new[] { "SELECT distinct_no, label FROM tag", "SELECT label /* FROM elsewhere */, distinct_no FROM tag", "SELECT label/* x */FROM tag" })
        using (DB2Command cmd = new DB2Command(sql, conn))
        using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
            Assert.True(rs.Updatable, sql);
    }

    [Fact]
    public void AMarkerInArithmeticTakesTheOtherOperandsType()
    {
        Run("INSERT INTO fruit (id, stock) VALUES (1, 5), (2, 7000000000)");
        using (DB2Command cmd = new DB2Command("SELECT stock + ? FROM fruit ORDER BY id", conn))
        {
            cmd.Parameters.Add(new DB2Parameter("p0", 1L));
            using (DB2DataReader reader = cmd.ExecuteReader())
                Assert.Equal(new object[] { 6L, 7000000001L }, new[] { reader.Read() ? reader.GetValue(0) : null, reader.Read() ? reader.GetValue(0) : null });
        }
    }

    [Fact]
    public void AvgOfAnIntegerIsAnIntegerWithoutItsFraction()
    {
        Run("CREATE TABLE line (id INTEGER NOT NULL PRIMARY KEY, qty INTEGER, sm SMALLINT)");
        Run("INSERT INTO line VALUES (1, 4, 4), (2, 3, 3), (3, 1, 1)");
        Func<string, string> read = sql =>
        {
            using (DB2Command cmd = new DB2Command(sql, conn))
            using (DB2DataReader r = cmd.ExecuteReader())
            {
                // Builds the type name and CLR type name, then for each row either - for a null
                // first value or first/second.
                string s = r.GetDataTypeName(0) + " " + r.GetFieldType(0).Name;
                while (r.Read()) s += " " + (r.IsDBNull(0) ? "-" : r.GetInt32(0) + "/" + r.GetValue(1));
                return s;
            }
        };
        // AVG of 4, 3 and 1 is 8 / 3, which drops its fraction to 2, and sm gives the same.
        // Grouped by id, id 1's CASE is null, then 3/3 and 1/1. No row matches id > 3. The window
        // AVG repeats 2/2 on all three rows.
        Assert.Equal(new[] { "INTEGER Int32 2/2", "INTEGER Int32 - 3/3 1/1", "INTEGER Int32 -", "INTEGER Int32 2/2 2/2 2/2" }, new[] { "SELECT AVG(qty), AVG(sm) FROM line",
            "SELECT AVG(CASE WHEN id > 1 THEN qty END), AVG(sm) FROM line GROUP BY id", "SELECT AVG(qty) FROM line WHERE id > 3", "SELECT AVG(qty) OVER (), AVG(sm) OVER () FROM line" }.Select(read));
    }

    [Fact]
    public void DateTimeAndCastsInASelectListAreTypedByTheirType()
    {
        Run("CREATE TABLE line (id INTEGER NOT NULL PRIMARY KEY, stamp TIMESTAMP)");
        Run("INSERT INTO line VALUES (1, '2025-03-04-10.11.12.000000')");
        foreach (int id in new[] { 0, 1 })
        using (DB2Command cmd = new DB2Command("SELECT DATE(stamp), TIME(stamp), CAST(stamp AS DATE), CAST(stamp AS TIME), TIMESTAMP(stamp) FROM line WHERE id = " + id, conn))
        using (DB2DataReader r = cmd.ExecuteReader())
        {
            // The id 0 query returns no row, yet the columns are still typed DATE, TIME, DATE,
            // TIME and TIMESTAMP.
            Assert.Equal("DATE TIME DATE TIME TIMESTAMP", string.Join(" ", Enumerable.Range(0, 5).Select(r.GetDataTypeName)));
            Assert.Equal(id == 1, r.Read());
            if (id == 1)
                Assert.Equal(new object[] { new DateTime(2025, 3, 4), new TimeSpan(10, 11, 12), new DateTime(2025, 3, 4), new TimeSpan(10, 11, 12) },
                    new object[] { r.GetDateTime(0), r.GetTimeSpan(1), r.GetValue(2), r.GetValue(3) });
        }
    }

    [Fact]
    public void AggregatesWithAHavingAndNoGroupByAreTyped()
    {
        // fruit is empty, so HAVING drops the single aggregate row, yet the types are still
        // INTEGER, BIGINT and INTEGER.
        using (DB2Command cmd = new DB2Command("SELECT COUNT(*), MAX(stock), AVG(id) FROM fruit HAVING COUNT(*) > 1", conn))
        using (DB2DataReader r = cmd.ExecuteReader())
            Assert.Equal("INTEGER BIGINT INTEGER", string.Join(" ", Enumerable.Range(0, 3).Select(r.GetDataTypeName)));
    }

    // A table of order lines, two timestamps written in the server's form and one sent as a parameter
    void Lines()
    {
        Run("CREATE TABLE line (id INTEGER NOT NULL PRIMARY KEY, price DECIMAL(9,2), qty INTEGER, stamp TIMESTAMP)");
        // The three lines total 2.50*4 = 10.00, 1.25*3 = 3.75 and 3.00*1 = 3.00, and the third
        // stamp comes from a DateTime parameter.
        Run("INSERT INTO line VALUES (1, 2.50, 4, '2025-03-04-10.11.12.000000'), (2, 1.25, 3, '2025-03-04-18.00.00.000000'), (3, 3.00, 1, ?)",
            new DateTime(2025, 3, 5, 9, 0, 0));
    }

    string Ids(string sql, params object[] values)         // the first column of the rows
    {
        using (DB2Command cmd = new DB2Command(sql, conn))
        {
            foreach (object value in values)
                cmd.Parameters.Add(new DB2Parameter("p" + cmd.Parameters.Count, value));
            using (DB2DataReader r = cmd.ExecuteReader())
                return string.Join(" ", Enumerable.Range(0, 9).TakeWhile(i => r.Read()).Select(i => r.GetValue(0)));
        }
    }

    [Fact]
    public void ADecimalParameterComparesAsANumberWithAnExpression()
    {
        Lines();
        // Against 5.00, id 1 is above and ids 2 and 3 below. The qty groups 4, 3 and 1 sum prices
        // of 2.50, 1.25 and 3.00, so qty 1 and 4 exceed 2.00. Prices of at least 2.50 give ids 1
        // and 3, and equal to 2.50 gives id 1. 10 / 3, about 3.33, lets through only the 3.00
        // total, id 3.
        Assert.Equal(new[] { "1", "2 3", "1 4", "1 3", "1", "3" }, new[] { Ids("SELECT id FROM line WHERE price * qty > ? ORDER BY id", 5.00m),
            Ids("SELECT id FROM line WHERE price * qty < ? ORDER BY id", 5.00m), Ids("SELECT qty FROM line GROUP BY qty HAVING SUM(price) > ? ORDER BY qty", 2.00m),
            Ids("SELECT id FROM line WHERE COALESCE(price, 0) >= ? ORDER BY id", 2.50m), Ids("SELECT id FROM line WHERE price = ?", 2.50m), Ids("SELECT id FROM line WHERE price * qty < ?", 10m / 3) });
        // Decimal parameters concatenate with their two places: 0.10 and 2.50.
        Assert.Equal("=0.102.50", Ids("SELECT CONCAT('=', ?) || ? FROM line WHERE id = 1", 0.10m, 2.50m));
    }

    [Fact]
    public void CurrentDateAndCurrentTimeAreTheLocalDateAndTime()
    {
        Lines();
        // All three stamps fall before today, so the count is 3.
        Assert.Equal("3", Ids("SELECT COUNT(*) FROM line WHERE stamp < CURRENT DATE"));
        using (DB2Command cmd = new DB2Command("SELECT CURRENT DATE, CURRENT TIME, CURRENT TIMESTAMP, CURRENT_DATE, CURRENT_TIME FROM SYSIBM.SYSDUMMY1", conn))
        using (DB2DataReader r = cmd.ExecuteReader())
        {
            // CURRENT DATE, TIME and TIMESTAMP, and the underscore forms, are typed DATE, TIME,
            // TIMESTAMP, DATE and TIME.
            Assert.Equal("DATE TIME TIMESTAMP DATE TIME", string.Join(" ", Enumerable.Range(0, 5).Select(r.GetDataTypeName)));
            Assert.True(r.Read());
            DateTime now = r.GetDateTime(2);
            // The timestamp is within a minute of the local clock, and the date and time columns
            // match its date and its time to the second.
            Assert.True((DateTime.Now - now).Duration() < TimeSpan.FromMinutes(1));
            Assert.Equal(new object[] { now.Date, new TimeSpan(now.Hour, now.Minute, now.Second), now.Date }, new object[] { r.GetDateTime(0), r.GetTimeSpan(1), r.GetDateTime(3) });
        }
    }

    [Fact]
    public void CursorClausesRunAsWithoutThem()
    {
        Lines();
        // Each trailing cursor or isolation clause is accepted and leaves the rows unchanged.
        foreach (string c in new[] { "FOR READ ONLY", "FOR FETCH ONLY", "WITH UR", "WITH CS", "WITH RS", "FOR READ ONLY WITH RR", "FOR UPDATE OF price", "FOR FETCH ONLY OPTIMIZE FOR 2 ROWS WITH UR", "WITH RS USE AND KEEP UPDATE LOCKS" })
            Assert.Equal("1 2 3", Ids("SELECT id FROM line ORDER BY id " + c));
        foreach (string c in new[] { "FOR READ ONLY", "FOR FETCH ONLY WITH CS", "FOR UPDATE OF price", "WHERE qty <> '/* FOR READ ONLY */' FOR UPDATE" })
            using (DB2Command cmd = new DB2Command("SELECT id, price FROM line " + c, conn))
            using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Sensitive | DB2ResultSetOptions.Updatable))
            {
                // Only statements ending in FOR UPDATE are updatable; the FOR READ ONLY inside the
                // string literal doesn't count. Each updatable one sets the first row's price to
                // 9.5.
                Assert.Equal(c.Contains("FOR UPDATE"), rs.Updatable);
                Assert.True(rs.ReadFirst());
                if (rs.Updatable) { rs.SetDecimal(1, 9.5m); rs.Update(); }
            }
        Assert.Equal(9.5m, Scalar("SELECT price FROM line WHERE id = 1"));
    }

    [Fact]
    public void LabelledDurationsChangeADateOrATimestampInEitherForm()
    {
        Lines();
        using (DB2Command cmd = new DB2Command("SELECT (stamp + 1 DAYS), stamp + 1 DAY, stamp - 2 HOURS, stamp + 1 MONTH - 30 SECONDS, CURRENT DATE - 30 DAYS FROM line ORDER BY id", conn))
        using (DB2DataReader r = cmd.ExecuteReader())
        {
            Assert.Equal("TIMESTAMP TIMESTAMP TIMESTAMP TIMESTAMP DATE", string.Join(" ", Enumerable.Range(0, 5).Select(r.GetDataTypeName)));
            Assert.True(r.Read());
            // For row 1, at 10:11:12: one day on, the same again, two hours back, and a month on
            // less 30 seconds, giving 10:10:42. CURRENT DATE - 30 DAYS stays a DATE.
            Assert.Equal(new object[] { new DateTime(2025, 3, 5, 10, 11, 12), new DateTime(2025, 3, 5, 10, 11, 12), new DateTime(2025, 3, 4, 8, 11, 12),
                new DateTime(2025, 4, 4, 10, 10, 42), DateTime.Today.AddDays(-30) }, Enumerable.Range(0, 5).Select(r.GetValue));
            Assert.True(r.Read() && r.Read());
            // The third row's stamp, from the parameter, plus one day.
            Assert.Equal(new DateTime(2025, 3, 6, 9, 0, 0), r.GetDateTime(1));
        }
        // All three stamps lie between five years ago and 30 days ago.
        Assert.Equal("1 2 3", Ids("SELECT id FROM line WHERE stamp > CURRENT TIMESTAMP - 5 YEARS AND stamp < CURRENT DATE - 30 DAYS ORDER BY id"));
        // The duration may be an expression or a quoted column name. A null parameter as the
        // duration makes the sum null.
        Assert.Equal(new[] { "1", "1" }, new[] { Ids("SELECT id FROM line WHERE stamp + (qty * 2) DAYS > '2025-03-12' AND stamp + \"QTY\" DAYS > '2025-03-08'"), Ids("SELECT id FROM line WHERE stamp + ? DAYS IS NULL AND id = 1", DBNull.Value) });
        // Rows 1 and 2 share a day, so DATE(stamp) + 1 DAY equals the midnight parameter for both.
        Assert.Equal("1 2", Ids("SELECT id FROM line WHERE DATE(stamp) + 1 DAY = ? AND (DATE(stamp) + 1 DAYS) = ? ORDER BY id", new DateTime(2025, 3, 5), new DateTime(2025, 3, 5)));
    }

    [Fact]
    public void WithDefaultGivesItsValueOrTheColumnTypesAndLobLengthsCountKMG()
    {
        Run("CREATE TABLE dflt (ts TIMESTAMP, n INTEGER NOT NULL WITH DEFAULT, m INTEGER NOT NULL WITH DEFAULT 5, d DATE WITH DEFAULT CURRENT DATE, b BLOB(64K), c CLOB(1M), g CLOB(2G))");
        Run("INSERT INTO dflt (ts) VALUES (NULL)");
        using (DB2Command cmd = new DB2Command("SELECT n, m, d, b, c, g FROM dflt", conn))
        using (DB2DataReader r = cmd.ExecuteReader())
        {
            Assert.True(r.Read());
            // n has NOT NULL WITH DEFAULT and no value, so it gets its type's 0. m gets its given
            // 5, and d gets today.
            Assert.Equal(new object[] { 0, 5, DateTime.Today }, Enumerable.Range(0, 3).Select(r.GetValue));
            // 64K = 65536 and 1M = 1048576. 2G would be 2147483648, past Int32, so it is reported
            // as 2147483647.
            Assert.Equal(new object[] { 65536, 1048576, 2147483647 }, r.GetSchemaTable().Rows.Cast<DataRow>().Skip(3).Select(x => x["ColumnSize"]));
        }
    }

    [Fact]
    public void WithDefaultInAColumnAddedWithoutTheWordColumnIsTheColumnTypes()
    {
        Run("CREATE TABLE charge (id INTEGER)");
        Run("INSERT INTO charge VALUES (1)");
        // Columns added with ADD and no COLUMN keyword: the existing row gets 0 for INTEGER and
        // DateTime's minimum for DATE.
        Run("ALTER TABLE charge ADD amount INTEGER NOT NULL WITH DEFAULT");
        Run("ALTER TABLE charge ADD due DATE WITH DEFAULT");
        using (DB2Command cmd = new DB2Command("SELECT amount, due FROM charge", conn))
        using (DB2DataReader r = cmd.ExecuteReader())
            Assert.Equal(new object[] { 0, new DateTime(1, 1, 1) }, r.Read() ? new[] { r.GetValue(0), r.GetValue(1) } : null);
    }

    // LOB and XML columns in a result set that scrolls
    [Fact]
    public void ALobOrXmlColumnIsReadAndChangedThroughAScrollableResultSet()
    {
        // 40000-character bodies, so the CLOB values are large.
        string t = new string('t', 40000), u = new string('u', 40000);
        Run("CREATE TABLE doc (id INTEGER NOT NULL PRIMARY KEY, body CLOB(1048576), x XML)");
        Run("INSERT INTO doc VALUES (1, ?, '<a/>'), (2, ?, '<b/>')", t, u);
        using (DB2Command cmd = new DB2Command("SELECT id, body, x FROM doc ORDER BY id", conn))
        using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
        {
            Assert.True(rs.ReadLast());
            // ReadLast reads row 2's CLOB and XML, and ReadFirst then reads row 1's body.
            Assert.Equal(u + "<b/>", rs.GetString(1) + rs.GetString(2));
            Assert.True(rs.ReadFirst());
            Assert.Equal(t, rs.GetString(1));
            rs.SetString(1, "one");
            rs.Update();
            DB2UpdatableRecord record = rs.CreateRecord();
            record.SetInt32(0, 3);
            record.SetString(1, "three");
            // The XML column of the new record is set from UTF-8 bytes.
            record.SetValue(2, System.Text.Encoding.UTF8.GetBytes("<c/>"));
            rs.Insert(record);
        }
        // With id 2 left out: one<a/> for the updated row and three<c/> for the inserted one.
        Assert.Equal("one<a/> three<c/>", Ids("SELECT body || x FROM doc WHERE id <> 2 ORDER BY id"));
    }

    // A column a record leaves unset goes as DEFAULT in the result set's INSERT
    [Fact]
    public void DefaultInValuesAndAColumnARecordLeavesUnsetTakeTheColumnsDefault()
    {
        // twice is generated as id * 2, and tag defaults to none.
        Run("CREATE TABLE pad (id INTEGER NOT NULL, tag VARCHAR(8) WITH DEFAULT 'none', twice INTEGER GENERATED ALWAYS AS (id * 2), body CLOB(1K))");
        Run("INSERT INTO pad VALUES (1, DEFAULT, DEFAULT, DEFAULT), (3, 'x', DEFAULT, 'b')");
        using (DB2Command cmd = new DB2Command("SELECT id, body FROM pad", conn))
        using (DB2ResultSet rs = cmd.ExecuteResultSet(DB2ResultSetOptions.Scrollable | DB2ResultSetOptions.Updatable))
        {
            DB2UpdatableRecord record = rs.CreateRecord();
            record.SetInt32(0, 2);
            rs.Insert(record);
        }
        // DEFAULT in VALUES gives row 1 tag none, twice 2 and a null body. The record sets only id
        // 2, so its row gets none, twice 4 and a null body, which COALESCE turns into an empty
        // string.
        Assert.Equal("none2 none4 x6b", Ids("SELECT tag || twice || COALESCE(body, '') FROM pad ORDER BY id"));
    }

    [Fact]
    public void AProcedureConcatenatesADecimalParameterWithItsDeclaredScale()
    {
        Run("CREATE PROCEDURE note (IN amount DECIMAL(9,2), INOUT memo VARCHAR(60)) BEGIN SET memo = memo || ' moved ' || amount; END");
        using (DB2Command cmd = new DB2Command("note", conn) { CommandType = CommandType.StoredProcedure })
        {
            cmd.Parameters.Add("amount", 0.5m);
            DB2Parameter memo = cmd.Parameters.Add("memo", DB2Type.VarChar, 60);
            memo.Direction = ParameterDirection.InputOutput;
            memo.Value = "second";
            cmd.ExecuteNonQuery();
            // 0.5 passed into DECIMAL(9,2) appears as 0.50 in the concatenation.
            Assert.Equal("second moved 0.50", memo.Value);
        }
    }

    [Fact]
    public void AProcedureGivesADecimalParameterInConcatItsDeclaredScale()
    {
        Run("CREATE PROCEDURE tag (IN amount DECIMAL(9,3), OUT memo VARCHAR(60)) BEGIN SET memo = CONCAT(CONCAT('x', amount), CONCAT(amount, 'y')); END");
        using (DB2Command cmd = new DB2Command("CALL tag(?, ?)", conn))
        {
            cmd.Parameters.Add("amount", 1.5m);
            DB2Parameter memo = cmd.Parameters.Add("memo", DB2Type.VarChar, 60);
            memo.Direction = ParameterDirection.Output;
            cmd.ExecuteNonQuery();
            // 1.5 passed into DECIMAL(9,3) appears as 1.500 on both sides of the nested CONCATs.
            Assert.Equal("x1.5001.500y", memo.Value);
        }
    }

    [Fact]
    public void AProcedureHoldsADecimalParameterToItsDeclaredScale()
    {
        Run("CREATE TABLE kept (v DECIMAL(9,3), memo VARCHAR(20))");
        Run("CREATE PROCEDURE keep (IN amount DECIMAL(9,2)) BEGIN INSERT INTO kept VALUES (amount, 'x' || amount); END");
        // 0.555 passed into DECIMAL(9,2) is held as 0.55, so v stores 0.550, memo gets x0.55, and
        // v = 0.55 finds the row.
        Run("CALL keep(?)", 0.555m);
        Assert.Equal("x0.55", Ids("SELECT memo FROM kept WHERE v = 0.55"));
    }
}
