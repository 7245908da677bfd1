/*
 * Holds one column or parameter value in a typed slot chosen by m_dwType, with flags for null,
 * default and dirty state, and converts it to plain .NET objects (GetValue), to DB2 type objects
 * (GetDB2Value) or to a native parameter descriptor (FillParamInfo). The plain setters such as
 * Int32Value switch the type and clear the null flag, while the ...Checked setters keep the type,
 * throw InvalidCast on a mismatch and mark the value dirty and non-default. Character, binary and
 * XML streams are turned into Clob, Blob or Xml objects only on first access, reading from the
 * parent's command by column index. Whether those objects cache their data follows the parent
 * collection, and m_forceCacheData forces caching for one read. When KeepOriginal is set,
 * SaveOriginal keeps a shallow snapshot of the wrapper.
 */
namespace IBM.Data.DB2
{
    using System;
    using System.Data;
    using System.Runtime.InteropServices;
    using System.Runtime.CompilerServices;
    using System.Text;
    using IBM.Data.DB2Types;

    internal sealed partial class DB2DataWrapper
    {
        /// <summary>
        /// Owning collection, assigned once in the constructor; CacheData and Command read through
        /// it, so the lazy stream accessors need it to be non-null.
        /// </summary>
        private DB2DataWrapperCollection m_parent;
        /// <summary>
        /// When true, every typed getter throws InvalidCast and GetValue returns DBNull.Value,
        /// whatever value the slot still holds.
        /// </summary>
        private bool m_bDBNull = false;
        /// <summary>
        /// Set only by SetDefault; cleared by the DBNull setter, every ...Checked setter and both
        /// InitForResultSet methods.
        /// </summary>
        private bool m_bDefault = false;
        /// <summary>
        /// Set by SetDefault, the DBNull setter and every ...Checked setter, and cleared by the
        /// InitForResultSet methods; the plain type setters like Int32Value leave it unchanged.
        /// </summary>
        private bool m_bDirty = false;
        /// <summary>
        /// Read by SaveOriginal: when false, no snapshot is kept and m_originalValue is reset to
        /// null.
        /// </summary>
        private bool m_bKeepOriginal = false;
        /// <summary>
        /// Shallow copy of this wrapper made by SaveOriginal, or null.
        /// </summary>
        private DB2DataWrapper m_originalValue = null;

        // Data Values
        private short m_Int16Value;
        /// <summary>
        /// Only the slot matching m_dwType is meaningful; switching type leaves the other slots
        /// with stale values, which the getters hide by checking the type first.
        /// </summary>
        private int m_Int32Value;
        private long m_Int64Value;
        private float m_SingleValue;
        private double m_DoubleValue;
        private System.TimeSpan m_TimeSpanValue;
        /// <summary>
        /// Stream lengths are stored by their setters, which also switch the type to the matching
        /// stream kind; the stream content itself is read later through DB2ClobValue, DB2BlobValue
        /// or DB2XmlValue.
        /// </summary>
        private int m_CharacterStreamLength;
        private int m_BinaryStreamLength;
        private int m_XmlStreamLength;

        /// <summary>
        /// m_DB2TimeStampValue backs both the DateTime and the DB2TimeStamp types; the DateTime
        /// getters and GetDB2Value read their dates from it.
        /// </summary>
        private IBM.Data.DB2Types.DB2Decimal m_DB2DecimalValue;
        private IBM.Data.DB2Types.DB2DecimalFloat m_DB2DecimalFloatValue;
        private IBM.Data.DB2Types.DB2TimeStamp m_DB2TimeStampValue;
        private IBM.Data.DB2Types.DB2Real370 m_DB2Real370Value;

        // lobs
        private IBM.Data.DB2Types.DB2Clob m_DB2Clob = null;
        /// <summary>
        /// m_DB2Clob serves the String and CharacterStream types, m_DB2Blob serves Bytes, RowId and
        /// BinaryStream, and m_DB2Xml serves XmlBytes and XmlStream; for stream types a null field
        /// means the reader has not been built yet.
        /// </summary>
        private IBM.Data.DB2Types.DB2Blob m_DB2Blob = null;
        private IBM.Data.DB2Types.DB2Xml m_DB2Xml   = null;

        // type
        private DWTypes m_dwType;

        /// <summary>
        /// One-shot request to cache lob data on the next read even when the parent does not cache;
        /// GetValue sets it for stream types and the lazy accessors clear it once they have used
        /// it.
        /// </summary>
        internal bool m_forceCacheData = false;

        /// <summary>
        /// Column index handed to DB2CharacterStream and DB2BinaryStream when a stream reader is
        /// built.
        /// </summary>
        internal int m_iCol;

        internal bool IsSetAsDefault() { return m_bDefault; }

        /// <summary>
        /// Only the first call has an effect: it marks the value default, null and dirty together;
        /// a later DBNull assignment or ...Checked setter clears the default mark again.
        /// </summary>
        internal void SetDefault()
        {
           if ( !m_bDefault )
           {
              m_bDefault = true;
              m_bDirty   = true;
              m_bDBNull  = true;
           }
        }

        /// <summary>
        /// Drops the lob references; for stream types the next DB2ClobValue, DB2BlobValue or
        /// DB2XmlValue call sees a null field and builds a new reader over the column.
        /// </summary>
        internal void DisposeLob()
        {
            m_DB2Clob = null;
            m_DB2Blob = null;
            m_DB2Xml  = null;
        }

        /// <summary>
        /// When false, lob objects are created without caching, and GetValue asks them to cache (or
        /// sets m_forceCacheData) before reading Value.
        /// </summary>
        internal bool CacheData
        {
            get
            {
                return m_parent.CacheData;
            }
        }

        internal DB2Command Command
        {
            get
            {
                return m_parent.Command ;
            }
        }

        internal bool IsStream
        {
            get
            {
                return m_dwType == DWTypes.CharacterStream ||
                       m_dwType == DWTypes.BinaryStream ||
                       m_dwType == DWTypes.XmlStream;
            }
        }

