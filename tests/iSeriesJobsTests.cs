/*
 * Exercises the iDB2 provider through connections, commands, readers, data adapters, schema
 * collections, procedures, and LOB, XML and DECFLOAT values, each test against a database of its
 * own. The constructor makes a fresh data directory and names it in CWBDC_DATA before any
 * connection opens, and Dispose deletes it; xUnit builds a new instance for every test, so each
 * test starts with an empty directory. Open creates STAFF on every connection it opens, OpenLines
 * adds a three-row LINE table, and OpenDocs adds DOCS for the single-value tests. Ids reads back
 * the first column of a parameterised query through Fill, which the type-inference tests compare
 * with ids worked out by hand.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using IBM.Data.DB2.iSeries;
using Xunit;

// Part 011's jobs against the stand-in for its native library (stubs/cwbdc): each test has its own
// database, a SQLite file in a directory of its own.
public class iSeriesJobsTests : IDisposable
{
    private readonly string _data = Path.Combine(Path.GetTempPath(), "cwbdc-" + Guid.NewGuid().ToString("N"));

    public iSeriesJobsTests()
    {
        Directory.CreateDirectory(_data);
        // The variable is process-wide and is set before any connection opens. The pooling test
        // points it elsewhere for a moment and then sets it back to this directory.
        Environment.SetEnvironmentVariable("CWBDC_DATA", _data);
    }

    public void Dispose()
    {
        Directory.Delete(_data, true);
    }

    /// <summary>
    /// Every connection uses the loopback host and a fixed user. Options, when given, start with a
    /// semicolon and follow the database name. STAFF is created as soon as the connection opens, so
    /// each test starts with an empty STAFF table.
    /// </summary>
    private static iDB2Connection Open(string database, string options = "")
    {
        iDB2Connection cn = new iDB2Connection("DataSource=127.0.0.1;UserID=QUSER;Password=secret;Database=" + database + options);
        cn.Open();
        new iDB2Command("CREATE TABLE STAFF (ID INTEGER PRIMARY KEY, NAME VARCHAR(20), SALARY DECIMAL(9,2), HIRED DATE)", cn).ExecuteNonQuery();
        return cn;
    }

    /// <summary>
    /// Binds the four ? markers in the order of the Add calls and returns the affected-row count,
    /// which is 1 for each row inserted.
    /// </summary>
    private static int Insert(iDB2Connection cn, int id, string name, decimal salary, DateTime hired)
    {
        iDB2Command cmd = new iDB2Command("INSERT INTO STAFF (ID, NAME, SALARY, HIRED) VALUES (?, ?, ?, ?)", cn);
        cmd.Parameters.Add("ID", id);
        cmd.Parameters.Add("NAME", name);
        cmd.Parameters.Add("SALARY", salary);
        cmd.Parameters.Add("HIRED", hired);
        return cmd.ExecuteNonQuery();
    }

    private static long Count(iDB2Connection cn)
    {
        // Convert.ToInt64 accepts whatever numeric type ExecuteScalar boxes for COUNT(*), so
        // callers always compare against a long.
        return Convert.ToInt64(new iDB2Command("SELECT COUNT(*) FROM STAFF", cn).ExecuteScalar());
    }

    /// <summary>
    /// LINE holds ID 1 (PRICE 2.50, QTY 4, day 4 at 10:11:12), ID 2 (1.25, 3, day 4 at 18:00) and
    /// ID 3 (3.00, 1, day 5 at 09:00), all in the same month. The worked results in the marker
    /// tests below follow from these values.
    /// </summary>
    private static iDB2Connection OpenLines(string database)
    {
        iDB2Connection cn = Open(database);
        new iDB2Command("CREATE TABLE LINE (ID INTEGER NOT NULL PRIMARY KEY, PRICE DECIMAL(9,2), QTY INTEGER, TS TIMESTAMP)", cn).ExecuteNonQuery();
        new iDB2Command("INSERT INTO LINE VALUES (1, 2.50, 4, '2025-03-04-10.11.12.000000'), (2, 1.25, 3, '2025-03-04-18.00.00.000000'), " +
            "(3, 3.00, 1, '2025-03-05-09.00.00.000000')", cn).ExecuteNonQuery();
        return cn;
    }

    // The first column of the rows a statement gives with the values of its markers @p0, @p1 ..., as Fill reads them
    private static int[] Ids(iDB2Connection cn, string sql, params object[] values)
    {
        iDB2Command cmd = new iDB2Command(sql, cn);
        for (int i = 0; i < values.Length; i++) cmd.Parameters.Add("@p" + i, values[i]);
        DataTable t = new DataTable();
        new iDB2DataAdapter(cmd).Fill(t);
        // Convert.ToInt32 turns whatever numeric type Fill gives the first column, such as an ID,
        // a QTY or a DAY result, into an int, so callers compare plain arrays.
        return t.Rows.Cast<DataRow>().Select(r => Convert.ToInt32(r[0])).ToArray();
    }

    [Fact]
    public void OpenAndClose()
    {
        iDB2Connection cn = Open("OPENCLOSE");
        Assert.Equal(ConnectionState.Open, cn.State);
        cn.Close();
        Assert.Equal(ConnectionState.Closed, cn.State);
    }

    [Fact]
    public void FailedOpenIsAnIDB2Exception()
    {
        // Opening against a host that cannot be reached must throw an iDB2Exception whose
        // MessageDetails name the host, and must leave the connection Closed.
        iDB2Connection cn = new iDB2Connection("DataSource=nosuchhost.invalid;UserID=QUSER;Password=secret");
        iDB2Exception e = Assert.ThrowsAny<iDB2Exception>(() => cn.Open());
        Assert.Contains("nosuchhost.invalid", e.MessageDetails);
        Assert.Equal(ConnectionState.Closed, cn.State);
        // A pooled connection whose reconnect fails goes back to the pool.
        cn = new iDB2Connection("DataSource=127.0.0.1;UserID=QUSER;Password=secret;Database=RECYCLE;MaximumPoolSize=1;MaximumUseCount=1");
        cn.Open();
        cn.Close();
        Environment.SetEnvironmentVariable("CWBDC_DATA", Path.Combine(_data, "missing"));
        Assert.ThrowsAny<iDB2Exception>(() => cn.Open());
        Environment.SetEnvironmentVariable("CWBDC_DATA", _data);
        cn.Open();
        cn.Close();
    }

    [Fact]
    public void ExecuteNonQueryWithParameters()
    {
        using (iDB2Connection cn = Open("NONQUERY"))
        {
            Assert.Equal(1, Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14)));
            Assert.Equal(1, Insert(cn, 20, "Pernal", 18171.25m, new DateTime(1998, 2, 1)));
            // Both rows have an ID above 5, so the update counts 2. The named markers @amount and
            // @id bind by name here.
            iDB2Command raise = new iDB2Command("UPDATE STAFF SET SALARY = SALARY + @amount WHERE ID > @id", cn);
            raise.Parameters.Add("@amount", 100m);
            raise.Parameters.Add("@id", 5);
            Assert.Equal(2, raise.ExecuteNonQuery());
            new iDB2Command("CREATE TABLE FLAG (F VARBINARY(1))", cn).ExecuteNonQuery();
            iDB2Command flag = new iDB2Command("INSERT INTO FLAG VALUES (?)", cn);
            // A bool sent to a one-byte VARBINARY column is stored as the single byte that hex
            // shows as 01.
            flag.Parameters.Add("F", true);
            flag.ExecuteNonQuery();
            Assert.Equal("01", new iDB2Command("SELECT hex(F) FROM FLAG", cn).ExecuteScalar());
        }
    }

    [Fact]
    public void ExecuteReaderWithTypedGetters()
    {
        using (iDB2Connection cn = Open("READER"))
        {
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            // This row sets only ID, so NAME, SALARY and HIRED are NULL. ORDER BY ID makes the
            // reader see it second.
            new iDB2Command("INSERT INTO STAFF (ID) VALUES (20)", cn).ExecuteNonQuery();
            iDB2Command cmd = new iDB2Command("SELECT ID, NAME, SALARY, HIRED FROM STAFF ORDER BY ID", cn);
            using (iDB2DataReader r = cmd.ExecuteReader())
            {
                Assert.Equal("NAME", r.GetName(1));
                // GetName and GetFieldType work before the first Read, and the DECIMAL column maps
                // to System.Decimal.
                Assert.Equal(typeof(decimal), r.GetFieldType(2));
                Assert.True(r.Read());
                Assert.Equal(10, r.GetInt32(0));
                Assert.Equal("Sanders", r.GetString(1));
                Assert.Equal(18357.50m, r.GetDecimal(2));
                Assert.Equal(new DateTime(2001, 5, 14), r.GetDateTime(3));
                Assert.True(r.Read());
                Assert.True(r.IsDBNull(1));
                Assert.False(r.Read());
            }
            // ORDER BY ID DESC puts ID 20 first, and its salary and date are NULL, so a type taken
            // from the first row would be wrong. After two Reads the reader is on ID 10:
            // MAX(HIRED) and the COALESCE give its hire date, SUM(SALARY) gives 18357.50, MIN(ID)
            // gives 10, and SALARY * 2 gives 36715.00.
            cmd.CommandText = "SELECT MAX(HIRED), SUM(SALARY), MIN(ID), SALARY * 2, COALESCE(HIRED, CURRENT DATE) FROM STAFF GROUP BY ID, SALARY, HIRED ORDER BY ID DESC";
            using (iDB2DataReader r = cmd.ExecuteReader())      // typed by the columns, not by the first row
            {
                Assert.Equal(new[] { typeof(DateTime), typeof(decimal), typeof(int), typeof(decimal), typeof(DateTime) }, Enumerable.Range(0, 5).Select(r.GetFieldType));
                Assert.True(r.Read() && r.Read());
                Assert.Equal(new object[] { new DateTime(2001, 5, 14), 18357.50m, 10, 36715.00m, new DateTime(2001, 5, 14) }, Enumerable.Range(0, 5).Select(r.GetValue));
            }
            // MIN(ID) is 10, so the CASE yields NULL for the single row. Its column is still typed
            // DateTime from the CURRENT DATE branch, and the space in MIN (HIRED) is accepted.
            cmd.CommandText = "SELECT MIN (HIRED), SUM(DISTINCT SALARY), CASE WHEN MIN(ID) = 10 THEN NULL ELSE CURRENT DATE END FROM STAFF";
            using (iDB2DataReader r = cmd.ExecuteReader())
                Assert.Equal(new[] { typeof(DateTime), typeof(decimal), typeof(DateTime) }, Enumerable.Range(0, 3).Select(r.GetFieldType));
            // NULL salaries are skipped, so SUM(SALARY * 2) is 2 × 18357.50 = 36715.00. The CASE
            // gives 0 for ID 10 and NULL for ID 20, so its sum is 0. COALESCE turns ID 20's NULL
            // into 0, so the maximum is 18357.50.
            cmd.CommandText = "SELECT SUM(SALARY * 2), SUM(CASE WHEN ID > 10 THEN SALARY ELSE 0 END), MAX(COALESCE(SALARY, 0)) FROM STAFF";
            using (iDB2DataReader r = cmd.ExecuteReader())      // an aggregate of an expression by the expression's type
            {
                Assert.True(r.Read());
                Assert.Equal(new object[] { 36715.00m, 0m, 18357.50m }, Enumerable.Range(0, 3).Select(r.GetValue));
            }
            // ID 10 gives 2,000,000,000, which is inside the Int32 maximum of 2,147,483,647. ID 20
            // gives 4,000,000,000, so the second Read throws with SQLSTATE 22003.
            cmd.CommandText = "SELECT ID * 200000000 FROM STAFF ORDER BY ID";
            using (iDB2DataReader r = cmd.ExecuteReader())      // INTEGER, and past 32 bits SQL0802 at its row
            {
                Assert.True(r.Read());
                Assert.Equal(2000000000, r.GetValue(0));
                Assert.Equal("22003", Assert.Throws<iDB2SQLErrorException>(() => r.Read()).SqlState);
            }
        }
    }

    [Fact]
    public void ReaderFetchesBlockAfterBlock()
    {
        // The connection is opened with BlockSize=1 before the 50 rows are read. The ids 1 to 50
        // sum to 50 × 51 / 2 = 1275, which together with the row count shows no row was lost or
        // repeated.
        using (iDB2Connection cn = Open("BLOCKS", ";BlockSize=1"))
        {
            for (int i = 1; i <= 50; i++)
                Insert(cn, i, "N" + i, i, DateTime.Today);
            int rows = 0, sum = 0;
            using (iDB2DataReader r = new iDB2Command("SELECT ID, NAME, SALARY, HIRED FROM STAFF", cn).ExecuteReader())
                for (; r.Read(); rows++)
                    sum += r.GetInt32(0);
            Assert.Equal(50, rows);
            Assert.Equal(1275, sum);
        }
    }

    [Fact]
    public void TransactionCommitted()
    {
        using (iDB2Connection cn = Open("COMMIT"))
        {
            iDB2Transaction tx = cn.BeginTransaction();
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            tx.Commit();
            // cn.Open is called directly rather than through the Open helper, so STAFF is not
            // created again. The count shows the committed row outlives the connection it was
            // inserted on.
            cn.Close();
            cn.Open();
            Assert.Equal(1L, Count(cn));
        }
    }

    [Fact]
    public void TransactionRolledBack()
    {
        using (iDB2Connection cn = Open("ROLLBACK"))
        {
            iDB2Transaction tx = cn.BeginTransaction();
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            // Inside the transaction the same connection already counts the new row. After
            // Rollback the table is empty again.
            Assert.Equal(1L, Count(cn));
            tx.Rollback();
            Assert.Equal(0L, Count(cn));
        }
    }

    [Fact]
    public void DataAdapterFillAndUpdate()
    {
        using (iDB2Connection cn = Open("ADAPTER"))
        {
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            Insert(cn, 20, "Pernal", 18171.25m, new DateTime(1998, 2, 1));
            iDB2DataAdapter da = new iDB2DataAdapter("SELECT ID, NAME, SALARY FROM STAFF", cn);
            iDB2CommandBuilder cb = new iDB2CommandBuilder(da);
            DataTable t = new DataTable();
            // Fill returns the 2 rows read. The iDB2CommandBuilder bound to the adapter supplies
            // the update, delete and insert commands that Update runs.
            Assert.Equal(2, da.Fill(t));
            t.Rows[0]["NAME"] = "Sanderson";
            t.Rows[1].Delete();
            t.Rows.Add(30, "Marenghi", 17506.75m);
            // Update counts one rename, one delete and one insert, 3 in all. Afterwards the table
            // holds ID 10 with its new name and ID 30, and ID 20 is gone.
            Assert.Equal(3, da.Update(t));
            using (iDB2DataReader r = new iDB2Command("SELECT ID, NAME FROM STAFF ORDER BY ID", cn).ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal("Sanderson", r.GetString(1));
                Assert.True(r.Read());
                Assert.Equal(30, r.GetInt32(0));
                Assert.False(r.Read());
            }
        }
    }

    [Fact]
    public void DataAdapterUpdatesRowWhoseOriginalValueIsNull()
    {
        using (iDB2Connection cn = Open("NULLORIG"))
        {
            new iDB2Command("INSERT INTO STAFF (ID) VALUES (10)", cn).ExecuteNonQuery();
            iDB2DataAdapter da = new iDB2DataAdapter("SELECT ID, NAME FROM STAFF", cn);
            new iDB2CommandBuilder(da);
            DataTable t = new DataTable();
            da.Fill(t);
            // The row's original NAME is NULL, which SQL's = never matches. The test still expects
            // the update to reach the row, counting 1 and storing the new name.
            t.Rows[0]["NAME"] = "Sanders";
            Assert.Equal(1, da.Update(t));
            Assert.Equal("Sanders", new iDB2Command("SELECT NAME FROM STAFF WHERE ID = 10", cn).ExecuteScalar());
        }
    }

    /// <summary>
    /// Adds DOCS with an integer primary key ID plus the columns given. InsertAndRead expects one
    /// of those columns to be named DOC, and options such as LobBlockSize=1 reach the connection
    /// string through Open.
    /// </summary>
    private static iDB2Connection OpenDocs(string database, string options, string columns)
    {
        iDB2Connection cn = Open(database, options);
        new iDB2Command("CREATE TABLE DOCS (ID INTEGER PRIMARY KEY, " + columns + ")", cn).ExecuteNonQuery();
        return cn;
    }

    /// <summary>
    /// Always inserts ID 1, so each test can call it only once. The reader it returns is already
    /// positioned on that row, and the caller disposes it.
    /// </summary>
    private static iDB2DataReader InsertAndRead(iDB2Connection cn, object value)
    {
        iDB2Command insert = new iDB2Command("INSERT INTO DOCS (ID, DOC) VALUES (1, @doc)", cn);
        insert.Parameters.Add("@doc", value);
        Assert.Equal(1, insert.ExecuteNonQuery());
        iDB2DataReader r = new iDB2Command("SELECT DOC FROM DOCS", cn).ExecuteReader();
        Assert.True(r.Read());
        return r;
    }

    [Fact]
    public void BlobWrittenAndReadInBlocksThroughItsLocator()
    {
        // Seed 7 gives the same 5000 bytes on every run. GetBytes with a null buffer returns the
        // full length, 5000. Reading 100 bytes from offset 4900 fills part with bytes 4900 to
        // 4999, so part[50] is picture[4950].
        byte[] picture = new byte[5000];
        new Random(7).NextBytes(picture);
        using (iDB2Connection cn = OpenDocs("BLOB", ";LobBlockSize=1", "DOC BLOB"))
        using (iDB2DataReader r = InsertAndRead(cn, new iDB2Blob(picture)))
        {
            Assert.Equal(typeof(byte[]), r.GetFieldType(0));
            Assert.Equal(picture, (byte[])r.GetValue(0));
            byte[] part = new byte[100];
            Assert.Equal(5000L, r.GetBytes(0, 0, null, 0, 0));
            Assert.Equal(100L, r.GetBytes(0, 4900, part, 0, 100));
            Assert.Equal(picture[4950], part[50]);
        }
    }

    [Fact]
    public void ClobWrittenAndReadInBlocksThroughItsLocator()
    {
        // The text is 2000 x characters, then six characters mixing accented Latin and CJK, then
        // 1000 y characters, 3006 in all. GetChars from offset 2000 for a length of 6 returns
        // exactly the middle six.
        string text = new string('x', 2000) + "\u00e9t\u00e9 \u65e5\u672c" + new string('y', 1000);
        using (iDB2Connection cn = OpenDocs("CLOB", ";LobBlockSize=1", "DOC CLOB"))
        using (iDB2DataReader r = InsertAndRead(cn, new iDB2Clob(text)))
        {
            Assert.Equal(text, r.GetString(0));
            char[] part = new char[6];
            Assert.Equal(6L, r.GetChars(0, 2000, part, 0, 6));
            Assert.Equal("\u00e9t\u00e9 \u65e5\u672c", new string(part));
        }
    }

    [Fact]
    public void XmlWrittenAndReadInBlocksThroughItsLocator()
    {
        // The value is over 3000 characters long and must come back unchanged when read through a
        // connection opened with LobBlockSize=1.
        string xml = "<staff id=\"10\">Sanders" + new string('x', 3000) + "</staff>";
        using (iDB2Connection cn = OpenDocs("XML", ";LobBlockSize=1", "DOC XML"))
        using (iDB2DataReader r = InsertAndRead(cn, new iDB2Xml(xml)))
            Assert.Equal(xml, r.GetString(0));
    }

    [Fact]
    public void BitDataReadAsTextInItsCcsid()
    {
        // With CharBitDataAsString and CCSID 37, the five raw bytes are read back as text, and the
        // test expects HELLO.
        using (iDB2Connection cn = OpenDocs("BITREAD", ";CharBitDataAsString=true;CharBitDataCcsid=37", "DOC CHAR FOR BIT DATA(5)"))
        using (iDB2DataReader r = InsertAndRead(cn, new byte[] { 0xC8, 0xC5, 0xD3, 0xD3, 0xD6 }))
            Assert.Equal("HELLO", r.GetString(0));
    }

    [Fact]
    public void TextSentToBitDataIsConvertedToItsCcsid()
    {
        using (iDB2Connection cn = OpenDocs("BITWRITE", ";CharBitDataAsString=true;CharBitDataCcsid=500", "DOC VARCHAR FOR BIT DATA(10)"))
        {
            // Here text goes the other way: four characters are stored as four bytes in CCSID 500,
            // which hex shows as eight digits. The reader from InsertAndRead is closed at once,
            // since only the stored bytes are checked.
            InsertAndRead(cn, "[HI]").Close();
            Assert.Equal("4AC8C95A", new iDB2Command("SELECT hex(DOC) FROM DOCS", cn).ExecuteScalar());
        }
    }

    [Fact]
    public void StatementErrorIsAnSqlError()
    {
        using (iDB2Connection cn = Open("SQLERROR"))
        {
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            // The second insert repeats the primary key 10, so it fails as an
            // iDB2SQLErrorException with SQLSTATE 23505.
            iDB2SQLErrorException e = Assert.Throws<iDB2SQLErrorException>(() => Insert(cn, 10, "Pernal", 1m, DateTime.Today));
            Assert.Equal("23505", e.SqlState);
        }
    }
    [Fact]
    public void NamedMarkersBindByName()
    {
        using (iDB2Connection cn = Open("NAMED"))
        {
            iDB2Command cmd = new iDB2Command("INSERT INTO STAFF (ID, NAME) VALUES (@id, @name)", cn);
            // The parameters are added in the reverse of marker order. Binding by position would
            // put the name into ID, so only binding by name stores it against ID 10.
            cmd.Parameters.Add("@name", "Sanders");
            cmd.Parameters.Add("@id", 10);
            cmd.ExecuteNonQuery();
            Assert.Equal("Sanders", new iDB2Command("SELECT NAME FROM STAFF WHERE ID = 10", cn).ExecuteScalar());
        }
    }

    [Fact]
    public void GetSchemaOfTheStandardCollections()
    {
        using (iDB2Connection cn = Open("STDSCHEMA"))
        {
            // GetSchema with no name lists the collections, with each collection's name in column
            // 0. Each standard collection named here must have at least one row.
            Assert.Contains(cn.GetSchema().Rows.Cast<DataRow>(), r => (string)r[0] == "DataTypes");
            foreach (string name in new[] { "DataSourceInformation", "DataTypes", "Restrictions", "ReservedWords" })
                Assert.NotEqual(0, cn.GetSchema(name).Rows.Count);
            Assert.Equal(System.Data.Common.IdentifierCase.Sensitive, (System.Data.Common.IdentifierCase)cn.GetSchema("DataSourceInformation").Rows[0]["QuotedIdentifierCase"]);
        }
    }
    [Fact]
    public void ProviderTypedGetters()
    {
        // DOCS gets its own columns here. The first four values are literals, and the CLOB, BLOB
        // and XML values go through three ? markers.
        using (iDB2Connection cn = OpenDocs("GETIDB2", "", "AMOUNT DECIMAL(9,2), DAY DATE, AT TIMESTAMP, DOC CLOB, PIC BLOB, X XML"))
        {
            iDB2Command insert = new iDB2Command("INSERT INTO DOCS VALUES (1, 12.50, '2001-05-14', '2001-05-14-10.30.00.000001', ?, ?, ?)", cn);
            insert.Parameters.Add("DOC", new iDB2Clob("text"));
            insert.Parameters.Add("PIC", new iDB2Blob(new byte[] { 1, 2 }));
            insert.Parameters.Add("X", new iDB2Xml("<a/>"));
            insert.ExecuteNonQuery();
            using (iDB2DataReader r = new iDB2Command("SELECT AMOUNT, DAY, AT, DOC, PIC, X FROM DOCS", cn).ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal(12.50m, r.GetiDB2Decimal(0).Value);
                Assert.Equal(new DateTime(2001, 5, 14), r.GetiDB2Date(1).Value);
                // The literal ends in .000001, so the provider timestamp keeps one microsecond.
                // The CLOB column is read both as a CLOB and as a VARCHAR.
                Assert.Equal(1, r.GetiDB2TimeStamp(2).Microsecond);
                Assert.Equal("text", r.GetiDB2Clob(3).Value);
                Assert.Equal("text", r.GetiDB2VarChar(3).Value);
                Assert.Equal(new byte[] { 1, 2 }, r.GetiDB2Blob(4).Value);
                Assert.Contains("<a/>", r.GetiDB2Xml(5).ToString());
                Assert.IsType<iDB2Decimal>(r.GetProviderSpecificValue(0));
                Assert.Equal(typeof(iDB2Clob), r.GetProviderSpecificFieldType(3));
            }
        }
    }
    [Fact]
    public void DecFloatFromText()
    {
        // DECFLOAT(16) keeps 16 significant digits. 1234567890.12345678 has 18, so it rounds to
        // 1234567890.123457. Trailing zeros do not change equality, so 0.00 equals 0.
        Assert.Equal(1234567890.123457m, new iDB2DecFloat16("1234567890.12345678").Value);
        Assert.True(new iDB2DecFloat34("1.5").CompareTo(new iDB2DecFloat34("1.49")) > 0);
        Assert.Equal(new iDB2DecFloat16(0), new iDB2DecFloat16("0.00"));
        // The first value has 33 digits before the point and the second has 32 nines, both beyond
        // the 28 to 29 digits System.Decimal holds. The comparison is therefore made by
        // iDB2Decimal itself.
        Assert.True(new iDB2Decimal("1" + new string('0', 32) + ".5").CompareTo(new iDB2Decimal(new string('9', 32))) > 0);
        using (iDB2Connection cn = OpenDocs("DECFLOAT", "", "DOC DECFLOAT(16)"))
        using (iDB2DataReader r = InsertAndRead(cn, new iDB2DecFloat16("12.5")))
            Assert.Equal(new iDB2DecFloat16("12.5"), r.GetProviderSpecificValue(0));
    }

    [Fact]
    public void DataSourceEnumeratorListsTheSystems()
    {
        // The variable is cleared right after GetDataSources and before any assertion can fail.
        // The test expects SYSTEMA listed next to localhost, and localhost with version V7R1M0.
        Environment.SetEnvironmentVariable("CWBDC_SYSTEMS", "SYSTEMA");
        DataTable t = iDB2DataSourceEnumerator.Instance.GetDataSources();
        Environment.SetEnvironmentVariable("CWBDC_SYSTEMS", null);
        Assert.Contains(t.Rows.Cast<DataRow>(), r => (string)r["ServerName"] == "localhost" && (string)r["Version"] == "V7R1M0");
        Assert.Contains(t.Rows.Cast<DataRow>(), r => (string)r["ServerName"] == "SYSTEMA");
    }
    [Fact]
    public void GetSchemaOfTheCatalogCollections()
    {
        using (iDB2Connection cn = Open("CATSCHEMA"))
        {
            new iDB2Command("CREATE VIEW RICH AS SELECT ID, NAME FROM STAFF WHERE SALARY > 1000", cn).ExecuteNonQuery();
            // Tables come back as RICH then STAFF, each with its type. Restrictions go by
            // position: null leaves the schema open, and STAFF and SALARY pick the table and
            // column, whose DECIMAL scale is 2.
            Assert.Equal(new[] { "RICH|VIEW", "STAFF|TABLE" }, cn.GetSchema("Tables").Rows.Cast<DataRow>().Select(r => r["TABLE_NAME"] + "|" + r["TABLE_TYPE"]));
            DataRow salary = cn.GetSchema("Columns", new[] { null, "STAFF", "SALARY" }).Rows[0];
            Assert.Equal("DECIMAL", salary["DATA_TYPE"]);
            Assert.Equal(2, salary["NUMERIC_SCALE"]);
            // The first index column is ID, from STAFF's primary key. RICH selects two columns, so
            // ViewColumns gives two rows.
            Assert.Equal("ID", cn.GetSchema("IndexColumns").Rows[0]["COLUMN_NAME"]);
            Assert.Equal(2, cn.GetSchema("ViewColumns", new[] { null, "RICH" }).Rows.Count);
        }
    }
    [Fact]
    public void ProcedureWithOutputParametersAndReturnValue()
    {
        using (iDB2Connection cn = Open("PROC"))
        {
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            new iDB2Command("CREATE PROCEDURE RAISE (IN PID INTEGER, OUT PNAME VARCHAR(20), INOUT PAMOUNT DECIMAL(9,2)) " +
                "BEGIN UPDATE STAFF SET SALARY = SALARY + PAMOUNT WHERE ID = PID; SET PNAME = (SELECT NAME FROM STAFF WHERE ID = PID); " +
                "SET PAMOUNT = (SELECT SALARY FROM STAFF WHERE ID = PID); RETURN 7; END", cn).ExecuteNonQuery();
            iDB2Command call = new iDB2Command("RAISE", cn) { CommandType = CommandType.StoredProcedure };
            // The return-value parameter is added first and named RC. PID is input, PNAME is
            // output only, and PAMOUNT goes both ways. The procedure adds 100 to 18357.50 and
            // hands back 18457.50 in PAMOUNT, the name of ID 10 in PNAME, and 7 from its RETURN.
            call.Parameters.Add(new iDB2Parameter("RC", iDB2DbType.iDB2Integer)).Direction = ParameterDirection.ReturnValue;
            call.Parameters.Add("PID", 10);
            call.Parameters.Add(new iDB2Parameter("PNAME", iDB2DbType.iDB2VarChar)).Direction = ParameterDirection.Output;
            call.Parameters.Add("PAMOUNT", 100m).Direction = ParameterDirection.InputOutput;
            call.ExecuteNonQuery();
            Assert.Equal(7, call.Parameters["RC"].Value);
            Assert.Equal("Sanders", call.Parameters["PNAME"].Value);
            Assert.Equal(18457.50m, call.Parameters["PAMOUNT"].Value);
            iDB2Command derived = new iDB2Command("RAISE", cn) { CommandType = CommandType.StoredProcedure };
            // Deriving from the procedure's declaration gives PAMOUNT, declared INOUT, the
            // direction InputOutput.
            iDB2CommandBuilder.DeriveParameters(derived);
            Assert.Equal(ParameterDirection.InputOutput, derived.Parameters["PAMOUNT"].Direction);
        }
    }

    [Fact]
    public void CommandTimeoutEndsALongQuery()
    {
        using (iDB2Connection cn = Open("TIMEOUT"))
        {
            // The recursive query counts up to 30,000,000. The 1 second CommandTimeout must end it
            // with SQLSTATE 57014, and the clock check allows under 3 seconds in all.
            iDB2Command cmd = new iDB2Command("WITH RECURSIVE C(X) AS (SELECT 1 UNION ALL SELECT X + 1 FROM C WHERE X < 30000000) SELECT COUNT(*) FROM C", cn);
            cmd.CommandTimeout = 1;
            System.Diagnostics.Stopwatch clock = System.Diagnostics.Stopwatch.StartNew();
            iDB2SQLErrorException e = Assert.Throws<iDB2SQLErrorException>(() => cmd.ExecuteScalar());
            Assert.Equal("57014", e.SqlState);
            Assert.True(clock.Elapsed.TotalSeconds < 3);
        }
    }

    [Fact]
    public void SpecialRegistersGiveTheTime()
    {
        using (iDB2Connection cn = Open("REGISTERS"))
        using (iDB2DataReader r = new iDB2Command("SELECT CURRENT TIMESTAMP, CURRENT_DATE AS TODAY, CURRENT TIME", cn).ExecuteReader())
        {
            Assert.True(r.Read());
            // CURRENT TIMESTAMP must fall within the five seconds before the check, and
            // CURRENT_DATE, written with the underscore, must equal today. CURRENT TIME is also
            // typed DateTime.
            Assert.InRange(r.GetDateTime(0), DateTime.Now.AddSeconds(-5), DateTime.Now);
            Assert.Equal(DateTime.Today, r.GetDateTime(1));
            Assert.Equal(typeof(DateTime), r.GetFieldType(2));
        }
    }

    [Fact]
    public void ProcedureResultSetsAreReadAndFilled()
    {
        using (iDB2Connection cn = Open("RESULTSETS"))
        {
            Insert(cn, 10, "Sanders", 18357.50m, new DateTime(2001, 5, 14));
            Insert(cn, 20, "Pernal", 18171.25m, new DateTime(1998, 2, 1));
            new iDB2Command("CREATE PROCEDURE STAFFFROM (IN PID INTEGER) DYNAMIC RESULT SETS 2 BEGIN " +
                "DECLARE C1 CURSOR WITH RETURN FOR SELECT NAME FROM STAFF WHERE ID >= PID ORDER BY ID; " +
                "DECLARE C2 CURSOR WITH RETURN FOR SELECT COUNT(*) FROM STAFF; OPEN C1; OPEN C2; END", cn).ExecuteNonQuery();
            iDB2Command call = new iDB2Command("STAFFFROM", cn) { CommandType = CommandType.StoredProcedure };
            call.Parameters.Add("PID", 20);
            // PID 20 leaves only ID 20 in the first cursor, so it gives one NAME. NextResult moves
            // to the second cursor, whose COUNT(*) sees both rows, and a further NextResult
            // reports no more result sets.
            using (iDB2DataReader r = call.ExecuteReader())
            {
                Assert.Equal(1, r.FieldCount);
                Assert.True(r.Read());
                Assert.Equal("Pernal", r.GetString(0));
                Assert.False(r.Read());
                Assert.True(r.NextResult());
                Assert.True(r.Read());
                Assert.Equal(2, r.GetInt32(0));
                Assert.False(r.NextResult());
            }
            DataSet ds = new DataSet();
            // Filled through a CALL with the literal 10, the adapter makes one table per result
            // set. The first table holds both names, since both IDs are at least 10.
            new iDB2DataAdapter(new iDB2Command("CALL STAFFFROM(10)", cn)).Fill(ds);
            Assert.Equal(2, ds.Tables.Count);
            Assert.Equal(2, ds.Tables[0].Rows.Count);
        }
    }

    [Fact]
    public void IndexCollectionsLeaveOutTheProcedureTables()
    {
        using (iDB2Connection cn = Open("PROCINDEX"))
        {
            new iDB2Command("CREATE PROCEDURE NOTHING () BEGIN RETURN 0; END", cn).ExecuteNonQuery();
            // Creating a procedure must add nothing to the index collections, so only STAFF,
            // indexed by its primary key, is listed.
            Assert.Equal(new[] { "STAFF" }, cn.GetSchema("Indexes").Rows.Cast<DataRow>().Select(r => r["TABLE_NAME"]));
            Assert.Equal(new[] { "STAFF" }, cn.GetSchema("IndexColumns").Rows.Cast<DataRow>().Select(r => r["TABLE_NAME"]));
        }
    }

    [Fact]
    public void DataTypesOfTheReleaseIncludeDecFloatAndXml()
    {
        using (iDB2Connection cn = Open("DATATYPES"))
        {
            string[] types = cn.GetSchema("DataTypes").Rows.Cast<DataRow>().Select(r => (string)r["TypeName"]).ToArray();
            Assert.Contains("DECFLOAT34", types);
            Assert.Contains("XML", types);
        }
    }

    [Fact]
    public void XmlOfNonAsciiTextReadInBlocksAsText()
    {
        // The text holds 1501 copies of an accented letter and 600 copies of an emoji. Each emoji
        // is a surrogate pair of two UTF-16 chars, and in UTF-8 these characters take two and four
        // bytes apiece.
        string xml = "<staff>" + new string('\u00e9', 1501) + string.Concat(Enumerable.Repeat("\U0001F600", 600)) + "</staff>";
        using (iDB2Connection cn = OpenDocs("XMLUTF8", ";LobBlockSize=1", "DOC XML"))
        using (iDB2DataReader r = InsertAndRead(cn, new iDB2Xml(xml)))
            Assert.Equal(xml, r.GetString(0));
    }

    [Fact]
    public void XmlOfNonAsciiTextReadWithGetChars()
    {
        string xml = "<d>\u00e9\u4e2d\U0001F600</d>", text = "<?xml version=\"1.0\"?>" + xml;
        using (iDB2Connection cn = OpenDocs("XMLCHARS", "", "DOC XML"))
        using (iDB2DataReader r = InsertAndRead(cn, new iDB2Xml(xml)))
        {
            // text is the value with an XML declaration in front, as the reader returns it: 21
            // characters of declaration and 11 of element, the emoji counting as two, 32 in all.
            // GetBytes therefore reports 2 × 33 = 66, and GetChars with a null buffer returns 32.
            char[] all = new char[text.Length];
            Assert.Equal(2L * (text.Length + 1), r.GetBytes(0, 0, null, 0, 0));   // UTF-16 and its mark
            Assert.Equal((long)text.Length, r.GetChars(0, 0, null, 0, 0));
            Assert.Equal((long)text.Length, r.GetChars(0, 0, all, 0, all.Length));
            Assert.Equal(text, new string(all));
        }
    }

    [Fact]
    public void XmlEndingInHalfAPairIsRefusedAndTheNextValueStored()
    {
        using (iDB2Connection cn = OpenDocs("XMLHALF", "", "DOC XML, NOTE XML"))
        {
            iDB2Command insert = new iDB2Command("INSERT INTO DOCS (ID, DOC, NOTE) VALUES (1, ?, ?)", cn);
            // Each value ends in a high surrogate with no low one after it, so the insert throws a
            // conversion error. DOCS has ID as primary key, so the later insert of ID 1 would
            // collide if the failed one had stored a row. Instead it counts 1 and reads back only
            // the good value.
            insert.Parameters.Add("DOC", "<a>bad</a>\uD83D");
            insert.Parameters.Add("NOTE", "<n>bad</n>\uD83D");
            Assert.Throws<iDB2ConversionException>(() => insert.ExecuteNonQuery());
            insert.Parameters["DOC"].Value = "<a>good</a>";
            insert.Parameters["NOTE"].Value = "<n/>";
            Assert.Equal(1, insert.ExecuteNonQuery());
            Assert.Equal("<a>good</a>", new iDB2Command("SELECT DOC FROM DOCS", cn).ExecuteScalar());
        }
    }

    [Fact]
    public void CountIsAnInteger()
    {
        using (iDB2Connection cn = Open("COUNTINT"))
        {
            // The cast to int throws if COUNT(*) comes back boxed as a long, so it checks the type
            // as well as the value. The empty table gives 0.
            Assert.Equal(0, (int)new iDB2Command("SELECT COUNT(*) FROM STAFF", cn).ExecuteScalar());
            DataTable t = new DataTable();
            new iDB2DataAdapter("SELECT COUNT(ID) FROM STAFF GROUP BY NAME", cn).Fill(t);
            Assert.Equal(typeof(int), t.Columns[0].DataType);
        }
    }

    [Fact]
    public void AvgOfAnIntegerIsAnIntegerWithoutItsFraction()
    {
        using (iDB2Connection cn = Open("AVGINT"))
        {
            // IDs 4, 3 and 1 average 8 / 3, about 2.67, which comes back as the integer 2. With
            // the CASE, ID 1 gives NULL while 3 and 4 give themselves, so the reader sees -1 for
            // the first row and the table shows an empty entry, then 3 and 4. No ID is above 4, so
            // the last AVG gives NULL.
            new iDB2Command("INSERT INTO STAFF (ID) VALUES (4), (3), (1)", cn).ExecuteNonQuery();
            // Describes each query by the reader's type name, its first value (or -1 for NULL or
            // no row), the DataTable column type from Fill, and the filled values joined with
            // commas.
            Func<string, string> read = sql =>
            {
                DataTable t = new DataTable();
                new iDB2DataAdapter(sql, cn).Fill(t);
                using (iDB2DataReader r = new iDB2Command(sql, cn).ExecuteReader())
                    return r.GetDataTypeName(0) + " " + (r.Read() && !r.IsDBNull(0) ? r.GetInt32(0) : -1) + " " + t.Columns[0].DataType.Name
                        + " " + string.Join(",", t.Rows.Cast<DataRow>().Select(x => x[0]));
            };
            Assert.Equal(new[] { "INTEGER 2 Int32 2", "INTEGER -1 Int32 ,3,4", "INTEGER -1 Int32 " }, new[] { "SELECT AVG(ID) FROM STAFF",
                "SELECT AVG(CASE WHEN ID > 1 THEN ID END) FROM STAFF GROUP BY ID ORDER BY ID", "SELECT AVG(ID) FROM STAFF WHERE ID > 4" }.Select(read));
        }
    }

    [Fact]
    public void DateOfATimestampMeetsADateParameter()
    {
        DateTime d = new DateTime(2025, 3, 4);
        using (iDB2Connection cn = OpenLines("DATEOFTS"))
        {
            // Day 4 at 10:11:12 and at 18:00 match both the date parameter and the literal, and
            // BETWEEN day 4 and day 5 takes all three rows. In the fourth query the CAST matches
            // day 5 (ID 3), and the TIME of the 18:00 parameter matches ID 2.
            Assert.Equal(new[] { 1, 2 }, Ids(cn, "SELECT ID FROM LINE WHERE DATE(TS) = @p0", d));
            Assert.Equal(new[] { 1, 2 }, Ids(cn, "SELECT ID FROM LINE WHERE DATE(TS) = '2025-03-04'"));
            Assert.Equal(new[] { 1, 2, 3 }, Ids(cn, "SELECT ID FROM LINE WHERE DATE(TS) BETWEEN @p0 AND @p1", d, d.AddDays(1)));
            Assert.Equal(new[] { 2, 3 }, Ids(cn, "SELECT ID FROM LINE WHERE CAST(TS AS DATE) = @p0 OR TIME(TS) = @p1", d.AddDays(1), d.AddHours(18)));
            using (iDB2DataReader r = new iDB2Command("SELECT DATE(TS) FROM LINE", cn).ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal("DATE", r.GetDataTypeName(0));
                Assert.Equal(d, r.GetDateTime(0));
            }
        }
    }

    [Fact]
    public void ParameterComparedWithAnAggregateOrAFunctionTakesItsType()
    {
        using (iDB2Connection cn = OpenLines("EXPRMARKER"))
        {
            // Grouped by QTY, the sums are 2.50 for QTY 4, 1.25 for QTY 3 and 3.00 for QTY 1, so
            // above 2 leaves QTY 1 and 4. The integer 2 gives the same result because the marker
            // takes SUM's decimal type.
            string having = "SELECT QTY, SUM(PRICE) FROM LINE GROUP BY QTY HAVING SUM(PRICE) > @p0";
            Assert.Equal(new[] { 1, 4 }, Ids(cn, having, 2.00m));
            Assert.Equal(new[] { 1, 4 }, Ids(cn, having, 2));
            // COALESCE keeps the prices 2.50 and 3.00, which are at or above 2.50, giving IDs 1
            // and 3.
            Assert.Equal(new[] { 1, 3 }, Ids(cn, "SELECT ID FROM LINE WHERE COALESCE(PRICE, 0) >= @p0", 2.50m));
            new iDB2Command("INSERT INTO LINE (ID) VALUES (0)", cn).ExecuteNonQuery();       // a function's first value NULL
            // Row 0 has a NULL PRICE, so ABS yields NULL and the row drops out. The CASE gives
            // PRICE only where QTY is above 2: 2.50 for ID 1, 1.25 for ID 2 and 0 for the rest, so
            // only ID 1 exceeds 1.5.
            Assert.Equal(new[] { 1, 3 }, Ids(cn, "SELECT ID FROM LINE WHERE ABS(PRICE) > @p0", 2));
            Assert.Equal(new[] { 1 }, Ids(cn, "SELECT ID FROM LINE WHERE CASE WHEN QTY > 2 THEN PRICE ELSE 0 END > @p0", 1.5m));
            new iDB2Command("CREATE TABLE BIG (ID INTEGER, W DECIMAL(31,0))", cn).ExecuteNonQuery();
            new iDB2Command("INSERT INTO BIG VALUES (1, 9100000000000000001), (2, 9100000000000000003)", cn).ExecuteNonQuery();
            // The two values differ by 2 near 9.1 × 10^18, where consecutive doubles are 1024
            // apart, so a double-typed marker would equal both. As DECIMAL(31,0), the marker picks
            // out only ID 2.
            Assert.Equal(new[] { 2 }, Ids(cn, "SELECT ID FROM BIG WHERE W = @p0", 9100000000000000003m));
            // IDs 1 and 2 are in both tables, and 2.50 × 1 and 1.25 × 2 are both 2.50, above 2.
            // The derived table and the WITH query give the same QTY 1 and 4 as the HAVING above.
            Assert.Equal(new[] { 1, 2 }, Ids(cn, "SELECT ID FROM LINE L WHERE EXISTS (SELECT 1 FROM BIG B WHERE B.ID = L.ID AND L.PRICE * B.ID > @p0)", 2));
            Assert.Equal(new[] { 1, 4 }, Ids(cn, "SELECT QTY FROM (SELECT QTY, SUM(PRICE) AS S FROM LINE GROUP BY QTY) X WHERE X.S > @p0", 2));
            Assert.Equal(new[] { 1, 4 }, Ids(cn, "WITH X AS (SELECT QTY, SUM(PRICE) AS S FROM LINE GROUP BY QTY) SELECT QTY FROM X WHERE S > @p0", 2));
        }
    }

    [Fact]
    public void ParameterInAnInListTakesTheTypeOfTheOperandLeftOfIn()
    {
        DateTime d = new DateTime(2025, 3, 5);
        using (iDB2Connection cn = OpenLines("INLIST"))
        {
            // Markers in the IN list take DATE from DATE(TS). Day 5 or day 6 matches only ID 3,
            // and NOT IN day 5 leaves IDs 1 and 2. Six hours before day 5 is 18:00 on day 4, which
            // is ID 2.
            Assert.Equal(new[] { 3 }, Ids(cn, "SELECT ID FROM LINE WHERE DATE(TS) IN (@p0, @p1)", d, d.AddDays(1)));
            Assert.Equal(new[] { 1, 2 }, Ids(cn, "SELECT ID FROM LINE WHERE DATE(TS) NOT IN (@p0) ORDER BY ID", d));
            Assert.Equal(new[] { 2 }, Ids(cn, "SELECT ID FROM LINE WHERE TS IN (@p0, '2025-01-01-00.00.00.000000')", d.AddHours(-6)));
        }
    }

    [Fact]
    public void DatePartsAreIntegers()
    {
        using (iDB2Connection cn = OpenLines("DATEPARTS"))
        {
            // The DAY values 4 and 5 come back as integers after GROUP BY. The first filled row
            // holds the year, month 3 and day 4, all as Int32.
            Assert.Equal(new[] { 4, 5 }, Ids(cn, "SELECT DAY(TS) FROM LINE WHERE YEAR(TS) = 2025 GROUP BY DAY(TS) ORDER BY 1"));
            DataTable t = new DataTable();
            new iDB2DataAdapter("SELECT YEAR(TS), MONTH(TS), DAY(TS) FROM LINE", cn).Fill(t);
            Assert.Equal(new object[] { 2025, 3, 4 }, t.Rows[0].ItemArray);
            using (iDB2DataReader r = new iDB2Command("SELECT MONTH(TS) FROM LINE", cn).ExecuteReader())
                Assert.Equal("INTEGER 3", r.GetDataTypeName(0) + " " + (r.Read() ? r.GetInt32(0) : 0));
        }
    }

    [Fact]
    public void DatePartOfAParameterReadsItsTimestamp()
    {
        // DAY of the parameter is 5, which matches only ID 3, whose timestamp falls on day 5.
        using (iDB2Connection cn = OpenLines("DATEPARTPARM"))
            Assert.Equal(new[] { 3 }, Ids(cn, "SELECT ID FROM LINE WHERE DAY(TS) = DAY(@p0)", new DateTime(2031, 6, 5)));
    }

    [Fact]
    public void ParameterInAnInListAfterACallOrARegister()
    {
        using (iDB2Connection cn = OpenLines("INLISTCALL"))
        {
            // The marker follows CURRENT DATE in the list and still takes DATE, matching day 5 (ID
            // 3). NOT IN excludes ID 1 (10:11:12 on day 4) and ID 3 (09:00 on day 5), keeping ID
            // 2.
            Assert.Equal(new[] { 3 }, Ids(cn, "SELECT ID FROM LINE WHERE DATE(TS) IN (CURRENT DATE, @p0)", new DateTime(2025, 3, 5)));
            Assert.Equal(new[] { 2 }, Ids(cn, "SELECT ID FROM LINE WHERE TS NOT IN (TIMESTAMP('2025-03-04-10.11.12'), @p0)", new DateTime(2025, 3, 5, 9, 0, 0)));
        }
    }

    [Fact]
    public void DecimalParameterInArithmeticOrACastUnderADecimalComma()
    {
        System.Globalization.CultureInfo was = System.Threading.Thread.CurrentThread.CurrentCulture;
        // de-DE writes 2.75 as 2,75. The queries below still expect the results that decimal-point
        // values give, and the old culture is restored in finally.
        System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
        try
        {
            using (iDB2Connection cn = OpenLines("DECCOMMA"))
            {
                // PRICE × 1.5 gives 3.75, 1.875 and 4.5, so IDs 1 and 3 exceed 3.5. After the
                // CAST, only 3.00 exceeds 2.75.
                Assert.Equal(new[] { 1, 3 }, Ids(cn, "SELECT ID FROM LINE WHERE 3.5 < PRICE * @p0 ORDER BY ID", 1.5m));
                Assert.Equal(new[] { 3 }, Ids(cn, "SELECT ID FROM LINE WHERE PRICE > CAST(@p0 AS DECIMAL(5,2))", 2.75m));
                using (iDB2DataReader r = new iDB2Command("SELECT PRICE FROM LINE WHERE ID = 1", cn).ExecuteReader())
                {
                    Assert.True(r.Read());
                    Assert.Equal(2.50m, r.GetiDB2Decimal(0).Value);
                }
            }
        }
        finally { System.Threading.Thread.CurrentThread.CurrentCulture = was; }
    }

    [Fact]
    public void SumAndAvgOfADecFloatAreDecFloat34()
    {
        using (iDB2Connection cn = Open("SUMDECFLOAT"))
        {
            new iDB2Command("CREATE TABLE RATE (QTY INTEGER, R DECFLOAT(16))", cn).ExecuteNonQuery();
            // QTY 4 has the rates 2.5 and 0.125, giving a sum of 2.625 and an average of 1.3125.
            // Both are filled as decimals, and the reader types both DECFLOAT34 although the
            // column is DECFLOAT(16).
            new iDB2Command("INSERT INTO RATE VALUES (4, 2.5), (4, 0.125)", cn).ExecuteNonQuery();
            string sql = "SELECT QTY, SUM(R), AVG(R) FROM RATE GROUP BY QTY";
            DataTable t = new DataTable();
            new iDB2DataAdapter(sql, cn).Fill(t);
            Assert.Equal(new object[] { 4, 2.625m, 1.3125m }, t.Rows[0].ItemArray);
            using (iDB2DataReader r = new iDB2Command(sql, cn).ExecuteReader())
                Assert.Equal("DECFLOAT34 DECFLOAT34", r.GetDataTypeName(1) + " " + r.GetDataTypeName(2));
        }
    }

    [Fact]
    public void ParameterBesideADecFloatAggregateInArithmeticOrLeftOfBetween()
    {
        using (iDB2Connection cn = Open("MARKERTYPES"))
        {
            new iDB2Command("CREATE TABLE R (G CHAR(1), RATE DECFLOAT(16), AMT DECIMAL(7,2), ID INTEGER, D DATE, TS TIMESTAMP)", cn).ExecuteNonQuery();
            new iDB2Command("INSERT INTO R VALUES ('A', 0.5, 10.00, 1, '2025-03-04', '2025-03-04-10.00.00.000000'), " +
                "('A', 0.25, 5.00, 2, '2025-03-05', '2025-03-07-10.00.00.000000'), ('B', 2.626, 8.00, 3, '2025-03-06', '2025-03-06-10.00.00.000000'), " +
                "('C', 1.1, 7.50, 4, '2025-03-09', '2025-03-10-10.00.00.000000')", cn).ExecuteNonQuery();
            // Per group G, the rate sums are 0.75 for A, 2.626 for B and 1.1 for C, so only B,
            // whose lowest ID is 3, exceeds 2.0. The averages are 0.375, 2.626 and 1.1, so B and C
            // exceed 0.9.
            Assert.Equal(new[] { 3 }, Ids(cn, "SELECT MIN(ID) FROM R GROUP BY G HAVING SUM(RATE) > @p0", 2.0m));
            Assert.Equal(new[] { 3, 4 }, Ids(cn, "SELECT MIN(ID) FROM R GROUP BY G HAVING AVG(RATE) > @p0 ORDER BY 1", 0.9m));
            // AMT × 1.4 gives 14, 7, 11.2 and 10.5, which are above 10 for IDs 1, 3 and 4.
            Assert.Equal(new[] { 1, 3, 4 }, Ids(cn, "SELECT ID FROM R WHERE AMT * @p0 > 10 ORDER BY ID", 1.4m));
            // Typed INTEGER, the marker's 1.4 becomes 1, so AMT minus ID gives 9, 3, 5 and 3.5,
            // above 4 for IDs 1 and 3. As a decimal it would give 8.6, 2.2, 3.8 and 1.9, keeping
            // only ID 1.
            Assert.Equal(new[] { 1, 3 }, Ids(cn, "SELECT ID FROM R WHERE AMT - ID * @p0 > 4 ORDER BY ID", 1.4m));     // typed by ID
            // 7.75 exceeds the AMT values 5.00 and 7.50 (IDs 2 and 4), with the unary plus in
            // front of the marker.
            Assert.Equal(new[] { 2, 4 }, Ids(cn, "SELECT ID FROM R WHERE ID = 0 OR +@p0 > AMT ORDER BY ID", 7.75m));
            // On the left of BETWEEN the marker takes DATE. Day 6 lies within day 5 to day 7 (ID
            // 2) and within day 6 to day 6 (ID 3).
            Assert.Equal(new[] { 2, 3 }, Ids(cn, "SELECT ID FROM R WHERE @p0 BETWEEN D AND DATE(TS) ORDER BY ID", new DateTime(2025, 3, 6)));
            new iDB2Command("CREATE TABLE V (F DECFLOAT(16), G DECFLOAT(34))", cn).ExecuteNonQuery();
            iDB2Command insert = new iDB2Command("INSERT INTO V VALUES (@f, @g)", cn);
            // A string and a DECFLOAT34 carry -Infinity and NaN into the DECFLOAT columns. They
            // are read back as provider values whose text is in capitals.
            insert.Parameters.Add("@f", "-Infinity");
            insert.Parameters.Add("@g", new iDB2DecFloat34("NaN"));
            insert.ExecuteNonQuery();
            using (iDB2DataReader r = new iDB2Command("SELECT F, G FROM V", cn).ExecuteReader())
            {
                Assert.True(r.Read());
                Assert.Equal("-INFINITY NAN", r.GetProviderSpecificValue(0) + " " + r.GetProviderSpecificValue(1));     // kept, not a number
            }
        }
    }
}
