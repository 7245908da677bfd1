using System;
using System.Data.SqlTypes;
using IBM.Data.DB2;


namespace IBM.Data.DB2Types
{
	/// <summary>
	/// DB2DateTime - Represents a date and time 
	/// </summary>
	public struct DB2DateTime : IComparable, INullable
	{
    
		//-----------------------------------------------------------
		// MEMBER VARIABLES
		//-----------------------------------------------------------
		internal static long[] tsPOW = new long[] { 1, 10, 100, 1000, 10000, 100000, 1000000, 10000000, 100000000, 1000000000, 10000000000, 100000000000, 1000000000000 };

		private string m_value;

		private DateTime m_dtvalue_;

		private bool m_notNull;

		private bool m_isTimeStamp;

		private bool m_is24hrFormat;
		private bool m_InvalidData;

		private int m_precision;
		private string m_fraction;
		private bool m_bWithTruncate;
		

		private DB2TimeUnit startTU;

		private DB2TimeUnit endTU;

		//-----------------------------------------------------------
		// FIELDS
		//-----------------------------------------------------------
		/// <summary>
		/// A value indicating a null DB2DateTime
		/// </summary>
		public static readonly DB2DateTime Null = new DB2DateTime();

		/// <summary>
		/// A value indicating the maximum value of DB2DateTime
		/// </summary>
		public static readonly DB2DateTime MaxValue = new DB2DateTime(9999, 12, 31, 23, 59, 59, 99999, DB2TimeUnit.Fraction5);

		/// <summary>
		/// A value indicating the minimum value of DB2DateTime
		/// </summary>
		public static readonly DB2DateTime MinValue = new DB2DateTime(1, 1, 1, 0, 0, 0, (long)0, 12);
		
		// -----------------------------------------------------------
		// STATIC METHODS
		//------------------------------------------------------------
		/// <summary>
		/// Parse a string that contains yyyy-mm-dd hh:mm:ss.ffffff into the equivalent DB2DateTime Structure
		/// </summary>
		/// <param name="szTimestamp">The date time string that needs to be parsed</param>
		/// <param name="precision">The precision used in the timestamp string - only used when the string did not come from a direct cast</param>
		/// <returns>An instance of DB2DateTime structure that has the equivalent value as the String</returns>
		public static DB2DateTime Parse(string szTimestamp, int precision)
		{
		  pdApiEntry2(0x06EC, PD_TYPE_STRING, 0, szTimestamp,
		  PD_TYPE_SINT, 0, precision) ;
		  try
		  {
			
				if (szTimestamp == null) 
				{
					throw ADP.TraceException(new ArgumentNullException());
				}


				if ( precision < 0 || precision > 12)
				{
					throw ADP.TraceException(new ArgumentOutOfRangeException());
				}

				if (szTimestamp.Equals("Null")) 
				{
					return Null;
				}

				DateTime dtParse;
				// Only precisions up to 7 take the DateTime.TryParse shortcut, because DateTime
				// holds at most seven fractional digits (100 ns ticks). Higher precisions always
				// go through the manual split below so that no digits are lost.
				if (precision <= 7 && DateTime.TryParse(szTimestamp, out dtParse))
				{
					return new DB2DateTime(dtParse, precision);
				}

				int year = 0, month = 0, day = 0, hour = 0, min = 0, second = 0;
				long fraction = 0;

				int nxtIndex = 0;
				int index = 0;
				int pos = 0;
				int len = szTimestamp.Length;
				// This splits "yyyy-mm-dd-hh.mm.ss.ffffff" into fields. The first three fields end
				// at '-' and the rest end at '.'. For example, "2005-08-12-10.30.45.123456" gives
				// year 2005, month 8, day 12, hour 10, minute 30, second 45 and fraction text
				// "123456".
				while (index != -1)
				{
					// pos is the 1-based number of the field being read. It chooses the separator
					// here and the target field in the switches below.
					pos++;
					
					if (pos <= 3)
						index = szTimestamp.IndexOf ('-', nxtIndex) ;
					else
						index = szTimestamp.IndexOf ('.', nxtIndex);

					if (index != -1) 
					{
						if (len == index)
						{ //date time string has ended eg. "2005-8-12 "	
							throw ADP.TraceException(new DB2FormatException());
						}

						String sSubString = szTimestamp.Substring(nxtIndex, index - nxtIndex);
						// The next search starts just past the separator that was found, so each
						// field is read only once.
						nxtIndex = index+1; // position nxtIndex on the next element

						// Convert the substring to an int
						long temp = 0;
						// Any field that is not numeric, including an empty one such as the one
						// from "2005--12", becomes a DB2FormatException.
						if (!long.TryParse(sSubString, out temp))
						{
							throw ADP.TraceException(new DB2FormatException());
						}
						
						// A separator found after the seconds field means there are too many
						// fields, so the default case rejects it.
						switch (pos)
						{
							case 1: // year just seen
								year = (int) temp;
								break;
							case 2: // month just seen
								month = (int) temp;
								break;
							case 3: // day just seen
								day = (int) temp;
								break;
							case 4: // hour just seen
								hour = (int) temp;
								break;
							case 5: // minute just seen
								min = (int) temp;
								break;
							case 6: // second just seen
								second = (int) temp;
								break;
							default:
								throw ADP.TraceException(new DB2FormatException());
						}
					}
					else 
					{ // index == -1 meaning no more "-" or "." were found.
						// Get the substring to the end of the string and we're done
						String sSubString = szTimestamp.Substring(nxtIndex, len - nxtIndex);

						// Convert the substring to an int
						long temp = 0;
						if (!long.TryParse(sSubString, out temp)) 
						{
							throw ADP.TraceException(new DB2FormatException());
						}

						switch (pos)
						{
							case 6: // seconds just seen
								second = (int) temp;
								break;
							case 7: // fraction just seen
								int len1 = sSubString.Length;
								// Extra fraction digits are cut off, not rounded. For example,
								// precision 3 with "123456" keeps "123".
								if (len1 > precision)
									sSubString = sSubString.Substring(0, precision);
				
								if (!long.TryParse(sSubString, out temp)) 
								{
									// With precision 0 the fraction text is cut to "", which
									// cannot parse. That case becomes a fraction of 0 instead of
									// an error.
									if (precision == 0) 
										temp = 0;
									else
										throw ADP.TraceException(new DB2FormatException());
								}
				
								// Short fractions are scaled up to the requested precision. For
								// example, precision 9 with "123456" (6 digits) gives 123456 *
								// 10^3 = 123456000.
								if (len1 < precision) 
								{
									int x = precision - len1;
									temp *= tsPOW[x];
								}
								fraction = temp;
								break;
								
							default:
								// If the string ends before the seconds field, fewer than six
								// fields were seen, and this is rejected.
								throw ADP.TraceException(new DB2FormatException());
						}
					}
				}

				DB2DateTime dateTime;
				try
				{
					// bTException is true, so an impossible date such as Feb 30 throws here
					// instead of producing an invalid-data value. The catch then reports every
					// range or calendar failure as a DB2FormatException.
					dateTime = new  DB2DateTime(year,month,day,hour,min,second,fraction,precision,true,false);
				}
				catch
				{
					throw ADP.TraceException(new DB2FormatException());
				}
				return dateTime;
			  }
		  finally
		  {   
			  // This runs in finally so the exit trace record is written even when parsing throws.
			  pdApiExit(0x06EC);
		  }
		}
        
		/// <summary>
		/// Parse a String containing date and time and return a DB2DateTime structure
		/// </summary>
		/// <param name="szTimestamp">The date time string that needs to be parsed</param>
		/// <returns>An instance of DB2DateTime structure that has the equivalent value as the String</returns>
		/// <remarks>The string must be in the form yyyy-mm-dd hh:mm:ss.ffffff</remarks>
		public static DB2DateTime Parse( string szTimestamp )
		{
			return Parse(szTimestamp, 6);
		}


