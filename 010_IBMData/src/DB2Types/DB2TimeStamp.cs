namespace IBM.Data.DB2Types
{
    using System;
    using System.Globalization;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2TimeStamp.
    /// </summary>
    public struct DB2TimeStamp : INullable
    {
        private string m_value;
        private DateTime m_dtvalue_;
        private bool m_notNull;			// is set to true by constructor
        private bool m_isTimeStamp;
        //is24hrFormat identifies 2006-12-31-24.00.00.000000 time format
        private bool m_is24hrFormat;
        private bool m_InvalidData;

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2TimeStamp Null = new DB2TimeStamp();
        /// <summary>
        /// 24:00 times cannot be held in a DateTime, so MaxValue is built from the 26-character
        /// string constructor and is marked as 24-hour.
        /// </summary>
        public static readonly DB2TimeStamp MinValue = new DB2TimeStamp(1, 1, 1, 0, 0, 0, 0);
        // This is a workaround to support the 24:00:00 format for timestamps.  Without it the Parse function with the default
        // date time format will fail when it parses an 2005-12-31-24.00.00.000000 timestamp.
        public static readonly DB2TimeStamp MaxValue = new DB2TimeStamp("9999-12-31-24.00.00.000000");

        //
        // Parses a timestamp with the regional settings or the YYYY-MM-DD-HH.MI.SS.FFFFFF format
        // 
        public static DB2TimeStamp Parse(String szTimestamp)
        {
            // Entry full point
            bool tracingOn = DB2Trace.IsTraceOn();
            ulong functionEntry = 0;

            if (tracingOn)
            {
                DB2Trace.PDEntry1(446891252u, 6u, 0,
                    szTimestamp
                    );
            }

            try
            {
                DateTime dtTimeStamp;
                try
                {
                    // Parsing using regional settings (administrator settings)
                    dtTimeStamp = DateTime.Parse(szTimestamp);
                }
                catch (Exception e)
                {
                    if (tracingOn)
                        functionEntry |= (ulong)1;

                    if (e is FormatException)
                    {
                        if (szTimestamp == "Null")
                            return DB2TimeStamp.Null;

                        // Trying to parse with YYYY-MM-DD-HH.MI.SS format
                        try
                        {
                            if (tracingOn)
                                functionEntry |= (ulong)2;
                            // The accepted lengths are 19 (up to seconds, with the trailing '.'
                            // cut off) and 21 through 26 (one to six fraction digits). Length 20
                            // would end on a bare '.'.
                            if ((szTimestamp.Length > 20 && szTimestamp.Length <= 26) || szTimestamp.Length == 19)
                            {
                                // Timestamp strings may carry fewer than six fraction digits,
                                // so the format is cut to the length of the string.
                                string parseWith = "yyyy-MM-dd-HH.mm.ss.ffffff";
                                if (szTimestamp.Length != 26)
                                {
                                    // Example: a 23-character string is parsed with
                                    // "yyyy-MM-dd-HH.mm.ss.fff".
                                    parseWith = parseWith.Remove(szTimestamp.Length);
                                }

                                try
                                {
                                    dtTimeStamp = DateTime.ParseExact(szTimestamp, parseWith, null);
                                }
                                catch (Exception exChk)
                                {
                                    if (tracingOn)
                                        DB2Trace.PDData1(446891252u, 10u, 6u, 0, exChk.Message);

                                    if (tracingOn)
                                        functionEntry |= (ulong)4;
                                    // Continue processing, regardless of the last exception.
                                    return new DB2TimeStamp(szTimestamp);
                                }
                            }
                            else
                            {
                                // if this isnt the correct size of data then throw an exception
                                throw ADP.TraceException(new DB2FormatException());
                            }
                        }
                        catch (Exception cefe)
                        {
                            if (tracingOn)
                                DB2Trace.PDData1(446891252u, 30u, 6u, 0, cefe.Message);

                            // the format is not very good either
                            if (tracingOn)
                                functionEntry |= (ulong)8;
                            throw ADP.TraceException(new DB2FormatException());
                        }
                        if (tracingOn)
                            functionEntry |= (ulong)16;
                    }
                    else
                    {
                        if (tracingOn)
                            functionEntry |= (ulong)32;
                        // Non-format errors, including a null argument, are rethrown as they are.
                        throw e;
                    }
                }
                if (tracingOn)
                    functionEntry |= (ulong)64;
                return new DB2TimeStamp(dtTimeStamp);
            }
            finally
            {
                if (tracingOn)
                {
                    DB2Trace.PDExit(446891252u, 0, functionEntry);
                }
            }
        }


        //
        // 
        // 
        public DB2TimeStamp(int year, int month, int day, int hour, int minute, int second, int microsecond)
        {
            //By default consider the time to be standard format which is not 2006-12-31-24.00.00.000000
            m_InvalidData = false;
            m_isTimeStamp = true;
            m_notNull = true;

            //check if the time is in the new format
            //we dont need to parse the data again
            if (hour == 24 && minute == 0 && second == 0 && microsecond == 0)
            {
                m_is24hrFormat = true;
                m_value = String.Format("{0:D4}-{1:D2}-{2:D2}-{3:D2}.{4:D2}.{5:D2}.{6:D6}",
                                      year, month, day, hour, minute, second, microsecond);
                m_dtvalue_ = new DateTime(year, month, day);
            }
            else
            {
                //This is not 2006-12-31-24.00.00.000000 format, hence all subsequent code is meant for time in standard import/export format yyyy-MM-DD.00.00.00.000000
                m_is24hrFormat = false;
                try
                {
                    m_dtvalue_ = new DateTime(year, month, day, hour, minute, second);
                }
                catch (Exception e) // If a date or time field is invalid, the data is marked as invalid
                {
                    // An invalid field does not throw here. The value is marked invalid, and
                    // reading it through m_dtvalue throws later.
                    m_dtvalue_ = DateTime.MaxValue;
                    m_InvalidData = true;
                    m_value = null;
                    return;
                }
                // One microsecond is 10 ticks.
                m_dtvalue_ = m_dtvalue_.AddTicks((long)(microsecond * 10));
                // m_value is generated on demand in ToString
                m_value = null;
            }
        }

        // This is the public ctor
        // 
        //
        public DB2TimeStamp(DateTime dtvalue)
        {
            // Entry full point
            bool tracingOn = DB2Trace.IsTraceOn();
            ulong functionEntry = 0;

            if (tracingOn)
            {
                DB2Trace.PDEntry1(446891253u, 6u, 0,
                    dtvalue.ToString()
                    );
            }

            // By default consider the time to be standard format which is not 2006-12-31-24.00.00.000000
            m_InvalidData = false;
            m_isTimeStamp = true;
            m_is24hrFormat = false;
            m_dtvalue_ = dtvalue;
            m_value = null;
            m_notNull = true;
            if (tracingOn)
            {
                DB2Trace.PDExit1(446891253u, 0, functionEntry,
                    6u, 0, m_value
                    );
            }
        }

        // This constructor is used by the reader to generate a DB2Timestamp.
        // 
        unsafe internal DB2TimeStamp(byte* pInputBuffer, DateTime dtvalue, bool timestamp)
        {
            m_InvalidData = false;
            m_isTimeStamp = timestamp;
            m_is24hrFormat = false;
            m_dtvalue_ = dtvalue;
            m_value = null;

            if (timestamp)
            {
                long lTmp;

                // Digits 23 to 25 are the last three of six fraction digits, scaled in ticks (100
                // ns units): for example "123" gives 10000+2000+300 = 12300.
                lTmp = ((long)pInputBuffer[23] - '0') * 10000;
                lTmp += ((long)pInputBuffer[24] - '0') * 1000;
                lTmp += ((long)pInputBuffer[25] - '0') * 100;
                // AddTicks returns a new DateTime, so the result is stored back in m_dtvalue_.
                m_dtvalue_ = m_dtvalue_.AddTicks(lTmp);

            }
            m_notNull = true;
        }

        // Internal ctor
        // used to generate a DB2 timestamp with a string type

        internal DB2TimeStamp(String szTimeStamp)
        {
            // Entry full point
            bool tracingOn = DB2Trace.IsTraceOn();
            ulong functionEntry = 0;

            if (tracingOn)
            {
                DB2Trace.PDEntry1(446825729u, 6u, 0,
                    szTimeStamp);
            }

            //this ctor processes the time in a format where even though when we do import or export
            //the time is 24.00.00.0000000, we write it to cursor as 2006-12-31-24.00.00.000000
            //This will happen only for 26 length time strings.
            //For a length of 26, the first 11 chars give the yyyy-MM-dd- part, next 15 give .00.00.00.000000
            //ie. is24hrFormat = true
            m_InvalidData = false;
            if (szTimeStamp.Length == 26)
            {
                string s1 = szTimeStamp.Substring(0, 11);
                // Characters 11 to 25 hold the time part. Only "24.00.00.000000" is accepted.
                string s2 = szTimeStamp.Substring(11, 15);
                //Only the 24 hour time is accepted here.
                //2006-05-13-24.00.00.000000
                if (s2 == "24.00.00.000000")
                {
                    try
                    {
                        m_dtvalue_ = DateTime.ParseExact(s1, "yyyy-MM-dd-", null);
                    }
                    catch (Exception ex1)
                    {
                        if (tracingOn)
                            DB2Trace.PDData1(446825729u, 50u, 6u, 0, ex1.Message);
                        throw ADP.TraceException(new DB2FormatException());
                    }
                }
                else
                {
                    //This means the timestring is of length 26 but not a proper 26 length string
                    throw ADP.TraceException(new DB2FormatException());
                }
                m_isTimeStamp = true;
                m_is24hrFormat = true;
                // The original text is kept, so ToString returns exactly the input.
                m_value = szTimeStamp;
                m_notNull = true;
            }
            else
            {
                //At this ctor, whenever the timestring length is not exactly equal to "26", we need to throw exception.
                throw ADP.TraceException(new DB2FormatException());
            }

            if (tracingOn)
            {
                DB2Trace.PDExit(446825729u, 0, functionEntry);
            }
        }


        // The date and time held internally.
        // 
        //
        internal DateTime InternalDateTime { get { return m_dtvalue; } }

        //
        // Properties 
        //
        public DateTime Value
        {
            get
            {
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                //m_value is an object valid for only import and export and not for table columns since
                //SQL_ATTR_OUTPUT_NTS is always 0 for export and import
                //Meaning IDataReader.GetValue() can never return a 24hr format timestamp ie. 2006-12-31-24.00.00.000000
                if (m_is24hrFormat)
                    throw ADP.TraceException(new InvalidCastException());

                return m_dtvalue;
            }
        }

        //
        // 
        //
        internal bool Is24hrFormat { get { return m_is24hrFormat; } }

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        //
        // 
        //
        // Throws if the timestamp was built from invalid date or time fields.
        private DateTime m_dtvalue
        {
            get
            {
                // Every read of the date goes through this property, so data marked invalid throws
                // a format error on access, including from ToString.
                if (m_InvalidData)
                {
                    throw ADP.TraceException(new DB2FormatException());
                }
                return m_dtvalue_;
            }
            set { m_dtvalue_ = value; }
        }

        //
        // Conversion operators
        //	  

        // from wrapped DateTime to DateTime   
        public static explicit operator DateTime(DB2TimeStamp source)
        {

            return source.Value;
        }

        // from DateTime to wrapped DateTime. 
        public static implicit operator DB2TimeStamp(DateTime source)
        {

            return new DB2TimeStamp(source);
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
                // The string is cached in this copy of the struct only.
                if (null == m_value) // if it hasn't been generated then go ahead and do it now.
                {
                    if (m_isTimeStamp)
                    {
                        // This fixed DB2 form round-trips through the ParseExact path in Parse.
                        m_value = m_dtvalue.ToString("yyyy-MM-dd-HH.mm.ss.ffffff");
                    }
                    else // if it's just a date then use ShortDatePattern
                    {
                        DateTimeFormatInfo info = CultureInfo.CurrentCulture.DateTimeFormat;
                        m_value = m_dtvalue.ToString(info.ShortDatePattern); // try the ShortDatePattern
                    }
                }
                return m_value;
            }
        } // end ToString

    } // end class DB2TimeStamp
}
