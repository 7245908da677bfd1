/*
 * Holds a nullable double, with null stored as a false m_notNull flag. Values come from the double
 * constructor, the implicit conversion, or Parse, which also accepts the text "Null" that ToString
 * writes for the null instance. NaN and infinity are refused with an overflow error. Value and the
 * explicit conversion to double throw IfxNullValueException on null.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Runtime.CompilerServices;

    internal struct IfxReal370 : INullable
    {
        /// <summary>
        /// Left at the default value, so m_notNull is false and it reports IsNull.
        /// </summary>
        public static readonly IfxReal370 Null;
        public static readonly IfxReal370 Zero = new IfxReal370(0d);
        public static readonly IfxReal370 MaxValue = new IfxReal370(7.2e+75);
        public static readonly IfxReal370 MinValue = new IfxReal370(-7.2e+75);
        private double m_value;
        private bool m_notNull;

        public static IfxReal370 Parse(string szReal370)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891651u, 6, 0, szReal370);
            }

            // A null string is refused through ADP.ArgumentNull rather than giving the null
            // instance.
            if (szReal370 != null)
            {
                IfxReal370 returnValue;

                try
                {
                    // double.Parse uses the current culture, so "1.5" gives 1.5 under an
                    // invariant-style culture. Any exception from parsing or from the constructor
                    // is handled in the catch below.
                    returnValue = new IfxReal370(double.Parse (szReal370));

                    if (blTraceOn)
                    {
                        IfxTrace.PDExit1(446891651u, 0, scopeID, 6, 0, (object)returnValue);
                    }

                    return returnValue;
                }
                catch (Exception ex)
                {
                    // The text "Null" fails double.Parse and is turned into the null instance
                    // here, so Parse reverses ToString for null; the match is case-sensitive.
                    if (szReal370 ==   "Null")
                    {
                        returnValue = IfxReal370.Null;

                        if (blTraceOn)
                        {
                            IfxTrace.PDExit1(446891651u, 0, scopeID, 6, 0, (object)returnValue);
                        }

                        return returnValue;
                    }

                    // Number text that cannot be read becomes IfxFormatException; any other
                    // failure is passed on through ADP.TraceException.
                    if (ex is FormatException)
                    {
                        if (blTraceOn)
                        {
                            IfxTrace.PDExit(446891651u, -1, scopeID);
                        }

                        throw ADP.TraceException(new IfxFormatException());
                    }

                    if (blTraceOn)
                    {
                        IfxTrace.PDExit(446891651u, -2, scopeID);
                    }

                    throw ADP.TraceException(ex);
                }
            }
            else
            {
                if (blTraceOn)
                {
                    IfxTrace.PDExit(446891651u, -3, scopeID);
                }

                throw ADP.ArgumentNull("szReal370");
            }
        }

        public IfxReal370(double value)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891652u, 0x23, 0, (object)value);
            }

            // NaN and both infinities are refused before the value is stored, so a non-null
            // instance holds only finite numbers.
            if ((double.IsNaN(value) || double.IsInfinity(value)))
            {
                throw ADP.Overflow();
            }

            this.m_value = value;
            this.m_notNull = true;

            if (blTraceOn)
            {
                IfxTrace.PDExit(446891652u, 0, scopeID);
            }
        }

        public double Value
        {
            get
            {
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891653u);
                }

                // Access to null throws rather than returning the stored 0.
                if (!this.m_notNull)
                {
                    if (blTraceOn)
                    {
                        IfxTrace.PDExit1(446891653u, -1, scopeID, 0x23, 0, (object)this.m_value);
                    }

                    throw ADP.TraceException(new IfxNullValueException());
                }

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891653u, 0, scopeID, 0x23, 0, (object)this.m_value);
                }

                return this.m_value;
            }
        }

        public bool IsNull
        {
            get
            {
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891654u);
                }

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891654u, 0, scopeID, 0x22, 0, (object)(!this.m_notNull));
                }

                return !this.m_notNull;
            }
        }


        public static explicit operator double(IfxReal370 source)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891655u, 6, 0, (object)source);
            }

            // Goes through Value, so converting the null instance throws IfxNullValueException.
            double localValue = source.Value;

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891655u, 0, scopeID, 0x23, 0, (object)localValue);
            }

            return localValue;
        }

        public static implicit operator IfxReal370(double source)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891656u, 0x23, 0, (object)source);
            }

            // Goes through the constructor, so NaN or infinity throws on conversion.
            IfxReal370 returnValue = new IfxReal370(source);

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891656u, 0, scopeID, 6, 0, (object)returnValue);
            }

            return returnValue;
        }


        public override string ToString()
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446891657u);
            }

            string returnValue;

            if (!this.m_notNull)
            {
                returnValue = "Null";
            }
            else
            {
                // Formats with the current culture, which Parse reads back under the same culture.
                returnValue = this.m_value.ToString();
            }

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891657u, 0, scopeID, 6, 0, returnValue);
            }

            return returnValue;
        }
    }
}