        /// <summary>
        /// The result of GetDB2Value is discarded; the call is made for its side effect, which for
        /// a non-null stream type builds the Clob, Blob or Xml object and stores it in its field.
        /// Null or non-stream values are left untouched.
        /// </summary>
        internal void MaterializeStream()
        {
            if (!m_bDBNull && IsStream)
            {
                var obj = GetDB2Value();
            }
        }

        internal bool KeepOriginal
        {
            get
            {
                return m_bKeepOriginal;
            }
            set
            {
                m_bKeepOriginal = value;
            }
        }

        internal DB2DataWrapper OriginalValue
        {
            get
            {
                return m_originalValue;
            }
            set
            {
                m_originalValue = value;
            }
        }

        /// <summary>
        /// Only the parent and column are stored; m_dwType keeps the enum's default until a setter
        /// or DWType assigns it. When tracing is on, entry and exit records bracket the work and
        /// uiTraceMethodID stays 0.
        /// </summary>
        internal DB2DataWrapper( DB2DataWrapperCollection parent, int iCol )
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong uiTraceMethodID = 0;

            if (bTrace)
            {
            // ENTRY TRACE
              DB2Trace.PDEntry1(446824670u, 11u, 0, iCol);
            }

            m_parent = parent;

            m_iCol = iCol;

            if (bTrace)
            {
            // EXIT TRACE
              DB2Trace.PDExit(446824670u, 0, uiTraceMethodID);
            }
        }


        /// <summary>
        /// Unlike DBNullValue, this setter treats the change as a user edit: it clears the default
        /// mark and sets dirty, even when assigning false.
        /// </summary>
        internal bool DBNull
        {
            get
            {
                return m_bDBNull;
            }
            set
            {
                m_bDBNull  = value;
                m_bDefault = false;
                m_bDirty   = true;
            }
        }

        /// <summary>
        /// Changes only the null flag, leaving default and dirty as they are.
        /// </summary>
        internal bool DBNullValue
        {
            set { m_bDBNull = value;  }
        }

        internal bool Dirty
        {
            get
            {
                return m_bDirty;
            }
            set
            {
                m_bDirty = value;
            }
        }

        internal bool IsXml
        {
            get
            {
                if (m_dwType == DWTypes.XmlBytes || m_dwType == DWTypes.XmlStream)
                    return true;
                else
                    return false;
            }
        }

        /// <summary>
        /// Each typed getter needs the exact matching type and a non-null value, otherwise it
        /// throws InvalidCast; each setter switches m_dwType, writes the slot and clears null
        /// without touching dirty or default.
        /// </summary>
        internal short Int16Value
        {
            get
            {
                if ( m_dwType != DWTypes.Int16 || m_bDBNull )
                    throw ADP.InvalidCast();

                return m_Int16Value;
            }
            set
            {
                m_dwType   = DWTypes.Int16;
                m_Int16Value = value ;
                m_bDBNull  = false;
            }
        }

        internal int Int32Value
        {
            get
            {
                if ( m_dwType != DWTypes.Int32 || m_bDBNull )
                    throw ADP.InvalidCast() ;

                return m_Int32Value ;
            }
            set
            {
                m_dwType  = DWTypes.Int32;
                m_Int32Value = value;
                m_bDBNull = false;
            }
        }

        internal long Int64Value
        {
            get
            {
                if ( m_dwType != DWTypes.Int64 || m_bDBNull )
                    throw ADP.InvalidCast();

                 return m_Int64Value;
            }
            set
            {
                m_dwType  = DWTypes.Int64 ;
                m_Int64Value = value;
                m_bDBNull = false;
            }
        }

        internal float SingleValue
        {
            get
            {
                // A DB2Real370 value is also accepted and is narrowed to float by the cast; the
                // setter always switches the type to Single.
                if ( ( m_dwType != DWTypes.Single && m_dwType != DWTypes.DB2Real370 ) || m_bDBNull )
                    throw ADP.InvalidCast() ;

                if ( m_dwType == DWTypes.Single )
                    return m_SingleValue;
                else
                    return (float)m_DB2Real370Value;
            }
            set
            {
                m_dwType    = DWTypes.Single;
                m_SingleValue = value;
                m_bDBNull   = false;
            }
        }

        /// <summary>
        /// The getter accepts Double, DB2Real370 and DB2DecimalFloat.
        /// </summary>
        internal double DoubleValue
        {
            get
            {
                if ( ( m_dwType != DWTypes.Double && m_dwType != DWTypes.DB2Real370 && m_dwType != DWTypes.DB2DecimalFloat ) || m_bDBNull )
                     throw ADP.InvalidCast();

                // For DB2Real370 the stored value's Value is returned; for a decimal float the
                // value is converted by an explicit cast, which may lose digits.
                if ( m_dwType == DWTypes.Double )
                    return m_DoubleValue;
                else if ( m_dwType == DWTypes.DB2Real370 )
                    return m_DB2Real370Value.Value;
                else
                    return (double)m_DB2DecimalFloatValue;
            }
            set
            {
                // A wrapper already typed DB2Real370 keeps that type: assigning 1.5 goes through
                // the DB2Real370Value setter as a converted DB2Real370, and every other type
                // switches to Double.
                if ( m_dwType == DWTypes.DB2Real370 )
                    DB2Real370Value = (DB2Real370)value;
                else
                {
                    m_dwType    = DWTypes.Double;
                    m_DoubleValue = value;
                    m_bDBNull   = false;
                }
            }
        }

        internal DB2Real370 DB2Real370Value
        {
            get
            {
                if ( m_dwType != DWTypes.DB2Real370 || m_bDBNull )
                    throw ADP.InvalidCast() ;

                return m_DB2Real370Value;
            }
            set
            {
                m_dwType    = DWTypes.DB2Real370;
                m_DB2Real370Value = value;
                m_bDBNull   = false;
            }
        }

