using System;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Checks the start and end units of a DB2DateTime. Units are compared by their field slot
  /// (0 year, 1 month ... 5 second, 6 fraction), so every fraction unit shares slot 6.
  /// </summary>
  internal static class DB2DateTimeQualifier
  {
    /// <summary>Field slot of each DB2TimeUnit value; -1 where no unit has that value.</summary>
    internal static readonly short[] TimeUnitToOffset = { 0, -1, 1, -1, 2, -1, 3, -1, 4, -1, 5, 6, 6, 6, 6, 6, 6 };

    private static readonly DB2TimeUnit[] OffsetToTimeUnit =
    {
      DB2TimeUnit.Year, DB2TimeUnit.Month, DB2TimeUnit.Day, DB2TimeUnit.Hour,
      DB2TimeUnit.Minute, DB2TimeUnit.Second, DB2TimeUnit.Fraction
    };

    private static short Offset(DB2TimeUnit unit)
    {
      int i = (int)unit;
      if (i < 0 || i >= TimeUnitToOffset.Length || TimeUnitToOffset[i] < 0)
        throw new ArgumentOutOfRangeException("unit");
      return TimeUnitToOffset[i];
    }

    /// <summary>
    /// Throws unless start..end is a span of units inside min..max, start not after end.
    /// </summary>
    internal static void Validate(DB2TimeUnit min, DB2TimeUnit max, DB2TimeUnit start, DB2TimeUnit end)
    {
      short s = Offset(start), e = Offset(end);
      if (s > e || s < Offset(min) || e > Offset(max))
        throw new ArgumentOutOfRangeException("start");
    }

    /// <summary>
    /// The unit that starts a span of count fields ending at end, checked against min..max. For
    /// example, 3 fields ending at Second start at Hour.
    /// </summary>
    internal static DB2TimeUnit ValidateEndTUDetermineStartTU(DB2TimeUnit min, DB2TimeUnit max, int count, DB2TimeUnit end)
    {
      int s = Offset(end) - (count - 1);
      if (count < 1 || s < Offset(min) || Offset(end) > Offset(max))
        throw new ArgumentOutOfRangeException("end");
      return OffsetToTimeUnit[s];
    }
  }
}