		/// <summary>
		/// Constructor that creates a DB2DateTime structure with the specified year, month, day, hour, minute, second and microsecond values
		/// </summary>
		/// <param name="year">An integer that indicates the Year</param>
		/// <param name="month">An integer that indicates the Month</param>
		/// <param name="day">An integer that indicates the Day</param>
		/// <param name="hour">An integer that indicates the Hour</param>
		/// <param name="minute">An integer that indicates the Minute</param>
		/// <param name="second">An integer that indicates the Second</param>
		/// <param name="microsecond">An integer that indicates the MicroSecond</param>
		public DB2DateTime(int year, int month, int day, int hour, int minute, int second, int microsecond)
		{
			// The microsecond value is taken as a precision-6 fraction, so it must have at most
			// six digits (0..999999).
			this = new DB2DateTime(year, month, day, hour, minute, second, (long)microsecond, 6, true,false);
		}

		/// <summary>
		/// Constructor that is used to create a DB2DateTime object with the specified Date, time, fraction and precision parameters
		/// </summary>
		/// <param name="year">An integer that indicates the Year</param>
		/// <param name="month">An integer that indicates the Month</param>
		/// <param name="day">An integer that indicates the Day</param>
		/// <param name="hour">An integer that indicates the Hour</param>
		/// <param name="minute">An integer that indicates the Minute</param>
		/// <param name="second">An integer that indicates the Second</param>
		/// <param name="fraction">A long that indicates the Fraction</param>
		/// <param name="precision">An integer that need to be change to long number</param>
		/// <param name="bTException">A boolean that sepcfied true if to throw exception</param>
		/// <param name="WithTruncate">A boolean that specfied true if to enable truncate</param>
		internal DB2DateTime (int year, int month, int day,
			int hour, int minute, int second, long fraction, int precision, bool bTException, bool WithTruncate)
		{
			if (year < 1 || year > 9999)
			{
				// These are only field range checks. Whether the day exists in the month is left
				// to the DateTime constructor below.
				throw new ArgumentOutOfRangeException();
			}

			if (month < 1 || month > 12)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (day < 1 || day > 31)
			{
				throw new ArgumentOutOfRangeException();
			}

			// Hour 24 passes this check. It is accepted as a valid value only as 24:00:00 with a
			// zero fraction. Any other 24-hour time fails later in the DateTime constructor.
			if (hour < 0 || hour > 24)
			{
				throw new ArgumentOutOfRangeException();
			}
		
			if (minute < 0 || minute > 59)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (second <0 || second > 59)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (fraction < 0 || fraction > 999999999999)
			{
				throw new ArgumentOutOfRangeException();
			}

			if (precision < 0 || precision > 12)
			{
				throw new ArgumentOutOfRangeException();
			}

			// The fraction must fit in the given number of digits. For example, precision 6
			// rejects 1234567. With precision 0 this check is skipped.
			if (precision > 0 && fraction.ToString().Length > precision)
				throw new ArgumentOutOfRangeException();

			startTU = DB2TimeUnit.Year;
			endTU = DB2TimeUnit.Fraction5;
			m_precision = precision;
			m_fraction = "0";
			m_InvalidData = false;
			m_isTimeStamp = true;
			m_notNull = true;
			m_bWithTruncate = WithTruncate;

			// "D" plus the precision pads the fraction with zeros to exactly that many digits. For
			// example, precision 6 and fraction 42 give "000042".
			string sFormat1 = "D" + precision.ToString() ;
			// Check for 24 hour format due to yyyy-mm-dd-24:00:00.00000 and create
			// the output certain way
			
			if ((hour == 24) && (minute == 0) && (second == 0) && (fraction == 0))
			{
				m_is24hrFormat = true;
				// Of the form yyyy-mm-dd-24:00:00.00000
				string sFormat = "{0:D4}-{1:D2}-{2:D2}-{3:D2}.{4:D2}.{5:D2}.{6:D"+precision.ToString()+"}";
				// The preset text is what ToString returns for this form, because ToString only
				// builds text when m_value is null.
				m_value = String.Format(sFormat,year,month,day,hour,minute,second,fraction);

				// DTValue is initialized to hour = 00:00:00 which is different from specified value, therefore override
				m_dtvalue_ = new DateTime(year,month,day);
				
				m_fraction = (precision == 0 ? "0" : precision.ToString(sFormat1));
			}
			else // Do not of form yyyy-mm-dd-24:00:00.00000, Need to do some validation check
			{
				m_is24hrFormat = false;
				
				try
				{
					// This is where calendar errors such as Feb 30 or a non-midnight hour 24
					// surface.
					m_dtvalue_ = new DateTime(year,month,day,hour,minute,second);
				}
				catch (Exception e)
				{
					// When bTException is false, the value is built as invalid instead of
					// throwing. Any later read through m_dtvalue then throws DB2FormatException.
					if (bTException == true)
						throw e;
					else
					{
						m_dtvalue_ = System.DateTime.MaxValue;
						m_InvalidData = true;
						m_value = null;
						m_fraction = "0";
						m_precision = 0;
						m_bWithTruncate = false;
						return;
					}
				}
				int lTicks = 0;
				// The fraction is converted to 100 ns ticks, which have 7 digits. For example,
				// precision 9 and fraction 123456789 give 123456789 / 100 = 1234567 ticks, and
				// digits past the seventh are dropped. Precision 3 and fraction 123 give 123 *
				// 10^4 = 1230000 ticks.
				if (precision > 7)
				{ //fraction has to be scaled down
					int x = precision - 7;
					lTicks = (int) (fraction / tsPOW[x]);
				}
				else
				{ //fraction has to be scaled up
					int x = 7 - precision;
					lTicks = (int) (fraction * tsPOW[x]);
				}
				m_fraction = fraction.ToString(sFormat1);
				m_dtvalue_ = m_dtvalue_.AddTicks(lTicks);
				// m_value is cleared so ToString builds the text from the DateTime when it is
				// needed.
				m_value = null;
			}
		}

		/// <summary>
		/// Constructor used to create DB2DateTime with the maximum precision
		/// </summary>
		/// <param name="year">An integer that indicates the Year</param>
		/// <param name="month">An integer that indicates the Month</param>
		/// <param name="day">An integer that indicates the Day</param>
		/// <param name="hour">An integer that indicates the Hour</param>
		/// <param name="minute">An integer that indicates the Minute</param>
		/// <param name="second">An integer that indicates the Second</param>
		/// <param name="picosecond">A long datatype to indicate the picosecond</param>
		public DB2DateTime(int year, int month, int day, int hour, int minute, int second, long picosecond)
		{
			// Precision 12 makes the picosecond value the fraction itself, so any value from 0 to
			// 999999999999 fits. bTException is false, so an impossible date gives an invalid-data
			// value instead of an exception.
			this = new DB2DateTime(year, month, day, hour, minute, second, 
				picosecond,12,false,false);
		}


		/// <summary>
		/// Constructor used to create DB2DateTime with specified year,month,day,hour,minute,seconds and precision
		/// </summary>
		/// <param name="year">An integer that indicates the Year</param>
		/// <param name="month">An integer that indicates the Month</param>
		/// <param name="day">An integer that indicates the Day</param>
		/// <param name="hour">An integer that indicates the Hour</param>
		/// <param name="minute">An integer that indicates the Minute</param>
		/// <param name="second">An integer that indicates the Second</param>
		/// <param name="picosecond">A long datatype to indicate the picosecond</param>
		/// <param name="precision">An integer that need to be change to long number</param>
		public DB2DateTime(int year, int month, int day, int hour, int minute, int second, long picosecond, int precision)
		{
			// The picosecond value must be in 0..999999999999 and must have nothing below the
			// requested precision. For example, precision 6 with 123456000000 gives fraction
			// 123456, but 123456000500 is rejected.
			if (!((picosecond < 0 || picosecond > 999999999999)))
			{
				if(picosecond %tsPOW[(12-precision)] == 0)
				{
					long fraction = (long)(picosecond/tsPOW[(12-precision)]);
					this = new DB2DateTime(year,month,day,hour,minute,second,fraction,precision ,false,false);
				}
				else
				{
					throw new ArgumentOutOfRangeException();
				}

			}
			else
			{
				throw new ArgumentOutOfRangeException();
			}
		}

		/// <summary>
		/// Constructor is used to create a DB2DateTime object with a .NET DateTime value
		/// </summary>
		/// <param name="dtvalue">A DateTime value to be used to set the value of this instance</param>
 		public DB2DateTime(DateTime dtvalue) : this(dtvalue, 6)
		{
		}