        internal decimal DecimalValue
        {
            get
            {
                // Read-only; both decimal kinds return their Value, and a DB2DecimalFloat value
                // must fit in a .NET decimal.
                if ( ( m_dwType != DWTypes.DB2Decimal && m_dwType != DWTypes.DB2DecimalFloat ) || m_bDBNull )
                    throw ADP.InvalidCast();

                if ( m_dwType == DWTypes.DB2Decimal )
                    return m_DB2DecimalValue.Value;
                else
                    return m_DB2DecimalFloatValue.Value;
            }
       }

        internal DateTime DateTimeValue
        {
            get
            {
                // Both the DateTime and the DB2TimeStamp type read the shared timestamp slot.
                if ( (m_dwType != DWTypes.DateTime && m_dwType != DWTypes.DB2TimeStamp)  || m_bDBNull )
                     throw ADP.InvalidCast() ;

                return (DateTime)m_DB2TimeStampValue;
           }
        }

        internal TimeSpan TimeSpanValue
        {
            get
            {
                if ( m_dwType != DWTypes.TimeSpan || m_bDBNull )
                     throw ADP.InvalidCast();

                return m_TimeSpanValue;
             }
            set
            {
                m_dwType       = DWTypes.TimeSpan;
                m_TimeSpanValue = value;
                m_bDBNull      = false;
            }
        }

        /// <summary>
        /// For the String type m_DB2Clob already exists and is read directly after an optional
        /// forced cache request; for CharacterStream, DB2ClobValue builds the reader first if
        /// needed.
        /// </summary>
        internal string GetStringValue()
        {
            if ( !m_bDBNull )
            {
                if ( m_dwType == DWTypes.String )
                {
                    if (m_forceCacheData)
                        m_DB2Clob.RequestCacheData();     // this will populate m_DB2Clob.m_value

                    return m_DB2Clob.Value;
                }
                else if ( m_dwType == DWTypes.CharacterStream )
                    return DB2ClobValue().Value;
            }

            throw ADP.InvalidCast();
        }

        internal string StringValue
        {
            // Switches to String and wraps the text in a Clob created with caching on, whatever
            // the parent's setting.
            set
            {
                m_dwType  = DWTypes.String;
                m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(value, true);
                m_bDBNull = false;
            }
        }

        internal string LobStringValue
        {
            // Leaves m_dwType unchanged, so the type must be set some other way; caching follows
            // the parent's CacheData.
            set
            {
                m_DB2Clob = new  IBM.Data.DB2Types.DB2Clob(value, CacheData);
                m_bDBNull = false;
            }
        }

        /// <summary>
        /// The value must be exactly one character long: "A" returns 'A', while "", "AB" or a null
        /// string throw InvalidCast. m_forceCacheData is reset on every non-null path before the
        /// length check.
        /// </summary>
        internal char GetCharValue()
        {
            if ( !m_bDBNull )
            {
                String sValue = null;
                if ( m_dwType == DWTypes.String )
                {
                    if (m_forceCacheData)
                        m_DB2Clob.RequestCacheData();     // this will populate m_DB2Clob.m_value
                    sValue = m_DB2Clob.Value;
                }
                else if ( m_dwType == DWTypes.CharacterStream )
                    sValue = DB2ClobValue().Value;

                // reset the force cache indicator
                m_forceCacheData = false;

                // we need exact one char. to return
                if ((sValue != null) && (sValue.Length == 1))
                    return sValue[0];
            }

            throw ADP.InvalidCast();
        }

        /// <summary>
        /// Bytes and RowId return the Blob's internal array directly, without a cache request;
        /// BinaryStream goes through DB2BlobValue, which builds the stream reader when needed.
        /// </summary>
        internal byte[] GetBytesValue()
        {
            if ( !m_bDBNull )
            {
                if ( m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId )
                    return m_DB2Blob.InternalBytes;
                else if ( m_dwType == DWTypes.BinaryStream )
                    return DB2BlobValue().Value;
            }

            throw ADP.InvalidCast();
        }

        internal byte[] BytesValue
        {
            // Switches to Bytes and attaches the array to a new Blob with caching forced on.
            set
            {
                m_dwType  = DWTypes.Bytes;
                m_DB2Blob = new IBM.Data.DB2Types.DB2Blob();
                m_DB2Blob.Attach(value, true);
                m_bDBNull = false;
            }
        }

        internal byte[] LobBytesValue
        {
            // Leaves m_dwType unchanged and attaches with the parent's caching setting.
            set
            {
                m_DB2Blob = new IBM.Data.DB2Types.DB2Blob();
                m_DB2Blob.Attach(value, CacheData);
                m_bDBNull = false;
            }
        }

        internal byte[] XmlBytesValue
        {
            get
            {
                if ( m_dwType != DWTypes.XmlBytes || m_bDBNull )
                    throw ADP.InvalidCast() ;

                return m_DB2Xml.InternalBytes;
            }
            set
            {
                // Switches to XmlBytes, builds an empty Xml object, then attaches the bytes with
                // the parent's caching setting.
                m_dwType  = DWTypes.XmlBytes;
                m_DB2Xml  = new IBM.Data.DB2Types.DB2Xml((byte[])null);
                m_DB2Xml.Attach(value, CacheData);
                m_bDBNull = false;
            }
        }

        /// <summary>
        /// Switches the type to CharacterStream when set; the getter requires that type and a
        /// non-null value.
        /// </summary>
        internal int CharacterStreamLength
        {
            get
            {
                if ( m_dwType != DWTypes.CharacterStream || m_bDBNull )
                    throw ADP.InvalidCast() ;

                 return m_CharacterStreamLength;
            }
            set
            {
                m_dwType  = DWTypes.CharacterStream;
                m_CharacterStreamLength = value;
                m_bDBNull = false;
            }
        }

        /// <summary>
        /// Switches the type to BinaryStream when set; the getter requires that type and a non-null
        /// value.
        /// </summary>
        internal int BinaryStreamLength
        {
            get
            {
                if ( m_dwType != DWTypes.BinaryStream || m_bDBNull )
                    throw ADP.InvalidCast();

                return m_BinaryStreamLength;
            }
            set
            {
                m_dwType  = DWTypes.BinaryStream;
                m_BinaryStreamLength = value;
                m_bDBNull = false;
            }
        }

