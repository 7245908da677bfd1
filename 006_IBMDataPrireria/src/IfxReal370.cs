using System;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Represents an Prireria REAL value, which uses the IBM hexadecimal floating point format, to be stored
    /// into or retrieved from an Prireria data source.
    /// </summary>
    /// <remarks>
    /// The IBM hexadecimal floating point format has the following format:       
    ///  sign (1-bit), exponent (7-bit), mantissa (24-bit). 
    /// The exponent has a bias of 64 to avoid a separate exponential sign bit, 
    /// The mantissa is an unsigned fraction (0 &lt;= |f| &lt; 1).
    /// </remarks>
    public struct IfxReal370 : INullable
    {
        /// <summary>
        /// Held as a double; the constructor rejects NaN and infinities but not values beyond
        /// MaxValue and MinValue.
        /// </summary>
        private double m_value;
        /// <summary>
        /// false in default(IfxReal370), which is what Null relies on.
        /// </summary>
        private bool m_notNull;

        /// <summary>
        /// Converts a string containing the C-language string representation of a real number to its
        /// IfxReal370 floating-point number equivalent.
        /// </summary>
        public static IfxReal370 Parse(string szReal370)
        {
            if (szReal370 == null)
                throw ADP.ArgumentNull("szReal370");
            try
            {
                // double.Parse follows the current culture's number format.
                return new IfxReal370(double.Parse(szReal370));
            }
            catch (Exception e)
            {
                // "Null" is checked only after parsing fails, so ToString output of a null value
                // parses back to Null.
                if (szReal370 == "Null")
                {
                    return IfxReal370.Null;
                }

                // Format errors are wrapped as IfxFormatException; others such as
                // OverflowException, or Overflow from the constructor, are passed through.
                if (e is FormatException)
                {
                    throw ADP.TraceException(new IfxFormatException());
                }
                else
                {
                    throw ADP.TraceException(e);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the IfxReal370 structure.  
        /// </summary>
        public IfxReal370(double value)
        {
            // NaN and infinities have no finite form for this type, so they are rejected as
            // overflow.
            if (Double.IsNaN(value) || Double.IsInfinity(value))
            {
                throw ADP.Overflow();
            }

            m_value = value;
            m_notNull = true;
        }

        /// <summary>
        /// Gets the value from the IfxReal370 structure.  
        /// </summary>
        public double Value
        {
            get 
            {
                if(m_notNull == false)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }
                return m_value; 
            }
        }

        /// <summary>
        /// Returns true if the IfxReal370 class has a null value.
        /// </summary>
        public bool IsNull
        {
            get { return !m_notNull; }
        }

        /// <summary>
        /// Converts an IfxReal370 class to a double.  
        /// </summary>
        public static explicit operator double(IfxReal370 source) {
            return source.Value;
        }

        /// <summary>
        /// Converts a double to an IfxReal370 class.  
        /// </summary>
        public static implicit operator IfxReal370(double source) {
            // The implicit conversion throws on NaN or infinity like the constructor.
            return new IfxReal370(source);
        }

        /// <summary>
        /// Returns the string value of the class.
        /// </summary>
        public override String ToString()
        {
            if (m_notNull == false)
            {
                return "Null";
            }
            return m_value.ToString();
        }

        public static readonly IfxReal370 Null = new IfxReal370();
        /// <summary>
        /// Zero comes from the constructor, so it is not null.
        /// </summary>
        public static readonly IfxReal370 Zero = new IfxReal370(0.0);
        /// <summary>
        /// These bounds are stated as constants only; nothing in this struct clamps or checks
        /// against them.
        /// </summary>
        public static readonly IfxReal370 MaxValue = new IfxReal370(7.2E75);
        public static readonly IfxReal370 MinValue = new IfxReal370(-7.2E75);
    }    
}