		/// <summary>
		/// This constructor takes a DateTime structure
		/// </summary>
		/// <param name="dtvalue">A DateTime parameter representing the date and time</param>
		/// <param name="precision">An integer indicating the precision value needed</param>
		public DB2DateTime( DateTime dtvalue, int precision)
		{
			pdApiEntry2( 0x06ED, PD_TYPE_STRING, 0, dtvalue,
				PD_TYPE_SINT, 0, precision );
			if (precision < 0 || precision > 12) 
				throw new ArgumentOutOfRangeException();

			startTU = DB2TimeUnit.Year ;
			endTU = DB2TimeUnit.Fraction5 ;
			m_InvalidData = false;
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_dtvalue_  =  dtvalue;
			m_value = null;
			m_notNull = true;
			m_precision = precision;
			m_fraction = "";
			m_bWithTruncate = false;
				
			// Keep only the y/m/d and hr/minute/sec
			DateTime temp = new DateTime(dtvalue.Year, dtvalue.Month, dtvalue.Day, dtvalue.Hour, dtvalue.Minute, dtvalue.Second);

			//Get the ticks from incoming DateTime
			long defTicks = dtvalue.Ticks % tsPOW[7];
			long temp_fract = defTicks;

				// For precisions above 7, the fraction is padded with zeros. For example, 1234567
				// ticks at precision 9 gives fraction 123456700.
				if (precision >= 7)
				{
					temp_fract *= tsPOW[precision-7];
				}
				else if (precision < 7)
				{
					// Below precision 7, the ticks beyond the precision are removed from both the
					// stored DateTime and the fraction. For example, at precision 3, 1234567 ticks
					// loses 4567, keeping 1230000 ticks and fraction 123.
					long lTemp = defTicks % tsPOW[7-precision];
					defTicks -= lTemp;
					temp_fract /= tsPOW[7-precision];
				}
			// This goes through the m_dtvalue setter. The setter has no invalid-data check, so it
			// is safe to call during construction.
			m_dtvalue = temp.AddTicks(defTicks);
			m_fraction = temp_fract.ToString("D"+precision.ToString());
			pdApiExit1(0x06ED, 0, PD_TYPE_STRING, 0, m_value);
		}

		[System.Security.SecuritySafeCritical]  
		internal unsafe DB2DateTime( byte* pInputBuffer, DateTime dtvalue, bool timestamp)
		{
			startTU = DB2TimeUnit.Year ;
			endTU = DB2TimeUnit.Fraction5 ;
			m_InvalidData = false;
			m_isTimeStamp = timestamp;
			m_is24hrFormat = false;
			m_dtvalue_  =  dtvalue;
			m_value = null;
			m_precision = 6;
			m_fraction = "0";
			m_bWithTruncate = false;
			// For timestamps, the buffer must have at least 26 bytes, because digits are read at
			// offsets 23, 24 and 25.
			if (timestamp)
			{
				long temp1 = (long)((pInputBuffer[23] - '0') * 10000);
		       
				temp1 += (long)((pInputBuffer[23 + 1] - '0') * 1000);
		        
				temp1 += (long)((pInputBuffer[23 + 2] - '0') * 100);

				m_dtvalue_ = m_dtvalue_.AddTicks(temp1);

				string sFormat = "D6";
				m_fraction = temp1.ToString(sFormat);
			}
			// This is set last, after all other fields, so the struct counts as non-null only once
			// it is fully built.
			m_notNull = true;
		}


		/// <summary>
		/// This reads through m_dtvalue, so it throws DB2FormatException for invalid data. Unlike
		/// Value, it has no null, 24-hour or truncation checks.
		/// </summary>
		internal DateTime InternalDateTime
		{
			get 
			{
				return m_dtvalue;
			}
		}

		/// <summary>
		/// The Value Property returns the .NET DateTime representation of the DB2DateTime structure
		/// </summary>
		public DateTime Value
		{
			get 
			{
			  pdApiEntry(0x06F0);
				// Each rejection writes its own return code in the exit trace before throwing: -1
				// for null, -2 for the 24-hour form, -3 for truncation.
				if (m_notNull == false)
				{
					pdApiExitRC(0x06F0, -1);
					throw ADP.TraceException(new DB2NullValueException());
				}

				if (m_is24hrFormat == true)
				{
					pdApiExitRC(0x06F0, -2);
					throw ADP.TraceException(new InvalidCastException());
				}

				// Above precision 7, fraction digits past the seventh cannot be held in a
				// DateTime. If any of them is non-zero, conversion fails unless truncation was
				// allowed. For example, precision 9 with fraction "123456780" fails because the
				// tail "80" is non-zero.
				if ((7 < m_precision) &&
					(Int32.Parse(m_fraction.Substring(7, m_fraction.Length - 7)) != 0) && (m_bWithTruncate == false))
				{
					pdApiExitRC(0x06F0, -3);
					throw ADP.TraceException(new DB2TruncateException());
				}
				
				DateTime dtRet = m_dtvalue;
				pdApiExit1(0x06F0, 0, PD_TYPE_STRING, 
					0, dtRet ) ;
				return dtRet;
			}
		}

		internal bool Is24hrFormat
		{
			get
			{
				return m_is24hrFormat;
			}
		}

		/// <summary>
		/// A boolean property that returns true if the value is Null
		/// </summary>
		public bool IsNull
		{
			get
			{
			  pdApiEntry(0x06F1);
			  pdApiExit1(0x06F1, 0, PD_TYPE_BOOL, 0, !m_notNull ) ;
			  return (!m_notNull);
			}
		}
 

		internal string Fraction
		{
			get
			{
				return m_fraction;
			}
		} 

		/// <summary>
		/// Get the precision in this instance
		/// </summary>
		public int Precision
		{
			get 
			{ 
			  pdApiEntry(0x06F2);
			  pdApiExit1(0x06F2, 0, PD_TYPE_SINT, 0, m_precision ) ;
			  return m_precision;
			}
		}
		

		/// <summary>
		/// Every reader of the date goes through this getter, so an instance built with invalid
		/// data throws on any use. Constructors write m_dtvalue_ directly so that they never hit
		/// this check.
		/// </summary>
		private DateTime m_dtvalue
		{
			get 
			{
				if ( m_InvalidData==true )
					throw ADP.TraceException(new DB2FormatException());

				return m_dtvalue_;
			}

			set 
			{
				m_dtvalue_ = value;
			}
		}
		
		///<summary>
		/// Explicit cast from DB2DateTime to DateTime
		/// </summary>
		/// 
		/// <param name="source">The DB2DateTime to be cast</param>
		/// <returns>
		///	A new DateTime struct that represents the same date and time value as the DB2DateTime
		/// </returns> 
		/// <remarks>Explicit cast means the DB2DateTime must be cast to a DateTime using (DateTime)db2dt</remarks>
		public static explicit operator DateTime(DB2DateTime source)
		{
			pdApiEntry1(0x06F3, PD_TYPE_STRING, 0,(Object)source);
			// This goes through Value, so it throws for null, for the 24-hour form and for
			// non-zero digits past the seventh.
			DateTime temp = source.Value;
			pdApiExit1(0x06F3, 0, PD_TYPE_STRING, 0,temp);
			return temp;
		}

		///<summary>
		/// Implicit cast from DateTime to DB2DateTime
		/// </summary>
		///
		/// <param name="source">The DateTime to be cast</param>
		/// <returns>
		///	A new DB2DateTime struct that represents the same date and time value as the DateTime
		/// </returns>
		/// <remarks>Implicit cast means the DateTime will be cast to a DB2DateTime automatically</remarks> 
		public static implicit operator DB2DateTime(DateTime source)
		{  
			pdApiEntry1(0x06F4, PD_TYPE_STRING, 0,(Object)source);
			// This uses precision 6, so sub-microsecond ticks of the source are dropped.
			DB2DateTime temp = new DB2DateTime(source);
			pdApiExit1(0x06F4, 0, PD_TYPE_STRING, 0,temp);
			return temp;
		}



