/*
 * Converts decimal floating-point values between text, an in-memory form and the packed bytes of
 * the IEEE 754 decimal64 and decimal128 interchange formats. A value is held as sign and special
 * flags, a digit array and a power-of-ten exponent. Three constructors fill these fields: one from
 * a long with a scale, one from culture-formatted text, and one by unpacking bytes. Text input is
 * rounded to a DecimalContext by Finish, which calls Round to drop digits. Pack rounds a copy to
 * 16 or 34 digits, encodes it, and leaves the bytes in m_densePack; ToString and ToDecimalString
 * turn the fields back into text.
 */
using System;
using System.Globalization;
using System.Text;
using IBM.Data.DB2Types;

namespace IBM.Data
{
    /// <summary>
    /// Decimal floating-point number behind DB2DecimalFloat: sign, coefficient digits and exponent,
    /// or a special value (Infinity, NaN, sNaN). It reads and writes the IEEE 754 decimal64 and
    /// decimal128 interchange forms (densely packed coefficient, most significant byte first).
    /// Digits and exponent are rounded to a DecimalContext when the number is made from text, and
    /// to the target width when it is packed.
    /// </summary>
    internal sealed class DecimalNumber
    {
        /// <summary>
        /// Sign and special-value bits. Negative may be set together with Infinity, NaN or sNaN,
        /// and on a zero coefficient it gives a negative zero, which ToString prints with its sign.
        /// </summary>
        [Flags]
        internal enum Indicators : byte
        {
            Negative = 0x80,
            Infinity = 0x40,
            NaN = 0x20,
            sNaN = 0x10
        }

        internal static readonly DecimalNumber Zero = new DecimalNumber(0L, 0);

        /// <summary>Packed form made by GetDenselyPackedValue or NumberToDecimal128; null until then.</summary>
        internal byte[] m_densePack;

        private Indicators m_flags;
        private byte[] m_coef;      // digits 0..9, most significant first, no leading zeros (zero is one 0)
        private long m_exp;         // value = coefficient * 10^m_exp

        internal DecimalNumber(long value, int scale)
        {
            m_flags = value < 0 ? Indicators.Negative : 0;
            // Gets the magnitude without overflowing on long.MinValue: -(value + 1) still fits in
            // a long, and adding 1 as ulong gives 9223372036854775808.
            ulong mag = value < 0 ? (ulong)(-(value + 1)) + 1 : (ulong)value;
            m_coef = Digits(mag.ToString(CultureInfo.InvariantCulture));
            // The scale counts digits after the point, so (12345, 2) holds coefficient 12345 with
            // exponent -2, that is 123.45.
            m_exp = -scale;
        }

        /// <summary>A special value, or a zero (with its sign) when no special flag is set.</summary>
        internal DecimalNumber(Indicators flags, DecimalContext context)
        {
            m_flags = flags;
            m_coef = new byte[] { 0 };
            m_exp = 0;
        }

