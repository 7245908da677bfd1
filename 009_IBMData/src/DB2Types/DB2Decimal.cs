using System;
using System.Globalization;
using IBM.Data.DB2;
namespace IBM.Data.DB2Types
{
   /// <summary>
   /// Summary description for DB2Decimal.
   /// </summary>
   public struct DB2Decimal : INullable
   {
      /// <summary>
      /// When set, ValueApproximate clamps an out-of-range value to the decimal limits through
      /// ValueRound instead of letting Decimal.Parse throw. Only the char[] constructor sets it to
      /// true.
      /// </summary>
      private bool m_bWithTruncate;
      /// <summary>
      /// This is a cache of the text as a decimal. It is valid only while m_hasdecimal is true; the
      /// string constructors leave it at zero and it is filled on first read.
      /// </summary>
      private decimal m_decimalvalue;
      /// <summary>
      /// This text is what the value is; m_precision and m_scale are derived from it. Its separator
      /// is the current culture's, not always '.'.
      /// </summary>
      private string m_stringvalue;
      /// <summary>
      /// This is inverted so that default(DB2Decimal), and therefore Null, comes out as the null
      /// state with every field zeroed.
      /// </summary>
      private bool m_notNull;
      private bool m_hasdecimal;
      /// <summary>
      /// This counts digits only, with no sign and no separator. A lone leading zero before the
      /// separator is not counted, so "0.5" has precision 1 and scale 1.
      /// </summary>
      private int m_precision;
      private int m_scale;

      /// <summary>
      /// Represents a null value that can be assigned to the <see cref="DB2Decimal"/> structure.
      /// </summary>
      public static readonly DB2Decimal Null = new DB2Decimal();
      
      /// <summary>
      /// Represents the maximum precision that can be assigned to the <see cref="DB2Decimal"/> value.
      /// </summary>
      public static readonly int MaxPrecision = 31;
      
      /// <summary>
      /// Represents the maximum scale that can be assigned to the <see cref="DB2Decimal"/> value.
      /// </summary>
      public static readonly int MaxScale = 31;

      /// <summary>
      /// Represents the maximum <see cref="DB2Decimal"/> value.
      /// </summary>
      public static readonly DB2Decimal MaxValue = DB2Decimal.Parse("9999999999999999999999999999999");
      
      /// <summary>
      /// Represents the minimum <see cref="DB2Decimal"/> value.
      /// </summary>
      public static readonly DB2Decimal MinValue = DB2Decimal.Parse("-9999999999999999999999999999999");

      /// <summary>
      /// Represents the <see cref="DB2Decimal"/> value that is set to minus one.
      /// </summary>
      public static readonly DB2Decimal MinusOne = new DB2Decimal(Decimal.MinusOne);

      /// <summary>
      /// Represents the <see cref="DB2Decimal"/> value that is set to one.
      /// </summary>
      public static readonly DB2Decimal One = new DB2Decimal(Decimal.One);
      
      /// <summary>
      /// Represents the <see cref="DB2Decimal"/> value that is set to zero.
      /// </summary>
      public static readonly DB2Decimal Zero = new DB2Decimal(Decimal.Zero);
      
      /// <summary>
      /// Represents the constant value of Pi.
      /// </summary>
      public static readonly DB2Decimal Pi = new DB2Decimal(Convert.ToDecimal(3.1415926535897932));

      /// <summary>
      /// Represents the constant value of E.
      /// </summary>
      public static readonly DB2Decimal E = new DB2Decimal(Convert.ToDecimal(2.7182818284590452));

      /// <summary>
      /// Converts the string representation of a number to its <see cref="DB2Decimal"/> equivalent.
      /// </summary>
      /// <param name="szDecimal">A string that contains a number to convert.</param>
      /// <returns>
      /// A <see cref="DB2Decimal"/> structure that contains a number equivalent specified in s.
      /// </returns>
      /// <exception cref="ArgumentNullException">
      /// s is null.
      /// </exception>
      /// <exception cref="DB2FormatException">
      /// s does not consist of an optional sign followed by a sequence of digits (0 through 9).
      /// </exception>
      public static DB2Decimal Parse( string szDecimal )
      {
         // Every path below ends in a matching exit probe. The return code is -1 for a format
         // error, -2 for any other failure and -3 for a null argument.
         pdApiEntry1( 1614, PD_TYPE_STRING, 0, szDecimal );

         if( ( szDecimal != null ) )
         {
            try
            {               
               // Parsing is tried first. The "Null" text is only recognised after the constructor
               // rejects it, so it costs one caught exception.
               DB2Decimal decRes = new DB2Decimal( szDecimal ) ;
               
               pdApiExit1( 1614, 0, PD_TYPE_STRING, 0, decRes );
                             
               return decRes;
            }
            catch( Exception e ) 
            {
               //the string "Null" stands for a null value
               if( szDecimal == "Null" )
               {
                  DB2Decimal decRes = DB2Decimal.Null;

                  pdApiExit1( 1614, 0, PD_TYPE_STRING, 0, decRes );

                  return decRes;
               }
               else if( e is FormatException )
               {
                  pdApiExitRC( 1614, -1);
                  // A FormatException from the constructor is rewrapped as DB2FormatException. An
                  // overflow or any other exception goes through unchanged.
                  throw ADP.TraceException(new DB2FormatException());
               }
               else
               {                            
                  pdApiExitRC( 1614, -2);
                  throw ADP.TraceException(e);
               }
            }
         }
         else
         {
            pdApiExitRC( 1614, -3);
            throw ADP.ArgumentNull("szDecimal");
         }
      }

