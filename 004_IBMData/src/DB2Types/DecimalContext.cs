/*
 * Holds the digit count, exponent range and rounding mode for a decimal floating-point format,
 * chosen from its storage length in bytes.
 */
namespace IBM.Data.DB2Types
{
    internal struct DecimalContext
    {
        internal byte m_digits; // Maxdigits for that decimal type
        internal int m_emax; // Max value of exponent
        internal int m_emin; // Min (negative value) of exponent
        internal DB2RoundingMode m_round; // Rounding mode 

        /// <summary>
        /// The argument is a byte length, not a digit count: 8 bytes gives 16 digits and 16 bytes
        /// gives 34.
        /// </summary>
        public static readonly DecimalContext DecFloat16 = new DecimalContext(8);
        public static readonly DecimalContext DecFloat34 = new DecimalContext(16);

        internal DecimalContext(byte length)
        {
            // Any length other than 8 falls through to the 34-digit settings, so length 12 yields
            // 34 digits and exponents from -6143 to 6144.
            switch (length)
            {
                case 8:
                    m_digits = 16;
                    m_emax = 384;
                    m_emin = -383;
                    break;

                case 16:
                default:
                    m_digits = 34;
                    m_emax = 6144;
                    m_emin = -6143;
                    break;
            }
            m_round = DB2RoundingMode.HalfEven;
        }
    }
}