		///<summary>
		/// Implicit cast from DB2DateTime to DB2TimeStamp
		/// </summary>
		///
		/// <param name="source">The DB2DateTime to be cast</param>
		/// <returns>
		///	A new DB2TimeStamp struct that represents the same date and time value as the DB2DateTime
		/// </returns>
		/// <remarks>Implicit cast means the DB2DateTime will be cast to a DB2TimeStamp automatically</remarks> 
		public static implicit operator DB2TimeStamp(DB2DateTime source)
		{
			pdApiEntry1(0x06F5, PD_TYPE_STRING, 0,(Object)source);
			DB2TimeStamp temp = DB2TimeStamp.Null;
			// Null maps to Null. Otherwise Value is used, and its conversion checks apply.
			if (source.IsNull == false) 
			{
				temp = new DB2TimeStamp(source.Value);
			}
			pdApiExit1(0x06F5, 0, PD_TYPE_STRING, 0,temp);
			return temp;
		}
      
		///<summary>
		/// Implicit cast from DB2TimeStamp to DB2DateTime
		/// </summary>
		///
		/// <param name="source">The DB2TimeStamp to be cast</param>
		/// <returns>
		///	A new DB2DateTime struct that represents the same date and time value as the DB2TimeStamp
		/// </returns>
		/// <remarks>Implicit cast means the DB2TimeStamp will be cast to a DB2DateTime automatically</remarks> 
		public static implicit operator DB2DateTime(DB2TimeStamp source)
		{
			pdApiEntry1(0x06F6, PD_TYPE_STRING, 0,(Object)source);
			DB2DateTime temp = DB2DateTime.Null ;
			if (source.IsNull == false) 
			{
				// This rebuilds from source.Value at precision 6, so any finer fraction in the
				// source is dropped.
				temp = new DB2DateTime(source.Value);
			}
			pdApiExit1(0x06F6, 0, PD_TYPE_STRING, 0,temp);
			return temp;
		}

		/// <summary>
		/// Returns the string representation of the DB2DateTime in the form yyyy-mm-dd hh:mm:ss.fffff
		/// </summary>
		/// <returns>The Value of this instance of DB2DateTime as a string in the form yyyy-mm-dd hh:mm:ss.fffff</returns>
		public override string ToString()
		{
			pdApiEntry(0x06F7);
			string sRet = null;
			if (this.m_notNull == false) 
			{
				sRet = "Null";
			}
			else  
			{
				// The built text is cached in m_value. It always shows five fractional digits,
				// whatever the precision.
				if (m_value == null)
					m_value = m_dtvalue.ToString("yyyy-MM-dd HH:mm:ss.fffff");
				sRet = m_value;
			}
			pdApiExit1(0x06F7, 0, PD_TYPE_STRING, 0,sRet);
			return sRet;
		}

		// -----------------------------------------------------------
		// CONSTRUCTORS
		//------------------------------------------------------------
		/// <summary>
		/// Constructs a DB2DateTime from the given number of ticks. 
		/// </summary>
		/// <param name="ticks">The number of 100 nanoseconds that is passed in</param>
		public DB2DateTime(long ticks)
		{
			m_InvalidData = false;
			DateTime dt = new DateTime(ticks);
			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_dtvalue_  =  dt;
			m_value = null;
			m_notNull = true;
			startTU = DB2TimeUnit.Year;
			endTU = DB2TimeUnit.Fraction5;
			m_precision = 6;
			// The tick, unit and Parse-shortcut paths set m_fraction to null or leave it without a
			// fraction string. Code reading Fraction must allow for that.
			m_fraction = null;
			m_bWithTruncate = false;
		}


		/// <summary>
		/// Constructs a DB2DateTime structure that has a single unit
		/// </summary>
		/// <param name="numUnits">number that corresponds to the TimeUnit</param>
		/// <param name="unit">the unit of the numUnit parameter</param>
		public DB2DateTime(int numUnits, DB2TimeUnit unit) 
		{
			m_InvalidData = false;
			startTU = endTU = unit;
			// Any fraction unit makes the value cover only the fraction. Plain Fraction is widened
			// to end at Fraction3.
			if (unit >= DB2TimeUnit.Fraction )
			{
				startTU = DB2TimeUnit.Fraction;
				if (unit == DB2TimeUnit.Fraction)
				{
					endTU = DB2TimeUnit.Fraction3;
				}
			}

			// This checks the start and end units against the full Year..Fraction5 span before any
			// date is built.
			DB2DateTimeQualifier.Validate(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, startTU, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;

			// The single number fills the one field between startTU and endTU. The other fields
			// take CreateDateTime's defaults.
			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		/// <summary>
		/// Constructs a DB2DateTime structure that has two units
		/// </summary>
		/// <param name="numUnits1">number that corresponds to the first TimeUnit</param>
		/// <param name="numUnits2">number that corresponds to the second TimeUnit</param>
		/// <param name="end">the unit of the ending TimeUnit</param>
		public DB2DateTime(int numUnits1, int numUnits2, DB2TimeUnit end) 
		{
			m_InvalidData = false;
			endTU = end;
			// Plain Fraction is treated as Fraction3, both for unit validation and for the tick
			// scaling in CalculateTicks.
			if (end == DB2TimeUnit.Fraction)
			{
				endTU = DB2TimeUnit.Fraction3;
			}
            // The start unit is derived from the end unit and the count of values. The values fill
            // consecutive fields ending at endTU.
            startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 2, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;

			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits1, numUnits2});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}