      /// <summary>
      /// Initializes a new instance of the <see cref="DB2Decimal"/> structure using the specified value.
      /// </summary>
      /// <param name="value">The value of the <see cref="DB2Decimal"/> type.</param>
      public DB2Decimal(decimal value) 
      {
         pdApiEntry1( 1245, PD_TYPE_DECIMAL, 0, value );

         int index = -1;
         // ToString uses the current culture, so the separator found below may be ',' as well as
         // '.'. Precision and scale come from this text, not from the decimal's internal scale.
         m_stringvalue = value.ToString();
         m_decimalvalue= value;
         m_hasdecimal = true;
         m_notNull = true;
         m_bWithTruncate = false;

         // The count starts from the full text length and removes the sign, the separator and a
         // lone leading zero. For -12.34: length 6, minus the sign gives 5, minus the separator
         // gives 4, and scale is 2.
         m_precision = m_stringvalue.Length;
         if( ( value < Decimal.Zero ) ) 
         {
            m_precision--;
         }
         int index1 = m_stringvalue.Length - 1;
         //find the decimal separator, searching from the end
         for( ; index1 > 0; index1-- ) 
         {
            if(!Char.IsDigit( m_stringvalue[index1] ) )
            {
               m_precision--;
               // This remembers the position of the digit just before the separator. The check
               // below uses it to drop a lone leading zero from the precision.
               index = index1 - 1;
               break;	
            }
         }
         if( index1 != 0 )
         {
            m_scale = m_stringvalue.Length - index1 - 1;
            // Only one digit sits before the separator. If that digit is '0', it is not
            // significant. For 0.5: length 3, minus the separator gives 2, minus the '0' gives 1,
            // and scale is 1.
            if( m_precision - m_scale == 1 )
            {
               pdApiData1( 1245, 10, PD_TYPE_SINT, 0, index ); 
               if( index == -1 )
               {
                  ADP.TraceException(new Exception("indexDigitBeforeDecimal == -1"));
               }
               else if( m_stringvalue[ index ] == '0' )
               {					
                  m_precision--;
               }
            }
         }
         else
         {
            m_scale = 0;
         }

         pdApiExit3( 1245, 0,
                     PD_TYPE_STRING, 0, m_stringvalue,
                     PD_TYPE_SINT, 0, m_precision,
                     PD_TYPE_SINT, 0, m_scale); 
      
      }

