/*
 * Holds one column or parameter value of a DB2 command in tagged form. m_dwType says which typed
 * field is live, and flags track SQL null, server default, modification and a saved original copy.
 * Values come in through the typed setters, through the Set...ValueChecked methods (which need the
 * tag to match already) or through the untyped SetValue. They go out as CLR objects through
 * GetValue, as DB2 provider types through GetDB2Value, or as native bytes through FillParamInfo,
 * which fills a DB2ParamInfo and calls MarshalToNative to write into its pData buffer.
 * Stream-tagged values are read from the owning command's column on first access and cached until
 * DisposeLob. The lower part packs product, component, category and function numbers into trace
 * ids and forwards entry, exit and data probes to DB2Trace.
 */
using System;
using System.Runtime.InteropServices;
using System.Runtime.ConstrainedExecution;
using System.Text;
using System.IO;
using System.Diagnostics;
using System.Data;
using System.Security;
using System.Runtime.Versioning;

using IBM.Data.DB2;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Only one value field is meaningful at a time, and m_dwType picks it. Several tags share a
  /// field: DateTime, DB2TimeStamp and DB2TimeStampExt use m_DB2TimeStampValue; String and
  /// CharacterStream use m_DB2Clob; Bytes, RowId and BinaryStream use m_DB2Blob; XmlBytes and
  /// XmlStream use m_DB2Xml. Changing the tag without setting the matching field leaves whatever
  /// that field held before to be read or marshaled.
  /// </summary>
  sealed internal class DB2DataWrapper
  {
    /// <summary>
    /// Owning collection. It supplies CacheData, Command and the connection read in the
    /// constructor, so the constructor and every stream or server-type path dereference it.
    /// </summary>
    DB2DataWrapperCollection m_parent;
    /// <summary>
    /// True when the value is SQL null. Typed getters then throw InvalidCast, GetValue returns
    /// DBNull.Value, and FillParamInfo sends a null indicator instead of marshaling data.
    /// </summary>
    bool m_bDBNull;
    /// <summary>
    /// Set only by SetDefault; cleared by the DBNull setter, SetValue, every checked setter and
    /// both result-set initializers.
    /// </summary>
    bool m_bDefault;
    /// <summary>
    /// Marks a change since the last result-set initialization. It is set by SetDefault, the DBNull
    /// setter, SetValue and every checked setter, but not by the plain typed property setters such
    /// as Int32Value.
    /// </summary>
    bool m_bDirty;
    /// <summary>
    /// When true, SaveOriginal snapshots this wrapper into m_originalValue; when false, the
    /// snapshot is dropped.
    /// </summary>
    bool m_bKeepOriginal;
    /// <summary>
    /// Shallow copy taken by SaveOriginal, so it shares its LOB objects and parent with this
    /// wrapper.
    /// </summary>
    DB2DataWrapper m_originalValue;

    /// <summary>
    /// Slots for the simple tags. The typed setters write a slot and retag in one step, and the
    /// getters read a slot only when the tag matches.
    /// </summary>
    short m_Int16Value;
    int m_Int32Value;
    long m_Int64Value;
    float m_SingleValue;
    double m_DoubleValue;
    TimeSpan m_TimeSpanValue;
    int m_XmlStreamLength;  // Cached stream length, so we can distinguish
    // a stream from actual bytes ...

    DB2Decimal m_DB2DecimalValue;
    DB2DecimalFloat m_DB2DecimalFloatValue;
    DB2TimeStamp m_DB2TimeStampValue;
    DB2TimeStampOffset m_DB2TimeStampOffsetValue;
    DB2Real370 m_DB2Real370Value;
    /// <summary>
    /// LOB holders. For stream tags they stay null until first access, when DB2ClobValue,
    /// DB2BlobValue or DB2XmlValue builds them over the command's column.
    /// </summary>
    DB2Clob m_DB2Clob;
    DB2Blob m_DB2Blob;
    DB2Xml m_DB2Xml;

    /// <summary>
    /// Tag that selects which slot holds the value and how MarshalToNative, GetValue and
    /// GetDB2Value treat it.
    /// </summary>
    DWTypes m_dwType;


    /// <summary>
    /// Column ordinal passed to the stream readers when a LOB is materialized.
    /// </summary>
    internal int m_iCol;
    internal short m_testFlag;

    /// <summary>
    /// Connection cached from the parent at construction. Only the DB2TimeStampValue setter
    /// consults it, to choose the extended timestamp tag.
    /// </summary>
    DB2Connection m_connection;

    internal bool IsSetAsDefault()
    {
      return this.m_bDefault;
    }

    /// <summary>
    /// Switching to default also marks the value null and dirty. A second call while already
    /// default changes nothing, so a Dirty flag cleared in between stays cleared.
    /// </summary>
    internal void SetDefault()
    {
      if (m_bDefault == false)
      {
        m_bDefault = true;
        m_bDirty = true;  // so that provider over writes the metadata
        m_bDBNull = true; // so the value is set to null as well
      }
    }

    /// <summary>
    /// Drops the cached LOB objects so that the next DB2ClobValue, DB2BlobValue or DB2XmlValue call
    /// on a stream tag builds a fresh one. For String, Bytes, RowId and XmlBytes tags the stored
    /// value itself is cleared.
    /// </summary>
    internal void DisposeLob()
    {
      m_DB2Clob = null;
      m_DB2Blob = null;
      m_DB2Xml = null;
    }

    /// <summary>
    /// Read from the parent on each access and passed to every LOB object built here.
    /// </summary>
    internal bool CacheData
    {
      get { return m_parent.CacheData; }
    }

    internal DB2Command Command
    {
      get { return m_parent.Command; }
    }

    /// <summary>
    /// True for the three tags whose data is read from the result set on demand rather than held at
    /// fetch time.
    /// </summary>
    internal bool IsStream
    {
      get
      {
        return (m_dwType == DWTypes.CharacterStream ||
                 m_dwType == DWTypes.BinaryStream ||
                 m_dwType == DWTypes.XmlStream);
      }
    }

    /// <summary>
    /// Forces a non-null stream value to be read now. GetDB2Value reaches the lazy builders, and
    /// the result can be discarded because the builder caches it in the LOB field.
    /// </summary>
    internal void MaterializeStream()
    {
      if (m_bDBNull == false)
      {
        if (IsStream == true)
          GetDB2Value();
      }
    }

    internal bool KeepOriginal
    {
      get { return m_bKeepOriginal; }
      set { m_bKeepOriginal = value; }
    }

    /// <summary>
    /// Holds the snapshot made by the last SaveOriginal, or null after InitForResultSet or when
    /// KeepOriginal was off.
    /// </summary>
    internal DB2DataWrapper OriginalValue
    {
      get { return m_originalValue; }
    }

    /// <summary>
    /// Writes the value into the native buffer at paramInfo.pData and sets iDataLength to the
    /// number of bytes written. Fixed-size kinds write straight into the existing buffer, so pData
    /// must already be large enough for them. Variable-length text, wide decimals and non-empty
    /// byte arrays call EnsureAlloc first, which may replace the buffer. FillParamInfo calls this
    /// only for non-null values.
    /// </summary>
    [ResourceExposure(ResourceScope.None)]
    [SecuritySafeCritical]
    internal void MarshalToNative(ref DB2ParamInfo paramInfo)
    {
      unsafe
      {
        switch (m_dwType)
        {
          case DWTypes.Int32:
            {
              *(int*)paramInfo.pData = m_Int32Value;
              paramInfo.iDataLength = sizeof(int);
              break;
            }
          case DWTypes.Int16:
            {
              *(short*)paramInfo.pData = m_Int16Value;
              paramInfo.iDataLength = sizeof(short);
              break;
            }
          // Precision below 30 goes as a 16-byte System.Decimal and overrides cType. Wider values
          // go as their decimal text, which keeps digits beyond the 28 to 29 significant digits a
          // System.Decimal can hold.
          case DWTypes.DB2Decimal:
            if (m_DB2DecimalValue.Precision < 30)
            {
              *(decimal*)paramInfo.pData = (decimal)m_DB2DecimalValue;
              paramInfo.iDataLength = sizeof(decimal);
              paramInfo.cType = 26;
            }
            else
            {
              // Text path: each UTF-16 char is copied, so a value that prints as 32 characters
              // including its sign gives iDataLength 64.
              String decimalString = m_DB2DecimalValue.ToString();
              int cValueLength = decimalString.Length;
              //Ensures memory space of length cValueLength * sizeof(char) is allocated at locator paramInfo.pData.  
              //Overwrites any previously allocated data
              paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, cValueLength * sizeof(char));
              char* dest = (char*)paramInfo.pData;
              fixed (char* chfixed = decimalString)
              {
                for (int i = cValueLength - 1; i >= 0; i--)
                  (dest)[i] = (char)chfixed[i];
              }
              paramInfo.iDataLength = cValueLength * sizeof(char);
            }
            break;
          case DWTypes.DB2DecimalFloat:
            // A null or empty RawValue is traced as an exception, not thrown, and leaves
            // iDataLength at 0.
            byte[] decimalBytes = m_DB2DecimalFloatValue.RawValue;
            int iValueLength = 0;
            if (decimalBytes != null)
              iValueLength = decimalBytes.Length;
            if (iValueLength <= 0)
              ADP.TraceException(new Exception("iValueLength should always be greater than 0. Current value is " + iValueLength));
            byte* decimalFloatDestination = (byte*)paramInfo.pData;
            fixed (byte* byteValue = decimalBytes)
            {
              // The bytes land in reverse order. With four bytes, i=3 takes source byte 0 and i=0
              // takes source byte 3, so raw [a, b, c, d] is written as [d, c, b, a].
              for (int i = iValueLength - 1; i >= 0; i--)
                decimalFloatDestination[i] = byteValue[iValueLength - 1 - i];
            }
            paramInfo.iDataLength = iValueLength;
            break;
          case DWTypes.Int64:
            {
              *(long*)paramInfo.pData = m_Int64Value;
              paramInfo.iDataLength = sizeof(long);
              break;
            }
          case DWTypes.Double:
            {
              *(double*)paramInfo.pData = m_DoubleValue;
              paramInfo.iDataLength = sizeof(double);
              break;
            }
          // Sent as an ordinary double with cType overridden, after converting through the
          // DB2Real370 to double cast.
          case DWTypes.DB2Real370:
            {
              //Assignment for union fields is somehow not working, hence casting it to double and then assigning
              *(double*)paramInfo.pData = (double)m_DB2Real370Value;
              paramInfo.iDataLength = sizeof(double);
              paramInfo.cType = 15;
              break;
            }
          // A float is four bytes and written as is, with no cType change.
          case DWTypes.Single:
            {
              *(float*)paramInfo.pData = m_SingleValue;
              paramInfo.iDataLength = sizeof(float);
              break;
            }
          // Date: three shorts holding year, month and day, 6 bytes in all. Hour and smaller
          // fields of the stored timestamp are not written.
          case DWTypes.DateTime:
            {
              DateTime tmp = (DateTime)m_DB2TimeStampValue;
              short* dest = (short*)paramInfo.pData;
              *dest = (short)tmp.Year;
              *(dest + 1) = (short)tmp.Month;
              *(dest + 2) = (short)tmp.Day;
              paramInfo.iDataLength = 6;
              break;
            }
          // Layout is six shorts (year through second) in bytes 0 to 11, then a uint fraction at
          // byte 12, 16 bytes in all. diff is the ticks past the whole second, and a tick is 100
          // ns, so diff * 100 is nanoseconds: 0.25 s is 2,500,000 ticks and gives a fraction of
          // 250,000,000.
          case DWTypes.DB2TimeStamp:
            {
              DateTime tmp = (DateTime)m_DB2TimeStampValue;
              // Rebuilding the DateTime without its sub-second part lets the subtraction isolate
              // the fraction.
              DateTime newDate = new DateTime(tmp.Year, tmp.Month, tmp.Day, tmp.Hour, tmp.Minute, tmp.Second);
              long diff = tmp.Ticks - newDate.Ticks;
              short* destTs = (short*)paramInfo.pData;
              uint* fractionPtr = (uint*)(destTs + 6);
              *destTs = (short)tmp.Year;
              *(destTs + 1) = (short)tmp.Month;
              *(destTs + 2) = (short)tmp.Day;
              *(destTs + 3) = (short)tmp.Hour;
              *(destTs + 4) = (short)tmp.Minute;
              *(destTs + 5) = (short)tmp.Second;
              *(fractionPtr) = (uint)(diff * 100);
              paramInfo.iDataLength = 16;
              break;
            }
          // Extended layout is six shorts, then two uints at bytes 12 and 16, 20 bytes in all. The
          // fraction comes from the Fraction digit string, not from DateTime ticks, so up to
          // twelve digits are carried past the 100 ns resolution of DateTime.
          case DWTypes.DB2TimeStampExt:
            {
              bool is24hrTime = m_DB2TimeStampValue.Is24hrFormat;
              DateTime tmp = m_DB2TimeStampValue.InternalDateTime;
              short* destTsExt = (short*)paramInfo.pData;
              uint* fractionPtrExt = (uint*)(destTsExt + 6);
              //!!! Please refer to http://en.wikipedia.org/wiki/Microseconds before changing the logic involving double.Parse for computations 
              if (m_DB2TimeStampValue.Precision < 7)
              {
                uint fraction = uint.Parse(m_DB2TimeStampValue.Fraction) * 1000;
                if (m_DB2TimeStampValue.Precision < 6)
                  fraction = (uint)((fraction * Math.Pow(10, 6 - m_DB2TimeStampValue.Precision)));
                *fractionPtrExt = fraction;
                *(fractionPtrExt + 1) = 0;
              }
              else
              {
                *fractionPtrExt = uint.Parse(m_DB2TimeStampValue.Fraction.Substring(0, 6)) * 1000;
                // Seven to twelve digits: the first six fill the first uint as above, and the
                // rest, times 1000 and scaled by 10^(12 - precision), fill the second. Precision 9
                // with "123456789" gives 123,456,000 and 789 * 1000 * 1000 = 789,000,000.
                // Precision 12 with "123456789012" gives 123,456,000 and 789,012,000.
                uint f2 = uint.Parse(m_DB2TimeStampValue.Fraction.Substring(6, m_DB2TimeStampValue.Precision - 6)) * 1000;
                if (m_DB2TimeStampValue.Precision < 12)
                  f2 = (uint)((f2 * Math.Pow(10, 12 - m_DB2TimeStampValue.Precision)));
                *(fractionPtrExt + 1) = f2;
              }
              *destTsExt = (short)tmp.Year;
              *(destTsExt + 1) = (short)tmp.Month;
              *(destTsExt + 2) = (short)tmp.Day;
              *(destTsExt + 3) = (short)tmp.Hour;
              *(destTsExt + 4) = (short)tmp.Minute;
              *(destTsExt + 5) = (short)tmp.Second;

              // A DateTime hour tops out at 23, so a 24:00:00 timestamp is flagged separately. Its
              // hour is overwritten with 24 and both fraction words are zeroed. This runs after
              // the fields are written so it takes precedence.
              if (is24hrTime == true)
              {
                *(destTsExt + 3) = (short)24;
                //reset succeeding values
                *(fractionPtrExt) = (uint)0;
                *(fractionPtrExt + 1) = (uint)0;
              }
              paramInfo.iDataLength = 20;
              break;
            }

          // Time: hours, minutes and seconds as three shorts. These are TimeSpan components, so
          // whole days and sub-second parts are not sent; 26 hours writes hour 2.
          case DWTypes.TimeSpan:
            {
              TimeSpan tmp = m_TimeSpanValue;
              short* dest = (short*)paramInfo.pData;
              *dest = (short)tmp.Hours;
              *(dest + 1) = (short)tmp.Minutes;
              *(dest + 2) = (short)tmp.Seconds;
              paramInfo.iDataLength = 6;
              break;
            }
          case DWTypes.String:
          case DWTypes.CharacterStream:
            {
              // Both tags read m_DB2Clob.Value, so for CharacterStream the clob must already be
              // built. A one-char string goes into the existing buffer without EnsureAlloc; every
              // other length, empty included, goes through EnsureAlloc. Lengths are in bytes, so
              // "abc" gives 6.
              String tmp = m_DB2Clob.Value;
              if (tmp.Length == 1)
              {
                char* dest = (char*)paramInfo.pData;
                *dest = tmp[0];
                paramInfo.iDataLength = sizeof(char);
              }
              else
              {
                int cValueLength = tmp.Length;
                //Ensures memory space of length cValueLength * sizeof(char) is allocated at locator paramInfo.pData.  
                //Overwrites any previously allocated data
                paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, cValueLength * sizeof(char));
                char* dest = (char*)paramInfo.pData;
                fixed (char* chfixed = tmp)              // pinning the string inside fixed block
                {
                  for (int i = cValueLength - 1; i >= 0; i--)
                    (dest)[i] = chfixed[i];
                }
                paramInfo.iDataLength = cValueLength * sizeof(char);
              }
              break;
            }
          case DWTypes.Bytes:
          case DWTypes.RowId:
          case DWTypes.BinaryStream:
          case DWTypes.XmlBytes:
          case DWTypes.XmlStream:
            {
              // XML tags read m_DB2Xml and the rest read m_DB2Blob, via InternalBytes, so stream
              // tags need their object built beforehand. An empty array skips allocation and
              // reports length 0.
              byte[] tmp = m_dwType == DWTypes.XmlBytes || m_dwType == DWTypes.XmlStream ? m_DB2Xml.InternalBytes : m_DB2Blob.InternalBytes;
              int cValueLength = tmp.Length;
              if (cValueLength > 0)
              {
                paramInfo.EnsureAlloc(DB2ConnPool._hEnvMemPool, cValueLength);
                byte* dest = (byte*)paramInfo.pData;
                fixed (byte* b = tmp)
                {
                  for (int i = cValueLength - 1; i >= 0; i--)
                    (dest)[i] = b[i];
                }
              }
              paramInfo.iDataLength = cValueLength;
              break;
            }
          // Tags with no case here, such as DateTimeOffset and DB2TimeStampOffset, are only
          // traced; iDataLength is left as it was.
          default:
            ADP.TraceException(new Exception("DB2DataWarapper.MarshalToNative encountered an unexpected DWTypes: " + m_dwType.ToString()));
            break;
        }
      }
    }



    /// <summary>
    /// Stores the column ordinal and caches the parent's m_typeConn. parent must be non-null
    /// because it is dereferenced here. Trace probe 226 records iCol.
    /// </summary>
    internal DB2DataWrapper(DB2DataWrapperCollection parent,
                            int iCol)
    {
      pdFncEntry1(226, PD_TYPE_SINT, 0, iCol);
      m_parent = parent;
      m_iCol = iCol;
      m_connection = m_parent.m_typeConn;
      pdFncExit(226);
    }

    /// <summary>
    /// Setting through this property also clears Default and sets Dirty. DBNullValue below changes
    /// only the null flag and leaves those two flags untouched.
    /// </summary>
    internal bool DBNull
    {
      get { return m_bDBNull; }
      set
      {
        m_bDBNull = value;
        m_bDefault = false;
        m_bDirty = true;
      }
    }

    internal bool DBNullValue
    {
      set { m_bDBNull = value; }
    }

    internal bool Dirty
    {
      get { return m_bDirty; }
      set { m_bDirty = value; }
    }

    internal bool IsXml
    {
      get
      {
        if (m_dwType == DWTypes.XmlBytes ||
            m_dwType == DWTypes.XmlStream)
          return true;
        else
          return false;
      }
    }

    // Simple Type Properties
    internal short Int16Value
    {
      // Simple getters need an exact tag and a non-null value, and throw InvalidCast otherwise.
      // The setters retag, store and clear null but leave Dirty and Default alone, unlike the
      // Set...ValueChecked methods.
      get
      {
        if ((m_dwType != DWTypes.Int16) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_Int16Value;
      }
      set
      {
        m_dwType = DWTypes.Int16;
        m_Int16Value = value;
        m_bDBNull = false;
      }
    }

    internal int Int32Value
    {
      get
      {
        if (m_dwType != DWTypes.Int32 || m_bDBNull)
          throw ADP.InvalidCast();

        return m_Int32Value;
      }
      set
      {
        m_dwType = DWTypes.Int32;
        m_Int32Value = value;
        m_bDBNull = false;
      }
    }

    internal long Int64Value
    {
      get
      {
        if (m_dwType != DWTypes.Int64 || m_bDBNull)
          throw ADP.InvalidCast();

        return m_Int64Value;
      }
      set
      {
        m_dwType = DWTypes.Int64;
        m_Int64Value = value;
        m_bDBNull = false;
      }
    }

    internal float SingleValue
    {
      get
      {
        if ((m_dwType != DWTypes.Single) || m_bDBNull)
          throw ADP.InvalidCast();
        if (m_dwType == DWTypes.Single)
          return m_SingleValue;
        else
          return (float)(Double)(DB2Real370)m_DB2Real370Value;
      }
      set
      {
        m_dwType = DWTypes.Single;
        m_SingleValue = value;
        m_bDBNull = false;
      }
    }

    internal double DoubleValue
    {
      get
      {
        // Accepts Double, DB2Real370 and DB2DecimalFloat tags and converts the latter two to
        // double.
        if (((m_dwType != DWTypes.Double) && (m_dwType != DWTypes.DB2Real370) && (m_dwType != DWTypes.DB2DecimalFloat)) || m_bDBNull)
          throw ADP.InvalidCast();

        if (m_dwType == DWTypes.Double)
          return m_DoubleValue;
        else if (m_dwType == DWTypes.DB2Real370)
          return m_DB2Real370Value.Value;
        else
          return (double)(DB2DecimalFloat)m_DB2DecimalFloatValue;
      }
      set
      {
        // While tagged DB2Real370, the double is stored through that setter as a DB2Real370 and
        // the tag is kept. Any other tag is replaced by Double.
        if (m_dwType == DWTypes.DB2Real370)
        {
          DB2Real370Value = (DB2Real370)value;
          return;
        }
        m_dwType = DWTypes.Double;
        m_DoubleValue = value;
        m_bDBNull = false;
      }
    }

    internal DB2Real370 DB2Real370Value
    {
      get
      {
        if ((m_dwType != DWTypes.DB2Real370) || m_bDBNull)
          throw ADP.InvalidCast();

        return m_DB2Real370Value;
      }
      set
      {
        m_dwType = DWTypes.DB2Real370;
        m_DB2Real370Value = value;
        m_bDBNull = false;
      }
    }

    internal DateTime DateTimeValue
    {
      get
      {
        if ((m_dwType != DWTypes.DateTime) && (m_dwType != DWTypes.DB2TimeStamp) && (m_dwType != DWTypes.DB2TimeStampExt) && (m_dwType != DWTypes.TimeSpan) || m_bDBNull)
          throw ADP.InvalidCast();

        // A TimeSpan is turned into a timestamp in year 1200, month 1, day 1 with its hours,
        // minutes and seconds. It is stored into m_DB2TimeStampValue as a side effect, replacing
        // what that slot held.
        if (m_dwType == DWTypes.TimeSpan)
        {
          m_DB2TimeStampValue = new DB2TimeStamp(1200, 1, 1, m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
        }
        //implicit conversion below
        return (DateTime)m_DB2TimeStampValue;
      }
    }

    internal DateTimeOffset DateTimeOffsetValue
    {
      get
      {
        // Both offset tags read the same offset slot.
        if ((m_dwType != DWTypes.DateTimeOffset) && (m_dwType != DWTypes.DB2TimeStampOffset) || m_bDBNull)
          throw ADP.InvalidCast();

        //implicit conversion below
        return (DateTimeOffset)m_DB2TimeStampOffsetValue;
      }
    }

    internal TimeSpan TimeSpanValue
    {
      get
      {
        if ((m_dwType != DWTypes.TimeSpan) || m_bDBNull)
          throw ADP.InvalidCast();
        return m_TimeSpanValue;
      }
      set
      {
        m_dwType = DWTypes.TimeSpan;
        m_TimeSpanValue = value;
        m_bDBNull = false;
      }
    }

    /// <summary>
    /// The exact text "GetDB2String" in calledFrom picks the DB2 provider type's ToString
    /// (DB2DateTime, DB2Time, or the timestamp's own); any other text picks the CLR or plain string
    /// form. A null value or an unlisted tag throws InvalidCast rather than returning null. Numbers
    /// use ToString with the current culture.
    /// </summary>
    internal string GetStringValue(string calledFrom)
    {
      string sVal = null;

      if (!(m_bDBNull))
      {
        if (m_dwType == DWTypes.String)
          sVal = m_DB2Clob.Value;
        else if (m_dwType == DWTypes.CharacterStream)
          sVal = DB2ClobValue().Value;
        else if (m_dwType == DWTypes.Int16)
          sVal = m_Int16Value.ToString();
        else if (m_dwType == DWTypes.Int32)
          sVal = m_Int32Value.ToString();
        else if (m_dwType == DWTypes.Int64)
          sVal = m_Int64Value.ToString();
        else if (m_dwType == DWTypes.Single)
          sVal = m_SingleValue.ToString();
        else if (m_dwType == DWTypes.Double)
          sVal = m_DoubleValue.ToString();
        else if (m_dwType == DWTypes.DateTime)
        {
          // DateTime on an IDS server is formatted as DB2DateTime or as the CLR DateTime. On other
          // servers the timestamp's own ToString is used whatever calledFrom says.
          if (Command.Connection.eServerType == DB2ServerTypes.DB2_IDS)
          {
            if (calledFrom == "GetDB2String")
              sVal = ((DB2DateTime)m_DB2TimeStampValue).ToString();
            else
              sVal = m_DB2TimeStampValue.Value.ToString();
          }
          else
            sVal = m_DB2TimeStampValue.ToString();
        }
        else if (m_dwType == DWTypes.DB2TimeStamp || m_dwType == DWTypes.DB2TimeStampExt)
        {
          if (calledFrom == "GetDB2String")
            sVal = m_DB2TimeStampValue.ToString();
          else
            sVal = m_DB2TimeStampValue.DB2TimeStamp_GetStringValue;
        }
        else if (m_dwType == DWTypes.DB2TimeStampOffset)
        {
          if (calledFrom == "GetDB2String")
            sVal = m_DB2TimeStampOffsetValue.ToString();
          else
            sVal = m_DB2TimeStampOffsetValue.DB2TimeStampOffset_GetStringValue;
        }
        else if (m_dwType == DWTypes.TimeSpan)
        {
          // TimeSpan 1:02:03 prints through DB2Time for "GetDB2String" and as "01:02:03"
          // otherwise.
          if (calledFrom == "GetDB2String")
            sVal = new DB2Time(m_TimeSpanValue).ToString();
          else
            sVal = m_TimeSpanValue.ToString();
        }
        else if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId)
          sVal = m_DB2Blob.ToString();
        else if (m_dwType == DWTypes.BinaryStream)
          sVal = DB2BlobValue().ToString();
        else if (m_dwType == DWTypes.XmlBytes || m_dwType == DWTypes.XmlStream)
          sVal = DB2XmlValue().GetString();
        else if (m_dwType == DWTypes.DB2Decimal)
          sVal = m_DB2DecimalValue.ToString();
        else if (m_dwType == DWTypes.DB2DecimalFloat)
          sVal = m_DB2DecimalFloatValue.ToString();
        else if (m_dwType == DWTypes.DB2Real370)
          sVal = m_DB2Real370Value.ToString();
        else
          throw ADP.InvalidCast();
      }
      else
          throw ADP.InvalidCast();

      return sVal;
    }

    internal string StringValue
    {
      set
      {
        m_dwType = DWTypes.String;
        // Retags to String with a new clob built with true. LobStringValue below passes CacheData
        // instead.
        m_DB2Clob = new DB2Clob(value, true);
        m_bDBNull = false;
      }
    }
    /// <summary>
    /// Unlike StringValue it does not retag, so the caller must already have set the tag this clob
    /// belongs to.
    /// </summary>
    internal string LobStringValue
    {
      set
      {
        m_DB2Clob = new DB2Clob(value, CacheData);
        m_bDBNull = false;
      }
    }

    /// <summary>
    /// Returns a char only when a non-null String or CharacterStream value has exactly one
    /// character. Any other length, a null value or any other tag throws InvalidCast.
    /// </summary>
    internal char GetCharValue()
    {
      if (!m_bDBNull)
      {
        string sVal = null;

        if (m_dwType == DWTypes.String)
          sVal = m_DB2Clob.Value;
        else if (m_dwType == DWTypes.CharacterStream)
          sVal = DB2ClobValue().Value;

        if ((sVal != null) && (sVal.Length == 1))
          return sVal[0];

      }
      throw ADP.InvalidCast();
    }

    /// <summary>
    /// Bytes and RowId return the blob's InternalBytes, and BinaryStream materializes the blob
    /// before returning Value. Null values and other tags throw InvalidCast.
    /// </summary>
    internal byte[] GetBytesValue()
    {
      if (!m_bDBNull)
      {
        if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId)
          return m_DB2Blob.InternalBytes;
        else if (m_dwType == DWTypes.BinaryStream)
          return DB2BlobValue().Value;
      }
      throw ADP.InvalidCast();
    }

    /// <summary>
    /// Retags to Bytes and attaches the array with true. LobBytesValue below passes CacheData and
    /// keeps the current tag.
    /// </summary>
    internal byte[] BytesValue
    {
      set
      {
        m_dwType = DWTypes.Bytes;
        m_DB2Blob = new DB2Blob();
        m_DB2Blob.Attach(value, true);
        m_bDBNull = false;
      }
    }

    internal byte[] LobBytesValue
    {
      set
      {
        m_DB2Blob = new DB2Blob();
        m_DB2Blob.Attach(value, CacheData);
        m_bDBNull = false;
      }
    }

    /// <summary>
    /// Retags to XmlBytes. The DB2Xml starts empty and is then attached to the array with
    /// CacheData.
    /// </summary>
    internal byte[] XmlBytesValue
    {
      set
      {
        m_dwType = DWTypes.XmlBytes;
        m_DB2Xml = new DB2Xml((byte[])null);
        m_DB2Xml.Attach(value, CacheData);
        m_bDBNull = false;
      }
    }

    /// <summary>
    /// Only the tag and null flag change; the given length is not kept. The data is read later by
    /// DB2ClobValue.
    /// </summary>
    internal int CharacterStreamLength
    {
      set
      {
        m_dwType = DWTypes.CharacterStream;
        m_bDBNull = false;
      }
    }

    internal int BinaryStreamLength
    {
      set
      {
        m_dwType = DWTypes.BinaryStream;
        m_bDBNull = false;
      }
    }

    /// <summary>
    /// Unlike the two setters above, this one keeps the length in m_XmlStreamLength.
    /// </summary>
    internal int XmlStreamLength
    {
      set
      {
        m_dwType = DWTypes.XmlStream;
        m_XmlStreamLength = value;
        m_bDBNull = false;
      }
    }

    // complex value getter, setter operations are all wrapped phrase datatypes
    internal DB2Decimal DB2DecimalValue
    {
      get
      {
        if (((m_dwType != DWTypes.DB2Decimal) && (m_dwType != DWTypes.DB2DecimalFloat))
            || m_bDBNull)
          throw ADP.InvalidCast();

        // A DB2DecimalFloat tag is converted through its Value to DB2Decimal.
        if (m_dwType == DWTypes.DB2Decimal)
          return m_DB2DecimalValue;
        else
          return (DB2Decimal)m_DB2DecimalFloatValue.Value;
      }
      set
      {
        m_dwType = DWTypes.DB2Decimal;
        m_DB2DecimalValue = value;
        // A DB2Decimal that reports IsNull sets the null flag, so a null value needs no separate
        // DBNull call.
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2DecimalFloat DB2DecimalFloatValue
    {
      get
      {
        if (m_dwType != DWTypes.DB2DecimalFloat)
          throw ADP.InvalidCast();

        return m_DB2DecimalFloatValue;
      }
      set
      {
        m_dwType = DWTypes.DB2DecimalFloat;
        m_DB2DecimalFloatValue = value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2Date DB2DateValue
    {
      get
      {
        // Only for DateTime tags; builds a DB2Date from the stored timestamp's Value.
        if ((m_dwType != DWTypes.DateTime) || m_bDBNull)
          throw ADP.InvalidCast();

        return new DB2Date(m_DB2TimeStampValue.Value);
      }
    }

    internal DB2TimeStamp DB2TimeStampValue
    {

      set
      {
        // Picks DB2TimeStampExt when the connection reports VARIABLE_LEN_TIMESTAMP support,
        // otherwise DB2TimeStamp. Without a parent, command or connection it falls back to
        // DB2TimeStamp. The tag decides whether MarshalToNative writes the 20-byte or the 16-byte
        // layout.
        if (m_parent != null && m_parent.Command != null && m_connection != null && m_connection.ServerSupports(DB2ServerFeatures.VARIABLE_LEN_TIMESTAMP))
          m_dwType = DWTypes.DB2TimeStampExt;
        else
          m_dwType = DWTypes.DB2TimeStamp;

        m_DB2TimeStampValue = value;
        m_bDBNull = value.IsNull;
      }

      get
      {

        if ((m_dwType != DWTypes.DB2TimeStamp) && (m_dwType != DWTypes.DB2TimeStampExt) && (m_dwType != DWTypes.DB2TimeStampOffset) || m_bDBNull)
          throw ADP.InvalidCast();
        if (m_dwType == DWTypes.TimeSpan)
        {
          if (m_DB2TimeStampValue.IsNull)
            m_DB2TimeStampValue = new DB2TimeStamp(1200, 1, 1, m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
        }
        else if (m_dwType == DWTypes.DB2TimeStampOffset)
        {
          return m_DB2TimeStampOffsetValue.IntenalDB2TimeStamp;
        }
        return m_DB2TimeStampValue;
      }
    }

    internal DB2DateTime DB2DateTimeValue
    {
      get
      {
        // Valid only on IDS servers; NotSupported is thrown before any tag check. A TimeSpan is
        // rebased to year 1200, month 1, day 1 only when the slot still holds a null timestamp.
        if (this.Command.Connection.eServerType != DB2ServerTypes.DB2_IDS)
          throw ADP.NotSupported();
        if ((m_dwType != DWTypes.DB2TimeStamp) && (m_dwType != DWTypes.DateTime) && (m_dwType != DWTypes.TimeSpan) || m_bDBNull)
          throw ADP.InvalidCast();
        if (m_dwType == DWTypes.TimeSpan)
        {
          if (m_DB2TimeStampValue.IsNull)
            m_DB2TimeStampValue = new DB2TimeStamp(1200, 1, 1, m_TimeSpanValue.Hours, m_TimeSpanValue.Minutes, m_TimeSpanValue.Seconds, 0);
        }

        return (DB2DateTime)m_DB2TimeStampValue;
      }
      set
      {
        if (this.Command.Connection.eServerType != DB2ServerTypes.DB2_IDS)
          throw ADP.NotSupported();
        // Stores through a cast to DB2TimeStamp and tags DB2TimeStamp, never the extended tag.
        m_dwType = DWTypes.DB2TimeStamp;
        m_DB2TimeStampValue = (DB2TimeStamp)value;
        m_bDBNull = value.IsNull;
      }
    }

    internal DB2TimeStampOffset DB2TimeStampOffsetValue
    {
      get
      {
        if (m_dwType != DWTypes.DB2TimeStampOffset || m_bDBNull)
          throw ADP.InvalidCast();

        return m_DB2TimeStampOffsetValue;
      }
      set
      {
        m_dwType = DWTypes.DB2TimeStampOffset;
        m_DB2TimeStampOffsetValue = value;
        m_bDBNull = value.IsNull;
      }
    }

    /// <summary>
    /// Lazy builder. For a non-null BinaryStream with no cached blob, it wraps a DB2BinaryStream
    /// over column m_iCol of the command and caches it, so later calls return the same object until
    /// DisposeLob. Null stream, Bytes or RowId values become DB2Blob.Null. Other tags throw
    /// InvalidCast.
    /// </summary>
    internal DB2Blob DB2BlobValue()
    {
      if (m_dwType == DWTypes.BinaryStream)
      {
        if (m_DB2Blob == null)
        {
          if (!(m_bDBNull))
          {
            m_DB2Blob = new DB2Blob(new DB2BinaryStream(m_iCol, Command), CacheData);
          }
          else
            m_DB2Blob = DB2Blob.Null;
        }
      }
      else if (m_dwType == DWTypes.Bytes || m_dwType == DWTypes.RowId)
      {
        if (m_bDBNull)
          m_DB2Blob = DB2Blob.Null;
      }
      else
        throw ADP.InvalidCast();

      return m_DB2Blob;
    }

    /// <summary>
    /// Same pattern as DB2BlobValue, using DB2CharacterStream for CharacterStream and DB2Clob.Null
    /// for null String values.
    /// </summary>
    internal DB2Clob DB2ClobValue()
    {
      if (m_dwType == DWTypes.CharacterStream)
      {
        if (m_DB2Clob == null)
        {
          if (!(m_bDBNull))
            m_DB2Clob = new DB2Clob(new DB2CharacterStream(m_iCol, Command), CacheData);
          else
            m_DB2Clob = DB2Clob.Null;
        }
      }
      else if (m_dwType == DWTypes.String)
      {
        if (m_bDBNull)
          m_DB2Clob = DB2Clob.Null;
      }
      else
        throw ADP.InvalidCast();

      return m_DB2Clob;
    }

    internal DB2Xml DB2XmlValue()
    {
      if (m_dwType == DWTypes.XmlStream)
      {
        if (m_DB2Xml == null)
        {
          if (!(m_bDBNull))
          {
            // The command's _bRetrieveXmlInBinaryFormat flag chooses which of the two type codes
            // the binary stream reader gets. Either way the result is cached in m_DB2Xml.
            if (Command._bRetrieveXmlInBinaryFormat == true)
              m_DB2Xml = new DB2Xml(new DB2BinaryStream(m_iCol, 131, Command), CacheData);
            else
              m_DB2Xml = new DB2Xml(new DB2BinaryStream(m_iCol, 114, Command), CacheData);
          }
          else
            m_DB2Xml = DB2Xml.Null;
        }
      }
      else if (m_dwType == DWTypes.XmlBytes)
      {
        if (m_bDBNull)
          m_DB2Xml = DB2Xml.Null;
      }
      else
        throw ADP.InvalidCast();

      return m_DB2Xml;
    }

    // Type discriminators, for name based getters.
    internal DWTypes DWType
    {
      get { return m_dwType; }
      // Setting the tag directly leaves every value slot untouched. SetValue and the checked
      // setters rely on the tag being set first.
      set { m_dwType = value; }
    }

    internal object GetValue()
    {
      // Returns the CLR form: DBNull.Value for null, boxed numbers, DateTime, DateTimeOffset or
      // TimeSpan, a string for text and XML, and a byte array for binary. DB2Decimal uses
      // ValueApproximate. Stream tags are materialized first. Unknown tags throw InvalidCast. The
      // entry probe records the tag and CacheData, and the exit probe runs in finally even when a
      // cast throws.
      pdFncEntry2(774,
                  PD_TYPE_SINT, 0, (int)m_dwType,
                  PD_TYPE_BOOL, 0, CacheData);

      try
      {
        if (m_bDBNull)
          return System.DBNull.Value;

        switch (m_dwType)
        {
          case DWTypes.Int16:
            return (short)m_Int16Value;
          case DWTypes.Int32:
            return (int)m_Int32Value;
          case DWTypes.Int64:
            return (long)m_Int64Value;
          case DWTypes.Double:
            return (double)m_DoubleValue;
          case DWTypes.DB2Real370:
            return (double)(DB2Real370)(m_DB2Real370Value);
          case DWTypes.Single:
            return (float)m_SingleValue;
          case DWTypes.DB2Decimal:
            return m_DB2DecimalValue.ValueApproximate;
          case DWTypes.DB2DecimalFloat:
            return m_DB2DecimalFloatValue.Value;
          case DWTypes.DateTime:
            //implicit conversion below
            return (DateTime)m_DB2TimeStampValue;
          case DWTypes.DB2TimeStamp:
          case DWTypes.DB2TimeStampExt:
            return (DateTime)m_DB2TimeStampValue;
          case DWTypes.DB2TimeStampOffset:
            return (DateTimeOffset)m_DB2TimeStampOffsetValue;
          case DWTypes.TimeSpan:
            return (TimeSpan)m_TimeSpanValue;
          case DWTypes.String:
            return m_DB2Clob.Value;
          case DWTypes.Bytes:
          case DWTypes.RowId:
            return m_DB2Blob.Value;
          case DWTypes.CharacterStream:
            // Called for its side effect of building m_DB2Clob before the field is read.
            DB2ClobValue();
            return m_DB2Clob.Value;
          case DWTypes.BinaryStream:
            DB2BlobValue();
            return m_DB2Blob.Value;
          case DWTypes.XmlBytes:
            return m_DB2Xml.GetString();
          case DWTypes.XmlStream:
            return DB2XmlValue().GetString();
          default:
            throw ADP.InvalidCast();
        }
      }
      finally
      {
        pdFncExit(774);
      }
    }

    internal object GetDB2Value()
    {
      // Returns the DB2 provider type, or that type's Null for null values, with the null check
      // inside each case. Unlike GetValue, an unlisted tag such as DateTimeOffset returns null
      // instead of throwing.
      pdFncEntry(1106);
      try
      {
        switch (m_dwType)
        {
          case DWTypes.Int16:
            if (!(m_bDBNull))
              return new DB2Int16(m_Int16Value);
            else
              return DB2Int16.Null;
          case DWTypes.Int32:
            if (!(m_bDBNull))
              return new DB2Int32(m_Int32Value);
            else
              return DB2Int32.Null;
          case DWTypes.Int64:
            if (!(m_bDBNull))
              return new DB2Int64(m_Int64Value);
            else
              return DB2Int64.Null;
          case DWTypes.Double:
            if (!(m_bDBNull))
              return new DB2Double(m_DoubleValue);
            else
              return DB2Double.Null;
          case DWTypes.DB2Real370:
            if (!(m_bDBNull))
              return (DB2Real370)m_DB2Real370Value;
            else
              return DB2Real370.Null;
          case DWTypes.Single:
            if (!(m_bDBNull))
              return new DB2Real(m_SingleValue);
            else
              return DB2Real.Null;
          case DWTypes.DB2Decimal:
            if (!(m_bDBNull))
              return (DB2Decimal)m_DB2DecimalValue;
            else
              return DB2Decimal.Null;
          case DWTypes.DB2DecimalFloat:
            if (!(m_bDBNull))
              return (DB2DecimalFloat)m_DB2DecimalFloatValue;
            else
              return DB2DecimalFloat.Null;
          // DateTime tags come back as a DB2Date built from the timestamp's Value.
          case DWTypes.DateTime:
            if (!(m_bDBNull))
              return new DB2Date(m_DB2TimeStampValue.Value);
            else
              return DB2Date.Null;
          case DWTypes.DB2TimeStamp:
          case DWTypes.DB2TimeStampExt:
            if (!(m_bDBNull))
              return m_DB2TimeStampValue;
            else
              return DB2TimeStamp.Null;
          case DWTypes.DB2TimeStampOffset:
            if (!(m_bDBNull))
              return m_DB2TimeStampOffsetValue;
            else
              return DB2TimeStampOffset.Null;
          case DWTypes.TimeSpan:
            if (!(m_bDBNull))
              return new DB2Time(m_TimeSpanValue);
            else
              return DB2Time.Null;
          case DWTypes.Bytes:
            if (!(m_bDBNull))
              return m_DB2Blob.ToDB2Binary();
            else
              return DB2Binary.Null;
          case DWTypes.RowId:
            if (!(m_bDBNull))
              return m_DB2Blob.ToDB2RowId();
            else
              return DB2RowId.Null;
          case DWTypes.String:
            if (!(m_bDBNull))
              return new DB2String(m_DB2Clob.Value);
            else
              return DB2String.Null;
          case DWTypes.XmlBytes:
            if (!(m_bDBNull))
              return m_DB2Xml;
            else
              return DB2Xml.Null;
          case DWTypes.XmlStream:
            if (!(m_bDBNull))
              return DB2XmlValue();
            else
              return DB2Xml.Null;
          case DWTypes.CharacterStream:
            if (!(m_bDBNull))
              return DB2ClobValue();
            else
              return DB2Clob.Null;
          case DWTypes.BinaryStream:
            if (!(m_bDBNull))
              return DB2BlobValue();
            else
              return DB2Blob.Null;

          default:
            return null;
        }
      }
      finally
      {
        pdFncExit(1106);
      }
    }

    /// <summary>
    /// Assigns a value of any type to the current tag; the tag must already be set and is never
    /// changed here. null, DBNull and any INullable that reports IsNull only set the null flag and
    /// leave the old slot content. Otherwise the runtime type must equal one listed type exactly
    /// (GetType() ==), so an int for an Int16 tag throws InvalidCast. Success clears Default and
    /// sets Dirty.
    /// </summary>
    internal void SetValue(object inValue)
    {
      pdFncEntry1(776, PD_TYPE_SINT, 0, (int)m_dwType);

      try
      {
        bool isNullable = (inValue is INullable);
        if (inValue == null ||
            (isNullable && ((INullable)inValue).IsNull) ||
            (inValue is DBNull))
          m_bDBNull = true;
        else
        {
          m_bDBNull = false;
          switch (m_dwType)
          {
            case DWTypes.Int16:
              if (inValue.GetType() == typeof(DB2Int16))
                m_Int16Value = (short)(DB2Int16)inValue;
              else if (inValue.GetType() == typeof(Int16))
                m_Int16Value = (short)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.Int32:
              if (inValue.GetType() == typeof(DB2Int32))
                m_Int32Value = (int)(DB2Int32)inValue;
              else if (inValue.GetType() == typeof(Int32))
                m_Int32Value = (int)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;


            case DWTypes.Double:
              if (inValue.GetType() == typeof(DB2Double))
                m_DoubleValue = (double)(DB2Double)inValue;
              else if (inValue.GetType() == typeof(Double))
                m_DoubleValue = (double)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;
            case DWTypes.DB2Real370:
              if (inValue.GetType() == typeof(DB2Real370))
                m_DB2Real370Value = (DB2Real370)inValue;
              else if (inValue.GetType() == typeof(double))
                m_DB2Real370Value = new DB2Real370((double)inValue);
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.Single:
              if (inValue.GetType() == typeof(DB2Real))
                m_SingleValue = (float)(DB2Real)inValue;
              else if (inValue.GetType() == typeof(Single))
                m_SingleValue = (float)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.DB2Decimal:
              if (inValue.GetType() == typeof(DB2Decimal))
                m_DB2DecimalValue = (DB2Decimal)inValue;
              else if (inValue.GetType() == typeof(Decimal))
                m_DB2DecimalValue = new DB2Decimal((Decimal)inValue);
              else
              {
                throw ADP.InvalidCast();
              }
              break;
            case DWTypes.Int64:
              if (inValue.GetType() == typeof(DB2Int64))
                m_Int64Value = (long)(DB2Int64)inValue;
              else if (inValue.GetType() == typeof(Int64))
                m_Int64Value = (long)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.DateTime:
              // DateTime tags accept DB2Date or DateTime, and both are stored as a full
              // DB2TimeStamp.
              if (inValue.GetType() == typeof(DB2Date))
                m_DB2TimeStampValue = new DB2TimeStamp((DateTime)(DB2Date)inValue);
              else if (inValue.GetType() == typeof(DateTime))
                m_DB2TimeStampValue = new DB2TimeStamp((DateTime)inValue);
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.DB2TimeStamp:
            case DWTypes.DB2TimeStampExt:
              if (inValue.GetType() == typeof(DB2TimeStamp))
                m_DB2TimeStampValue = (DB2TimeStamp)inValue;
              else if (inValue.GetType() == typeof(DateTime))
                m_DB2TimeStampValue = new DB2TimeStamp((DateTime)inValue);
              else if (inValue.GetType() == typeof(DB2DateTime))
              {
                // DB2DateTime is accepted when the command's server is IDS or UNKNOWN, or when
                // there is no command or connection to ask. Other servers throw InvalidCast.
                if (this.Command != null && this.Command.Connection != null && (this.Command.Connection.eServerType == DB2ServerTypes.DB2_IDS || this.Command.Connection.eServerType == DB2ServerTypes.UNKNOWN) ||
                    this.Command == null || this.Command.Connection == null)
                  m_DB2TimeStampValue = (DB2TimeStamp)inValue;
                else
                {
                  throw ADP.InvalidCast();
                }
              }
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.TimeSpan:
              if (inValue.GetType() == typeof(DB2Time))
                m_TimeSpanValue = (TimeSpan)(DB2Time)inValue;
              else if (inValue.GetType() == typeof(TimeSpan))
                m_TimeSpanValue = (TimeSpan)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.String:
            case DWTypes.CharacterStream:
              // Text accepts DB2String, string, char[], a DB2Clob (kept as given) and a single
              // char, which becomes a one-character string.
              if (inValue.GetType() == typeof(DB2String))
                m_DB2Clob = new DB2Clob((DB2String)inValue);
              else if (inValue.GetType() == typeof(String))
                m_DB2Clob = new DB2Clob((string)inValue);
              else if (inValue.GetType() == typeof(Char[]))
                m_DB2Clob = new DB2Clob(new String((char[])inValue));
              else if (inValue.GetType() == typeof(DB2Clob))
                m_DB2Clob = (DB2Clob)inValue;
              else if (inValue.GetType() == typeof(Char))
                m_DB2Clob = new DB2Clob(inValue.ToString());
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.Bytes:
            case DWTypes.BinaryStream:
              // A DB2Blob is kept as given; DB2Binary and byte[] are wrapped in a new blob.
              if (inValue.GetType() == typeof(DB2Binary))
                m_DB2Blob = new DB2Blob((DB2Binary)inValue);
              else if (inValue.GetType() == typeof(Byte[]))
                m_DB2Blob = new DB2Blob((byte[])inValue);
              else if (inValue.GetType() == typeof(DB2Blob))
                m_DB2Blob = (DB2Blob)inValue;
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            case DWTypes.XmlBytes:
            case DWTypes.XmlStream:
              // XML accepts a DB2Xml as given or a byte array; a string throws InvalidCast.
              if (inValue.GetType() == typeof(DB2Xml))
                m_DB2Xml = (DB2Xml)inValue;
              else if (inValue.GetType() == typeof(Byte[]))
                m_DB2Xml = new DB2Xml((byte[])inValue);
              else
              {
                throw ADP.InvalidCast();
              }
              break;

            default:
              // Tags with no case here, such as RowId and the offset tags, throw InvalidOperation
              // for non-null values.
              throw ADP.InvalidOperation("SetValue");
          }
        }
        m_bDefault = false;
        m_bDirty = true;
      }
      finally
      {
        pdFncExit(776);
      }
    }

    //------------------ Complex/Simple Type Setter ChecktedValue -----------------
    internal void SetInt16ValueChecked(short inValue)
    {
      // Checked setters check the tag without changing it, then store, set the null flag, clear
      // Default and set Dirty. A wrong tag throws before anything changes.
      if (m_dwType != DWTypes.Int16)
        throw ADP.InvalidCast();
      m_Int16Value = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Int16ValueChecked(DB2Int16 inValue)
    {
      if (m_dwType != DWTypes.Int16)
        throw ADP.InvalidCast();
      // A null DB2Int16 keeps the previous number in the slot and only sets the null flag. The
      // Int32, Int64, Double, Date and Time variants below do the same.
      if (!inValue.IsNull)
        m_Int16Value = inValue.Value;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // Int32 variants:
    internal void SetInt32ValueChecked(int inValue)
    {
      if (m_dwType != DWTypes.Int32)
        throw ADP.InvalidCast();
      m_Int32Value = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Int32ValueChecked(DB2Int32 inValue)
    {
      if (m_dwType != DWTypes.Int32)
        throw ADP.InvalidCast();
      if (!inValue.IsNull)
        m_Int32Value = inValue.Value;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // DB2Int64 variants:
    internal void SetInt64ValueChecked(Int64 inValue)
    {
      if (m_dwType != DWTypes.Int64)
        throw ADP.InvalidCast();
      m_Int64Value = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Int64ValueChecked(DB2Int64 inValue)
    {
      if (m_dwType != DWTypes.Int64)
        throw ADP.InvalidCast();
      if (!inValue.IsNull)
        m_Int64Value = inValue.Value;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // Decimal variants ... C#-only
    internal void SetDecimalValueChecked(decimal inValue)
    {
      // A decimal goes into whichever of the two decimal tags is current, converted to that type.
      if ((m_dwType != DWTypes.DB2Decimal) && (m_dwType != DWTypes.DB2DecimalFloat))
        throw ADP.InvalidCast();

      switch (m_dwType)
      {
        case DWTypes.DB2Decimal:
          m_DB2DecimalValue = (DB2Decimal)inValue;
          break;
        case DWTypes.DB2DecimalFloat:
          m_DB2DecimalFloatValue = (DB2DecimalFloat)inValue;
          break;
      }
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DecimalValueChecked(DB2Decimal inValue)
    {
      if (m_dwType != DWTypes.DB2Decimal)
        throw ADP.InvalidCast();
      m_DB2DecimalValue = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DecimalFloatValueChecked(DB2DecimalFloat inValue)
    {
      if (m_dwType != DWTypes.DB2DecimalFloat)
        throw ADP.InvalidCast();
      m_DB2DecimalFloatValue = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // Real variants:
    // Single variants:
    internal void SetSingleValueChecked(Single inValue)
    {
      if (m_dwType == DWTypes.Single)
        m_SingleValue = inValue;
      else
      {
        throw ADP.InvalidCast();
      }
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2RealValueChecked(DB2Real inValue)
    {
      if (m_dwType != DWTypes.Single)
        throw ADP.InvalidCast();
      if (inValue.IsNull)
      {
        m_bDBNull = true;
      }
      else
      {
        m_SingleValue = inValue.Value;
        m_bDBNull = false;
      }
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2Real370ValueChecked(DB2Real370 inValue)
    {
      if (m_dwType != DWTypes.DB2Real370)
        throw ADP.InvalidCast();

      m_DB2Real370Value = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // Double variants:
    internal void SetDoubleValueChecked(double inValue)
    {
      // The double is converted to the current tag's type: kept as double, or cast to
      // DB2DecimalFloat or DB2Real370.
      if (m_dwType == DWTypes.Double)
        m_DoubleValue = inValue;
      else if (m_dwType == DWTypes.DB2DecimalFloat)
        m_DB2DecimalFloatValue = (DB2DecimalFloat)inValue;
      else if (m_dwType == DWTypes.DB2Real370)
        m_DB2Real370Value = (DB2Real370)inValue;
      else
      {
        throw ADP.InvalidCast();
      }
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DoubleValueChecked(DB2Double inValue)
    {
      if (m_dwType != DWTypes.Double)
        throw ADP.InvalidCast();
      if (!inValue.IsNull)
        m_DoubleValue = inValue.Value;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // String variants:
    internal void SetStringValueChecked(string inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();
      // The null flag follows the clob built from the string, so it reflects how DB2Clob treats a
      // null string.
      m_DB2Clob = new DB2Clob(inValue);
      m_bDBNull = m_DB2Clob.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2StringValueChecked(DB2String inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();
      m_DB2Clob = new DB2Clob(inValue);
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // Char variants:
    internal void SetCharValueChecked(char inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();
      m_DB2Clob = new DB2Clob(inValue.ToString());
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetCharsValueChecked(char[] inValue)
    {
      if ((m_dwType != DWTypes.String) && (m_dwType != DWTypes.CharacterStream))
        throw ADP.InvalidCast();
      // A null array marks the value as null. The Clob field is set to its Null value then.
      if (inValue != null)
      {
        this.m_DB2Clob = new DB2Clob(new String(inValue));
        m_bDBNull = false;
      }
      else
      {
        m_DB2Clob = DB2Clob.Null;
        m_bDBNull = true;
      }
      m_bDefault = false;
      m_bDirty = true;
    }

    // Bytes variants:
    internal void SetBytesValueChecked(byte[] inValue)
    {
      if ((m_dwType != DWTypes.Bytes) && (m_dwType != DWTypes.BinaryStream))
        throw ADP.InvalidCast();
      // The same as the string case: the null flag follows the new blob's IsNull.
      m_DB2Blob = new DB2Blob(inValue);
      m_bDBNull = m_DB2Blob.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2BinaryValueChecked(DB2Binary inValue)
    {
      // Only the Bytes tag is allowed here, while SetBytesValueChecked also takes BinaryStream.
      if (m_dwType != DWTypes.Bytes)
        throw ADP.InvalidCast();
      m_DB2Blob = new DB2Blob(inValue);
      m_bDBNull = m_DB2Blob.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // DateTime variants:
    // Note that DateTime is NOT a phrase datatype, so this is Simple.

    internal void SetDateTimeValueChecked(DateTime inValue)
    {
      // All three timestamp-backed tags accept a DateTime and the tag is kept, so a DateTime tag
      // still marshals only the date.
      if (m_dwType != DWTypes.DateTime && m_dwType != DWTypes.DB2TimeStamp && m_dwType != DWTypes.DB2TimeStampExt)
        throw ADP.InvalidCast();

      m_DB2TimeStampValue = new DB2TimeStamp(inValue);
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDateTimeOffsetValueChecked(DateTimeOffset inValue)
    {
      // Both offset tags take a DateTimeOffset, wrapped in a new DB2TimeStampOffset.
      if (m_dwType != DWTypes.DateTimeOffset && m_dwType != DWTypes.DB2TimeStampOffset)
        throw ADP.InvalidCast();

      m_DB2TimeStampOffsetValue = new DB2TimeStampOffset(inValue);
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DateValueChecked(DB2Date inValue)
    {
      if (m_dwType != DWTypes.DateTime)
        throw ADP.InvalidCast();
      if (!inValue.IsNull)
        m_DB2TimeStampValue = new DB2TimeStamp((DateTime)inValue);
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetTimeSpanValueChecked(TimeSpan inValue)
    {
      if (m_dwType != DWTypes.TimeSpan)
        throw ADP.InvalidCast();
      m_TimeSpanValue = inValue;
      m_bDBNull = false;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2TimeValueChecked(DB2Time inValue)
    {
      if (m_dwType != DWTypes.TimeSpan)
        throw ADP.InvalidCast();
      if (!inValue.IsNull)
        m_TimeSpanValue = (TimeSpan)inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2TimeStampValueChecked(DB2TimeStamp inValue)
    {
      // Both timestamp tags accept the value; which native layout is used still follows the
      // current tag.
      if (m_dwType != DWTypes.DB2TimeStamp && m_dwType != DWTypes.DB2TimeStampExt)
        throw ADP.InvalidCast();
      m_DB2TimeStampValue = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2DateTimeValueChecked(DB2DateTime inValue)
    {
      // The IDS check runs before the tag check, so a non-IDS server gives NotSupported even when
      // the tag is also wrong.
      if (this.Command.Connection.eServerType != DB2ServerTypes.DB2_IDS)
        throw ADP.NotSupported();
      if (m_dwType != DWTypes.DB2TimeStamp && m_dwType != DWTypes.DB2TimeStampExt)
        throw ADP.InvalidCast();
      m_DB2TimeStampValue = (DB2TimeStamp)inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void SetDB2TimeStampOffsetValueChecked(DB2TimeStampOffset inValue)
    {
      if (m_dwType != DWTypes.DB2TimeStampOffset)
        throw ADP.InvalidCast();
      m_DB2TimeStampOffsetValue = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    // LOB variants:
    // XML variants:
    internal void SetDB2XmlValueChecked(DB2Xml inValue)
    {
      if ((m_dwType != DWTypes.XmlBytes) && (m_dwType != DWTypes.XmlStream))
        throw ADP.InvalidCast();
      // inValue is dereferenced for IsNull, so a null value must be passed as DB2Xml.Null rather
      // than null.
      m_DB2Xml = inValue;
      m_bDBNull = inValue.IsNull;
      m_bDefault = false;
      m_bDirty = true;
    }

    internal void InitForResultSet()
    {
      // Resets state for a freshly fetched row: not default, not dirty and no saved original.
      m_bDefault = false;
      m_bDirty = false;
      m_originalValue = null;
    }

    internal void InitForResultSetDynCursor()
    {
      // For dynamic cursors the fetched value becomes the original when KeepOriginal is on.
      m_bDefault = false;
      m_bDirty = false;
      SaveOriginal();
    }

    internal void SaveOriginal()
    {
      // MemberwiseClone copies every field. The snapshot therefore shares LOB objects, parent and
      // connection with this wrapper, and its own m_originalValue points at whatever this one held
      // before.
      if (m_bKeepOriginal)
        m_originalValue = (DB2DataWrapper)MemberwiseClone();
      else
        m_originalValue = null;
    }

    //-----------------------------------------------
    //  Marshaling method for IO params
    //
    static internal void FillParamInfo(DB2DataWrapper dataWrapper,
                                       MetaData metaData,
                                       ref DB2ParamInfo paramInfo)
    {
      // Fills the DB2ParamInfo fields from the metadata and the wrapper, always with input
      // direction. It then sets the null indicator or marshals the data. Any exception is passed
      // through ADP.TraceException and rethrown, and the exit probe runs in finally.
      pdFncEntry(773);

      try
      {
        paramInfo.ddType = (byte)metaData.typemap._ddType;
        // ddType 116 or 117 (integer halving gives 58) takes cType from TypeMap.FromValue on the
        // decimal-float value, and precision from its context digits. That precision is used as
        // the size too. valLen is filled by FromValue but not read.
        if (paramInfo.ddType / 2 == 58)
        {
          TypeMap typemap = null;
          int valLen = 0;
          typemap = TypeMap.FromValue(dataWrapper.m_DB2DecimalFloatValue, ref valLen, null);
          paramInfo.cType = (byte)typemap._cType;
          paramInfo.iPrecision = dataWrapper.m_DB2DecimalFloatValue.m_context.m_digits;
          paramInfo.iSize = paramInfo.iPrecision;
        }
        else
        {
          paramInfo.cType = (byte)metaData.typemap._cType;
          paramInfo.iSize = metaData.size;
          paramInfo.iPrecision = (byte)metaData.precision;
        }
        paramInfo.iScale = (byte)metaData.scale;
        paramInfo.iDirection = (byte)DB232.SQL_PARAM.INPUT;
        // Null values set the SQL_NULL_DATA indicator and write no data, so MarshalToNative never
        // sees a null wrapper.
        if (dataWrapper.DBNull)
        {
          paramInfo.iIndicator = (int)DB232.SQL_NULL_DATA;
        }
        else
        {
          paramInfo.iIndicator = (int)0;
          dataWrapper.MarshalToNative(ref paramInfo);
        }
        // Three data probes record cType with ddType, size with precision, and scale with the tag,
        // after marshaling.
        pdFncData2(773, 10, PD_TYPE_SINT, 0, (int)paramInfo.cType, PD_TYPE_SINT, 0, (int)paramInfo.ddType);
        pdFncData2(773, 30, PD_TYPE_SINT, 0, (int)paramInfo.iSize, PD_TYPE_SINT, 0, (int)paramInfo.iPrecision);
        pdFncData2(773, 50, PD_TYPE_SINT, 0, (int)paramInfo.iScale, PD_TYPE_SINT, 0, (int)dataWrapper.DWType);
      }
      catch (Exception e)
      {
        throw ADP.TraceException(e);
      }
      finally
      {
        pdFncExit(773);
      }
    }

    /// <summary>
    /// Trace id parts. ECF_ID_PACK uses literal shift amounts equal to the SHIFT fields below.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;

    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    /// <summary>
    /// Packs a trace id with func in bits 0 to 15, cat from bit 16, comp from bit 19 and prod from
    /// bit 27. NMP_FNC_ID(226) = 226 + (2 &lt;&lt; 16) + (84 &lt;&lt; 19) + (3 &lt;&lt; 27) = 226 +
    /// 131,072 + 44,040,192 + 402,653,184 = 446,824,674. A func above 65,535 would spill into the
    /// category bits.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      return func                                 |
             (cat << 16)      |
             (comp << 19)    |
             (prod << 27);
    }

    /// <summary>
    /// The API and function ids differ only in category, 3 versus 2, so NMP_API_ID(226) is 65,536
    /// higher at 446,890,210.
    /// </summary>
    internal static uint NMP_API_ID(uint fnc) { return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc); }
    internal static uint NMP_FNC_ID(uint fnc) { return ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc); }

    #region API Entry / Exit Trace Calls

    /// <summary>
    /// API-level helpers each pack fnc with NMP_API_ID and pass their (type, size, data) triples
    /// straight to DB2Trace.
    /// </summary>
    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }

    internal static void pdApiEntry1(uint fnc,
                                    uint t1, Int32 s1, Object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc),
                          t1, s1, d1);
    }

    internal static void pdApiEntry2(uint fnc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2);
    }

    internal static void pdApiEntry3(uint fnc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3);
    }

    internal static  void pdApiEntry4(uint fnc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4);
    }

    internal static void pdApiEntry5(uint fnc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4,
                                     uint t5, Int32 s5, Object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4,
                         t5, s5, d5);
    }

    internal static  void pdApiEntry7(uint fnc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4,
                                     uint t5, Int32 s5, Object d5,
                                     uint t6, Int32 s6, Object d6,
                                     uint t7, Int32 s7, Object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc),
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4,
                         t5, s5, d5,
                         t6, s6, d6,
                         t7, s7, d7);
    }

    internal static  void pdApiExit(uint fnc)
    {
      // Exit helpers report return code 0 unless given rc, always with a diagparm of 0.
      ulong diagparm = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc),
                    0,
                    diagparm);
    }

    internal static  void pdApiExitRC(uint fnc,
                                    Int32 rc)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc),
                    rc,
                    diagparm);
    }

    internal static  void pdApiExit1(uint fnc,
                                    Int32 rc,
                                     uint t1, Int32 s1, Object d1)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc),
                         rc, diagparm,
                         t1, s1, d1);
    }

    internal static  void pdApiExit2(uint fnc,
                                    Int32 rc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc),
                         rc, diagparm,
                         t1, s1, d1,
                         t2, s2, d2);
    }

    internal static  void pdApiExit3(uint fnc,
                                    Int32 rc,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc),
                         rc, diagparm,
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3);
    }

    internal static  void pdApiData(uint fnc,
                                  uint probe)
    {
      // A bare probe sends an empty string, whereas pdFncData sends the text "PROBE ONLY".
      DB2Trace.PDData1(NMP_API_ID(fnc),
                      probe,
                      PD_TYPE_STRING, 0, String.Empty);
    }

    internal static  void pdApiData1(uint fnc,
                                    uint probe,
                                     uint t1, Int32 s1, Object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc),
                      probe,
                         t1, s1, d1);
    }

    internal static  void pdApiData2(uint fnc,
                                    uint probe,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc),
                      probe,
                         t1, s1, d1,
                         t2, s2, d2);
    }

    internal static  void pdApiData3(uint fnc,
                                    uint probe,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc),
                      probe,
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3);
    }

    internal static void pdApiData4(uint fnc,
                                    uint probe,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2,
                                     uint t3, Int32 s3, Object d3,
                                     uint t4, Int32 s4, Object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc),
                      probe,
                         t1, s1, d1,
                         t2, s2, d2,
                         t3, s3, d3,
                         t4, s4, d4);
    }

    #endregion API Entry / Exit Trace Calls

    #region FUNCTION Entry / Exit Trace Calls

    /// <summary>
    /// Function-level helpers mirror the API ones but pack fnc with NMP_FNC_ID. The constructor,
    /// GetValue, GetDB2Value, SetValue and FillParamInfo use them with ids 226, 774, 1106, 776 and
    /// 773.
    /// </summary>
    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }

    internal static void pdFncEntry1(uint fnc,
                                      uint t1, Int32 s1, Object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc),
                        t1, s1, oData1);
    }

    internal static  void pdFncEntry2(uint fnc,
                                      uint t1, Int32 s1, Object oData1,
                                      uint t2, Int32 s2, Object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc),
                        t1, s1, oData1,
                        t2, s2, oData2);
    }

    internal static  void pdFncEntry3(uint fnc,
                                      uint t1, Int32 s1, Object oData1,
                                      uint t2, Int32 s2, Object oData2,
                                      uint t3, Int32 s3, Object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc),
                        t1, s1, oData1,
                        t2, s2, oData2,
                        t3, s3, oData3);
    }

    internal static  void pdFncEntry4(uint fnc,
                                      uint t1, Int32 s1, Object oData1,
                                      uint t2, Int32 s2, Object oData2,
                                      uint t3, Int32 s3, Object oData3,
                                      uint t4, Int32 s4, Object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc),
                        t1, s1, oData1,
                        t2, s2, oData2,
                        t3, s3, oData3,
                        t4, s4, oData4);
    }

    internal static void pdFncEntry5(uint fnc,
                                      uint t1, Int32 s1, Object oData1,
                                      uint t2, Int32 s2, Object oData2,
                                      uint t3, Int32 s3, Object oData3,
                                      uint t4, Int32 s4, Object oData4,
                                      uint t5, Int32 s5, Object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc),
                        t1, s1, oData1,
                        t2, s2, oData2,
                        t3, s3, oData3,
                        t4, s4, oData4,
                        t5, s5, oData5);
    }

    /// <summary>
    /// Each pdFncEntry above is paired with a pdFncExit using the same fnc, placed in finally
    /// blocks where the method can throw.
    /// </summary>
    internal static  void pdFncExit(uint fnc)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc),
                      0,
                      diagparm);
    }

    internal static  void pdFncExitRC(uint fnc,
                                      Int32 rc)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc),
                      rc,
                      diagparm);
    }

    internal static void pdFncExit1(uint fnc,
                                       Int32 rc,
                                       uint t1, Int32 s1, Object d1)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc),
                        rc, diagparm,
                        t1, s1, d1);
    }

    internal static  void pdFncExit2(uint fnc,
                                     Int32 rc,
                                      uint t1, Int32 s1, Object d1,
                                      uint t2, Int32 s2, Object d2)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc),
                        rc, diagparm,
                        t1, s1, d1,
                        t2, s2, d2);
    }

    internal static  void pdFncExit3(uint fnc,
                                     Int32 rc,
                                      uint t1, Int32 s1, Object d1,
                                      uint t2, Int32 s2, Object d2,
                                      uint t3, Int32 s3, Object d3)
    {
      ulong diagparm = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc),
                        rc, diagparm,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3);
    }

    internal static  void pdFncData(uint fnc,
                                    uint probe)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc),
                      probe,
                      PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static  void pdFncData1(uint fnc,
                                      uint probe,
                                      uint t1, Int32 s1, Object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc),
                      probe,
                        t1, s1, d1);
    }

    internal static  void pdFncData2(uint fnc,
                                     uint probe,
                                     uint t1, Int32 s1, Object d1,
                                     uint t2, Int32 s2, Object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc),
                      probe,
                        t1, s1, d1,
                        t2, s2, d2);
    }

    internal static  void pdFncData3(uint fnc,
                                     uint probe,
                                      uint t1, Int32 s1, Object d1,
                                      uint t2, Int32 s2, Object d2,
                                      uint t3, Int32 s3, Object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc),
                      probe,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3);
    }

    internal static  void pdFncData4(uint fnc,
                                     uint probe,
                                      uint t1, Int32 s1, Object d1,
                                      uint t2, Int32 s2, Object d2,
                                      uint t3, Int32 s3, Object d3,
                                      uint t4, Int32 s4, Object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc),
                      probe,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3,
                        t4, s4, d4);
    }

    internal static  void pdFncData5(uint fnc,
                                     uint probe,
                                      uint t1, Int32 s1, Object d1,
                                      uint t2, Int32 s2, Object d2,
                                      uint t3, Int32 s3, Object d3,
                                      uint t4, Int32 s4, Object d4,
                                      uint t5, Int32 s5, Object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc),
                      probe,
                        t1, s1, d1,
                        t2, s2, d2,
                        t3, s3, d3,
                        t4, s4, d4,
                        t5, s5, d5);
    }

    /// <summary>
    /// Unlike the other function helpers, the stack trace id is packed with NMP_API_ID.
    /// </summary>
    internal static  void pdFncStackTrace(uint fnc,
                                          uint probe)
    {
      DB2Trace.PDStackTrace(NMP_API_ID(fnc),
                      probe);
    }

    #endregion // FUNCTION Entry / Exit Trace Calls

    #region PD Code Path Trace Calls

    internal static  void pdTraceCodePath(uint nbit)
    {
    }

    #endregion // PD Code Path Trace Calls

    #region PD Trace Constants
    /// <summary>
    /// Type tags passed as the t arguments of the trace helpers, paired with each datum. This class
    /// uses PD_TYPE_SINT, PD_TYPE_BOOL and PD_TYPE_STRING.
    /// </summary>
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;
    #endregion // PD Trace Constants

  }
}
