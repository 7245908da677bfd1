using System;
using System.Resources;


namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Implementation provides nullable time storage for
	/// iDB2 databases with strong typing and native data input validation.
	/// </summary>
	public struct iDB2Time : IiDB2Nullable, IComparable
	{

		//
		// Public data members
		//

		/// <summary>
		/// Shared/readonly value representing a null iDB2Time. iDB2Time values act just 
		/// like .NET DateTime time values, with the added support for null iseries database values. 
		/// Reading the value of a null iDB2Time raises an exception.  Comparisons of an 
		/// iDB2Time value that is null, to an iDB2Time value that is not, will always return  
		/// that the null value is less then the non-null value.
		/// </summary>
		public static readonly iDB2Time Null = new iDB2Time(true);

		/// <summary>
		/// Max value of the Hour part of the time
		/// </summary>
		public static readonly int MaxHour = 23;

		/// <summary>
		/// Max value of the Minute part of the time
		/// </summary>
		public static readonly int MaxMinute = 59;

		/// <summary>
		/// Max value of the Second part of the time
		/// </summary>
		public static readonly int MaxSecond = 59;

		/// <summary>
		/// Min value of the Hour part of the time
		/// </summary>
		public static readonly int MinHour = 0;

		/// <summary>
		/// Min value of the Minute part of the time
		/// </summary>
		public static readonly int MinMinute = 0;

		/// <summary>
		/// Min value of the Second part of the time
		/// </summary>
		public static readonly int MinSecond = 0;


		//
		// Private Members
		//
		
		private System.DateTime m_value;

		//null indicator
		private bool m_notNull;


		public iDB2Time(System.DateTime dtValue) 
		{
			// Only hour, minute and second are kept, on the date 1/1/0001. Milliseconds and the
			// date part are dropped.
			m_value = new DateTime(1, 1, 1, dtValue.Hour, dtValue.Minute, dtValue.Second, 0);
			m_notNull = true;

		}

		/// <summary>
		/// Constructs an iDB2Time type with specified hour, minute and second.
		/// The time is validated in this constructor.
		/// </summary>
		/// <param name="hour">The initial hour part of the time</param>
		/// <param name="minute">The initial minute part of the time</param>
		/// <param name="second">The initial second part of the time</param>
		/// <exception cref="System.ArgumentOutOfRangeException">If hour, minute or second are out of range</exception>
		public iDB2Time(int hour, int minute, int second) 
		{
			ValidateTime(hour, minute, second);

			// Midnight written as 24:00:00 passes validation and is stored as 00:00:00. This is
			// the only hour value above 23 that is accepted.
			if (hour == 24 && minute == 0 && second == 0)
			{
				hour = 0;
			}

			m_value = new DateTime(1, 1, 1, hour, minute, second, 0);

			m_notNull = true;
		}
        
		/// <summary>
		/// Constructs an iDB2Time type with a string value.  The string can either be in
		/// format: HH.MM.SS, or a format the DateTime parser can understand.
		/// </summary>
		/// <param name="strValue">string in the format: HH.MM.SS, 
		/// or a format the DateTime parser can understand.</param>
		public iDB2Time(string strValue) 
		{
			if (strValue != null) 
			{
				try
				{
					// Text that is not eight characters long skips host parsing by throwing
					// straight into the fallback below.
					if (strValue.Length != 8) // lets avoid exceptions if we know this the wrong value
					{							
						if(iDB2Trace.Tracing)
						{
							iDB2Trace.Trace("iDB2Time(String) - Object is not an iDB2Time object.");
						}

						// Where the length is not the same we will now allow general Date parsing
						// Added 5.1.1. to support VB.NET reports.
						throw new Exception("iDB2Time(" + strValue + ") - Time is not in host format, trying DateTime parser");

					}
					
					// Fixed positions in HH.MM.SS form. The separator characters at offsets 2 and
					// 5 are not checked.
					int hour = Convert.ToInt32(strValue.Substring(0,2));
					int minute = Convert.ToInt32(strValue.Substring(3,2));
					int second = Convert.ToInt32(strValue.Substring(6,2));

					ValidateTime(hour, minute, second);

					// As in the int constructor, 24.00.00 is mapped to 0 here before the
					// DateTime is built.
					if (hour == 24 && minute == 0 && second == 0)
					{
						hour = 0;
					}
					m_value = new DateTime(1, 1, 1, hour, minute, second, 0);
				}
					// 4.1.3. Add OutOfRange exception handling
				catch (ArgumentOutOfRangeException e) 
				{
					// Range errors are rethrown so that bad host-format times do not fall into the
					// DateTime parser.
					throw e;
				}
				catch(Exception)
				{
					if(iDB2Trace.Tracing)
					{
						iDB2Trace.Trace("iDB2Time(" + strValue + ") - Unable to convert to host format.  Trying DateTime parser. ");
					}

					// This is the fallback for any other parse failure. DateTime.Parse may itself
					// throw FormatException, and only the time of day is kept.
					DateTime dt = DateTime.Parse(strValue);
					m_value = new DateTime(1, 1, 1, dt.Hour, dt.Minute, dt.Second, 0);
				}

				//set not null
				m_notNull = true;
			} 
			else 
			{
				//Assign the value and set null
				m_value = new DateTime(1, 1, 1, 0, 0, 0, 0);
				m_notNull = false;
			}
		}

		//
		// Public members
		//

		/// <summary>
		/// Value of time.  Reading the value of a null time raises an exception.
		/// </summary>
		/// <exception cref="System.NullReferenceException">In the event this iDB2Time 
		/// object is null.</exception>
		public System.DateTime Value  
		{
			get 
			{
				if(m_notNull)
				{
					return m_value;
				}
				else
				{
					throw new iDB2NullValueException("iDB2Time");
				}
				
			}
		}

		/// <summary>
		/// Indicates whether or not this iDB2Time has a null value.
		/// </summary>
		public bool IsNull 
		{
			get 
			{
				return (!m_notNull);
			}
		}

		/// <summary>
		/// Gets the Hour of this iDB2Time.
		/// </summary>
		/// <returns>Hour</returns>
		/// <exception cref="System.NullReferenceException">In the event this iDB2Time 
		/// object is null.</exception>
		public int Hour 
		{
			get 
			{
				if(!m_notNull)
					throw new iDB2NullValueException("iDB2Time");
				return m_value.Hour;
			}
		}

		/// <summary>
		/// Gets the Minute of this iDB2Time.
		/// </summary>
		/// <returns>Minute</returns>
		/// <exception cref="System.NullReferenceException">In the event this iDB2Time 
		/// object is null.</exception>
		public int Minute 
		{
			get 
			{
				if(!m_notNull)
					throw new iDB2NullValueException("iDB2Time");
				return m_value.Minute;
			}
		}

		/// <summary>
		/// Gets the Second of this iDB2Time.
		/// </summary>
		/// <returns>Second</returns>
		/// <exception cref="System.NullReferenceException">In the event this iDB2Time 
		/// object is null.</exception>
		public int Second 
		{
			get 
			{
				if(!m_notNull)
					throw new iDB2NullValueException("iDB2Time");
				return m_value.Second;
			}
		}

        /// <summary>
        /// Outputs iDB2Time in the native date and time format:  hh.mm.ss
        /// </summary>
        public string ToNativeFormat() 
		{
			if (m_notNull == false)
				return "Null";

			return string.Format("{0:HH.mm.ss}", m_value);
		}
        
		/// <summary>
		/// Converts iDB2Time to a string.  If iDB2Time is null, returns "Null".
		/// </summary>
		public override string ToString() 
		{
			if (m_notNull == false)
				return "Null";

			return m_value.ToString();
		}


       
		/// <summary>
		/// Compares two objects; positive value if this object is greater than the
		/// object parameter.
		/// If the object parameter is null, an ArgumentException is thrown.		
		/// </summary>
		/// <param name="obj">The object to compare to this object.</param>
		/// <returns></returns>
		public int CompareTo(Object obj) 
		{
			if (obj == null) 
			{
				if (iDB2Trace.Logging) 
				{
					iDB2Trace.Log(this, "The CompareTo method cannot compare against null values.");
				}

				throw new ArgumentException(MPResourceManager.NullCompareValue);
			}

			if (obj.GetType() != typeof(iDB2Time)) 
			{
				if (iDB2Trace.Logging) 
				{
					iDB2Trace.Log(this, "Object is not an iDB2Time object.");
				}

				throw new ArgumentException(MPResourceManager.ObjectTypeNotCorrect(typeof(iDB2Time).ToString()), "obj");
			}

			// To avoid an exception, check to see if current object is null
			if(m_notNull == false)
			{
				// Null sorts before every non-null time, and two nulls compare equal.
				iDB2Time iDB2Time = (iDB2Time)obj;

				// By design: "A null value is considered equal to null, but less than all other values in the ordering."
				if(iDB2Time.IsNull)
					return 0;
				else
					return -1;
			}
			else
			{
				// Check to see if the second parameter is null
				iDB2Time iDB2Time = (iDB2Time)obj;
				if(iDB2Time.IsNull)
					return 1; // By design - "A null is considered equal to null, but less than any other value"
			}

			// Only hour, minute and second are compared. The date part is always 1/1/0001 anyway.
			DateTime dtFrom = ((iDB2Time)obj).Value;

			//comparing hours
			if(m_value.Hour < dtFrom.Hour)
				return (int)-1;
			else if (m_value.Hour > dtFrom.Hour)
				return (int)1;

			//comparing minutes
			if(m_value.Minute < dtFrom.Minute)
				return (int)-1;
			else if (m_value.Minute > dtFrom.Minute)
				return (int)1;

			//comparing seconds
			if(m_value.Second < dtFrom.Second)
				return (int)-1;
			else if (m_value.Second > dtFrom.Second)
				return (int)1;

			//everything is fine, the values compare, return 0
			return (int)0;
		}

		/// <summary>
		/// Check to see if the object passed in is equal to this object.  Provides
		/// definition of equality for iDB2Time type.
		/// </summary>
		/// <param name="obj">The object to compare to this object</param>
		/// <returns>True - obj is an iDB2Time object and is equal to this object</returns>
		public override bool Equals(Object obj) 
		{
			if ((obj == null) || (obj.GetType() != typeof(iDB2Time))) 
			{
				return false;
			}
			// Two null times are equal here, because CompareTo returns 0 for null against null.
			return ( 0 == CompareTo(obj));
		}

		/// <summary>
		/// Check to see if the two iDB2Times provided are equal.
		/// </summary>
		/// <param name="x">Left hand iDB2Time</param>
		/// <param name="y">Right hand iDB2Time</param>
		/// <returns>True is the two iDB2Times are considered equal</returns>
		public static Boolean operator ==(iDB2Time x, iDB2Time y) 
		{
			// 4.1.4. Allow null to null comparisons
			if(x.IsNull && y.IsNull) return true;
			// A null is never equal to a non-null time.
			if(x.IsNull || y.IsNull) return false;
			return (x.CompareTo(y) == 0);
		}

		/// <summary>
		/// Check to see if the two iDB2Times provided are not equal.
		/// </summary>
		/// <param name="x">Left hand iDB2Time</param>
		/// <param name="y">Right hand iDB2Time</param>
		/// <returns>True is the two iDB2Times are not considered equal</returns>
		public static Boolean operator !=(iDB2Time x, iDB2Time y) 
		{
			// 4.1.4. Allow null to null comparisons
			if(x.IsNull && y.IsNull) return false;
			if(x.IsNull || y.IsNull) return true;

			return ! (x.CompareTo(y) == 0);

		}

		// 4.1.4. Support for implicit conversion Date
		/// <summary>
		/// Defines an implicit conversion of a .NET DateTime type to an iDB2Time.
		/// </summary>
		/// <param name="i">a .NET DateTime value</param>
		/// <returns>An iDB2Time holding the time part of the value</returns>
		public static implicit operator iDB2Time (System.DateTime i) 
		{
			return new iDB2Time(i);
		}

        /// <summary>
        /// //defines an implicit conversion of an iDB2Time to .NET string format
        /// </summary>
        public static implicit operator string (iDB2Time i)
        {
            //check our bool flag to see if we should use native formatting or not
            if (iDB2ProviderSettings.DateTimeAsString)
                return i.ToNativeFormat();
            else
                return i.ToString();
        }

		/// <summary>
		/// Gets the hash code for this iDB2Time instance
		/// </summary>
		public override int GetHashCode() 
		{
			if (IsNull) 
			{
				return (0);
			}

			// The hash is based on the hh.mm.ss text, so equal times produce equal hashes. Null
			// always hashes to 0.
			return ToNativeFormat().GetHashCode();
		}

		// Constructor used by null value
		private iDB2Time(bool isNull) 
		{
			m_value = new DateTime(1, 1, 1, 0, 0, 0, 0);
			m_notNull = (!isNull);
		}

		private static void ValidateTime(int hour, int minute, int second)
		{		

			// 24:00:00 is allowed as an alias for midnight. Callers must map it to hour 0 before
			// building a DateTime.
			if (hour == 24 && minute == 0 && second == 0)
			{
				return;
			}

			// Validate Hour
			if (hour < MinHour || hour > MaxHour)
			{
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("iDB2Time.ValidateTime - invalid hour {0} specified.", hour);
				}

				throw new System.ArgumentOutOfRangeException(MPResourceManager.InvalidHour);
			}

			// Validate Minute
			if (minute < MinMinute || minute > MaxMinute)
			{
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("iDB2Time.ValidateTime - invalid minute {0} specified.", minute);
				}    
				throw new System.ArgumentOutOfRangeException(MPResourceManager.InvalidMinute);
			}

			// Validate Second
			if (second < MinSecond || second > MaxSecond)
			{
				if (iDB2Trace.Logging)
				{
					iDB2Trace.Log("iDB2Time.ValidateTime - invalid second {0} specified.", second);
				}
				throw new System.ArgumentOutOfRangeException(MPResourceManager.InvalidSecond);
			}
		}
	}
}