      /// <summary>
      /// This accepts an optional sign, digits, and one separator, which may be '.' or the
      /// culture's first separator character, followed by digits. Anything else throws
      /// DB2FormatException; more than 31 digits or a scale above 31 throws an overflow. The value
      /// is stored as normalised text with leading zeros removed and the culture separator. For
      /// example, "-012.50" becomes "-12.50" with precision 4 and scale 2.
      /// </summary>
      internal DB2Decimal(string decValue)
        { 
         pdFncEntry1( 1246,
                      PD_TYPE_STRING, 0, decValue );
         m_precision = 0;
         m_scale = 0;
         m_stringvalue = "";
         m_bWithTruncate = false;

         try
         {
            if (decValue == null)
            {
               throw ADP.ArgumentNull("decValue");
            }

            int pos = 0,
                i1 = 0,
                len = decValue.Length,
                zero_count = 0;
            // Only the first character of the culture's separator is used, so a multi-character
            // separator is matched by its first character alone.
            char decsep = CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];

            // check for an empty decValue
            if (len == 0) 
            {
               throw ADP.TraceException(new DB2FormatException());
            }

            // The input is never shorter than the result, because leading zeros and '+' are
            // dropped. The one extra slot covers ".5", where a '0' is inserted and the result
            // "0.5" is longer than the input.
            char[] cval = new char[len + 1]; // one more place in case a leading zero is added

            if (decValue[pos] == '-')
            {
               pos++;
               cval[i1++] = '-';
               // Precision is accumulated as a char count in cval and then corrected. Starting at
               // -1 removes the '-' that cval holds.
               m_precision = -1; // the sign is not counted as a digit
            }
            else if (decValue[pos] == '+')
            {
               m_precision = 0;
               pos++;
            }
            else
            {
               m_precision = 0;
            }

            // chop leading zeros
            while( pos < len && decValue[pos] == '0' )
            {
               pos++;
            }

            if (pos != len)
            {
               if (!Char.IsDigit(decValue[pos]))
               {
                  // The integer part is empty, or was all zeros, so a single '0' is stored.
                  // Precision is lowered by one so that this inserted zero is not counted.
                  if (decValue[pos] == decsep || decValue[pos] == '.') // accept both the culture separator and '.'
                  {
                     // an empty integer part is stored as zero
                     cval[i1++] = '0';
                     m_precision--;
                     pos++;
                  } 
                  else 
                  {
                     throw ADP.TraceException(new DB2FormatException());
                  }
               }
               else
               {
                  while( pos < len && Char.IsDigit( decValue[pos] ) )
                  {
                     cval[i1++] = decValue[pos++];
                  }

                  // A trailing separator with no fraction digits, as in "12.", is consumed here.
                  // The text then ends, and the else branch at 309 stores "12" with scale 0.
                  if( pos != len )
                  {
                     // check for decimal separator
                     if( decValue[pos] == decsep || decValue[pos] == '.' )
                     {
                        pos++;
                     } 
                     else
                     {
                        throw ADP.TraceException(new DB2FormatException());
                     }
                  }
               }

               if( pos != len )
               {
                  int i2 = i1;
                  // The separator is always written as the culture's, even when the input used
                  // '.'. i2 keeps the separator's position so the scale can be measured from it.
                  cval[i1++] = decsep;
                  m_precision--;  // the separator is not counted as a digit

                  while( pos < len && Char.IsDigit( decValue[ pos ] ) )
                  {
                     cval[i1++] = decValue[pos++]; 
                     // This counts zeros in the fraction. The check at 334 uses it to detect a
                     // negative zero such as "-0.00".
                     if (cval[i1-1] == '0')
                     {
                        zero_count++;
                     }
                  }
                  if( pos == len )
                  {
                     // i1 is moved back to the last written index for the arithmetic, then moved
                     // forward again below. For "-12.50": i1 goes from 6 to 5, precision -2 + 6 =
                     // 4, and scale 5 - 3 = 2.
                     i1--;
                     m_precision += i1 + 1;
                     m_scale = i1 - i2;
                     // i1 equals i2 only when the separator was followed by nothing. In that case
                     // the trailing separator is left out of the stored text.
                     if (i1 != i2)
                     {
                        i1++;
                     }
                  }
                  else
                  {
                     throw ADP.TraceException(new DB2FormatException());
                  }
               }
               else
               {
                  m_scale = 0;
                  m_precision += i1;
               }
            }
            else 
            {
               // The input held only a sign and zeros, such as "000" or "-0". cval[0] is
               // overwritten even if it held '-', so the result is always "0" with no sign.
               cval[0] = '0';
               m_precision = 1;
               m_scale = 0;
               i1 = 1;
            }

            if( m_precision <= MaxPrecision && m_scale <= MaxScale )
            {	
               // Inputs such as "." or "-0." reduce to a bare zero whose precision cancelled to 0.
               // This forces precision 1 and a one-character length, so the result is "0".
               if( m_precision == 0 )
               {
                  m_precision = 1;
                  i1 = 1;
               }

               // a negative zero drops its sign
               if( m_precision == 1 && m_scale == 0 && cval[0] == '-' && cval[1] == '0') 
	            {
                  m_stringvalue  = new string( cval, 1, i1 == 1 ? i1 : i1 - 1 );
               }
               else if ( m_precision == m_scale && m_scale == zero_count && cval[0] == '-')
               {
                  m_stringvalue  = new string( cval, 1, i1 == 1 ? i1 : i1 - 1 );
               } 
               else
               {
                  m_stringvalue  = new string( cval, 0, i1);
               }                                           
               
               // The decimal form is not computed here. Value and ValueApproximate parse the text
               // on first use, so texts longer than a decimal can hold still construct.
               m_hasdecimal = false;
               m_decimalvalue = Decimal.Zero;
               m_notNull = true;
               return;
            }
            else
            {
               throw ADP.DB2Types_DecimalOverflow();
            }
         }
         finally
         {
            // The probe runs on every exit, including exceptions, so a failing parse is traced
            // with the fields as they were when it stopped.
            pdFncExit3( 1246,
                        0,
                        PD_TYPE_STRING, 0, m_stringvalue,
                        PD_TYPE_SINT, 0, m_precision,
                        PD_TYPE_SINT, 0, m_scale); 
         }   
      }

