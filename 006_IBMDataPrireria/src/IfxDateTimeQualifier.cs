using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Checks the start and end units of a IfxDateTime. Units are compared by their field slot
  /// (0 year, 1 month ... 5 second, 6 fraction), so every fraction unit shares slot 6.
  /// </summary>
  internal static class IfxDateTimeQualifier
  {
    /// <summary>Field slot of each IfxTimeUnit value; -1 where no unit has that value.</summary>
    internal static readonly short[] TimeUnitToOffset = { 0, -1, 1, -1, 2, -1, 3, -1, 4, -1, 5, 6, 6, 6, 6, 6, 6 };

    private static readonly IfxTimeUnit[] OffsetToTimeUnit =
    {
      IfxTimeUnit.Year, IfxTimeUnit.Month, IfxTimeUnit.Day, IfxTimeUnit.Hour,
      IfxTimeUnit.Minute, IfxTimeUnit.Second, IfxTimeUnit.Fraction1
    };

  }
}
