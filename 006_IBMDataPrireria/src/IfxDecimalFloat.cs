using System;
using System.Collections.Generic;
using System.Globalization;
using System.Diagnostics;
using DecimalContext = IBM.Data.DB2Types.DecimalContext;
namespace IBM.Data.Prireria
{
    /// <summary>
    /// Value type holding a decimal floating-point number, or the Null instance, with NaN and the
    /// infinities kept as special values. Fields are assigned one by one in every constructor
    /// because a struct constructor must assign all fields before it returns. The double and
    /// decimal fields act as lazy caches, and each is valid only while its m_isDoubleValSet or
    /// m_isDecimalValSet flag is true.
    /// </summary>
    public struct IfxDecimalFloat : INullable
    {
        // Flag to indicate if an overflow on conversion to decimal should be truncated to the max/min value or zero.
        bool m_bWithTruncate;

        // Set if double value is set
        bool m_isDoubleValSet;

        // Set if decimal value is set
        bool m_isDecimalValSet;

        // Whether this DecFloat instance is the null or not.
        bool m_isNull;

        // double value of IfxDecimalFloat
        double m_doubleVal;

        // decimal value of IfxDecimalFloat
        decimal m_decimalVal;

        // string value of IfxDecimalFloat
        String m_stringVal;

        // _decNumVal holds internal representation of arbitrary precision decimal number See class DecimalNumber
        internal DecimalNumber m_decNumVal;
        /// <summary>
        /// Context that fixes digits and rounding for m_decNumVal. The same context is passed again
        /// when the packed form is produced, so both must stay in step.
        /// </summary>
        internal DecimalContext m_context;
        //
        // constructor - creates an instance of DecFloat
        // Constructor creates double and decimal value state
        //
        /// <summary>
        /// Initializes a new instance of the DecimalFloat structure
        /// using the specified value.
        /// </summary>
        /// <param name="value">The double local variable to 
        /// initialize the DecimalFloat instance.</param>
        public IfxDecimalFloat(double value)
        {
            // Every public member opens with an API entry trace and closes with a matching exit
            // trace. An exception thrown between the two leaves the exit unrecorded.
            pdApiEntry1(
                PD_STRUCT_IfxDECFLOAT_DOUBLE,
                PD_TYPE_DECIMAL, 0, value);
            m_bWithTruncate = false;
            // Special doubles are mapped to the shared special instances before any text
            // conversion runs, so DecimalNumber is never asked to parse "NaN" or "Infinity" text.
            if (double.IsNaN(value))
                this = NaN;
            else if (double.IsNegativeInfinity(value))
                this = NegativeInfinity;
            else if (double.IsPositiveInfinity(value))
                this = PositiveInfinity;
            else
            {
                m_stringVal = null;
                m_isNull = false;
                // The original double is cached exactly, so an explicit cast back to double
                // returns this same value rather than one re-parsed from text.
                m_isDoubleValSet = true;
                m_doubleVal = value;
                m_isDecimalValSet = false;
                // Zero here is a filler only. m_isDecimalValSet stays false, so the decimal is
                // computed from the digits when it is first asked for.
                m_decimalVal = 0.0M;
                m_context = DecimalContext.DecFloat34;
                // The "R" round-trip format gives text that parses back to the same double. For
                // example, 0.1 becomes "0.1" and not its full binary expansion, and those are the
                // digits stored under DecFloat34.
                m_decNumVal = new DecimalNumber(value.ToString("R"), m_context);
            }
            pdApiExit(PD_STRUCT_IfxDECFLOAT_DOUBLE);
        }

        //
        // constructor - creates an instance of DecFloat
        // Constructor takes long as input and creates double and decimal value state.

        //
        // constructor - creates an instance of DecFloat
        // Constructor creates a DecimalFloat instance with specified value.
        //
        /// <summary>
        /// Initializes a new instance of the DecimalFloat structure
        /// using the specified value.
        /// </summary>
        /// <param name="value">The decimal local variable to 
        /// initialize the DecimalFloat instance.</param>
        public IfxDecimalFloat(decimal value)
        {
            pdApiEntry1(
                PD_STRUCT_IfxDECFLOAT_DECIMAL,
                PD_TYPE_DECIMAL, 0, value);
            m_bWithTruncate = false;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = false;
            // Double.Epsilon is only a placeholder while m_isDoubleValSet is false. Code must test
            // the flag and never the value.
            m_doubleVal = Double.Epsilon;
            m_isDecimalValSet = true;
            m_decimalVal = value;
            m_context = DecimalContext.DecFloat34;
            // The decimal's own text keeps its trailing zeros. For example, 1.50M gives scale 2
            // rather than 1.
            m_decNumVal = new DecimalNumber(value.ToString(), m_context);
            pdApiExit(PD_STRUCT_IfxDECFLOAT_DECIMAL);
        }