      /// <summary>
      /// This expects decValue[0] to be a sign character ('-' or another non-digit), followed by
      /// digits with a separator at index len - scale - 1. It expects a length of at least 4. A
      /// scale of -1 means the end of the integer digits is found by scanning. The array is
      /// modified in place: the '-' is copied next to the first significant digit. For "-0012.50"
      /// with scale 2, the result is "-12.50" with precision 4 and scale 2.
      /// </summary>
      internal DB2Decimal( char[] decValue, int scale, bool bWithTruncate ) 
      {
         pdFncEntry2( 1247,
                      PD_TYPE_STRING, 0, decValue,
                      PD_TYPE_SINT, 0, scale );

         m_precision = 0;
         m_scale = 0;
         m_stringvalue = "";
         m_bWithTruncate = bWithTruncate;

         try
         {
            int len = decValue.Length;
            pdFncData2( 1247,
                        10,
                        PD_TYPE_SINT, 0, len,
                        PD_TYPE_BOOL, 0, Char.IsDigit( decValue[ 0 ] ) );            
            
            // A violation is only written to the trace and parsing continues; it does not stop the
            // constructor.
            if (len < 4 || Char.IsDigit(decValue[0]))
            {               
               ADP.TraceException(new Exception("len < 4 || Char.IsDigit( decValue[0] )"));
            }

            // chop leading and tailing zeros and decimal separator
            int pos = 1;
            m_precision = 0;
            // This skips leading zeros after the sign slot. startpos then marks the first
            // significant character.
            while( decValue[ pos ] == '0' && pos < len )
            {
               pos++;
            }
            int startpos = pos;

            if( scale != -1 ) 
            {
               // With a given scale, pos is the separator's index, counted back from the end. For
               // a length of 8 and scale 2, that is index 5.
               pos = len - scale - 1;
            } 
            else 
            {
               while( Char.IsDigit( decValue[ pos ] ) && pos < len )
               {
                  pos++;
               }
            }

            // No integer digits remain after the zeros, so the integer part is zero. One zero
            // before the separator is kept by stepping startpos back, and it is not counted in the
            // precision. "+000.5" with scale 1 gives "0.5" with precision 1.
            if( startpos == pos ) 
            {
               m_precision--;
               startpos--;
            }

            if( decValue[ 0 ] == '-' ) 
            {
               m_precision--;
               startpos--;
               // Writing the '-' just before the first kept character lets one substring take both
               // the sign and the digits.
               decValue[ startpos ] = '-';
            }

            int lastpos = len - 1;
            m_scale = lastpos - pos;
            m_precision += lastpos - startpos;
            // With scale 0, the last character is the separator, so it is left out of the stored
            // text.
            len = m_scale != 0 ? lastpos + 1 : lastpos;	

            if( m_precision <= MaxPrecision && m_scale <= MaxScale ) 
            {	
               if( m_precision == 0 ) 
               {
                  m_precision = 1;
               }

               m_stringvalue = new string( decValue, 
                                           startpos,
                                           len - startpos );

               m_hasdecimal = false;
               m_decimalvalue = Decimal.Zero;
               m_notNull = true;
               return;
            }
            else 
            {
               throw ADP.DB2Types_DecimalOverflow();
            }
         }
         finally
         {
            pdFncExit3( 1247,
                        0,
                        PD_TYPE_STRING, 0, m_stringvalue,
                        PD_TYPE_SINT, 0, m_precision,
                        PD_TYPE_SINT, 0, m_scale); 
         }   
      }

      /// <summary>
      /// Gets the precision of the <see cref="DB2Decimal"/> value.
      /// </summary>
      /// <value>
      /// The total number of decimal digits held in the structure.
      /// </value>
      /// <exception cref="DB2NullValueException">
      /// The <see cref="Precision"/> property is set to null.
      /// </exception>
      public int Precision
      {
         get 
         {
            pdApiEntry( 1615 );
            if (!m_notNull) 
            {
               pdApiExitRC( 1615, -1);
               throw ADP.TraceException(new DB2NullValueException());
            }

            pdApiExit1( 1615,
                        0,
                        PD_TYPE_SINT, 0, m_precision ); 
            return m_precision;
         }

      }

      /// <summary>
      /// Gets the scale of the <see cref="DB2Decimal"/> value.
      /// </summary>
      /// <value>
      /// The total number of decimal digits to the right of the decimal point held in the structure.
      /// </value>
      /// <exception cref="DB2NullValueException">
      /// The <see cref="Scale"/> property is set to null.
      /// </exception>
      public int Scale
      {
         get 
         {
            pdApiEntry( 1616 );
            if (!m_notNull) 
            {
               pdApiExitRC( 1616, -1);
               throw ADP.TraceException(new DB2NullValueException());
            }

            pdApiExit1( 1616,
                        0,
                        PD_TYPE_SINT, 0, m_scale ); 
            return m_scale;
         }
      }
      
