using System;

using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Bit values combine with OR, for example Scrollable | Sensitive gives 3.
  /// </summary>
  [Flags]
  public enum DB2ResultSetOptions
  {
    /// <summary>
    /// No special options
    /// </summary>
    None = 0,
    /// <summary>
    /// Adjustable
    /// </summary>
    Scrollable = 1,
    /// <summary>
    /// This option is only valid when
    /// used in combination with the <see cref="DB2ResultSetOptions.Scrollable"/> option.
    /// </summary>
    Sensitive = 2,
    /// <summary>
    /// Update
    /// </summary>
    Updatable = 4,
    /// <summary>
    /// Skip all the Deleted
    /// </summary>
    SkipDeleted = 8
  }
  
}
