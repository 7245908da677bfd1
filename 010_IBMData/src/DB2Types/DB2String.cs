namespace IBM.Data.DB2Types
{
    using System;
    using System.Data.SqlTypes;
    using IBM.Data.DB2;

    /// <summary>
    /// Summary description for DB2String.
    /// </summary>
    public struct DB2String : INullable
    {
        private string m_value;
        private bool m_notNull;			// is set to true by constructor

        //
        // Static fields, properties, methods.
        // 
        public static readonly DB2String Null = new DB2String();

        //
        // constructors
        //

        public DB2String(String value)
        {
            m_value = value;
            // A null string yields the Null value, so wrapping null never produces a non-null
            // wrapper.
            m_notNull = value == null ? false : true;
        }

        //
        // Properties 
        //

        // IsNull, required by INullable
        public bool IsNull { get { return !m_notNull; } }

        // Only return Value if not Null

        public String Value
        {
            get
            {
                // Null throws rather than returning the null reference held.
                if (!m_notNull)
                    throw ADP.TraceException(new DB2NullValueException());

                return m_value;
            }
        }

        //
        // Conversion operators
        //	  
        // from wrapped String to String   
        public static explicit operator String(DB2String source)
        {
            // Unwrapping Null throws; it does not return null.
            return source.Value;
        }

        // from String to wrapped String. 
        public static implicit operator DB2String(String source)
        {
            return new DB2String(source);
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
                return m_value;
        }
    }
}