      /// <summary>
      /// Gets a value that indicates whether this <see cref="DB2Decimal"/> instance is null.
      /// </summary>
      /// <value>
      /// <see langword="true"/> if this <see cref="DB2Decimal"/> instance is null; otherwise <see langword="false"/>.
      /// </value>
      public bool IsNull
      {
         get
         {
            pdApiEntry( 1619 );

            pdApiExit1( 1619,
                        0,
                        PD_TYPE_BOOL, 0, !m_notNull ); 
            return !m_notNull;
         }
      }

      /// <summary>
      /// Gets the <see cref="DB2Decimal"/> value assigned to the structure.
      /// </summary>
      /// <value>
      /// The <see cref="DB2Decimal"/> value assigned to the structure.
      /// </value>
      /// <exception cref="OverflowException">
      /// The <see cref="DB2Decimal"/> value assigned is outside of the range for the <see langword="decimal"/> type.
      /// </exception>
      /// <exception cref="DB2NullValueException">
      /// The <see cref="Value"/> property is set to null. 
      /// </exception>
      public decimal Value
      {
         get
         {
            pdApiEntry( 1617 );
            if (!m_notNull) 
            {
               pdApiExitRC( 1617, -1);
               throw ADP.TraceException(new DB2NullValueException());
            }

            // The text is parsed once and cached. A parse overflow raises OverflowException here,
            // before the precision checks below.
            if (!m_hasdecimal) 
            {
               m_decimalvalue = Decimal.Parse(m_stringvalue);
               m_hasdecimal = true;
            }

            // A decimal holds at most 29 digits, so longer values are rejected. At exactly 29
            // digits, the text is compared with the text of decimal's maximum or minimum,
            // 79228162514264337593543950335. This works because texts of equal shape order by
            // their digits.
            if (m_precision >= 29)
            {
               if (m_precision > 29)
               {
                  pdApiExitRC( 1617, -1);
                  throw ADP.TraceException(new DB2TruncateException());
               }
               else
               {
                  if (m_decimalvalue >= 0)
                  {
                     if (m_stringvalue.CompareTo((new Decimal(-1,-1,-1,false,0)).ToString()) > 0)
                     {
                        pdApiExitRC( 1617, -2);
                        throw ADP.TraceException(new DB2TruncateException());
                     }
                  }
                  else
                  {
                     if (m_stringvalue.CompareTo((new Decimal(-1,-1,-1,true,0)).ToString()) > 0)
                     {
                        pdApiExitRC( 1617, -3);
                        throw ADP.TraceException(new DB2TruncateException());
                     }
                  }
               }
            }

            pdApiExit1( 1617,
                        0,
                        PD_TYPE_DECIMAL, 0, m_decimalvalue); 

            return m_decimalvalue;
         }
      }

      /// <summary>
      /// Gets the <see cref="DB2Decimal"/> value assigned to the structure or the closest ROUNDABLE .NET framework value depending on the behavior set at connection time
      /// </summary>
      /// <value>
      /// The <see cref="DB2Decimal"/> value assigned to the structure.
      /// </value>
      /// <exception cref="DB2NullValueException">
      /// The <see cref="Value"/> property is set to null. 
      /// </exception>
      public decimal ValueApproximate
      {
         get
         {
            pdApiEntry( 1618 );
            if (!m_notNull) 
            {
               pdApiExitRC( 1618, -1);
               throw ADP.TraceException(new DB2NullValueException());
            }

            if (!m_hasdecimal) 
            {
               if (m_bWithTruncate)
               {
                  // With truncation enabled, an out-of-range value is clamped to decimal's limits
                  // instead of throwing.
                  m_decimalvalue = ValueRound(m_stringvalue);
               }
               else
               {
                  m_decimalvalue = Decimal.Parse(m_stringvalue);
               }
               m_hasdecimal = true;
            }

            pdApiExit1( 1618,
                        0,
                        PD_TYPE_DECIMAL, 0, m_decimalvalue); 

            return m_decimalvalue;
         }
      }

      /// <summary>
      /// This parses with the current culture, which matches the separator that the constructors
      /// store. On overflow, the sign picks the limit: a leading '-' gives decimal's minimum,
      /// anything else gives the maximum. Other parse errors are not caught.
      /// </summary>
      private decimal ValueRound(string sval)
      {
         decimal d;
         d = new Decimal();
         try
         {   
            d = Decimal.Parse(sval);
         }
         catch (OverflowException)
         {
            // Check if we overflow upwards or downwards.
            if (sval.Trim().StartsWith("-"))
            {
               d = new Decimal(
                              -1, 
                              -1, 
                              -1, 
                              true, 
                              0 ); // Decimal.MinValue
               // a negative value that overflowed is rounded down to the minimum value
            }
            else
            {
               d = new Decimal( 
                              -1,
                              -1,
                              -1, 
                               false, 
                               0 ); // Decimal.MaxValue
               // a positive value that overflowed is rounded up to the maximum value
            }
         }
         return d;
      }

