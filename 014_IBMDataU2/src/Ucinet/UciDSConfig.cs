/*
 * Holds one data source's settings as a set of mutable values. Each private field has a matching
 * public property whose getter and setter only read and write that field. No member reads another,
 * so properties may be set in any order, and nothing here checks, clamps or derives a value. A new
 * instance reports the field initializer values until a caller overwrites them.
 */
namespace IBM.Data.U2.Ucinet
{
    /// <summary>
    /// Public and sealed, so code outside the assembly can create and fill one but cannot subclass
    /// it; separate instances share no state.
    /// </summary>
    public sealed class UciDSConfig
    {
        /// <summary>
        /// Starts at 8192, inside the stated range; MaxFetchBuff passes any int through unchanged,
        /// so staying within 1 to 64000 is up to the caller.
        /// </summary>
        private int m_MaxFetchBuff = 8192;          // MaxFetchBuffSzebetween 1 and 64000
        /// <summary>
        /// Starts at 400 of a stated 1 to 3000, and MaxFetchCols also writes through without a
        /// bound.
        /// </summary>
        private int m_MaxFetchCols = 400;           // MaxFetchCols between 1 and 3000
        /// <summary>
        /// Typed short, which holds 255 but also negatives and values up to 32767; MaxChar and
        /// MaxVarChar use that same type.
        /// </summary>
        private short m_MaxChar = 255;              // MaxChar between 1 and 255
        private short m_MaxVarChar = 255;           // MaxVarChar between 1 and 255
        /// <summary>
        /// Typed long, unlike the short character limits above, so MaxLongVarChar exchanges long
        /// values even though its default 4096 and stated ceiling 64000 fit in an int.
        /// </summary>
        private long m_MaxLongVarChar = 4096;        // MaxLongVarChar between 1 and 64000
        /// <summary>
        /// These precision defaults equal SQL_SMALLINT_PRECISION (5), SQL_INTEGER_PRECISION (10),
        /// SQL_FLOAT_PRECISION and SQL_DOUBLE_PRECISION (15), SQL_REAL_PRECISION (7) and
        /// SQL_DATE_PRECISION (10) in UciConstant, but they are separate copies, so changing one
        /// side leaves the other as it was.
        /// </summary>
        private short m_SmallIntPrec = 5;           // SmallIntPrec
        private short m_IntPrec = 10;               // IntPrec
        private short m_FloatPrec = 15;             // FloatPrec
        private short m_RealPrec = 7;               // RealPrec
        private short m_DoublePrec = 15;            // DoublePrec
        /// <summary>
        /// Long where the other precisions are short; its default of 20 has no matching constant in
        /// UciConstant.
        /// </summary>
        private long m_BigIntPrec = 20;              // BigIntPrec
        private short m_DatePrec = 10;              // DatePrec
        /// <summary>
        /// Same default as m_DatePrec but a separate field, so setting DatePrec leaves DateFetch
        /// unchanged.
        /// </summary>
        private short m_DateFetch = 10;             // DateFetch
        /// <summary>
        /// The three transaction strings all start as the text NONE; they are plain strings, so the
        /// properties accept any text, null included.
        /// </summary>
        private string m_TxStart = "NONE";          // TxStart
        private string m_TxRoll = "NONE";           // TxRoll
        private string m_TxCommit = "NONE";         // TxCommit
        private string m_DateForm = "D2";           // DateForm
        /// <summary>
        /// Starts at 930115 and is read and written as an int through EndOfDataCode.
        /// </summary>
        private int m_EndOfDataCode = 930115;           // EndOfDataCode

