//user name spaces

using System; //basic C# namespace
using System.Globalization;
using IBM.Data.DB2;

namespace IBM.Data.DB2Types
{

  /// <summary>
  ///  
  /// Describes a DB2Types.Decimal
  /// SqlType: DECIMAL
  /// Range: up to 31 digits, from -10^31 +1 to 10^31 -1.
  /// 
  /// </summary>
  public struct DB2Decimal: INullable
  {

    private decimal m_decimalvalue ;
    private string m_stringvalue;

    /// <summary>
    /// Because the flag means "not null", default(DB2Decimal) is the null state, and the Null field
    /// depends on that.
    /// </summary>
    private bool m_notNull ;
    /// <summary>
    /// When this is false, m_decimalvalue has not been parsed yet and only m_stringvalue holds the
    /// number.
    /// </summary>
    private bool m_hasdecimal;
    private int m_precision;
    private int m_scale;

    /// <summary>
    /// Constant representing a Null value </summary>
    public static readonly DB2Decimal Null = new DB2Decimal();

    /// <summary>
    /// Maximum Precision of a DB2Decimal. </summary>
    public static readonly int MaxPrecision = 31;

    /// <summary>
    /// Maximum Scale of a DB2Decimal </summary>
    public static readonly int MaxScale = 31;

    /// <summary>
    /// Constant MaxValue </summary>
    public static readonly DB2Decimal MaxValue = DB2Decimal.Parse("9999999999999999999999999999999");

    /// <summary>
    /// Constant MinValue </summary>
    public static readonly DB2Decimal MinValue = DB2Decimal.Parse("-9999999999999999999999999999999");

    // End Public Static Fields
    // Methods

    /// <summary>
    /// Parses a DB2Decimal given a string representation.
    /// </summary>
    /// <param name="szDecimal">string representation of the Decimal to be Parsed</param>
    /// <returns>A DB2Decimal representing the values in the string</returns>
    /// <exception cref="ArgumentException">value was not a valid decimal string representation</exception>
    /// <exception cref="DB2TypeException">in the case of inexact or overflow condition </exception>
    public static DB2Decimal Parse(string szDecimal)
    {
      if (null == szDecimal)
        throw ADP.ArgumentNull("szDecimal");

      try
      {
        return new DB2Decimal(szDecimal);
      }
      catch (System.Exception e)
      {
        // The literal "Null" maps back to Null, but only after the string constructor has thrown
        // on it.
        if (szDecimal== "Null") return Null;
        if (e is System.FormatException)
          throw ADP.TraceException(new DB2FormatException());

        throw ADP.TraceException(e);
      }
    }

