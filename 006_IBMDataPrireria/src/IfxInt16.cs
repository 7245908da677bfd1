using System;
namespace IBM.Data.Prireria
{
    /// <summary>
    /// A structure to represent a SMALLINT datatype within a Ifx LUW server.
    /// The corresponding CLR datatype is System.Int16. The default value for this structure
    /// is IfxInt16.Null, which has its m_notNull member set to false.
    /// </summary>
    public struct IfxInt16 : INullable
    {
        // The supported member variables
        //
        private Int16 m_value;
        private bool m_notNull;


        /// <summary>The Null property returns a IfxInt16 object set to null.</summary>
        public static readonly IfxInt16 Null = new IfxInt16();

        #region Constructors

        /// <summary>
        /// Creates an IfxInt16 with the specified value.
        /// </summary>
        /// <param name="value">The value held in the IfxInt16.</param>
        /// <returns>An IfxInt16 that holds the value passed in.</returns>
        public IfxInt16(Int16 value)
        {
            // The struct is public, so default(IfxInt16) and new IfxInt16() skip this constructor
            // and leave m_notNull false. Only this constructor produces a non-null instance.
            pdApiEntry1(1580, PD_TYPE_SINT, 0, value);
            m_value = value;
            // Setting m_notNull is what separates a stored zero from a null instance. Both have
            // m_value 0.
            m_notNull = true;
            pdApiExit(1580);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the value held in the IfxInt16.
        /// </summary>
        /// <returns>Retrieves the value that this object holds.</returns>
        public Int16 Value
        {
            get
            {
                pdApiEntry(1581);
                // Reading Value from a null instance always throws. Callers must test IsNull
                // first, or use ToString, which never throws for null.
                if (!m_notNull)
                {

                    // The exit record is written with return code -1 before the throw, so the
                    // trace shows the failed read.
                    pdApiExit1(1581, -1, PD_TYPE_SINT, 0, null);
                    throw ADP.TraceException(new IfxNullValueException());
                }
                else
                {
                    pdApiExit1(1581, 0, PD_TYPE_SINT, 0, m_value);
                    return m_value;
                }
            }
        }

        /// <summary>
        /// Determines if the value held in the IfxInt16 is null.
        /// </summary>
        /// <value>Retrieves a boolean that indicates whether or not the value held in the IfxInt16 is null.</value>
        public bool IsNull
        {
            // IsNull never throws, so it is the check to use before Value or the explicit cast.
            get
            {
                pdApiEntry(1582);
                pdApiExit1(1582, 0, PD_TYPE_BOOL, 0, !m_notNull);
                return !m_notNull;
            }
        }

        #endregion

        #region Operators

        /// <summary>
        /// Casts the IfxInt16 to a System.Int16.
        /// </summary>
        /// <param name="source">The value held in the IfxInt16.</param>
        /// <returns>A System.Int16 that holds the value of source.</returns>
        public static explicit operator Int16(IfxInt16 source)
        {
            // The explicit cast reads through Value, so casting a null instance throws
            // IfxNullValueException after this entry record. That exception skips the exit record
            // on the next line.
            pdApiEntry1(1583, PD_TYPE_STRING, 0, source);
            Int16 x = source.Value;
            pdApiExit1(1583, 0, PD_TYPE_SINT, 0, x);
            return x;
        }

        /// <summary>
        /// Casts the System.Int16 to an IBM.Data.Prireria.IfxInt16.
        /// </summary>
        /// <param name="source">The value that we need to create an IfxInt16 with.</param>
        /// <returns>A IfxInt16 that holds the value of source.</returns>
        public static implicit operator IfxInt16(Int16 source)
        {
            // The implicit conversion always yields a non-null instance, because every Int16 is in
            // range.
            pdApiEntry1(1584, PD_TYPE_SINT, 0, source);
            IfxInt16 x = new IfxInt16(source);
            pdApiExit1(1584, 0, PD_TYPE_STRING, 0, x);
            return x;
        }

        #endregion

        #region public methods

        /// <summary>
        /// Returns a System.String representing the IfxInt16 structure.
        /// </summary>
        /// <returns>A System.String representing the IfxInt16.</returns>
        public override String ToString()
        {
            pdApiEntry(1585);
            String x;
            // A null instance prints as "Null", the same literal Parse accepts back. A non-null
            // instance is formatted with the current culture, which Parse also uses.
            if (m_notNull == false)
            {
                x = "Null";
            }
            else
            {
                x = m_value.ToString();
            }
            pdApiExit1(1585, 0, PD_TYPE_STRING, 0, x);
            return x;
        }

        #endregion

        internal static uint ECF_ID_CAT_EXTERNAL_API = (UInt32)3;
        internal static uint PROD_ID = (UInt32)3;
        internal static uint SQLT_NMP = (UInt32)84;
        internal static uint PD_TYPE_BOOL = (UInt32)34;
        internal static uint PD_TYPE_STRING = (UInt32)6;
        internal static uint PD_TYPE_SINT = (UInt32)13;
        /// <summary>
        /// The fields are packed into one trace id: func in the low 16 bits, cat from bit 16, comp
        /// from bit 19 and prod from bit 27. cat must fit in 3 bits and comp in 8 bits, or they
        /// spill into the next field. Example: func 1579, cat 3, comp 84, prod 3 gives 1579 +
        /// 196608 + 44040192 + 402653184 = 446891563.
        /// </summary>
        internal static uint ECF_ID_PACK(uint prod,
                   uint comp,
                   uint cat,
                   uint func)
        {
            // The shifts are written as literals here, so changing the shift fields above has no
            // effect on the packed id.
            return (func | (cat << 16) | (comp << 19) | (prod << 27));
        }
        internal static uint NMP_API_ID(uint fnc)
        {
            // API ids use the external category (3) and function ids use the internal category
            // (2). The same function number therefore produces different trace ids in the two
            // families.
            return ECF_ID_PACK(PROD_ID, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
        }
        /************************************
          API Entry:  no parameters
         ***********************************/
        internal static void pdApiEntry(uint fnc)
        {
            // Each public member pairs one pdApiEntry call with one pdApiExit call under the same
            // number, so the numbers must stay unique per member.
            IfxTrace.PDEntry(NMP_API_ID(fnc));
        }
        /************************************
          API Entry:  1 parameters
         ************************************/
        internal static void pdApiEntry1(uint fnc,
                       uint t1, // type
                       int s1, // size
                       Object d1) // value
        {
            IfxTrace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
        }
        /************************************
          API Entry:  2 parameters
         ************************************/
        /************************************
          API Entry:  3 parameters
         ************************************/
        /************************************
          API Entry:  4 parameters
         ************************************/
        /************************************
          API Entry:  5 parameters
         ************************************/
        /************************************
          API Entry:  7 parameters
         ************************************/

        /************************************
          API Exit: no parameters
         ************************************/

        internal static void pdApiExit(uint fnc)
        {
            // The internal completion code is always 0 in these wrappers. Only the return code
            // varies.
            ulong internal_cmpcode = 0;

            IfxTrace.PDExit(NMP_API_ID(fnc),
                0,
                internal_cmpcode);
        }
        /************************************
          API Exit: rc, internalcmpRC
         ************************************/

        /************************************
          API Exit: rc, internalcmpRC, t1, s1, d1
         ************************************/
        internal static void pdApiExit1(uint fnc,
                      int rc,
                      uint t1,
                      int s1,
                      Object d1)
        {
            ulong internal_cmpcode = 0;

            IfxTrace.PDExit1(NMP_API_ID(fnc),
                 rc,
                 internal_cmpcode,
                 t1, s1, d1);
        }
        /************************************
          API Exit: rc, internalcmpRC, t1, s1, d1, t2, s2, d2
         ************************************/

        /************************************
          API Exit: rc, internalcmpRC, t1, s1, d1, t2, s2, d2, t3, s3, d3
         ************************************/
        /************************************
          API Data: no parameters
         ************************************/

        /************************************
          API Data:  1 parameters
         ************************************/

        /************************************
          API Data:  2 parameters
         ************************************/
        /************************************
          API Data:  3 parameters
         ************************************/
        /************************************
          API Data:  4 parameters
         ************************************/

        /************************************
          Function Entry:  no parameters
         ************************************/

        /************************************
          Function Entry:  1 parameter
         ************************************/

        /************************************
          Function Entry:  2 parameters
         ************************************/
        /************************************
          Function Entry:  3 parameters
         ************************************/
        /************************************
          Function Entry:  4 parameters
         ************************************/

        /************************************
          Function Entry:  5 parameters
         ************************************/

        /************************************
          Function Exit: no parameters
         ************************************/
        /************************************
          Function Exit: rc
         ************************************/
        /************************************
          Function Exit: 1 parameter
         ************************************/
        /************************************
          Function Exit: 2 parameters
         ************************************/
        /************************************
          Function Exit: 3 paramters
         ************************************/
        /************************************
        Function Data: no parameters
       ************************************/
        /************************************
          Function Data:  1 parameter
         ************************************/
        /************************************
          Function Data:  2 parameters
         ************************************/
        /************************************
          Function Data:  3 parameters
         ************************************/
        /************************************
          Function Data:  4 parameters
         ************************************/

        /************************************
          Function Data:  5 parameters
         ************************************/

        /************************************
          Function Stack: no parameters
         ************************************/

    }
}