        /// <summary>
        /// Reads text such as "-1.25", "1E+6144", "Infinity" or "NaN" (sign and decimal separator
        /// of the current culture) and rounds it to the context. Other text throws FormatException.
        /// </summary>
        internal DecimalNumber(string value, DecimalContext context)
        {
            NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
            string s = value.Trim();
            int i = 0;
            // The culture's sign strings are matched ordinally. A leading sign is kept for special
            // values too, so "-inf" reads as negative Infinity.
            if (s.StartsWith(nfi.NegativeSign, StringComparison.Ordinal))
            {
                m_flags = Indicators.Negative;
                i = nfi.NegativeSign.Length;
            }
            else if (s.StartsWith(nfi.PositiveSign, StringComparison.Ordinal))
                i = nfi.PositiveSign.Length;
            // Special values keep a single 0 digit, so Precision and CoefText still work on them.
            m_coef = new byte[] { 0 };

            // Only the text after the sign is lowercased here. The digit loop below reads the
            // untouched s, which is why it checks for both 'e' and 'E'.
            string rest = s.Substring(i).ToLowerInvariant();
            if (rest == "inf" || rest == "infinity")
            {
                m_flags |= Indicators.Infinity;
                return;
            }
            if (rest == "nan" || rest == "snan")
            {
                m_flags |= rest == "nan" ? Indicators.NaN : Indicators.sNaN;
                return;
            }

            StringBuilder digits = new StringBuilder();
            int fraction = -1;          // digits after the separator, -1 before it
            string sep = nfi.NumberDecimalSeparator;
            // Scans digits and at most one separator; the first other character ends the scan. For
            // "1.5E3" it collects "15", counts fraction 1 and stops at 'E'.
            for (; i < s.Length; i++)
            {
                char c = s[i];
                if (c >= '0' && c <= '9')
                {
                    digits.Append(c);
                    if (fraction >= 0) fraction++;
                }
                else if (fraction < 0 && string.CompareOrdinal(s, i, sep, 0, sep.Length) == 0)
                {
                    fraction = 0;
                    i += sep.Length - 1;
                }
                else
                    break;
            }
            // Text such as "." or "E5" has no coefficient digits.
            if (digits.Length == 0)
                throw new FormatException();

            long exponent = 0;
            if (i < s.Length)
            {
                // Anything left after the digits must start an exponent, so trailing letters
                // throw.
                if (s[i] != 'e' && s[i] != 'E')
                    throw new FormatException();
                bool negExp = false;
                if (++i < s.Length && (s[i] == '+' || s[i] == '-'))
                    negExp = s[i++] == '-';
                // "1E" and "1E-" have no exponent digits.
                if (i == s.Length)
                    throw new FormatException();
                for (; i < s.Length; i++)
                {
                    if (s[i] < '0' || s[i] > '9')
                        throw new FormatException();
                    // Past a billion the result is Infinity or zero anyway, so larger exponents stop growing.
                    if (exponent < 1000000000L)
                        exponent = exponent * 10 + (s[i] - '0');
                }
                if (negExp) exponent = -exponent;
            }
            m_coef = Digits(digits.ToString());
            // For "1.5E3" the exponent is 3 - 1 = 2, giving 15 × 10^2 = 1500. Text without a
            // separator has fraction -1, which counts as 0.
            m_exp = exponent - Math.Max(fraction, 0);
            Finish(context);
        }

        /// <summary>
        /// Reads a decimal64 (len 8) or decimal128 (other len) value from p[offset], most
        /// significant byte first.
        /// </summary>
        internal unsafe DecimalNumber(byte* p, uint offset, ushort len)
        {
            int digits, expBits, bias;
            // A length of 8 gives 16 digits, 8 exponent continuation bits and bias 398; any other
            // length gives 34 digits, 12 bits and bias 6176.
            Format(len == 8 ? 16 : 34, out digits, out expBits, out bias);
            BitReader r = new BitReader(p + offset);

            if (r.Get(1) == 1) m_flags = Indicators.Negative;
            int g = r.Get(5);
            m_coef = new byte[] { 0 };
            // After the sign bit comes the 5-bit combination field. 11110 is Infinity and 11111 is
            // a NaN, whose next bit tells sNaN from NaN; no further bits are read.
            if ((g & 0x1E) == 0x1E)
            {
                if (g == 0x1E)
                    m_flags |= Indicators.Infinity;
                else
                    m_flags |= r.Get(1) == 1 ? Indicators.sNaN : Indicators.NaN;
                return;
            }
            int msd, expTop;
            // A field of the form 11xxy means a first digit of 8 + y, with xx as the exponent's
            // top two bits. Otherwise the top two bits belong to the exponent and the low three
            // are the first digit, 0 to 7.
            if ((g & 0x18) == 0x18)
            {
                expTop = (g >> 1) & 3;
                msd = 8 + (g & 1);
            }
            else
            {
                expTop = g >> 3;
                msd = g & 7;
            }
            // Worked example: decimal64 bytes 22 38 00 00 00 00 00 01 give g = 8 (expTop 1, first
            // digit 0) and continuation 142. The exponent is (256 + 142) - 398 = 0, and the last
            // declet holds 001, so the value is 1.
            m_exp = ((expTop << expBits) | r.Get(expBits)) - bias;

            StringBuilder sb = new StringBuilder(digits);
            sb.Append((char)('0' + msd));
            // (digits - 1) / 3 declets follow: 5 for decimal64 and 11 for decimal128. Each is
            // padded to three characters so that inner zeros survive.
            for (int d = 0; d < (digits - 1) / 3; d++)
                sb.Append(Unpack(r.Get(10)).ToString("000", CultureInfo.InvariantCulture));
            // Digits drops the leading zeros of the fixed-width string, so Precision counts only
            // significant digits.
            m_coef = Digits(sb.ToString());
        }

