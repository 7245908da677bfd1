/*
 * Contract for values that report through IsNull whether they hold a database null.
 */
namespace IBM.Data.DB2.iSeries
{
    using System.Data.Common;
    using System.Data.SqlTypes;

    public interface IiDB2Nullable
    {
        bool IsNull { get; }
    }
}