        /// <summary>
        /// Every flag from here down starts true, so a fresh instance reports each of them as set
        /// until a caller clears it.
        /// </summary>
        private bool m_KnowPrecision = true;        // KnowPrecision
        private bool m_KnowUnsigned = true;         // KnowUnsigned
        private bool m_KnowMoney = true;            // KnowMoney
        private bool m_KnowUpdate = true;           // KnowUpdate
        private bool m_KnowAutoInc = true;          // KnowAutoInc
        private bool m_KnowCase = true;             // KnowCase
        private bool m_KnowSearch = true;           // KnowSearch
        private bool m_KnowTypeName = true;         // KnowTypeName
        private bool m_KnowNullable = true;         // KnowNullable
        private bool m_KnowScale = true;            // KnowScale
        private bool m_KnowDspSize = true;          // KnowDspSize
        private bool m_MarkerName = true;           // MarkerName
        private bool m_DescB4Exec = true;           // DescB4Exec
        private bool m_UseTgiTx = true;             // UseTgiTx
        private bool m_TxBehavior = true;           // TxBehavuior

        /// <summary>
        /// The only field with no initializer, so it holds the int default 0 until PortNumber is
        /// assigned.
        /// </summary>
        private int m_PortNumber;         // PortNumber

        /// <summary>
        /// Get and set go straight to m_PortNumber; zero or a negative port is stored as given.
        /// </summary>
        public int PortNumber
        {
            get { return m_PortNumber; }
            set { m_PortNumber = value; }
        }
        /// <summary>
        /// MaxFetchBuffSzeBetween 1 And 64000
        /// </summary>
        public int MaxFetchBuff
        {
            get { return m_MaxFetchBuff; }
            // Stores the value directly; 0 or 70000 is kept as given, so the bound in the summary
            // is the caller's to keep.
            set { m_MaxFetchBuff = value; }
        }

        /// <summary>
        /// MaxFetchColsBetween 1 And 3000
        /// </summary>
        public int MaxFetchCols
        {
            get { return m_MaxFetchCols; }
            set { m_MaxFetchCols = value; }
        }

        /// <summary>
        /// MaxCharBetween 1 And 255
        /// </summary>
        public short MaxChar
        {
            get { return m_MaxChar; }
            set { m_MaxChar = value; }
        }

        /// <summary>
        /// MaxVarCharBetween 1 And 255
        /// </summary>
        public short MaxVarChar
        {
            get { return m_MaxVarChar; }
            set { m_MaxVarChar = value; }
        }

        /// <summary>
        /// MaxLongVarCharBetween 1 And 64000
        /// </summary>
        public long MaxLongVarChar
        {
            get { return m_MaxLongVarChar; }
            // Takes a long, so assigning an int widens implicitly, while copying the result into
            // an int needs an explicit cast.
            set { m_MaxLongVarChar = value; }
        }

        /// <summary>
        /// SmallIntPrec
        /// </summary>
        public short SmallIntPrec
        {
            get { return m_SmallIntPrec; }
            set { m_SmallIntPrec = value; }
        }

        /// <summary>
        /// IntPrec
        /// </summary>
        public short IntPrec
        {
            get { return m_IntPrec; }
            set { m_IntPrec = value; }
        }

        /// <summary>
        /// FloatPrec
        /// </summary>
        public short FloatPrec
        {
            get { return m_FloatPrec; }
            set { m_FloatPrec = value; }
        }

        /// <summary>
        /// RealPrec
        /// </summary>
        public short RealPrec
        {
            get { return m_RealPrec; }
            set { m_RealPrec = value; }
        }

        /// <summary>
        /// DoublePrec
        /// </summary>
        public short DoublePrec
        {
            get { return m_DoublePrec; }
            set { m_DoublePrec = value; }
        }

        /// <summary>
        /// BigIntPrec
        /// </summary>
        public long BigIntPrec
        {
            get { return m_BigIntPrec; }
            set { m_BigIntPrec = value; }
        }

        /// <summary>
        /// DatePrec
        /// </summary>
        public short DatePrec
        {
            get { return m_DatePrec; }
            set { m_DatePrec = value; }
        }

        /// <summary>
        /// DateFetch
        /// </summary>
        public short DateFetch
        {
            get { return m_DateFetch; }
            set { m_DateFetch = value; }
        }

