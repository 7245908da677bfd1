using System;
using EFProviderServices = System.Data.Entity.Core.Common.DbProviderServices;
using EFProviderManifestToken = System.String;
using System.Data.Entity.Core.Common;
using System.Data.Entity.Core.Metadata.Edm;
using System.Data.Entity;

namespace IBM.Data.DB2.EntityFramework
{    
    /// <summary>
    /// Stubs that only mark server functions for query translation. Each [DbFunction("DB2", name)]
    /// binds the method to the server function of that name. Entity Framework then writes that
    /// function into the SQL for a call inside a LINQ to Entities query and never runs the body.
    /// Every overload takes nullable arguments, so nullable members can be passed without a cast.
    /// </summary>
    public static class DB2Functions
    {
        /// <summary>
        /// Shared by every stub. Reaching it means the call ran in memory, outside a translated
        /// query, for example on a list that was already materialized.
        /// </summary>
        const string mExpMsg = "This function can only be invoked from LINQ to Entities.";

        #region Math Functions
        
        /// <summary>
        /// ACOS returns the arc cosine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns> Value between 0 and pi.</returns>
        [DbFunction("DB2","ACOS")]
        public static double? Acos(int? arg)
        {
            // The body runs only on a direct call; inside a query the call becomes ACOS in the
            // SQL. The int, long, double and decimal overloads all map to the same function, so
            // each numeric member type binds without a cast.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ACOS returns the arc cosine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns> Value between 0 and pi.</returns>
        [DbFunction("DB2", "ACOS")]
        public static double? Acos(long? arg)
        {
            // Same mapping as the int overload; a long member binds here instead of widening to
            // double or decimal.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ACOS returns the arc cosine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns>Value between 0 and pi.</returns>
        [DbFunction("DB2", "ACOS")]
        public static double? Acos(double? arg)
        {
            // Double input and double result, so no conversion is implied on the .NET side of the
            // query.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ACOS returns the arc cosine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns>Value between 0 and pi.</returns>
        [DbFunction("DB2", "ACOS")]
        public static double? Acos(decimal? arg)
        {
            // The result is double even for decimal input, so the return type does not keep a
            // decimal argument's exact digits.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// ASIN returns the arc sine of arg, which is an angle expressed in radians.
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ASIN")]
        public static double? Asin(int? arg)
        {
            // Same pattern as Acos: only the attribute decides the emitted name, and the body
            // always throws.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ASIN returns the arc sine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ASIN")]
        public static double? Asin(long? arg)
        {
            // A long member binds here; the result is still double.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ASIN returns the arc sine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ASIN")]
        public static double? Asin(double? arg)
        {
            // Maps to the same ASIN call as the other overloads; the .NET type only picks the
            // overload.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ASIN returns the arc sine of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Value between -1 and 1.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ASIN")]
        public static double? Asin(decimal? arg)
        {
            // The result is double, not decimal, even though the argument is decimal.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// ATAN returns the arc tangent of arg, which is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">Float value.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ATAN")]
        public static double? Atan(int? arg)
        {
            // Single-argument form taking the ratio itself. For an angle from separate X and Y
            // values that also depends on their signs, use Atan2.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN returns the arc tangent of arg, which is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">Float value.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ATAN")]
        public static double? Atan(long? arg)
        {
            // A long member binds here; the mapping is identical to the int overload.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN returns the arc tangent of arg, which is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">Float value.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ATAN")]
        public static double? Atan(double? arg)
        {
            // Same ATAN mapping; the overloads differ only in the .NET argument type.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN returns the arc tangent of arg, which is an angle expressed in radians.
        /// </summary>
        /// <param name="arg">Float value.</param>
        /// <returns>Value between -pi/2 and pi/2.</returns>
        [DbFunction("DB2", "ATAN")]
        public static double? Atan(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }
        #region Argument   
        /// <summary>
        /// COS returns the cosine of arg, where arg is an angle expressed in radians.
        /// </summary>
        /// <param name="arg">The value for which you want the cosine. DOUBLE value.</param>
        /// <returns>The cosine of arg. </returns>
        [DbFunction("DB2", "COS")]
        public static double? Cos(int? arg)
        {
            // The argument is read as radians, not degrees. A column holding degrees must be
            // scaled by pi/180 inside the query first.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// COS returns the cosine of arg, where arg is an angle expressed in radians.
        /// </summary>
        /// <param name="arg">The value for which you want the cosine. DOUBLE value.</param>
        /// <returns>The cosine of arg. </returns>
        [DbFunction("DB2", "COS")]
        public static double? Cos(long? arg)
        {
            // A long member binds here; like the int overload, it is read as radians.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// COS returns the cosine of arg, where arg is an angle expressed in radians.
        /// </summary>
        /// <param name="arg">The value for which you want the cosine. DOUBLE value.</param>
        /// <returns>The cosine of arg. </returns>
        [DbFunction("DB2", "COS")]
        public static double? Cos(double? arg)
        {
            // Same COS mapping as the other overloads.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// COS returns the cosine of arg, where arg is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">The value for which you want the cosine. DOUBLE value.</param>
        /// <returns>The cosine of arg. </returns>
        [DbFunction("DB2", "COS")]
        public static double? Cos(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }
        #endregion  

        /// <summary>
        /// SIN returns the sine of arg, where arg is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">The value for which you want the sine. DOUBLE value.</param>
        /// <returns>The sine of arg.</returns>
        [DbFunction("DB2", "SIN")]
        public static double? Sin(int? arg)
        {
            // Radians, as with Cos. For example, Sin(0) maps to SIN(0), which gives 0.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// SIN returns the sine of arg, where arg is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">The value for which you want the sine. DOUBLE value.</param>
        /// <returns>The sine of arg.</returns>
        [DbFunction("DB2", "SIN")]
        public static double? Sin(long? arg)
        {
            // A long member binds here; the mapping is unchanged.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// SIN returns the sine of arg, where arg is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">The value for which you want the sine. DOUBLE value.</param>
        /// <returns>The sine of arg.</returns>
        [DbFunction("DB2", "SIN")]
        public static double? Sin(double? arg)
        {
            // Same SIN mapping as the other overloads.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// SIN returns the sine of arg, where arg is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">The value for which you want the sine. DOUBLE value.</param>
        /// <returns>The sine of arg.</returns>
        [DbFunction("DB2", "SIN")]
        public static double? Sin(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// TAN returns the tangent of arg, where arg is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">The value for which you want the tangent. DOUBLE value.</param>
        /// <returns>The tangent of arg.</returns>
        [DbFunction("DB2", "TAN")]
        public static double? Tan(int? arg)
        {
            // Radians, as with Cos and Sin.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// TAN returns the tangent of arg, where arg is an angle expressed in radians. 
        /// </summary>
        /// <param name="arg">The value for which you want the tangent. DOUBLE value.</param>
        /// <returns>The tangent of arg.</returns>
        [DbFunction("DB2", "TAN")]
        public static double? Tan(long? arg)
        {
            // A long member binds here; the mapping is unchanged.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// TAN returns the tangent of arg, where arg is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">The value for which you want the tangent. DOUBLE value.</param>
        /// <returns>The tangent of arg.</returns>
        [DbFunction("DB2", "TAN")]
        public static double? Tan(double? arg)
        {
            // Same TAN mapping as the other overloads.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// TAN returns the tangent of arg, where arg is an angle expressed in radians.  
        /// </summary>
        /// <param name="arg">The value for which you want the tangent. DOUBLE value.</param>
        /// <returns>The tangent of arg.</returns>
        [DbFunction("DB2", "TAN")]
        public static double? Tan(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// SQRT returns the square root of arg. 
        /// </summary>
        /// <param name="arg">Value to compute square root on.</param>
        /// <returns>Square root of the argument.</returns>
        [DbFunction("DB2", "SQRT")]
        public static double? SquareRoot(int? arg)
        {
            // The .NET name SquareRoot differs from the SQL name SQRT. The attribute, not the
            // method name, decides what is emitted, so renaming the method does not change the
            // SQL.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// SQRT returns the square root of arg. 
        /// </summary>
        /// <param name="arg">Value to compute square root on.</param>
        /// <returns>Square root of the argument.</returns>
        [DbFunction("DB2", "SQRT")]
        public static double? SquareRoot(long? arg)
        {
            // A long member binds here; the result is double, so SquareRoot(16) comes back as 4.0,
            // not 4.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// SQRT returns the square root of arg. 
        /// </summary>
        /// <param name="arg">Value to compute square root on.</param>
        /// <returns>Square root of the argument.</returns>
        [DbFunction("DB2", "SQRT")]
        public static double? SquareRoot(double? arg)
        {
            // Same SQRT mapping as the other overloads.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// SQRT returns the square root of arg. 
        /// </summary>
        /// <param name="arg">Value to compute square root on.</param>
        /// <returns>Square root of the argument.</returns>
        [DbFunction("DB2", "SQRT")]
        public static double? SquareRoot(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// EXP returns the exponential function of arg, the base of natural logarithm e raised to the power of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies power to which raises base of natural logarithm.</param>
        /// <returns>DOUBLE</returns>
        [DbFunction("DB2", "EXP")]
        public static double? Exp(int? arg)
        {
            // Raises e to arg. For example, Exp(0) maps to EXP(0), which gives 1, and Exp(1) gives
            // about 2.718.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// EXP returns the exponential function of arg, the base of natural logarithm e raised to the power of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies power to which raises base of natural logarithm.</param>
        /// <returns>DOUBLE</returns>
        [DbFunction("DB2", "EXP")]
        public static double? Exp(long? arg)
        {
            // A long member binds here; the result is double, as with every overload.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// EXP returns the exponential function of arg, the base of natural logarithm e raised to the power of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies power to which raises base of natural logarithm.</param>
        /// <returns>DOUBLE</returns>
        [DbFunction("DB2", "EXP")]
        public static double? Exp(double? arg)
        {
            // Same EXP mapping as the other overloads.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// EXP returns the exponential function of arg, the base of natural logarithm e raised to the power of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies power to which raises base of natural logarithm.</param>
        /// <returns>DOUBLE</returns>
        [DbFunction("DB2", "EXP")]
        public static double? Exp(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// LN returns the natural logarithm (base e) of arg. 
        /// </summary>
        /// <param name="arg">The argument to compute logarithm of.</param>
        /// <returns>Natural logarithm of the value.</returns>
        [DbFunction("DB2", "LN")]
        public static double? Log(int? arg)
        {
            // Log maps to LN, the natural logarithm, not to base 10; base 10 is Log10. The .NET
            // and SQL names differ here, so keep the two mappings apart when editing.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// LN returns the natural logarithm (base e) of arg. 
        /// </summary>
        /// <param name="arg">The argument to compute logarithm of.</param>
        /// <returns>Natural logarithm of the value.</returns>
        [DbFunction("DB2", "LN")]
        public static double? Log(long? arg)
        {
            // A long member binds here; this is still the natural logarithm.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// LN returns the natural logarithm (base e) of arg. 
        /// </summary>
        /// <param name="arg">The argument to compute logarithm of.</param>
        /// <returns>Natural logarithm of the value.</returns>
        [DbFunction("DB2", "LN")]
        public static double? Log(double? arg)
        {
            // Same LN mapping as the other overloads. For example, Log(1) gives 0.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// LN returns the natural logarithm (base e) of arg. 
        /// </summary>
        /// <param name="arg">The argument to compute logarithm of.</param>
        /// <returns>Natural logarithm of the value.</returns>
        [DbFunction("DB2", "LN")]
        public static double? Log(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }

        /// <summary>
        /// LOG10 returns the base 10 logarithm of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies computes logarithm.</param>
        /// <returns>the base 10 logarithm of arg.</returns>
        [DbFunction("DB2", "LOG10")]
        public static double? Log10(int? arg)
        {
            // Base 10, unlike Log. For example, Log10(1000) maps to LOG10(1000), which gives 3.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// LOG10 returns the base 10 logarithm of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies computes logarithm.</param>
        /// <returns>the base 10 logarithm of arg.</returns>
        [DbFunction("DB2", "LOG10")]
        public static double? Log10(long? arg)
        {
            // A long member binds here; the mapping is unchanged.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// LOG10 returns the base 10 logarithm of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies computes logarithm.</param>
        /// <returns>the base 10 logarithm of arg.</returns>
        [DbFunction("DB2", "LOG10")]
        public static double? Log10(double? arg)
        {
            // Same LOG10 mapping as the other overloads.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// LOG10 returns the base 10 logarithm of arg. 
        /// </summary>
        /// <param name="arg">The argument specifies computes logarithm.</param>
        /// <returns>the base 10 logarithm of arg.</returns>
        [DbFunction("DB2", "LOG10")]
        public static double? Log10(decimal? arg)
        {
            // The result is double even for decimal input.
            throw new NotSupportedException(mExpMsg);
        }
        #region Argument        
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(int? arg1, int? arg2)
        {
            // The argument order is X first, then Y, the reverse of Math.Atan2(y, x), so swapping
            // them when porting code gives the wrong angle. For example, Atan2(1, 0) here is the
            // angle of the point x=1, y=0, which is 0 radians.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(int? arg1, long? arg2)
        {
            // Sixteen overloads cover every pairing of int, long, double and decimal for the two
            // arguments. Mixed member types therefore bind without casts, and all of them map to
            // ATAN2.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(int? arg1, double? arg2)
        {
            // X is int and Y is double; the argument order is the same as in every other pairing.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(int? arg1, decimal? arg2)
        {
            // X is int and Y is decimal; the result is still double.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(long? arg1, int? arg2)
        {
            // A long X with an int Y; this mirrors the int X, long Y overload.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(long? arg1, long? arg2)
        {
            // Both long; the result is double.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(long? arg1, double? arg2)
        {
            // X is long and Y is double.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(long? arg1, decimal? arg2)
        {
            // X is long and Y is decimal.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(double? arg1, int? arg2)
        {
            // X is double and Y is int.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(double? arg1, long? arg2)
        {
            // X is double and Y is long.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(double? arg1, double? arg2)
        {
            // Both double; this is the pairing Math.Atan2 also takes, but the argument order is
            // reversed.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(double? arg1, decimal? arg2)
        {
            // X is double and Y is decimal.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(decimal? arg1, int? arg2)
        {
            // X is decimal and Y is int.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(decimal? arg1, long? arg2)
        {
            // X is decimal and Y is long.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(decimal? arg1, double? arg2)
        {
            // X is decimal and Y is double.
            throw new NotSupportedException(mExpMsg);
        }
        /// <summary>
        /// ATAN2 returns the arc tangent of arg2/arg1 expressed in radians. 
        /// </summary>
        /// <param name="arg1">arg1 is the X coordinate in Cartesian coordinates</param>
        /// <param name="arg2">arg2 is the Y coordinate in Cartesian coordinates</param>
        /// <returns>arc tangent of arg2/arg1, where arg2 is the Y coordinate in Cartesian coordinates and arg1 is the X coordinate in Cartesian coordinates.</returns>
        [DbFunction("DB2", "ATAN2")]
        public static double? Atan2(decimal? arg1, decimal? arg2)
        {
            // Both decimal; the result is still double.
            throw new NotSupportedException(mExpMsg);
        }
        #endregion 
        #endregion        
    }
}
