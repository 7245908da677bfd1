/*
 * Exposes DB2 scalar math functions to LINQ to Entities queries. Each public method carries an
 * EdmFunction attribute naming a function in the "DB2" namespace. When a call appears inside a
 * query expression, the translator emits that store function instead of running the C# body.
 * Calling a method directly as ordinary code throws NotSupportedException with the shared message.
 * Overloads cover nullable int, long, double and decimal arguments, so a query can pass any of
 * those column types without a cast, and every overload returns double?.
 */
using System;
using System.Data.Objects.DataClasses;
using System.Data.SqlTypes;

namespace IBM.Data.DB2.Entity {

  /// <summary>
  /// Static so the methods can be written as DB2Functions.Acos(x) inside a query lambda. The
  /// attribute's namespace and function name, not the C# method name, pick the store function.
  /// </summary>
  public static class DB2Functions {
    #region Private Members
    /// <summary>
    /// One message shared by every stub, so changing it changes the exception text for all of them.
    /// </summary>
    private const string mExpMsg = "This function can only be invoked from LINQ to Entities.";
    #endregion 

    #region Math Functions
    
    #region Acos

    /// <summary>
    /// The four overloads of each one-argument function differ only in argument type and bind to
    /// the same store function, so supporting another type means adding one more overload with an
    /// identical attribute.
    /// </summary>
    [EdmFunction("DB2", "ACOS")]
    public static double? Acos(int? arg) {
      // Reached only when the method runs as plain C#, for example Acos(0.5) evaluated outside a
      // query; inside a query the call is translated and this body never executes.
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ACOS")]
    public static double? Acos(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ACOS")]
    public static double? Acos(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ACOS")]
    public static double? Acos(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Asin

    [EdmFunction("DB2", "ASIN")]
    public static double? Asin(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ASIN")]
    public static double? Asin(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ASIN")]
    public static double? Asin(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ASIN")]
    public static double? Asin(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Atan

    /// <summary>
    /// All four Atan overloads map to ATAN, which takes a single argument; the two-argument form is
    /// the separate Atan2 group further down.
    /// </summary>
    [EdmFunction("DB2", "ATAN")]
    public static double? Atan(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN")]
    public static double? Atan(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN")]
    public static double? Atan(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN")]
    public static double? Atan(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Cos

    [EdmFunction("DB2", "COS")]
    public static double? Cos(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "COS")]
    public static double? Cos(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "COS")]
    public static double? Cos(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "COS")]
    public static double? Cos(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Sin

    [EdmFunction("DB2", "SIN")]
    public static double? Sin(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "SIN")]
    public static double? Sin(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "SIN")]
    public static double? Sin(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "SIN")]
    public static double? Sin(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Tan

    /// <summary>
    /// Same pattern as the other unary groups: int?, long?, double? and decimal? all map to TAN and
    /// return double?.
    /// </summary>
    [EdmFunction("DB2", "TAN")]
    public static double? Tan(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "TAN")]
    public static double? Tan(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "TAN")]
    public static double? Tan(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "TAN")]
    public static double? Tan(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region SquareRoot

    /// <summary>
    /// The C# name is SquareRoot but the store name is SQRT, showing that the attribute alone
    /// drives translation.
    /// </summary>
    [EdmFunction("DB2", "SQRT")]
    public static double? SquareRoot(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "SQRT")]
    public static double? SquareRoot(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "SQRT")]
    public static double? SquareRoot(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "SQRT")]
    public static double? SquareRoot(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Exp

    /// <summary>
    /// EXP overloads follow the same four-type pattern, so an integer column can be passed without
    /// converting it to double first.
    /// </summary>
    [EdmFunction("DB2", "EXP")]
    public static double? Exp(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "EXP")]
    public static double? Exp(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "EXP")]
    public static double? Exp(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "EXP")]
    public static double? Exp(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Log

    /// <summary>
    /// Log maps to LN, the natural logarithm; the base-10 logarithm is the separate Log10 group
    /// mapped to LOG10.
    /// </summary>
    [EdmFunction("DB2", "LN")]
    public static double? Log(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "LN")]
    public static double? Log(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "LN")]
    public static double? Log(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "LN")]
    public static double? Log(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Log10

    /// <summary>
    /// Kept apart from Log because the store function differs; picking the wrong C# method silently
    /// changes the logarithm base in the generated SQL.
    /// </summary>
    [EdmFunction("DB2", "LOG10")]
    public static double? Log10(int? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "LOG10")]
    public static double? Log10(long? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "LOG10")]
    public static double? Log10(double? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "LOG10")]
    public static double? Log10(decimal? arg) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #region Atan2

    /// <summary>
    /// Atan2 takes two arguments, so each of the four types is paired with each of the four, giving
    /// 16 overloads. Without a given pair, callers would need to cast one argument.
    /// </summary>
    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(int? arg1, int? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(int? arg1, long? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(int? arg1, double? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(int? arg1, decimal? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(long? arg1, int? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(long? arg1, long? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(long? arg1, double? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(long? arg1, decimal? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    /// <summary>
    /// Overloads are grouped by the type of arg1, with arg2 cycling through int?, long?, double?
    /// and decimal? inside each group.
    /// </summary>
    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(double? arg1, int? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(double? arg1, long? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(double? arg1, double? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(double? arg1, decimal? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(decimal? arg1, int? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(decimal? arg1, long? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(decimal? arg1, double? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    /// <summary>
    /// Last of the 16 pairs; the arguments are passed to ATAN2 in the order written, arg1 then
    /// arg2.
    /// </summary>
    [EdmFunction("DB2", "ATAN2")]
    public static double? Atan2(decimal? arg1, decimal? arg2) {
      throw new NotSupportedException(mExpMsg);
    }

    #endregion

    #endregion
  }
}
