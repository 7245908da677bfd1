using System;

using System.Data.Common;
using System.Data.SqlTypes;

namespace IBM.Data.DB2
{
  /// <summary>Specifies the types of <see href="ms-help://MS.MSDNQTR.v90.en/MS.MSDN.v90/MS.MSDNFULL.v90.en/wcecmplr/html/cmconconjunctionpredicates.htm">Conjunction
  /// Predicates</see> in Microsoft SQL Server.</summary>
  [Flags]
  public enum SupportedJoinOperators
  {
    /// <summary><para>The data source does not support a Conjunction Predicate.</para></summary>
    None        = 0x00,
    /// <summary><para>The SQL Server supports an INNER JOIN.</para></summary>
    Inner       = 0x01, //innerApprox
    /// <summary><para>The SQL Server supports a LEFT OUTER JOIN.</para></summary>
    LeftOuter   = 0x02, //leftOuterCorr
    /// <summary><para>The SQL Server supports RIGHT OUTER JOIN.</para></summary>
    RightOuter  = 0x04, //rightOuterCorr
    /// <summary><para>The SQL Server supports Full OUTER JOIN.</para></summary>
    FullOuter   = 0x08, //fullOuterCorr
  }
}