    /// <summary>
    /// Constructor for DB2Decimal
    /// </summary>
    /// <param name="value"> Value is a decimal number</param>
    public DB2Decimal(decimal value)
    {
        Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry1(446891222,5,0,value.ToString());
        Int32 countNeededIndex= -1;
      
        this.m_stringvalue = value.ToString();  
        this.m_decimalvalue = value;

        this.m_hasdecimal = true;
        this.m_notNull = true;

        // The starting precision counts every character. A leading minus sign and the separator
        // are subtracted below.
        m_precision = m_stringvalue.Length; 
        if(value < 0)
            m_precision = m_precision - 1;

        Int32 tempInt = m_stringvalue.Length - 1;
        // This scans from the right for the first non-digit, which is the decimal separator. Index
        // 0 is never tested, so a leading sign is not taken as a separator.
        for( ; tempInt > 0; tempInt--)
        {
            if(!Char.IsDigit(m_stringvalue[tempInt]))
            {
                m_precision = m_precision - 1;
                countNeededIndex = tempInt - 1;
                break;
            }
        }
        if(tempInt != 0)
        {
            m_scale = m_stringvalue.Length - tempInt -1; 
            // A lone leading zero before the separator is not a significant digit. For example,
            // "0.25" first gives precision 3 and scale 2, which becomes precision 2.
            if(m_precision - m_scale == 1 && m_stringvalue[countNeededIndex] == '0')
                m_precision = m_precision - 1;
        }
        else
            m_scale= 0;

        if(trace) DB2Trace.PDExit3(446891222,0,0UL,5,0,m_stringvalue,11,0,m_precision,11,0,m_scale);
    }
    /// <summary>
    /// Constructor for DB2Decimal
    /// </summary>
    /// <param name="decValue"> Value is a string representing any correct passed decimal number</param>
    internal DB2Decimal(string decValue)
    {
      Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry1(446891223,5,0,decValue !=null?decValue:"is null");
      this.m_precision = 0;
      this.m_scale = 0;
      this.m_stringvalue = "";

      try
      {
        if(null == decValue)
          throw ADP.ArgumentNull("decValue");

        int CurIndex = 0;
        int WriteIndex = 0;
        int Length = decValue.Length;
        // Only the first character of the culture's separator is accepted, along with '.'. The
        // output always uses this culture separator.
        Char DefSep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

        if(Length==0)
           throw ADP.TraceException(new DB2FormatException());
        // The extra slot leaves room for a '0' to be inserted when the input starts at the
        // separator, as in ".5".
        Char[] wVal = new Char[Length+1];

        if(decValue[0] == '-')
        {
          CurIndex++;
          wVal[WriteIndex++] = '-';
          // Starting at -1 offsets the '-' that will be counted as part of WriteIndex later.
          this.m_precision = -1;
        }
        else if(decValue[0] == '+')
        {
          this.m_precision = 0;
          CurIndex++;
        }
        else
          this.m_precision = 0;

        // Leading zeros are skipped so they do not count toward precision.
        while(CurIndex < Length && decValue[CurIndex]=='0')
           CurIndex++;

        if(CurIndex != Length)
        {
          if(!Char.IsDigit(decValue[CurIndex]))
          {
            if(decValue[CurIndex]!=DefSep && decValue[CurIndex]!='.')
              throw ADP.TraceException(new DB2FormatException());
            else
            {
              // A '0' is written before a bare separator. Precision is decremented so that this
              // digit is not counted.
              wVal[WriteIndex++]='0';
              this.m_precision--;
              CurIndex++;
            }
          }
          else
          {
            while( CurIndex < Length && Char.IsDigit(decValue[CurIndex]))
              wVal[WriteIndex++] = decValue[CurIndex++];
            
            if( CurIndex != Length)
              if( decValue[CurIndex] == DefSep || decValue[CurIndex] == '.')
                CurIndex++;
              else
                throw ADP.TraceException(new DB2FormatException());
          }
            
          if( CurIndex != Length)
          {
              int StartIndex;
              StartIndex = WriteIndex;
              wVal[WriteIndex++] = DefSep;  
              // The separator written to the buffer is cancelled out of the precision here.
              this.m_precision--;
              while( CurIndex < Length && Char.IsDigit(decValue[CurIndex]))
              wVal[WriteIndex++] = decValue[CurIndex++];
              
              if(CurIndex==Length)
              { 
                 --WriteIndex;
                 // Trailing zeros in the fraction are trimmed. If every fraction digit is zero,
                 // the separator is dropped too and the scale becomes 0.
                 for(;WriteIndex > StartIndex;WriteIndex--)
                 {
                    if(wVal[WriteIndex] != '0') 
                       break;
                 }
                 // WriteIndex now points at the last kept character, so adding 1 gives the number
                 // of characters written. For example, "-12.50" gives -1 - 1 + 5 = 3 digits and
                 // scale 1.
                 this.m_precision += (WriteIndex + 1);
                 this.m_scale = WriteIndex-StartIndex;    
                 if(WriteIndex != StartIndex)
                     WriteIndex++;

              }
              else
                  throw ADP.TraceException(new DB2FormatException());

          }
          else
          {
          	this.m_scale = 0;
          	this.m_precision += WriteIndex;
          }
        }
        else
        {
          // An input made only of zeros and an optional sign becomes "0" with precision 1.
          wVal[0] = '0';
          this.m_precision = 1;
          this.m_scale = 0;
          WriteIndex=1;
        }

        if(this.m_precision <= DB2Decimal.MaxPrecision &&
           this.m_scale <= DB2Decimal.MaxScale)
        {
          // Precision 0 happens when the text is only a sign and a separator, such as "-."; the
          // digit count is forced to one.
          if (0 == this.m_precision)
          {
            this.m_precision = 1;
            WriteIndex = 1;
          }

          // A negative zero is written without its sign, so "-0" becomes "0".
          if(m_precision == 1 && m_scale == 0 && wVal[0] == '-' && wVal[1] == '0') 
            this.m_stringvalue = new string(wVal, 1, WriteIndex);
          else
            this.m_stringvalue = new string(wVal, 0, WriteIndex);
          
          this.m_hasdecimal = false;
          this.m_decimalvalue = new decimal(0);
          this.m_notNull = true;
        }
        else
          throw ADP.DB2Types_DecimalOverflow();
       }
      finally
      {
        if(trace) DB2Trace.PDExit3(446891223,0,0UL,5,0,m_stringvalue,11,0,m_precision,11,0,m_scale);
      }
    }

