using System.Data.Entity.Migrations.Design;

namespace IBM.Data.DB2.EntityFramework.Migration.Design
{
    /// <summary>
    /// Writes migrations in C# for this provider; the C# itself is EF's.
    /// </summary>
    public class Db2CSharpMigrationCodeGenerator : CSharpMigrationCodeGenerator
    {
    }
}
