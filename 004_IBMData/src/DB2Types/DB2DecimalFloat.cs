using System;
using IBM.Data.DB2;
using System.Globalization;
using System.Threading;
using System.Security.Permissions;
using System.Runtime.CompilerServices;

namespace IBM.Data.DB2Types
{
  /// <summary>
  /// 
  /// Describes a DB2Types.DB2DecimalFloat
  /// SqlType: DECFLOAT
  /// 
  /// </summary>
  public partial struct DB2DecimalFloat: INullable
  {
    private Boolean m_isDoubleValSet ;
    private Boolean m_isDecimalValSet ;
    private Boolean m_isNull ;

    private double m_doubleVal ;
    private decimal m_decimalVal;

    private string m_stringVal;
    internal DecimalNumber m_decNumVal;
    internal DecimalContext m_context;

    /// <summary>
    /// Maximum Precision of DecimalFloat
    /// </summary>
    public readonly static byte MaxPrecision;

    #region Static Fields

    /// <summary>
    /// Constant representing zero </summary>
    public readonly static DB2DecimalFloat Zero = new DB2DecimalFloat(DecimalNumber.Zero,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant MaxValue </summary>
    public readonly static DB2DecimalFloat MaxValue = new DB2DecimalFloat(DecimalNumber.MaxValue,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant MinValue </summary>
    public readonly static DB2DecimalFloat MinValue = new DB2DecimalFloat(DecimalNumber.MinValue,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant NaN </summary>
    public readonly static DB2DecimalFloat NaN = new DB2DecimalFloat(DecimalNumber.NaN,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant SNaN </summary>
    public readonly static DB2DecimalFloat sNaN = new DB2DecimalFloat(DecimalNumber.sNaN,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant NegativeInfinity </summary>
    public readonly static DB2DecimalFloat NegativeInfinity = new DB2DecimalFloat(DecimalNumber.NegativeInfinity,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant PositiveInfinity </summary>
    public readonly static DB2DecimalFloat PositiveInfinity = new DB2DecimalFloat(DecimalNumber.PositiveInfinity,DecimalContext.DecFloat34);

    /// <summary>
    /// Constant representing a Null value </summary>
    public readonly static DB2DecimalFloat Null = new DB2DecimalFloat(true);
    #endregion

    /// <summary>
    /// Constructor for DB2DecimalFloat
    /// </summary>
    /// <param name="value"> Value is a DecimalNumber </param>
    internal DB2DecimalFloat(DecimalNumber value, DecimalContext context)
    {
        // Every constructor must assign all fields before returning, because this is a struct. The
        // double and decimal caches start out marked as unset, so the first conversion fills them
        // from m_decNumVal.
        Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891168);
        m_stringVal = null;
        m_isNull = false;
        m_isDoubleValSet = false;
        m_doubleVal = Double.Epsilon;
        m_isDecimalValSet = false;
        m_decimalVal = new decimal(0);
        m_context = context;
        m_decNumVal = value;

        if(trace) DB2Trace.PDExit(446891168, 0, 0UL);
    }

    /// <summary>
    /// Constructor for a Null value.  This private constructor is for internal use only.
    /// The only way to get a null value for public consumption is to retrieve Null
    /// from DB2DecimalFloat.Null
    /// </summary>
    /// <param name="isNull"> false for a valid value, true for Null </param>
    private DB2DecimalFloat(Boolean isNull)
    {
        Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891169);
        // The cached text is preset to "Null", so ToString never reaches the decimal number for
        // this instance.
        m_stringVal = "Null";
        m_isNull = isNull;
        m_isDoubleValSet = false;
        m_doubleVal = Double.Epsilon;
        m_isDecimalValSet = false;
        m_decimalVal = new decimal(0);
        m_context = DecimalContext.DecFloat34;
        // Zero stands in for the number so that code reading m_decNumVal without first checking
        // IsNull still finds a valid DecimalNumber.
        m_decNumVal = DecimalNumber.Zero;

        if(trace) DB2Trace.PDExit(446891169, 0, 0UL);
    }

    /// <summary>
    /// Parses a DB2DecimalFloat given a string representation.
    /// </summary>
    /// <param name="value">string representation of the DB2DecimaFloat to be Parsed</param>
    /// <returns>A DB2DecimalFloat representing the values in the string </returns>
    /// <exception cref=" FormatException">value was not a valid DecimalFloat string representation </exception>
    /// <exception cref="DB2TypeException">in the case of inexact or overflow condition </exception>
    public static DB2DecimalFloat Parse(string value)
    {
        Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891170);
        DB2DecimalFloat h;
      // With no rounding mode given, parsing uses the 34-digit DECFLOAT context, the same context
      // the static constants use.
      DecimalContext dc = DecimalContext.DecFloat34;
       h= Parse(value,dc);
       if(trace) DB2Trace.PDExit(446891170, 0, 0UL);
       return h;
    }

    /// <summary>
    /// Parses a DB2DecimalFloat given a string representation.
    /// </summary>
    /// <param name="value">string representation of the DB2DecimaFloat to be Parsed</param>
    /// <param name="roundMode"> Rounding mode to use if inexact exception occurs</param>
    /// <returns>A DB2DecimalFloat representing the values in the string </returns>
    /// <exception cref=" FormatException">value was not a valid DecimalFloat string representation </exception>
    /// <exception cref="DB2TypeException">in the case of inexact or overflow condition </exception>
    public static DB2DecimalFloat Parse(string value, DB2RoundingMode roundMode)
    {
        Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891172);
        DB2DecimalFloat h;
        DecimalContext dc = DecimalContext.DecFloat34;
        // This changes only the local copy of the context, so the rounding mode applies to this
        // parse and nowhere else.
        dc.m_round = roundMode;
        h= Parse(value,dc);
        if(trace) DB2Trace.PDExit(446891172, 0, 0UL);
        return h;
    }

    /// <summary>Returns the value of the DecimalFloat as a String. </summary>
    /// <returns>The String representation of the DecimalFloat</returns>
    public override string ToString()
    {
        Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891173);
       // The text is computed once and cached. Because this is a struct, the cache only sticks on
       // the instance the call was made on; copies made earlier do not see it.
       if (m_stringVal == null)
            m_stringVal = m_decNumVal.ToString();
        if(trace) DB2Trace.PDExit(446891173, 0, 0UL);
        return m_stringVal;
    }

    // Internal Properties
    /// <summary>
    /// Internal.  Used to pass the raw value (Denselypacked) to the DrdaData
    /// layer
    /// </summary>
    internal byte[] RawValue
    {
      get
      {
          Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891180);
          byte[] h;
          if (IsNull)
            h = null;
          else
          {
            // The densely packed bytes are built on first use with this value's own context, then
            // read back from the field that call fills in.
            if (m_decNumVal.m_densePack == null)
              m_decNumVal.GetDenselyPackedValue(m_context);
            h = m_decNumVal.m_densePack;
          }
          if(trace) DB2Trace.PDExit(446891180, 0, 0UL);
          return h;
      }
    }
    // Public Properties
    /// <summary>
    /// Is the DB2DecimalFloat Null?
    /// </summary>
    public bool IsNull 
    {
        get 
        {
            Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891178);
            if(trace) DB2Trace.PDExit(446891178, 0, 0UL);
            return m_isNull; 
        }
    }