    /// <summary>
    /// Constructor for DB2Decimal
    /// </summary>
    /// <param name="decValue"> Value is a character array representing any correct passed decimal number</param>
    internal DB2Decimal(char[] decValue,int scale)
    {
      Boolean trace= DB2Trace.IsTraceOn();if(trace) DB2Trace.PDEntry2(446891224,5,0,(decValue != null ? new string(decValue) :"is null")
                            ,11,0,scale);
      this.m_precision =0;
      this.m_scale = 0;
      this.m_stringvalue = "";

      try
      {
        int StartIndex,WriteIndex,Length;

        Length = decValue.Length;

        // Index 0 is a sign slot, either '-' or something else, and digits start at index 1. A
        // buffer of all zeros runs past its end here.
        StartIndex = 1;
        m_precision = 0;
        while(decValue[StartIndex]=='0') StartIndex++;
        WriteIndex = StartIndex;            
        // A scale of -1 means the separator is found by scanning. Otherwise the separator is taken
        // to sit scale+1 places from the end.
        if(scale != -1)
        StartIndex = Length - scale - 1;
        else
          while(Char.IsDigit(decValue[StartIndex])) StartIndex++;

        // If there are no integer digits, the '0' just before the separator is kept and not
        // counted as precision.
        if(WriteIndex == StartIndex)
        {
          this.m_precision--;
          WriteIndex--;
        }
        if( decValue[0] =='-')
        {
          m_precision--;
          WriteIndex--;
          // The sign is written over the slot in front of the first kept digit, so the output
          // string starts with '-'.
          decValue[WriteIndex] = '-';
        }
           
        Length--;
        // Trailing zeros in the fraction are trimmed. If none remain, the separator is dropped
        // because Length is not advanced.
        for(;Length > StartIndex ; Length--)
        {
          if(decValue[Length]  != '0') 
            break;

        }
        
        m_scale = Length - StartIndex;
        this.m_precision += ((Length - WriteIndex));
        Length = (m_scale != 0 ? Length + 1 : Length);

        if(this.m_precision <= DB2Decimal.MaxPrecision
            && this.m_scale <= DB2Decimal.MaxScale)
        {            
          if (0 == this.m_precision)
            this.m_precision = 1;
          this.m_stringvalue = new string(decValue,WriteIndex,(Length - WriteIndex));
          
          this.m_hasdecimal = false;
          this.m_decimalvalue = new decimal(0);
          this.m_notNull = true;
        }
       else
          throw ADP.DB2Types_DecimalOverflow();
      }
      finally
      {
        if(trace) DB2Trace.PDExit3(446891224,0,0UL,5,0,m_stringvalue,11,0,m_precision,11,0,m_scale);
      }
    }

    // Public properties

    /* ----------------------------------------
    * public Precision of DB2Decimal
    */
    /// <summary>
    /// Gets the precision of the underlying decimal value. 
    /// </summary>
    public int Precision
    {
      get 
      {
        if (!this.m_notNull)
          throw ADP.TraceException(new DB2NullValueException());
        else
          return m_precision;
      }
    }