        //
        // constructor - creates an instance of DecFloat
        // Constructor takes Indicator flag as input and creates a DecimalFloat instance.
        // used for creation of Zero, NaN, sNaN, NegativeInfinity, PositiveInfinity values.
        private IfxDecimalFloat(DecimalNumber.Indicators flags, DecimalContext context)
        {
            pdFncEntry2(
                PD_STRUCT_IfxDECFLOAT_INDICATOR,
                PD_TYPE_STRING, 0, flags,
                PD_TYPE_STRING,0,context);
            m_bWithTruncate = false;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = false;
            m_doubleVal = Double.Epsilon;
            m_isDecimalValSet = false;
            m_decimalVal = 0.0M;
            m_context = context;
            // Used only by the static special values and Zero-like indicators. No numeric cache is
            // ever set for these instances.
            m_decNumVal = new DecimalNumber(flags, m_context);
            pdFncExit(PD_STRUCT_IfxDECFLOAT_INDICATOR);
        }

        //
        // constructor - creates an instance of IfxDecimalFloat
        // Constructor takes
        //  1) DecimalNumber, 
        //  2) decimal context  
        //  3) truncate/roundoff on underflow and overflows

        internal IfxDecimalFloat(DecimalNumber value, DecimalContext context, bool _bWithTruncate = false)
        {
            pdFncEntry3(
                PD_STRUCT_IfxDECFLOAT_DECDEC34,
                PD_TYPE_STRING, 0, value,
                PD_TYPE_STRING, 0, context,
                PD_TYPE_BOOL, 0, _bWithTruncate);
            // The truncate flag is taken only through this constructor. Every public constructor
            // and Parse leaves it false, so decimal overflow throws for them.
            m_bWithTruncate = _bWithTruncate;
            m_stringVal = null;
            m_isNull = false;
            m_isDoubleValSet = false;
            m_doubleVal = Double.Epsilon;
            m_isDecimalValSet = false;
            m_decimalVal = 0.0M;
            m_context = context;
            // The caller's DecimalNumber is stored as given. Its lazily filled packed form is then
            // shared with this instance.
            m_decNumVal = value;
            pdFncExit(PD_STRUCT_IfxDECFLOAT_DECDEC34);
        }

        //
        // constructor - creates an instance of DecFloat
        // Constructor takes IsNull flag as input and creates a DecimalFloat instance.
        // used for creation of Null value.
        private IfxDecimalFloat(bool isNull)
        {
            pdFncEntry(PD_STRUCT_IfxDECFLOAT_BOOL);
            m_bWithTruncate = false;
            // The text "Null" is preset so that ToString returns it without ever formatting the
            // zero digits held in m_decNumVal.
            m_stringVal = "Null";
            m_isNull = isNull;
            m_isDoubleValSet = false;
            m_doubleVal = Double.Epsilon;
            m_isDecimalValSet = false;
            m_decimalVal = 0.0M;
            m_context = DecimalContext.DecFloat34;
            // Zero is only filler. Members that read the digits check m_isNull first.
            m_decNumVal = DecimalNumber.Zero;
            pdFncExit(PD_STRUCT_IfxDECFLOAT_BOOL);
        }

        //
        // factory static method constructor - creates an instance of DecFloat
        // Constructor takes string as input and creates a DecimalFloat instance.
        // if string value represent "Null" then this method returns Null value.

		//
        // method to convert DecimalFloat object to string value.
        /// <summary>
        /// returns string represetation of DecimalFloat instance.
        /// </summary>
        /// <returns>Returns the string representation of this DecimalFloat object.</returns>
        public override String ToString()
        {
            pdApiEntry(PD_STRUCT_IfxDECFLOAT_TOSTRING);
            // The text is made once on first use. Later calls on the same storage return the
            // cached string.
            if (m_stringVal == null)
            {
                m_stringVal = m_decNumVal.ToString();
            }
            pdApiExit1(
                PD_STRUCT_IfxDECFLOAT_TOSTRING,
                0,
                PD_TYPE_STRING, 0, m_stringVal);

            return m_stringVal;
        }

