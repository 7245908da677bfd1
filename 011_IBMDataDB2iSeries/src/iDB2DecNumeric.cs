namespace IBM.Data.DB2.iSeries
{
  using System;
  using System.Text;

  /// <summary>
  /// Internal base class that implements the iDB2Decimal and iDB2Numeric value types.
  /// </summary>
  /// <remarks>
  /// <para>
  /// Since the iDB2Decimal and iDB2Numeric value types are nearly identical data types
  /// this common internal class was crated to handle their implementations.
  /// </para>
  /// </remarks>
  internal struct iDB2DecNumeric : IiDB2Nullable, System.IComparable
  {
    // Attributes
    internal const int RC_OK = 0;
    /// <summary>
    /// Returned when the exponent after 'e' is not an integer.
    /// </summary>
    internal const int RC_INVALIDNUMBERFORMAT = 1;
    /// <summary>
    /// Returned when there are more than maxprecision significant digits after normalizing.
    /// </summary>
    internal const int RC_INVALIDRANGE = 2;

    /// <summary>
    /// Stored negated so that default(iDB2DecNumeric) has this false and so counts as null.
    /// </summary>
    private bool m_notNull;
    private decimal m_decimalValue;
    /// <summary>
    /// When false, m_stringValue holds the authoritative value and m_decimalValue is unused.
    /// </summary>
    private bool m_valueFitsIntoDecimal;
    private bool m_isNegative;
    /// <summary>
    /// Uses invariant format when set; null means only m_decimalValue holds the value.
    /// </summary>
    private string m_stringValue;

    /// <summary>
    /// Holds if the value is a decimal or numeric type.
    /// </summary>
    internal iDB2DbType m_dataType;

    ///<summary>
    ///Represents the largest possible value of iDB2Decimal or iDB2Numeric.
    ///</summary>
    public static readonly string MaxValue = "999999999999999999999999999999999999999999999999999999999999999";

    ///<summary>
    ///Represents the smallest possible value of iDB2Decimal.
    ///</summary>
    public static readonly string MinValue = "-999999999999999999999999999999999999999999999999999999999999999";

    ///<summary>
    ///Represents the maximum digit precision that can be stored in this data type.  In this case,
    ///precision is not the size in bytes, as it is for a floating point data type.  This value is always 63.
    ///</summary>
    public static readonly int MaxPrecision = 63;


    // -------------
    // -    New    - 
    // -------------

    /// <summary>
    /// Initializes a new instance of the iDB2DecNumeric struct.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This constructor accepts a String as its argument.  The string
    /// must conform to the formatting convention of the current culture.
    /// In addition, scientfic notation can be used for decimal values.
    /// For example, this means that 325.5E+3 (325,500) is a permissable value.
    /// An E can be uppercase or lowercase.  If the E is not followed by + or -, then
    /// the E convention is not used.
    /// </para>
    /// <para>
    /// For example, "325.5" is a valid decimal value unless the E is not followed
    /// by + or -.  If it is, the iDB2Decimal will attempt to create a value of
    /// 325500.
    /// </para>
    /// </remarks>
    public iDB2DecNumeric(string strValue, iDB2DbType dataType)
    {
      // Initialize all of the values.
      m_dataType = dataType;
      // Each field starts out assigned, because a struct constructor must set every field before
      // it returns.
      m_valueFitsIntoDecimal = false;
      m_isNegative = false;
      m_decimalValue = new decimal(0);
      m_stringValue = null;

      m_notNull = true;
      if (strValue == null)
      {
        m_notNull = false;
        // Marked as fitting so that Value and ToString take the null path and never parse
        // m_stringValue.
        m_valueFitsIntoDecimal = true;
        return;
      }

      strValue = strValue.Trim();

      if (strValue == string.Empty)
      {
        if (m_dataType == iDB2DbType.iDB2Decimal)
        {
          if (iDB2Trace.Logging) iDB2Trace.Log("iDB2Decimal constructor: The string value is not a valid iDB2Decimal number.");
          throw new System.ArgumentException(MPResourceManager.InvalidDecimalFormat);
        }
        else
        {
          if (iDB2Trace.Logging) iDB2Trace.Log("iDB2Numeric constructor: The string value is not a valid iDB2Numeric number.");
          throw new System.ArgumentException(MPResourceManager.InvalidNumericFormat);
        }
      }

      // If the string is the largest possible value, then exit.
      if (strValue.CompareTo(MaxValue) == 0)
      {
        // The 63-nines extremes skip normalizing, and their text stays in m_stringValue with
        // m_valueFitsIntoDecimal false.
        m_stringValue = strValue;
        return;
      }

      // If the string is the smallest possible value, then exit.
      if (strValue.CompareTo(MinValue) == 0)
      {
        m_stringValue = strValue;
        m_isNegative = true;
        return;
      }

      // Otherwise, go through the normal steps to constructing the object.
      CommonStringConstructor(strValue);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2DecNumeric struct.
    /// </summary>
    public iDB2DecNumeric(decimal decValue, iDB2DbType dataType)
    {
      // Initialize all of the values.
      m_dataType = dataType;
      m_decimalValue = decValue;
      m_stringValue = null;
      m_valueFitsIntoDecimal = true;

      m_notNull = true;
      // m_isNegative drives the sign shortcut in CompareTo, so it must match the sign of the
      // value.
      if (decValue < new decimal(0))
      {
        m_isNegative = true;
      }
      else
      {
        m_isNegative = false;
      }
    }

    /// <summary>
    /// Initializes a new instance of the iDB2DecNumeric struct.
    /// </summary>
    public iDB2DecNumeric(double dblValue, iDB2DbType dataType)
    {
      // Initialize all of the values.
      m_dataType = dataType;
      m_decimalValue = new decimal(0);
      m_stringValue = null;
      m_valueFitsIntoDecimal = true;

      m_notNull = true;
      if (dblValue < 0)
      {
        m_isNegative = true;
      }
      else
      {
        m_isNegative = false;
      }

      // The double's text follows the current culture; NormalizeNumericString reads it with the
      // same culture.
      string strValue = dblValue.ToString();
      // This resets every field, so the sign set above is overwritten by the sign parsed from the
      // string.
      CommonStringConstructor(strValue);
    }

    /// <summary>
    /// Initializes a new instance of the iDB2DecNumeric struct.
    /// </summary>
    public iDB2DecNumeric(int intValue, iDB2DbType dataType)
    {
      // Initialize all of the values.
      m_dataType = dataType;
      m_decimalValue = System.Convert.ToDecimal(intValue);
      m_stringValue = null;
      m_valueFitsIntoDecimal = true;

      m_notNull = true;
      if (intValue < 0)
      {
        m_isNegative = true;
      }
      else
      {
        m_isNegative = false;
      }
    }

    /// <summary>
    /// Initializes a new instance of the iDB2DecNumeric struct.
    /// </summary>
    public iDB2DecNumeric(Int64 int64Value, iDB2DbType dataType)
    {
      // Initialize all of the values.
      m_dataType = dataType;
      m_decimalValue = System.Convert.ToDecimal(int64Value);
      m_stringValue = null;
      m_valueFitsIntoDecimal = true;

      m_notNull = true;
      if (int64Value < 0)
      {
        m_isNegative = true;
      }
      else
      {
        m_isNegative = false;
      }
    }

    ///<summary>
    ///Gets the value of this object as a Decimal structure.  An OverflowException is thrown
    ///if the value cannot fit into a decimal.
    ///</summary>
    public decimal Value
    {
      get
      {
        // A null value returns 0 here; the public wrappers check IsNull first and throw.
        if ((m_valueFitsIntoDecimal) || (!m_notNull)) return m_decimalValue;
        else
        {
          // m_stringValue is kept in invariant form, so it is made culture-specific before
          // TryParse, which uses the current culture.
          string stringVal = numericHelperMethods.invariantToCultureSpecific(m_stringValue);

          decimal decVal;
          bool success = decimal.TryParse(stringVal, out decVal);
          if (success)
          {
            return decVal;
          }
          else
          {
            if (m_dataType == iDB2DbType.iDB2Decimal)
            {
              if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2Decimal.Value:  The value ({0}) cannot fit into a decimal.  Use ToString() instead.", stringVal);
              throw new OverflowException(MPResourceManager.NumericValueOverflow("iDB2Decimal"));
            }
            else
            {
              if (iDB2Trace.Logging) iDB2Trace.Log(this, "iDB2Numeric.Value:  The value ({0}) cannot fit into a decimal.  Use ToString() instead.", stringVal);
              throw new OverflowException(MPResourceManager.NumericValueOverflow("iDB2Numeric"));
            }
          }
        }
      }
    }

    ///<summary>
    ///Gets a Boolean value that indicates whether this iDB2DecNumeric is null.
    ///</summary>
    public bool IsNull
    {
      get
      {
        return (!m_notNull);
      }
    }

    ///<summary>
    ///Determines if a iDB2DecNumeric value fits into a decimal value.
    ///</summary>
    public bool ValueFitsIntoDecimal
    {
      get
      {
        return m_valueFitsIntoDecimal;
      }
    }

    ///<summary>
    ///Converts the value of this iDB2DecNumeric object to its equivalent string representation.
    ///</summary>
    public override string ToString()
    {
      // "Null" is returned as text, and GetHashCode in the wrappers relies on that.
      if (!m_notNull) return "Null";

      if (m_valueFitsIntoDecimal) return m_decimalValue.ToString();

      // Use the culture info for converting to a string (3 --> 3,000 if in Germany)
      string strValue = numericHelperMethods.invariantToCultureSpecific(m_stringValue);
      return strValue;
    }

    ///<summary>
    ///Compares this instance to a specified value and returns an indication 
    ///of their relative values.
    ///</summary>
    public int CompareTo(object obj)
    {
      iDB2DecNumeric submittedValue;

      // Any non-iDB2Decimal is cast to iDB2Numeric; the wrappers have already checked that the
      // types match.
      if (typeof(iDB2Decimal) == obj.GetType())
      {
        iDB2Decimal obj2 = ((iDB2Decimal)obj);
        submittedValue = obj2.GetBase();
      }
      else
      {
        iDB2Numeric obj3 = ((iDB2Numeric)obj);
        submittedValue = obj3.GetBase();
      }

      // *******
      // Case 1
      // Both values fit into decimals
      // *******
      if ((m_valueFitsIntoDecimal) && (submittedValue.m_valueFitsIntoDecimal))
      {
        // This reads Value again through the wrapper; it cannot throw here because both sides fit.
        if (m_dataType == iDB2DbType.iDB2Decimal)
        {
          return m_decimalValue.CompareTo(((iDB2Decimal)obj).Value);
        }
        else
        {
          return m_decimalValue.CompareTo(((iDB2Numeric)obj).Value);
        }
      }

      // *******
      // Case 2
      // Only the submitted value is negative
      // *******
      if ((!IsNegative()) && (submittedValue.IsNegative())) return 1;

      // *******
      // Case 3
      // *this* is negative
      // *******
      if ((IsNegative()) && (!submittedValue.IsNegative())) return -1;

      // ********
      // Otherwise
      // ********

      //because the .ToString() method adds extra non-zero digits on to these decimals sometimes we need
      //to normalize the string representation of both values before comparing them.
      string theseDigits = string.Empty, thoseDigits = string.Empty;
      // Both normalize calls share discard, so it ends up holding the submitted value's sign. Only
      // the mixed-sign cases have already returned, so it is also this value's sign.
      bool discard = false, discard1 = false;
      if (m_stringValue == null)
      {
        String tempString = string.Empty;
        NormalizeNumericString(m_decimalValue.ToString(), ref tempString, MaxPrecision, true, ref discard, true);
        theseDigits = numericHelperMethods.cultureSpecificToInvariant(tempString);
        // This caches the normalized text on a copy of the struct, so the cache is lost once the
        // method returns.
        m_stringValue = theseDigits;
      }
      else
      {
        string tempString = string.Empty;
        NormalizeNumericString(m_stringValue, ref tempString, MaxPrecision, false, ref discard, true);
        theseDigits = tempString;
      }

      if (submittedValue.m_stringValue == null)
      {
        string tempString1 = string.Empty;
        NormalizeNumericString(submittedValue.m_decimalValue.ToString(), ref tempString1, MaxPrecision, true, ref discard1, true);
        thoseDigits = numericHelperMethods.cultureSpecificToInvariant(tempString1);
        submittedValue.m_stringValue = thoseDigits;
      }
      else
      {
        string tempString1 = string.Empty;
        NormalizeNumericString(submittedValue.m_stringValue, ref tempString1, MaxPrecision, false, ref discard, true);
        thoseDigits = tempString1;
      }

      // Otherwise, do a string compare.
      if (!discard)
      {
        // The digit strings are compared by integer part length first, then digit by digit.
        return CompareDigitStrings(theseDigits, thoseDigits);
      }
      else
      {
        // Remove the '-' sign
        theseDigits = theseDigits.Remove(0, 1);
        thoseDigits = thoseDigits.Remove(0, 1);
        // For two negatives the operands are swapped, because a larger magnitude means a smaller
        // value.
        return CompareDigitStrings(thoseDigits, theseDigits);
      }
    }

    internal iDB2DecNumeric(bool isNull, iDB2DbType dataType)
    {
      m_dataType = dataType;
      m_decimalValue = new decimal(0);
      m_stringValue = null;
      m_valueFitsIntoDecimal = true;
      m_isNegative = false;

      // isNull false gives a non-null zero.
      m_notNull = (!isNull);
    }

    // ************************
    // ** Internal functions **
    // ************************
    public void CommonStringConstructor(string numericString)
    {

      // Initialize all of the values.
      m_notNull = true;
      m_valueFitsIntoDecimal = true;
      m_isNegative = false;
      m_decimalValue = new decimal(0);
      m_stringValue = null;

      string outString = string.Empty;
      // m_isNegative is passed by ref and set from the parsed sign.
      int outResult = NormalizeNumericString(numericString, ref outString, MaxPrecision, true, ref m_isNegative, false);
      if ((outResult == RC_OK) && !IsPlainNumber(outString)) outResult = RC_INVALIDNUMBERFORMAT;

      switch (outResult)
      {
        case (RC_INVALIDNUMBERFORMAT):
          if (iDB2Trace.Logging)
          {
            if (m_dataType == iDB2DbType.iDB2Decimal)
            {
              iDB2Trace.Log("iDB2Decimal constructor:  The value is not recognized as a valid decimal or numeric number.  Value: " + numericString);
            }
            else
            {
              iDB2Trace.Log("iDB2Numeric constructor:  The value is not recognized as a valid decimal or numeric number.  Value: " + numericString);
            }
          }
          throw new System.FormatException(MPResourceManager.InvalidNumberFormat);

        case (RC_INVALIDRANGE):
          if (iDB2Trace.Logging)
          {
            if (m_dataType == iDB2DbType.iDB2Decimal)
            {
              iDB2Trace.Log("iDB2Decimal constructor: The value cannot fit into this data type.  Value: " + numericString);
            }
            else
            {
              iDB2Trace.Log("iDB2Numeric constructor: The value cannot fit into this data type.  Value: " + numericString);
            }
          }
          throw new System.ArgumentOutOfRangeException(MPResourceManager.InvalidDecimalRange);

        default:
          decimal newDecimal;
          // TryParse uses the current culture, which matches the decimal separator that
          // NormalizeNumericString kept.
          m_valueFitsIntoDecimal = decimal.TryParse(outString, out newDecimal);

          //This is an odd requirement.  The decimal type can parse strings with extra zeroes.
          //We want all of these decimal parsable values to use the internal functions (to do comparison 
          //on.  for instance, "0.02".CompareTo("0.020") should show that they are equal.  To do this,
          //we have to make sure that "0.020" goes under the internal calculations and doesn't just parse
          //to decimal for quick comparison.
          if (m_valueFitsIntoDecimal)
          {
            string tempDec = newDecimal.ToString();
            string tempString = string.Empty;
            bool tempIsNeg = false;
            // A round trip through decimal has to give the same normalized text, or the exact
            // string path is used. For example, "0.020" keeps its trailing zero here, but decimal
            // prints "0.02".
            NormalizeNumericString(tempDec, ref tempString, MaxPrecision, true, ref tempIsNeg, false);
            if (outString.CompareTo(tempString) != 0)
            {
              m_valueFitsIntoDecimal = false;
            }
            else
            {
              m_decimalValue = newDecimal;
            }
          }
          // Stored in invariant form so the text means the same under any culture; ToString and
          // Value convert it back.
          m_stringValue = numericHelperMethods.cultureSpecificToInvariant(outString);

          break;
      }
      return;
    }

    // This method makes sure that the numeric string has a format that
    // is acepted by AS400 relational database
    // The string is checked to make sure that there is not more than
    // maxpresision.
    internal static int NormalizeNumericString(string stringVal, ref string outStringVal, int maxprecision, bool useCurrentCulture, ref Boolean isNegative)
    {
      // Trailing zeros are removed by default.
      return NormalizeNumericString(stringVal, ref outStringVal, maxprecision, useCurrentCulture, ref isNegative, true);
    }

    internal static int NormalizeNumericString(string stringVal, ref string outStringVal, int maxprecision, bool useCurrentCulture, ref Boolean isNegative, bool removeTrailingZeros)
    {
      // Reset first, because callers pass shared flags that may already hold an earlier result.
      isNegative = false;

      // These are the characters we are looking for.
      System.Globalization.NumberFormatInfo numberFormat = null;
      if (useCurrentCulture)
      {
        numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
      }
      else
      {
        numberFormat = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
      }

      // Only the first character of each culture symbol is checked; multi-character symbols match
      // only by their first character.
      char groupSep = numberFormat.NumberGroupSeparator[0];
      char decSep = numberFormat.NumberDecimalSeparator[0];
      char possSign = numberFormat.PositiveSign[0];
      char negSign = numberFormat.NegativeSign[0];

      // First, let's remove the thousands (group) separator.
      StringBuilder result = new StringBuilder(string.Empty);
      // Spaces and group separators are dropped anywhere in the text, so "1 2,3" reads as 123 in
      // en-US.
      for (int idx = 0; idx < stringVal.Length; idx++)
      {
        if (stringVal[idx] != ' ')
        {
          if (stringVal[idx] != groupSep)
          {
            result.Append(stringVal[idx]);
          }
        }
      }

      // Remove the sign
      string strSign = string.Empty;
      // Empty text after stripping throws IndexOutOfRangeException here; the string constructor
      // rejects blank input before calling this.
      if (result[0] == possSign)
      {
        result.Remove(0, 1);
      }
      else if (result[0] == negSign)
      {
        result.Remove(0, 1);
        strSign = negSign.ToString();
        isNegative = true;
      }

      // Work with strings for the moment...
      string workString = result.ToString();

      // Check to see if we are using E notation
      Int32 shift = 0;
      // Any 'e' or 'E' starts the exponent, and the rest must parse as an Int32, so "1e" and
      // "1e2.5" give RC_INVALIDNUMBERFORMAT.
      int btemp = workString.IndexOf("e", 0, StringComparison.InvariantCultureIgnoreCase);
      if (btemp >= 0)
      {
        string numString = workString.Substring(btemp + 1);
        workString = workString.Substring(0, btemp);

        Boolean success;
        success = Int32.TryParse(numString, out shift);
        if (!success)
        {
          return RC_INVALIDNUMBERFORMAT;
        }
      }

      // Assume for now that they might have included the culture-specific decimal separator.
      // Split the original string into two pieces, before and after.
      string workBefore = string.Empty;
      string workAfter = string.Empty;
      int decPoint = workString.IndexOf(decSep);
      if (decPoint >= 0)
      {
        workBefore = workString.Substring(0, decPoint);
        workAfter = workString.Substring(decPoint + 1);
      }
      else
      {
        workBefore = workString;
      }

      // Ok, if we are using E notation then parse out a shift, else parse out an assumed 0 shift.
      if (shift > 0)
      {
        int afterNum = workAfter.Length;

        result = new StringBuilder(workBefore);

        // Positive shift moves digits from the fraction into the integer part. For example,
        // 325.5E+3 gives "325" + "5" + "00" = "325500".
        if (afterNum >= shift)
        {
          result.Append(workAfter, 0, shift);
          int newNum = afterNum - shift;
          if (newNum > 0)
          {
            result.Append(decSep);
            result.Append(workAfter, shift, newNum);
          }
        }
        else
        {
          result.Append(workAfter);
          int newNum = shift - afterNum;
          result.Append('0', newNum);
        }
        workString = result.ToString();
      }
      else
      {
        // Zero and negative shifts both come here; with shift 0 the text is just rebuilt as
        // before, separator, after.
        shift = Math.Abs(shift);

        result = new StringBuilder(workAfter);
        int beforeNum = workBefore.Length;
        // When the integer part is too short, it pads with zeros. For example, 1.5E-3 gives "0" +
        // "." + "00" + "1" + "5" = "0.0015".
        if (beforeNum <= shift)
        {
          result.Insert(0, workBefore);
          int newNum = shift - beforeNum;
          result.Insert(0, "0", newNum);
          result.Insert(0, decSep);
          result.Insert(0, '0');
        }
        else
        {
          int newNum = beforeNum - shift;
          result.Insert(0, workBefore.Substring(newNum));
          result.Insert(0, decSep);
          result.Insert(0, workBefore.Substring(0, newNum));
        }
        workString = result.ToString();
      }

      // If the first digit is zero, then remove it.
      if (workString[0] == '0')
      {
        decPoint = workString.IndexOf(decSep);
        if (decPoint == -1) decPoint = workString.Length;
        workBefore = workString.Substring(0, decPoint);

        int numZeros = 0;
        for (int idx = 0; idx < workBefore.Length; idx++)
        {
          if (workBefore[idx] != '0') break;
          numZeros++;
        }
        int numDigits = workBefore.Length;

        // Remove leading zeros
        if (numZeros == numDigits)
        {
          workString = workString.Substring(numZeros - 1);
        }
        else
        {
          workString = workString.Substring(numZeros);
        }
      }

      if (removeTrailingZeros)
      {
        // Remove trailing zeros.
        decPoint = workString.IndexOf(decSep);
        // Only runs when a fractional part exists, so zeros in the integer part such as "250" are
        // kept.
        if ((decPoint >= 0) && (decPoint < (workString.Length - 1)))
        {
          result = new StringBuilder(workString);
          int toChop = result.Length;
          for (int idx = toChop - 1; idx >= 0; idx--)
          {
            if (workString[idx] != '0') break;
            result.Remove(idx, 1);
          }
          workString = result.ToString();
        }
      }

      // If the last character is the decimal separator, then remove it.
      if (workString[workString.Length - 1] == decSep)
      {
        workString = workString.Substring(0, workString.Length - 1);
      }

      // This string must be removed for comparisons to work properly.
      // Example: 2,5 E 2 = 250 so there are two trailing zeros.
      // These zeros cannot be removed before this test (comparison) takes place.
      result = new StringBuilder(workString);
      // The digit count leaves out the separator and one leading zero. For example, "0.0015"
      // counts "0015", which is 4 digits against maxprecision.
      decPoint = workString.IndexOf(decSep);
      if (decPoint >= 0)
      {
        result = new StringBuilder(workString.Remove(decPoint, 1));
      }

      if (result[0] == '0')
      {
        result.Remove(0, 1);
      }

      if (result.Length > maxprecision)
      {
        return RC_INVALIDRANGE;
      }

      // The sign found earlier is put back on; the result uses the separator of the chosen
      // culture.
      outStringVal = strSign + workString;

      return RC_OK;
    }

    private bool IsNegative()
    {
      return (m_isNegative);
    }

    private static int CompareDigitStrings(string left, string right)
    {
      int leftPoint = left.IndexOf('.');
      if (leftPoint < 0) leftPoint = left.Length;
      int rightPoint = right.IndexOf('.');
      if (rightPoint < 0) rightPoint = right.Length;
      if (leftPoint != rightPoint) return (leftPoint < rightPoint) ? -1 : 1;
      int length = Math.Max(left.Length, right.Length);
      for (int idx = 0; idx < length; idx++)
      {
        char l = (idx < left.Length) ? left[idx] : ((idx == leftPoint) ? '.' : '0');
        char r = (idx < right.Length) ? right[idx] : ((idx == rightPoint) ? '.' : '0');
        if (l != r) return (l < r) ? -1 : 1;
      }
      return 0;
    }

    private static bool IsPlainNumber(string text)
    {
      System.Globalization.NumberFormatInfo numberFormat = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
      int idx = text.StartsWith(numberFormat.NegativeSign, StringComparison.Ordinal) ? numberFormat.NegativeSign.Length : 0;
      bool seenSep = false;
      for (; idx < text.Length; idx++)
      {
        char c = text[idx];
        if ((c >= '0') && (c <= '9')) continue;
        if ((c == numberFormat.NumberDecimalSeparator[0]) && !seenSep)
        {
          seenSep = true;
          continue;
        }
        return false;
      }
      return true;
    }
  }
}