      /// <summary>
      /// Returns a string representation of the value assigned to this instance.
      /// </summary>
      /// <returns>
      /// A string that represents the assigned value.
      /// </returns>
      public override string ToString()
      {
         pdApiEntry( 1622 );

         string result;
         if (!m_notNull) 
         {
            // This is the same literal that Parse maps back to Null, so ToString and Parse
            // round-trip the null state.
            result= "Null";
         }
         else
         {
            result = m_stringvalue;
         }

         pdApiExit1( 1622, 
                     0,
                     PD_TYPE_STRING, 0, result );

         return result;
      }

      /// <summary>
      /// Explicit conversion from DB2Decimal to System Decimal. 
      /// </summary>
      /// <remarks>
      /// Throws an exception if x is too large to fit in a decimal.
      /// </remarks>
      /// <param name="source">DB2Decimal value to convert.</param>
      /// <returns>System Decimal equivalent of the DB2Decimal.</returns>
      public static explicit operator decimal(DB2Decimal source)
      {
         pdApiEntry1( 1620,
                      PD_TYPE_STRING, 0, source );

         // The conversion goes through Value, so null throws DB2NullValueException and values over
         // 29 digits throw DB2TruncateException.
         decimal ret = source.Value;

         pdApiExit1( 1620,
                     0,
                     PD_TYPE_DECIMAL, 0, ret) ;

         return ret;
      }

      /// <summary>
      /// Implicit conversion from System Decimal to DB2Decimal.
      /// </summary>
      /// <param name="source">System Decimal value to convert.</param>
      /// <returns>DB2Decimal value equivalent to the System Decimal value.</returns>
      public static implicit operator DB2Decimal(decimal source)
      {
         pdApiEntry1( 1621,
                      PD_TYPE_DECIMAL, 0, source );

         DB2Decimal ret = new DB2Decimal(source);

         pdApiExit1( 1621,
                     0,
                     PD_TYPE_STRING, 0, ret );
         return ret ;
      }

      /// <summary>
      /// Returns the has code for this object
      /// </summary>
      /// <returns>The hash code.</returns>
      public override int GetHashCode()
      {
         return base.GetHashCode();
      }

      internal static uint ECF_ID_CAT_INTERNAL_API = 2;
      internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
      internal static uint PROD_DB2 = 3;
      internal static uint SQLT_NMP = 84;
      internal static uint ECF_ID_CAT_SHIFT = 16;
      internal static uint ECF_ID_COMP_SHIFT = 19;
      internal static uint ECF_ID_PROD_SHIFT = 27;
      internal static uint PD_TYPE_BOOL = 0x22;
      internal static uint PD_TYPE_STRING = 6;
      internal static uint PD_TYPE_SINT = 13;
      internal static uint PD_TYPE_UINT = 3;
      internal static uint PD_TYPE_PTR = 1;
      internal static uint PD_TYPE_HEXDUMP = 4;
      internal static uint PD_TYPE_DECIMAL = 35;
      internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA00003;

      /// <summary>
      /// The fields are packed as func in bits 0–15, cat in bits 16–18, comp in bits 19–26 and prod
      /// from bit 27. func must stay below 65536, or it runs into the cat bits. For example,
      /// NMP_API_ID(1614) = 3&lt;&lt;27 | 84&lt;&lt;19 | 3&lt;&lt;16 | 1614 = 446891598.
      /// </summary>
      internal static uint ECF_ID_PACK( uint prod, uint comp, uint cat, uint func )
      {
         return ( ( func ) |
                  ( cat << (int) ECF_ID_CAT_SHIFT ) |
                  ( comp << (int) ECF_ID_COMP_SHIFT ) |
                  ( prod << (int) ECF_ID_PROD_SHIFT ) );
      }