        internal bool IsSpecial
        {
            get { return (m_flags & (Indicators.Infinity | Indicators.NaN | Indicators.sNaN)) != 0; }
        }

        internal bool IsNan
        {
            get { return (m_flags & (Indicators.NaN | Indicators.sNaN)) != 0; }
        }

        internal bool IsNegative
        {
            get { return (m_flags & Indicators.Negative) != 0; }
        }

        /// <summary>Count of coefficient digits: 123.45 has 5.</summary>
        internal byte Precision
        {
            get { return (byte)m_coef.Length; }
        }

        /// <summary>Digits after the point, negative for a positive exponent: 123.45 has 2, 1E+3 has -3.</summary>
        internal short Scale
        {
            get { return (short)(-m_exp); }
        }

        /// <summary>Fills m_densePack with the form that the context's digit count selects (16 digits: 8 bytes).</summary>
        internal void GetDenselyPackedValue(DecimalContext context)
        {
            // Pack works on a copy, so this number keeps its unrounded digits and only m_densePack
            // changes.
            m_densePack = Pack(context);
        }

        /// <summary>Replaces m_densePack with the 16-byte form.</summary>
        internal void NumberToDecimal128()
        {
            // Always produces 16 bytes, rounded to 34 digits with the rounding mode that
            // DecFloat34 holds.
            m_densePack = Pack(DecimalContext.DecFloat34);
        }