        /// <summary>
        /// Switches the type to XmlStream when set; the getter requires that type and a non-null
        /// value.
        /// </summary>
        internal int XmlStreamLength
        {
            get
            {
                if ( m_dwType != DWTypes.XmlStream || m_bDBNull)
                    throw ADP.InvalidCast() ;

                return m_XmlStreamLength;
            }
            set
            {
                m_dwType  = DWTypes.XmlStream;
                m_XmlStreamLength = value;
                m_bDBNull = false;
            }
        }

        internal DB2Decimal DB2DecimalValue
        {
            get
            {
                // A DB2DecimalFloat value is passed through .NET decimal (its Value) and cast to
                // DB2Decimal.
                if ( ( m_dwType != DWTypes.DB2Decimal && m_dwType != DWTypes.DB2DecimalFloat ) || m_bDBNull )
                    throw ADP.InvalidCast();

                if ( m_dwType == DWTypes.DB2Decimal )
                    return   m_DB2DecimalValue;
                else
                    return (DB2Decimal)m_DB2DecimalFloatValue.Value;
            }
            set
            {
                // The null flag follows the assigned value, so a null DB2Decimal sets the type but
                // leaves the wrapper marked null.
                m_dwType    = DWTypes.DB2Decimal;
                m_DB2DecimalValue = value;
                m_bDBNull   = value.IsNull;
            }
        }

        internal DB2DecimalFloat DB2DecimalFloatValue
        {
            get
            {
                if ( m_dwType != DWTypes.DB2DecimalFloat )
                    throw ADP.InvalidCast();

                return m_DB2DecimalFloatValue;
            }
            set
            {
                // As with DB2DecimalValue, the null flag is taken from the assigned value.
                m_dwType    = DWTypes.DB2DecimalFloat;
                m_DB2DecimalFloatValue = value;
                m_bDBNull   = value.IsNull;
            }
        }

        internal IBM.Data.DB2Types.DB2Date DB2DateValue
        {
            get
            {
                // Only the DateTime type is accepted; a new DB2Date is built from the timestamp
                // slot on every call.
                if ( m_dwType != DWTypes.DateTime || m_bDBNull )
                    throw ADP.InvalidCast();

                return new IBM.Data.DB2Types.DB2Date((DateTime)m_DB2TimeStampValue.Value);
            }
        }

        internal IBM.Data.DB2Types.DB2TimeStamp DB2TimeStampValue
        {
            get
            {
                if ( m_dwType != DWTypes.DB2TimeStamp || m_bDBNull )
                    throw ADP.InvalidCast();

                return m_DB2TimeStampValue;
            }
            set
            {
                // The null flag follows the assigned timestamp's IsNull.
                m_dwType    = DWTypes.DB2TimeStamp;
                m_DB2TimeStampValue = value;
                m_bDBNull   = value.IsNull;
            }
        }

        /// <summary>
        /// For BinaryStream the Blob is built only once: if the field is null and the value is not
        /// null, a DB2BinaryStream over this column becomes a Blob, with caching forced on when
        /// m_forceCacheData is set and following the parent otherwise; a null value stores
        /// DB2Blob.Null. If the Blob already exists and caching is forced, it is asked to cache
        /// instead. Bytes and RowId return the existing Blob, swapped for Null when the value is
        /// null, and any other type throws.
        /// </summary>
        internal IBM.Data.DB2Types.DB2Blob DB2BlobValue()
        {
            if ( m_dwType == DWTypes.BinaryStream)
            {
                if (m_DB2Blob == null)
                {
                    if (!m_bDBNull)
                    {
                        if (m_forceCacheData)
                        {
                            m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(new DB2BinaryStream(m_iCol, Command), true);
                            // Clearing the flag here makes the forced caching apply to this one
                            // build only.
                            m_forceCacheData = false;
                        }
                        else
                            m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(new DB2BinaryStream(m_iCol, Command), CacheData);
                    }
                    else
                        m_DB2Blob = IBM.Data.DB2Types.DB2Blob.Null;
                }
                else if (m_forceCacheData && !m_bDBNull)
                {
                    m_DB2Blob.RequestCacheData();
                    m_forceCacheData = false;
                }
            }
            else if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId)
            {
                if (m_bDBNull)
                    m_DB2Blob = IBM.Data.DB2Types.DB2Blob.Null;
            }
            else
                throw ADP.InvalidCast();