      /// <summary>
      /// ECF-API ID[0..32] Constructor.
      /// </summary>
      internal static uint NMP_API_ID( uint fnc )
      {
         // External API IDs and internal function IDs differ only in the cat field, 3 versus 2.
         // This keeps pdApi* and pdFnc* probes for the same number apart in the trace.
         return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc );
      }

      /// <summary>
      /// ECF-FNC ID[0..32] Constructor.
      /// </summary>
      internal static uint NMP_FNC_ID( uint fnc )
      {
         return( ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc ) );
      }

      /// <summary>
      ///  Write an public API entry probe to the API trace data.
      /// </summary>
      internal static void pdApiEntry( uint fnc )
      {
         IBM.Data.DB2.DB2Trace.PDEntry(NMP_API_ID(fnc));
      }
      internal static void pdApiEntry1( uint fnc, uint t1, int s1, object d1 )
      {
         IBM.Data.DB2.DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
      }
      internal static void pdApiEntry2( uint fnc,uint t1, int s1, object d1,
                                       uint t2,  int s2, object d2 ) 
      {
         IBM.Data.DB2.DB2Trace.PDEntry2(NMP_API_ID(fnc),
                                             t1, s1, d1,
                                             t2, s2, d2);
      }
      internal static void pdApiEntry3(uint fnc,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2,
                                       uint t3, int s3, object d3)
      {
         IBM.Data.DB2.DB2Trace.PDEntry3(NMP_API_ID(fnc),
                                             t1, s1, d1,
                                             t2, s2, d2,
                                             t3, s3, d3);
      }
      internal static void pdApiEntry4(uint fnc,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2,
                                       uint t3, int s3, object d3,
                                       uint t4, int s4, object d4)
      {
         IBM.Data.DB2.DB2Trace.PDEntry4(NMP_API_ID(fnc),
                                             t1, s1, d1,
                                             t2, s2, d2,
                                             t3, s3, d3,
                                             t4, s4, d4);
      }
      internal static void pdApiEntry5(uint fnc ,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2,
                                       uint t3, int s3, object d3,
                                       uint t4, int s4, object d4,
                                       uint t5, int s5, object d5)
      {
        IBM.Data.DB2.DB2Trace.PDEntry5(NMP_API_ID(fnc),
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3,
                                            t4, s4, d4,
                                            t5, s5, d5);
      }
      internal static void pdApiEntry7(uint fnc,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2,
                                       uint t3, int s3, object d3,
                                       uint t4, int s4, object d4,
                                       uint t5, int s5, object d5,
                                       uint t6, int s6, object d6,
                                       uint t7, int s7, object d7)
      {
         IBM.Data.DB2.DB2Trace.PDEntry7(NMP_API_ID(fnc),
                                             t1, s1, d1, t2, s2, d2,
                                             t3, s3, d3, t4, s4, d4,
                                             t5, s5, d5, t6, s6, d6,
                                             t7, s7, d7);
      }

      /// <summary>
      ///  Write an public API exit probe to the API trace data.
      /// </summary>
      internal static void pdApiExit(uint fnc)
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit(NMP_API_ID(fnc), 0 /*SQL_RC_OK*/, nStackTrace);
      }
      internal static void pdApiExitRC(uint fnc,int rc)
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit(NMP_API_ID(fnc), rc, nStackTrace);
      }
      internal static void pdApiExit1(uint fnc,int rc,
                                      uint t1, int s1, object d1 )
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit1(NMP_API_ID(fnc),
                                            rc, nStackTrace,
                                            t1, s1, d1);
      }
      internal static void pdApiExit2(uint fnc, int rc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2)
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit2 (NMP_API_ID(fnc),
                                             rc, nStackTrace, 
                                             t1, s1, d1,
                                             t2, s2, d2);
      }
      internal static void pdApiExit3(uint fnc, int rc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3 )
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit3(NMP_API_ID(fnc), rc, nStackTrace,
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3);
      }


      /// <summary>
      ///  Write an public API data probe to the API trace data.
      /// </summary>
      internal static void pdApiData(uint fnc,uint probe)
      {
         IBM.Data.DB2.DB2Trace.PDData1(NMP_API_ID(fnc), probe, 
                            PD_TYPE_STRING, 0, string.Empty);
      }

      internal static void pdApiData1(uint fnc, uint probe,
                                      uint t1, int s1, object d1 )
      {
         IBM.Data.DB2.DB2Trace.PDData1(NMP_API_ID(fnc), probe,
                                            t1, s1, d1);
      }
      internal static void pdApiData2(uint fnc, uint probe,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2)
      {
         IBM.Data.DB2.DB2Trace.PDData2(NMP_API_ID(fnc), probe,
                                            t1, s1, d1, 
                                            t2, s2, d2);
      }
      internal static void pdApiData3(uint fnc,  uint probe, 
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3 )
      {
         IBM.Data.DB2.DB2Trace.PDData3(NMP_API_ID(fnc), probe, 
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3);
      }
      internal static void pdApiData4(uint fnc,  uint probe, 
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3,
                                      uint t4, int s4, object d4)
      {
         IBM.Data.DB2.DB2Trace.PDData4(NMP_API_ID(fnc), probe, 
                                             t1, s1, d1,
                                             t2, s2, d2,
                                             t3, s3, d3,
                                             t4, s4, d4);
      }

      /// <summary>
      /// Write a function entry probe to the API trace data.
      /// </summary>
      internal static void pdFncEntry(uint fnc)
      {
         IBM.Data.DB2.DB2Trace.PDEntry(NMP_FNC_ID(fnc));
      }

      internal static void pdFncEntry1(  uint fnc, 
                                         uint t1, int s1, object oData1)
      {
         IBM.Data.DB2.DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
      }
      internal static void pdFncEntry2( uint fnc, 
                                        uint t1, int s1, object oData1,
                                        uint t2, int s2, object oData2)
      {
         IBM.Data.DB2.DB2Trace.PDEntry2(NMP_FNC_ID(fnc),
                                             t1, s1, oData1, 
                                             t2, s2, oData2);
      }
      internal static void pdFncEntry3( uint fnc, 
                                        uint t1, int s1, object oData1,
                                        uint t2, int s2, object oData2,
                                        uint t3, int s3, object oData3)
      {
         IBM.Data.DB2.DB2Trace.PDEntry3(NMP_FNC_ID(fnc),
                                             t1, s1, oData1, 
                                             t2, s2, oData2,
                                             t3, s3, oData3);
      }
      internal static void pdFncEntry4(uint fnc, 
                                       uint t1, int s1, object oData1,
                                       uint t2, int s2, object oData2,
                                       uint t3, int s3, object oData3,
                                       uint t4, int s4, object oData4)
      {
         IBM.Data.DB2.DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
                                             t1, s1, oData1,
                                             t2, s2, oData2,
                                             t3, s3, oData3,
                                             t4, s4, oData4);
      }
      internal static void pdFncEntry5(uint fnc, 
                                       uint t1, int s1, object oData1,
                                       uint t2, int s2, object oData2,
                                       uint t3, int s3, object oData3,
                                       uint t4, int s4, object oData4,
                                       uint t5, int s5, object oData5)
      {
         IBM.Data.DB2.DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
                                             t1, s1, oData1,
                                             t2, s2, oData2,
                                             t3, s3, oData3,
                                             t4, s4, oData4,
                                             t5, s5, oData5);
      }

      /// <summary>
      ///  Write an function exit probe to the API trace data.
      /// </summary>
      internal static void pdFncExit(uint fnc) 
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, nStackTrace);
      }
      internal static void pdFncExitRC(uint fnc,int rc) 
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, nStackTrace);
      }
      internal static void pdFncExit1(uint fnc,int rc,
                                      uint t1, int s1, object d1)
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit1(NMP_FNC_ID(fnc),
                                            rc, nStackTrace,
                                            t1, s1, d1);
      }
      internal static void pdFncExit2(uint fnc,int rc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2)
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit2(NMP_FNC_ID(fnc), 
                                            rc, nStackTrace, 
                                            t1, s1, d1,
                                            t2, s2, d2);
      }
      internal static void pdFncExit3(uint fnc, int rc,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3)
      {
         ulong nStackTrace = 0;
         IBM.Data.DB2.DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, nStackTrace,
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3);
      }

      /// <summary>
      ///  Write a function data probe to the API trace data.
      /// </summary>
      internal static void pdFncData(uint fnc,uint probe)
      {
         IBM.Data.DB2.DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
                                            PD_TYPE_STRING, 0, "PROBE ONLY");
      }
      internal static void pdFncData1(uint fnc, uint probe,
                                      uint t1, int s1, object d1)
      {
         IBM.Data.DB2.DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,
                                            t1, s1, d1);
      }
      internal static void pdFncData2( uint fnc, uint probe,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2)
      {
         IBM.Data.DB2.DB2Trace.PDData2(NMP_FNC_ID(fnc), probe,
                                            t1, s1, d1,
                                            t2, s2, d2);
      }
      internal static void pdFncData3( uint fnc, uint probe,
                                       uint t1, int s1, object d1,
                                       uint t2, int s2, object d2,
                                       uint t3, int s3, object d3)
      {
         IBM.Data.DB2.DB2Trace.PDData3(NMP_FNC_ID(fnc), probe,
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3);
      }
      internal static void pdFncData4(uint fnc, uint probe,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3,
                                      uint t4, int s4, object d4)
      {
         IBM.Data.DB2.DB2Trace.PDData4(NMP_FNC_ID(fnc), probe,
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3,
                                            t4, s4, d4 );
      }
      internal static void pdFncData5(uint fnc, uint probe,
                                      uint t1, int s1, object d1,
                                      uint t2, int s2, object d2,
                                      uint t3, int s3, object d3,
                                      uint t4, int s4, object d4,
                                      uint t5, int s5, object d5)
      {
         IBM.Data.DB2.DB2Trace.PDData5(NMP_FNC_ID(fnc), probe,
                                            t1, s1, d1,
                                            t2, s2, d2,
                                            t3, s3, d3,
                                            t4, s4, d4,
                                            t5, s5, d5);
      }

      /// <summary>
      /// Write a stack trace trace entry to the API trace data.
      /// </summary>
      internal static void pdFncStackTrace(uint fnc,uint probe)
      {
         // This uses the API ID, not the function ID, so its entries group with the pdApi* probes.
         IBM.Data.DB2.DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
      }


      /// <summary>
      /// Write a code trace entry to the API trace data.
      /// </summary>
      internal static void pdTraceCodePath(uint nbit)
      {
      }
   }
}