    /// <summary>
    /// Gets the precision of the underlying decimalfloat value. 
    /// </summary>
    /// <exception cref="DB2NullValueException"> DB2DecimalFloat is Null </exception>
    public byte Precision
    {
        get
        {
            Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891179);
            // Null is checked before IsSpecial so that a Null value raises DB2NullValueException,
            // not InvalidOperationException.
            if (IsNull) throw new DB2NullValueException();
            // NaN, sNaN and the infinities have no digit count, so asking them for a precision is
            // rejected.
            if(m_decNumVal.IsSpecial) throw new InvalidOperationException();
            byte h= m_decNumVal.Precision;
            if(trace) DB2Trace.PDExit(446891179, 0, 0UL);
            return h;
        }
    }
     /// <summary>
    /// Gets the scale of the underlying DecimalFloat value. 
    /// </summary>
    /// <exception cref="DB2NullValueException"> DB2DecimalFloat is Null </exception>
    public Int16 Scale
    {
        get
        {
            Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891181);
            if( IsNull )
                throw new DB2NullValueException();
            // As with Precision, special values have no scale.
            if(m_decNumVal.IsSpecial) throw new InvalidOperationException();
            short h= m_decNumVal.Scale;
            if(trace) DB2Trace.PDExit(446891181, 0, 0UL);
            return h;
        }
    }

    /// <summary>
    /// Get the value of the underlying decimal value. The request for the value is rejected
    /// if it is Null or if the precision of the number is greater than 28 digits
    /// </summary>
    /// <exception cref="DB2NullValueException"> DB2DecimalFloat is Null </exception>
    /// <exception cref="DB2TypeException"> The DecimalFloat value does not fit in 28 digits </exception>
    public decimal Value
    {
        get
        {
            Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891182);
            if( IsNull )
                throw new DB2NullValueException();
            // This goes through the explicit decimal conversion, which parses the text and caches
            // the result.
            decimal h= (decimal)this;
            if(trace) DB2Trace.PDExit(446891182, 0, 0UL);
            return h;
        }
   }
    /// <summary>
    /// Get the approximate value of the underlying DecimalFloat. If the underlying number
    /// is greater than 28 digits, only 28 digits are converted and the rest are truncated
    /// </summary>
    /// <exception cref="DB2NullValueException"> DB2DecimalFloat is Null </exception>
    public decimal ValueApproximate
    {
        get
        {
            Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891183);
            decimal h;
            if( IsNull || m_decNumVal.IsSpecial )
                h = Value;
            // If more than 28 digits sit left of the point, the integer part cannot fit in a
            // decimal, so this defers to Value, which throws.
            if(m_decNumVal.Precision - m_decNumVal.Scale > 28)
              h = Value;
            else if(m_decNumVal.Precision - m_decNumVal.Scale < -27)  
              h = new Decimal(0);  
            else
            {
              String tempCheckStr;
              int maxIndex = 29;
              int countSign;
              if(m_decNumVal.IsNegative)
              {
                countSign =  Thread.CurrentThread.CurrentCulture.NumberFormat.NegativeSign.Length;
                // This is the text of decimal's largest magnitude, all 96 bits set with scale 0.
                // Its sign matches the value so the comparison below lines up character by
                // character.
                tempCheckStr = new Decimal(-1,-1,-1,true,0).ToString();
              }
              else
              {
                countSign = 0;
                tempCheckStr = new Decimal(-1,-1,-1,false,0).ToString();
              }

              string decsep =  Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator; 
              int countdecsep = 0;
              String tempStr = m_decNumVal.ToDecimalString();
              String everythingElse = tempStr;
              // The separator is found with the current culture's NumberDecimalSeparator. The text
              // is expected to use that same separator when the digits are counted.
              int tempIndex = tempStr.IndexOf(decsep);
              if(tempIndex > 0)
              {
                countdecsep = decsep.Length; 
                everythingElse = tempStr.Remove(tempIndex,countdecsep);  
              } 
              // This is a string comparison, not a numeric one. If the digits sort above decimal's
              // maximum, only 28 digits are kept instead of 29.
              if(everythingElse.Length >= tempCheckStr.Length && 
                 everythingElse.CompareTo(tempCheckStr) > 0)
                   maxIndex = 28; //maxDigits 
              // Digits beyond the limit are cut off, not rounded. For example, 30 digits with
              // maxIndex 29 keeps the first 29 plus the sign and separator characters.
              if(tempStr.Length -(countSign + countdecsep) > maxIndex)
                  tempStr = tempStr.Substring(0,maxIndex + countSign + countdecsep);
              h = Decimal.Parse(tempStr);   
            }
              if(trace) DB2Trace.PDExit(446891183, 0, 0UL);
              return h;
        }
    }

     /// <summary>
    ///  Implicitly converts a double value to a DB2DecimalFloat.
    /// </summary>
    /// <param name="source">source double value </param>
    /// <returns>The resulting DB2DecimalFloat </returns>
    public static implicit operator DB2DecimalFloat(double source)
    {
       Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891174);
        DB2DecimalFloat h = new DB2DecimalFloat(source);
        if(trace) DB2Trace.PDExit(446891174, 0, 0UL);
        return h;
    }

    /// <summary> 
    /// Explicitly convert a DB2DecimalFloat to a Double.
    /// </summary> 
    /// <param name="source"/>
    /// <returns> Real equivalent of source </returns>
    /// <exception cref="DB2NullValueException"> source is Null </exception>
    public static explicit operator double(DB2DecimalFloat source)
    {
       Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891175);
       // Null is rejected before the cache is read.
       if (source.m_isNull == true) throw new DB2NullValueException();
       double h;
       if (source.m_isDoubleValSet == true)
            h = source.m_doubleVal;
       else
       {
           // NaN maps straight to Double.NaN. The infinities still go through Double.Parse on the
           // text.
           if(source.m_decNumVal.IsNan)
             source.m_doubleVal = Double.NaN;
           else
             source.m_doubleVal = Double.Parse(source.ToString());
           // source is a by-value copy, so this cache only lasts for the rest of this call.
           source.m_isDoubleValSet = true;
           h = source.m_doubleVal;
       }
       if(trace) DB2Trace.PDExit(446891175, 0, 0UL);
       return h;
    }

    /// <summary>
    /// converts an implicit decimal value to a DB2DecimalFloat value
    /// </summary>
    /// <param name="source">decimal value to be converted</param>
    /// <returns></returns>
    public static implicit operator DB2DecimalFloat(Decimal source)
    {
       Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891176);
       DB2DecimalFloat h= new DB2DecimalFloat(source);
       if(trace) DB2Trace.PDExit(446891176, 0, 0UL);
       return h;
    }

    /// <summary> 
    /// Explicitly convert a DB2DecimalFloat to a decimal. May fail in the case of
    /// overflow, if the underlying value if greater than 28 digits
    /// </summary>
    /// <param name="source"/>
    /// <returns> Real equivalent of source </returns>
    /// <exception cref="DB2NullValueException"> source is Null </exception>
    public static explicit operator Decimal(DB2DecimalFloat source)
    {
       Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry(446891177);
       // Null is rejected before the cache is read.
       if (source.m_isNull == true) throw new DB2NullValueException();
       decimal h;
       if (source.m_isDecimalValSet)
            h = source.m_decimalVal;
       else
       {
          // The text may use exponent form, which is why AllowExponent is set. Decimal.Parse
          // throws on overflow past decimal's range.
          source.m_decimalVal = Decimal.Parse(source.ToString(),NumberStyles.AllowLeadingSign | NumberStyles.AllowExponent | NumberStyles.AllowDecimalPoint);
          // As in the double conversion, this cache lives only on the local copy.
          source.m_isDecimalValSet = true;
          h = source.m_decimalVal;
       }
       if(trace) DB2Trace.PDExit(446891177, 0, 0UL);
       return h;
    }
  }//DB2DecimalFloat
}//IBM.Data.DB2Types
