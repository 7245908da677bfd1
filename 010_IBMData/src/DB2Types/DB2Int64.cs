/*
 * Wraps an Int64 as a nullable value. Constructed instances are non-null, and default(DB2Int64),
 * exposed as Null, is null because m_notNull is left false. Parse converts text with Int64.Parse
 * and turns the text "Null" back into Null. Value and the explicit cast throw
 * DB2NullValueException on null, and ToString writes "Null" for that case, so Parse can read it
 * back.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Int64.
    /// </summary>
    public struct DB2Int64 : INullable
    {
        private Int64 m_value;
        private bool m_notNull;			// is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Int64 Null = new DB2Int64();
        /// <summary>
        /// Zero is a non-null 0, distinct from Null.
        /// </summary>
        public static readonly DB2Int64 Zero = new DB2Int64(0);
        public static readonly DB2Int64 MinValue = new DB2Int64(Int64.MinValue);
        public static readonly DB2Int64 MaxValue = new DB2Int64(Int64.MaxValue);

        public static DB2Int64 Parse(String szInt64)
        {
            if (szInt64 != null)
            {
                try
                {
                    // Int64.Parse throws OverflowException for text beyond the 64-bit range, such
                    // as "9223372036854775808", and that exception goes to the final branch below.
                    return new DB2Int64(Int64.Parse(szInt64));
                }
                catch (Exception e)
                {
                    // The "Null" comparison runs only after parsing fails.
                    if (szInt64 == "Null")
                        return DB2Int64.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szInt64");
        }

        //
        // Constructor
        //

        public DB2Int64(Int64 value)
        {
            // No range check is needed, since any Int64 is valid.
            m_value = value;
            m_notNull = true;
        }

        //
        // Properties
        // 

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        // Value, throws if Null
        public Int64 Value
        {
            get
            {
                // A null instance throws rather than returning 0.
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_value;
            }
        }

        //
        // Conversion operators
        //

        // from wrapped Int64 to Int64  
        public static explicit operator Int64(DB2Int64 source)
        {
            // Explicit because a null source throws instead of converting.
            return source.Value;
        }

        // from Int64 to wrapped Int64. 
        public static implicit operator DB2Int64(Int64 source)
        {
            return new DB2Int64(source);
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
