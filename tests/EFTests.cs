using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Common.CommandTrees;
using System.Data.Entity.Core.Common.CommandTrees.ExpressionBuilder;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity.Infrastructure;
using System.Data.Entity.Infrastructure.Interception;
using System.IO;
using System.Linq;
using IBM.Data.DB2;
using IBM.Data.DB2.EntityFramework;
using Xunit;

namespace BackEnd.Tests
{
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

        public EFTestConfiguration()
        {
            SetProviderFactory(DB2ProviderServices.ProviderInvariantName, DB2Factory.Instance);
            SetProviderServices(DB2ProviderServices.ProviderInvariantName, DB2ProviderServices.Instance);
            SetManifestTokenResolver(new TokenResolver());
            SetDatabaseInitializer<EFBlogContext>(null);
        }

        private class TokenResolver : IManifestTokenResolver
        {
            public string ResolveManifestToken(DbConnection connection) { return Token; }
        }
    }

    [DbConfigurationType(typeof(EFTestConfiguration))]
    public class EFBlogContext : DbContext
    {
        public EFBlogContext() : base(new DB2Connection("Server=127.0.0.1:50000;Database=BLOGS"), true) { }
        public DbSet<EFBlog> Blogs { get; set; }
        public DbSet<EFPost> Posts { get; set; }
    }

    public class EFTests
    {
        [Fact]
        public void LinqQueryWithJoinFilterAndOrderBecomesSql()
        {
            using (var context = new EFBlogContext())
            {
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

                DbCommand command = DB2ProviderServices.Instance.CreateCommandDefinition(tree).CreateCommand();

                Assert.Equal("SELECT \"Id\" FROM FINAL TABLE (INSERT INTO \"dbo\".\"EFPosts\"(\"Title\", \"Rating\", \"BlogId\") VALUES (@p0, @p1, @p2))",
                    command.CommandText);
                Assert.Equal(new object[] { "It's new", 5, 7 }, command.Parameters.Cast<DbParameter>().Select(p => p.Value).ToArray());
                Assert.Equal(new[] { "p0", "p1", "p2" }, command.Parameters.Cast<DbParameter>().Select(p => p.ParameterName).ToArray());
            }
        }

        /// <summary>
        /// The database is created on the server the connection string names, through a connection
        /// attached to its instance; here the stand-in's database is a file.
        /// </summary>
        [Fact]
        public void CreateDatabaseMakesTheDatabaseOnTheServer()
        {
            string file = Path.Combine(Path.GetTempPath(), "eftests-" + Guid.NewGuid().ToString("N") + ".db");
            try
            {
                using (var context = new EFBlogContext())
                {
                    var store = (StoreItemCollection)((IObjectContextAdapter)context).ObjectContext.MetadataWorkspace.GetItemCollection(DataSpace.SSpace);
                    DB2ProviderServices.Instance.CreateDatabase(new DB2Connection("Server=127.0.0.1:50000;Database=" + file), null, store);
                }
                Assert.True(File.Exists(file));
            }
            finally
            {
                File.Delete(file);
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
                var capture = new SpaceTreeCapture(context);
                DbInterception.Add(capture);
                try
                {
                    string sql = context.Blogs.OrderBy(b => b.Name).Skip(20).Take(10).ToString();

                    Assert.Contains("ROW_NUMBER() OVER (ORDER BY \"Extent1\".\"Name\" ASC) AS \"row_number\"", sql);
                    Assert.Contains("WHERE \"Extent11\".\"row_number\" > 20\r\nORDER BY \"Extent11\".\"row_number\" FETCH  FIRST 10 ROWS ONLY", sql);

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
        /// Keeps the store command tree EF builds for a query of the given context.
        /// </summary>
        private class SpaceTreeCapture : IDbCommandTreeInterceptor
        {
            private readonly DbContext context;
            public DbCommandTree Tree;

            public SpaceTreeCapture(DbContext context) { this.context = context; }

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