        // 
        // Gets byte array  - raw value of arbitrary precision number
        //
        // Raw value getter.
        // Returns DenslyPacked representation of internal decimal number.
        //
        /// <summary>
        /// Returns 34 digits of decimal float number in densely packed and compressed format.
        /// </summary>
        /// <returns>Returns 34 digits of decimal float number in densely packed and compressed format.</returns>
        /// 
        internal byte[] RawValue
        {
            get
            {
                pdFncEntry(PD_STRUCT_IfxDECFLOAT_RAWVALUEGET);
                byte[] packed;
                // Null has no packed form and returns null instead of bytes.
                if (IsNull)
                    packed = null;
                else
                {
                    // The densely packed bytes are built lazily, under this instance's context.
                    // The array that is returned is the one held inside m_decNumVal, not a copy.
                    if (m_decNumVal.m_densePack == null)
                        m_decNumVal.GetDenselyPackedValue(m_context);
                    
                    packed = m_decNumVal.m_densePack;
                    
                }
                pdFncExit(PD_STRUCT_IfxDECFLOAT_RAWVALUEGET);
                return packed;
            }
        }

        //
        // Property to determines whether the decimal floating-point instance is null
        //
        /// <summary>
        /// Returns a value indicating whether this instance is null. (Read only)
        /// </summary>
        public bool IsNull
        {
            get
            {
                pdApiEntry(PD_STRUCT_IfxDECFLOAT_ISNULL);
                pdApiExit1(
                    PD_STRUCT_IfxDECFLOAT_ISNULL, 0,
                    PD_TYPE_BOOL, 0, m_isNull);

                return m_isNull;
            }
        }

        //
        // Property to get the exact decimal value for this DecFloat instance.
        //
        /// <summary>
        /// Gets the exact decimal value for this DecimalFloat instance.
        /// </summary>
        public decimal Value
        {
            get
            {
                pdApiEntry(PD_STRUCT_IfxDECFLOAT_VALUE);
                if (m_isNull)
                    throw new IfxNullValueException();
                // This goes through the explicit decimal operator, so overflow throws unless the
                // truncate flag is set.
                decimal val = (decimal)this;
                pdApiExit1(
                    PD_STRUCT_IfxDECFLOAT_VALUE,
                    0,
                    PD_TYPE_DECIMAL, 0, val);
                return val;
            }
        }

        ///////////////////////////////////////////////////////////
        // Explicit and Implicit conversion operators          
        /// <summary>
        /// Implicit converter of double value to DecimalFloat.
        /// </summary>
        /// <param name="source">.</param>
        /// <returns></returns>
        public static implicit operator IfxDecimalFloat(double source)
        {
            pdApiEntry1(
                PD_STRUCT_IfxDECFLOAT_DOUBLE2DDF,
                PD_TYPE_DECIMAL, 0, source);
            IfxDecimalFloat dd = new IfxDecimalFloat(source);
            pdApiExit1(
                PD_STRUCT_IfxDECFLOAT_DOUBLE2DDF,
                0,
                PD_TYPE_DECIMAL, 0, dd);
            return dd;
        }

        /// <summary>
        /// Explicit converter of DecimalFloat to double value.
        /// </summary>
        /// <param name="source">.</param>
        /// <returns></returns>
        public static explicit operator double(IfxDecimalFloat source)
        {
            pdApiEntry1(
                PD_STRUCT_IfxDECFLOAT_DDF2DOUBLE,
                PD_TYPE_DECIMAL, 0, source);
            if (source.m_isNull)
                throw new IfxNullValueException();
            double doubVal;
            // A cached double is returned without re-parsing. This keeps a value built from a
            // double identical to its input.
            if (source.m_isDoubleValSet) // Value is already set in double format 
            {
                doubVal = source.m_doubleVal;
            }
            else
            {
                // A NaN is mapped directly, because its text form is not assumed to parse as a
                // double.
                if (source.m_decNumVal.IsNan)
                    source.m_doubleVal = Double.NaN;
                else
                    source.m_doubleVal = Double.Parse(source.ToString());
                // The cache is written to source, which is a by-value copy of the caller's struct.
                source.m_isDoubleValSet = true;
                doubVal = source.m_doubleVal;
            }
            pdApiExit1(
                PD_STRUCT_IfxDECFLOAT_DDF2DOUBLE,
                0,
                PD_TYPE_DECIMAL, 0, doubVal);
            return doubVal;

        }

