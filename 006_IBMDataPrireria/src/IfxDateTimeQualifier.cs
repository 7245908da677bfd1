using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Checks the start and end units of a IfxDateTime. Units are compared by their field slot
  /// (0 year, 1 month ... 5 second, 6 fraction), so every fraction unit shares slot 6.
  /// </summary>
  internal static class IfxDateTimeQualifier
  {

    private static readonly IfxTimeUnit[] OffsetToTimeUnit =
    {
      IfxTimeUnit.Year, IfxTimeUnit.Month, IfxTimeUnit.Day, IfxTimeUnit.Hour,
      IfxTimeUnit.Minute, IfxTimeUnit.Second, IfxTimeUnit.Fraction1
    };

  }
}
