/*
 * Wraps an Int16 as a nullable value. Every constructed instance is non-null, and
 * default(DB2Int16), exposed as Null, is null because m_notNull stays false. Parse maps text to a
 * value and turns the text "Null" back into Null. Value and the explicit cast throw
 * DB2NullValueException on null, and ToString writes "Null", so ToString and Parse round-trip.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Int16.
    /// </summary>
    public struct DB2Int16 : INullable
    {
        private Int16 m_value;
        private bool m_notNull;			// is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Int16 Null = new DB2Int16();
        /// <summary>
        /// Zero differs from Null: it holds 0 and IsNull is false.
        /// </summary>
        public static readonly DB2Int16 Zero = new DB2Int16(0);
        public static readonly DB2Int16 MinValue = new DB2Int16(Int16.MinValue);
        public static readonly DB2Int16 MaxValue = new DB2Int16(Int16.MaxValue);

        public static DB2Int16 Parse(String szInt16)
        {
            if (szInt16 != null)
            {
                try
                {
                    // Int16.Parse throws OverflowException for text outside -32768 to 32767, such
                    // as "40000". That is not a FormatException, so it goes to the last branch
                    // below.
                    return new DB2Int16(Int16.Parse(szInt16));
                }
                catch (Exception e)
                {
                    // Checked only after parsing fails, so ordinary numbers never reach this
                    // string comparison.
                    if (szInt16 == "Null")
                        return DB2Int16.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szInt16");
        }

        //
        // Constructor
        //

        public DB2Int16(Int16 value)
        { 
            // Any Int16 is accepted, so there is no range check.
            m_value = value; 
            m_notNull = true; 
        }

        //
        // Properties 
        // 

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        // Value, throws if Null
        public Int16 Value
        {
            get
            {
                // A null instance throws here rather than returning 0, which keeps Null distinct
                // from Zero.
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_value;
            }
        }

        //
        // Conversion operators
        //

        // from wrapped Int16 to Int16  
        public static explicit operator Int16(DB2Int16 source) 
        {
            // Explicit because a null source throws instead of yielding a number.
            return source.Value; 
        }

        // from Int16 to wrapped Int16. 
        public static implicit operator DB2Int16(Int16 source)
        { 
            return new DB2Int16(source); 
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
                return m_value.ToString();
        }
    }
}
