/*
 * Exercises IfxConnection and its commands, readers, transactions, data adapter, bulk copy, schema
 * collections, XML output and result sets against a local database file. xUnit builds a new class
 * instance for each test, so every test gets its own temporary file from the field initializer.
 * The constructor opens one connection that the whole test shares and creates the fruit table on
 * it. Dispose closes that connection before deleting the file. Most statements go through Run,
 * which binds its arguments as positional parameters and returns the affected-row count.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Xml;
using IBM.Data.Prireria;
using Xunit;

// The Prireria provider's native path through IfxConnection, against the call-level library
// stand-in (stubs/cli, SQLite underneath): each test opens its own database file.
public class PrireriaNativeTests : IDisposable
{
    /// <summary>
    /// A GUID formatted with "N" has no hyphens, so each instance gets a distinct, plain file name
    /// in the temp directory.
    /// </summary>
    readonly string file = Path.Combine(Path.GetTempPath(), "ifxtests-" + Guid.NewGuid().ToString("N") + ".db");
    readonly IfxConnection conn;

    public PrireriaNativeTests()
    {
        conn = new IfxConnection("Database=" + file);
        conn.Open();
        // Every test starts from this four-column table. Because id is the primary key, the
        // duplicate-key test can force a constraint error.
        Run("CREATE TABLE fruit (id INTEGER PRIMARY KEY, name VARCHAR(20), price DOUBLE, stock BIGINT)");
    }

    public void Dispose()
    {
        // The connection is disposed before the file is deleted, so the provider no longer holds
        // the file when it is removed.
        conn.Dispose();
        File.Delete(file);
    }

    /// <summary>
    /// Each value is added as a parameter named from the current count, so the first becomes p0 and
    /// the second p1. The values fill the ? markers in argument order, and the command is disposed
    /// after its row count is returned.
    /// </summary>
    int Run(string sql, params object[] values)
    {
        using (IfxCommand cmd = new IfxCommand(sql, conn))
        {
            foreach (object value in values)
                cmd.Parameters.Add(new IfxParameter("p" + cmd.Parameters.Count, value));
            return cmd.ExecuteNonQuery();
        }
    }

    [Fact]
    public void OpenAndClose()
    {
        // A second connection opens on the same file while the fixture's connection is open, and
        // its State follows Open and Close.
        using (IfxConnection other = new IfxConnection("Database=" + file))
        {
            other.Open();
            Assert.Equal(ConnectionState.Open, other.State);
            other.Close();
            Assert.Equal(ConnectionState.Closed, other.State);
        }
    }

    [Fact]
    public void OpenOfADatabaseThatCannotBeOpenedThrowsIfxException()
    {
        // The database path sits under a directory named after the test file plus ".missing",
        // which does not exist, so opening it fails.
        using (IfxConnection other = new IfxConnection("Database=" + Path.Combine(file + ".missing", "x.db")))
        {
            IfxException e = Assert.Throws<IfxException>(() => other.Open());
            // The failure is reported as SQLSTATE 08001 in the first error entry, and the
            // connection stays Closed after the failed Open.
            Assert.Equal("08001", e.Errors[0].SQLState);
            Assert.Equal(ConnectionState.Closed, other.State);
        }
    }

    [Fact]
    public void ExecuteNonQueryWithParametersReturnsRowsAffected()
    {
        Assert.Equal(1, Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 1, "apple", 0.5, 10L));
        Assert.Equal(1, Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 2, "pear", 0.75, 20L));
        // Both rows have a price above 0.1 (0.5 and 0.75), so the update reports 2 affected rows.
        Assert.Equal(2, Run("UPDATE fruit SET stock = stock + ? WHERE price > ?", 5L, 0.1));
        using (IfxCommand cmd = new IfxCommand("INSERT INTO fruit (id, name) VALUES (?, ?)", conn))
        {
            cmd.Parameters.Add(new IfxParameter("p0", 3));
            cmd.Parameters.Add(new IfxParameter("p1", "fig"));
            cmd.ExecuteNonQuery();
            // The clone is obtained through ICloneable and carries the text and both parameters.
            // Setting only its id to 4 inserts a second "fig" row, which the count of 2 below
            // checks.
            IfxCommand copy = (IfxCommand)((ICloneable)cmd).Clone();
            copy.Parameters[0].Value = 4;
            copy.ExecuteNonQuery();
        }
        Assert.Equal(2, Convert.ToInt32(new IfxCommand("SELECT COUNT(*) FROM fruit WHERE name = 'fig'", conn).ExecuteScalar()));
    }

    [Fact]
    public void AFailingStatementThrowsIfxExceptionAndTheConnectionGoesOn()
    {
        Run("INSERT INTO fruit (id) VALUES (?)", 1);
        // Inserting id 1 a second time breaks the primary key and raises SQLSTATE 23505. The next
        // insert on the same connection then succeeds, showing the connection is still usable.
        IfxException e = Assert.Throws<IfxException>(() => Run("INSERT INTO fruit (id) VALUES (?)", 1));
        Assert.Equal("23505", e.Errors[0].SQLState);
        Assert.Equal(1, Run("INSERT INTO fruit (id) VALUES (?)", 2));
    }

    [Fact]
    public void ExecuteReaderReadsTypedValues()
    {
        // This row has a non-ASCII name and a stock of 5000000000, which is above Int32.MaxValue,
        // so both the text path and the 64-bit path are read back. The second row leaves name,
        // price and stock null.
        Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 1, "äpfel", 1.25, 5000000000L);
        Run("INSERT INTO fruit (id) VALUES (?)", 2);
        using (IfxCommand cmd = new IfxCommand("SELECT id, name, price, stock FROM fruit ORDER BY id", conn))
        using (IfxDataReader reader = cmd.ExecuteReader())
        {
            Assert.Equal(4, reader.FieldCount);
            Assert.True(reader.Read());
            Assert.Equal(1, reader.GetInt32(0));
            Assert.Equal("äpfel", reader.GetString(1));
            Assert.Equal(1.25, reader.GetDouble(2));
            Assert.Equal(5000000000L, reader.GetInt64(3));
            Assert.True(reader.Read());
            Assert.True(reader.IsDBNull(1));
            Assert.False(reader.Read());
        }
        // The BLOB and CLOB columns are read in chunks through the IfxBlob and IfxClob objects the
        // reader returns.
        Run("CREATE TABLE docs (body BLOB, txt CLOB)");
        Run("INSERT INTO docs VALUES (?, ?)", new byte[] { 1, 2, 3, 4, 5, 6 }, "abcdef");
        using (IfxCommand cmd = new IfxCommand("SELECT body, txt FROM docs", conn))
        using (IfxDataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            IfxBlob blob = reader.GetIfxBlob(0);
            IfxClob clob = reader.GetIfxClob(1);
            char[] chars = new char[4];
            // Six bytes or characters read into four-element buffers give 4 and then 2 for each
            // object. Array elements are evaluated left to right, so both blob reads run before
            // the clob reads.
            Assert.Equal(new long[] { 4, 2, 4, 2 }, new[] { blob.Read(new byte[4]), blob.Read(new byte[4]), clob.Read(chars), clob.Read(chars) });
            // The second clob read fills only the first two slots with "ef" and leaves "cd" from
            // the first read of "abcd", giving "efcd".
            Assert.Equal("efcd", new string(chars));
        }
        // a UTF-16 column's XML declaration stays ahead of the command's root tag
        Run("INSERT INTO docs (body) VALUES (?)", new byte[] { 0xFF, 0xFE }.Concat(System.Text.Encoding.Unicode.GetBytes("<?xml version=\"1.0\"?><a/>")).ToArray());
        // LENGTH(body) > 20 selects only this row, because the first docs row holds just 6 bytes.
        // The stream is decoded as UTF-16, and the _xmlRoot value "r" wraps the stored content.
        using (IfxCommand cmd = new IfxCommand("SELECT body FROM docs WHERE LENGTH(body) > 20", conn) { _xmlRoot = "r" })
        using (StreamReader text = new StreamReader(cmd.ExecuteStream(), System.Text.Encoding.Unicode))
            Assert.Equal("<?xml version=\"1.0\"?><r><a/></r>", text.ReadToEnd());
    }

    [Fact]
    public void ATransactionCommitsAndOneRollsBack()
    {
        // The first transaction commits row 1 and the second rolls back row 2, so the select below
        // finds only "kept".
        using (IfxTransaction tx = conn.BeginTransaction())
        {
            using (IfxCommand cmd = new IfxCommand("INSERT INTO fruit (id, name) VALUES (?, ?)", conn, tx))
            {
                cmd.Parameters.Add(new IfxParameter("p0", 1));
                cmd.Parameters.Add(new IfxParameter("p1", "kept"));
                cmd.ExecuteNonQuery();
            }
            tx.Commit();
        }
        using (IfxTransaction tx = conn.BeginTransaction())
        {
            using (IfxCommand cmd = new IfxCommand("INSERT INTO fruit (id, name) VALUES (?, ?)", conn, tx))
            {
                cmd.Parameters.Add(new IfxParameter("p0", 2));
                cmd.Parameters.Add(new IfxParameter("p1", "undone"));
                cmd.ExecuteNonQuery();
            }
            tx.Rollback();
        }
        using (IfxCommand cmd = new IfxCommand("SELECT name FROM fruit", conn))
        using (IfxDataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal("kept", reader.GetString(0));
            Assert.False(reader.Read());
        }
    }

    [Fact]
    public void DataAdapterFillsAndUpdatesThroughCommandBuilder()
    {
        Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 1, "apple", 0.5, 10L);
        // The command builder derives the insert and update commands from the adapter's select.
        // Update returns 2 for one modified row and one added row.
        using (IfxDataAdapter adapter = new IfxDataAdapter("SELECT id, name, price, stock FROM fruit", conn))
        using (IfxCommandBuilder builder = new IfxCommandBuilder(adapter))
        {
            DataTable table = new DataTable();
            Assert.Equal(1, adapter.Fill(table));
            table.Rows[0]["price"] = 0.6;
            table.Rows.Add(2, "pear", 0.75, 20L);
            Assert.Equal(2, adapter.Update(table));
        }
        using (IfxCommand cmd = new IfxCommand("SELECT SUM(price) FROM fruit", conn))
            Assert.Equal(1.35, Convert.ToDouble(cmd.ExecuteScalar()), 6);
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
        source.Rows.Add(2, null, 0.75, 20L);
        source.Rows.Add(3, "plum", 1.25, 5000000000L);
        using (IfxBulkCopy bulk = new IfxBulkCopy(conn))
        {
            bulk.DestinationTableName = "fruit";
            // Writing an empty row array first must leave the table unchanged before the three-row
            // DataTable is copied.
            bulk.WriteToServer(new DataRow[0]);
            bulk.WriteToServer(source);
        }
        // COUNT(name) is 2 because row 2 has a null name. SUM(price) is 0.5 + 0.75 + 1.25 = 2.5.
        // SUM(stock) is 10 + 20 + 5000000000 = 5000000030, which needs GetInt64.
        using (IfxCommand cmd = new IfxCommand("SELECT COUNT(*), COUNT(name), SUM(price), SUM(stock) FROM fruit", conn))
        using (IfxDataReader reader = cmd.ExecuteReader())
        {
            Assert.True(reader.Read());
            Assert.Equal(3, reader.GetInt32(0));
            Assert.Equal(2, reader.GetInt32(1));
            Assert.Equal(2.5, reader.GetDouble(2));
            Assert.Equal(5000000030L, reader.GetInt64(3));
        }
    }

    [Fact]
    public void GetSchemaAnswersTheCatalogCollectionsFromTheDatabase()
    {
        // Where a restriction names the schema, it is matched against the user id in upper case.
        string me = conn.UserId.ToUpper();
        Run("CREATE TABLE basket (id INTEGER NOT NULL PRIMARY KEY, fruit INTEGER REFERENCES fruit(id), qty SMALLINT)");
        Run("CREATE UNIQUE INDEX basket_fruit ON basket(fruit)");
        // Restriction arrays are positional: catalog, schema, table, then column, with a fourth
        // value of "true" for Indexes. A null entry leaves that position open.
        DataRow column = Assert.Single(conn.GetSchema("Columns", new[] { null, null, "basket", "qty" }).Rows.Cast<DataRow>());
        Assert.Equal("SMALLINT", column["DATA_TYPE_NAME"]);
        Assert.Equal("id", Assert.Single(conn.GetSchema("PrimaryKeys", new[] { null, me, "basket" }).Rows.Cast<DataRow>())["COLUMN_NAME"]);
        DataRow key = Assert.Single(conn.GetSchema("ForeignKeys", new[] { null, me, "fruit" }).Rows.Cast<DataRow>());
        // The foreign key row's four name fields are joined into one string, so a single assert
        // checks both ends of the reference.
        Assert.Equal("basket.fruit -> fruit.id", key["FKTABLE_NAME"] + "." + key["FKCOLUMN_NAME"] + " -> " + key["PKTABLE_NAME"] + "." + key["PKCOLUMN_NAME"]);
        Assert.Equal("basket_fruit", Assert.Single(conn.GetSchema("Indexes", new[] { null, me, "basket", "true" }).Rows.Cast<DataRow>())["INDEX_NAME"]);
        Assert.Single(conn.GetSchema("DataTypes").Select("SQL_TYPE_NAME = 'SMALLINT'"));
        Assert.Single(conn.GetSchema("TablePrivileges", new[] { null, null, "basket" }).Select("PRIVILEGE = 'SELECT'"));
        // ColumnPrivileges returns four rows for the qty column of basket.
        Assert.Equal(4, conn.GetSchema("ColumnPrivileges", new[] { null, null, "basket", "qty" }).Select("COLUMN_NAME = 'qty'").Length);
        Assert.Single(conn.GetSchema("Schemas").Select("TABLE_SCHEMA = '" + me + "'"));
    }

    [Fact]
    public void FillSchemaFindsTheKeyOfATableThroughItsUniqueIndex()
    {
        // tag has no primary key. Its NOT NULL UNIQUE code column is what FillSchema must report
        // as the key, and the computed shout column sits alongside it in the select.
        Run("CREATE TABLE tag (code VARCHAR(5) NOT NULL UNIQUE, label VARCHAR(9))");
        using (IfxDataAdapter adapter = new IfxDataAdapter("SELECT code, label || '!' AS shout FROM tag", conn))
        {
            DataTable table = new DataTable();
            adapter.FillSchema(table, SchemaType.Source);
            Assert.Equal("code", Assert.Single(table.PrimaryKey).ColumnName);
        }
    }

    [Fact]
    public void ExecuteRowOnANewCommandReturnsTheRow()
    {
        Run("INSERT INTO fruit (id, name) VALUES (?, ?)", 1, "apple");
        // ExecuteRow is called on a command that has never been executed and still returns the
        // first row.
        using (IfxCommand cmd = new IfxCommand("SELECT name FROM fruit", conn))
            Assert.Equal("apple", cmd.ExecuteRow().GetString(0));
    }

    [Fact]
    public void ExecuteXmlReaderGivesEachRowOfForXmlAutoAsAnElement()
    {
        Run("CREATE TABLE port (id INTEGER, city VARCHAR(20))");
        // "Bed & Breakfast" checks that the ampersand is escaped as &amp;, and row 3 has a null
        // city.
        Run("INSERT INTO port VALUES (?, ?), (?, ?)", 1, "Hamburg", 2, "Bed & Breakfast");
        Run("INSERT INTO port (id) VALUES (3)");
        string s = "";
        using (IfxCommand cmd = new IfxCommand("SELECT id, city FROM port FOR XML AUTO", conn))
        using (System.Xml.XmlReader r = cmd.ExecuteXmlReader())
        {
            r.MoveToContent();
            // The loop is capped at nine steps so a reader that never reaches EOF cannot hang the
            // test. ReadOuterXml consumes each element, and any other node is stepped over with
            // Read.
            for (int n = 0; !r.EOF && n < 9; n++)
                if (r.NodeType == System.Xml.XmlNodeType.Element) s += r.ReadOuterXml(); else r.Read();
        }
        Assert.Equal("<port id=\"1\" city=\"Hamburg\" /><port id=\"2\" city=\"Bed &amp; Breakfast\" /><port id=\"3\" />", s);
        // XmlWriter.WriteNode, XmlDocument and DataSet read it too (the bounded builder throws if a row never ends)
        System.Text.StringBuilder sb = new System.Text.StringBuilder(0, 4096);
        using (IfxCommand cmd = new IfxCommand("SELECT id, city FROM port FOR XML AUTO", conn))
        using (XmlReader r = cmd.ExecuteXmlReader())
        using (XmlWriter w = XmlWriter.Create(new StringWriter(sb), new XmlWriterSettings { ConformanceLevel = ConformanceLevel.Fragment }))
        {
            r.MoveToContent();
            for (int n = 0; !r.EOF && n < 9; n++)
                w.WriteNode(r, true);
        }
        // Copied through WriteNode, the element name comes out as PORT, while ReadOuterXml above
        // gave port.
        Assert.Equal("<PORT id=\"1\" city=\"Hamburg\" /><PORT id=\"2\" city=\"Bed &amp; Breakfast\" /><PORT id=\"3\" />", sb.ToString());
        XmlDocument doc = new XmlDocument();
        using (IfxCommand cmd = new IfxCommand("SELECT id, city FROM port WHERE id = 2 FOR XML AUTO", conn))
        using (XmlReader r = cmd.ExecuteXmlReader())
            doc.Load(r);
        // With one row selected, that element becomes the document element, and GetAttribute
        // returns the unescaped ampersand.
        Assert.Equal("Bed & Breakfast", doc.DocumentElement.GetAttribute("city"));
        // a command runs FOR XML again, also after a plain execute of its text, which is refused before and after
        // (the text stayed cut after the first run, and the cached scan kept the whole text)
        using (IfxCommand cmd = new IfxCommand("SELECT id, city FROM port WHERE id = 2 FOR XML AUTO", conn))
        {
            Assert.Throws<IfxException>(() => cmd.ExecuteReader());
            for (int run = 0; run < 2; run++)
                using (XmlReader r = cmd.ExecuteXmlReader())
                {
                    r.MoveToContent();
                    Assert.Equal("<port id=\"2\" city=\"Bed &amp; Breakfast\" />", r.ReadOuterXml());
                }
            Assert.Throws<IfxException>(() => cmd.ExecuteReader());
        }
        DataSet ds = new DataSet();
        using (IfxCommand cmd = new IfxCommand("SELECT id, city FROM port FOR XML AUTO", conn))
        using (XmlReader r = cmd.ExecuteXmlReader())
            ds.ReadXml(r);
        // ReadXml infers a PORT table from the elements. Row 3 has no city attribute, so its city
        // is DBNull.
        Assert.Equal(new object[] { "Hamburg", "Bed & Breakfast", DBNull.Value }, ds.Tables["PORT"].Select().Select(row => row["city"]));
        // a null first column gives no attribute (it gave city=""), and a row of nulls none
        Run("INSERT INTO port (id) VALUES (NULL)");
        ds = new DataSet();
        // With city as the first column, two rows lack it: row 3 and the row whose id is also
        // null.
        using (IfxCommand cmd = new IfxCommand("SELECT city, id FROM port FOR XML AUTO", conn))
        using (XmlReader r = cmd.ExecuteXmlReader())
            ds.ReadXml(r);
        Assert.Equal(new object[] { "Hamburg", "Bed & Breakfast", DBNull.Value, DBNull.Value }, ds.Tables["PORT"].Select().Select(row => row["city"]));
        // IfxXmlAdapter.FillSQL loads it, with or without XMLDATA (the name table threw NotImplementedException)
        foreach (string xmldata in new[] { "", ", XMLDATA" })
        {
            // FillSQL's document is queried with XPath. count() returns a double, hence 4.0, and
            // the four PORT rows include the row with a null id.
            System.Xml.XPath.XPathNavigator nav = new IfxXmlAdapter(conn).FillSQL("SELECT city, id FROM port FOR XML AUTO" + xmldata).CreateNavigator();
            Assert.Equal("Bed & Breakfast", nav.Evaluate("string(//PORT[@id='2']/@city)"));
            Assert.Equal(4.0, nav.Evaluate("count(//PORT)"));
        }
        // the XMLDATA schema gives each column an AttributeType entry with its name and type (its attributes were all named AttributeType)
        Run("INSERT INTO fruit VALUES (?, ?, ?, ?)", 1, "apple", 0.5, 10L);
        System.Xml.XPath.XPathNavigator schema = new IfxXmlAdapter(conn).FillSQL("SELECT id, name, price, stock FROM fruit FOR XML AUTO, XMLDATA").CreateNavigator();
        // Each column's type attribute holds the CLR type name, read here for id, name, price and
        // stock in that order.
        Assert.Equal("System.Int32 System.String System.Double System.Int64", string.Join(" ", new[] { "id", "name", "price", "stock" }.Select(c => schema.Evaluate("string(//AttributeType[@name='" + c + "']/@type)"))));
        // and no filler attributes past the third column (they repeated a name, so it could not be written out)
        Assert.Contains("name=\"apple\"", schema.OuterXml);
    }

    [Fact]
    public void AnEmptyCommandTextIsRefusedByEveryExecute()
    {
        using (IfxCommand cmd = new IfxCommand("", conn))
        {
            // Each execute method is wrapped in an Action so Assert.Throws can run all four in
            // turn on the same command with empty text.
            foreach (Action execute in new Action[] { () => cmd.ExecuteReader(), () => cmd.ExecuteNonQuery(), () => cmd.ExecuteScalar(), () => cmd.ExecuteRow() })
                Assert.Contains("CommandTextRequired", Assert.Throws<InvalidOperationException>(execute).Message);
        }
    }

    [Fact]
    public void AnUpdatableResultSetDeletesTheCurrentRow()
    {
        Run("INSERT INTO fruit (id, name) VALUES (?, ?), (?, ?)", 1, "apple", 2, "pear");
        using (IfxCommand cmd = new IfxCommand("SELECT id, name FROM fruit ORDER BY id", conn))
        using (IfxResultSet rs = cmd.ExecuteResultSet(IfxResultSetOptions.Scrollable | IfxResultSetOptions.Updatable))
        {
            // ReadLast moves to pear, which is last under ORDER BY id, and Delete removes it,
            // leaving only "1apple" in the concatenation below.
            Assert.True(rs.ReadLast());
            rs.Delete();
        }
        using (IfxCommand cmd = new IfxCommand("SELECT group_concat(id || name) FROM fruit", conn))
            Assert.Equal("1apple", cmd.ExecuteScalar());
    }

    [Fact]
    public void ReadAbsolutePastTheLastRowReadsNothing()
    {
        for (int id = 1; id <= 10; id++)
            Run("INSERT INTO fruit (id) VALUES (?)", id);
        using (IfxCommand cmd = new IfxCommand("SELECT id FROM fruit ORDER BY id", conn))
        using (IfxResultSet rs = cmd.ExecuteResultSet(IfxResultSetOptions.Scrollable))
        {
            // With ten rows, position 11 is past the end and returns false. ReadAbsolute(10)
            // afterwards still lands on the last row.
            Assert.False(rs.ReadAbsolute(11));
            Assert.True(rs.ReadAbsolute(10));
            Assert.Equal(10, rs.GetInt32(0));
        }
    }

    [Fact]
    public void DataSourceEnumeratorListsTheLocalDatabases()
    {
        // The name has no directory part, so the database file is created under that name in the
        // working directory. The finally block deletes it by the same name.
        string name = "ifx" + Guid.NewGuid().ToString("N").Substring(0, 5);
        using (IfxConnection other = new IfxConnection("Database=" + name))
            other.Open();
        try
        {
            DataTable sources = IfxDataSourceEnumerator.Instance.GetDataSources();
            // The enumerator lists database names in upper case, so the expected name is
            // upper-cased before comparing.
            Assert.Contains(name.ToUpperInvariant(), sources.Select().Select(row => (string)row["DatabaseName"]));
        }
        finally
        {
            File.Delete(name);
        }
    }

    [Fact]
    public void AnIfxDecimalParameterComparesAsANumberWithAnExpression()
    {
        Run("CREATE TABLE line (id INTEGER PRIMARY KEY, price DECIMAL(9,2), qty INTEGER)");
        Run("INSERT INTO line VALUES (1, 2.50, 4), (2, 9.99, 2), (3, 12.50, 1)");
        // count runs COUNT(*) over price * qty with the given predicate and binds the values
        // positionally as p0, p1 and so on.
        Func<string, object[], object> count = (sql, values) =>
        {
            using (IfxCommand cmd = new IfxCommand("SELECT COUNT(*) FROM line WHERE price * qty " + sql, conn))
            {
                foreach (object value in values)
                    cmd.Parameters.Add(new IfxParameter("p" + cmd.Parameters.Count, value));
                return cmd.ExecuteScalar();
            }
        };
        // The totals are 10.00, 19.98 and 12.50. "> 9.99" matches all three, giving 3. BETWEEN
        // 9.50 and 12.50 matches 10.00 and 12.50, giving 2, with a plain decimal and an IfxDecimal
        // as the two bounds.
        Assert.Equal(new object[] { 3, 2 }, new[] { count("> ?", new object[] { new IfxDecimal(9.99m) }), count("BETWEEN ? AND ?", new object[] { 9.50m, new IfxDecimal(12.50m) }) });
    }
}
