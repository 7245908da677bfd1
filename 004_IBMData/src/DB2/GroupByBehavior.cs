using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
  #region GroupBy Behavior
  /// <summary>
  /// Specifies the relationship between the columns in a GROUP BY clause and the non-aggregated columns in the select list.
  /// </summary>
  public enum GroupByBehavior
  {
    /// <summary>
    /// The relationship is unknown or the data source does not support the GROUP BY clause.
    /// </summary>
    Unknown = 0,
    /// <summary>
    /// GROUP BY clauses are not supported.
    /// </summary> 
    NotSupported = 1,
    /// <summary>
    /// The columns in the GROUP BY clause are unrelated to the non-aggregated select columns.
    /// </summary>
    Unrelated = 2,
    /// <summary>
    /// The GROUP BY clause must contain all non-aggregated columns in the select list.
    /// </summary>
    MustContainAll = 3,
    /// <summary>
    /// The GROUP BY clause must contain all non-aggregated columns in the select list and must contain
    /// no other columns.
    /// </summary>
    ExactMatch = 4
  }
  #endregion
}
