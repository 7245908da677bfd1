/*
 * Wraps a DateTime as a nullable date value. The constructor keeps only the year, month and day,
 * so any time of day is dropped. A default-constructed instance, exposed as Null, is null because
 * m_notNull stays false. Parse, Value, ToString and both conversion operators check that flag, and
 * Parse accepts the text "Null" that ToString writes for a null instance.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Globalization;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Date.
    /// </summary>
    public struct DB2Date : INullable
    {
        /// <summary>
        /// Always midnight of the stored day, because the constructor rebuilds it from year, month
        /// and day alone.
        /// </summary>
        private DateTime m_value;
        private bool m_notNull;			// is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Date Null = new DB2Date();
        /// <summary>
        /// Both go through the constructor, so MaxValue keeps the last day but not its final tick.
        /// </summary>
        public static readonly DB2Date MinValue = new DB2Date(DateTime.MinValue);
        public static readonly DB2Date MaxValue = new DB2Date(DateTime.MaxValue);

        public static DB2Date Parse(String szDate)
        {
            if (szDate != null)
            {
                try
                {
                    // DateTime.Parse uses the current culture, which is the same culture ToString
                    // formats with. A text carrying a time, such as a date at 15:30, still yields
                    // that day at midnight.
                    return new DB2Date(DateTime.Parse(szDate));
                }
                catch (Exception e)
                {
                    // "Null" is tested only after parsing fails. A FormatException becomes
                    // DB2FormatException, and any other exception is handed to ADP.TraceException
                    // and thrown.
                    if (szDate == "Null")
                        return DB2Date.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szDate");
        }

        //
        // constructors
        //

        public DB2Date(DateTime value)
        {
            // new DateTime(year, month, day) drops hours, minutes, seconds and ticks, and the
            // result has Kind Unspecified whatever the input's Kind was.
            m_value = new DateTime(value.Year, value.Month, value.Day);
            m_notNull = true;
        }

        //
        // Properties 
        //

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }


        // Value, throws if Null
        public DateTime Value
        {
            get
            {
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_value;
            }
        }

        //
        // Conversion operators
        //

        // from wrapped DateTime to DateTime   
        public static explicit operator DateTime(DB2Date source)
        {
            // Explicit because a null source makes Value throw instead of yielding a date.
            return source.Value;
        }

        // from DateTime to wrapped DateTime. 
        public static implicit operator DB2Date(DateTime source)
        {
            return new DB2Date(source);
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
                // The output depends on the current culture, and only the date part is written.
                DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
                return m_value.ToString(info.ShortDatePattern);
            }
        }
    }
}
