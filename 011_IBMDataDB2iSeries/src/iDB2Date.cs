using System;

namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Represents a nullable host date value (year, month and day).
	/// </summary>
	public struct iDB2Date : IiDB2Nullable, IComparable
	{
		// Private members
		private System.DateTime m_value;
		/// <summary>
		/// Stored inverted so that default(iDB2Date) has m_notNull false and is therefore null.
		/// </summary>
		private bool m_notNull;

		// Public members
		public static readonly int MaxYear		= 9999;
		/// <summary>
		/// ValidateDate checks each part alone against these bounds, so a day of 31 passes for any
		/// month; the DateTime constructor then rejects impossible dates such as February 30 with
		/// ArgumentOutOfRangeException.
		/// </summary>
		public static readonly int MaxMonth	    = 12;
		public static readonly int MaxDay		= 31;

		public static readonly int MinYear		= 1;
		public static readonly int MinMonth	    = 1;
		public static readonly int MinDay		= 1;

		/// <summary>
		/// Represents a <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> that is null.
		/// This field is read-only.
		/// </summary>
		public static readonly iDB2Date Null = new iDB2Date(true);

		/// <summary>
		/// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see>
		/// structure.
		/// </summary>
		/// <param name="dtValue">A <see cref="System.DateTime">System.DateTime</see> object that represents the date/time.</param>
		public iDB2Date(System.DateTime dtValue)
		{
			// The time of day is dropped, so two DateTime values on the same day give equal
			// iDB2Date values.
			m_value = new System.DateTime(dtValue.Year, dtValue.Month, dtValue.Day,0,0,0,0);
			m_notNull = true;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> 
		/// structure.
		/// </summary>
		/// <param name="year">An integer that identifies the year.</param>
		/// <param name="month">An integer that identifies the month.</param>
		/// <param name="day">An integer that identifies the day.</param>
		public iDB2Date(int year, int month, int day)
		{
			// Out-of-range parts throw ArgumentOutOfRangeException here, before DateTime is built.
			ValidateDate(year, month, day);

			m_value = new System.DateTime(year, month, day, 0,0,0,0);
			m_notNull = true;
		}


		/// <summary>
		///
        /// Initializes a new instance of the <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> structure.
		/// </summary>
		/// <param name="strValue">The host formatted date/time.</param>
		public iDB2Date(string strValue)
		{
			// Validate/convert a String to an iDB2Date
			if (strValue != null)
			{
				try
				{
					int    year;
					int    month;
					int    day;

			
					// Need to parse this using iSeries Native Format					
					// YYYY-MM-DD - 4 digit year, separator etc
					if (strValue.Length != 10) 
					{						
						if (iDB2Trace.Tracing)
							iDB2Trace.Trace("iDB2Date(String) - Object is not an iDB2Date object.");

						// Any non-10-character string is sent to the general catch below, which
						// falls back to DateTime.Parse.
						throw new Exception("iDB2Date(" + strValue + ") - Date is not in host format, trying DateTime parser");						
					}

					// Fixed offsets for YYYY-MM-DD: year at 0 to 3, month at 5 to 6, day at 8 to
					// 9. The separator characters at 4 and 7 are never checked, so "2024/05/17"
					// also takes this path.
					year	= Convert.ToInt32(strValue.Substring(0,4));
					month	= Convert.ToInt32(strValue.Substring(5,2));
					day		= Convert.ToInt32(strValue.Substring(8,2));

					ValidateDate(year, month, day);
					m_value = new System.DateTime(year, month, day,0,0,0,0);					
				}
				catch (ArgumentOutOfRangeException argumentOutOfRange)
				{
					// Range errors are rethrown so that a bad host date does not get a second
					// chance in the general parser; every other failure falls through to
					// DateTime.Parse.
					throw argumentOutOfRange;
				}
				catch(Exception ) 
				{
					if (iDB2Trace.Tracing)
						iDB2Trace.Trace("iDB2Date(" + strValue + ") - Unable to convert to host format.  Trying DateTime parser. ");
					
					// DateTime.Parse follows the current culture and throws FormatException when
					// the text cannot be parsed.
					m_value = System.DateTime.Parse(strValue);
				}

				// Convert datetime to store date only 
				System.DateTime dt = System.DateTime.Parse(strValue);
				// Whichever path was taken above, the string is parsed again here with
				// DateTime.Parse and only its year, month and day are kept, so this value replaces
				// m_value.
				m_value = new System.DateTime(dt.Year, dt.Month, dt.Day, 0,0,0,0);

				m_notNull = true;
			}
			else
			{
				// A null string gives a null iDB2Date whose stored value is 0001-01-01.
				m_value = new System.DateTime(1,1,1,0,0,0,0);
				m_notNull = false;
			}
		}

		// Public Properties
		/// <summary>
		/// Gets the <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> as a 
		/// .NET Framework type.
		/// </summary>
		public System.DateTime Value
		{
			get
			{
				if (m_notNull)
					return m_value;
				else
					throw new iDB2NullValueException("iDB2Date");
			}
		}

		/// <summary>
		/// Gets a value that indicates whether the value of the <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see>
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
		/// Gets a value that indicates the year of the date.
		/// </summary>
		public int Year
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2Date");

				return m_value.Year;
			}
		}

		/// <summary>
		/// Gets a value that indicates the month of the date.
		/// </summary>
		public int Month
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2Date");

				return m_value.Month;
			}
		}

		/// <summary>
		/// Gets a value that indicates the day of the date.
		/// </summary>
		public int Day
		{
			get
			{
				if (!m_notNull)
					throw new iDB2NullValueException("iDB2Date");

				return m_value.Day;
			}
		}

		/// <summary>
		/// Gets a value that indicates the value of the 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> in
		/// iSeries native format.
		/// </summary>
		public string ToNativeFormat()
		{
			// The native form is always 10 characters, for example 2024-05-17, which the string
			// constructor accepts again.
			if (m_notNull)
				return String.Format("{0:yyyy-MM-dd}", m_value);
			else
				return "Null";
		}

		/// <summary>
		/// Gets a value that identifies the year, month, and day that are
		/// represented by the current instance of the <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> structure.
		/// </summary>
		public override string ToString()
		{
			// Uses DateTime.ToString, which depends on the current culture and includes a midnight
			// time.
			if (m_notNull)
				return m_value.ToString();
			else
				return "Null";
		}

		// Public Methods
		/// <summary>
		/// Compares the current instance of the 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> structure with the specified 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">Object</see>.
		/// </summary>
		/// <param name="obj">An <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> object to 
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

			if (obj.GetType() != typeof(iDB2Date))
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log(this, "Object is not an iDB2Date object.");

				throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Date).ToString()), "obj");
			}
		
			// Null sorts before every non-null value, and two nulls compare equal.
			if (!m_notNull)
			{
				iDB2Date iDB2Date1 = (iDB2Date)obj;
				if (iDB2Date1.IsNull)
					return 0;

				return -1;
			}

			iDB2Date iDB2Date2 = ((iDB2Date)obj);
			if (iDB2Date2.IsNull)
				return 1;

			System.DateTime dT = ((iDB2Date)obj).Value;

			// Comparing year, then month, then day gives the same result as comparing the stored
			// dates, because the time is always midnight.
			if (this.m_value.Year < dT.Year) return -1;
			if (this.m_value.Year > dT.Year) return 1;

			if (this.m_value.Month < dT.Month) return -1;
			if (this.m_value.Month > dT.Month) return 1;

			if (this.m_value.Day < dT.Day) return -1;
			if (this.m_value.Day > dT.Day) return 1;

			return 0;
		}

		/// <summary>
		/// Determines whether the current instance of the 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> structure is equal to a 
		/// specified <see cref="IBM.Data.DB2.iSeries.iDB2Date">Object</see> instance.
		/// </summary>
		/// <param name="obj">The <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> 
		/// object to compare against the current instance.</param>
		/// <returns>true if the values of the two objects are the same; false otherwise.</returns>
		public override bool Equals(object obj)
		{
			if (obj == null || obj.GetType() != typeof(iDB2Date))
				return false;

			return (this.CompareTo(obj) == 0);
		}

		/// <summary>
		/// Gets a value that indicates whether two  
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> 
		/// objects are equal.
		/// </summary>
		/// <param name="x">The first structure to compare.</param>
		/// <param name="y">The second structure to compare.</param>
		/// <returns>true if the structures are the same; otherwise, false.</returns>
		public static bool operator == (iDB2Date x, iDB2Date y)
		{
			// Two nulls are equal here, which agrees with CompareTo returning 0 for two nulls.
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
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> 
		/// objects are not equal.
		/// </summary>
		/// <param name="x">The first structure to compare.</param>
		/// <param name="y">The second structure to compare.</param>
		/// <returns>true if the structures are not the same; otherwise, false.</returns>
		public static bool operator != (iDB2Date x, iDB2Date y)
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
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see>, implicitly
		/// </summary>
		/// <param name="i">The System.DateTime to convert.</param>
		/// <returns>An iDB2Date equal in value to the .NET date.</returns>
		public static implicit operator iDB2Date (System.DateTime i)
		{
			return new iDB2Date(i);
		}

		/// <summary>
		/// Converts an 
		/// <see cref="IBM.Data.DB2.iSeries.iDB2Date">iDB2Date</see> to a <see cref="System.String">String</see>, implicitly
		/// </summary>
		/// <param name="i">The iDB2Date to convert.</param>
		/// <returns>A string equal in value to the iDB2Date.</returns>
		public static implicit operator string (iDB2Date i)
		{
			// DateTimeAsString is a global setting, so the same value can convert to different
			// strings depending on it.
			if (iDB2ProviderSettings.DateTimeAsString == true)
				return i.ToNativeFormat();
			else
				return i.ToString();
		}

		/// <summary>
		/// Hashes the native text, so values that are equal under CompareTo hash alike; all nulls
		/// hash to 0.
		/// </summary>
		public override int GetHashCode()
		{
			if (IsNull == true)
				return 0;
			else
				return  ToNativeFormat().GetHashCode();
		}

		// Private constructor (false here doesn't mean null)
		private iDB2Date(bool isNull)  
		{
			// isNull true gives a null value; false gives a non-null 0001-01-01.
			m_value = new System.DateTime(1,1,1,0,0,0,0);
			m_notNull = !isNull;
		}

		// validate that Year...Day are part of a vaild iDB2Date
		private static void ValidateDate(int year, int month, int day) 
		{
			if (year < MinYear || year > MaxYear)
			{
				if (iDB2Trace.Logging)
					iDB2Trace.Log("iDB2Date.ValidateDate - invalid Year {0} specified." , year);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidYear);
			}

			if (month < MinMonth || month > MaxMonth) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2Date.ValidateDate - invalid Month {0} specified." , month);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidMonth);				
			}

			if (day < MinDay || day > MaxDay) 
			{
				if (iDB2Trace.Logging) 
					iDB2Trace.Log("iDB2Date.ValidateDate - invalid day {0} specified." , day);

				throw new ArgumentOutOfRangeException(MPResourceManager.InvalidDay);				
			}
			
		}
	}
}
