/*
 * Holds one column's value as a tagged union: m_dwType says which private slot or LOB object is
 * live, and every typed getter checks that tag and the NULL flag before reading, throwing
 * InvalidCast on a mismatch. Typed property setters overwrite the tag. The Set...Checked methods
 * and SetValue keep the tag, convert the input into the matching slot, and mark the column dirty
 * and not default. Character, binary and XML stream columns get their IfxClob, IfxBlob or IfxXml
 * lazily from the parent collection's command and CacheData setting. SaveOriginal snapshots the
 * wrapper, and FillParamInfo turns it into a native parameter description.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Data.SqlTypes;
    using System.Runtime.InteropServices;

    /// <summary>
    /// A container for a single column's data value.
    /// </summary>
    internal sealed partial class IfxDataWrapper
    {
        /// <summary>
        /// Owning collection. CacheData, Command and the connection are all read through it, so it
        /// must not be null; the constructor dereferences it at once.
        /// </summary>
        IfxDataWrapperCollection m_parent;

        /// <summary>
        /// SQL NULL flag. While it is set, every typed getter throws InvalidCast, GetValue returns
        /// DBNull.Value and GetIfxValue returns the Null member of the tag's provider type; the
        /// value slots keep their old contents.
        /// </summary>
        bool m_bDBNull;

        /// <summary>
        /// Set only by SetDefault. It is cleared by the DBNull setter, SetValue, the Set...Checked
        /// methods and both InitForResultSet methods, but not by typed property setters such as
        /// Int16Value.
        /// </summary>
        bool m_bDefault;

        /// <summary>
        /// Raised by SetDefault, the DBNull setter, SetValue and every Set...Checked method, and
        /// lowered only by the InitForResultSet methods or the Dirty setter.
        /// </summary>
        bool m_bDirty;

        /// <summary>
        /// Read by SaveOriginal: when false, no snapshot is taken and m_originalValue is cleared.
        /// </summary>
        bool m_bKeepOriginal;

        /// <summary>
        /// Snapshot made by SaveOriginal with MemberwiseClone, a shallow copy, so the clone shares
        /// the parent and the clob, blob and xml objects with this wrapper.
        /// </summary>
        IfxDataWrapper m_originalValue;

        /// <summary>
        /// Value slots: only the slot that matches m_dwType is meaningful, and changing the tag
        /// leaves the other slots holding stale data.
        /// </summary>
        short m_Int16Value;

        int m_Int32Value;

        long m_Int64Value;

        float m_SingleValue;

        double m_DoubleValue;

        /// <summary>
        /// Besides the TimeSpan tag, DateTimeValue and IfxDateTimeValue derive an IfxDateTime from
        /// this slot.
        /// </summary>
        System.TimeSpan m_TimeSpanValue;

        int m_XmlStreamLength;

        IfxDecimal m_IfxDecimalValue;

        /// <summary>
        /// FillParamInfo reads this slot's context digits to size a parameter, independent of the
        /// tag.
        /// </summary>
        IfxDecimalFloat m_IfxDecimalFloatValue;

        /// <summary>
        /// Shared by the DateTime, IfxDateTime and IfxDateTimeExt tags, and filled from
        /// m_TimeSpanValue by the date-time getters when the tag is TimeSpan.
        /// </summary>
        IfxDateTime m_IfxDateTimeValue;

        /// <summary>
        /// Used for both the DateTimeOffset and IfxDateTimeOffset tags; IfxDateTimeValue also reads
        /// the IfxDateTime held inside it.
        /// </summary>
        IfxDateTimeOffset m_IfxDateTimeOffsetValue;

        IfxReal370 m_IfxReal370Value;

        /// <summary>
        /// Discriminator for the union. Every getter, GetStringValue, GetValue, GetIfxValue and
        /// SetValue branch on it.
        /// </summary>
        DWTypes m_dwType;

        /// <summary>
        /// Column number passed to the binary and character stream readers, so the lazily built LOB
        /// objects read this column from the command's current result.
        /// </summary>
        internal int m_iCol;

        /// <summary>
        /// Return true if the column is default.
        /// </summary>
        /// <returns>
        /// If the column data was set to default. Otehrwise, false.
        /// </returns>
        internal bool IsSetAsDefault() 
        {
            return m_bDefault;
        }
        /// <summary>
        /// Set Default values. The column is marked as null.
        /// </summary>
        internal void SetDefault()
        {
            // Only the first call has effect; a repeated call does not raise Dirty again. The tag
            // and value slot stay unchanged, and only the NULL flag is raised.
            if (m_bDefault == false) {
                m_bDefault = true;
                this.Dirty = true;
                this.m_bDBNull = true;
            }
        }

        /// <summary>
        /// After this, the stream-typed accessors see null and build a fresh stream-backed object
        /// on their next call.
        /// </summary>
        internal void DisposeLob() {
            m_IfxClob = null;
            m_IfxBlob = null;
            m_IfxXml = null;
        }

        /// <summary>
        /// Passed to every IfxClob, IfxBlob and IfxXml built from a stream or LOB setter here;
        /// StringValue and BytesValue pass true instead.
        /// </summary>
        internal bool CacheData
        {
            get {return this.m_parent.CacheData;}
        }
        /// <summary>
        /// Source for the stream readers built in IfxBlobValue, IfxClobValue and IfxXmlValue, and
        /// for the server type checked in GetStringValue.
        /// </summary>
        internal IfxCommand Command
        {
            get {return this.m_parent.Command;}
        }
        /// <summary>
        /// These three tags are the ones whose data is fetched on demand rather than stored at
        /// construction; XmlBytes is not among them.
        /// </summary>
        internal bool IsStream
        {
            get
            {
                if (this.m_dwType == DWTypes.CharacterStream
                    || this.m_dwType == DWTypes.BinaryStream
                    || this.m_dwType == DWTypes.XmlStream)
                    return true;
                else
                    return false;

            }
        }
        /// <summary>
        /// The result is discarded; the call exists for its side effect. For a stream tag,
        /// GetIfxValue goes through IfxXmlValue, IfxClobValue or IfxBlobValue, which create and
        /// cache the LOB object in this wrapper.
        /// </summary>
        internal void MaterializeStream()
        {
            if (!this.m_bDBNull && this.IsStream) {
                object val = this.GetIfxValue();
            }
        }
        internal bool KeepOriginal
        {
            get { return this.m_bKeepOriginal; }
            set { this.m_bKeepOriginal = value; }
        }

        /// <summary>
        /// Null unless SaveOriginal ran while KeepOriginal was true; InitForResultSet resets it.
        /// </summary>
        internal IfxDataWrapper OriginalValue
        {
            get { return this.m_originalValue; }
        }

        /// <summary>
        /// Holds data for the String tag (set eagerly by StringValue, LobStringValue or SetValue)
        /// and the CharacterStream tag (built on first IfxClobValue call).
        /// </summary>
        IfxClob m_IfxClob = null;

        /// <summary>
        /// Shared by the Bytes, RowId and BinaryStream tags; for BinaryStream it is created on
        /// first IfxBlobValue call.
        /// </summary>
        IfxBlob m_IfxBlob = null;

        /// <summary>
        /// Holds both XML forms; for XmlStream it is created on first IfxXmlValue call.
        /// </summary>
        IfxXml m_IfxXml = null;

        internal short m_testFlag = 0;

        IfxConnection m_connection = null;


        /// <summary>
        /// Construct a new container for a column of data.
        /// </summary>
        /// <param name="parent">
        /// The overall data container of which this is a part.
        /// </param>
        /// <param name="iCol">
        /// The column number of this data item.
        /// </param>
        internal IfxDataWrapper(IfxDataWrapperCollection parent, int iCol)
        {
            // IsTraceOn is not called once the runtime has begun shutting down, and tracing is
            // then treated as off. The same flag guards entry and exit, so they always pair.
            bool IBMDB2DAENetTrace = (System.Environment.HasShutdownStarted) ? false : IfxTrace.IsTraceOn();
            if (IBMDB2DAENetTrace) {
                IfxTrace.PDEntry1(446824674u, 13u, 0, iCol);
            }
            this.m_parent = parent;
            this.m_iCol = iCol;
            // Dereferences parent, so a null parent throws NullReferenceException here.
            this.m_connection = m_parent.m_typeConn;
            if (IBMDB2DAENetTrace) {
                IfxTrace.PDExit(446824674u, 0, 0ul);
            }
        }

        /// <summary>
        /// Gets/Sets the DBNull flag.
        /// </summary>
        internal bool DBNull
        {
            get {return this.m_bDBNull;}
            set
            {
                // Either value clears Default and raises Dirty. Setting false does not restore a
                // value; the current slot content becomes visible again.
                this.m_bDBNull = value;
                this.m_bDefault = false;
                this.m_bDirty = true;
            }
        }

        /// <summary>
        /// Private setter for <see cref="DBNull"/> used by the <see cref="IfxDataWrapperCollection"/> to construct this row.
        /// </summary>
        internal bool DBNullValue
        {
            // Unlike DBNull, this leaves Default and Dirty untouched, so filling a fetched row
            // does not mark it modified.
            set {this.m_bDBNull = value;}
        }

        /// <summary>
        /// Set to true if data type of this object has just changed.
        /// </summary>
        internal bool Dirty
        {
            get {return this.m_bDirty;}
            set {this.m_bDirty = value;}
        }

        /// <summary>
        /// Returns true if this column's data type is xml.
        /// </summary>
        internal bool IsXml
        {
            get
            {
                // Both XML forms count here, while IsStream counts only XmlStream.
                if (this.m_dwType == DWTypes.XmlBytes || this.m_dwType == DWTypes.XmlStream) {
                    return true;
                }
                else {
                    return false;
                }
            }
        }

        // When any of these properties is set, we record the appropriate data type.

        internal short Int16Value
        {
            get
            {
                // Throws for a NULL column as well as for a different tag; no widening is done, so
                // a column tagged Int32 holding 5 cannot be read here. The setter retags and
                // clears NULL but leaves Dirty and Default alone.
                if (this.m_dwType != DWTypes.Int16 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                return this.m_Int16Value;
            }
            set {
                this.m_dwType = DWTypes.Int16;
                this.m_Int16Value = value;
                this.m_bDBNull = false;
            }
        }

        internal int Int32Value
        {
            get
            {
                // Same rule as Int16Value: exact Int32 tag and non-NULL required.
                if (this.m_dwType != DWTypes.Int32 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                return this.m_Int32Value;
            }
            set
            {
                this.m_dwType = DWTypes.Int32;
                this.m_Int32Value = value;
                this.m_bDBNull = false;
            }
        }

        internal long Int64Value
        {
            get
            {
                // Same rule as Int16Value: exact Int64 tag and non-NULL required.
                if (this.m_dwType != DWTypes.Int64 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                return this.m_Int64Value;
            }
            set {
                this.m_dwType = DWTypes.Int64;
                this.m_Int64Value = value;
                this.m_bDBNull = false;
            }
        }

        internal float SingleValue
        {
            get
            {
                // Only the Single tag passes this check, so the stored float is what is returned.
                if (m_dwType != DWTypes.Single || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                if (m_dwType == DWTypes.Single)
                    return (float)(m_SingleValue);
                else
                    return (float) ((double)m_IfxReal370Value);
            }
            set
            {
                this.m_dwType = DWTypes.Single;
                this.m_SingleValue = value;
                this.m_bDBNull = false;
            }
        }

        internal double DoubleValue
        {
            get
            {
                // Three tags can be read as double: Double directly, IfxReal370 through its Value,
                // and IfxDecimalFloat through its explicit double conversion.
                if ((m_dwType != DWTypes.Double) && (m_dwType != DWTypes.IfxReal370) && (m_dwType != DWTypes.IfxDecimalFloat) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                if (m_dwType == DWTypes.Double)
                    return m_DoubleValue;
                else if (m_dwType == DWTypes.IfxReal370)
                    return m_IfxReal370Value.Value;
                else
                    return (double) m_IfxDecimalFloatValue;
            }
            set
            {
                // The existing tag decides the storage. An IfxReal370 column keeps its tag and
                // stores the converted value; any other tag becomes Double. For example, after
                // DWType is set to IfxReal370, assigning 2.5 stores IfxReal370 2.5 rather than a
                // Double.
                if (m_dwType == DWTypes.IfxReal370)
                {
                    this.IfxReal370Value = (IfxReal370)value;
                }
                else
                {
                    this.m_dwType = DWTypes.Double;
                    this.m_DoubleValue = value;
                    this.m_bDBNull = false;
                }
            }
        }

        internal IfxReal370 IfxReal370Value
        {
            get
            {
                // Exact IfxReal370 tag and non-NULL required; the setter retags and clears NULL.
                if (this.m_dwType != DWTypes.IfxReal370 || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                return this.m_IfxReal370Value;
            }
            set {
                this.m_dwType = DWTypes.IfxReal370;
                this.m_IfxReal370Value = value;
                this.m_bDBNull = false;
            }
        }

        internal System.DateTime DateTimeValue
        {
            get
            {
                // Four tags are accepted. All except TimeSpan return the stored IfxDateTime
                // converted to DateTime.
                if ((m_dwType != DWTypes.DateTime)
                    && (m_dwType != DWTypes.IfxDateTime)
                    && (m_dwType != DWTypes.IfxDateTimeExt)
                    && (m_dwType != DWTypes.TimeSpan) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                // For the TimeSpan tag, the IfxDateTime slot is rebuilt on every call from hours,
                // minutes and seconds on a fixed date. Days and fractions are dropped:
                // 1.02:03:04.5 yields time 02:03:04.
                if (m_dwType == DWTypes.TimeSpan) {
                    this.m_IfxDateTimeValue = new IfxDateTime(1200, 1, 1, this.m_TimeSpanValue.Hours,
                                                              this.m_TimeSpanValue.Minutes, this.m_TimeSpanValue.Seconds, 0);
                }

                return (System.DateTime) this.m_IfxDateTimeValue;
            }
        }



        internal System.DateTimeOffset DateTimeOffsetValue
        {
            get
            {
                // Both offset tags read the same IfxDateTimeOffset slot, which
                // SetDateTimeOffsetValueChecked fills for either tag.
                if ((this.m_dwType != DWTypes.DateTimeOffset)
                    && (this.m_dwType != DWTypes.IfxDateTimeOffset)|| m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                else{
                    return (DateTimeOffset) this.m_IfxDateTimeOffsetValue;
                }
            }
        }

        internal System.TimeSpan TimeSpanValue
        {
            get
            {
                // Exact TimeSpan tag and non-NULL required.
                if (this.m_dwType != DWTypes.TimeSpan || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                return this.m_TimeSpanValue;
            }
            set {
                this.m_dwType = DWTypes.TimeSpan;
                this.m_TimeSpanValue = value;
                this.m_bDBNull = false;
            }
        }

        /// <summary>
        /// Converts any supported tag to text. calledFrom equal to "GetIfxString" picks the
        /// provider type's ToString for date and time tags; any other caller gets the .NET value's
        /// own text. A NULL column throws rather than returning null.
        /// </summary>
        internal string GetStringValue(string calledFrom)
        {
            string ret = null;
            if (!m_bDBNull) {
                // String data is already in the clob; CharacterStream goes through IfxClobValue so
                // the stream is read on demand.
                if (this.m_dwType == DWTypes.String) {
                    ret = m_IfxClob.Value;
                }
                else if (this.m_dwType == DWTypes.CharacterStream) {
                    ret = this.IfxClobValue().Value;
                }
                else if (this.m_dwType == DWTypes.Int16) {
                    ret = this.m_Int16Value.ToString();
                }
                else if (this.m_dwType == DWTypes.Int32) {
                    ret = this.m_Int32Value.ToString();
                }
                else if (this.m_dwType == DWTypes.Int64) {
                    ret = this.m_Int64Value.ToString();
                }
                else if (this.m_dwType == DWTypes.Single) {
                    ret = this.m_SingleValue.ToString();
                }
                else if (this.m_dwType == DWTypes.Double) {
                    ret = this.m_DoubleValue.ToString();
                }
                else if (this.m_dwType == DWTypes.DateTime) {
                    // For the DateTime tag, the output depends on the server type through
                    // Command.Connection, so a command must be attached. An Ifx_IDS server with
                    // another caller gets DateTime.ToString, which uses the current culture; other
                    // servers always get IfxDateTime.ToString.
                    if (this.Command.Connection.eServerType == IfxServerTypes.Ifx_IDS) {
                        if (calledFrom == "GetIfxString") {
                            IfxDateTime dt = (IfxDateTime)this.m_IfxDateTimeValue;
                            ret = dt.ToString();
                        } else {
                            ret = this.m_IfxDateTimeValue.Value.ToString();
                        }
                    }
                    else
                        ret = this.m_IfxDateTimeValue.ToString();
                }
                else if ((this.m_dwType == DWTypes.IfxDateTime) || (this.m_dwType == DWTypes.IfxDateTimeExt)) {
                    // The non-"GetIfxString" path uses the IfxDateTime_GetStringValue property
                    // instead of ToString.
                    if (calledFrom == "GetIfxString")
                        ret = this.m_IfxDateTimeValue.ToString();
                    else
                        ret = this.m_IfxDateTimeValue.IfxDateTime_GetStringValue;
                }
                else if (this.m_dwType == DWTypes.IfxDateTimeOffset) {
                    if (calledFrom == "GetIfxString")
                        ret = this.m_IfxDateTimeOffsetValue.ToString();
                    else
                        ret = this.m_IfxDateTimeOffsetValue.IfxDateTimeOffset_GetStringValue;
                }
                else if (this.m_dwType == DWTypes.TimeSpan) {
                    // Other callers get TimeSpan.ToString, for example "02:03:04" for two hours,
                    // three minutes and four seconds; "GetIfxString" formats the value through
                    // IfxTime.
                    if (calledFrom == "GetIfxString")
                        ret = new IfxTime(this.m_TimeSpanValue).ToString();
                    else
                        ret = this.m_TimeSpanValue.ToString();
                }
                else if (this.m_dwType == DWTypes.Bytes ||  this.m_dwType == DWTypes.RowId) {
                    // Bytes and RowId both read the eagerly stored blob; BinaryStream below
                    // fetches through IfxBlobValue.
                    ret = this.m_IfxBlob.ToString();
                }
                else if (this.m_dwType == DWTypes.BinaryStream) {
                    ret = this.IfxBlobValue().ToString();
                }
                else if (this.m_dwType == DWTypes.XmlBytes || this.m_dwType == DWTypes.XmlStream) {
                    // Both XML forms use IfxXmlValue, which builds the stream-backed object for
                    // XmlStream.
                    ret = this.IfxXmlValue().GetString();
                }
                else if (this.m_dwType == DWTypes.IfxDecimal) {
                    ret = this.m_IfxDecimalValue.ToString();
                }
                else if (this.m_dwType == DWTypes.IfxDecimalFloat) {
                    ret = this.m_IfxDecimalFloatValue.ToString();
                }
                else if (this.m_dwType == DWTypes.IfxReal370) {
                    ret = this.m_IfxReal370Value.ToString();
                }
                else {
                    // Any tag not listed, such as DateTimeOffset, cannot be converted to text
                    // here.
                    throw ADP.InvalidCast();
                }
            }
            else {
                throw ADP.InvalidCast();
            }
            return ret;
        }

        internal string StringValue
        {
            set {
                // Always retags as String and passes true to the clob instead of CacheData, unlike
                // LobStringValue.
                this.m_dwType = DWTypes.String;
                m_IfxClob = new IfxClob(value, true);
                this.m_bDBNull = false;
            }
        }

        internal string LobStringValue
        {
            set {
                // Leaves m_dwType as it is, so the existing tag decides how the clob is later
                // read.
                m_IfxClob = new IfxClob(value, this.CacheData);
                this.m_bDBNull = false;
            }
        }

        /// <summary>
        /// Only a one-character string converts: "a" gives 'a', while "" or "ab" throw InvalidCast,
        /// as do NULL and any non-character tag.
        /// </summary>
        internal char GetCharValue()
        {
            if (!this.m_bDBNull) {
                string src;
                if (this.m_dwType == DWTypes.String) {
                    src = this.m_IfxClob.Value;
                }
                else if (this.m_dwType == DWTypes.CharacterStream) {
                    src = this.IfxClobValue().Value;
                }
                else {
                    src = null;
                }
                if (src != null && src.Length == 1) {
                    return src[0];
                }
            }
            throw ADP.InvalidCast();
        }

        internal byte[] GetBytesValue()
        {
            if (!this.m_bDBNull) {
                if (this.m_dwType == DWTypes.Bytes || this.m_dwType == DWTypes.RowId) {
                    // Bytes and RowId hand back the blob's InternalBytes; BinaryStream reads Value
                    // through IfxBlobValue, which may first build the stream-backed blob.
                    return this.m_IfxBlob.InternalBytes;
                }
                else if (this.m_dwType == DWTypes.BinaryStream) {
                    return this.IfxBlobValue().Value;
                }
            }
            throw ADP.InvalidCast();
        }

        /// <summary>
        /// Sets this column's data to be a byte array.
        /// </summary>
        internal byte[] BytesValue
        {
            set {
                // Retags as Bytes and attaches the array with true rather than CacheData.
                this.m_dwType = DWTypes.Bytes;
                m_IfxBlob = new IfxBlob();
                m_IfxBlob.Attach(value, true);
                this.m_bDBNull = false;
            }
        }

        /// <summary>
        /// Setter for <see cref="BytesValue"/> used by the <see cref="IfxDataWrapperCollection"/> to construct this row.
        /// </summary>
        internal byte[] LobBytesValue
        {
            set {
                // Leaves the tag as it is and attaches with CacheData, so the same setter serves
                // whichever binary tag the column already has.
                m_IfxBlob = new IfxBlob();
                m_IfxBlob.Attach(value, this.CacheData);
                this.m_bDBNull = false;
            }
        }

        /// <summary>
        /// Setter for <see cref="XmlBytesValue"/> used by the <see cref="IfxDataWrapperCollection"/> to construct this row.
        /// </summary>
        internal byte[] XmlBytesValue
        {
            set {
                // The IfxXml is created empty from a null array and then given the bytes through
                // Attach with the CacheData setting.
                this.m_dwType = DWTypes.XmlBytes;
                m_IfxXml = new IfxXml((byte[])null);
                m_IfxXml.Attach(value, this.CacheData);
                this.m_bDBNull = false;
            }
        }

        internal int CharacterStreamLength
        {
            set {
                // The length argument is not stored; only the tag and NULL flag change, and the
                // clob is created later by IfxClobValue.
                this.m_dwType = DWTypes.CharacterStream;
                this.m_bDBNull = false;
            }
        }

        internal int BinaryStreamLength
        {
            set {
                // As with CharacterStreamLength, the length is not stored; IfxBlobValue builds the
                // blob on demand.
                this.m_dwType = DWTypes.BinaryStream;
                this.m_bDBNull = false;
            }
        }

        internal int XmlStreamLength
        {
            set {
                // Unlike the other two stream-length setters, this one keeps the length.
                this.m_dwType = DWTypes.XmlStream;
                this.m_XmlStreamLength = value;
                this.m_bDBNull = false;
            }
        }

        internal IfxDecimal IfxDecimalValue
        {
            get
            {
                // A decimal-float column is also readable here, converted through its Value.
                if ((this.m_dwType != DWTypes.IfxDecimal) && (this.m_dwType != DWTypes.IfxDecimalFloat) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                if (this.m_dwType == DWTypes.IfxDecimal) {
                    return this.m_IfxDecimalValue;
                }
                else {
                    return (IfxDecimal)(m_IfxDecimalFloatValue.Value);
                }
            }
            set {
                this.m_dwType = DWTypes.IfxDecimal;
                this.m_IfxDecimalValue = value;
                // The NULL flag follows the incoming struct, so assigning a null IfxDecimal makes
                // the column NULL, unlike the integer setters.
                this.m_bDBNull = value.IsNull;
            }
        }
        internal IfxDecimalFloat IfxDecimalFloatValue
        {
            get
            {
                // Only the tag is checked here; the setter takes the NULL flag from the value.
                if (this.m_dwType != DWTypes.IfxDecimalFloat) {
                    throw ADP.InvalidCast();
                }
                return this.m_IfxDecimalFloatValue;
            }
            set
            {
                this.m_dwType = DWTypes.IfxDecimalFloat;
                this.m_IfxDecimalFloatValue = value;
                this.m_bDBNull = value.IsNull;
            }
        }

        internal IfxDate IfxDateValue
        {
            get
            {
                // Only the DateTime tag qualifies. The date is built from the stored IfxDateTime's
                // Value.
                if (this.m_dwType != DWTypes.DateTime || m_bDBNull) {
                        throw ADP.InvalidCast();
                }
                return new IfxDate(this.m_IfxDateTimeValue.Value);
            }
        }

        internal IfxDateTime IfxDateTimeValue
        {
            get
            {
                // Five tags are accepted. The offset tag returns the IfxDateTime held inside the
                // offset value; the others return m_IfxDateTimeValue.
                if ((this.m_dwType != DWTypes.IfxDateTime)
                    && (this.m_dwType != DWTypes.IfxDateTimeExt)
                    && (this.m_dwType != DWTypes.IfxDateTimeOffset)
                    && (this.m_dwType != DWTypes.DateTime)
                    && (this.m_dwType != DWTypes.TimeSpan) || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                if (this.m_dwType == DWTypes.TimeSpan) {
                    // The slot is derived from the TimeSpan only while it is null; a slot that is
                    // already filled, for example by DateTimeValue, is returned as it is.
                    if (this.m_IfxDateTimeValue.IsNull) {
                        this.m_IfxDateTimeValue = new IfxDateTime(1200, 1, 1, this.m_TimeSpanValue.Hours, this.m_TimeSpanValue.Minutes,
                                                                  this.m_TimeSpanValue.Seconds, 0);
                    }
                }
                else if (this.m_dwType == DWTypes.IfxDateTimeOffset) {
                    return this.m_IfxDateTimeOffsetValue.IntenalIfxDateTime;
                }
                    return this.m_IfxDateTimeValue;
            }
            set
            {
                // The plain IfxDateTime type: the Prireria connection learns no server features,
                // so the extended (variable-length) timestamp type is never chosen.
                    this.m_dwType = DWTypes.IfxDateTime;
                    this.m_IfxDateTimeValue = value;
                    // NULL flag follows the incoming struct.
                    this.m_bDBNull = value.IsNull;
            }
        }

        internal IfxDateTimeOffset IfxDateTimeOffsetValue
        {
            get
            {
                // Exact IfxDateTimeOffset tag and non-NULL required; the setter takes the NULL
                // flag from the value.
                if (this.m_dwType != DWTypes.IfxDateTimeOffset || m_bDBNull) {
                    throw ADP.InvalidCast();
                }
                return this.m_IfxDateTimeOffsetValue;
            }
            set
            {
                this.m_dwType = DWTypes.IfxDateTimeOffset;
                this.m_IfxDateTimeOffsetValue = value;
                this.m_bDBNull = value.IsNull;
            }
        }

        /// <summary>
        /// Returns the blob for the three binary tags and throws for others. For BinaryStream, the
        /// first call creates and caches the blob (stream-backed, or IfxBlob.Null when NULL), and
        /// later calls return the cached object.
        /// </summary>
        internal IfxBlob IfxBlobValue()
        {
            if (this.m_dwType == DWTypes.BinaryStream) {
                if (m_IfxBlob == null) {
                    if (!m_bDBNull) {
                        // The stream reads column m_iCol through the parent's command, honouring
                        // CacheData.
                        m_IfxBlob = new IfxBlob (new IfxBinaryStream(this.m_iCol, Command), this.CacheData);
                    }
                    else {
                        m_IfxBlob = IfxBlob.Null;
                    }
                }
            }
            else if (this.m_dwType == DWTypes.Bytes || this.m_dwType == DWTypes.RowId) {
                // For eagerly stored binary tags, a NULL column has its blob replaced by
                // IfxBlob.Null, so callers never receive a stale buffer.
                if (m_bDBNull) {
                    m_IfxBlob = IfxBlob.Null;
                }
            }
            else {
                throw ADP.InvalidCast();
            }
            return m_IfxBlob;
        }

        /// <summary>
        /// Same lazy pattern as IfxBlobValue for character data: CharacterStream builds and caches
        /// on first call, String returns the stored clob, and any other tag throws.
        /// </summary>
        internal IfxClob IfxClobValue()
        {
            if (this.m_dwType == DWTypes.CharacterStream) {
                if (m_IfxClob == null) {
                    if (!m_bDBNull) {
                        m_IfxClob = new IfxClob(new IfxCharacterStream(this.m_iCol, this.Command), this.CacheData);
                    }
                    else {
                        m_IfxClob = IfxClob.Null;
                    }
                }
            }
            else if (this.m_dwType == DWTypes.String) {
                if (m_bDBNull) {
                    m_IfxClob = IfxClob.Null;
                }
            }
            else {
                // Non-character tags cannot yield a clob.
                throw ADP.InvalidCast();
            }
            return m_IfxClob;
        }

        internal IfxXml IfxXmlValue()
        {
            // Same lazy pattern for XML: XmlStream builds and caches the stream-backed object,
            // XmlBytes returns the attached one, and other tags throw.
            if (this.m_dwType == DWTypes.XmlStream) {
                if (m_IfxXml == null) {
                    if (!m_bDBNull) {
                        // The code passed to the binary stream depends on the command's XML
                        // retrieval setting; 131 is used when binary-format XML is requested and
                        // 114 otherwise. The stream reads this wrapper's column from the command's
                        // current result.
                        // 114: the Prireria pool has no binary-format XML setting (131 is not one
                        // of its type codes).
                            m_IfxXml = new IfxXml(new IfxBinaryStream(this.m_iCol, (ushort)114, Command), this.CacheData);
                    }
                    else {
                        // A NULL XML stream caches IfxXml.Null, so later calls also skip the
                        // stream.
                        m_IfxXml = IfxXml.Null;
                    }
                }
            }
            else if (this.m_dwType == DWTypes.XmlBytes) {
                // A NULL XmlBytes column swaps its object for IfxXml.Null.
                if (m_bDBNull) {
                    m_IfxXml = IfxXml.Null;
                }
            }
            else {
                throw ADP.InvalidCast();
            }
            return m_IfxXml;
        }
        /// <summary>
        /// Gets/Sets the discriminated union type for this column's data.
        /// </summary>
        internal DWTypes DWType
        {
            // The setter changes only the tag. Slots are not converted, so after retagging the
            // getters read whatever the matching slot already holds.
            get {return this.m_dwType;}
            set {this.m_dwType = value;}
        }

        // Get/Set for the entire data object itself is more complicated.

        internal object GetValue()
        {
            // Trace entry records the tag and CacheData; the finally block below writes the exit
            // record on every return or throw.
            bool IBMDB2DAENetTrace = (System.Environment.HasShutdownStarted) ? false : IfxTrace.IsTraceOn();
            if (IBMDB2DAENetTrace) {
                IfxTrace.PDEntry2(446825222u,
                                  13u,
                                  0,
                                  (int)m_dwType,
                                  34u,
                                  0,
                                  CacheData);
            }
            try {
                // NULL is checked before the switch, so stream tags are not fetched for NULL
                // columns.
                if (this.m_bDBNull) {
                    return System.DBNull.Value;
                }
                switch (this.m_dwType) {
                    case DWTypes.Int16:
                        return this.m_Int16Value;
                    case DWTypes.Int32:
                        return this.m_Int32Value;
                    case DWTypes.Int64:
                        return this.m_Int64Value;
                    case DWTypes.Double:
                        return this.m_DoubleValue;
                    case DWTypes.IfxReal370:
                        // IfxReal370 is returned boxed as double, IfxDecimal as its
                        // ValueApproximate, and IfxDecimalFloat as its Value.
                        return (double)(m_IfxReal370Value);
                    case DWTypes.Single:
                        return this.m_SingleValue;
                    case DWTypes.IfxDecimal:
                        return this.m_IfxDecimalValue.ValueApproximate;
                    case DWTypes.IfxDecimalFloat:
                        return this.m_IfxDecimalFloatValue.Value;
                    case DWTypes.DateTime:
                        return (System.DateTime) this.m_IfxDateTimeValue;
                    case DWTypes.IfxDateTime:
                    case DWTypes.IfxDateTimeExt:
                        // All three date-time tags return a .NET DateTime.
                        return (DateTime)this.m_IfxDateTimeValue;
                    case DWTypes.IfxDateTimeOffset:
                        return (DateTimeOffset)this.m_IfxDateTimeOffsetValue;
                    case DWTypes.TimeSpan:
                        return this.m_TimeSpanValue;
                    case DWTypes.String:
                        return this.m_IfxClob.Value;
                    case DWTypes.Bytes:
                    case DWTypes.RowId:
                        return this.m_IfxBlob.Value;
                    case DWTypes.CharacterStream:
                        // The accessor call fills m_IfxClob from the stream if needed; the field
                        // is then read directly.
                        IfxClob val = this.IfxClobValue();
                        return (string)m_IfxClob.Value;
                    case DWTypes.BinaryStream:
                        // Same pattern for binary streams: IfxBlobValue caches the blob before its
                        // bytes are returned.
                        IfxBlob val1 = this.IfxBlobValue();
                        return (byte [])m_IfxBlob.Value;
                    case DWTypes.XmlBytes:
                        // XML is returned as a string for both forms, not as bytes.
                        return m_IfxXml.GetString();
                    case DWTypes.XmlStream:
                        IfxXml ifxXml = this.IfxXmlValue();
                        return ifxXml.GetString();
                    default:
                        // Tags with no case, such as DateTimeOffset, throw InvalidCast.
                        throw ADP.InvalidCast();
                }
            }
            finally {
                if (IBMDB2DAENetTrace) {
                    IfxTrace.PDExit(446825222u, 0, 0ul);
                }
            }
        }
        /// <summary>
        /// Returns provider types instead of .NET values. NULL yields the Null member of the tag's
        /// type rather than DBNull, and an unknown tag yields null instead of throwing.
        /// </summary>
        internal object GetIfxValue()
        {
            bool IBMDB2DAENetTrace = (System.Environment.HasShutdownStarted) ? false : IfxTrace.IsTraceOn();
            if (IBMDB2DAENetTrace) {
                IfxTrace.PDEntry(446825554u);
            }
            try {
                switch (this.m_dwType) {
                    case DWTypes.Int16:
                        return !m_bDBNull ? new IfxInt16(this.m_Int16Value) : IfxInt16.Null;
                    case DWTypes.Int32:
                        return !m_bDBNull ? new IfxInt32(this.m_Int32Value) : IfxInt32.Null;
                    case DWTypes.Int64:
                        return !m_bDBNull ? new IfxInt64(this.m_Int64Value) : IfxInt64.Null;
                    case DWTypes.Double:
                        return !m_bDBNull ? new IfxDouble(this.m_DoubleValue) : IfxDouble.Null;
                    case DWTypes.IfxReal370:
                        return !m_bDBNull ? this.m_IfxReal370Value : IfxReal370.Null;
                    case DWTypes.Single:
                        return !m_bDBNull ? new IfxReal(this.m_SingleValue) : IfxReal.Null;
                    case DWTypes.IfxDecimal:
                        return !m_bDBNull ? this.m_IfxDecimalValue : IfxDecimal.Null;
                    case DWTypes.IfxDecimalFloat:
                        return !m_bDBNull ? this.m_IfxDecimalFloatValue : IfxDecimalFloat.Null;
                    case DWTypes.DateTime:
                        // The DateTime tag surfaces as IfxDate, built from the stored
                        // IfxDateTime's Value.
                        return !m_bDBNull ? new IfxDate(this.m_IfxDateTimeValue.Value) : IfxDate.Null;
                    case DWTypes.IfxDateTime:
                    case DWTypes.IfxDateTimeExt:
                        return !m_bDBNull ? this.m_IfxDateTimeValue : (object)IfxDateTime.Null;
                    case DWTypes.IfxDateTimeOffset:
                        return !m_bDBNull ? this.m_IfxDateTimeOffsetValue : (object)IfxDateTimeOffset.Null;
                    case DWTypes.TimeSpan:
                        // The TimeSpan tag surfaces as IfxTime.
                        return !m_bDBNull ? new IfxTime(this.m_TimeSpanValue) : IfxTime.Null;
                    case DWTypes.Bytes:
                        // Bytes and RowId share the blob but convert differently: ToIfxBinary
                        // versus ToIfxRowId.
                        return !m_bDBNull ? this.m_IfxBlob.ToIfxBinary() : IfxBinary.Null;
                    case DWTypes.RowId:
                        return !m_bDBNull ? this.m_IfxBlob.ToIfxRowId() : IfxRowId.Null;
                    case DWTypes.String:
                        return !m_bDBNull ? new IfxString(this.m_IfxClob.Value) : IfxString.Null;
                    case DWTypes.XmlBytes:
                        return !m_bDBNull ? this.m_IfxXml : IfxXml.Null;
                    case DWTypes.XmlStream:
                        // The stream tags go through the lazy accessors, so this call creates and
                        // caches the LOB object; MaterializeStream relies on that.
                        return !m_bDBNull ? this.IfxXmlValue() : IfxXml.Null;
                    case DWTypes.CharacterStream:
                        return !m_bDBNull ? this.IfxClobValue() : IfxClob.Null;
                    case DWTypes.BinaryStream:
                        return !m_bDBNull ? this.IfxBlobValue() : IfxBlob.Null;
                    default:
                        // For example, DateTimeOffset has no case and returns null.
                        return null;
                }
            }
            finally {
                if (IBMDB2DAENetTrace) {
                    IfxTrace.PDExit(446825554u, 0, 0ul);
                }
            }
        }
        /// <summary>
        /// Stores a value under the existing tag, which is never changed here. null, DBNull or an
        /// INullable reporting IsNull only raise the NULL flag and leave the slot as is. Otherwise
        /// the runtime type must exactly equal one of the types listed for the tag; an Int32 column
        /// given 5L throws InvalidCast.
        /// </summary>
        internal void SetValue(object inValue)
        {
            bool IBMDB2DAENetTrace = (System.Environment.HasShutdownStarted) ? false : IfxTrace.IsTraceOn();
            if (IBMDB2DAENetTrace) {
                IfxTrace.PDEntry1(446825224u, 13u, 0, (int)m_dwType);
            }
            try {
                bool nullable = inValue is INullable;
                if ((inValue == null)
                    || (nullable && ((INullable)inValue).IsNull)
                    || (inValue is System.DBNull)) {
                    this.m_bDBNull = true;
                }
                else {
                    // The NULL flag is cleared before conversion, so it is already false if the
                    // case below throws.
                    this.m_bDBNull = false;
                    switch (this.m_dwType) {
                        case DWTypes.Int16:
                            // Types are compared with ==, so only the exact listed types match;
                            // derived or boxed-other types do not.
                            if (inValue.GetType() == typeof (IfxInt16))
                                this.m_Int16Value = (short)((IfxInt16)inValue);
                            else if (inValue.GetType() == typeof (System.Int16))
                                this.m_Int16Value = (System.Int16)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Int32:
                            if (inValue.GetType() == typeof (IfxInt32))
                                this.m_Int32Value = (int)((IfxInt32)inValue);
                            else if (inValue.GetType() == typeof (System.Int32))
                                this.m_Int32Value = (int)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Double:
                            if (inValue.GetType() == typeof (IfxDouble))
                                this.m_DoubleValue = (double)((IfxDouble)inValue);
                            else if (inValue.GetType() == typeof (double))
                                this.m_DoubleValue = (double)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.IfxReal370:
                            // A plain double is wrapped into a new IfxReal370.
                            if (inValue.GetType() == typeof (IfxReal370))
                                this.m_IfxReal370Value = (IfxReal370)inValue;
                            else if (inValue.GetType() == typeof (double))
                                this.m_IfxReal370Value = new IfxReal370((double)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Single:
                            if (inValue.GetType() == typeof (IfxReal))
                                this.m_SingleValue = (float)((IfxReal)inValue);
                            else if (inValue.GetType() == typeof (float))
                                this.m_SingleValue = (float)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.IfxDecimal:
                            // A .NET decimal is wrapped into a new IfxDecimal.
                            if (inValue.GetType() == typeof (IfxDecimal))
                                this.m_IfxDecimalValue = (IfxDecimal)inValue;
                            else if (inValue.GetType() == typeof (decimal))
                                this.m_IfxDecimalValue = new IfxDecimal ((decimal)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Int64:
                            if (inValue.GetType() == typeof (IfxInt64))
                                this.m_Int64Value = (long)((IfxInt64)inValue);
                            else if (inValue.GetType() == typeof (System.Int64))
                                this.m_Int64Value = (System.Int64)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.DateTime:
                            // The DateTime tag keeps its value in the IfxDateTime slot, whether
                            // the input is an IfxDate or a DateTime.
                            if (inValue.GetType() == typeof (IfxDate))
                                this.m_IfxDateTimeValue = new IfxDateTime((System.DateTime)(IfxDate)inValue);
                            else if (inValue.GetType() == typeof (System.DateTime))
                                this.m_IfxDateTimeValue = new IfxDateTime((System.DateTime)inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.IfxDateTime:
                        case DWTypes.IfxDateTimeExt:
                                if (inValue.GetType() == typeof (IfxDateTime))
                                    this.m_IfxDateTimeValue = (IfxDateTime)inValue;
                                else if (inValue.GetType() == typeof (DateTime))
                                    this.m_IfxDateTimeValue = new IfxDateTime((DateTime)inValue);
                                else
                                    throw ADP.InvalidCast();
                            break;
                        case DWTypes.TimeSpan:
                            if (inValue.GetType() == typeof (IfxTime))
                                this.m_TimeSpanValue = (System.TimeSpan)((IfxTime)inValue);
                            else if (inValue.GetType() == typeof (System.TimeSpan))
                                this.m_TimeSpanValue = (System.TimeSpan)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.String:
                        case DWTypes.CharacterStream:
                            // Five inputs are accepted: IfxString, string, char[], IfxClob (stored
                            // by reference, not copied) or char, so 'x' is stored as "x".
                            if (inValue.GetType() == typeof (IfxString))
                                m_IfxClob = new IfxClob((IfxString)inValue);
                            else if (inValue.GetType() == typeof (string))
                                m_IfxClob = new IfxClob((string)inValue);
                            else if (inValue.GetType() == typeof (char[]))
                                m_IfxClob = new IfxClob(new string((char[])inValue));
                            else if (inValue.GetType() == typeof (IfxClob))
                                m_IfxClob = (IfxClob)inValue;
                            else if (inValue.GetType() == typeof (char))
                                m_IfxClob = new IfxClob(inValue.ToString());
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.Bytes:
                        case DWTypes.BinaryStream:
                            // An incoming IfxBlob is stored by reference; IfxBinary and byte[] are
                            // wrapped in new blobs.
                            if (inValue.GetType() == typeof (IfxBinary))
                                m_IfxBlob = new IfxBlob((IfxBinary)inValue);
                            else if (inValue.GetType() == typeof (byte[]))
                                m_IfxBlob = new IfxBlob ((byte[])inValue);
                            else if (inValue.GetType() == typeof (IfxBlob))
                                m_IfxBlob = (IfxBlob)inValue;
                            else
                                throw ADP.InvalidCast();
                            break;
                        case DWTypes.XmlBytes:
                        case DWTypes.XmlStream:
                            // A byte array is wrapped in a new IfxXml; an IfxXml is stored as is.
                            if (inValue.GetType() == typeof (IfxXml))
                                m_IfxXml = (IfxXml)inValue;
                            else if (inValue.GetType() == typeof (byte[]))
                                m_IfxXml = new IfxXml((byte[])inValue);
                            else
                                throw ADP.InvalidCast();
                            break;
                        default:
                            // Tags without a case, such as RowId or IfxDecimalFloat, throw
                            // InvalidOperation rather than InvalidCast.
                            throw ADP.InvalidOperation("SetValue");
                    }
                }
                // Reached only when conversion succeeds or the input was NULL; a throwing case
                // leaves Default and Dirty unchanged.
                this.m_bDefault = false;
                this.m_bDirty = true;
            }
            finally {
                if (IBMDB2DAENetTrace) {
                    IfxTrace.PDExit(446825224u, 0, 0ul);
                }
            }
        }
        /// <summary>
        /// Checked setters never retag: the current tag must match or InvalidCast is thrown. On
        /// success they fix the NULL flag, clear Default and raise Dirty.
        /// </summary>
        internal void SetInt16ValueChecked(short inValue)
        {
            if (this.m_dwType != DWTypes.Int16) {
                throw ADP.InvalidCast();
            }
            this.m_Int16Value = inValue;
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// A null IfxInt16 sets NULL and keeps the previous slot value; otherwise the value is
        /// stored.
        /// </summary>
        internal void SetIfxInt16ValueChecked(IfxInt16 inValue)
        {
            if (this.m_dwType != DWTypes.Int16) {
                throw ADP.InvalidCast();
            }
            if (!inValue.IsNull)
                this.m_Int16Value = inValue.Value;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Plain int form: accepted only under the Int32 tag, always non-NULL.
        /// </summary>
        internal void SetInt32ValueChecked(int inValue) {
            if (this.m_dwType != DWTypes.Int32) {
                throw ADP.InvalidCast();
            }
            this.m_Int32Value = inValue;
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// A null IfxInt32 keeps the old slot and raises NULL.
        /// </summary>
        internal void SetIfxInt32ValueChecked(IfxInt32 inValue) {
            if (this.m_dwType != DWTypes.Int32) {
                throw ADP.InvalidCast();
            }
            if (!inValue.IsNull)
                this.m_Int32Value = inValue.Value;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Plain long form: accepted only under the Int64 tag, always non-NULL.
        /// </summary>
        internal void SetInt64ValueChecked(long inValue) {
            if (this.m_dwType != DWTypes.Int64) {
                throw ADP.InvalidCast();
            }
            this.m_Int64Value = inValue;
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// A null IfxInt64 keeps the old slot and raises NULL.
        /// </summary>
        internal void SetIfxInt64ValueChecked(IfxInt64 inValue)
        {
            if (this.m_dwType != DWTypes.Int64) {
                throw ADP.InvalidCast();
            }
            if (!inValue.IsNull)
                this.m_Int64Value = inValue.Value;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Either decimal tag accepts a .NET decimal, converted explicitly into that tag's slot.
        /// </summary>
        internal void SetDecimalValueChecked(decimal inValue) {
            if (this.m_dwType != DWTypes.IfxDecimal && this.m_dwType != DWTypes.IfxDecimalFloat) {
                throw ADP.InvalidCast();
            }
            switch (this.m_dwType)
            {
                case DWTypes.IfxDecimalFloat:
                    this.m_IfxDecimalFloatValue = (IfxDecimalFloat)inValue;
                    break;
                case DWTypes.IfxDecimal:
                    this.m_IfxDecimalValue = (IfxDecimal)inValue;
                    break;
            }

            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Only the IfxDecimal tag; the NULL flag follows the struct.
        /// </summary>
        internal void SetIfxDecimalValueChecked(IfxDecimal inValue) {
            if (this.m_dwType != DWTypes.IfxDecimal) {
                throw ADP.InvalidCast();
            }
            this.m_IfxDecimalValue = inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Only the IfxDecimalFloat tag; the NULL flag follows the struct.
        /// </summary>
        internal void SetIfxDecimalFloatValueChecked(IfxDecimalFloat inValue) {
            if (this.m_dwType != DWTypes.IfxDecimalFloat) {
                throw ADP.InvalidCast();
            }
            this.m_IfxDecimalFloatValue = inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Plain float form: accepted only under the Single tag.
        /// </summary>
        internal void SetSingleValueChecked(float inValue) {
            if (this.m_dwType != DWTypes.Single) {
                throw ADP.InvalidCast();
            }
            this.m_SingleValue = inValue;
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// IfxReal maps to the Single tag; a null input raises NULL without touching the slot.
        /// </summary>
        internal void SetIfxRealValueChecked(IfxReal inValue)
        {
            if (this.m_dwType != DWTypes.Single) {
                throw ADP.InvalidCast();
            }
            if (inValue.IsNull) {
                this.m_bDBNull = true;
            }
            else {
                this.m_SingleValue = inValue.Value;
                this.m_bDBNull = false;
            }
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Only the IfxReal370 tag; the struct is stored whether or not it is null.
        /// </summary>
        internal void SetIfxReal370ValueChecked(IfxReal370 inValue) {
            if (this.m_dwType != DWTypes.IfxReal370) {
                throw ADP.InvalidCast();
            }
            this.m_IfxReal370Value = inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// A double fits three tags, each with its own conversion: 1.5 under Double stays 1.5, and
        /// under IfxDecimalFloat or IfxReal370 it is cast into that type.
        /// </summary>
        internal void SetDoubleValueChecked(double inValue) {
            if (this.m_dwType == DWTypes.Double)
                this.m_DoubleValue = inValue;
            else if (this.m_dwType == DWTypes.IfxDecimalFloat)
                this.m_IfxDecimalFloatValue = (IfxDecimalFloat)inValue;
            else if (this.m_dwType == DWTypes.IfxReal370)
                this.m_IfxReal370Value = (IfxReal370)inValue;
            else
                throw ADP.InvalidCast();
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Only the Double tag accepts IfxDouble; a null input keeps the slot and raises NULL.
        /// </summary>
        internal void SetIfxDoubleValueChecked(IfxDouble inValue) {
            if (this.m_dwType != DWTypes.Double) {
                throw ADP.InvalidCast();
            }
            if (!inValue.IsNull)
                this.m_DoubleValue = inValue.Value;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// The NULL flag is taken from the new clob's IsNull.
        /// </summary>
        internal void SetStringValueChecked(string inValue) {
            if (this.m_dwType != DWTypes.String
                && this.m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }
            m_IfxClob = new IfxClob(inValue);
            this.m_bDBNull = m_IfxClob.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Both character tags accept IfxString; the NULL flag follows the input.
        /// </summary>
        internal void SetIfxStringValueChecked(IfxString inValue) {
            if (this.m_dwType != DWTypes.String
                && this.m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }
            m_IfxClob = new IfxClob(inValue);
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Stored as a one-character string.
        /// </summary>
        internal void SetCharValueChecked(char inValue) {
            if (this.m_dwType != DWTypes.String
                && this.m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }
            m_IfxClob = new IfxClob(inValue.ToString());
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        internal void SetCharsValueChecked(char[] inValue) {
            if (this.m_dwType != DWTypes.String
                && this.m_dwType != DWTypes.CharacterStream) {
                throw ADP.InvalidCast();
            }
            // A null array yields IfxClob.Null and raises NULL instead of throwing.
            if (inValue != null) {
                m_IfxClob = new IfxClob(new string(inValue));
                this.m_bDBNull = false;
            }
            else {
                m_IfxClob = IfxClob.Null;
                this.m_bDBNull = true;
            }
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// Both binary tags accept byte[]; the NULL flag follows the new blob.
        /// </summary>
        internal void SetBytesValueChecked(byte[] inValue) {
            if (this.m_dwType != DWTypes.Bytes
                && this.m_dwType != DWTypes.BinaryStream) {
                throw ADP.InvalidCast();
            }
            m_IfxBlob = new IfxBlob(inValue);
            this.m_bDBNull = m_IfxBlob.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Unlike byte[], IfxBinary is accepted only under the Bytes tag.
        /// </summary>
        internal void SetIfxBinaryValueChecked(IfxBinary inValue) {
            if (this.m_dwType != DWTypes.Bytes) {
                throw ADP.InvalidCast();
            }
            m_IfxBlob = new IfxBlob(inValue);
            this.m_bDBNull = m_IfxBlob.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Three tags accept a DateTime; each stores it as a new IfxDateTime.
        /// </summary>
        internal void SetDateTimeValueChecked(System.DateTime inValue)
        {
            if (this.m_dwType != DWTypes.DateTime
                && this.m_dwType != DWTypes.IfxDateTime
                && this.m_dwType != DWTypes.IfxDateTimeExt) {
                throw ADP.InvalidCast();
            }
            this.m_IfxDateTimeValue = new IfxDateTime(inValue);
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }


        /// <summary>
        /// Both offset tags accept a DateTimeOffset and store it as IfxDateTimeOffset.
        /// </summary>
        internal void SetDateTimeOffsetValueChecked(System.DateTimeOffset inValue)
        {
            if (this.m_dwType != DWTypes.DateTimeOffset
                && this.m_dwType != DWTypes.IfxDateTimeOffset) {
                throw ADP.InvalidCast();
            }
            this.m_IfxDateTimeOffsetValue = new IfxDateTimeOffset(inValue);
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Only the DateTime tag accepts IfxDate; a null input keeps the old slot.
        /// </summary>
        internal void SetIfxDateValueChecked(IfxDate inValue)
        {
            if (this.m_dwType != DWTypes.DateTime) {
                throw ADP.InvalidCast();
            }
            if (!inValue.IsNull)
                this.m_IfxDateTimeValue = new IfxDateTime ((DateTime)inValue);
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Plain TimeSpan form: accepted only under the TimeSpan tag.
        /// </summary>
        internal void SetTimeSpanValueChecked(System.TimeSpan inValue) {
            if (this.m_dwType != DWTypes.TimeSpan) {
                throw ADP.InvalidCast();
            }
            this.m_TimeSpanValue = inValue;
            this.m_bDBNull = false;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }
        /// <summary>
        /// IfxTime converts into the TimeSpan slot; a null input keeps the old value.
        /// </summary>
        internal void SetIfxTimeValueChecked(IfxTime inValue)
        {
            if (this.m_dwType != DWTypes.TimeSpan) {
                throw ADP.InvalidCast();
            }
            if (!inValue.IsNull)
                this.m_TimeSpanValue = (System.TimeSpan)inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Both IfxDateTime tags accept the struct as is.
        /// </summary>
        internal void SetIfxDateTimeValueChecked(IfxDateTime inValue)
        {
            if ((this.m_dwType != DWTypes.IfxDateTime) && (this.m_dwType != DWTypes.IfxDateTimeExt)) {
                throw ADP.InvalidCast();
            }
            this.m_IfxDateTimeValue = inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Only the IfxDateTimeOffset tag accepts the struct.
        /// </summary>
        internal void SetIfxDateTimeOffsetValueChecked(IfxDateTimeOffset inValue)
        {
            if (this.m_dwType != DWTypes.IfxDateTimeOffset) {
                throw ADP.InvalidCast();
            }
            this.m_IfxDateTimeOffsetValue = inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Both XML tags take the object by reference; the NULL flag comes from it.
        /// </summary>
        internal void SetIfxXmlValueChecked(IfxXml inValue)
        {
            if ((this.m_dwType != DWTypes.XmlBytes) && (this.m_dwType != DWTypes.XmlStream)) {
                throw ADP.InvalidCast();
            }
            this.m_IfxXml = inValue;
            this.m_bDBNull = inValue.IsNull;
            this.m_bDefault = false;
            this.m_bDirty = true;
        }

        /// <summary>
        /// Readies the wrapper for a freshly fetched row: no default or dirty state, and no
        /// snapshot.
        /// </summary>
        internal void InitForResultSet() {
            this.m_bDefault = false;
            this.m_bDirty = false;
            this.m_originalValue = null;
        }
        
        /// <summary>
        /// Flags are cleared before SaveOriginal, so any snapshot it makes carries Default and
        /// Dirty as false.
        /// </summary>
        internal void InitForResultSetDynCursor() {
            this.m_bDefault = false;
            this.m_bDirty = false;
            this.SaveOriginal();
        }

        internal void SaveOriginal() {
            if (this.m_bKeepOriginal) {
                // The clone is taken before the field is assigned, so it carries the previous
                // snapshot reference and snapshots can chain.
                this.m_originalValue = (IfxDataWrapper) this.MemberwiseClone();
            }
            else {
                this.m_originalValue = null;
            }
        }

        /// <summary>
        /// Describes the wrapper as a native input parameter. Type, size, precision and scale come
        /// from metaData, except in the branch below. NULL sets the indicator to -1; otherwise the
        /// indicator is 0 and MarshalToNative is called. Exceptions go through ADP.TraceException.
        /// </summary>
        internal static void FillParamInfo (IfxDataWrapper dataWrapper, MetaData metaData, ref IfxParamInfo paramInfo)
        {
            bool IBMDB2DAENetTrace = (System.Environment.HasShutdownStarted) ? false : IfxTrace.IsTraceOn();
            if (IBMDB2DAENetTrace) {
                IfxTrace.PDEntry(446825221u);
            }
            try {
                try
                {
                    // The metadata type code is narrowed to a byte before the test below.
                    paramInfo.ddType = (byte) metaData.typemap._ddType;
                    // Integer division means ddType 116 or 117 both take this branch.
                    if (paramInfo.ddType/2 == 58)
                    {
                        TypeMap myTypeMap = null;
                        int dummy = 0;
                        // In this branch, the C type comes from a TypeMap built from the stored
                        // decimal-float value, the dummy out-count is ignored, and precision and
                        // size both equal its digit count; 34 digits give iPrecision 34 and iSize
                        // 34.
                        myTypeMap = TypeMap.FromValue(dataWrapper.m_IfxDecimalFloatValue, ref dummy);
                        paramInfo.cType = (byte) myTypeMap._cType;
                        paramInfo.iPrecision = (byte)dataWrapper.m_IfxDecimalFloatValue.m_context.m_digits;
                        paramInfo.iSize = paramInfo.iPrecision;
                    }
                    else {
                        // Otherwise the metadata is copied, with precision and scale truncated to
                        // a byte.
                        paramInfo.cType = (byte) metaData.typemap._cType;
                        paramInfo.iSize = (int) metaData.size;
                        paramInfo.iPrecision = (byte) metaData.precision;
                    }
                    paramInfo.iScale = (byte) metaData.scale;
                    paramInfo.iDirection = 1;
                    if (dataWrapper.DBNull) {
                        // Only non-NULL values are marshalled; a NULL parameter sends just the
                        // indicator.
                        paramInfo.iIndicator = -1;
                    }
                    else {
                        paramInfo.iIndicator = 0;
                        dataWrapper.MarshalToNative(ref paramInfo);
                    }

                    // Trace records the C and database type codes, then size and precision, then
                    // scale and tag, using the flag captured on entry.
                    if (IBMDB2DAENetTrace) {
                        IfxTrace.PDData2(446825221u, 10u, 13u,
                                         0, (int)paramInfo.cType, 13u, 0, (int)paramInfo.ddType);
                    }
                    if (IBMDB2DAENetTrace) {
                        IfxTrace.PDData2(446825221u, 30u, 13u,
                                         0, paramInfo.iSize, 13u, 0, (int)paramInfo.iPrecision);
                    }
                    if (IBMDB2DAENetTrace) {
                        IfxTrace.PDData2(446825221u, 50u, 13u,
                                         0, (int)paramInfo.iScale, 13u, 0, (int)dataWrapper.DWType);
                    }
                }
                catch (System.Exception exc) {
                    // Every exception is passed to ADP.TraceException, and what it returns is
                    // thrown in its place.
                    throw ADP.TraceException(exc);
                }
            }
            finally {
                if (IBMDB2DAENetTrace) {
                    IfxTrace.PDExit(446825221u, 0, 0ul);
                }
            }
        }
    }
}