        /// <summary>
        /// TxStart
        /// </summary>
        public string TxStart
        {
            get { return m_TxStart; }
            // Stores the reference as given; a null set here is what the getter later returns.
            set { m_TxStart = value; }
        }

        /// <summary>
        /// TxRoll
        /// </summary>
        public string TxRoll
        {
            get { return m_TxRoll; }
            set { m_TxRoll = value; }
        }

        /// <summary>
        /// TxCommit
        /// </summary>
        public string TxCommit
        {
            get { return m_TxCommit; }
            set { m_TxCommit = value; }
        }

        /// <summary>
        /// DateForm
        /// </summary>
        public string DateForm
        {
            get { return m_DateForm; }
            set { m_DateForm = value; }
        }

        /// <summary>
        /// EndOfDataCode
        /// </summary>
        public int EndOfDataCode
        {
            get { return m_EndOfDataCode; }
            set { m_EndOfDataCode = value; }
        }

        /// <summary>
        /// KnowPrecision
        /// </summary>
        public bool KnowPrecision
        {
            get { return m_KnowPrecision; }
            set { m_KnowPrecision = value; }
        }

        /// <summary>
        /// KnowNullable
        /// </summary>
        public bool KnowNullable
        {
            get { return m_KnowNullable; }
            set { m_KnowNullable = value; }
        }

        /// <summary>
        /// KnowScale
        /// </summary>
        public bool KnowScale
        {
            get { return m_KnowScale; }
            set { m_KnowScale = value; }
        }

        /// <summary>
        /// KnowDspSize
        /// </summary>
        public bool KnowDspSize
        {
            get { return m_KnowDspSize; }
            set { m_KnowDspSize = value; }
        }

        /// <summary>
        /// KnowUnsigned
        /// </summary>
        public bool KnowUnsigned
        {
            get { return m_KnowUnsigned; }
            set { m_KnowUnsigned = value; }
        }

        /// <summary>
        /// KnowMoney
        /// </summary>
        public bool KnowMoney
        {
            get { return m_KnowMoney; }
            set { m_KnowMoney = value; }
        }

        /// <summary>
        /// KnowUpdate
        /// </summary>
        public bool KnowUpdate
        {
            get { return m_KnowUpdate; }
            set { m_KnowUpdate = value; }
        }

        /// <summary>
        /// KnowAutoInc
        /// </summary>
        public bool KnowAutoInc
        {
            get { return m_KnowAutoInc; }
            set { m_KnowAutoInc = value; }
        }

        /// <summary>
        /// KnowCase
        /// </summary>
        public bool KnowCase
        {
            get { return m_KnowCase; }
            set { m_KnowCase = value; }
        }

        /// <summary>
        /// KnowSearch
        /// </summary>
        public bool KnowSearch
        {
            get { return m_KnowSearch; }
            set { m_KnowSearch = value; }
        }

        /// <summary>
        /// KnowTypeName
        /// </summary>
        public bool KnowTypeName
        {
            get { return m_KnowTypeName; }
            set { m_KnowTypeName = value; }
        }

        /// <summary>
        /// MarkerName
        /// </summary>
        public bool MarkerName
        {
            get { return m_MarkerName; }
            set { m_MarkerName = value; }
        }

        /// <summary>
        /// DescB4Exec
        /// </summary>
        public bool DescB4Exec
        {
            get { return m_DescB4Exec; }
            set { m_DescB4Exec = value; }
        }

        /// <summary>
        /// UseTgiTx
        /// </summary>
        public bool UseTgiTx
        {
            get { return m_UseTgiTx; }
            set { m_UseTgiTx = value; }
        }

        /// <summary>
        /// TxBehavior
        /// </summary>
        public bool TxBehavior
        {
            get { return m_TxBehavior; }
            // Like every setter in the class, this changes only its own field and affects nothing
            // else in the instance.
            set { m_TxBehavior = value; }
        }
    }
}
