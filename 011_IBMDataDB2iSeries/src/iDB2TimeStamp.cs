using System;


namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Represents a nullable host timestamp value with up to picosecond precision.
	/// </summary>
	public struct iDB2TimeStamp : IiDB2Nullable, IComparable
	{
		// Private members
		private System.DateTime m_value;
		/// <summary>
		/// Holds the fraction of the second as microseconds (0 to 999999), which is finer than
		/// m_value, where DateTime keeps only milliseconds here.
		/// </summary>
		private int m_microsecond;
		/// <summary>
		/// Holds the same fraction in picoseconds; for example 123456 microseconds is 123456000000
		/// picoseconds.
		/// </summary>
		private long m_picosecond;
		/// <summary>
		/// Number of fraction digits ToNativeFormat writes, from 0 to 12.
		/// </summary>
		private int m_scale;
		/// <summary>
		/// Stored inverted so that default(iDB2TimeStamp) has m_notNull false and is therefore
		/// null.
		/// </summary>
		private bool m_notNull;

		// Public members
		public static readonly int MaxYear		= 9999;
		public static readonly int MaxMonth	    = 12;
		public static readonly int MaxDay		= 31;
		/// <summary>
		/// Hour 24 is also accepted, but only as exactly 24:00:00.000000; see ValidateTimeStamp.
		/// </summary>
		public static readonly int MaxHour		= 23;
		public static readonly int MaxMinute	= 59;
		public static readonly int MaxSecond	= 59;
		public static readonly int MaxMicrosecond= 999999;

		public static readonly int MinYear		= 1;
		public static readonly int MinMonth	    = 1;
		public static readonly int MinDay		= 1;
		public static readonly int MinHour		= 0;
		public static readonly int MinMinute	= 0;
		public static readonly int MinSecond	= 0;
		public static readonly int MinMicrosecond= 0;

		/// <summary>
		/// Represents a <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> that is null.
		/// This field is read-only.
		/// </summary>
		public static readonly iDB2TimeStamp Null = new iDB2TimeStamp(true);

		/// <summary>
		/// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see>
		/// structure.
		/// </summary>
		/// <param name="dtValue">A <see cref="System.DateTime">System.DateTime</see> object that represents the date/time.</param>
		public iDB2TimeStamp(System.DateTime dtValue)
		{
			// Sub-millisecond ticks of the input are dropped, so a value built from a DateTime
			// always has 000 as its last three microsecond digits.
			m_value = new System.DateTime(dtValue.Year, dtValue.Month, dtValue.Day,
				dtValue.Hour, dtValue.Minute, dtValue.Second, dtValue.Millisecond);

			m_scale = 6;
			// For example, 123 milliseconds gives 123000 microseconds and 123000000000
			// picoseconds.
			m_microsecond = dtValue.Millisecond * 1000;
			m_picosecond = (long)m_microsecond * 1000000;
			m_notNull = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> 
		/// structure.
		/// </summary>
		/// <param name="year">An integer that identifies the year.</param>
		/// <param name="month">An integer that identifies the month.</param>
		/// <param name="day">An integer that identifies the day.</param>
		/// <param name="hour">An integer that identifies the hour.</param>
		/// <param name="minute">An integer that identifies the minute.</param>
		/// <param name="second">An integer that identifies the second.</param>
		/// <param name="microsecond">An integer that identifies the microsecond.</param>
		public iDB2TimeStamp(int year, int month, int day, int hour, int minute, int second, int microsecond)
		{
			ValidateTimeStamp(year, month, day, hour, minute, second, microsecond);

			// 24:00:00 at the end of a day is stored as midnight of the next day, because DateTime
			// cannot hold hour 24.
			if ((hour == 24) && (minute  == 0) && (second  == 0) && (microsecond == 0))
			{
				hour		= 0;
				System.DateTime val = new System.DateTime(year,month,day,hour,minute,second,0);
				m_value = val.AddDays(1);
			}
			else
			{
				// Padding to six digits and keeping the first three turns microseconds into
				// milliseconds; for example 1234 becomes 001234, giving 1 millisecond.
				string SMicrosecond = String.Format("{0:000000}", microsecond);
				SMicrosecond = SMicrosecond.Substring (0, 3);
				Int32 millisecond = Convert.ToInt32(SMicrosecond);
				m_value = new System.DateTime(year, month, day, hour, minute, second, millisecond);
			}

			m_microsecond = microsecond;
			m_picosecond = (long)microsecond * 1000000;
			m_scale = 6;
			m_notNull = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> 
		/// structure.
		/// </summary>
		/// <param name="year">An integer that identifies the year.</param>
		/// <param name="month">An integer that identifies the month.</param>
		/// <param name="day">An integer that identifies the day.</param>
		/// <param name="hour">An integer that identifies the hour.</param>
		/// <param name="minute">An integer that identifies the minute.</param>
		/// <param name="second">An integer that identifies the second.</param>
		/// <param name="picosecond">A long that identifies the picosecond.</param>
		public iDB2TimeStamp(int year, int month, int day, int hour, int minute, int second, long picosecond)
		{
			// The picosecond value is validated as microseconds, so any value up to 999999999999
			// passes.
			ValidateTimeStamp(year, month, day, hour, minute, second, (int)(picosecond / 1000000));

			if ((hour == 24) && (minute  == 0) && (second  == 0) && (picosecond == 0))
			{
				hour		= 0;
				System.DateTime val = new System.DateTime(year,month,day,hour,minute,second,0);
				m_value = val.AddDays(1);
			}
			else
			{
				// The value is padded to twelve digits and its first three are kept as
				// milliseconds; for example 123456789012 gives 123. Inputs of more than twelve
				// digits fail the range check above.
				string SPicosecond = String.Format("{0:000000000000}", picosecond);
				SPicosecond = SPicosecond.Substring (0, 3);
				Int32 millisecond = Convert.ToInt32(SPicosecond);
				m_value = new System.DateTime(year, month, day, hour, minute, second, millisecond);
			}

			m_microsecond = (int)(picosecond / 1000000);
			m_picosecond = picosecond;
			m_scale = 12;
			m_notNull = true;
		}

		/// <summary>
		///
        /// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> structure.
		/// </summary>
		/// <param name="strValue">The host formatted date/time.</param>
		public iDB2TimeStamp(string strValue)
		{
			// Validate/convert a String to an iDB2TimeStamp
			if (strValue != null)
			{
				try
				{
					int    year;
					int    month;
					int    day;
					int    hour;
					int    minute;
					int    second;
					int microsecond				= 0;
					long picosecond				= 0;
                   
					// Default scale for values without fraction digits. The code below overwrites
					// it with the fraction length when the string has more than 20 characters.
					m_scale = 6;// 6 is for the default

			
					// Need to parse this using iSeries Native Format					
					// YYYY-MM-DD-HH.MM.SS.ffffff - 4 digit year, separator etc
					if ((strValue.Length < 19)|| (strValue.Length > 32)) 
					{						
						if (iDB2Trace.Tracing)
							iDB2Trace.Trace("iDB2TimeStamp(String) - Object is not an iDB2TimeStamp object.");

						throw new Exception("iDB2TimeStamp(" + strValue + ") - Timestamp is not in host format, trying DateTime parser");						
					}

					year	= Convert.ToInt32(strValue.Substring(0,4));
					month	= Convert.ToInt32(strValue.Substring(5,2));
					day		= Convert.ToInt32(strValue.Substring(8,2));

					// Fixed offsets for YYYY-MM-DD-HH.MM.SS: hour at 11, minute at 14, second at
					// 17. The separator characters are never checked.
					hour	= Convert.ToInt32(strValue.Substring(11,2));
					minute	= Convert.ToInt32(strValue.Substring(14,2));
					second	= Convert.ToInt32(strValue.Substring (17,2));
				 
					if(strValue.Length > 20)
					{
						// Character 20 is the first fraction digit, after the dot at 19. Scale is
						// set to the number of digits found, capped at 12.
						int length = strValue.Length-20;
						if(length>12) length = 12;
						m_scale = length;
						string sPicosecond = strValue.Substring(20,length);
						picosecond = Convert.ToInt64(sPicosecond);
						// Right-pads the fraction to 12 digits; for example ".5" becomes
						// 500000000000 picoseconds and 500000 microseconds.
						for(;length<12;length++){ picosecond *= 10; }
						microsecond  = (int)(picosecond/1000000);
					}

					int millisec = microsecond/1000;
					
					// Must run before DateTime is built, so that hour 24 and out-of-range parts
					// are handled here rather than by DateTime.
					ValidateTimeStamp(year, month, day, hour, minute, second, microsecond);

					if ((hour == 24) && (minute  == 0) && (second  == 0) && (microsecond == 0))
					{
						hour		= 0;
						System.DateTime val = new System.DateTime(year,month,day,hour,minute,second,0);
						m_value = val.AddDays(1);
					}
					else
					{
						m_value = new System.DateTime(year, month, day, hour, minute, second, millisec);
					}

					m_microsecond = microsecond;
					m_picosecond = picosecond;

				}
				catch (ArgumentOutOfRangeException argumentOutOfRange)
				{
					// Range errors are rethrown rather than sent to the fallback parser.
					throw argumentOutOfRange;
				}
				catch(Exception ) 
				{
					if (iDB2Trace.Tracing)
						iDB2Trace.Trace("iDB2TimeStamp(" + strValue + ") - Unable to convert to host format.  Trying DateTime parser. ");

					// On fallback, any scale set during the failed parse is reset to 6, and the
					// fraction is known only to the millisecond.
					System.DateTime dt = System.DateTime.Parse(strValue);

					m_value = new System.DateTime(dt.Year, dt.Month, dt.Day,
													dt.Hour, dt.Minute, dt.Second, dt.Millisecond);
					m_microsecond = m_value.Millisecond * 1000;
					m_picosecond = (long)m_microsecond * 1000000;
					m_scale = 6;
				}

				m_notNull = true;
			}
			else
			{
				m_value = new System.DateTime(1,1,1,0,0,0,0);
				m_microsecond = 0;
				m_picosecond = 0;
				m_scale = 6;
				m_notNull = false;
			}
		}

		// Public Properties
		/// <summary>
		/// Gets the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> as a 
		/// .NET Framework type.
		/// </summary>
		public System.DateTime Value
		{
			get
			{
				if (m_notNull)
					return m_value;
				else
					throw new iDB2NullValueException("iDB2TimeStamp");
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the value of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see>
		/// is null.
		/// </summary>
		public bool IsNull
		{
			get
			{
				return (!m_notNull);
			}
		}

		/// <summary>
		/// Gets a value that indicates the year of the date/time.
		/// </summary>
		public int Year
		{
			get 
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_value.Year;
			}
		}

		/// <summary>
		/// Gets a value that indicates the month of the date/time.
		/// </summary>
		public int Month
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_value.Month;
			}
		}

		/// <summary>
		/// Gets a value that indicates the day of the date/time.
		/// </summary>
		public int Day
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_value.Day;
			}
		}

		/// <summary>
		/// Gets a value that indicates the hour of the date/time.
		/// </summary>
		public int Hour
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_value.Hour;
			}
		}

		/// <summary>
		/// Gets a value that indicates the minute of the date/time.
		/// </summary>
		public int Minute
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_value.Minute;
			}
		}

		/// <summary>
		/// Gets a value that indicates the second of the date/time.
		/// </summary>
		public int Second
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_value.Second;
			}
		}

		/// <summary>
		/// Gets a value that indicates the microsecond of the date/time.
		/// </summary>
		public int Microsecond
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_microsecond;
			}
		}

		/// <summary>
		/// Gets a value that indicates the picosecond of the date/time.
		/// </summary>
		public long Picosecond
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2TimeStamp");

				return m_picosecond;
			}
		}

		/// <summary>
		/// Gets a value that indicates the value of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> in iSeries native format.
		/// </summary>
		public string ToNativeFormat()
		{
			if (m_notNull)
            {
                // Scales 1 to 6 truncate the microsecond value and scales 7 to 12 truncate the
                // picosecond value; for example, at scale 3, 123456 microseconds is written as
                // .123.
                switch (m_scale)
                {
                    case 0:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}", m_value);
                    case 1:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:0}", m_value, m_microsecond/100000);
                    case 2:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:00}", m_value, m_microsecond/10000);
                    case 3:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:000}", m_value, m_microsecond/1000);
                    case 4:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:0000}", m_value, m_microsecond/100);
                    case 5:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:00000}", m_value, m_microsecond/10);
                    case 6:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:000000}", m_value, m_microsecond);
                    case 7:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:0000000}", m_value, m_picosecond/100000);
                    case 8:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:00000000}", m_value, m_picosecond/10000);
                    case 9:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:000000000}", m_value, m_picosecond/1000);
                    case 10:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:0000000000}", m_value, m_picosecond/100);
                    case 11:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:00000000000}", m_value, m_picosecond/10);
                    case 12:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:000000000000}", m_value, m_picosecond);
                    // Any scale outside 0 to 12 is written with six digits.
                    default:
                        return String.Format("{0:yyyy-MM-dd-HH.mm.ss}.{1:000000}", m_value, m_microsecond);
                }
            }
			else
            {
				return "Null";
            }
		}

		/// <summary>
		/// Gets a value that identifies the year, month, day, hour, minute, second 
		/// microsecond that are
		/// represented by the current instance of the <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> structure.
		/// </summary>
		public override string ToString()
		{
			if (m_notNull)
				return m_value.ToString();
			else
				return "Null";
		}

		// Public Methods
		/// <summary>
		/// Compares the current instance of the 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> structure with the specified 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">Object</see>.
		/// </summary>
		/// <param name="obj">An <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> object to 
		/// compare.</param>
		/// <returns>Value of the comparison of the two objects</returns>
		public int CompareTo(Object obj)
		{
			if (obj == null)
			{			   
				if (iDB2Trace.Logging)
					iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");

				throw new ArgumentException(MPResourceManager.NullCompareValue);
			}

			if (obj.GetType() != typeof(iDB2TimeStamp))
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log(this, "Object is not an iDB2TimeStamp object.");

				throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2TimeStamp).ToString()), "obj");
			}
		
			// Null sorts before every non-null value, and two nulls compare equal.
			if (!m_notNull)
			{			
				iDB2TimeStamp iDB2Date1 = (iDB2TimeStamp)obj;
				if (iDB2Date1.IsNull)
					return 0;

				return -1;
			}

			iDB2TimeStamp iDB2Date2 = ((iDB2TimeStamp)obj);
			if (iDB2Date2.IsNull)
				return 1;

			// Only m_value is compared, which holds milliseconds, so values that differ below one
			// millisecond compare equal, even though ToNativeFormat can
			// differ for them.
			return m_value.CompareTo(((iDB2TimeStamp)obj).Value);
		}

		/// <summary>
		/// Determines whether the current instance of the 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> structure is equal to a 
		/// specified <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">Object</see> instance.
		/// </summary>
		/// <param name="obj">The <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> 
		/// object to compare against the current instance.</param>
		/// <returns>true if the values of the two objects are the same; false otherwise.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(iDB2TimeStamp))
				return false;

			return (this.CompareTo(obj) == 0);
		}

		/// <summary>
		/// Gets a value that indicates whether two  
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> 
		/// objects are equal.
		/// </summary>
		/// <param name="x">The first structure to compare.</param>
		/// <param name="y">The second structure to compare.</param>
		/// <returns>true if the structures are the same; otherwise, false.</returns>
		public static bool operator == (iDB2TimeStamp x, iDB2TimeStamp y)
		{
			if (x.IsNull && y.IsNull)
				return true;
			// If one is null, but not both, return false.
			else if (x.IsNull || y.IsNull)
				return false;
			else
				return (x.CompareTo(y) == 0);
		}

		/// <summary>
		/// Gets a value that indicates whether two  
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> 
		/// objects are not equal.
		/// </summary>
		/// <param name="x">The first structure to compare.</param>
		/// <param name="y">The second structure to compare.</param>
		/// <returns>true if the structures are not the same; otherwise, false.</returns>
		public static bool operator != (iDB2TimeStamp x, iDB2TimeStamp y)
		{
			if (x.IsNull && y.IsNull)
				return false;
			// If one is null, but not both, return true.
			else if (x.IsNull || y.IsNull)
				return true;
			else
				return !(x.CompareTo(y) == 0);
		}

		/// <summary>
		/// Converts a .NET Framework type to an 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see>, implicitly
		/// </summary>
		/// <param name="i">The .NET Framework type to convert.</param>
		/// <returns>An iDB2TimeStamp equal in value to the .NET Framework type.</returns>
		public static implicit operator iDB2TimeStamp (System.DateTime i)
		{
			return new iDB2TimeStamp(i);
		}

		/// <summary>
		/// Converts an 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> to an .NET Framework type,
		/// implicitly
		/// </summary>
		/// <param name="i">The iDB2TimeStamp to convert.</param>
		/// <returns>A .NET Framework type equal in value to the iDB2TimeStamp.</returns>
		public static implicit operator System.DateTime (iDB2TimeStamp i)
		{
			// Throws iDB2NullValueException for a null timestamp.
			return i.Value;
		}

		/// <summary>
		/// Converts an 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2TimeStamp">iDB2TimeStamp</see> to a <see cref="System.String"/>,
		/// implicitly
		/// </summary>
		/// <param name="i">The iDB2TimeStamp to convert.</param>
		/// <returns>A .NET Framework type equal in value to the iDB2TimeStamp.</returns>
		public static implicit operator string (iDB2TimeStamp i)
		{
			if (iDB2ProviderSettings.DateTimeAsString == true)
				return i.ToNativeFormat();
			else
				return i.ToString();
		}

		/// <summary>
		/// Hashes the millisecond value that CompareTo uses, so values that compare equal
		/// hash alike; all nulls hash to 0.
		/// </summary>
		public override int GetHashCode()
		{                        
			if (IsNull == true)
				return 0;
			else
				return  m_value.GetHashCode();
		}

		// Private constructor (false here doesn't mean null)
		private iDB2TimeStamp(bool isNull)  
		{
			m_value = new System.DateTime(1,1,1,0,0,0,0);
			m_microsecond = 0;
			m_picosecond = 0;
			m_scale = 6;
			m_notNull = !isNull;
		}

		// validate that Year...Microsecond are part of a vaild iDB2TimeStamp
		private static void ValidateTimeStamp(int year, int month, int day, int hour, int minute, int second, int microsecond) 
		{

			if (year < MinYear || year > MaxYear)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid Year {0} specified." , year);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidYear);
			}

			if (month < MinMonth || month > MaxMonth) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid month {0} specified." , month);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidMonth);				
			}

			if (day < MinDay || day > MaxDay) 
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid Day {0} specified." ,day);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidDay);
			}

			// Exactly 24:00:00.000000 is allowed; every other hour must be in 0 to 23.
			if ((hour == 24) && (minute  == 0) && (second  == 0) && (microsecond == 0))
				return;	

			if (hour < MinHour || hour > MaxHour) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid hour {0} specified." , hour);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidHour);
			}

			if (minute < MinMinute || minute > MaxMinute) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid Minute {0} specified." , minute);
			
				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidMinute);
			}

			if (second < MinSecond || second > MaxSecond) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid Second {0} specified." , second);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidSecond);
			}

			if (microsecond < MinMicrosecond || microsecond> MaxMicrosecond) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2TimeStamp.ValidateTimeStamp - invalid Microsecond {0} specified." , microsecond);			

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidMicrosecond);
			}
		}
	}
}