        /// <summary>
        /// Scientific text: plain while the exponent is not positive and the adjusted exponent is
        /// at least -6 ("123.45", "0.000001"), else one digit before the point ("1.2E+7", "1E-7").
        /// </summary>
        public override string ToString()
        {
            NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
            string sign = IsNegative ? nfi.NegativeSign : "";
            // Digits and exponent are ignored for special values, but the sign is still written.
            if (IsSpecial)
                return sign + ((m_flags & Indicators.Infinity) != 0 ? "Infinity" : (m_flags & Indicators.sNaN) != 0 ? "sNaN" : "NaN");
            // The adjusted exponent is the power of ten of the first digit. 12345 with exponent -2
            // gives 2 and prints plain; 12 with exponent 6 gives 7 and prints "1.2E+7".
            long adjusted = m_exp + m_coef.Length - 1;
            if (m_exp <= 0 && adjusted >= -6)
                return sign + Plain(nfi);
            string c = CoefText();
            // A single digit gets no separator, so coefficient 1 with exponent 3 prints "1E+3".
            string text = c.Length > 1 ? c.Substring(0, 1) + nfi.NumberDecimalSeparator + c.Substring(1) : c;
            return sign + text + "E" + (adjusted >= 0 ? "+" : "-") + Math.Abs(adjusted).ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>Text without an exponent, for Decimal.Parse: 1E+3 gives "1000", 1E-3 gives "0.001".</summary>
        internal string ToDecimalString()
        {
            // Special values have no plain form and return the ToString text.
            if (IsSpecial)
                return ToString();
            NumberFormatInfo nfi = NumberFormatInfo.CurrentInfo;
            return (IsNegative ? nfi.NegativeSign : "") + Plain(nfi);
        }

        private string CoefText()
        {
            StringBuilder sb = new StringBuilder(m_coef.Length);
            foreach (byte d in m_coef)
                sb.Append((char)('0' + d));
            return sb.ToString();
        }

        private string Plain(NumberFormatInfo nfi)
        {
            string c = CoefText();
            // A non-negative exponent appends that many zeros; a zero coefficient stays "0"
            // whatever its exponent.
            if (m_exp >= 0)
                return c == "0" ? c : c + new string('0', (int)m_exp);
            // point is where the separator falls in the digit string. 12345 with -2 gives 3 and
            // "123.45"; 1 with -3 gives -2 and "0.001", after two padding zeros.
            int point = c.Length + (int)m_exp;
            if (point > 0)
                return c.Substring(0, point) + nfi.NumberDecimalSeparator + c.Substring(point);
            return "0" + nfi.NumberDecimalSeparator + new string('0', -point) + c;
        }

        private static byte[] Digits(string text)
        {
            // An all-zero string becomes a single 0, so the coefficient always has at least one
            // digit.
            string t = text.TrimStart('0');
            if (t.Length == 0) t = "0";
            byte[] d = new byte[t.Length];
            for (int i = 0; i < t.Length; i++)
                d[i] = (byte)(t[i] - '0');
            return d;
        }

        private static void Format(int digits, out int p, out int expBits, out int bias)
        {
            p = digits;
            expBits = digits == 16 ? 8 : 12;
            bias = digits == 16 ? 398 : 6176;
        }

        /// <summary>
        /// Rounds the number to the context: at most m_digits digits, exponent from
        /// emin - (digits - 1) up; an adjusted exponent above emax overflows; an exponent above
        /// emax - (digits - 1) is folded down by padding the coefficient with zeros.
        /// </summary>
        private void Finish(DecimalContext context)
        {
            int p = context.m_digits;
            // etiny is the lowest allowed exponent. etop is the highest exponent at which p digits
            // still stay under emax.
            long etiny = context.m_emin - (p - 1), etop = context.m_emax - (p - 1);
            // The exponent after dropping the digits beyond p: 18 digits at exponent -5 with p =
            // 16 give -3. Tiny values are raised further to etiny and lose more digits.
            long target = m_exp + Math.Max(0, m_coef.Length - p);
            if (target < etiny) target = etiny;
            if (target > m_exp)
            {
                Round((int)Math.Min(target - m_exp, int.MaxValue), context.m_round);
                // Rounding up can carry into an extra digit. With p = 3, 9996 rounds to 1000 ×
                // 10^1, still four digits, so one more Round gives 100 × 10^2.
                if (m_coef.Length > p)
                    Round(1, context.m_round);
            }
            bool zero = m_coef.Length == 1 && m_coef[0] == 0;
            // The overflow test uses the adjusted exponent; a zero is exempt and only has its
            // exponent clamped below.
            if (!zero && m_exp + m_coef.Length - 1 > context.m_emax)
            {
                if (OverflowsToInfinity(context.m_round))
                {
                    m_flags |= Indicators.Infinity;
                    m_coef = new byte[] { 0 };
                    m_exp = 0;
                    return;
                }
                // Modes that do not overflow to Infinity keep the largest finite value: p nines at
                // exponent etop.
                m_coef = Digits(new string('9', p));
                m_exp = etop;
            }
            // Folds the exponent down by appending zeros: 5 at exponent etop + 2 becomes 500 at
            // etop, the same value. A zero just takes exponent etop.
            if (m_exp > etop)
            {
                if (!zero)
                {
                    byte[] padded = new byte[m_coef.Length + (int)(m_exp - etop)];
                    Array.Copy(m_coef, padded, m_coef.Length);
                    m_coef = padded;
                }
                m_exp = etop;
            }
        }

        private bool OverflowsToInfinity(DB2RoundingMode mode)
        {
            // Infinity results unless the mode rounds toward zero for this sign: Down never gives
            // Infinity, Ceiling only for positive values and Floor only for negative ones; every
            // other mode does.
            switch (mode)
            {
                case DB2RoundingMode.Down: return false;
                case DB2RoundingMode.Ceiling: return !IsNegative;
                case DB2RoundingMode.Floor: return IsNegative;
                default: return true;
            }
        }

        /// <summary>Drops the last count digits (raising the exponent by count), rounding by mode.</summary>
        private void Round(int count, DB2RoundingMode mode)
        {
            // When count exceeds the digit count, the first dropped position lies above every
            // digit, so first is 0 and all the digits feed rest. For example, 7 with two digits
            // dropped under HalfUp becomes 0.
            int keep = Math.Max(m_coef.Length - count, 0);
            int first = count > m_coef.Length ? 0 : m_coef[keep];     // first dropped digit
            bool rest = false;                                        // any nonzero digit after it
            for (int i = count > m_coef.Length ? keep : keep + 1; i < m_coef.Length; i++)
                rest |= m_coef[i] != 0;
            bool inexact = first != 0 || rest;
            bool odd = keep > 0 && (m_coef[keep - 1] & 1) == 1;
            bool up;
            switch (mode)
            {
                case DB2RoundingMode.Down: up = false; break;
                case DB2RoundingMode.Up: up = inexact; break;
                case DB2RoundingMode.Ceiling: up = inexact && !IsNegative; break;
                case DB2RoundingMode.Floor: up = inexact && IsNegative; break;
                case DB2RoundingMode.HalfUp: up = first >= 5; break;
                case DB2RoundingMode.HalfDown: up = first > 5 || (first == 5 && rest); break;
                // The default is half-even: dropping one digit turns 125 into 12 and 135 into 14,
                // and dropping two turns 1251 into 13.
                default: up = first > 5 || (first == 5 && (rest || odd)); break;
            }
            // kept[0] is a spare zero ahead of the kept digits. The carry walks left while digits
            // roll over from 9 to 0, so 9995 rounded HalfUp by one digit gives 1000, and 7 gives 1
            // × 10^1. When there is no carry, Digits strips the spare zero.
            byte[] kept = new byte[keep + 1];                         // one spare digit for a carry
            Array.Copy(m_coef, 0, kept, 1, keep);
            for (int i = keep; up && i >= 0; i--)
            {
                up = kept[i] == 9;
                kept[i] = (byte)(up ? 0 : kept[i] + 1);
            }
            StringBuilder sb = new StringBuilder(kept.Length);
            foreach (byte d in kept)
                sb.Append((char)('0' + d));
            m_coef = Digits(sb.ToString());
            m_exp += count;
        }

        /// <summary>The interchange form of the context's width (8 bytes for 16 digits, else 16).</summary>
        private byte[] Pack(DecimalContext context)
        {
            int p, expBits, bias;
            // Any context digit count other than 16 packs as decimal128.
            Format(context.m_digits == 16 ? 16 : 34, out p, out expBits, out bias);
            DecimalContext target = context.m_digits == 16 ? DecimalContext.DecFloat16 : DecimalContext.DecFloat34;
            target.m_round = context.m_round;

            // The clone shares the digit array, but Finish and Round only replace arrays and never
            // write into them, so this number is left unchanged.
            DecimalNumber n = (DecimalNumber)MemberwiseClone();
            if (!n.IsSpecial)
                n.Finish(target);

            // BitWriter only sets bits, so it relies on the new array being all zero; Infinity and
            // NaN leave every bit after their field at zero.
            byte[] bytes = new byte[p == 16 ? 8 : 16];
            BitWriter w = new BitWriter(bytes);
            w.Put(n.IsNegative ? 1 : 0, 1);
            if ((n.m_flags & Indicators.Infinity) != 0)
            {
                w.Put(0x1E, 5);
                return bytes;
            }
            if (n.IsNan)
            {
                w.Put(0x1F, 5);
                w.Put((n.m_flags & Indicators.sNaN) != 0 ? 1 : 0, 1);
                return bytes;
            }
            byte[] c = new byte[p];
            // The coefficient, at most p digits after Finish, is right-aligned with leading zeros.
            Array.Copy(n.m_coef, 0, c, p - n.m_coef.Length, n.m_coef.Length);
            // For the value 1 in decimal64, the biased exponent is 398, expTop is 1 and the
            // continuation is 142; with first digit 0 the combination field is 01000.
            int biased = (int)(n.m_exp + bias);
            int expTop = biased >> expBits;
            if (c[0] >= 8)
                w.Put(0x18 | (expTop << 1) | (c[0] & 1), 5);
            else
                w.Put((expTop << 3) | c[0], 5);
            w.Put(biased & ((1 << expBits) - 1), expBits);
            // The remaining p - 1 digits go three at a time from index 1: five declets for 16
            // digits and eleven for 34.
            for (int i = 1; i < p; i += 3)
                w.Put(Pack3(c[i], c[i + 1], c[i + 2]), 10);
            return bytes;
        }

        /// <summary>Three digits to one 10-bit declet.</summary>
        private static int Pack3(int d1, int d2, int d3)
        {
            // a, e and i mark digits 8 or 9. Such a digit stores only its low bit (b1, h or m),
            // which frees room for the indicator bits.
            int a = d1 >> 3, e = d2 >> 3, i = d3 >> 3;
            int bcd = d1 & 7, fgh = d2 & 7, jkm = d3 & 7;
            int b1 = d1 & 1, h = d2 & 1, m = d3 & 1;
            int fg = (d2 >> 1) & 3, jk = (d3 >> 1) & 3;
            switch ((a << 2) | (e << 1) | i)
            {
                // When all three digits are below 8, each goes in as a 3-bit field: Pack3(1, 2, 3)
                // = 128 + 32 + 3 = 163, and Unpack(163) returns 123.
                case 0: return (bcd << 7) | (fgh << 4) | jkm;
                case 1: return (bcd << 7) | (fgh << 4) | 0x8 | m;
                case 2: return (bcd << 7) | (jk << 5) | (h << 4) | 0xA | m;
                case 3: return (bcd << 7) | (2 << 5) | (h << 4) | 0xE | m;
                case 4: return (jk << 8) | (b1 << 7) | (fgh << 4) | 0xC | m;
                case 5: return (fg << 8) | (b1 << 7) | (1 << 5) | (h << 4) | 0xE | m;
                case 6: return (jk << 8) | (b1 << 7) | (h << 4) | 0xE | m;
                default: return (b1 << 7) | (3 << 5) | (h << 4) | 0xE | m;
            }
        }

        /// <summary>One 10-bit declet to its three digits as a number 0..999.</summary>
        private static int Unpack(int dpd)
        {
            int pqr = dpd >> 7, stu = (dpd >> 4) & 7, wxy = dpd & 7;
            int r = pqr & 1, u = stu & 1, y = dpd & 1, pq = pqr >> 1, st = stu >> 1;
            int d1, d2, d3;
            // If bit 3 is clear, all three digits are below 8. Otherwise bits 2 and 1 name the
            // large digit, and 11 passes the choice to bits 6 and 5 (st) for two or three large
            // digits.
            if ((dpd & 0x8) == 0) { d1 = pqr; d2 = stu; d3 = wxy; }
            else switch ((dpd >> 1) & 3)
            {
                case 0: d1 = pqr; d2 = stu; d3 = 8 | y; break;
                case 1: d1 = pqr; d2 = 8 | u; d3 = (st << 1) | y; break;
                case 2: d1 = 8 | r; d2 = stu; d3 = (pq << 1) | y; break;
                default:
                    switch (st)
                    {
                        case 0: d1 = 8 | r; d2 = 8 | u; d3 = (pq << 1) | y; break;
                        case 1: d1 = 8 | r; d2 = (pq << 1) | u; d3 = 8 | y; break;
                        case 2: d1 = pqr; d2 = 8 | u; d3 = 8 | y; break;
                        default: d1 = 8 | r; d2 = 8 | u; d3 = 8 | y; break;
                    }
                    break;
            }
            return d1 * 100 + d2 * 10 + d3;
        }

        /// <summary>
        /// Returns count bits as an integer, reading the most significant bit first and carrying on
        /// across byte boundaries from the current bit position.
        /// </summary>
        private unsafe struct BitReader
        {
            private byte* m_p;
            private int m_bit;

            internal BitReader(byte* p) { m_p = p; m_bit = 0; }

            internal int Get(int count)
            {
                int v = 0;
                for (int k = 0; k < count; k++, m_bit++)
                    v = (v << 1) | ((m_p[m_bit >> 3] >> (7 - (m_bit & 7))) & 1);
                return v;
            }
        }

        /// <summary>
        /// Writes the low count bits of value, most significant first, by ORing them into
        /// successive bytes.
        /// </summary>
        private struct BitWriter
        {
            private byte[] m_bytes;
            private int m_bit;

            internal BitWriter(byte[] bytes) { m_bytes = bytes; m_bit = 0; }

            internal void Put(int value, int count)
            {
                for (int k = count - 1; k >= 0; k--, m_bit++)
                    if (((value >> k) & 1) != 0)
                        m_bytes[m_bit >> 3] |= (byte)(0x80 >> (m_bit & 7));
            }
        }
    }
}
