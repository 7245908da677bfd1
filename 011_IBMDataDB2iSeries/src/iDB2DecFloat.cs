/*
 * Holds a decimal floating-point value for the 16- or 34-digit database types, tracking a null
 * flag, a kind (null, special value, sign or zero) and either an exact .NET decimal or an
 * invariant-format string. Decimal, int and long inputs keep the exact decimal. Special tokens,
 * zero and the min/max constants are stored as text directly. Other string and double inputs go
 * through CommonStringConstructor, where CwbDc.NormalizeDecimalString checks and normalises the
 * text. Value and ToString read the decimal when it is flagged as fitting, and otherwise convert
 * the stored text to the current culture. CompareTo ranks values by kind first and asks
 * CwbDc.CompareDecFloat to order finite numbers of the same sign that are not both plain decimals.
 */
using System;
using System.Text;
using System.Resources;


namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Implementation provides nullable floating point and non-floating point data exchange 
	/// for iDB2 databases with strong typing and native data input validation.
	/// </summary>
	internal struct iDB2DecFloat : IiDB2Nullable, IComparable
	{
	//decfloat implementation
	decimal m_decimalValue;
	/// <summary>
	/// Holds invariant-format text: normalised digits, a canonical token such as "NAN", or a
	/// min/max constant. It stays null on the decimal paths until CompareTo caches text produced
	/// from m_decimalValue.
	/// </summary>
	string m_stringValue;
	bool m_notNull;
	/// <summary>
	/// When true, m_decimalValue is what Value, ToString and the fast path of CompareTo use; when
	/// false, those members work from m_stringValue instead.
	/// </summary>
	public bool m_valueFitsIntoDecimal;
	/// <summary>
	/// Coarse kind used to order values whose decimals cannot be compared directly; the enum's
	/// declaration order is the sort order.
	/// </summary>
	SpecialCompareValues m_specialCompareValue;
	/// <summary>
	/// Must be set before normalisation runs, because it selects the 16- or 34-digit rules passed
	/// to CwbDc and the wording of every error.
	/// </summary>
	iDB2DbType	m_dataType;

	//Constructor for decimal values
	public iDB2DecFloat(decimal decValue, iDB2DbType dataType) 
	{
		m_decimalValue = decValue;
		m_stringValue  = null;
		m_valueFitsIntoDecimal = true;
		m_notNull = true;
		m_dataType = dataType;

		// -0m compares equal to 0, so a negative decimal zero lands in the zero kind with the
		// positive one.
		if(decValue < (decimal) 0)
		{
			m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
		}
		else if (decValue == (decimal) 0)
		{
			m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
		}
		else
		{
			m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
		}
	}

	public iDB2DecFloat(string strValue, iDB2DbType dataType) 
	{
		//local vars
		string tmpStr;
		
		//setup defaults
		m_dataType = dataType;
		// Every field gets a default first, because a struct constructor must assign all fields
		// before any of the early returns below.
		m_valueFitsIntoDecimal = false;
		m_decimalValue = 0;
		m_stringValue  = null;
		m_notNull = true; 
		m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
		
		
		//check for null value
		if (strValue == null) 
		{
			m_notNull = false;
			m_specialCompareValue = SpecialCompareValues.nullValue;
			// Null is marked as fitting into a decimal, but CompareTo orders null by its kind
			// rather than by m_decimalValue.
			m_valueFitsIntoDecimal = true;
			
		} 
		else 
		{
		//check for empty string/invalid format
			tmpStr = strValue.Trim();
			
			
			// Whitespace-only input trims to empty and is rejected with ArgumentException rather
			// than read as null or zero.
			if (tmpStr == string.Empty)
			{
				if (m_dataType == iDB2DbType.iDB2DecFloat16)
				{
					if (iDB2Trace.Logging)
					{
						iDB2Trace.Log("iDB2DecFloat16 constructor: The string value is not a valid iDB2DecFloat16 number.");

					}

					throw new ArgumentException(MPResourceManager.InvalidDecFloat16Format);

				}
				else
				{
					if (iDB2Trace.Logging)
					{
						iDB2Trace.Log("iDB2DecFloat34 constructor: The string value is not a valid iDB2DecFloat34 number.");

					}

					throw new ArgumentException(MPResourceManager.InvalidDecFloat34Format);

				}
			

			}

			//These assingments are incomplete as far as setting m_decimalValue.
			//In most cases, the CompareTo operation checks the m_stringValue string.
			//When m_stringValue is null, a string is cached from m_decimalValue for comparison purposes.

			//check for min/max values
			if (m_dataType == iDB2DbType.iDB2DecFloat16)
			{
				// The extreme constants are matched case-insensitively and kept exactly as typed
				// (trimmed), without normalisation; being unfit for decimal, they make Value fail
				// its parse and throw OverflowException.
				if (string.Compare(tmpStr, iDB2DecFloat.DecFloat16MaxValue, true) == 0) 
				{	
					m_valueFitsIntoDecimal = false;
					m_stringValue = tmpStr;
					m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
					return;
				}
				else if (string.Compare(tmpStr, iDB2DecFloat.DecFloat16MinValue, true) == 0) 
				{	
					m_valueFitsIntoDecimal = false;
					m_stringValue = tmpStr;
					m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
					return;
				}
				//else check the rest of the rules

			}
			else
			{
				if (string.Compare(tmpStr, iDB2DecFloat.DecFloat34MaxValue, true) == 0) 
				{	
					m_valueFitsIntoDecimal = false;
					m_stringValue = tmpStr;
					m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
					return;
                }
				else if (string.Compare(tmpStr, iDB2DecFloat.DecFloat34MinValue, true) == 0) 
				{	
					m_valueFitsIntoDecimal = false;
					m_stringValue = tmpStr;
					m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
					return;
				}
				//else check the rest of the rules
			}
			
			//check the rest of the rules
			if ( (string.Compare(tmpStr, "NAN", true) == 0) || 
				(string.Compare(tmpStr,System.Globalization.NumberFormatInfo.CurrentInfo.NaNSymbol, true) == 0))
			{
				// Each special token is stored in one canonical spelling, so "nan" and the
				// culture's NaN symbol both become "NAN"; decimal parsing rejects these tokens, so
				// Value throws OverflowException for them.
				m_valueFitsIntoDecimal = false;
				m_stringValue = "NAN";
				m_specialCompareValue = SpecialCompareValues.positiveNan;
			}
			else if (string.Compare(tmpStr, "-NAN", true) == 0)
			{
				m_valueFitsIntoDecimal = false;
				m_stringValue = "-NAN";
				m_specialCompareValue = SpecialCompareValues.negativeNan;
			}
			else if ((string.Compare(tmpStr, "SNAN", true) == 0) || 
				(string.Compare(tmpStr,System.Globalization.NumberFormatInfo.CurrentInfo.NaNSymbol, true) == 0))
			{
				m_valueFitsIntoDecimal = false;
				m_stringValue = "SNAN";
				m_specialCompareValue = SpecialCompareValues.positiveSnan;
			}
			else if (string.Compare(tmpStr, "-SNAN", true) == 0)
			{
				m_valueFitsIntoDecimal = false;
				m_stringValue = "-SNAN";
				m_specialCompareValue = SpecialCompareValues.negativeSnan;
			}
			else if ((string.Compare(tmpStr, "INFINITY", true) == 0)  || 
				(string.Compare(tmpStr, "INF", true) == 0) ||
				(string.Compare(tmpStr,System.Globalization.NumberFormatInfo.CurrentInfo.PositiveInfinitySymbol, true) == 0))
			{
				m_valueFitsIntoDecimal = false;
				m_stringValue = "INFINITY";
				m_specialCompareValue = SpecialCompareValues.positiveInfinity;
			}
			else if ((string.Compare(tmpStr, "-INFINITY", true) == 0)  || 
				(string.Compare(tmpStr, "-INF", true) == 0) ||
				(string.Compare(tmpStr,System.Globalization.NumberFormatInfo.CurrentInfo.NegativeInfinitySymbol, true) == 0))
			{
				m_valueFitsIntoDecimal = false;
				m_stringValue = "-INFINITY";
				m_specialCompareValue = SpecialCompareValues.negativeInfinity;
			}
			else if (string.Compare(tmpStr, "-0") == 0)
			{
				// The sign of "-0" is kept in the text for ToString, but the value is flagged as
				// fitting with decimal 0, so Value returns 0 and the decimal path of CompareTo
				// finds it equal to "0".
				m_valueFitsIntoDecimal = true;
				m_stringValue = "-0";
				m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
			}
			else if (string.Compare(tmpStr, "0") == 0)
			{
				m_valueFitsIntoDecimal = true;
				m_stringValue = tmpStr;
				m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
			}
			else
			{
				// Ordinary numbers such as "12.5" are normalised here; malformed text raises
				// ArgumentException and out-of-range text raises OverflowException.
				CommonStringConstructor(tmpStr);
			}


		} 

	}

	/// <summary>
	/// Shared by the string and double constructors. Afterwards m_stringValue holds normalised
	/// invariant text and the value is never flagged as fitting, even when small, so Value reparses
	/// the text each time.
	/// </summary>
	private void CommonStringConstructor(string numericString)
	{
		//setup defaults
		m_notNull = true; 
		m_valueFitsIntoDecimal = false;
		m_decimalValue = 0;

		// With useCurrentCulture true, the current culture's separators and signs are accepted and
		// mapped to invariant ones before CwbDc sees the text.
		m_stringValue = this.validateAndNormalizeNumericString(numericString, true);

		// The sign is read from the normalised text, which uses the invariant "-". For example,
		// "-1.5" is classed as a negative finite number. Text whose digits are all zero is zero.
		if(isZeroText(m_stringValue))
		{
			m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
		}
		else if(m_stringValue.StartsWith(System.Globalization.NumberFormatInfo.InvariantInfo.NegativeSign))
		{
			m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
		}
		else
		{
			m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
		}

		

	}

	/// <summary>
	/// Reports whether the mantissa has no non-zero digit, stopping at the exponent marker so
	/// exponent digits are ignored: "0.000E+5" gives true, "-0.01" gives false.
	/// </summary>
	private static bool isZeroText(string s)
	{
		foreach (char c in s)
		{
			if (c == 'E' || c == 'e')
				break;
			if (c >= '1' && c <= '9')
				return false;
		}
		return true;
	}

	/// <summary>
	/// NaN and the infinities become canonical tokens before any formatting, and every NaN is
	/// classed as positiveNan; finite doubles are formatted with the current culture and normalised
	/// like strings.
	/// </summary>
	public iDB2DecFloat(double dblValue, iDB2DbType dataType) 
	{
		//setup defaults
		m_decimalValue = 0;
		m_stringValue  = null;
		m_valueFitsIntoDecimal = false;
		m_notNull = true;
		m_dataType = dataType;
		
		//see if the dblValue is one of the double specials
		if(double.IsNaN(dblValue) == true)
		{
			m_stringValue = "NAN";
			m_valueFitsIntoDecimal = false;
			m_specialCompareValue = SpecialCompareValues.positiveNan;
			return;
		}
		else if(double.IsPositiveInfinity(dblValue) == true)
		{
			m_stringValue = "INFINITY";
			m_valueFitsIntoDecimal = false;
			m_specialCompareValue = SpecialCompareValues.positiveInfinity;
			return;
		}
		else if(double.IsNegativeInfinity(dblValue) == true)
		{
			m_stringValue = "-INFINITY";
			m_valueFitsIntoDecimal = false;
			m_specialCompareValue = SpecialCompareValues.negativeInfinity;
			return;
		}

		// This classification is overwritten by CommonStringConstructor, which looks only at the
		// sign and digits of the normalised text.
		if(dblValue < 0) 
		{
			m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
		}
		else if (dblValue == 0) 
		{
			m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
		}
		else
		{
			m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
		}

		//Use system defined conversion, no need to check for range since it is done by string constructor
		string strValue = dblValue.ToString();

		//continue with a common string constructor
		this.CommonStringConstructor(strValue);

	}

	/// <summary>
	/// Every int converts to decimal exactly, so the value is always flagged as fitting.
	/// </summary>
	public iDB2DecFloat(int intValue, iDB2DbType dataType) 
	{
		
		//setup defaults
		m_decimalValue = Convert.ToDecimal(intValue);
		m_stringValue  = null;
		m_valueFitsIntoDecimal = true;
		m_notNull = true;
		m_dataType = dataType;

		if(intValue < 0)
		{
			m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
		}
		else if (intValue == 0)
		{
			m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
		}
		else
		{
			m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
		}
	}


	/// <summary>
	/// Every long also converts to decimal exactly, so no range check is needed.
	/// </summary>
	public iDB2DecFloat(long intValue, iDB2DbType dataType) 
	{
	     //setup defaults
		m_decimalValue = Convert.ToDecimal(intValue);
		m_stringValue  = null;
		m_valueFitsIntoDecimal = true;
		m_notNull = true;
		m_dataType = dataType;

		if(intValue < 0)
		{
			m_specialCompareValue = SpecialCompareValues.negativeFininteNumber;
		}
		else if (intValue == 0)
		{
			m_specialCompareValue = SpecialCompareValues.negativeOrPositiveZero;
		}
		else
		{
			m_specialCompareValue = SpecialCompareValues.positiveFiniteNumber;
		}
	}

	/// <summary>
	/// Null throws iDB2NullValueException. Unfit values have their text mapped to the current
	/// culture and parsed with NumberStyles.Float, so "1.5E+2" yields 150; specials, the min/max
	/// constants and anything beyond decimal range fail the parse and raise OverflowException.
	/// </summary>
	public decimal Value 
	{
		get 
		{
			decimal retVal;
			
			if(m_notNull == false)
			{
				if(m_dataType == iDB2DbType.iDB2DecFloat16)
					throw new iDB2NullValueException("iDB2DecFloat16");
				else
					throw new iDB2NullValueException("iDB2DecFloat34");

			}

			if(m_valueFitsIntoDecimal == true)
			{
				return m_decimalValue;
			}
			else
			{
				string outValue = numericHelperMethods.invariantToCultureSpecific(m_stringValue);
				bool retValParsed = false;
				// A null format provider makes TryParse use the current culture, which matches the
				// culture-specific text produced on the line above.
				retValParsed = decimal.TryParse(outValue, System.Globalization.NumberStyles.Float, null, out retVal);
				
				if(retValParsed == true)
				{
					return retVal;
				}
				else
				{
					if (iDB2Trace.Logging)
						if(m_dataType == iDB2DbType.iDB2DecFloat16)
							iDB2Trace.Log(this, "iDB2DecFloat16.Value:  The value ({0}) cannot fit into a decimal.  Use ToString() instead.", m_stringValue);
						else
							iDB2Trace.Log(this, "iDB2DecFloat34.Value:  The value ({0}) cannot fit into a decimal.  Use ToString() instead.", m_stringValue);

					if(m_dataType == iDB2DbType.iDB2DecFloat16)
						throw new OverflowException(MPResourceManager.NumericValueOverflow("iDB2DecFloat16"));
					else
						throw new OverflowException(MPResourceManager.NumericValueOverflow("iDB2DecFloat34"));
				}
			}
		}
	}

	public bool IsNull 
	{
		get 
		{
			return (!m_notNull);
		}
	}

	/// <summary>
	/// A null value gives "Null". "-0" is returned before the fitting check because its decimal 0
	/// would print as "0".
	/// </summary>
	public override string ToString() 
	{
		if(m_notNull == false)
			return "Null";
		
		// If this is -0 return -0 in string format.  Bug Fix 1423.
		if(m_stringValue != null)
		{
			if(m_stringValue == "-0")
			{
				return m_stringValue;
			}
		
		}

		// Fitting values print through decimal.ToString in the current culture; the rest print the
		// stored text with separators and signs mapped to the current culture.
		if(m_valueFitsIntoDecimal == true)
		{
			return m_decimalValue.ToString();
		}
		
		string retVal = numericHelperMethods.invariantToCultureSpecific(m_stringValue);

		return retVal;

	}

	//added 4.1.0 begin - numeric support in .NET 
    public int CompareTo(Object obj) 
	{
		// obj must be an iDB2DecFloat16 or iDB2DecFloat34; any other type is cast to
		// iDB2DecFloat34 and throws InvalidCastException.
		iDB2DecFloat compareFrom;

		//cast to a base object, either from a decfloat16 or decfloat34
		if (obj.GetType() == typeof(iDB2DecFloat16))
		{
			compareFrom = ((iDB2DecFloat16)obj).GetBase();
		}
		else
		{
			compareFrom = ((iDB2DecFloat34)obj).GetBase();
		}

		//base type of decfloat class
		if (m_valueFitsIntoDecimal && compareFrom.m_valueFitsIntoDecimal && m_notNull && compareFrom.m_notNull)
		{
			// Null values never take this path even though they are flagged as fitting, because
			// both operands must also be non-null.
			return this.m_decimalValue.CompareTo(compareFrom.m_decimalValue);
		}
		else
		{
			//if types are completely different, we don't need to do anything else
			if (this.m_specialCompareValue != compareFrom.m_specialCompareValue)
			{
				// Different kinds order by enum position. For example, "-INFINITY"
				// (negativeInfinity) against 5 (positiveFiniteNumber) gives a negative result, and
				// null sorts below everything else.
				return this.m_specialCompareValue.CompareTo(compareFrom.m_specialCompareValue);
			}
			
			//only subcompare if the types are the same
			//check negative and positive values
			if (this.m_specialCompareValue == SpecialCompareValues.negativeFininteNumber ||	
				this.m_specialCompareValue == SpecialCompareValues.positiveFiniteNumber)
			{
				// Only same-sign finite numbers get here; equal zero, special or null kinds fall
				// through to return 0. Values built from a decimal get their text generated and
				// cached now.
				string lhs;
				//Populate the m_stringValue if necessary from the m_decimalValue
				if (this.m_stringValue == null)
				{
					lhs = this.m_decimalValue.ToString();
					// compareFrom is a local struct copy returned by GetBase, so text cached on it
					// is not kept by the caller's value.
					this.m_stringValue = this.validateAndNormalizeNumericString(lhs, true);
				}

				string rhs;
				//Populate the m_stringValue if necessary from the m_decimalValue
				if (compareFrom.m_stringValue == null)
				{
					rhs = compareFrom.m_decimalValue.ToString();
					compareFrom.m_stringValue = this.validateAndNormalizeNumericString(rhs, true);
				}

				//String comparison to speed up comparison, as opposed to the iseries
				if(this.m_stringValue.CompareTo(compareFrom.m_stringValue) == 0)
				{
					// Identical normalised text counts as equal without the native call; any other
					// pair is ordered by CwbDc.CompareDecFloat, whose result is returned
					// unchanged.
					return 0;
				}

				//call the DC
				compareDecFloatStruct cDFS = new compareDecFloatStruct();
				
				cDFS.decfloat1 = this.m_stringValue;
				cDFS.decfloat2 = compareFrom.m_stringValue;
				
				int	retVal;
				try
				{
					// Any exception from the native comparison is wrapped in
					// iDB2DCFunctionErrorException, with both strings in the message.
					retVal = CwbDc.CompareDecFloat(ref cDFS);
				}
				catch(Exception e)
				{
					string msg;

					if(this.m_dataType == iDB2DbType.iDB2DecFloat16)
					{
						msg = "Exception calling CwbDc.CompareDecFloat from iDB2DecFloat16.CompareTo.  String values: " + 
							this.m_stringValue + ", " + compareFrom.m_stringValue ;
					}
					else
					{
						msg = "Exception calling CwbDc.CompareDecFloat from iDB2DecFloat34.CompareTo.  String values: " + 
							this.m_stringValue + ", " + compareFrom.m_stringValue ;
					}
					throw new iDB2DCFunctionErrorException(e, msg);
				}
				
				return retVal;

			}


			//all other values which are the same - +NaN, -NaN, +Inifinity, -Infinity, SNaN, -SNaN
			return 0;

		}
	}	
	//added 4.1.0 end - numeric support in .NET   
   
	public iDB2DecFloat(bool isNull, iDB2DbType dataType) 
	{
		// With isNull false the instance holds decimal 0 and is flagged as fitting, but its kind
		// stays nullValue.
		m_decimalValue = 0;
		m_stringValue = null;
		m_valueFitsIntoDecimal = true;
		m_specialCompareValue = SpecialCompareValues.nullValue;
	        m_notNull = !isNull;
		m_dataType = dataType;

	}


	/// <summary>
	/// Strips and maps the text, then has CwbDc.NormalizeDecimalString validate it for the 16- or
	/// 34-digit type and write the normalised invariant form into a space-filled buffer; the
	/// padding is trimmed from the result.
	/// </summary>
	private string validateAndNormalizeNumericString(string source, bool useCurrentCulture) 
	{
	    int	rc = 0;
		normalizeNumberStruct nNum = new normalizeNumberStruct();

		System.Globalization.NumberFormatInfo nfi = null;

		if(useCurrentCulture == true)
		{
			nfi = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
		}
		else
		{
			nfi = System.Globalization.CultureInfo.InvariantCulture.NumberFormat;
		}

		// Only the first character of each culture symbol is used, and the group separator is
		// removed one character at a time.
		char groupSeparator = nfi.NumberGroupSeparator[0];
		char decimalSeparator = nfi.NumberDecimalSeparator[0];
		char positiveSign = nfi.PositiveSign[0];
		char negativeSign = nfi.NegativeSign[0];


		//remove all group separators since they do not have any affect on the value
		//	other than confusing the DC
		//remove all spaces as well - they don't help
		StringBuilder newSource = new StringBuilder(string.Empty);
		// Spaces and group separators are removed first, so with "," grouping and "." decimals,
		// "1, 234.5" becomes "1234.5" before the decimal point and signs are mapped.
		for (int i=0; i < source.Length; i++)
		{
			if(source[i] != ' ' && source[i] != groupSeparator)
			{
				newSource.Append(source[i]);
			}
		}

		// The current culture's decimal separator and signs are replaced by the invariant ".", "-"
		// and "+", so CwbDc always sees one fixed format.
		if(useCurrentCulture == true)
		{
			newSource.Replace(nfi.NumberDecimalSeparator, 
				System.Globalization.NumberFormatInfo.InvariantInfo.NumberDecimalSeparator);

			newSource.Replace(nfi.NegativeSign, System.Globalization.NumberFormatInfo.InvariantInfo.NegativeSign);
			
			newSource.Replace(nfi.PositiveSign, System.Globalization.NumberFormatInfo.InvariantInfo.PositiveSign);
			
		}

		//create destination and convert thr string
		string destination = new string(' ', 86);
		
		nNum.source = newSource.ToString();
		nNum.dest = destination;
		nNum.lendest = destination.Length;

		if(m_dataType == iDB2DbType.iDB2DecFloat16)
			nNum.decfloatDataType = 0;
		else
			nNum.decfloatDataType = 1;

		try
		{
			rc = CwbDc.NormalizeDecimalString(ref nNum);
		}
		catch(Exception e)
		{
			string msg = "iDB2DecFloat.validateAndNormalizeNumericString: Exception calling CwbDc.NormalizeDecimalString.  String: " +
				source;
			throw new iDB2DCFunctionErrorException(e, msg);
		}


		// Success and the truncated, clamped and subnormal codes all return the adjusted text. The
		// other codes throw: ArgumentException for invalid text and unknown codes, and
		// OverflowException for overflow, underflow and storage failure.
		if(rc == 0)
		{
			return nNum.dest.Trim();
		}
		else if(rc == iDB2Constants.CWBDB_ERR_DATA_TRUNCATED)
		{	
			return nNum.dest.Trim();
		}
		else if(rc == iDB2Constants.CWBDB_ERR_CLAMPED)
		{	
			return nNum.dest.Trim();
		}
		else if(rc == iDB2Constants.CWBDB_ERR_SUBNORMAL)
		{	
			return nNum.dest.Trim();
		}
		else if(rc == iDB2Constants.CWBDB_ERR_INV_CONVERSION)
		{
			if(m_dataType == iDB2DbType.iDB2DecFloat16)
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: The string value is not a valid iDB2DecFloat16 number.  String: "+
					source);
				throw new System.ArgumentException(MPResourceManager.InvalidDecFloat16Format);
			}
			else
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: The string value is not a valid iDB2DecFloat34 number.  String: "+
						source);
				throw new System.ArgumentException(MPResourceManager.InvalidDecFloat34Format);
			}
		
		}
		else if(rc == iDB2Constants.CWBDB_ERR_OVERFLOW)
		{
			if(m_dataType == iDB2DbType.iDB2DecFloat16)
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Overflow - the string value is too large to fit into an iDB2DecFloat16.  String: "+
					source);
				throw new System.OverflowException(MPResourceManager.InvalidDecFloat16Range);
			}
			else
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Overflow - the string value is too large to fit into an iDB2DecFloat34.  String: "+
						source);
				throw new System.OverflowException(MPResourceManager.InvalidDecFloat34Range);
			}
		}
		else if(rc == iDB2Constants.CWBDB_ERR_UNDERFLOW)
		{
			if(m_dataType == iDB2DbType.iDB2DecFloat16)
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Underflow - the string value is too small to fit into an iDB2DecFloat16.  String: "+
					source);
				throw new System.OverflowException(MPResourceManager.InvalidDecFloat16Range);
			}
			else
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Underflow - the string value is too small to fit into an iDB2DecFloat34.  String: "+
						source);
				throw new System.OverflowException(MPResourceManager.InvalidDecFloat34Range);
			}
		}
		else if(rc == iDB2Constants.CWBDB_ERR_INSUFFICIENT_STORAGE)
		{
			if(m_dataType == iDB2DbType.iDB2DecFloat16)
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Insufficient storage - a memory error occurred while normalizing an iDB2DecFloat16.  String: "+
					source);
				throw new System.OverflowException(MPResourceManager.InvalidDecFloat16Range);
			}
			else
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Insufficient storage - a memory error occurred while normalizing an iDB2DecFloat34.  String: "+
						source);
				throw new System.OverflowException(MPResourceManager.InvalidDecFloat34Range);
			}
		}
		else
		{
			if(m_dataType == iDB2DbType.iDB2DecFloat16)
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Unknown error validating iDB2DecFloat16 value.  Error: {0}, String: "+
					source, rc);
				throw new System.ArgumentException(MPResourceManager.InvalidDecFloat16Format);
			}
			else
			{
				iDB2Trace.Log("iDB2DecFloat.validateAndNormalizeNumericString: Unknown error validating iDB2DecFloat34 value.  Error: {0}, String: "+
						source, rc);
				throw new System.ArgumentException(MPResourceManager.InvalidDecFloat34Format);
			}
		}
	} //end private convert function
    
    //string version support for the operator
    public static readonly string DecFloat16MaxValue = "9.999999999999999E+384";   
    /// <summary>
    /// The string constructor matches these exact spellings case-insensitively and stores them
    /// without normalisation.
    /// </summary>
    public static readonly string DecFloat16MinValue = "-9.999999999999999E+384";
		
	public static readonly string DecFloat34MaxValue = "9.999999999999999999999999999999999E+6144";  
	public static readonly string DecFloat34MinValue = "-9.999999999999999999999999999999999E+6144";
	
	/// <summary>
	/// Declaration order sets how mixed kinds sort: null, -NaN, -sNaN, -Infinity, negative numbers,
	/// zero, positive numbers, +Infinity, sNaN, NaN.
	/// </summary>
	enum SpecialCompareValues { nullValue = 0, negativeNan, negativeSnan, negativeInfinity,
							   negativeFininteNumber, negativeOrPositiveZero, positiveFiniteNumber,
							   positiveInfinity, positiveSnan, positiveNan }
}
}