        /// <summary>
        /// Implicit converter of decimal value to DecimalFloat.
        /// </summary>
        /// <param name="source">.</param>
        /// <returns></returns>
        public static implicit operator IfxDecimalFloat(decimal source)
        {
            pdApiEntry1(
                PD_STRUCT_IfxDECFLOAT_DECIMAL2DDF,
                PD_TYPE_DECIMAL, 0, source);
            IfxDecimalFloat df = new IfxDecimalFloat(source);
            pdApiExit1(
                PD_STRUCT_IfxDECFLOAT_DECIMAL2DDF,
                0,
                PD_TYPE_DECIMAL, 0, df);
            return df;
        }

        /// <summary>
        /// Explicit converter of DecimalFloat to decimal value.
        /// </summary>
        /// <param name="source">.</param>
        /// <returns></returns>
        public static explicit operator decimal(IfxDecimalFloat source)
        {
            pdApiEntry1(
                PD_STRUCT_IfxDECFLOAT_DDF2DECIMAL,
                PD_TYPE_DECIMAL, 0, source);
            if (source.m_isNull)
                throw new IfxNullValueException();
            decimal decVal;
            if (source.m_isDecimalValSet) // Value is already set in decimal format 
            {
                decVal = source.m_decimalVal;
            }
            else
            {
                try
                {
                    // The accepted styles allow a sign, a point and an exponent, but no thousands
                    // separators or white space. Text with more than 28 to 29 significant digits
                    // is rounded by Decimal.Parse, while a value out of range raises
                    // OverflowException.
                    source.m_decimalVal = Decimal.Parse(source.ToString(), System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowExponent | System.Globalization.NumberStyles.AllowLeadingSign);
                }
                catch (OverflowException e)
                {
                    // With the truncate flag, overflow is clamped to decimal.MaxValue or MinValue
                    // by sign, and tiny magnitudes become 0. Any other overflow is rethrown.
                    if (source.m_bWithTruncate)
                    {
                        // decPrecision = (amount of digits in the integer portion of the number) - (number of decimal places)
                        if ((source.m_decNumVal.Precision - source.m_decNumVal.Scale) > 28)
                        {
                            if (source.m_decNumVal.IsNegative)
                                source.m_decimalVal = new Decimal(-1, -1, -1, true, 0);
                            else
                                source.m_decimalVal = new Decimal(-1, -1, -1, false, 0);
                        }
                        else if ((source.m_decNumVal.Precision - source.m_decNumVal.Scale) < -27)
                        {
                            // Fewer than -27 integer digits means the value is below decimal's
                            // smallest step, so 0 stands in.
                            source.m_decimalVal = 0.0M;
                        }
                        else
                            throw e;
                    }
                    else
                        throw e;
                }
                // Set only after a successful parse or clamp, so a failed conversion leaves no
                // cache behind.
                source.m_isDecimalValSet = true;
                decVal = source.m_decimalVal;
            }
            pdApiExit1(
                PD_STRUCT_IfxDECFLOAT_DDF2DECIMAL,
                0,
                PD_TYPE_DECIMAL, 0, decVal);
            return decVal;
        }

        /// <summary>
        /// Represents NaN. This field is constant.
        /// </summary>
        public static readonly IfxDecimalFloat NaN = new IfxDecimalFloat(DecimalNumber.Indicators.NaN, DecimalContext.DecFloat34);

        /// <summary>
        /// Represents negative infinity. This field is constant.
        /// </summary>
        public static readonly IfxDecimalFloat NegativeInfinity = new IfxDecimalFloat(DecimalNumber.Indicators.Infinity | DecimalNumber.Indicators.Negative, DecimalContext.DecFloat34);

        /// <summary>
        /// Represents positive infinity. This field is constant.
        /// </summary>
        public static readonly IfxDecimalFloat PositiveInfinity = new IfxDecimalFloat(DecimalNumber.Indicators.Infinity, DecimalContext.DecFloat34);

        /// <summary>
        /// A constant representing a Null instance of the DecimalFloat structure
        /// that cannot be changed.
        /// </summary>
        public static readonly IfxDecimalFloat Null = new IfxDecimalFloat(true);

