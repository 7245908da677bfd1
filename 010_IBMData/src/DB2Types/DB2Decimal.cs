namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Decimal.
    /// </summary>
    public struct DB2Decimal : INullable
    {
        private decimal m_decimalvalue;	   // the decimal value of the wrapped type, if any
        private string m_stringvalue;	   // the string value
        private bool m_notNull;			   // is set to true by constructor
        private bool m_hasdecimal;         // Does the decimal exist.
        private int m_precision;           // the precision
        private int m_scale;               // the scale

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Decimal Null = new DB2Decimal();
        public static readonly int MaxPrecision = 31;
        public static readonly int MaxScale = 31;
        /// <summary>
        /// These go through the string constructor; both hold 31 nines, which is MaxPrecision, with
        /// scale 0. They are wider than System.Decimal, so their Value getter throws.
        /// </summary>
        public static readonly DB2Decimal MinValue = DB2Decimal.Parse("-9999999999999999999999999999999");
        public static readonly DB2Decimal MaxValue = DB2Decimal.Parse("9999999999999999999999999999999");

        public static DB2Decimal Parse(String szDecimal)
        {
            if (szDecimal != null)
            {
                try
                {
                    return new DB2Decimal(szDecimal);
                }
                catch (Exception e)
                {
                    // Overflow past 31 digits comes back from the constructor as
                    // DB2Types_DecimalOverflow, which is rethrown, not mapped to a format error.
                    if (szDecimal == "Null")
                        return DB2Decimal.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szDecimal");
        }

        //
        // constructors
        //

        // initialize a DB2Decimal to DB2Decimal.Value.
        public DB2Decimal(Decimal value)
        {
            // Entry full point
            bool tracingOn = DB2Trace.IsTraceOn();
            ulong functionEntry = 0;

            if (tracingOn)
            {
                DB2Trace.PDEntry1(446891227u, 6u, 0, value.ToString());
            }

            // Calculate m_precision and m_scale

            // convert the value to a string
            string szDigits = value.ToString();
            // precision is the index just before the separator, or -1 when no separator is found.
            int i, precision = -1;

            // save value of value string to m_stringvalue
            m_stringvalue = szDigits;

            // save decimal value of parameter passed in
            m_decimalvalue = value;
            m_hasdecimal = true;

            // set not NULL flag
            m_notNull = true;

            // for the precision, count the number of digits in there
            // unless we have a negative number.
            m_precision = m_stringvalue.Length;
            // The minus sign is not a digit.
            if (value < (Decimal)0)
            {
                m_precision--;
            }
            // This scans from the right for the first non-digit, the separator. Index 0 is never
            // examined, so a leading '-' is not treated as the separator.
            for (i=m_stringvalue.Length - 1; i > 0; i--)
            {
                if (!Char.IsDigit(szDigits[i]))
                {
                    m_precision--;
                    precision=i-1;
                    break;
                }
            }
            // The loop stopped early only if a separator was found. Example: "12.345" has
            // separator i=2, so scale = 6-2-1 = 3 and precision = 6-1 = 5.
            if (i!=0)
            {
                // Calculate the scale
                m_scale = m_stringvalue.Length - i - 1;
                // Foil the overflow of SQL_C_NUMERIC when "0.00 < Value < 1.00"
                if((m_precision - m_scale) == 1){
                   // A single integral digit of '0', as in "0.50", is not counted: precision drops
                   // from 3 to 2 and equals scale.
                   if(m_stringvalue[precision]=='0'){
                       m_precision--;
                   }
                }
            }
            else
            {
                // Found no decimal.
                m_scale = 0;
            }

            if (tracingOn)
            {
                DB2Trace.PDExit3(446891227u, 0, functionEntry,
                    6u, 0, m_stringvalue,
                    13u, 0, m_precision,
                    13u, 0, m_scale);
            }
        }

        internal DB2Decimal(String decValue)
        {
            // Trace Stuff
            bool tracingOn = DB2Trace.IsTraceOn();
            ulong functionEntry = 0;
            if (tracingOn)
            {
                DB2Trace.PDEntry1(446891228u, 6u, 0,
                    decValue != null ? decValue : "is null");
            }
            m_precision = 0;
            m_scale = 0;
            m_stringvalue = "";

            try // For function tracing
            {
                int i = 0;                                 // Index counter
                int o = 0;                                 // Output index counter
                int sln = 0;                               // String length
                int l_ScaleInString = 0;                   // Scale present in string.
                char c_Decimal;                            // Decimal point character

                if (decValue == null)
                {
                    throw ADP.ArgumentNull("decValue");
                }

                m_precision = 0;
                sln = decValue.Length;                     // Store the length of string
                // The buffer is sized sln+1 so that a leading 0 inserted before a bare separator,
                // as in ".5" becoming "0.5", still fits.
                char[] szDigits = new char[sln + 1];      // One extra in case of negative number

                // Both the culture's separator and '.' are accepted on input, but the output
                // always uses the culture's separator.
                c_Decimal = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

                if (sln == 0)
                {
                    throw ADP.TraceException(new DB2FormatException());
                }

                // Remove any leading zeroes

                // determine if it has a negative sign in front
                if (decValue[0] == '-')
                {
                    i++;  // skip over it
                    szDigits[o++] = '-';            // place a - in output string
                    // Starting at -1 offsets the '-' that is later counted as an output character.
                    m_precision = -1;               // counters 
                }
                else if (decValue[0] == '+') // ignore it in the output
                {
                    m_precision = 0;
                    i++;
                }
                else
                {
                    m_precision = 0;
                }

                // skip over any leading zeros
                while ((i < sln) && (decValue[i] == '0'))
                {
                    i++;
                }

                // if the only value in the string is 0000, place 0 in it.
                if (i == sln)
                {
                    // A string holding only zeros, or only a sign, becomes "0" with precision 1.
                    // Slot 0 is overwritten, so "-000" loses its sign.
                    szDigits[0] = '0';
                    m_precision = 1;
                    m_scale = 0;
                    o = 1;
                }
                else
                {
                    // Check first character for a decimal

                    // if there is no intergral digit
                    if (!Char.IsDigit(decValue[i]))
                    {
                        // if it starts with a decimal point, add a 0
                        if (decValue[i] == c_Decimal || decValue[i] == '.')
                        {
                            szDigits[o++] = '0';
                            m_precision--;
                            i++;
                        }
                        // not a digit?  raise an error
                        else
                        {
                            throw ADP.TraceException(new DB2FormatException());
                        }
                    }
                    else
                    {
                        while ((i < sln) && (Char.IsDigit(decValue[i])))
                        {
                            szDigits[o++] = decValue[i++];
                        }

                        // check for a decimal, skip it
                        if (i < sln && (decValue[i] == c_Decimal || decValue[i] == '.'))
                        {
                            i++;
                        }
                        // if it is not the end of the string at this point, error out
                        else if (i < sln)
                        {
                            throw ADP.TraceException(new DB2FormatException());
                        }
                    }

                    // Copy the fraction digits
                    if (i != sln) // if there is data remaining
                    {
                        // place the decimal point in the string
                        int iInStringScale = o; // record the current scale
                        szDigits[o++] = c_Decimal;
                        // The separator is counted in o but is not a digit, so it is subtracted
                        // here.
                        m_precision--;

                        // copy the remaining digits
                        while ((i < sln) && (Char.IsDigit(decValue[i])))
                        {
                            szDigits[o++] = decValue[i++];
                            // Only zero fraction digits are counted, not trailing ones. The count
                            // is compared with the scale to detect an all-zero fraction.
                            if (szDigits[o - 1] == '0')
                            {
                                l_ScaleInString++;
                            }
                        }

                        if (i == sln)  // if it is at the end of the string
                        {
                            // Worked example for "12.50": o goes 5 to 4 and iInStringScale=2, so
                            // scale = 2 and precision = 0-1+4+1 = 4.
                            o--;           // consolidate the decimal placehold in szDigits with the last value
                            m_precision = m_precision + (o) + 1;  // adjust the precision
                            m_scale = o - iInStringScale; // adjust the scale

                            if (iInStringScale != o)
                            {
                                // With a trailing separator such as "12.", o equals
                                // iInStringScale, so o stays back and the separator is dropped
                                // from the output. Scale is then 0.
                                o++;                // restore the char we just overwrote
                            }
                        }
                        else
                        {
                            throw ADP.TraceException(new DB2FormatException());
                        }
                    }
                    else // all the data is in the string
                    {
                        m_scale = 0;
                        m_precision = m_precision + o;
                    }
                }

                // Place the value in the stringval
                if (m_precision <= MaxPrecision && m_scale <= MaxScale)
                {
                    if (m_precision == 0)
                    {
                        // This covers results with no counted digits so that precision is at least
                        // 1.
                        m_precision = 1;
                        o = 1;
                    }

                    // "-0" is written out without its minus sign.
                    if ((m_precision == 1) && (m_scale == 0) && szDigits[0] == '-' && szDigits[1] == '0')
                    {
                        m_stringvalue = new string(szDigits, 1, o == 1 ? o : o - 1);
                    }
                    else if ((m_precision == m_scale) && m_scale == l_ScaleInString && szDigits[0] == '-')
                    {
                        m_stringvalue = new string(szDigits, 1, o == 1 ? o : o - 1);
                    }
                    else
                    {
                        m_stringvalue = new string(szDigits, 0, o);
                    }

                    // The decimal is parsed lazily in Value, so 31-digit strings beyond the range
                    // of System.Decimal can still be held.
                    m_hasdecimal = false;
                    m_decimalvalue = new Decimal(0);
                    m_notNull = true;
                }
                else
                {
                    throw ADP.DB2Types_DecimalOverflow();
                }
            }
            finally
            {
                if (tracingOn)
                {
                    DB2Trace.PDExit3(446891228u, 0, functionEntry,
                        6u, 0, m_stringvalue,
                        13u, 0, m_precision,
                        13u, 0, m_scale);
                }
            }
        }

        internal DB2Decimal(char[] decValue, int scale)
        {
            // Trace Stuff
            bool tracingOn = DB2Trace.IsTraceOn();
            ulong functionEntry = 0;
            if (tracingOn)
            {
                DB2Trace.PDEntry2(446891229u, 6u, 0,
                    decValue != null ? new string(decValue) : "is null",
                    13u, 0, scale);
            }
            m_precision = 0;
            m_scale = 0;
            m_stringvalue = "";

            try // For function tracing
            {
                // Assumes string is well formed. If there are leading zeros 
                // they should be removed.
                int i = 0;
                int sln = 0;
                int o = 0;
                int last = 0;

                sln = decValue.Length;      // Store the length of string
                m_precision = 0;

                // remove any leading zeros. The character array is guarenteed to be null terminated
                while (decValue[++i] == '0') ;

                o = i;

                // If it is not a normal double count through any intergral values.
                if (scale == -1)
                {
                    while (Char.IsDigit(decValue[i]))
                    {
                        i++;
                    }
                }
                else
                {
                    // With a given scale, the separator is taken to sit scale+1 characters from
                    // the end.
                    i = sln - scale - 1;
                }

                // No digits before the decimal point
                if (o == i)
                {
                    m_precision--;
                    o--;
                }

                // If there is a negative stamp on the front handle it
                if (decValue[0] == '-')
                {
                    m_precision--;
                    o--;
                    // The '-' is written just before the first digit kept, overwriting a skipped
                    // zero or a slot that is no longer needed.
                    decValue[o] = '-';
                }

                // Index of the last character.
                last = sln - 1;
                // If there is a fraction we calculate scale.
                m_scale = last - i;
                // Add the number of characters to the precision
                m_precision += (last - o);
                // Finish off the string with no meaningless trailing digits
                sln = (m_scale) != 0 ? (last) + 1 : (last); // Back to 1-based index

                if (m_precision <= MaxPrecision && m_scale <= MaxScale)
                {
                    if (m_precision == 0)
                    {
                        m_precision = 1;
                    }
                    m_stringvalue = new string(decValue, o, sln - o);
                    m_hasdecimal = false;
                    m_decimalvalue = new Decimal(0);
                    m_notNull = true;
                }
                else
                {
                    throw ADP.DB2Types_DecimalOverflow();
                }

            }
            finally
            {
                if (tracingOn)
                {
                    DB2Trace.PDExit3(446891229u, 0, functionEntry,
                        6u, 0, m_stringvalue,
                        13u, 0, m_precision,
                        13u, 0, m_scale);
                }
            }

        }

        //
        // Properties 
        //

        // Precision of the Value
        public int Precision
        {
            get
            {
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_precision;
            }
        }

        // Scale of the Value
        public int Scale
        {
            get
            {
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_scale;
            }
        }

        // True/False if the Value is NULL
        public bool IsNull { get { return !m_notNull; } }

        // The Value, throws a .Net exception if the precision is not allowed
        // in a decimal.
        public Decimal Value
        {
            get
            {
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                if (false == m_hasdecimal)
                {
                    // The conversion from the held string is cached in this struct copy only.
                    // Callers holding other copies parse again.
                    m_decimalvalue = Decimal.Parse(m_stringvalue);
                    m_hasdecimal = true;
                }


                // System.Decimal holds at most 29 significant digits. At exactly 29 digits the
                // text is compared with Decimal.MaxValue or MinValue, and the comparison is
                // ordinal on strings, so it is only meaningful for strings of equal length.
                if (m_precision < 29)
                {
                    // There is no overflow domain below 29 precision.
                }
                else if (m_precision > 29)
                {
                    // A precision greater than 29 is always an overflow.
                    throw ADP.TraceException(new DB2TruncateException());
                }
                else if (m_decimalvalue >= 0)
                {
                    // This is an overflow if the m_stringvalue is greater than than max.
                    if (m_stringvalue.CompareTo(Decimal.MaxValue.ToString()) > 0)
                    {
                        throw ADP.TraceException(new DB2TruncateException());
                    }
                }
                else
                {
                    // This is an overflow if the m_stringvalue is greater than than max.
                    if (m_stringvalue.CompareTo(Decimal.MinValue.ToString()) > 0)
                    {
                        throw ADP.TraceException(new DB2TruncateException());
                    }
                }
                return m_decimalvalue;

            }
        }

        // The Value, which may be approximate
        public Decimal ValueApproximate
        {
            get
            {
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                // No range check is made here; values that Decimal.Parse can round are returned as
                // parsed.
                if (false == m_hasdecimal)
                {
                    m_decimalvalue = Decimal.Parse(m_stringvalue);
                    m_hasdecimal = true;
                }

                return m_decimalvalue;
            }
        }


        //
        // Utility methods
        //

        public override String ToString()
        {
            if (!m_notNull)
                return "Null";
            else	// just return the value as a string
                return m_stringvalue;
        }

        //
        // Operators
        //

        // from wrapped Decimal to Decimal
        // This will overflow if a value too large for a .NET Decimal is stored in the wrapper
        // type.  Try converting to String if this is a possibility.
        public static explicit operator Decimal(DB2Decimal source)
        {
            return source.Value;
        }

        // from Decimal to wrapped Decimal
        public static implicit operator DB2Decimal(Decimal source)
        {
            return new DB2Decimal(source);
        }

    } // end class DB2Decimal

}  // namespace IBM.Data.DB2Types
