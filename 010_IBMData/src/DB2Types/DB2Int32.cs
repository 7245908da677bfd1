/*
 * Wraps an Int32 as a nullable value. The constructor marks every instance it builds as non-null,
 * while default(DB2Int32), exposed as Null, stays null. Parse reads text with Int32.Parse and maps
 * the text "Null" back to Null. Value and the explicit cast throw on null, and ToString writes
 * "Null" for it, so the two round-trip.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Int32.
    /// </summary>
    public struct DB2Int32 : INullable
    {
        private Int32 m_value;
        private bool m_notNull;			// is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Int32 Null = new DB2Int32();
        /// <summary>
        /// Zero holds 0 and is not null, unlike Null.
        /// </summary>
        public static readonly DB2Int32 Zero = new DB2Int32(0);
        public static readonly DB2Int32 MinValue = new DB2Int32(Int32.MinValue);
        public static readonly DB2Int32 MaxValue = new DB2Int32(Int32.MaxValue);

        public static DB2Int32 Parse(String szInt32)
        {
            if (szInt32 != null)
            {
                try
                {
                    // Text outside -2147483648 to 2147483647, such as "3000000000", makes
                    // Int32.Parse throw OverflowException, which takes the last branch below.
                    return new DB2Int32(Int32.Parse(szInt32));
                }
                catch (Exception e)
                {
                    // Only reached once parsing has failed, since "Null" is never a valid number.
                    if (szInt32 == "Null")
                        return DB2Int32.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szInt32");
        }

        //
        // Constructor
        //

        public DB2Int32(Int32 value)
        {
            // Every Int32 is accepted without a range check.
            m_value = value;
            m_notNull = true;
        }

        //
        // Properties
        // 

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        // Value, throws if Null
        public Int32 Value
        {
            get
            {
                // Throwing instead of returning 0 keeps a null value from being read as Zero.
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_value;
            }
        }

        //
        // Conversion operators
        //

        // from wrapped Int32 to Int32  
        public static explicit operator Int32(DB2Int32 source)
        {
            // Explicit because a null source throws.
            return source.Value;
        }

        // from Int32 to wrapped Int32. 
        public static implicit operator DB2Int32(Int32 source)
        {
            return new DB2Int32(source);
        }

        //
        // Utility methods
        //

        // ToString method, override
        public override String ToString()
        {
            // Non-null values are written in the current culture's default integer format.
            if (!m_notNull)
                return "Null";
            else
                return m_value.ToString();
        }
    }
}
