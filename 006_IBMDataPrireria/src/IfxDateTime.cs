using System;
using System.Data.SqlTypes;
namespace IBM.Data.Prireria
{
	/// <summary>
	/// IfxDateTime - Represents a date and time 
	/// </summary>
	public struct IfxDateTime : IComparable, INullable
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
		

		private IfxTimeUnit startTU;

		private IfxTimeUnit endTU;

		//-----------------------------------------------------------
		// FIELDS
		//-----------------------------------------------------------
		/// <summary>
		/// A value indicating a null IfxDateTime
		/// </summary>
		public static readonly IfxDateTime Null = new IfxDateTime();


		/// <summary>
		/// Constructor that creates a IfxDateTime structure with the specified year, month, day, hour, minute, second and microsecond values
		/// </summary>
		/// <param name="year">An integer that indicates the Year</param>
		/// <param name="month">An integer that indicates the Month</param>
		/// <param name="day">An integer that indicates the Day</param>
		/// <param name="hour">An integer that indicates the Hour</param>
		/// <param name="minute">An integer that indicates the Minute</param>
		/// <param name="second">An integer that indicates the Second</param>
		/// <param name="microsecond">An integer that indicates the MicroSecond</param>
		public IfxDateTime(int year, int month, int day, int hour, int minute, int second, int microsecond)
		{
			// The microsecond value is taken as a precision-6 fraction, so it must have at most
			// six digits (0..999999).
			this = new IfxDateTime(year, month, day, hour, minute, second, (long)microsecond, 6, true,false);
		}

		/// <summary>
		/// Constructor that is used to create a IfxDateTime object with the specified Date, time, fraction and precision parameters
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
		internal IfxDateTime (int year, int month, int day,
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

			startTU = IfxTimeUnit.Year;
			endTU = IfxTimeUnit.Fraction5;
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
					// throwing. Any later read through m_dtvalue then throws IfxFormatException.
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
		/// Constructor is used to create a IfxDateTime object with a .NET DateTime value
		/// </summary>
		/// <param name="dtvalue">A DateTime value to be used to set the value of this instance</param>
 		public IfxDateTime(DateTime dtvalue) : this(dtvalue, 6)
		{
		}

		/// <summary>
		/// This constructor takes a DateTime structure
		/// </summary>
		/// <param name="dtvalue">A DateTime parameter representing the date and time</param>
		/// <param name="precision">An integer indicating the precision value needed</param>
		public IfxDateTime( DateTime dtvalue, int precision)
		{
			pdApiEntry2( 0x06ED, PD_TYPE_STRING, 0, dtvalue,
				PD_TYPE_SINT, 0, precision );
			if (precision < 0 || precision > 12) 
				throw new ArgumentOutOfRangeException();

			startTU = IfxTimeUnit.Year ;
			endTU = IfxTimeUnit.Fraction5 ;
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
		internal unsafe IfxDateTime( byte* pInputBuffer, DateTime dtvalue, bool timestamp)
		{
			startTU = IfxTimeUnit.Year ;
			endTU = IfxTimeUnit.Fraction5 ;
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
		/// This reads through m_dtvalue, so it throws IfxFormatException for invalid data. Unlike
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
		/// The Value Property returns the .NET DateTime representation of the IfxDateTime structure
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
					throw ADP.TraceException(new IfxNullValueException());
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
					throw ADP.TraceException(new IfxTruncateException());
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
					throw ADP.TraceException(new IfxFormatException());

				return m_dtvalue_;
			}

			set 
			{
				m_dtvalue_ = value;
			}
		}
		
		///<summary>
		/// Explicit cast from IfxDateTime to DateTime
		/// </summary>
		/// 
		/// <param name="source">The IfxDateTime to be cast</param>
		/// <returns>
		///	A new DateTime struct that represents the same date and time value as the IfxDateTime
		/// </returns> 
		/// <remarks>Explicit cast means the IfxDateTime must be cast to a DateTime using (DateTime)ifxdt</remarks>
		public static explicit operator DateTime(IfxDateTime source)
		{
			pdApiEntry1(0x06F3, PD_TYPE_STRING, 0,(Object)source);
			// This goes through Value, so it throws for null, for the 24-hour form and for
			// non-zero digits past the seventh.
			DateTime temp = source.Value;
			pdApiExit1(0x06F3, 0, PD_TYPE_STRING, 0,temp);
			return temp;
		}

		///<summary>
		/// Implicit cast from DateTime to IfxDateTime
		/// </summary>
		///
		/// <param name="source">The DateTime to be cast</param>
		/// <returns>
		///	A new IfxDateTime struct that represents the same date and time value as the DateTime
		/// </returns>
		/// <remarks>Implicit cast means the DateTime will be cast to a IfxDateTime automatically</remarks> 
		public static implicit operator IfxDateTime(DateTime source)
		{  
			pdApiEntry1(0x06F4, PD_TYPE_STRING, 0,(Object)source);
			// This uses precision 6, so sub-microsecond ticks of the source are dropped.
			IfxDateTime temp = new IfxDateTime(source);
			pdApiExit1(0x06F4, 0, PD_TYPE_STRING, 0,temp);
			return temp;
		}



		/// <summary>
		/// Returns the string representation of the IfxDateTime in the form yyyy-mm-dd hh:mm:ss.fffff
		/// </summary>
		/// <returns>The Value of this instance of IfxDateTime as a string in the form yyyy-mm-dd hh:mm:ss.fffff</returns>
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
		// PROPERTIES
		//------------------------------------------------------------




		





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



		// -----------------------------------------------------------
		// PUBLIC METHODS
		//------------------------------------------------------------










		/// <summary>
		/// Compares the value of this instance to a specified IfxDateTime value
		/// </summary>
		/// <param name="obj">A IfxDateTime value to compare</param>
		/// <returns>
		/// An system.Int32 object that is less than zero, zero, or greater than zero, indicating whether this instance represents a time before, 
		/// at the same as, or later than the valueparameter, respectively.
		/// </returns>
		public int CompareTo(Object obj)
		{
			// Only another IfxDateTime is accepted. A boxed DateTime or IfxTimeStamp raises
			// ArgumentException.
			if (obj.GetType() != typeof(IfxDateTime)) 
			{
				throw new System.ArgumentException();
			}
			else
			{
				return internalCompare(this,(IfxDateTime)obj);
			}
		}



		/// <summary>
		/// Overridden. Determines whether the specified IfxDateTime has the same value as the current IfxDateTime
		/// </summary>
		/// <param name="obj">A IfxDateTime value to compare</param>
		/// <returns>true if the specified IfxDateTime has the same value as the current IfxDateTime; otherwise, false.</returns>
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
				if (obj.GetType() != typeof(IfxDateTime)) 
				{
					ret = false;
				}
				else 
				{
					// Now you know its a Ifx Datatype so you can just use equality to compare the values
					ret = ((this == (IfxDateTime)obj) ? true : false);

				}
			}
			return ret;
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


