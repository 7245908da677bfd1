/*
 * Tests the provider's Entity Framework 6 support. The blog tests reach only the SQL generator:
 * EFTestConfiguration gives their context a constant manifest token and no initializer, so
 * generating SQL or command trees asks no server. The library, garden and paging tests create a
 * database for each run, named from a fresh GUID. They fill it through SaveChanges, compare server
 * query results with the same LINQ run in memory, then delete every working-directory file whose
 * name holds that database name. The garden model runs in child processes through
 * EFGardenContext.Start, and EFTitleIndex is applied by a DbMigrator after its Model is set from
 * the live context.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Xml;
using Microsoft.CSharp;
using System.CodeDom.Compiler;
using IBM.Data.DB2;
using IBM.Data.DB2.EntityFramework;
using BackEnd.Tests.Migrations;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// By convention Id is the key and EFPost.BlogId the foreign key to Blog, so each post belongs
    /// to one blog. These entities are used only for generated SQL text.
    /// </summary>
    public class EFBlog
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public ICollection<EFPost> Posts { get; set; }
    }

    public class EFPost
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public int Rating { get; set; }
        public int BlogId { get; set; }
        public EFBlog Blog { get; set; }
    }

    /// <summary>
    /// Registers the provider with EF; the manifest token comes from here, so no server is asked.
    /// </summary>
    public class EFTestConfiguration : DbConfiguration
    {
        // A server of version 11.1 named by platform rules (no feature bitmask), names case sensitive.
        public const string Token = "DB2/LINUXX8664, 11.01.0000, 0, ,true";

        /// <summary>
        /// Registers the factory and services under the provider's invariant name. The null
        /// initializer for EFBlogContext stops EF from checking or creating its database, which the
        /// SQL-only blog tests rely on. The library and garden contexts keep the default
        /// initializer, which creates the database on first use.
        /// </summary>
        public EFTestConfiguration()
        {
            SetProviderFactory(DB2ProviderServices.ProviderInvariantName, DB2Factory.Instance);
            SetProviderServices(DB2ProviderServices.ProviderInvariantName, DB2ProviderServices.Instance);
            SetManifestTokenResolver(new TokenResolver());
            SetDatabaseInitializer<EFBlogContext>(null);
        }

        /// <summary>
        /// A connection string containing BLOGS gets the constant token, so the blog context never
        /// asks a server. The per-run databases are named from lowercase GUID hex and never contain
        /// it, so they go through DefaultManifestTokenResolver and so through the provider
        /// services.
        /// </summary>
        private class TokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection)
            {
                return connection.ConnectionString.Contains("BLOGS") ? Token : new DefaultManifestTokenResolver().ResolveManifestToken(connection);
            }
        }
    }

    public class EFAuthor
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public DateTime Born { get; set; }
        public List<EFBook> Books { get; set; }
    }

    /// <summary>
    /// ConcurrencyCheck puts Stock's original value in the WHERE clause of every update and delete
    /// of a book. A write after another context has changed Stock therefore affects no row, and EF
    /// raises DbUpdateConcurrencyException.
    /// </summary>
    public class EFBook
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public decimal Price { get; set; }
        [ConcurrencyCheck]
        public int Stock { get; set; }
        public int AuthorId { get; set; }
        public EFAuthor Author { get; set; }
    }

    [DbConfigurationType(typeof(EFTestConfiguration))]
    public class EFLibraryContext : DbContext
    {
        /// <summary>
        /// The second base argument true makes the context own the connection, so disposing the
        /// context disposes the DB2Connection. The database name is appended as given.
        /// </summary>
        public EFLibraryContext(string database) : base(new DB2Connection("Server=127.0.0.1:50000;Database=" + database), true) { }
        public DbSet<EFAuthor> Authors { get; set; }
        public DbSet<EFBook> Books { get; set; }
    }

    [DbConfigurationType(typeof(EFTestConfiguration))]
    public class EFBlogContext : DbContext
    {
        public EFBlogContext() : base(new DB2Connection("Server=127.0.0.1:50000;Database=BLOGS"), true) { }
        public DbSet<EFBlog> Blogs { get; set; }
        public DbSet<EFPost> Posts { get; set; }
    }

    // A garden: Gardener 1-n Plot n-n Plant (a code-first model)
    public class EFGardener
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public bool Active { get; set; }
        public long Visits { get; set; }
        /// <summary>
        /// Fee and Volume are nullable so the sums below must treat null as zero; Visits is a long
        /// so it can hold 5000000000, past the int range.
        /// </summary>
        public decimal? Fee { get; set; }
        public long? Volume { get; set; }
        public DateTime Joined { get; set; }
        /// <summary>
        /// A concurrency token: each Start raises the second gardener's Version by one, and that
        /// update must match the value it read.
        /// </summary>
        [ConcurrencyCheck]
        public int Version { get; set; }
        public List<EFPlot> Plots { get; set; }
    }

    public class EFPlot
    {
        public int Id { get; set; }
        public string Code { get; set; }
        public decimal Area { get; set; }
        public int GardenerId { get; set; }
        public EFGardener Gardener { get; set; }
        /// <summary>
        /// Plot.Plants and Plant.Plots with no join entity form a many-to-many relationship, which
        /// EF stores in a link table of its own.
        /// </summary>
        public List<EFPlant> Plants { get; set; }
    }

    public class EFPlant
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public List<EFPlot> Plots { get; set; }
    }

    [DbConfigurationType(typeof(EFTestConfiguration))]
    public class EFGardenContext : DbContext
    {
        public EFGardenContext(string database) : base(new DB2Connection("Server=127.0.0.1:50000;Database=" + database), true) { }
        public DbSet<EFGardener> Gardeners { get; set; }
        public DbSet<EFPlot> Plots { get; set; }
        public DbSet<EFPlant> Plants { get; set; }

        /// <summary>One start of a program on the garden: the first fills it, each one queries it as LINQ to
        /// Objects does and updates it; what differs is written out (the process's exit code).</summary>
        public static int Start(string database)
        {
            // Any failure is written to standard output and gives exit code 1;
            // AGardenModelRunsInTwoProcessesOneAfterTheOther requires empty output and code 0 from
            // each start.
            try
            {
                using (var db = new EFGardenContext(database))
                {
                    // Only the first start on a database seeds it; later starts run the same
                    // checks on the rows the first one wrote and the Version the earlier starts
                    // raised.
                    if (!db.Gardeners.Any())
                    {
                        // One plant is shared by two plots, so it gets two link rows. Names and
                        // codes mix letter case (Bean, mint, C-10, c-11), so the ordering and
                        // string checks show whether the server compares case-sensitively in
                        // ordinal order, as .NET does. A 29 February date feeds the AddMonths
                        // check.
                        var mint = new EFPlant { Name = "mint" };
                        var bean = new EFPlant { Name = "Bean" };
                        db.Gardeners.AddRange(new[]
                        {
                            new EFGardener { Name = "Ann Lee", Active = true, Visits = 5000000000L, Joined = new DateTime(2020, 2, 29), Plots = new List<EFPlot>
                                { new EFPlot { Code = "C-10", Area = 12.5m, Plants = new List<EFPlant> { mint, bean } }, new EFPlot { Code = "c-11", Area = 9.99m, Plants = new List<EFPlant> { mint } } } },
                            new EFGardener { Name = "Dan", Fee = 2.5m, Volume = 7, Joined = new DateTime(2021, 6, 1), Plots = new List<EFPlot> { new EFPlot { Code = "C-12", Area = 8m } } },
                            new EFGardener { Name = "Jan Ho", Active = true, Fee = 1.25m, Volume = 8, Joined = new DateTime(2019, 1, 31) },
                        });
                        db.SaveChanges();
                    }
                    // Untracked copies of all rows form the expected side: each Same call runs a
                    // LINQ query over these lists and the same query on the server.
                    List<EFGardener> gardeners = db.Gardeners.AsNoTracking().ToList();
                    List<EFPlot> plots = db.Plots.Include(p => p.Plants).AsNoTracking().ToList();
                    List<EFPlant> plants = db.Plants.AsNoTracking().ToList();
                    int skip = 1, take = 2;
                    // Ordinal order puts uppercase first, C-10, C-12, c-11, so skipping one and
                    // taking two gives C-12, c-11. Skip and Take are given lambdas, so EF sends
                    // the counts as parameters rather than constants.
                    Same(plots.OrderBy(p => p.Code, StringComparer.Ordinal).Skip(1).Take(2).Select(p => p.Code), db.Plots.OrderBy(p => p.Code).Skip(() => skip).Take(() => take).Select(p => p.Code));
                    // Union drops duplicates; the ordinal order expected is Bean, C-10, C-12,
                    // c-11, mint.
                    Same(plots.Select(p => p.Code).Union(plants.Select(p => p.Name)).OrderBy(n => n, StringComparer.Ordinal),
                        db.Plots.Select(p => p.Code).Union(db.Plants.Select(p => p.Name)).OrderBy(n => n));
                    Same(new[] { plants.LongCount() }, new[] { db.Plants.LongCount() });
                    // Areas 12.5, 9.99 and 8 give a sum of 30.49 and a maximum of 12.5.
                    Same(new[] { plots.Sum(p => p.Area), plots.Max(p => p.Area) }, new[] { db.Plots.Sum(p => p.Area), db.Plots.Max(p => p.Area) });
                    // Doubled areas sum to 60.98. Null fees count as zero, so all fees sum to 2.5
                    // + 1.25 = 3.75, and the active gardeners' fees alone, 0 and 1.25, give 1.25.
                    Same(new[] { plots.Sum(p => p.Area * 2), gardeners.Sum(g => g.Fee ?? 0m), gardeners.Sum(g => g.Active ? g.Fee ?? 0m : 0m) },
                        new[] { db.Plots.Sum(p => p.Area * 2), db.Gardeners.Sum(g => g.Fee ?? 0m), db.Gardeners.Sum(g => g.Active ? g.Fee ?? 0m : 0m) });
                    // Volumes are null, 7 and 8: the doubled sum is 30, the sum 15, the maximum 8,
                    // and the active count, summed as longs, is 2.
                    Same(new[] { gardeners.Sum(g => (g.Volume ?? 0L) * 2), gardeners.Sum(g => g.Volume ?? 0L), gardeners.Max(g => g.Volume ?? 0L), gardeners.Sum(g => g.Active ? 1L : 0L) },
                        new[] { db.Gardeners.Sum(g => (g.Volume ?? 0L) * 2), db.Gardeners.Sum(g => g.Volume ?? 0L), db.Gardeners.Max(g => g.Volume ?? 0L), db.Gardeners.Sum(g => g.Active ? 1L : 0L) });
                    // Groups come ordered false then true: the inactive group sums to 7, the
                    // active one to 0 + 8 = 8.
                    Same(gardeners.GroupBy(g => g.Active).OrderBy(x => x.Key).Select(x => x.Sum(g => g.Volume ?? 0L)),
                        db.Gardeners.GroupBy(g => g.Active).OrderBy(x => x.Key).Select(x => x.Sum(g => g.Volume ?? 0L)));
                    // Anonymous types compare by all their properties, so SequenceEqual checks
                    // every row. V is 0 for each gardener: active ones take 0 and the inactive one
                    // has 0 visits. A is null for Id 1. F sums each gardener's plot areas: 22.49,
                    // 8, and 0 for the gardener with no plots, whose sum is null.
                    Same(gardeners.Select(g => new { V = g.Active ? 0 : g.Visits, A = g.Id > 1 ? (int?)g.Version : null, F = plots.Where(p => p.GardenerId == g.Id).Sum(p => (decimal?)p.Area) ?? 0m }),
                        db.Gardeners.OrderBy(g => g.Id).Select(g => new { V = g.Active ? 0 : g.Visits, A = g.Id > 1 ? (int?)g.Version : null, F = g.Plots.Sum(p => (decimal?)p.Area) ?? 0m }));
                    // Contains is case-sensitive: the first name has "An" but no "an", and the
                    // second has "an" but is not active, so only the third gardener's name is
                    // expected.
                    Same(gardeners.Where(g => g.Name.Contains("an") && g.Active).Select(g => g.Name), db.Gardeners.Where(g => g.Name.Contains("an") && g.Active).Select(g => g.Name));
                    // Only c-11 starts with a lowercase c.
                    Same(plots.Where(p => p.Code.StartsWith("c")).Select(p => p.Code), db.Plots.Where(p => p.Code.StartsWith("c")).Select(p => p.Code));
                    // AddMonths clamps to the end of the month: 29 February 2020 plus twelve
                    // months is 28 February 2021, giving 5000000000 + 28. 1 June 2021 gives 0 + 1,
                    // and 31 January 2019 gives 0 + 31.
                    Same(gardeners.Select(g => g.Visits + g.Joined.AddMonths(12).Day), db.Gardeners.OrderBy(g => g.Id).Select(g => g.Visits + DbFunctions.AddMonths(g.Joined, 12).Value.Day));
                    // Plant counts per plot in Id order are 2, 1 and 0; the plot with no plants
                    // must yield a count of zero, not a missing row.
                    Same(plots.Select(p => p.Plants.Count), db.Plots.OrderBy(p => p.Id).Select(p => p.Plants.Count));
                    // Constant long and short columns, and a conditional short (3 for active
                    // gardeners, 4 otherwise), must come back as values the anonymous type's long
                    // and short properties accept.
                    Same(gardeners.Select(g => new { g.Id, K = 5L, S = (short)3, T = g.Active ? (short)3 : (short)4 }), db.Gardeners.OrderBy(g => g.Id).Select(g => new { g.Id, K = 5L, S = (short)3, T = g.Active ? (short)3 : (short)4 }));
                    // Raw SQL bypasses EF's mapping: the Active column is read straight into bool,
                    // and true, false, true is expected. The quoted dbo.EFGardeners is the table
                    // code first creates for EFGardener.
                    Same(gardeners.Select(g => g.Active), db.Database.SqlQuery<bool>("SELECT \"Active\" FROM \"dbo\".\"EFGardeners\" ORDER BY \"Id\""));
                    // Raising Version and saving sends an update whose WHERE clause holds the
                    // Version that was read, so the concurrency token is exercised on the server
                    // at every start.
                    EFGardener dan = db.Gardeners.Single(g => g.Name == "Dan");
                    dan.Version++;
                    db.SaveChanges();
                }
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return 1;
            }
        }

        /// <summary>
        /// Uses default equality, so anonymous rows compare by value. On a mismatch both sequences
        /// are enumerated again for the message, so the server query runs a second time.
        /// </summary>
        private static void Same<T>(IEnumerable<T> expected, IEnumerable<T> actual)
        {
            if (!expected.SequenceEqual(actual))
                throw new Exception("expected " + string.Join(", ", expected) + "; got " + string.Join(", ", actual));
        }
    }

    public class EFTests
    {
        [Fact]
        public void LinqQueryWithJoinFilterAndOrderBecomesSql()
        {
            // No database is touched: ToString only generates SQL under the constant manifest
            // token.
            using (var context = new EFBlogContext())
            {
                // A captured local becomes the parameter @p__linq__0. EF compares with C# null
                // semantics by default, so the equality also matches when both the column and the
                // parameter are null; that is why the expected WHERE has an IS NULL branch with a
                // CAST of the parameter.
                string name = "News";
                var query = from p in context.Posts
                            join b in context.Blogs on p.BlogId equals b.Id
                            where b.Name == name && p.Rating > 3
                            orderby p.Title
                            select new { p.Title, Blog = b.Name };

                Assert.Equal(
                    "SELECT \r\n\"Project1\".\"Rating\" AS \"Rating\", \r\n\"Project1\".\"Title\" AS \"Title\", \r\n\"Project1\".\"Name\" AS \"Name\"\r\n" +
                    "FROM ( SELECT \r\n\"Extent1\".\"Title\" AS \"Title\", \r\n\"Extent1\".\"Rating\" AS \"Rating\", \r\n\"Extent2\".\"Name\" AS \"Name\"\r\n" +
                    "FROM  \"dbo\".\"EFPosts\" AS \"Extent1\"\r\nINNER JOIN \"dbo\".\"EFBlogs\" AS \"Extent2\" ON (\"Extent1\".\"BlogId\" = \"Extent2\".\"Id\")\r\n" +
                    "WHERE (((\"Extent2\".\"Name\" = @p__linq__0) OR ((\"Extent2\".\"Name\" IS NULL) AND (CAST(@p__linq__0 AS LONG VARCHAR) IS NULL)))" +
                    " AND (\"Extent1\".\"Rating\" > 3))\r\n) AS \"Project1\"\r\n" +
                    "ORDER BY \"Project1\".\"Title\" ASC",
                    query.ToString());
            }
        }

        [Fact]
        public void InsertTakesItsValuesAsParametersAndReadsBackTheKey()
        {
            using (var context = new EFBlogContext())
            {
                // Builds a store-space insert tree by hand, as SaveChanges would: a binding named
                // target over the EFPost table set, one set clause per column with a typed
                // constant, and a returning row holding the Id column.
                MetadataWorkspace workspace = ((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace;
                EntitySet posts = workspace.GetItems<EntityContainer>(DataSpace.SSpace).Single().GetEntitySetByName("EFPost", false);
                DbExpressionBinding target = posts.Scan().BindAs("target");
                var setClauses = new List<DbModificationClause>();
                foreach (var value in new Dictionary<string, object> { { "Title", "It's new" }, { "Rating", 5 }, { "BlogId", 7 } })
                {
                    EdmProperty column = posts.ElementType.Properties[value.Key];
                    setClauses.Add(DbExpressionBuilder.SetClause(target.Variable.Property(column), column.TypeUsage.Constant(value.Value)));
                }
                DbExpression returning = DbExpressionBuilder.NewRow(new[] { new KeyValuePair<string, DbExpression>("Id", target.Variable.Property("Id")) });
                var tree = new DbInsertCommandTree(workspace, DataSpace.SSpace, target, setClauses.AsReadOnly(), returning);

                // The command wraps the insert in SELECT ... FROM FINAL TABLE, so the generated
                // key comes back from the same statement. Each constant becomes a parameter, p0,
                // p1, p2 in set-clause order, which keeps the apostrophe in "It's new" out of the
                // SQL text.
                DbCommand command = DB2ProviderServices.Instance.CreateCommandDefinition(tree).CreateCommand();

                Assert.Equal("SELECT \"Id\" FROM FINAL TABLE (INSERT INTO \"dbo\".\"EFPosts\"(\"Title\", \"Rating\", \"BlogId\") VALUES (@p0, @p1, @p2))",
                    command.CommandText);
                Assert.Equal(new object[] { "It's new", 5, 7 }, command.Parameters.Cast<DbParameter>().Select(p => p.Value).ToArray());
                Assert.Equal(new[] { "p0", "p1", "p2" }, command.Parameters.Cast<DbParameter>().Select(p => p.ParameterName).ToArray());
            }
        }

        /// <summary>
        /// The database is created on the server the connection string names, through a connection
        /// attached to its instance, then found there and dropped; here the stand-in's database is a
        /// file, named by its absolute path.
        /// </summary>
        [Fact]
        public void CreateDatabaseMakesTheDatabaseOnTheServer()
        {
            string file = Path.Combine(Path.GetTempPath(), "eftests-" + Guid.NewGuid().ToString("N") + ".db");
            // This file belongs to another database whose name begins with this one's. It must
            // survive DeleteDatabase, which shows that dropping a database removes only its own
            // files.
            string otherSchema = Path.Combine(Path.GetTempPath(), "." + Path.GetFileName(file) + ".x.dbo");   // database file.x's schema dbo
            try
            {
                File.WriteAllText(otherSchema, "");
                // The blog context supplies only the store model; the separate connection names
                // the database that is created.
                using (var context = new EFBlogContext())
                {
                    var store = (StoreItemCollection)((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace.GetItemCollection(DataSpace.SSpace);
                    var connection = new DB2Connection("Server=127.0.0.1:50000;Database=" + file);
                    DB2ProviderServices.Instance.CreateDatabase(connection, null, store);
                    Assert.True(File.Exists(file));
                    Assert.True(DB2ProviderServices.Instance.DatabaseExists(connection, null, store));
                    DB2ProviderServices.Instance.DeleteDatabase(connection, null, store);
                }
                Assert.False(File.Exists(file));
                Assert.True(File.Exists(otherSchema));
            }
            finally
            {
                // File.Delete ignores a missing file, so cleanup works however far the test got.
                File.Delete(file);
                File.Delete(otherSchema);
            }
        }

        /// <summary>
        /// Where the server has ROW_NUMBER, Skip numbers the sorted rows and keeps those past the
        /// count; where it has not (here an "AS" server of version 5), the SQL only sorts and the
        /// reader skips and stops, told by RowsToSkipAndLimit.
        /// </summary>
        [Fact]
        public void SkipUsesRowNumberOrIsLeftToTheReader()
        {
            using (var context = new EFBlogContext())
            {
                // DbInterception is process-wide, so the interceptor is removed in finally even
                // when an assertion fails; it keeps only trees of this context.
                var capture = new SpaceTreeCapture(context);
                DbInterception.Add(capture);
                try
                {
                    // ToString makes EF build the store tree, which the interceptor captures, and
                    // generate SQL under the constant token: ROW_NUMBER over the sort, then the
                    // rows past 20, limited to 10.
                    string sql = context.Blogs.OrderBy(b => b.Name).Skip(20).Take(10).ToString();

                    Assert.Contains("ROW_NUMBER() OVER (ORDER BY \"Extent1\".\"Name\" ASC) AS \"row_number\"", sql);
                    Assert.Contains("WHERE \"Extent11\".\"row_number\" > 20\r\nORDER BY \"Extent11\".\"row_number\" FETCH  FIRST 10 ROWS ONLY", sql);

                    // A manifest for an older server lets the captured tree be generated again
                    // without any server. There the SQL keeps only ORDER BY, with unquoted names,
                    // and the skip and limit counts come back as text for the reader to apply.
                    DbProviderManifest oldServer = DB2ProviderServices.Instance.GetProviderManifest("AS, 05.04.0000, 0, ");
                    var command = (DB2Command)DB2ProviderServices.Instance.CreateCommandDefinition(oldServer, capture.Tree).CreateCommand();

                    Assert.Equal("SELECT \r\nExtent1.Id AS Id, \r\nExtent1.Name AS Name\r\nFROM dbo.EFBlogs AS Extent1\r\nORDER BY Extent1.Name ASC",
                        command.CommandText);
                    Assert.Equal(new[] { "20", "10" }, command.RowsToSkipAndLimit);
                }
                finally
                {
                    DbInterception.Remove(capture);
                }
            }
        }

        /// <summary>
        /// A code-first context's life on the stand-in: the default initializer creates the
        /// database and its tables, a graph goes in with its keys read back, queries give what
        /// LINQ to Objects gives, a stale update is refused, a delete removes (the server cascades to
        /// the books), a migration applies, and the database is found and dropped. The database is a
        /// file in the working directory.
        /// </summary>
        [Fact]
        public void CodeFirstContextLivesOnTheServer()
        {
            // The database name carries 8 hex digits of a new GUID. Its files land in the working
            // directory, and the finally block deletes every file whose name contains it, even
            // after a failure.
            string name = "eflife" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                var log = new List<string>();
                using (var db = new EFLibraryContext(name))
                {
                    // Every SQL text EF sends is collected, to check later which insert form was
                    // used.
                    db.Database.Log = log.Add;
                    DbProviderManifest manifest = DB2ProviderServices.Instance.GetProviderManifest(EFTestConfiguration.Token);
                    // Under this token, fixed-length binary maps to char for bit data and
                    // fixed-length Unicode string maps to char.
                    Assert.Equal("char for bit data", manifest.GetStoreType(TypeUsage.CreateBinaryTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.Binary), true)).EdmType.Name);
                    Assert.Equal("char", manifest.GetStoreType(TypeUsage.CreateStringTypeUsage(PrimitiveType.GetEdmPrimitiveType(PrimitiveTypeKind.String), true, true)).EdmType.Name);
                    // Exists does not create anything; the default initializer creates the
                    // database and its tables on the first SaveChanges.
                    Assert.False(db.Database.Exists());
                    var authors = new[]
                    {
                        new EFAuthor { Name = "Ursula", Born = new DateTime(1929, 10, 21), Books = new List<EFBook>
                            { new EFBook { Title = "Earthsea", Price = 12.5m, Stock = 3 }, new EFBook { Title = "The Dispossessed", Price = 9.99m, Stock = 1 } } },
                        new EFAuthor { Name = "Stanislaw", Born = new DateTime(1921, 9, 12), Books = new List<EFBook>
                            { new EFBook { Title = "Solaris", Price = 8m, Stock = 0 } } },
                    };
                    db.Authors.AddRange(authors);
                    db.SaveChanges();
                    Assert.True(db.Database.Exists());
                    // Each book received a key from the server, and its AuthorId was set to its
                    // author's key.
                    Assert.All(authors.SelectMany(a => a.Books), b => Assert.True(b.Id > 0 && b.AuthorId == b.Author.Id));
                    Assert.Contains(log, s => s.Contains("FROM FINAL TABLE (INSERT INTO dbo.EFBooks"));
                }
                using (var db = new EFLibraryContext(name))
                {
                    List<EFBook> books = db.Books.Include(b => b.Author).AsNoTracking().ToList();
                    // Each query runs both in memory over the loaded books and on the server, and
                    // the two results must agree.
                    Assert.Equal(books.Where(b => b.Price > 9m).OrderBy(b => b.Title).Select(b => b.Title),
                        db.Books.Where(b => b.Price > 9m).OrderBy(b => b.Title).Select(b => b.Title));
                    Assert.Equal(books.OrderBy(b => b.Title).Select(b => b.Author.Name + ": " + b.Title.ToUpper()),
                        db.Books.Join(db.Authors, b => b.AuthorId, a => a.Id, (b, a) => new { b.Title, Line = a.Name + ": " + b.Title.ToUpper() }).OrderBy(x => x.Title).Select(x => x.Line));
                    // Substring(1, 3) takes three characters from the second on: Earthsea gives
                    // "art", so together with Solaris two books match. The server translation must
                    // keep .NET's zero-based start.
                    Assert.Equal(books.Where(b => b.Title.StartsWith("Sol") || b.Title.Substring(1, 3).EndsWith("art")).Select(b => b.Id),
                        db.Books.Where(b => b.Title.StartsWith("Sol") || b.Title.Substring(1, 3).EndsWith("art")).Select(b => b.Id));
                    Assert.Equal(2, db.Authors.Include(a => a.Books).Single(a => a.Name == "Ursula").Books.Count);
                    // Stocks are 3, 1 and 0: two are positive and their sum is 4.
                    Assert.Equal(books.Count(b => b.Stock > 0), db.Books.Count(b => b.Stock > 0));
                    Assert.Equal(books.Sum(b => b.Stock), db.Books.Sum(b => b.Stock));
                    // IndexOf("ari") is 3 in Solaris, so Any holds; Solaris has stock 0, so All
                    // fails.
                    Assert.True(db.Books.Any(b => b.Title.IndexOf("ari") > 0) && !db.Books.All(b => b.Stock > 0));
                    // Prices are 8, 9.99 and 12.5: skipping one and taking one gives the 9.99
                    // book.
                    Assert.Equal(books.OrderBy(b => b.Price).Skip(1).Take(1).Single().Title, db.Books.OrderBy(b => b.Price).Skip(1).Take(1).Single().Title);
                    // Only the author born on 12 September passes: 20 days later is 2 October,
                    // month 10. The other author fails the year test.
                    Assert.Equal("Stanislaw", db.Authors.Where(a => a.Born.Year < 1925 && DbFunctions.AddDays(a.Born, 20).Value.Month == 10).OrderBy(a => a.Name).First().Name);
                    Assert.Equal(books.Single(b => b.Title == "Solaris").Id, db.Books.Find(books.Single(b => b.Title == "Solaris").Id).Id);
                }
                using (var db = new EFLibraryContext(name))
                using (var other = new EFLibraryContext(name))
                {
                    // Both contexts read the same book with Stock 0. The other context saves 5
                    // first; this context's update still carries the original 0 in its WHERE
                    // clause, matches no row and throws.
                    EFBook mine = db.Books.Single(b => b.Title == "Solaris"), theirs = other.Books.Single(b => b.Title == "Solaris");
                    theirs.Stock = 5;
                    other.SaveChanges();
                    mine.Stock = 7;
                    Assert.Throws<DbUpdateConcurrencyException>(() => db.SaveChanges());
                    // Detaching the tracked book leaves it out of the author's removal, so the
                    // database's cascade deletes the book row, not EF.
                    other.Entry(theirs).State = EntityState.Detached;
                    other.Authors.Remove(other.Authors.Single(a => a.Name == "Stanislaw"));
                    other.SaveChanges();
                    // Only the remaining author's two books are left.
                    Assert.Equal(2, other.Books.Count());
                    // The migration reports this as its Target model, taken from the context after
                    // these changes.
                    EFTitleIndex.Model = ModelOf(other);
                }
                // Migrations are looked up only in EFTitleIndex's assembly and namespace, so this
                // one migration is found.
                var migrator = new DbMigrator(new DbMigrationsConfiguration<EFLibraryContext>
                    { MigrationsAssembly = typeof(EFTitleIndex).Assembly, MigrationsNamespace = typeof(EFTitleIndex).Namespace },
                    new EFLibraryContext(name));
                migrator.Update();
                // The first migration id the database lists is this migration's.
                Assert.Equal(new[] { "999912312359599_TitleIndex" }, migrator.GetDatabaseMigrations().Take(1));
                using (var db = new EFLibraryContext(name))
                {
                    Assert.True(db.Database.Delete());
                    Assert.False(db.Database.Exists());
                }
            }
            finally
            {
                foreach (string file in Directory.GetFiles(".", "*" + name + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// Skip, with Take or without, over a join through a navigation property: the page's columns
        /// are read through the subquery of the skip, as they are through that of a Take alone.
        /// </summary>
        [Fact]
        public void SkipOverANavigationPropertyJoinPages()
        {
            string name = "efskip" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (var db = new EFLibraryContext(name))
                {
                    // One author with four books, inserted out of order; the filter on Author.Name
                    // joins through the navigation property. Sorted a, b, c, d, Skip 1 and Take 2
                    // give b, c.
                    db.Authors.Add(new EFAuthor { Name = "Ann", Books = new[] { "b", "d", "a", "c" }.Select(t => new EFBook { Title = t }).ToList() });
                    db.SaveChanges();
                    Assert.Equal(new[] { "b", "c" }, db.Books.Where(b => b.Author.Name == "Ann").OrderBy(b => b.Title).Skip(1).Take(2).Select(b => b.Title));
                    // Ordering by author, then title, and skipping two gives c, d; the page is
                    // read with ToList and the titles are taken in memory.
                    Assert.Equal(new[] { "c", "d" }, db.Books.OrderBy(b => b.Author.Name).ThenBy(b => b.Title).Skip(2).ToList().Select(b => b.Title));
                    // All books share one author, so the distinct names after Skip are that one
                    // name.
                    Assert.Equal(new[] { "Ann" }, db.Books.OrderBy(b => b.Title).Skip(1).Select(b => b.Author.Name).Distinct());
                }
            }
            finally
            {
                foreach (string file in Directory.GetFiles(".", "*" + name + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// A paged query as a side of Concat: its ORDER BY and FETCH FIRST stand in a derived table,
        /// not before UNION ALL.
        /// </summary>
        [Fact]
        public void APagedSideOfConcatIsADerivedTable()
        {
            string name = "efpage" + Guid.NewGuid().ToString("N").Substring(0, 8);
            try
            {
                using (var db = new EFLibraryContext(name))
                {
                    db.Authors.Add(new EFAuthor { Name = "Ann", Books = new[] { "b", "d", "a", "c" }.Select(t => new EFBook { Title = t }).ToList() });
                    db.SaveChanges();
                    // The paged side yields b and c and the other side yields a; after UNION ALL
                    // and the outer ordering the result is a, b, c.
                    Assert.Equal(new[] { "a", "b", "c" }, db.Books.OrderBy(b => b.Title).Skip(1).Take(2).Select(b => b.Title)
                        .Concat(db.Books.Where(b => b.Title == "a").Select(b => b.Title)).OrderBy(t => t));
                }
            }
            finally
            {
                foreach (string file in Directory.GetFiles(".", "*" + name + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>
        /// A program with a code-first model of its own, started twice, one process after the other, on
        /// the same database of the server: the first start creates it, the second finds its model.
        /// </summary>
        [Fact]
        public void AGardenModelRunsInTwoProcessesOneAfterTheOther()
        {
            // The executable is compiled into the working directory under the database's name, so
            // the finally block removes it along with the database's files.
            string name = "efgarden" + Guid.NewGuid().ToString("N").Substring(0, 8), exe = Path.GetFullPath(name + ".exe");
            try
            {
                // References to this test assembly and to EntityFramework's let the one-line
                // program call EFGardenContext.Start with the database name as its argument.
                var options = new CompilerParameters(new[] { typeof(EFGardenContext).Assembly.Location, typeof(DbContext).Assembly.Location }, exe) { GenerateExecutable = true };
                CompilerResults built = new CSharpCodeProvider().CompileAssemblyFromSource(options,
                    "static class Program { static int Main(string[] a) { return BackEnd.Tests.EFGardenContext.Start(a[0]); } }");
                Assert.Empty(built.Errors);
                // The first run creates and seeds the database; the second must open it with the
                // same model and pass the same checks.
                for (int start = 0; start < 2; start++)
                {
                    var info = new ProcessStartInfo("mono", "\"" + exe + "\" " + name) { UseShellExecute = false, RedirectStandardOutput = true };
                    info.EnvironmentVariables.Remove("DB2NMPTRACE");   // set for a while by DB2Tests' trace tests, which run alongside
                    using (Process program = Process.Start(info))
                    {
                        // Standard output is read to the end before WaitForExit, so a full
                        // redirected pipe cannot block the child. Any output is Start's exception
                        // text, and it fails the test.
                        string output = program.StandardOutput.ReadToEnd();
                        program.WaitForExit();
                        Assert.True(output.Length == 0, output);
                        Assert.Equal(0, program.ExitCode);
                    }
                }
            }
            finally
            {
                foreach (string file in Directory.GetFiles(".", "*" + name + "*"))
                {
                    File.Delete(file);
                }
            }
        }

        /// <summary>The model as a migration's metadata carries it: the EDMX, gzipped, in base 64.</summary>
        private static string ModelOf(DbContext context)
        {
            // The GZipStream must be disposed, closing the using blocks, before ToArray, so that
            // its last block is written; MemoryStream.ToArray still works after the stream is
            // closed.
            var compressed = new MemoryStream();
            using (var gzip = new GZipStream(compressed, CompressionMode.Compress))
            using (XmlWriter writer = XmlWriter.Create(gzip, new XmlWriterSettings { Indent = true }))
            {
                EdmxWriter.WriteEdmx(context, writer);
            }
            return Convert.ToBase64String(compressed.ToArray());
        }

        /// <summary>
        /// Keeps the store command tree EF builds for a query of the given context.
        /// </summary>
        private class SpaceTreeCapture : IDbCommandTreeInterceptor
        {
            private readonly DbContext context;
            public DbCommandTree Tree;

            public SpaceTreeCapture(DbContext context) { this.context = context; }

            /// <summary>
            /// EF also builds a conceptual-space tree; only store-space trees from this test's
            /// context are kept, and each one overwrites the last.
            /// </summary>
            public void TreeCreated(DbCommandTreeInterceptionContext interceptionContext)
            {
                if (interceptionContext.Result.DataSpace == DataSpace.SSpace && interceptionContext.DbContexts.Contains(context))
                {
                    Tree = interceptionContext.Result;
                }
            }
        }
    }
}

namespace BackEnd.Tests.Migrations
{
    /// <summary>A hand-written migration: an index on the books' titles (its own namespace, so that
    /// the initializer's migrations do not take it).</summary>
    public class EFTitleIndex : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// The test sets this before the migrator runs, and Target returns it as the model stored
        /// with this migration; Source is null.
        /// </summary>
        public static string Model;
        public string Id { get { return "999912312359599_TitleIndex"; } }
        public string Source { get { return null; } }
        public string Target { get { return Model; } }
        public override void Up() { CreateIndex("dbo.EFBooks", "Title"); }
    }
}