            return m_DB2Blob;
        }

        /// <summary>
        /// Same build-once logic as DB2BlobValue, but over a DB2CharacterStream for
        /// CharacterStream; String returns the existing Clob, or Clob.Null when the value is null,
        /// and any other type throws.
        /// </summary>
        internal IBM.Data.DB2Types.DB2Clob DB2ClobValue()
        {
            if ( m_dwType == DWTypes.CharacterStream )
            {
                if ( m_DB2Clob == null )
                {
                    if ( !m_bDBNull )
                    {
                        if (m_forceCacheData)
                        {
                            m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(new DB2CharacterStream(m_iCol, Command), true);
                            m_forceCacheData = false;
                        }
                        else
                            m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(new DB2CharacterStream(m_iCol, Command), CacheData);
                    }
                    else
                        m_DB2Clob = IBM.Data.DB2Types.DB2Clob.Null;
                }
                else if (m_forceCacheData && !m_bDBNull)
                {
                    m_DB2Clob.RequestCacheData();
                    m_forceCacheData = false;
                }
            }
            else if (m_dwType == DWTypes.String)
            {
                if (m_bDBNull)
                    m_DB2Clob = IBM.Data.DB2Types.DB2Clob.Null;
            }
            else
                throw ADP.InvalidCast();

            return m_DB2Clob;
        }

        /// <summary>
        /// Same build-once logic for XmlStream, except that m_forceCacheData is ignored and caching
        /// always follows the parent; XmlBytes returns the existing Xml object or Xml.Null.
        /// </summary>
        internal IBM.Data.DB2Types.DB2Xml DB2XmlValue()
        {
            if ( m_dwType == DWTypes.XmlStream )
            {
                if ( m_DB2Xml == null )
                {
                    if ( !m_bDBNull )
                        m_DB2Xml = new IBM.Data.DB2Types.DB2Xml(new DB2BinaryStream(m_iCol, (ushort)114, Command), CacheData);
                    else
                        m_DB2Xml = IBM.Data.DB2Types.DB2Xml.Null;
                }
            }
            else if (m_dwType == DWTypes.XmlBytes)
            {
                if ( m_bDBNull )
                    m_DB2Xml = IBM.Data.DB2Types.DB2Xml.Null;
            }
            else
                throw ADP.InvalidCast();

            return m_DB2Xml;
        }

        /// <summary>
        /// Changes only the type tag, leaving the slots and flags alone; the ...Checked setters
        /// compare against this tag, so it must be set before them.
        /// </summary>
        internal DWTypes DWType
        {
          get
          {
            return m_dwType;
          }
          set
          {
            m_dwType = value;
          }
        }

        /// <summary>
        /// Null is checked before the type, so a null value of any type, including an unset one,
        /// returns DBNull.Value. Otherwise the slot is converted to a plain .NET value: DB2Real370
        /// becomes float, DB2Decimal its ValueApproximate, both date types a DateTime, and XML a
        /// string from GetString.
        /// </summary>
        internal object GetValue()
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong uiTraceMethodID = 0;

            if (bTrace)
            {
              DB2Trace.PDEntry2(446825215u, 11u, 0, (int)m_dwType, 32u, 0, CacheData);
            }

            try
            {
                if ( m_bDBNull )
                    return System.DBNull.Value;

                switch ( m_dwType )
                {
                  case DWTypes.Int16 :
                    return m_Int16Value;
                  case DWTypes.Int32 :
                    return m_Int32Value;
                  case DWTypes.Int64  :
                    return m_Int64Value;
                  case DWTypes.Double  :
                    return m_DoubleValue;
                  case DWTypes.DB2Real370:
                    return (float)m_DB2Real370Value;
                  case DWTypes.Single:
                    return m_SingleValue;
                  case DWTypes.DB2Decimal:
                    return m_DB2DecimalValue.ValueApproximate;
                  case DWTypes.DB2DecimalFloat:
                    return m_DB2DecimalFloatValue.Value;
                  case DWTypes.DateTime :
                    return (DateTime)m_DB2TimeStampValue;
                  case DWTypes.DB2TimeStamp :
                    return (DateTime)m_DB2TimeStampValue;
                  case DWTypes.TimeSpan:
                    return m_TimeSpanValue;
                  case DWTypes.String :
                    // When the parent does not cache, the Clob is asked to cache so that Value has
                    // content to return.
                    if ( !CacheData )
                        m_DB2Clob.RequestCacheData();     // this will populate m_DB2Clob.m_value
                    return m_DB2Clob.Value;
                  case DWTypes.Bytes :
                  case DWTypes.RowId:
                    if ( !CacheData )
                        m_DB2Blob.RequestCacheData();     // this will populate m_DB2Blob.m_value
                    return m_DB2Blob.Value;
                  case DWTypes.CharacterStream :
                    // Raising the flag makes DB2ClobValue build or fill the Clob with caching on;
                    // it is lowered afterwards so later reads follow the parent's setting again.
                    if ( !CacheData )
                        m_forceCacheData = true ;
                    DB2ClobValue() ;     // this will populate m_DB2Clob.m_value
                    m_forceCacheData = false ;
                    return m_DB2Clob.Value;
                  case DWTypes.BinaryStream :
                    // Same forced-cache step as for CharacterStream, applied through DB2BlobValue.
                    if ( !CacheData )
                        m_forceCacheData = true ;
                    DB2BlobValue() ;      // this will popualte m_DB2Blob.m_value
                    m_forceCacheData = false ;
                    return m_DB2Blob.Value;
                  case DWTypes.XmlBytes:
                    return m_DB2Xml.GetString();
                  case DWTypes.XmlStream:
                    // Builds the Xml object over the column stream if this is the first access.
                    DB2XmlValue();
                    return m_DB2Xml.GetString();
                  default  :
                    // An unset or unhandled type throws InvalidCast.
                    throw ADP.InvalidCast();
                }
            }
            finally
            {
                if (bTrace)
                {
                    DB2Trace.PDExit(446825215u, 0, uiTraceMethodID);
                }
            }
        }

        /// <summary>
        /// Returns a DB2 type object for each type, using that type's Null instance when the value
        /// is null, so the null object matches the column type. Unlike GetValue, an unknown type
        /// returns null rather than throwing, and String wraps the Clob's Value without a cache
        /// request.
        /// </summary>
        internal object GetDB2Value()
        {
            bool bTrace = DB2Trace.IsTraceOn();
            ulong uiTraceMethodID = 0;

            if (bTrace)
            {
              DB2Trace.PDEntry(446825547u);
            }

            try
            {
                switch ( m_dwType )
                {
                  case DWTypes.Int16 :
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Int16(m_Int16Value);
                    else
                       return IBM.Data.DB2Types.DB2Int16.Null;

                  case DWTypes.Int32 :
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Int32(m_Int32Value);
                    else
                       return IBM.Data.DB2Types.DB2Int32.Null;

                  case DWTypes.Int64 :
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Int64(m_Int64Value);
                    else
                       return IBM.Data.DB2Types.DB2Int64.Null;

                  case DWTypes.Double :
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Double(m_DoubleValue);
                    else
                       return IBM.Data.DB2Types.DB2Double.Null;

                  case DWTypes.DB2Real370:
                    if ( !m_bDBNull )
                       return m_DB2Real370Value;
                    else
                       return IBM.Data.DB2Types.DB2Real370.Null;

                  case DWTypes.Single:
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Real(m_SingleValue);
                    else
                       return IBM.Data.DB2Types.DB2Real.Null;

                  case DWTypes.DB2Decimal:
                    if ( !m_bDBNull )
                       return m_DB2DecimalValue;
                    else
                       return IBM.Data.DB2Types.DB2Decimal.Null;

                  case DWTypes.DB2DecimalFloat:
                    if ( !m_bDBNull )
                       return m_DB2DecimalFloatValue;
                    else
                       return IBM.Data.DB2Types.DB2DecimalFloat.Null;

                  case DWTypes.DateTime :
                    // The DateTime type yields only the date part, as a DB2Date built from the
                    // timestamp slot.
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Date((DateTime)m_DB2TimeStampValue.Value);
                    else
                       return IBM.Data.DB2Types.DB2Date.Null;
                  case DWTypes.DB2TimeStamp :
                    if ( !m_bDBNull )
                       return m_DB2TimeStampValue;
                    else
                       return IBM.Data.DB2Types.DB2TimeStamp.Null;

                  case DWTypes.TimeSpan :
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2Time((TimeSpan)m_TimeSpanValue);
                    else
                       return IBM.Data.DB2Types.DB2Time.Null;

                  case DWTypes.Bytes :
                    // Bytes and RowId both live in m_DB2Blob and differ only in the conversion
                    // applied.
                    if ( !m_bDBNull )
                       return m_DB2Blob.ToDB2Binary();
                    else
                       return IBM.Data.DB2Types.DB2Binary.Null;

                  case DWTypes.RowId:
                    if ( !m_bDBNull )
                       return m_DB2Blob.ToDB2RowId();
                    else
                       return IBM.Data.DB2Types.DB2RowId.Null;

                  case DWTypes.String :
                    if ( !m_bDBNull )
                       return new IBM.Data.DB2Types.DB2String(m_DB2Clob.Value);
                    else
                       return IBM.Data.DB2Types.DB2String.Null;

                  case DWTypes.XmlBytes:
                    if ( !m_bDBNull )
                       return m_DB2Xml;
                    else
                       return IBM.Data.DB2Types.DB2Xml.Null;

                  case DWTypes.XmlStream :
                    if ( !m_bDBNull )
                       return DB2XmlValue();
                    else
                       return IBM.Data.DB2Types.DB2Xml.Null;

                  case DWTypes.CharacterStream :
                    if ( !m_bDBNull )
                       return DB2ClobValue();
                    else
                       return IBM.Data.DB2Types.DB2Clob.Null;

                  case DWTypes.BinaryStream :
                    if ( !m_bDBNull )
                       return DB2BlobValue();
                    else
                       return IBM.Data.DB2Types.DB2Blob.Null;

                  default  :
                    return null;
                }
            }
            finally
            {
                if (bTrace)
                {
                  DB2Trace.PDExit(446825547u, 0, uiTraceMethodID);
                }
            }
        }

        /// <summary>
        /// Each ...Checked setter needs the current type to match and never changes it; it writes
        /// the slot, clears null and default, and sets dirty.
        /// </summary>
        internal void SetInt16ValueChecked( short inValue )
        {
            if ( m_dwType != DWTypes.Int16 )
               throw ADP.InvalidCast() ;

            m_Int16Value  = inValue;
            m_bDBNull     = false;
            m_bDefault    = false;
            m_bDirty      = true;

        }

        /// <summary>
        /// The slot is written only for a non-null input; a null input keeps the old slot value,
        /// which the null flag then hides.
        /// </summary>
        internal void SetDB2Int16ValueChecked( IBM.Data.DB2Types.DB2Int16 inValue )
        {
            if ( m_dwType != DWTypes.Int16 )
               throw ADP.InvalidCast();

            if ( !inValue.IsNull )
                m_Int16Value  = inValue.Value;
            m_bDBNull     = inValue.IsNull;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        internal void SetInt32ValueChecked( int inValue )
        {
            if ( m_dwType != DWTypes.Int32 )
                throw ADP.InvalidCast();

            m_Int32Value  = inValue;
            m_bDBNull     = false;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        internal void SetDB2Int32ValueChecked( IBM.Data.DB2Types.DB2Int32 inValue )
        {
            if ( m_dwType != DWTypes.Int32 )
                throw ADP.InvalidCast();


            if ( !inValue.IsNull )
                m_Int32Value  = inValue.Value;
            m_bDBNull     = inValue.IsNull;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        internal void SetInt64ValueChecked( long inValue )
        {
            if ( m_dwType != DWTypes.Int64 )
               throw ADP.InvalidCast();

            m_Int64Value  = inValue;
            m_bDBNull     = false;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        internal void SetDB2Int64ValueChecked(IBM.Data.DB2Types.DB2Int64 inValue)
        {
            if ( m_dwType != DWTypes.Int64 )
               throw ADP.InvalidCast();

            if ( !inValue.IsNull )
                m_Int64Value = inValue.Value;
            m_bDBNull     = inValue.IsNull;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        /// <summary>
        /// The decimal is converted to whichever decimal kind the wrapper already has, so the
        /// stored representation follows the column type.
        /// </summary>
        internal void SetDecimalValueChecked(decimal inValue)
        {
            if ( m_dwType != DWTypes.DB2Decimal && m_dwType != DWTypes.DB2DecimalFloat )
               throw ADP.InvalidCast();

            switch (m_dwType)
            {
                case DWTypes.DB2DecimalFloat :
                    m_DB2DecimalFloatValue  = (DB2DecimalFloat)inValue;
                    break;
                case DWTypes.DB2Decimal :
                    m_DB2DecimalValue = (DB2Decimal)inValue;
                    break;
            }
            m_bDBNull     = false;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        /// <summary>
        /// Stores the value as given, null included, and takes the null flag from it.
        /// </summary>
        internal void SetDB2DecimalValueChecked( IBM.Data.DB2Types.DB2Decimal inValue )
        {
            if ( m_dwType != DWTypes.DB2Decimal )
                throw ADP.InvalidCast();

            m_DB2DecimalValue = inValue;
            m_bDBNull     = inValue.IsNull;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        internal void SetDB2DecimalFloatValueChecked( IBM.Data.DB2Types.DB2DecimalFloat inValue )
        {
            if ( m_dwType != DWTypes.DB2DecimalFloat )
                throw ADP.InvalidCast();

            m_DB2DecimalFloatValue  = inValue;
            m_bDBNull     = inValue.IsNull;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        /// <summary>
        /// A null DB2Real only sets the null flag; the previous single value stays in the slot.
        /// </summary>
        internal void SetDB2RealValueChecked( IBM.Data.DB2Types.DB2Real inValue )
        {
            if ( m_dwType != DWTypes.Single)
                throw ADP.InvalidCast() ;

            if (inValue.IsNull)
                m_bDBNull = true;
            else
            {
                m_SingleValue = inValue.Value;
                m_bDBNull     = false;
            }
            m_bDefault = false;
            m_bDirty   = true;
        }

        internal void SetDB2Real370ValueChecked( IBM.Data.DB2Types.DB2Real370 inValue )
        {
            if ( m_dwType != DWTypes.DB2Real370 )
                throw ADP.InvalidCast();

            m_DB2Real370Value  = inValue;
            m_bDBNull          = inValue.IsNull;
            m_bDefault         = false;
            m_bDirty           = true;
        }

        /// <summary>
        /// Accepts Double, or DecimalFloat through a cast; any other type, including DB2Real370,
        /// throws InvalidCast.
        /// </summary>
        internal void SetDoubleValueChecked( double inValue )
        {
            if ( m_dwType == DWTypes.Double )
                m_DoubleValue  = inValue;
            else if ( m_dwType == DWTypes.DB2DecimalFloat )
                m_DB2DecimalFloatValue = (DB2DecimalFloat)inValue;
            else
                throw ADP.InvalidCast() ;

            m_bDBNull     = false;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        /// <summary>
        /// The slot is written only when the input is not null.
        /// </summary>
        internal void SetDB2DoubleValueChecked( IBM.Data.DB2Types.DB2Double inValue )
        {
            if ( m_dwType != DWTypes.Double )
               throw ADP.InvalidCast();

            if ( !inValue.IsNull )
                m_DoubleValue  = inValue.Value;
            m_bDBNull     = inValue.IsNull;
            m_bDefault    = false;
            m_bDirty      = true;
        }

        /// <summary>
        /// Accepts String or CharacterStream. For CharacterStream the new in-memory Clob fills the
        /// field, so DB2ClobValue returns it instead of reading the column stream; the null flag
        /// comes from the Clob's IsNull.
        /// </summary>
        internal void SetStringValueChecked( string inValue )
        {
            if ( m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream )
               throw ADP.InvalidCast();

            m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue);
            m_bDBNull = m_DB2Clob.IsNull;
            m_bDefault = false;
            m_bDirty   = true;
        }

        /// <summary>
        /// Same as SetStringValueChecked, but the null flag comes from the DB2String input.
        /// </summary>
        internal void SetDB2StringValueChecked( IBM.Data.DB2Types.DB2String inValue )
        {
            if ( m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream )
               throw ADP.InvalidCast();

            m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue);
            m_bDBNull = inValue.IsNull;
            m_bDefault = false;
            m_bDirty   = true;
        }

        internal void SetCharValueChecked( char inValue )
        {
            if ( m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream )
               throw ADP.InvalidCast();

            // The character is stored as a one-character string Clob and is never null.
            m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(inValue.ToString());
            m_bDBNull = false;
            m_bDefault = false;
            m_bDirty   = true;
        }

        /// <summary>
        /// A null array marks the value null and sets the Clob field to its Null value.
        /// </summary>
        internal void SetCharsValueChecked( char[] inValue )
        {
            if ( m_dwType != DWTypes.String && m_dwType != DWTypes.CharacterStream )
               throw ADP.InvalidCast();

            if (inValue != null)
            {
                m_DB2Clob = new IBM.Data.DB2Types.DB2Clob(new String(inValue));
                m_bDBNull = false;
            }
            else
            {
                m_DB2Clob = IBM.Data.DB2Types.DB2Clob.Null;
                m_bDBNull = true;
            }
            m_bDefault = false;
            m_bDirty   = true;
        }

        /// <summary>
        /// Accepts Bytes or BinaryStream and replaces any Blob with one built from the array; the
        /// null flag follows that Blob.
        /// </summary>
        internal void SetBytesValueChecked( byte[] inValue )
        {
            if ( m_dwType != DWTypes.Bytes && m_dwType != DWTypes.BinaryStream )
               throw ADP.InvalidCast();

            m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(inValue);
            m_bDBNull = m_DB2Blob.IsNull;
            m_bDefault = false;
            m_bDirty   = true;
        }

        /// <summary>
        /// Accepts only Bytes, wrapping the DB2Binary in a new Blob.
        /// </summary>
        internal void SetDB2BinaryValueChecked( IBM.Data.DB2Types.DB2Binary inValue )
        {
            if ( m_dwType != DWTypes.Bytes  )
               throw ADP.InvalidCast();

            m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(inValue);
            m_bDBNull = m_DB2Blob.IsNull;
            m_bDefault = false;
            m_bDirty   = true;
        }

        /// <summary>
        /// RowId values share m_DB2Blob with the binary types.
        /// </summary>
        internal void SetDB2RowIdValueChecked(IBM.Data.DB2Types.DB2RowId inValue)
        {
            if (m_dwType != DWTypes.RowId)
                throw ADP.InvalidCast();

            m_DB2Blob = new IBM.Data.DB2Types.DB2Blob(inValue);
            m_bDBNull = m_DB2Blob.IsNull;
            m_bDefault = false;
            m_bDirty = true;
        }

        internal void SetTimeSpanValueChecked( System.TimeSpan inValue )
        {
            if ( m_dwType != DWTypes.TimeSpan )
               throw ADP.InvalidCast();

            // A TimeSpan input is never null, so the null flag is always cleared.
            m_TimeSpanValue  = inValue;
            m_bDBNull        = false;
            m_bDefault       = false;
            m_bDirty         = true;
        }

        internal void SetDB2TimeValueChecked( IBM.Data.DB2Types.DB2Time inValue )
        {
            if ( m_dwType != DWTypes.TimeSpan )
               throw ADP.InvalidCast();

            // The slot is written only for a non-null DB2Time.
            if ( !inValue.IsNull )
                m_TimeSpanValue  = (TimeSpan)inValue;
            m_bDBNull      = inValue.IsNull;
            m_bDefault     = false;
            m_bDirty       = true;
        }

        internal void SetDB2TimeStampValueChecked( IBM.Data.DB2Types.DB2TimeStamp inValue )
        {
            if ( m_dwType != DWTypes.DB2TimeStamp )
               throw ADP.InvalidCast() ;

            m_DB2TimeStampValue = inValue;
            m_bDBNull      = inValue.IsNull;
            m_bDefault     = false;
            m_bDirty       = true;
        }

        /// <summary>
        /// Both XML kinds share m_DB2Xml, and the assigned object replaces any stream-backed one.
        /// </summary>
        internal void SetDB2XmlValueChecked( IBM.Data.DB2Types.DB2Xml inValue )
        {
            if ( m_dwType != DWTypes.XmlBytes && m_dwType != DWTypes.XmlStream )
               throw ADP.InvalidCast() ;

            m_DB2Xml   = inValue;
            m_bDBNull  = inValue.IsNull;
            m_bDefault = false;
            m_bDirty   = true;
        }

        /// <summary>
        /// Resets the edit state for a fresh row, discarding any snapshot; the type and value are
        /// kept.
        /// </summary>
        internal void InitForResultSet()
        {
            m_bDefault  = false;
            m_bDirty    = false;
            m_originalValue = null;
        }

        /// <summary>
        /// Flags are cleared before SaveOriginal, so any snapshot taken carries clean default and
        /// dirty state.
        /// </summary>
        internal void InitForResultSetDynCursor()
        {
            m_bDefault  = false;
            m_bDirty    = false;
            SaveOriginal();
        }

        /// <summary>
        /// MemberwiseClone is shallow: value slots and flags are copied, but the clone shares the
        /// Clob, Blob and Xml objects and the parent. Because the clone is made before the
        /// assignment, its own m_originalValue points to the previous snapshot.
        /// </summary>
        internal void SaveOriginal()
        {
            if ( m_bKeepOriginal )
                m_originalValue = (DB2DataWrapper)this.MemberwiseClone() ;
            else
                m_originalValue = null;
        }

        /// <summary>
        /// Fills a native parameter descriptor from column metadata, always as an Input parameter.
        /// A null value sets the indicator to SQL_NULL_DATA and skips marshalling; otherwise the
        /// indicator is 0 and MarshalToNative writes the value into paramInfo.
        /// </summary>
        internal static void FillParamInfo( DB2DataWrapper dataWrapper, MetaData metaData, ref DB2ParamInfo paramInfo )
        {
            bool bTrace = DB2Trace.IsTraceOn() ;
            ulong uiTraceMethodID = 0 ;

            if (bTrace)
            {
              DB2Trace.PDEntry(446825214u);
            }

            try
            {
                try
                {
                    paramInfo.ddType   = (byte)metaData.typemap._ddType;

                    // Integer division by two maps codes 2k and 2k+1 to k, so both codes of a pair
                    // equal to DECFLOATTYPE take the decimal-float branch.
                    if ( (paramInfo.ddType / 2) == (byte)SQLDDTYPE.DECFLOATTYPE )
                    {
                        TypeMap map = null;
                        int s = 0;

                        // For decimal float the C type comes from the value's own type map rather
                        // than from metadata; the ref output s is not used afterwards.
                        map = TypeMap.FromValue(dataWrapper.m_DB2DecimalFloatValue, ref s ) ;

                        // The only time c type can change in this fashion is when a user
                        // uses .Add to insert more than the intial declared length for the parameter
                        paramInfo.cType      = (byte)map._cType;

                        // Precision and size both come from the digit count of the value's
                        // context, replacing the metadata's size and precision.
                        paramInfo.iPrecision = dataWrapper.m_DB2DecimalFloatValue.m_context.m_digits;
                        paramInfo.iSize      = paramInfo.iPrecision ;
                    }
                    else
                    {
                        paramInfo.cType      = (byte)metaData.typemap._cType;
                        paramInfo.iSize      = metaData.size;
                        paramInfo.iPrecision = (byte)metaData.precision;
                    }

                    // Scale comes from metadata in both branches, narrowed to a byte.
                    paramInfo.iScale     = (byte)metaData.scale;

                    paramInfo.iDirection = (int)ParameterDirection.Input;

                    if ( dataWrapper.DBNull )
                        paramInfo.iIndicator = DB2Constants.SQL_NULL_DATA;
                    else
                    {
                        paramInfo.iIndicator = 0 ;
                        dataWrapper.MarshalToNative( ref paramInfo );
                    }
                    // Traces the C type, SQL type, size, precision, scale and wrapper type when
                    // tracing is on.
                    if (bTrace)
                    {
                        DB2Trace.PDData2(446825214u, 10u,
                                         11u, 0, (int)paramInfo.cType,
                                         11u, 0, (int)paramInfo.ddType);
                        DB2Trace.PDData2(446825214u, 30u,
                                         11u, 0, paramInfo.iSize,
                                         11u, 0, (int)paramInfo.iPrecision);
                        DB2Trace.PDData2(446825214u, 50u,
                                         11u, 0, (int)paramInfo.iScale,
                                         11u, 0, (int)dataWrapper.DWType);
                    }
                }
                catch (Exception e)
                {
                    // Traces the exception message before rethrowing it; the outer finally still
                    // writes the exit trace.
                    if (bTrace)
                    {
                        DB2Trace.PDData1(446825214u, 10u, 5u,
                                         e.Message.Length,
                                         e.Message);
                    }
                    throw e;
                }
            }
            finally
            {
              if (bTrace)
              {
                DB2Trace.PDExit(446825214u, 0, uiTraceMethodID);
              }
            }

        }
    }
}
