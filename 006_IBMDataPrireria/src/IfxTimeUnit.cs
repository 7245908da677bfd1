/*
 * Values step by two from Year to Second, then by one from Fraction1 to Fraction.
 */
namespace IBM.Data.Prireria
{
public enum IfxTimeUnit {
Year             = 0,
Month            = 2,
Day              = 4,
Hour             = 6,
Minute           = 8,
Second           = 10,
Fraction1        = 11,
Fraction2        = 12,
Fraction3        = 13,
Fraction4        = 14,
Fraction5        = 15,
Fraction         = 16
}
}
