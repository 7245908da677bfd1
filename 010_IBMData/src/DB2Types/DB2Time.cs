/*
 * Wraps a TimeSpan as a nullable time of day limited to zero through exactly 24 hours inclusive,
 * so 24:00:00 is representable as MaxValue. The constructor enforces that range and sets the
 * non-null flag. Parse reads text, checks it against MinValue and MaxValue, and maps the texts
 * "Null" and "24:00:00" to the matching static values when parsing fails. ToString writes hours,
 * minutes and seconds with the current culture's time separator and handles the 24-hour value
 * separately.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Time.
    /// </summary>
    public struct DB2Time : INullable
    {
        /// <summary>
        /// Fractions of a second are kept here but dropped by ToString.
        /// </summary>
        private TimeSpan m_value;
        private bool m_notNull;			// is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Time Null = new DB2Time();
        public static readonly DB2Time MinValue = new DB2Time(TimeSpan.Zero);
        /// <summary>
        /// A TimeSpan of 24 hours is one day, so its Hours property is 0. ToString compares against
        /// this value to print it correctly.
        /// </summary>
        public static readonly DB2Time MaxValue = new DB2Time(new TimeSpan(24, 0, 0));

        public static DB2Time Parse(String szTime)
        {
            if (szTime != null)
            {
                try
                {
                    // Day notation such as "1.00:00:00" parses to exactly 24 hours and is
                    // accepted. "1.00:00:01" is past MaxValue and fails the check below.
                    TimeSpan tmSpan = TimeSpan.Parse(szTime);

                    // Negative spans also fail here, and the exception thrown is caught by the
                    // catch below like any other.
                    if (tmSpan < MinValue.Value || tmSpan > MaxValue.Value)
                        throw ADP.TraceException(new DB2FormatException());
                        
                    return new DB2Time(tmSpan);
                }
                catch (Exception e)
                {
                    // These texts are matched exactly and only after TimeSpan.Parse or the range
                    // check has thrown. Any other FormatException becomes DB2FormatException, and
                    // the rest are handed to ADP.TraceException and thrown.
                    if (szTime == "Null")
                        return DB2Time.Null;
                    else if (szTime == "24:00:00")
                        return MaxValue;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);                        
                }
            }
            else
                throw ADP.ArgumentNull("szTime");
        }

        //
        // constructors
        //

        public DB2Time(TimeSpan value)
        {
            // 864000000000 ticks is 24 h × 3600 s × 10,000,000 ticks per second, so exactly
            // 24:00:00 passes and one tick more throws.
            if (value.Ticks < 0 || value.Ticks > 864000000000)
                throw ADP.TraceException(new DB2FormatException());
            
            m_value = value;
            m_notNull = true;
        }

        //
        // Properties 
        //

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        // Value, throws if Null
        public TimeSpan Value
        {
            get
            {
                // A null instance throws rather than returning TimeSpan.Zero, which keeps Null
                // distinct from MinValue.
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_value;
            }
        }

        //
        // Conversion operators
        //	  

        // from wrapped TimeSpan to TimeSpan   
        public static explicit operator TimeSpan(DB2Time source)
        {
            return source.Value;
        }

        // from TimeSpan to wrapped DB2Time. 
        public static implicit operator DB2Time(TimeSpan source)
        {
            // Implicit, so assigning a negative or over-24-hour TimeSpan throws DB2FormatException
            // at the point of assignment.
            return new DB2Time(source);
        }

        //
        // Utility methods
        //

        // ToString method, override
        public override String ToString()
        {
            if (!m_notNull)
                return "Null";
            else
            {
                // The separator follows the current culture, so the text is not always
                // colon-separated.
                System.Globalization.DateTimeFormatInfo timeFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
                string timeSeparator = timeFormat.TimeSeparator;

                // With the new TimeSpan structure the time can be 24:00:00.  So we have to custom process that.
                if (m_value == MaxValue.Value)
                {
                    // Needed because the 24-hour span has Days 1 and Hours 0, so the general
                    // format below would print 00.
                    return String.Format("24{0}00{0}00", timeSeparator);
                }
                else 
                {
                    // Days and fractions are not written: 1:05:09.5 prints as 01:05:09 with a
                    // colon separator.
                    return String.Format("{0:D2}{3}{1:D2}{3}{2:D2}", m_value.Hours, m_value.Minutes, m_value.Seconds, timeSeparator);
                }
            }
        }
    }
}