        #region PDTrace Constants
        /// <summary>
        /// Trace id parts that ECF_ID_PACK combines by shifting them into separate bit ranges.
        /// </summary>
        internal static uint ECF_ID_CAT_INTERNAL_API = 2;
        internal static uint ECF_ID_CAT_EXTERNAL_API = 3;
        internal static uint PROD_ID = 3;
        internal static uint SQLT_NMP = 84;
        internal static uint ECF_ID_CAT_SHIFT = 16;
        internal static uint ECF_ID_COMP_SHIFT = 19;
        internal static uint ECF_ID_PROD_SHIFT = 27;
        internal static uint PD_TYPE_BOOL = 34;
        internal static uint PD_TYPE_STRING = 6;
        internal static uint PD_TYPE_DECIMAL = 35;

        #region Trace Constants
        /// <summary>
        /// Each traced member has its own number, and an entry and its exit must use the same one.
        /// The numbers must stay unique, and they fit in the low 16 bits of the packed id.
        /// </summary>
        internal static uint PD_STRUCT_IfxDECFLOAT_DOUBLE = 1187;
        internal static uint PD_STRUCT_IfxDECFLOAT_DECIMAL = 1189;
        internal static uint PD_STRUCT_IfxDECFLOAT_INDICATOR = 1190;
        internal static uint PD_STRUCT_IfxDECFLOAT_DECDEC34 = 1191;
        internal static uint PD_STRUCT_IfxDECFLOAT_BOOL = 1192;
        internal static uint PD_STRUCT_IfxDECFLOAT_TOSTRING = 1196;
        internal static uint PD_STRUCT_IfxDECFLOAT_RAWVALUEGET = 1203;
        internal static uint PD_STRUCT_IfxDECFLOAT_ISNULL = 1201;
        internal static uint PD_STRUCT_IfxDECFLOAT_VALUE = 1205;
        internal static uint PD_STRUCT_IfxDECFLOAT_DOUBLE2DDF = 1197;
        internal static uint PD_STRUCT_IfxDECFLOAT_DDF2DOUBLE = 1198;
        internal static uint PD_STRUCT_IfxDECFLOAT_DECIMAL2DDF = 1199;
        internal static uint PD_STRUCT_IfxDECFLOAT_DDF2DECIMAL = 1200;
        #endregion

        #region Helper functions for PDTrace API
        //-------------------------------------------------------------------
        // Helper functions wrapping the PDTrace entry, exit and data calls.
        //-------------------------------------------------------------------
        //
        // NMP_API_ID(fnc)
        // NMP_FNC_ID(fnc)
        //
        // pdApiEntry(fnc) 	
        // pdApiEntry1(fnc,t1,s1,oData1)
        // pdApiEntry2(fnc,t1,s1,oData1,t2,s2,oData2)
        // pdApiEntry3(fnc,t1,s1,oData1,t2,s2,oData2,t3,s3,oData3)
        // pdApiEntry4(fnc,t1,s1,oData1,t2,s2,oData2,
        //                 t3,s3,oData3,t4,s4,oData4)
        // pdApiEntry5(fnc,t1,s1,oData1,t2,s2,oData2,
        //                 t3,s3,oData3,t4,s4,oData4,
        //                 t5,s5,oData5)
        // pdApiEntry7(fnc,t1,s1,oData1,t2,s2,oData2,
        //                 t3,s3,oData3,t4,s4,oData4,
        //                 t5,s5,oData5,t6,s6,oData6,
        //                 t7,s7,oData7)
        //
        // pdApiExit(fnc)
        // pdApiExitRC(fnc,rc)
        // pdApiExit1(fnc,rc,t1,s1,d1)
        // pdApiExit2(fnc,rc,t1,s1,d1,t2,s2,d2)
        // pdApiExit3(fnc,rc,t1,s1,d1,t2,s2,d2,t3,s3,d3)
        //
        // pdApiData(fnc, probe)
        // pdApiData1(fnc,probe,t1,s1,d1)
        // pdApiData2(fnc,probe,t1,s1,d1,t2,s2,d2)
        // pdApiData3(fnc,probe,t1,s1,d1,t2,s2,d2,t3,s3,d3)
        // pdApiData4(fnc,probe,t1,s1,d1,t2,s2,d2,t3,s3,d3,t4,s4,d4)
        //
        // pdFncEntry(fnc)
        // pdFncEntry1(fnc,t1,s1,oData1)
        // pdFncEntry2(fnc,t1,s1,oData1,t2,s2,oData2)
        // pdFncEntry3(fnc,t1,s1,oData1,t2,s2,oData2,t3,s3,oData3)
        // pdFncEntry4(fnc,t1,s1,oData1,t2,s2,oData2,t3,s3,oData3,
        //                 t4,s4,oData4)
        // pdFncEntry5(fnc,t1,s1,oData1,t2,s2,oData2,t3,s3,oData3,
        //                 t4,s4,oData4,t5,s5,oData5)
        //
        // pdFncExit(fnc)
        // pdFncExitRC(fnc,rc)
        // pdFncExit1(fnc,rc,t1,s1,d1)
        // pdFncExit2(fnc,rc,t1,s1,d1,t2,s2,d2)
        // pdFncExit3(fnc,rc,t1,s1,d1,t2,s2,d2,t3,s3,d3)
        //
        // pdFncData(fnc, probe)
        // pdFncData1(fnc,probe,t1,s1,d1)
        // pdFncData2(fnc,probe,t1,s1,d1,t2,s2,d2)
        // pdFncData3(fnc,probe,t1,s1,d1,t2,s2,d2,t3,s3,d3)
        // pdFncData4(fnc,probe,t1,s1,d1,t2,s2,d2,
        //                    t3,s3,d3,t4,s4,d4)
        // pdFncData5(fnc,probe,t1,s1,d1,t2,s2,d2,t3,s3,d3,
        //                    t4,s4,d4,t5,s5,d5)
        //
        // For other uses.
        //
        // pdFncStackTrace(fnc, probe)
        // pdTraceCodePath(nBit)
        //

