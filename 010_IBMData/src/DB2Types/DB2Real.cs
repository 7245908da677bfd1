/*
 * Wraps a Single as a nullable value that refuses NaN and both infinities. The constructor throws
 * for those, and default(DB2Real), exposed as Null, is null because its flag stays false. Parse
 * converts text to a value and turns "Null" back into Null. Value and the explicit cast throw on
 * null, and ToString writes "Null" so the text round-trips through Parse.
 */
namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2Real.
    /// </summary>
    public struct DB2Real : INullable
    {
        private Single m_value;
        /// <summary>
        /// Set only by the constructor, so it is false in default(DB2Real).
        /// </summary>
        private bool m_notNull;			     // is set to true by constructor

        //
        // Static fields, properties, methods.
        // 

        public static readonly DB2Real Null = new DB2Real();
        /// <summary>
        /// The literal 0 converts to 0.0f, which is finite and passes the constructor's check.
        /// </summary>
        public static readonly DB2Real Zero = new DB2Real(0);
        public static readonly DB2Real MinValue = new DB2Real(Single.MinValue);
        public static readonly DB2Real MaxValue = new DB2Real(Single.MaxValue);

        public static DB2Real Parse(String szReal)
        {
            if (szReal != null)
            {
                try
                {
                    // Text beyond Single's range fails either in Single.Parse or in the
                    // constructor's infinity check, and the exception is caught below.
                    return new DB2Real(Single.Parse(szReal));
                }
                catch (Exception e)
                {
                    // The "Null" text is matched only after parsing fails. FormatExceptions become
                    // DB2FormatException, and any other exception is handed to ADP.TraceException
                    // and thrown.
                    if (szReal == "Null")
                        return DB2Real.Null;
                    else if (e is FormatException)
                        throw ADP.TraceException(new DB2FormatException());
                    else
                        throw ADP.TraceException(e);
                }
            }
            else
                throw ADP.ArgumentNull("szReal");
        }

        //
        // constructor
        //

        // initialize a DB2Real to db2Real.Value.
        public DB2Real(Single value)
        {
            // Every construction path, including the implicit conversion, comes through this
            // check, so every non-null instance holds a finite number.
            if ((Single.IsInfinity(value)) ||
                (Single.IsNaN(value)))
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
        public Single Value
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

        // from wrapped Single to Single  
        public static explicit operator Single(DB2Real source)
        {
            return source.Value;
        }

        // from Single to wrapped Single 
        public static implicit operator DB2Real(Single source)
        {
            // Implicit, so assigning a NaN or infinite float throws at the point of assignment.
            return new DB2Real(source);
        }

        //
        // Utility methods
        //

        // ToString method, override
        public override String ToString()
        {
            // Non-null values use the current culture's default format.
            if (!m_notNull)
                return "Null";
            else
                return m_value.ToString();
        }
    }
}
