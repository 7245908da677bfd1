namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Units of a DB2DateTime, from Year down to the fraction digits. The values skip numbers up to
  /// Second, as IfxTimeUnit's do; Fraction comes first of the fraction units, so that
  /// "unit >= Fraction" holds for every one of them.
  /// </summary>
  public enum DB2TimeUnit
  {
    Year = 0,
    Month = 2,
    Day = 4,
    Hour = 6,
    Minute = 8,
    Second = 10,
    Fraction = 11,
    Fraction2 = 12,
    Fraction3 = 13,
    Fraction4 = 14,
    Fraction5 = 15,
    Fraction6 = 16
  }
}
