/*
 * Wraps a Double as a nullable value that refuses NaN and both infinities. The constructor throws
 * for those, and default(DB2Double), exposed as Null, is null because its flag stays false. Parse
 * turns text into a value, or back into Null for the text "Null". Value and the explicit cast
 * throw on null, and ToString writes "Null" so that Parse can read it back.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Double.
    /// </summary>
    public struct DB2Double : INullable
    {
        private Double m_value;
        /// <summary>
        /// Set only by the constructor, so it is false in default(DB2Double).
        /// </summary>
        private bool m_notNull;			     // is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Double Null = new DB2Double();
        /// <summary>
        /// The literal 0 converts to 0.0, which passes the NaN and infinity check.
        /// </summary>
        public static readonly DB2Double Zero = new DB2Double(0);
        public static readonly DB2Double MinValue = new DB2Double(Double.MinValue);
        public static readonly DB2Double MaxValue = new DB2Double(Double.MaxValue);

        public static DB2Double Parse(String szDouble)
        {
            if (szDouble != null)
            {
                try
                {
                    // If Double.Parse accepts the text as NaN or infinity, the constructor's
                    // exception lands in the catch below.
                    return new DB2Double(Double.Parse(szDouble));
                }
                catch (Exception e)
                {
                    // The "Null" text fails Double.Parse and is mapped back to Null here. Other
                    // FormatExceptions become DB2FormatException, and anything else is handed to
                    // ADP.TraceException and thrown.
                    if (szDouble == "Null")
                        return DB2Double.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szDouble");
        }

        //
        // constructor
        //

        // initialize a DB2Double to db2Double.Value.
        public DB2Double(Double value)
        {
            // Every construction path comes through here, including the implicit conversion, so
            // every non-null instance holds a finite number.
            if ((Double.IsNaN(value)) ||
                (Double.IsInfinity(value)))
                throw ADP.Overflow();

            m_value = value;
            m_notNull = true;
        }

        //
        // Properties
        // 

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        // Value, throws if Null
        public Double Value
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

        // from wrapped Double to Double  
        public static explicit operator Double(DB2Double source)
        {
            return source.Value;
        }

        // from double to wrapped Double 
        public static implicit operator DB2Double(Double source)
        {
            // Implicit, so assigning a NaN or infinite double throws at the point of assignment.
            return new DB2Double(source);
        }

        //
        // Utility methods
        //

        // ToString method, override
        public override String ToString()
        {
            // Non-null values use the current culture's default format, which Double.Parse reads
            // back in that same culture.
            if (!m_notNull)
                return "Null";
            else
                return m_value.ToString();
        }
    }
}
