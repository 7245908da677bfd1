using System;
namespace IBM.Data.Prireria{
	/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal"]/*' />
	public struct IfxDecimal : INullable {
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Null"]/*' />
		public static readonly IfxDecimal Null = new IfxDecimal();
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Parse"]/*' />
		public static IfxDecimal Parse(string szDecimal) {
			if (null != szDecimal) {
				try {
					// Goes to the string constructor, which checks precision and scale against
					// MaxPrecision and MaxScale.
					return new IfxDecimal(szDecimal);
				}
				catch(Exception e) {
					// Only the exact text "Null" is treated as null, after the string constructor
					// has thrown.
					if ("Null" == szDecimal) {
						return IfxDecimal.Null;
					}
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szDecimal");
			}
		}
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.MaxPrecision"]/*' />
        public static readonly int MaxPrecision = 31;      // Maximum number of decimal digits
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.MaxScale"]/*' />
        public static readonly int MaxScale = 31;          // Maximum number of decimal digits to the right of the decimal point
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.MaxValue"]/*' />
        public static readonly IfxDecimal MaxValue = Parse("9999999999999999999999999999999");
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.MinValue"]/*' />
        public static readonly IfxDecimal MinValue = Parse("-9999999999999999999999999999999"); 
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.MinusOne"]/*' />
        public static readonly IfxDecimal MinusOne = new IfxDecimal(-1M);
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.One"]/*' />
        public static readonly IfxDecimal One = new IfxDecimal(1M);
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Zero"]/*' />
        public static readonly IfxDecimal Zero = new IfxDecimal(0M);
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Pi"]/*' />
        public static readonly IfxDecimal Pi = new IfxDecimal(Convert.ToDecimal(3.1415926535897932));
        /// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.E"]/*' />
        public static readonly IfxDecimal E = new IfxDecimal(Convert.ToDecimal(2.7182818284590452));
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.IfxDecimal"]/*' />
		public IfxDecimal(decimal value) {
			// The trace entry and exit calls only log; they do not alter the computed fields.
			bool fCheckClient = IfxTrace.IsTraceOn();
			System.UInt64 uIFXID = 0;
			if (fCheckClient){
				IfxTrace.PDEntry1(446891227, 6, 0, value.ToString());
			}
			int k;
			int decpoint = -1;
			m_stringvalue = value.ToString();
			m_decimalvalue = value;
			m_hasdecimal = true;
			m_notNull = true;
			// Precision starts as the text length, then the sign and decimal separator are taken
			// off. Example: -12.50 gives length 6, minus the sign and the separator, leaving 4.
			m_precision = m_stringvalue.Length;
			if (value < 0) {
				m_precision--;
			}
			k = m_stringvalue.Length-1;
			// Scans from the right for the first non-digit, taken to be the decimal separator;
			// decpoint then indexes the digit just before it.
			while(k > 0) {
				if (!Char.IsDigit(m_stringvalue[k])) {
					m_precision--;
					decpoint = k-1;
					break;
				}
				k--;
			}
			if (k != 0) {
				// Scale counts the digits after the separator. Example: 12.50 gives 5-2-1 = 2.
				m_scale = m_stringvalue.Length-k-1;
				// A single whole digit of 0, as in 0.25, is not counted, so 0.25 has precision 2
				// and scale 2.
				if ((m_precision - m_scale) == 1) {
					if (m_stringvalue[decpoint] == '0') {
						m_precision--;
					}
				}
			}
			else {
				// No separator was found, so the value is whole with scale 0.
				m_scale = 0;
			}
			if (fCheckClient){
				IfxTrace.PDExit3(446891227, 0, uIFXID, 6, 0, m_stringvalue, 13, 0, m_precision, 13, 0, m_scale);
			}
		}
		// parse for string to decimal conversion
		internal IfxDecimal(String decValue) {
			bool fCheckClient = IfxTrace.IsTraceOn();
			System.UInt64 uIFXID = 0;
			if (fCheckClient){
				IfxTrace.PDEntry1(446891228, 6, 0, decValue == null ? "is null" : decValue);
			}
			m_precision = 0; m_scale = 0;
			m_stringvalue = "";
				try {
				if (decValue == null) {
					throw ADP.ArgumentNull("decValue");
				}
				int index = 0;                                                                    //index into decValue
				int writeindex = 0;                                                       //index into m_stringvalue
				int length = decValue.Length;
				int rightmostzeros = 0;                                                   //used to count rightmost zeros after decimal
				// Both the current culture's separator and '.' are accepted when reading, and the
				// culture's separator is written into the result.
				char decSeparator = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator[0];
				if (length == 0) {
					throw ADP.TraceException(new IfxFormatException());
				}
				// One spare slot is kept beyond the input length for the '0' added when the text
				// starts with a separator.
				char[] result = new char[length+1];
				if (decValue[0] == '-') {
					index++;
					result[writeindex++] = '-';     //leave room for minus sign
					// Starting at -1 cancels the minus sign, which is later counted by writeindex.
					m_precision = -1; //start with precision at -1 if a minus sign is present.
				}
				else if (decValue[0] == '+') {
					m_precision = 0;
					index++;
				}
				else {
					m_precision = 0;
				}
				// Leading zeros are dropped and do not count toward precision.
				while ((index<length) && (decValue[index] == '0')) {           //remove leftmost zeros
					index++;
				}
				// Only zeros, or only a sign, remain, so the result is the single digit 0 with
				// precision 1 and scale 0.
				if (index == length) {                 //if we've reached the end of the string, it must be 0
					result[0] = '0';
					m_precision = 1;
					m_scale = 0;
					writeindex = 1;
				}
				else {
					if (!Char.IsDigit(decValue[index])) {
						if ((decValue[index] == decSeparator) || (decValue[index] == '.')) {
							// Text such as ".5" is written as "0.5", but the added 0 is not
							// counted toward precision.
							result[writeindex++] = '0';
							m_precision--;                          // a constructor of 3.14 would initially result in
							index++;                    // precision of 4, we want 3
						}
						else {                                  //the first char is not 0, a digit or a decimal point
							throw ADP.TraceException(new IfxFormatException());
						}
					}
					else {                                  // the first char is not 0, so it should be 1-9 and a digit
						while ((index<length) && Char.IsDigit(decValue[index])) {
							result[writeindex++] = decValue[index++];
						}                                       //append digits to string and increment index & count
						if (index != length) {                  // exited while with something other than end of string
							if ((decValue[index] == decSeparator) || (decValue[index] == '.')) {
								index++;
							}
							else {
								throw ADP.TraceException(new IfxFormatException());
							}
						}
					}
					if (index != length) {                          //if there are more chars in a non-whole string
						int oldwriteindex = writeindex;
						result[writeindex++] = decSeparator;  //just put the decimal point in
						m_precision--; // a constructor of 3.14 would initially result in precision of 4, we want 3
						while((index<length) && (Char.IsDigit(decValue[index]))) { // append the part after the decimal
							result[writeindex++] = decValue[index++];
							if (result[writeindex-1] == '0') {              // if we just appended a zero, increment rightmost zero count
								rightmostzeros++;
							}
						}
						if (index == length) {                  // we ended the above while because index reached the end of the string
							// Worked example: "3.14" leaves writeindex one past the last digit;
							// after stepping back, precision becomes -1+4 = 3 and scale 2.
							writeindex--;                       // adjust for extra increment in last iteration of while
							m_precision += writeindex+1;              // our precision is now the length of result
							m_scale = writeindex-oldwriteindex; // the scale is the length of the decimal portion of result
							// With no digits after the separator, as in "3.", the trailing
							// separator is dropped from the stored text and scale is 0.
							if(writeindex != oldwriteindex) {       //iff there were digits after the decimal point
								writeindex++;
							}
						}
						else {                              // we exited previous while loop because we found a non-digit char
							throw ADP.TraceException(new IfxFormatException());
						}
					}
					else {                                  // there were no extra chars in this case  (e.g. "16")
						m_scale = 0;
						// For whole text precision is the count of written characters, with the
						// minus already offset by the initial -1.
						m_precision += writeindex;              // our precision is just the length of result
					}
				}
				// More than 31 digits in total, or after the separator, raises a decimal overflow
				// instead of truncating.
				if (m_precision <= MaxPrecision && m_scale <= MaxScale) {
					if (m_precision == 0) {
						m_precision = 1;                            // a decimal of "-", "+", ".", "" would initially result in precision of 0
						writeindex = 1;
					}                                               // we want 1
					// A negative zero, such as "-0" or "-.00", loses its minus sign so that zero
					// is stored unsigned.
					if (m_precision==1 && m_scale==0 && result[0]=='-' && result[1]=='0' || m_precision==m_scale && m_scale==rightmostzeros && result[0]=='-') {
						m_stringvalue = new String(result , 1 , (writeindex == 1 ? writeindex : writeindex-1)); //cut off first minus if zero
						}
					else {
						m_stringvalue = new String(result , 0 , writeindex);            // convert to a proper string
					}
				}
				else {
					throw ADP.Prireria_DecimalOverflow();
				}

					//m_precision is the total number of digits to the left and right of the decimal point
					//m_scale is the number of digits to the right of the decimal point

				m_hasdecimal = false;
				m_decimalvalue = new Decimal(0);
				m_notNull = true;
			}
			finally {
				if (fCheckClient){
					IfxTrace.PDExit3(446891228, 0, uIFXID, 6, 0, m_stringvalue, 13, 0, m_precision, 13, 0, m_scale);
				}
			}
		}
		// parse for byte to decimal conversion
		// used only in IfxDataTypes
		internal IfxDecimal(char[] decValue , int scale) {
			bool fCheckClient = IfxTrace.IsTraceOn();
			System.UInt64 uIFXID = 0;
			if (fCheckClient){
				IfxTrace.PDEntry2(446891229, 6, 0, decValue == null ? "is null" : new String(decValue), 13, 0, scale);
			}
			m_precision = 0; m_scale = 0;
			m_stringvalue = "";
			try {
				int index;
				int writeindex;
				int length = decValue.Length;

				// Position 0 holds the sign slot, so digits are read from index 1.
				index = 1;
				m_precision = 0;
				// Leading zeros are skipped; an input of only zeros relies on a non-digit that
				// follows them to stop the loop.
				while(decValue[index]=='0') {                                    //remove leftmost zeros
					index++;
				}
				writeindex = index;
				// A scale of -1 means the digit count is unknown, so the whole part is found by
				// scanning digits; otherwise the separator is taken to sit just before the last
				// scale characters.
				if(scale != -1) {
					index = length - scale - 1;
				}
                else {
					while(Char.IsDigit(decValue[index])) {
						index++;
					}
				}
				// No whole digits remain, so one position is stepped back to keep a single 0 or
				// the separator.
				if (writeindex == index) { //if we've reached the end of the string, it must be 0
					m_precision--;
					writeindex--;
				}
				if (decValue[0] == '-') {
					m_precision--;
					writeindex--;
					// The minus sign is written into the caller's array just before the first kept
					// digit, so the text can be cut in one piece; the input array is changed.
					decValue[writeindex] = '-';
				}
				// Length becomes the last index, and scale is the count of characters after the
				// separator.
				length--;
				m_scale = (length - index);
				m_precision += (length - writeindex);
				// One more character is kept to cover the separator when there is a fractional
				// part.
				length = (m_scale == 0 ? length : (length+1));
				if (m_precision <= MaxPrecision && m_scale <= MaxScale) {
					if (m_precision==0) {
						m_precision = 1;
					}
                    m_stringvalue = new String(decValue , writeindex, length - writeindex);
				}
				else {
					throw ADP.Prireria_DecimalOverflow();
				}

				//m_precision is the total number of digits to the left and right of the decimal point
				//m_scale is the number of digits to the right of the decimal point

				m_hasdecimal = false;
				m_decimalvalue = new Decimal(0);
				m_notNull = true;
			}
			finally {
				if (fCheckClient){
					IfxTrace.PDExit3(446891229, 0, uIFXID, 6, 0, m_stringvalue, 13, 0, m_precision, 13, 0, m_scale);
				}
			}
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Precision"]/*' />
		public int Precision {
			get {
				if (!m_notNull)
					throw ADP.TraceException(new IfxNullValueException());
				return m_precision;
			}
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Scale"]/*' />
		public int Scale {
			get {
				if (!m_notNull)
					throw ADP.TraceException(new IfxNullValueException());
				return m_scale;
			}
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.Value"]/*' />
		public decimal Value {
			get {
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				//
				// For float numbers (> 28 digits), we can instantiate the 
				// decimal value in 2 different cases:
				//      numeric(31,29) [31 digits, 2 in whole number]
				//      floating point numbers that have been truncated [28 digits max] e.g. Pi
				//      
				if (!m_hasdecimal) {
					// The stored text is converted on first use and cached; Decimal.Parse uses the
					// current culture, which matches the separator the string constructor wrote.
					m_decimalvalue = Decimal.Parse(m_stringvalue);
					m_hasdecimal = true;
				}

				// System.Decimal holds at most about 29 significant digits, so 29 digits are
				// allowed only if they are within decimal.MaxValue or MinValue, and 30 or more
				// always raise a truncation error.
				if (m_precision >= 29) {
					if (m_precision == 29) {
						if(m_decimalvalue >= 0) {
							// This is a string comparison of equal-length digit text, so ordering
							// by characters matches ordering by value.
							if (m_stringvalue.CompareTo(new Decimal(-1,-1,-1,false,0).ToString()) > 0) {
								throw ADP.TraceException(new IfxTruncateException());
							}
						}
						else {
							if (m_stringvalue.CompareTo(new Decimal(-1,-1,-1,true,0).ToString()) > 0) {
								throw ADP.TraceException(new IfxTruncateException());
							}
						}
					}
					else {
						throw ADP.TraceException(new IfxTruncateException());
					}
				}
				return (m_decimalvalue);
			}
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.ValueApproximate"]/*' />
		public decimal ValueApproximate {
			get {
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				// Unlike Value, this does no precision check and returns whatever Decimal.Parse
				// yields.
				if (!m_hasdecimal) {
					m_decimalvalue = Decimal.Parse(m_stringvalue);
					m_hasdecimal = true;
				}

				return (m_decimalvalue);
			}
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.ToString"]/*' />
		public override String ToString() {
			if (!m_notNull) {
				return "Null";
			}
			return m_stringvalue;
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.System.Data.SqlTypes.SqlDecimal"]/*' />
		public static explicit operator decimal (IfxDecimal source) {
			return (source.Value);
		}
		/// <include file='doc\IfxDecimal.uex' path='docs/doc[@for="IfxDecimal.System.Data.SqlTypes.SqlDecimal1"]/*' />
		public static implicit operator IfxDecimal(decimal source) {
			return new IfxDecimal(source);
		}
		/// <summary>
		/// These fields are changed by the Value getters, so the cache applies only to the copy
		/// being read.
		/// </summary>
		private decimal m_decimalvalue;         //stored as a C# decimal     - used as a check to ensure value < | precision | < n
		private string m_stringvalue;		//stored as a .NET string
		private bool m_notNull;
		private bool m_hasdecimal;              //indicates m_decimalvalue has the current value
		private int m_precision;
		private int m_scale;
	}
}
