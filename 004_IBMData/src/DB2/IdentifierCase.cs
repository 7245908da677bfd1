using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
  #region SchemaInfo is propertybag
  /// <summary>
  /// How identifiers are treated by the data source
  /// </summary>

  public enum IdentifierCase
  {
    /// <summary>
    /// Unknown is zero, so an unset value reads as Unknown.
    /// </summary>
    Unknown         = 0,
    Insensitive     = 1,
    Sensitive       = 2
  }
  #endregion
}