        internal static uint ECF_ID_PACK(uint prod, uint comp,
                                       uint cat, uint func)
        {
            // Bit layout is func in bits 0 to 15, cat from bit 16, comp from bit 19 and prod from
            // bit 27. For example, NMP_API_ID(1187) = 3<<27 | 84<<19 | 3<<16 | 1187 = 446891171.
            return ((func) |
                    ((cat) << (int)ECF_ID_CAT_SHIFT) |
	                ((comp) << (int)ECF_ID_COMP_SHIFT) |
	                ((prod) << (int)ECF_ID_PROD_SHIFT));
        }

        /// <summary>
        /// Public members are traced under the external API category, 3.
        /// </summary>
        internal static uint NMP_API_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_ID,
                               SQLT_NMP,
                               ECF_ID_CAT_EXTERNAL_API,
                               fnc);
        }
        /// <summary>
        /// Internal members are traced under the internal API category, 2. This keeps them apart
        /// from public calls in the trace.
        /// </summary>
        internal static uint NMP_FNC_ID(uint fnc)
        {
            return ECF_ID_PACK(PROD_ID,
                               SQLT_NMP,
                               ECF_ID_CAT_INTERNAL_API,
                               fnc);
        }
        #region Public API
        internal static void pdApiEntry(uint fnc)
        {
            IfxTrace.PDEntry(NMP_API_ID(fnc));
        }
        internal static void pdApiEntry1(uint fnc,
                                       uint t1, int s1, object d1)
        {
            IfxTrace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }

        internal static void pdApiExit(uint fnc)
        {
            // Exit records return code 0. Use pdApiExitRC when a code needs to be logged.
            IfxTrace.PDExit(NMP_API_ID(fnc), 0, 0);
        }
        internal static void pdApiExit1(uint fnc, int rc,
                                      uint t1, int s1, object d1)
        {
            IfxTrace.PDExit1(NMP_API_ID(fnc),
                           rc, 0, t1, s1, d1);
        }
        #endregion 
        #region Internal API
        internal static void pdFncEntry(uint fnc)
        {
            IfxTrace.PDEntry(NMP_FNC_ID(fnc));
        }
        internal static void pdFncEntry2(uint fnc,
                                       uint t1, int s1, object oData1,
                                       uint t2, int s2, object oData2)
        {
            IfxTrace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
        }
        internal static void pdFncEntry3(uint fnc,
                                       uint t1, int s1, object oData1,
                                       uint t2, int s2, object oData2,
                                       uint t3, int s3, object oData3)
        {
            IfxTrace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
        }
        internal static void pdFncExit(uint fnc)
        {
            IfxTrace.PDExit(NMP_FNC_ID(fnc), 0, 0);
        }


        #endregion 
        #endregion
        #endregion
    }
}