     /* ----------------------------------------
    * public Scale of DB2Decimal
    */
    /// <summary>
    /// Gets the scale of the underlying decimal value. 
    /// </summary>
    public int Scale
    {
      get 
      {
        if (!this.m_notNull)
          throw ADP.TraceException(new DB2NullValueException());
        else
          return m_scale;
      }
    }


    /// <summary>
    /// Gets a boolean value indicating whether a Null value is represented by this object.
    /// </summary>
    public bool IsNull
    {
      get { return (!m_notNull); }
    }


    /* ----------------------------------------
	* public Value of DB2Decimal
    * 		Get the value of the underlying decimal value. The request for the value is rejected
    *         if it is Null or if the precision of the number is greater than 28 digits
	*/
    /// <summary>
    /// Get the value of the underlying decimal value. The request for the value is rejected 
    /// if it is Null or if the precision of the number is greater than 28 digits
    /// </summary>
    /// <exception cref="DB2TypeException">The DB2Decimal value does not fit in 28 digits.</exception>
    /// <exception cref="DB2NullValueException">DB2 Decimal is Null.</exception>
    public decimal Value
    {
      get
      {
        if (!this.m_notNull)
          throw ADP.TraceException(new DB2NullValueException());

        if (!m_hasdecimal)
        {
            this.m_decimalvalue = Decimal.Parse(this.m_stringvalue);
            this.m_hasdecimal = true;
        }

        // Twenty-eight digits always fit. At 29 digits, the text is compared with the text of
        // decimal's extreme value.
        if (m_precision < 29)
        { /* decimal */
        }
        else if (m_precision > 29)
        {
            throw ADP.TraceException(new DB2TruncateException());
        }
        else
        {
            if (m_decimalvalue >= new decimal(0))
            {
                // This is a string comparison, which is only valid between texts of equal length
                // and sign.
                if ((m_stringvalue.CompareTo(new decimal(-1,-1,-1,false,0).ToString())) > 0)
                {
                    throw ADP.TraceException(new DB2TruncateException());
                }
            }
            else if (m_stringvalue.CompareTo(new decimal(-1,-1,-1,true,0).ToString()) > 0)
            {
                throw ADP.TraceException(new DB2TruncateException());
            }
        }
        return m_decimalvalue;
      }
    }

    /* ----------------------------------------
	* Approximate Value of DB2Decimal
	*/
    /// <summary>
    /// Get the approximate value of the underlying decimal. If the underlying number 
    /// is greater than 28 digits, only 28 digits are converted and the rest are truncated.
    /// </summary>
    /// <exception cref="DB2NullValueException"> DB2Decimal is Null. </exception>
    public decimal ValueApproximate
    {
      get
      {
        if (!this.m_notNull)
          throw ADP.TraceException(new DB2NullValueException());

        if (!m_hasdecimal)
        {
            // The parse uses the current culture, which matches the separator the string
            // constructor wrote.
            this.m_decimalvalue = Decimal.Parse(this.m_stringvalue);
            this.m_hasdecimal = true;
        }
        return m_decimalvalue;
      }
    }
    
   
    /// <summary>
    /// Returns a string representation of the DB2Decimal. If IsNull is
    /// true, then "Null" is returned.
    /// </summary>
    public override string ToString()
    {
      if (!this.m_notNull)
        return "Null";
      else
        return this.m_stringvalue;
    }

    /// <summary>
    /// Explicitly convert a DB2Decimal to a decimal. May fail if in the case of
    /// overflow if the underlying value if greater than 28 digits.
    /// </summary>
    /// <param name="source"/>
    /// <returns> Real equivalent of source </returns>
    public static explicit operator decimal(DB2Decimal source)
    {
      return source.Value;
    }

    /// <summary>
    /// converts an implicit decimal value to a DB2Decimal value
    /// </summary>
    /// <param name="source">decimal value to be converted</param>
    /// <returns></returns>
    public static implicit operator DB2Decimal(decimal source)
    {
      return new DB2Decimal(source);
    }
  } // DB2Decimal
} //IBM.Data.DB2Types