		/// <summary>
		/// Constructs a DB2DateTime structure that has three units
		/// </summary>
		/// <param name="numUnits1">number that corresponds to the first TimeUnit</param>
		/// <param name="numUnits2">number that corresponds to the second TimeUnit</param>
		/// <param name="numUnits3">number that corresponds to the third TimeUnit</param>
		/// <param name="end">the unit of the ending TimeUnit</param>
		public DB2DateTime(int numUnits1, int numUnits2, int numUnits3, DB2TimeUnit end)
		{
			m_InvalidData = false;
			endTU = end;
			if (end == DB2TimeUnit.Fraction)
			{
				endTU = DB2TimeUnit.Fraction3;
			}
			startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 3, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;

			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits1, numUnits2, numUnits3});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		/// <summary>
		/// Constructs a DB2DateTime structure that has four units
		/// </summary>
		/// <param name="numUnits1">number that corresponds to the first TimeUnit</param>
		/// <param name="numUnits2">number that corresponds to the second TimeUnit</param>
		/// <param name="numUnits3">number that corresponds to the third TimeUnit</param>
		/// <param name="numUnits4">number that corresponds to the fourth TimeUnit</param>
		/// <param name="end">the unit of the ending TimeUnit</param>
		public DB2DateTime(int numUnits1, int numUnits2, int numUnits3, int numUnits4, DB2TimeUnit end)
		{
			m_InvalidData = false;
			endTU = end;
			if (end == DB2TimeUnit.Fraction)
			{
				endTU = DB2TimeUnit.Fraction3;
			}
            startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 4, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			// Null should be false
			m_notNull = true;

			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits1, numUnits2, numUnits3, numUnits4});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		/// <summary>
		/// Constructs a DB2DateTime structure that has five units
		/// </summary>
		/// <param name="numUnits1">number that corresponds to the first TimeUnit</param>
		/// <param name="numUnits2">number that corresponds to the second TimeUnit</param>
		/// <param name="numUnits3">number that corresponds to the third TimeUnit</param>
		/// <param name="numUnits4">number that corresponds to the fourth TimeUnit</param>
		/// <param name="numUnits5">number that corresponds to the fifth TimeUnit</param>
		/// <param name="end">the unit of the ending TimeUnit</param>
		public DB2DateTime(int numUnits1, int numUnits2, int numUnits3, int numUnits4, int numUnits5, DB2TimeUnit end)
		{
			m_InvalidData = false;
			endTU = end;
			if (end == DB2TimeUnit.Fraction)
			{
				endTU = DB2TimeUnit.Fraction3;
			}
            startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 5, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;

			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits1, numUnits2, numUnits3, numUnits4, numUnits5});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		/// <summary>
		/// Constructs a DB2DateTime structure that has six units
		/// </summary>
		/// <param name="numUnits1">number that corresponds to the first TimeUnit</param>
		/// <param name="numUnits2">number that corresponds to the second TimeUnit</param>
		/// <param name="numUnits3">number that corresponds to the third TimeUnit</param>
		/// <param name="numUnits4">number that corresponds to the fourth TimeUnit</param>
		/// <param name="numUnits5">number that corresponds to the fifth TimeUnit</param>
		/// <param name="numUnits6">number that corresponds to the sixth TimeUnit</param>
		/// <param name="end">the unit of the ending TimeUnit</param>
		public DB2DateTime(int numUnits1, int numUnits2, int numUnits3, int numUnits4, int numUnits5, int numUnits6, DB2TimeUnit end)
		{ 
			m_InvalidData = false;
			endTU = end;
			if (end == DB2TimeUnit.Fraction)
			{
				endTU = DB2TimeUnit.Fraction3;
			}
            startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 6, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;

			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits1, numUnits2, numUnits3, numUnits4, numUnits5, numUnits6});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		/// <summary>
		/// Constructs a DB2DateTime structure that has seven units
		/// </summary>
		/// <param name="numUnits1">number that corresponds to the first TimeUnit</param>
		/// <param name="numUnits2">number that corresponds to the second TimeUnit</param>
		/// <param name="numUnits3">number that corresponds to the third TimeUnit</param>
		/// <param name="numUnits4">number that corresponds to the fourth TimeUnit</param>
		/// <param name="numUnits5">number that corresponds to the fifth TimeUnit</param>
		/// <param name="numUnits6">number that corresponds to the sixth TimeUnit</param>
		/// <param name="numUnits7">number that corresponds to the seventh TimeUnit</param>
		/// <param name="end">the unit of the ending TimeUnit</param>
		public DB2DateTime(int numUnits1, int numUnits2, int numUnits3, int numUnits4, int numUnits5, int numUnits6, int numUnits7, DB2TimeUnit end)
		{
			m_InvalidData = false;
			endTU = end;
			if (end == DB2TimeUnit.Fraction)
			{
				endTU = DB2TimeUnit.Fraction3;
			}
            startTU = DB2DateTimeQualifier.ValidateEndTUDetermineStartTU(DB2TimeUnit.Year, DB2TimeUnit.Fraction5, 7, endTU);

			m_isTimeStamp = true;
			m_is24hrFormat = false;
			m_value = null;
			m_notNull = true;

			m_dtvalue_  = CreateDateTime(startTU, endTU, new object[] {numUnits1, numUnits2, numUnits3, numUnits4, numUnits5, numUnits6, numUnits7});
			m_precision = 6;
			m_fraction = null;
			m_bWithTruncate = false;
		}

		// -----------------------------------------------------------
		// PROPERTIES
		//------------------------------------------------------------

		/// <summary>
		/// Gets the date in this instance with time set to midnight
		/// </summary>
		public DB2DateTime Date
		{
			get{
				if (!m_notNull) throw new System.InvalidOperationException ();
				// This builds a value whose units end at Day, so only the date fields are set.
				return new DB2DateTime (m_dtvalue.Year, 
										m_dtvalue.Month, 
										m_dtvalue.Day,
										DB2TimeUnit.Day);
			}
		}
		

		/// <summary>
		/// Gets the day of the month in this instance
		/// </summary>
		public int Day
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Day;
			}
		}


		/// <summary>
		/// Gets the end time unit of this instance
		/// </summary>
		public DB2TimeUnit EndTimeUnit
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return endTU;
			}
		}


		/// <summary>
		/// Gets the hour component of the time in this instance
		/// </summary>
		public int Hour
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Hour;
			}
		}
		
		
		/// <summary>
		/// Gets the millisecond component of the time in this instance
		/// </summary>
		public int Millisecond
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Millisecond;
			}
		}
			

		/// <summary>
		/// Gets the minutes component of the time in this instance
		/// </summary>
		public int Minute
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Minute;
			}
		}
		

		/// <summary>
		/// Gets the month component of the date in this instance
		/// </summary>
		public int Month
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Month;
			}
		}
		
		/// <summary>
		/// Returns a value whose time and date are set to the current Year/Month/Day and Hour/Minute/Second
		/// </summary>
		public static DB2DateTime Now
		{
			get
			{
				return new DB2DateTime(System.DateTime.Now);
			}
		}


		/// <summary>
		/// Gets the seconds component of the time in this instance
		/// </summary>
		public int Second
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Second;
			}
		}


		/// <summary>
		/// Gets the start time unit of this instance
		/// </summary>
		public DB2TimeUnit StartTimeUnit
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return startTU;
			}
		}


		/// <summary>
		/// Gets the number of ticks that represents the date and time of this instance
		/// </summary>
		public long Ticks
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException();
				return m_dtvalue.Ticks;
			}
		}


		/// <summary>
		/// Gets the current date defined Year/Month/Day with hours and minutes equal to zero.
		/// </summary>
		public static DB2DateTime Today
		{
			get
			{
				DateTime dt = System.DateTime.Today;
				// This uses DateTime.Today and keeps only year, month and day, through the
				// three-unit constructor ending at Day.
				return new DB2DateTime(dt.Year, dt.Month, dt.Day, DB2TimeUnit.Day);
			}
		}
		
		/// <summary>
		/// Gets the year component of the date in this instance
		/// </summary>
		public int Year
		{
			get
			{
				if (!m_notNull) throw new System.InvalidOperationException ();
				return m_dtvalue.Year;
			}
		}


		// -----------------------------------------------------------
		// PUBLIC METHODS
		//------------------------------------------------------------

		/// <summary>
		/// Returns a new DB2DateTime structure that adds the given number of days to the value of this instance.
		/// </summary>
		/// <param name="days">A number of whole and fractional days. The days parameter can be negative.</param>
		/// <returns>A new DB2DateTime structure that represents the value of this instance plus the value of days</returns>
		public DB2DateTime AddDays(double days)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			// Every Add method returns a value at precision 6 from the plain DateTime result. Any
			// finer precision, the 24-hour form and the unit range of this instance are not
			// carried over.
			return new DB2DateTime(m_dtvalue.AddDays(days));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that  adds the specified number of hours to this instance
		/// </summary>
		/// <param name="hours">A number of whole and fractional hours. The hours parameter can be negative.</param>
		/// <returns>A new DB2DateTime structure that represents the value of this instance plus the value of hours</returns>
		public DB2DateTime AddHours(double hours)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();
		
			return new DB2DateTime(m_dtvalue.AddHours(hours));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that  adds the specified number of milliseconds to this instance
		/// </summary>
		/// <param name="milliseconds">A number of whole and fractional milliseconds. The milliseconds parameter can be negative.</param>
		/// <returns>A new DB2DateTime that represents the value of this instance plus the value of milliseconds</returns>
		public DB2DateTime AddMilliseconds(double milliseconds)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			return new DB2DateTime(m_dtvalue.AddMilliseconds(milliseconds));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that  adds the specified number of minutes to this instance
		/// </summary>
		/// <param name="minutes">A number of whole and fractional minutes. The minutes parameter can be negative.</param>
		/// <returns>A new DB2DateTime that represents the value of this instance plus the value of minutes</returns>
		public DB2DateTime AddMinutes(double minutes)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			return new DB2DateTime(m_dtvalue.AddMinutes(minutes));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that adds the specified number of months to the this instance
		/// </summary>
		/// <param name="months">A number of months. The months parameter can be negative.</param>
		/// <returns>A new DB2DateTime structure that represents the value of this instance plus the value of months</returns>
		public DB2DateTime AddMonths(int months)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			return new DB2DateTime(m_dtvalue.AddMonths(months));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that  adds the specified number of seconds to this instance
		/// </summary>
		/// <param name="seconds">A number of whole and fractional seconds. The seconds parameter can be negative.</param>
		/// <returns>A new DB2DateTime that represents the value of this instance plus the value of seconds</returns>
		public DB2DateTime AddSeconds(double seconds)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			return new DB2DateTime(m_dtvalue.AddSeconds(seconds));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that  adds the specified number of ticks to this instance
		/// </summary>
		/// <param name="ticks">A number of 100 nanosecond ticks. The ticks parameter can be negative</param>
		/// <returns> A new DB2DateTime structure representing the value of this instance plus the value of ticks</returns>
		public DB2DateTime AddTicks(long ticks)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			return new DB2DateTime(m_dtvalue.AddTicks(ticks));
		}


		/// <summary>
		/// Returns a new DB2DateTime structure that represents the date and time represented by this instance with Year value adjusted by the number of years specified in value
		/// </summary>
		/// <param name="years">A number of years. The years parameter can be negative.</param>
		/// <returns>A new DB2DateTime structure represents the date and time represented by this instance with Year value adjusted by the number of years specified in value</returns>
		public DB2DateTime AddYears(int years)
		{
			if (!m_notNull)	throw new System.InvalidOperationException();

			return new DB2DateTime(m_dtvalue.AddYears(years));
		}


		/// <summary>
		/// Compares two DB2DateTime structures
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime to compare</param>
		/// <param name="ifxDT2">The second DB2DateTime to compare</param>
		/// <returns>
		/// An system.Int32 object that is less than zero, zero, or greater than zero, indicating whether this instance 
		/// represents a time before, at the same as, or later than the valueparameter, respectively.
		/// </returns>
		public static int Compare (DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			return internalCompare(ifxDT1,ifxDT2);
		}


		/// <summary>
		/// Compares the value of this instance to a specified DB2DateTime value
		/// </summary>
		/// <param name="obj">A DB2DateTime value to compare</param>
		/// <returns>
		/// An system.Int32 object that is less than zero, zero, or greater than zero, indicating whether this instance represents a time before, 
		/// at the same as, or later than the valueparameter, respectively.
		/// </returns>
		public int CompareTo(Object obj)
		{
			// Only another DB2DateTime is accepted. A boxed DateTime or DB2TimeStamp raises
			// ArgumentException.
			if (obj.GetType() != typeof(DB2DateTime)) 
			{
				throw new System.ArgumentException();
			}
			else
			{
				return internalCompare(this,(DB2DateTime)obj);
			}
		}


		/// <summary>
		/// Returns the number of days in the specified month and year
		/// </summary>
		/// <param name="year">The year</param>
		/// <param name="month">The month (a number ranging from 1 to 12)</param>
		/// <returns>The number of days in month for the specified year</returns>
		public static int DaysInMonth (int year, int month)
		{
			return System.DateTime.DaysInMonth(year,month);
		}
       

		/// <summary>
		/// Overridden. Determines whether the specified DB2DateTime has the same value as the current DB2DateTime
		/// </summary>
		/// <param name="obj">A DB2DateTime value to compare</param>
		/// <returns>true if the specified DB2DateTime has the same value as the current DB2DateTime; otherwise, false.</returns>
		public override bool Equals(object obj)
		{
			bool ret = false;;
			if (obj == null) 
			{
				ret = false;
			}
			else 
			{
				//Dereference the object to check its type
				if (obj.GetType() != typeof(DB2DateTime)) 
				{
					ret = false;
				}
				else 
				{
					// Now you know its a DB2 Datatype so you can just use equality to compare the values
					ret = (((DB2DateTime)this == (DB2DateTime)obj) ? true : false);

				}
			}
			return ret;
		}


		/// <summary>
		/// Determines whether the values of two specified DB2DateTime objects are equal
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime value to Compare</param>
		/// <param name="ifxDT2">The second DB2DateTime value to Compare</param>
		/// <returns>true if the value of ifxDT1 is equal to the value of ifxDT2; otherwise, false</returns>
		public static bool Equals(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 0)
				return false;
			return true;
		}


		/// <summary>
		/// Determines whether one specified DB2DateTime object is greater than another DB2DateTime object
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime value to compare</param>
		/// <param name="ifxDT2">The second DB2DateTime value to compare</param>
		/// <returns>True if ifxDT1 is greater than the value of ifxDT2; otherwise, false</returns>
		public static bool GreaterThan(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			// internalCompare returns exactly -1, 0 or 1, because DateTime.Compare does. This
			// check and the other relational ones depend on that.
			if (internalCompare(ifxDT1,ifxDT2) != 1)
				return false;
			return true;
		}


		/// <summary>
		/// Determines whether one specified DB2DateTime object is greater than or equal to another DB2DateTime object
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime value to compare</param>
		/// <param name="ifxDT2">The second DB2DateTime value to compare</param>
		/// <returns>True if ifxDT1 is greater than or equal to the value of ifxDT2; otherwise, false</returns>
		public static bool GreaterThanOrEqual(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != -1)
				return true;
			return false;
		}


		/// <summary>
		/// Determines whether one specified DB2DateTime object is less than another DB2DateTime object
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime value to compare</param>
		/// <param name="ifxDT2">The second DB2DateTime value to compare</param>
		/// <returns>True if ifxDT1 is less than the value of ifxDT2; otherwise, false</returns>
		public static bool LessThan(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != -1)
				return false;
			return true;
		}


		/// <summary>
		/// Determines whether one specified DB2DateTime object is less than or equal to another DB2DateTime object
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime value to compare</param>
		/// <param name="ifxDT2">The second DB2DateTime value to compare</param>
		/// <returns>True if ifxDT1 is less than or equal to the value of ifxDT2; otherwise, false</returns>
		public static bool LessThanOrEqual(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 1)
				return true;
			return false;
		}


		/// <summary>
		/// Determines whether the values of two specified DB2DateTime objects are not equal
		/// </summary>
		/// <param name="ifxDT1">The first DB2DateTime value to compare</param>
		/// <param name="ifxDT2">The second DB2DateTime value to compare</param>
		/// <returns>True if the value of ifxDT1 is not equal to the value of ifxDT2; otherwise, false</returns>
		public static bool NotEquals(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 0)
				return true;
			return false;
		}


		/// <summary>
		/// Overridden. Returns the hash code for this instance.
		/// </summary>
		/// <returns>A 32-bit unsigned integer that is the hash code for this instance.</returns>
		public override int GetHashCode()
		{
			// Ticks throws InvalidOperationException for Null, so a Null value cannot be hashed.
			return Ticks.GetHashCode();
		}


		/// <summary>
		/// Converts the value of the current DB2DateTime value to its equivalent string representation using the specified format
		/// </summary>
		/// <param name="format">A single format specifier indicating how to format the value of this DB2DateTime</param>
		/// <returns>A string representation value of the current DB2DateTime value as specified by format</returns>
		public string ToString (string format)
		{
			throw new System.InvalidOperationException();
		}
		 
		// OPERATORS
		///<summary>
		/// Compare if one DB2DateTime object is equal to another DB2DateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first DB2DateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second DB2DateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator ==(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 0)
				return false;
			return true;
		}


		///<summary>
		/// Compare if one DB2DateTime object is not equal to another DB2DateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first DB2DateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second DB2DateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is not equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator !=(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 0)
				return true;
			return false;
		}

		///<summary>
		/// Compare if one DB2DateTime object is greater than another DB2DateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first DB2DateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second DB2DateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is greater than ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator >(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 1)
				return false;
			return true;
		}


		///<summary>
		/// Compare if one DB2DateTime object is greater than or equal to another DB2DateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first DB2DateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second DB2DateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is greater than or equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator >=(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != -1)
				return true;
			return false;
		}


		///<summary>
		/// Compare if one DB2DateTime object is less than another DB2DateTime object
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first DB2DateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second DB2DateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is less than ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator <(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != -1)
				return false;
			return true;
		}


		///<summary>
		/// Compare if one DB2DateTime object is less than or equal to another DB2DateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first DB2DateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second DB2DateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is less than or equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator <=(DB2DateTime ifxDT1, DB2DateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 1)
				return true;
			return false;
		}


		/// <summary>
		/// Creates a DB2DateTime object from the number of units specified
		/// </summary>
		/// <param name="start">The start time unit</param>
		/// <param name="end">The end time unit</param>
		/// <param name="obj">
		/// An object[] that contains the list of values, and is probably created via a params keyword
		/// </param>
		/// <returns>A DateTime structure that contains the date and time specified in DB2DateTime</returns>
		internal static DateTime CreateDateTime(DB2TimeUnit start, DB2TimeUnit end, params object[] obj)
		{
			// Fields that are not supplied keep these defaults. For example, an hour-to-second
			// value falls on day 1 of month 1 in year 1200.
			int yr = 1200, mnth = 1, day = 1, hour = 0, min = 0, sec = 0, fraction = 0;
			DateTime dtTime;
			short objIndex;
			// The offsets map units to field positions: 0 is year through 6 is fraction. Every
			// unit from Fraction to Fraction5 maps to the same fraction slot.
			short fieldIndex = DB2DateTimeQualifier.TimeUnitToOffset[(short)start];
			short endIndex = DB2DateTimeQualifier.TimeUnitToOffset[(short)end];
			
			// One value is required per field from start to end inclusive. For example,
			// Hour..Second needs exactly 3 values.
			if (obj.Length != endIndex - fieldIndex + 1)
			{
				throw new ArgumentException();
			}

			for (objIndex = 0; objIndex < obj.Length; objIndex++, fieldIndex++)
			{
				switch(fieldIndex)
				{
					case 0:
						// This unboxing cast requires an int. Any other boxed type throws
						// InvalidCastException.
						yr = (int)obj.GetValue(objIndex);
						break;

					case 1:
						mnth = (int)obj.GetValue(objIndex);
						break;

					case 2:
						day = (int)obj.GetValue(objIndex);
						break;

					case 3:
						hour = (int)obj.GetValue(objIndex);
						break;

					case 4:
						min = (int)obj.GetValue(objIndex);
						break;

					case 5:
						sec = (int)obj.GetValue(objIndex);
						break;

					case 6:
						fraction = CalculateTicks((int) obj.GetValue(objIndex) , end);
						break;

					default:
						break;
				}
			}

			// Month, day and time ranges are checked here by DateTime, which throws
			// ArgumentOutOfRangeException when they are wrong.
			dtTime = new System.DateTime(yr, mnth, day, hour, min, sec);
			dtTime = dtTime.AddTicks(fraction);
			return dtTime;
		}

		/// <summary>
		/// This converts a fraction expressed in the end unit into 100 ns ticks. For example,
		/// Fraction3 with value 5 gives 50000 ticks (5 ms), and Fraction5 with value 5 gives 500
		/// ticks: each further fraction digit is ten times finer.
		/// </summary>
		private static int CalculateTicks(int Fraction_, DB2TimeUnit endTU_)
		{
			int fraction = 0;
			switch((short)endTU_)
			{
				case (short)DB2TimeUnit.Fraction :
					fraction = Fraction_ * 1000000;
					break;

				case (short)DB2TimeUnit.Fraction2 :
					fraction = Fraction_ * 100000;
					break;

				case (short)DB2TimeUnit.Fraction3 :
					fraction = Fraction_ * 10000;
					break;

				case (short)DB2TimeUnit.Fraction4:
					fraction = Fraction_ * 1000;
					break;

				case (short)DB2TimeUnit.Fraction5:
					fraction = Fraction_ * 100;
					break;

				case (short)DB2TimeUnit.Fraction6:
					fraction = Fraction_ * 10 ;
					break;

				// Other units add no ticks, so their fraction value is ignored.
				default:
					break;
			}
			return fraction;
		}


		private static int internalCompare (DB2DateTime idt1, DB2DateTime idt2)
		{
			int result = 0;
			// Null sorts before any non-null value, and two Null values compare equal. So every
			// operator treats Null consistently.
			if (!(idt1.m_notNull) && !(idt2.m_notNull))
				result = 0;
			else if (!(idt1.m_notNull))
				result = -1;
			else if (!(idt2.m_notNull))
				result = 1;
			else
			{
				result = System.DateTime.Compare(idt1.m_dtvalue, idt2.m_dtvalue);
			}
			return result;
		}

		internal string DB2DateTime_GetStringValue
		{
			get
			{
				// Null and the 24-hour form are rejected here in the same way as in Value.
				// Truncation is not checked, and the text uses DateTime's culture-dependent
				// default format.
				if (m_notNull == false) 
					throw ADP.TraceException(new DB2NullValueException());
				else 
                    if (m_is24hrFormat == true) 
					throw ADP.TraceException(new InvalidCastException());
	
				return m_dtvalue.ToString();
			}
		}


		// -----------------------------------------------------------
		// 
		// Trace API Methods
		//
		// -----------------------------------------------------------
		internal static uint ECF_ID_CAT_INTERNAL_API = 2 ;
		internal static uint ECF_ID_CAT_EXTERNAL_API = 3 ;
		internal static uint PROD_DB2 = 3 ;
		internal static uint SQLT_NMP = 84 ;
		internal static uint ECF_ID_CAT_SHIFT = 16 ;
		internal static uint ECF_ID_COMP_SHIFT = 19 ;
		internal static uint ECF_ID_PROD_SHIFT = 27 ;
		internal static uint PD_TYPE_BOOL = 34 ;
		internal static uint PD_TYPE_STRING = 6 ;
		internal static uint PD_TYPE_SINT = 13 ;
		internal static uint PD_TYPE_UINT = 3 ;
		internal static uint PD_TYPE_PTR = 1 ;
		internal static uint PD_TYPE_HEXDUMP = 4 ;
		internal static uint PD_TYPE_DECIMAL = 35 ;
		internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0xAA00000 + 3 ;

		/// <summary>
		/// This packs a trace id: func in the low bits, cat shifted left 16, comp shifted left 19
		/// and prod shifted left 27. The fields overlap if func reaches 65536 or cat reaches 8. For
		/// example, NMP_API_ID(0x06EC) = 0x18000000 | 0x2A00000 | 0x30000 | 0x6EC = 0x1AA306EC.
		/// </summary>
		internal static uint ECF_ID_PACK( uint prod, uint comp, uint cat, uint func )
		{
			return ( (uint)(func        | 
							cat  << (int)ECF_ID_CAT_SHIFT  |
							comp << (int)ECF_ID_COMP_SHIFT |
							prod << (int)ECF_ID_PROD_SHIFT ) ) ;
		}


		// For External API's 
		internal static uint NMP_API_ID(uint fnc) 
		{
			// External API ids use category 3, and the internal ids below use category 2. Entry
			// and exit calls for one function must use the same wrapper family so that their ids
			// match.
			return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc ) ;
		}
		 

		//For internal API's
		internal static uint NMP_FNC_ID(uint fnc) 
		{
			return ECF_ID_PACK( PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc ) ; 
		}


		internal static void pdApiEntry( uint fnc )  
		{
			DB2Trace.PDEntry( NMP_API_ID(fnc) );
		}


		internal static void pdApiEntry1( uint fnc ,
            uint t1, int s1, Object d1 )  
		{
			DB2Trace.PDEntry1( NMP_API_ID(fnc) , t1, s1, d1) ;
		}


		internal static void pdApiEntry2( uint fnc ,
            uint t1, int s1, Object d1,
            uint t2, int s2, Object d2 )  
		{
			DB2Trace.PDEntry2( NMP_API_ID(fnc) , t1, s1, d1, t2, s2, d2) ;
		}


		internal static void pdApiEntry3( uint fnc , 
            uint t1,  int s1, Object d1, 
            uint t2,  int s2, Object d2,
            uint t3,  int s3, Object d3 )  
		{
			DB2Trace.PDEntry3( NMP_API_ID(fnc) , 
											t1, s1, d1,
											t2, s2, d2,
											t3, s3, d3 ) ;
		}
		internal static void pdApiEntry4( uint fnc , 
            uint t1,  int s1,  Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3,
            uint t4, int s4, Object d4 )  
		{
			DB2Trace.PDEntry4( NMP_API_ID(fnc) , 
											t1, s1, d1,
											t2, s2, d2,
											t3, s3, d3,
											t4, s4, d4) ;
		}
 
 
		internal static void pdApiEntry5( uint fnc , 
            uint t1,  int s1, Object d1, 
            uint t2,  int s2, Object d2, 
            uint t3,  int s3, Object d3,
            uint t4,  int s4, Object d4,
            uint t5,  int s5, Object d5 )  
		{
			DB2Trace.PDEntry5( NMP_API_ID(fnc) , 
											t1,  s1, d1,
											t2,  s2, d2,
											t3,  s3, d3,
											t4,  s4, d4,
											t5,  s5, d5 ) ;
		}


		internal static void pdApiEntry7( uint fnc  , 
            uint t1,  int s1, Object d1,
            uint t2,  int s2, Object d2, 
            uint t3,  int s3, Object d3, 
            uint t4,  int s4, Object d4,
            uint t5,  int s5, Object d5, 
            uint t6,  int s6, Object d6, 
            uint t7,  int s7, Object d7 )  
		{
			DB2Trace.PDEntry7( NMP_API_ID(fnc) , 
											t1,  s1, d1,
											t2,  s2, d2,
											t3,  s3, d3,
											t4,  s4, d4,
											t5,  s5, d5,
											t6,  s6, d6,
											t7,  s7, d7 ) ;
		}


		// An trace Exit message
		internal static void pdApiExit( uint fnc ) 
		{
			// Every exit record here passes 0 for the pSt argument of DB2Trace.PDExit.
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit( NMP_API_ID(fnc),0,pSt) ;
		}
		internal static void pdApiExitRC( uint fnc ,
            int rc ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit( NMP_API_ID(fnc),rc,pSt) ;
		}
		internal static void pdApiExit1( uint fnc,
            int rc, 
            uint t1, int s1, Object d1 ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit1( NMP_API_ID(fnc),
											rc,pSt,
											t1, s1, d1 );
		}
		internal static void pdApiExit2( uint fnc,
            int rc,
            uint t1, int s1, Object d1,
            uint t2, int s2, Object d2 ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit2( NMP_API_ID(fnc),
											rc,pSt,
											t1,s1,d1,
											t2,s2,d2 ) ;
		}
		internal static void pdApiExit3( uint fnc,
            int rc,
            uint t1,  int s1, Object d1, 
            uint t2,  int s2, Object d2,
            uint t3,  int s3, Object d3 ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit3( NMP_API_ID(fnc),
											rc,pSt,
											t1,s1,d1,
											t2,s2,d2,
											t3,s3,d3 ) ;

		}


		internal static void pdApiData( uint fnc, uint probe ) {
			// With no payload, the probe record carries an empty string of type PD_TYPE_STRING.
			DB2Trace.PDData1(NMP_API_ID(fnc), probe,PD_TYPE_STRING,0,"") ;
		}
		internal static void pdApiData1( uint fnc, uint probe, 
            uint t1, int s1, Object d1 ) 
		{
			DB2Trace.PDData1( NMP_API_ID(fnc), probe,t1,s1,d1) ;
		}
		internal static void pdApiData2( uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2 ) 
		{
			DB2Trace.PDData2( NMP_API_ID(fnc), probe,t1,s1,d1,t2,s2,d2) ;
		}
		internal static void pdApiData3( uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3 ) 
		{
			DB2Trace.PDData3( NMP_API_ID(fnc), 
											probe,t1,s1,d1,t2,s2,d2,t3,s3,d3) ;
		}


		internal static void pdApiData4( uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4 ) 
		{
			DB2Trace.PDData4( NMP_API_ID(fnc), 
											probe,t1,s1,d1,
											t2,s2,d2,
											t3,s3,d3,
											t4,s4,d4) ;
		}    


		internal static void pdFncEntry( uint fnc )  
		{
			DB2Trace.PDEntry( NMP_FNC_ID(fnc) );
		}
		
		
		internal static void pdFncEntry1( uint fnc , uint t1, int s1, Object oData1)  
		{
			DB2Trace.PDEntry1( NMP_FNC_ID(fnc) , t1, s1, oData1) ;
		}


		internal static void pdFncEntry2( uint fnc , uint t1, int s1, 
            Object oData1, uint t2, int s2, Object oData2)  
		{
			DB2Trace.PDEntry2( NMP_FNC_ID(fnc) , t1, s1, oData1, t2, s2, 
														oData2) ;
		}
		

		internal static void pdFncEntry3( uint fnc ,
            uint t1,  int s1, Object oData1, 
            uint t2,  int s2, Object oData2, 
            uint t3,  int s3, Object oData3)  
		{
			DB2Trace.PDEntry3( NMP_FNC_ID(fnc) , 
							t1, s1, oData1,
							t2, s2, oData2,
							t3, s3, oData3 ) ;
		}


		internal static void pdFncEntry4( uint fnc ,
            uint t1,  int s1, Object oData1, 
            uint t2,  int s2, Object oData2, 
            uint t3,  int s3, Object oData3,
            uint t4,  int s4, Object oData4)  
		{
			DB2Trace.PDEntry4( NMP_FNC_ID(fnc) , 
							t1, s1, oData1,
							t2, s2, oData2,
							t3, s3, oData3,
							t4, s4, oData4) ;
		}
 

		internal static void pdFncEntry5( uint fnc ,
            uint t1, int s1, Object oData1, 
            uint t2, int s2, Object oData2, 
            uint t3, int s3, Object oData3,
            uint t4, int s4, Object oData4, 
            uint t5, int s5, Object oData5)  
		{
			DB2Trace.PDEntry5( NMP_FNC_ID(fnc) , 
							t1, s1, oData1,
							t2, s2, oData2,
							t3, s3, oData3, 
							t4, s4, oData4, 
							t5, s5, oData5 ) ;
		}


		// An trace Exit message
		internal static void pdFncExit( uint fnc ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit( NMP_FNC_ID(fnc),0,pSt) ;
		}
		internal static void pdFncExitRC( uint fnc , int rc ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit( NMP_FNC_ID(fnc),rc,pSt) ;
		}
		internal static void pdFncExit1( uint fnc, int rc, 
            uint t1, int s1, Object d1 ) 
		{
			ulong pSt = (ulong)(0);
			
			DB2Trace.PDExit1( NMP_FNC_ID(fnc),
											rc,pSt,
											t1, s1, d1 );
		}
		internal static void pdFncExit2( uint fnc,
            int rc,
            uint t1, int s1, Object d1,
            uint t2, int s2, Object d2 ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit2( NMP_FNC_ID(fnc),
											rc,pSt,
											t1,s1,d1,
											t2,s2,d2 ) ;
		}
		internal static void pdFncExit3( uint fnc, 
            int rc,
            uint t1,  int s1, Object d1, 
            uint t2,  int s2, Object d2,
            uint t3,  int s3, Object d3 ) 
		{
			ulong pSt = (ulong)(0);
			DB2Trace.PDExit3( NMP_FNC_ID(fnc),
											rc,pSt,
											t1,s1,d1,
											t2,s2,d2,
											t3,s3,d3 ) ;

		}


		internal static void pdFncData( uint fnc, uint probe )
		{
			DB2Trace.PDData1(NMP_FNC_ID(fnc), probe,PD_TYPE_STRING,0,"PROBE ONLY") ;
		}


		internal static void pdFncData1( uint fnc, uint probe, 
            uint t1, int s1, Object d1 ) 
		{
			DB2Trace.PDData1( NMP_FNC_ID(fnc), probe,t1,s1,d1) ;
		}
		internal static void pdFncData2( uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2 ) 
		{
			DB2Trace.PDData2( NMP_FNC_ID(fnc), probe,t1,s1,d1,t2,s2,d2) ;
		}
		internal static void pdFncData3( uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3 ) 
		{
			DB2Trace.PDData3( NMP_FNC_ID(fnc), 
											probe,t1,s1,d1,t2,s2,d2,t3,s3,d3) ;
		}


		internal static void pdFncData4( uint fnc, uint probe, 
            uint t1,  int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4 ) 
		{
			DB2Trace.PDData4( NMP_FNC_ID(fnc), 
											probe,t1,s1,d1,
											t2,s2,d2,
											t3,s3,d3,
											t4,s4,d4) ;
		}
 

		internal static void pdFncData5( uint fnc, uint probe, 
            uint t1, int s1, Object d1, 
            uint t2, int s2, Object d2, 
            uint t3, int s3, Object d3, 
            uint t4, int s4, Object d4, 
            uint t5, int s5, Object d5 ) 
		{
			DB2Trace.PDData5( NMP_FNC_ID(fnc), 
											probe,t1,s1,d1,
											t2,s2,d2,
											t3,s3,d3,
											t4,s4,d4,
											t5,s5,d5) ;
		}
 

		internal static void pdFncStackTrace( uint fnc, uint probe )
		{
			// This stack trace uses the external API id, unlike the other pdFnc wrappers, which
			// use NMP_FNC_ID.
			DB2Trace.PDStackTrace( NMP_API_ID(fnc), probe) ;
		}


		internal static void pdTraceCodePath(uint nbit)
		{
		}
       
	}
}
