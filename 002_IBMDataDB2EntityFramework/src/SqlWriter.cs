using System.IO;
using System.Text;
using System.Globalization;

namespace IBM.Data.DB2.EntityFramework
{
    /// <summary>
    /// Collects the text that the SQL fragments write. ToString returns everything written so far.
    /// </summary>
    internal sealed class SqlWriter : StringWriter
    {
        public SqlWriter(StringBuilder b)
            : base(b, CultureInfo.InvariantCulture)
        {
        }
    }
}
