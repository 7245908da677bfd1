using System;

namespace IBM.Data.DB2Types    
{
	/// <summary>
	/// Controls the behavior when creating a <see cref="DB2Decimal"/> from a <see cref="Decimal"/>. Although DB2
  /// only supports rounding down and truncation, the MidpointRounding enumeration is supported for
  /// compatibility with <see cref="Decimal"/>.
	/// </summary>
  public enum DB2RoundingMode
  {
    /// <summary>Perform symmetric rounding or banker's rounding. When the fractional part is exactly
    /// 0.5, this method rounds the number to the nearest even number.</summary>
    HalfEven,
    /// <summary>Round to the nearest whole number. When the fractional part is exactly 0.5, rounds
    /// up or down to the nearest whole number. This is the behavior expected by most applications.</summary>
    HalfUp,
    /// <summary>Truncate all excess decimal places. This is also known as rounding down.</summary>
    Down,
    /// <summary>Round to the nearest whole number. When the fractional part is exactly 0.5, always
    /// round away from zero. This is deprecated and provided for migration purposes only.</summary>
    Ceiling,
    /// <summary>Round to the nearest whole number. When the fractional part is exactly 0.5, always
    /// round toward zero. This is deprecated and provided for migration purposes only.</summary>
    Floor,
    /// <summary>Round to the nearest whole number. When the fractional part is exactly 0.5, always
    /// round down. This is deprecated and provided for migration purposes only.</summary>
    HalfDown,
    /// <summary>Round to the nearest whole number. When the fractional part is exactly 0.5, always
    /// round up. This is deprecated and provided for migration purposes only.</summary>
    Up,
  }
}