		// OPERATORS
		///<summary>
		/// Compare if one IfxDateTime object is equal to another IfxDateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first IfxDateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second IfxDateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator ==(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 0)
				return false;
			return true;
		}


		///<summary>
		/// Compare if one IfxDateTime object is not equal to another IfxDateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first IfxDateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second IfxDateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is not equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator !=(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 0)
				return true;
			return false;
		}

		///<summary>
		/// Compare if one IfxDateTime object is greater than another IfxDateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first IfxDateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second IfxDateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is greater than ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator >(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 1)
				return false;
			return true;
		}


		///<summary>
		/// Compare if one IfxDateTime object is greater than or equal to another IfxDateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first IfxDateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second IfxDateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is greater than or equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator >=(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != -1)
				return true;
			return false;
		}


		///<summary>
		/// Compare if one IfxDateTime object is less than another IfxDateTime object
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first IfxDateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second IfxDateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is less than ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator <(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != -1)
				return false;
			return true;
		}


		///<summary>
		/// Compare if one IfxDateTime object is less than or equal to another IfxDateTime object.
		/// </summary>
		/// 
		/// <param name="ifxDT1">
		///	The first IfxDateTime object to compare
		/// </param>
		/// <param name="ifxDT2">
		///	The second IfxDateTime object to compare
		/// </param>
		/// <returns>
		///	True if ifxDT1 is less than or equal to ifxDT2; otherwise, false.
		/// </returns> 
		public static bool operator <=(IfxDateTime ifxDT1, IfxDateTime ifxDT2)
		{
			if (internalCompare(ifxDT1,ifxDT2) != 1)
				return true;
			return false;
		}



		private static int internalCompare (IfxDateTime idt1, IfxDateTime idt2)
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

		internal string IfxDateTime_GetStringValue
		{
			get
			{
				// Null and the 24-hour form are rejected here in the same way as in Value.
				// Truncation is not checked, and the text uses DateTime's culture-dependent
				// default format.
				if (m_notNull == false) 
					throw ADP.TraceException(new IfxNullValueException());
				else 
                    if (m_is24hrFormat == true) 
					throw ADP.TraceException(new InvalidCastException());
	
				return m_dtvalue.ToString();
			}
		}


		internal static uint ECF_ID_CAT_EXTERNAL_API = 3 ;
		internal static uint PROD_ID = 3 ;
		internal static uint SQLT_NMP = 84 ;
		internal static uint ECF_ID_CAT_SHIFT = 16 ;
		internal static uint ECF_ID_COMP_SHIFT = 19 ;
		internal static uint ECF_ID_PROD_SHIFT = 27 ;
		internal static uint PD_TYPE_BOOL = 34 ;
		internal static uint PD_TYPE_STRING = 6 ;
		internal static uint PD_TYPE_SINT = 13 ;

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
			return ECF_ID_PACK( PROD_ID, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc ) ;
		}
		 


		internal static void pdApiEntry( uint fnc )  
		{
			IfxTrace.PDEntry( NMP_API_ID(fnc) );
		}


		internal static void pdApiEntry1( uint fnc ,
            uint t1, int s1, Object d1 )  
		{
			IfxTrace.PDEntry1( NMP_API_ID(fnc) , t1, s1, d1) ;
		}


		internal static void pdApiEntry2( uint fnc ,
            uint t1, int s1, Object d1,
            uint t2, int s2, Object d2 )  
		{
			IfxTrace.PDEntry2( NMP_API_ID(fnc) , t1, s1, d1, t2, s2, d2) ;
		}


 
 


		internal static void pdApiExitRC( uint fnc ,
            int rc ) 
		{
			ulong pSt = (ulong)(0);
			IfxTrace.PDExit( NMP_API_ID(fnc),rc,pSt) ;
		}
		internal static void pdApiExit1( uint fnc,
            int rc, 
            uint t1, int s1, Object d1 ) 
		{
			ulong pSt = (ulong)(0);
			IfxTrace.PDExit1( NMP_API_ID(fnc),
											rc,pSt,
											t1, s1, d1 );
		}





		













	}
}
