/*
 * Exposes one row of an updatable result set as an IDataRecord with typed getters and setters, and
 * addresses every column by a zero-based ordinal. The constructor takes the owning DB2ResultSet
 * and a DB2DataReader. It stores references to that reader's data wrappers and metadata, plus the
 * quoted base table name of column 0. Most typed reads, and every supported write except
 * SetDB2Xml, go to the per-column wrappers; string, character, binary, LOB, row id and XML reads
 * are forwarded to the reader. GetParamInfoList later turns the wrappers' current contents into
 * insert parameters and command text for that one table. Every public member wraps its work in
 * trace entry and exit calls built by the static helpers at the end of the class.
 */
using System;
using System.Data;
using System.Text;
using System.ComponentModel;
using System.Xml;
using System.Xml.Schema;

using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Provides a mechanism for updating rows in an updatable result set.  Objects of 
  /// this type are returned by the Records property of DB2ResultSet.
  /// </summary>
  public sealed class DB2UpdatableRecord : MarshalByRefObject, IDB2GetTypedData, IDB2SetTypedData, IDataRecord, IDisposable
  {
    //
    // Instance variables
    //
    DB2ResultSet m_creator;
    /// <summary>
    /// The reader is the record's own (CreateRecord makes one); its descriptors and metadata are
    /// the result set's reader's and are not owned copies.
    /// </summary>
    private DB2DataReader m_dataReader;
    /// <summary>
    /// Quoted, qualified name of the base table behind column 0, as the reader reports it. It is
    /// the single table name handed to GetParamInfoList when the insert is built, and it is also
    /// written by the constructor's trace probe.
    /// </summary>
    private string m_quotedBaseTableName;
    /// <summary>
    /// Column count supplied by the creator rather than re-read from the reader. GetValues,
    /// GetDB2Values and SetValues stop their loops at the smaller of this value and the caller's
    /// array length.
    /// </summary>
    private int m_fieldCount;
    /// <summary>
    /// The reader's own wrapper collection, taken by reference rather than copied. Values written
    /// by the Set methods land in these wrapper objects, and the getters that read wrappers see
    /// those same objects.
    /// </summary>
    private DB2DataWrapperCollection m_dataWrappers;
    private DB2DataDescriptor m_outputDD;
    /// <summary>
    /// Column metadata taken from the reader and passed to the wrapper collection when insert
    /// parameters are built in GetParamInfoList.
    /// </summary>
    private MetaData[] m_metaData;

    //
    // Constructor
    //
    internal DB2UpdatableRecord (DB2ResultSet creator, DB2DataReader dataReader, int fieldCount)
    {

      // PD ENTRY + Data
      pdFncEntry(955);
      // The finally block writes the data probe and the exit record even if a reader property
      // throws. In that case the probe may log a null table name, because the assignment below had
      // not yet happened.
      try
      {

        // Kept only for IsChildOf, which compares it by reference against a result set to tell
        // which one produced this record.
        m_creator = creator;
        m_dataReader = dataReader;

        m_outputDD = dataReader.sqlddDefColInfo;
        // Sharing the reader's collection means this record and the reader work on the same
        // per-column values; nothing is duplicated here.
        m_dataWrappers = dataReader.DataWrappers;

        //this should not be necessary.
        dataReader.QuerySchemaForKeyInfo = false;

        m_metaData = dataReader.MetaData;

        m_fieldCount = fieldCount;
        // Ordinal 0 picks the first column's base table. This name is traced in the finally block
        // and later used as the target of the insert.
        m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);

      }
      finally
      {
        // PD Data
        pdFncData1(955, 50, PD_TYPE_STRING, 0, m_quotedBaseTableName);
        // PD EXIT
        pdFncExit(955);
      }
    }

    /// <summary>
    /// Reference comparison only. Two distinct result sets over the same query still compare
    /// unequal, so only the exact creating instance returns true.
    /// </summary>
    internal bool IsChildOf (DB2ResultSet resultSet)
    {
      return (resultSet == m_creator);
    }

    #region IDisposable
    /// <summary>
    /// Disposing the record disposes its own data reader. The result set's reader, whose
    /// descriptors and metadata it shares, stays open.
    /// </summary>
    public void Dispose ()
    {
      // Unlike most members here, Dispose has no try/finally. If disposing the reader throws, the
      // exit trace is not written. The cast to IDisposable reaches the reader's Dispose even if it
      // is implemented explicitly.
      pdApiEntry(956);

      ((IDisposable)m_dataReader).Dispose();

      pdApiExit(956);
    }
    #endregion


    #region "IDataRecord methods"

    /// <summary>
    /// Returns the count passed to the constructor, the same value that bounds the bulk get and set
    /// loops below.
    /// </summary>
    public int FieldCount
    {
      get
      {
        pdApiEntry(957);
        try
        {
          return m_fieldCount;
        }
        finally
        {
          pdApiExit(957);
        }
      }
    }

    /// <summary>
    /// A record cannot hand out a nested reader, so this always throws NotSupported after the entry
    /// trace. The attribute hides the member from editor member lists.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData (int i)
    {
      pdApiEntry(976);
      try
      {
        // outputting a recordset is not supported
        throw ADP.NotSupported();
      }
      finally
      {
        pdApiExit(976);
      }
    }

    /// <summary>
    /// Same path as GetValue: the ordinal goes straight to the wrapper collection's indexer with no
    /// range check in this class.
    /// </summary>
    public object this[int i]
    {
      get
      {
        pdApiEntry1(1005, 13, 0, i);
        try
        {
          return m_dataWrappers[i].GetValue();
        }
        finally
        {
          pdApiExit(1005);
        }
      }
    }

    /// <summary>
    /// The name is first resolved through the reader's GetOrdinal, then that wrapper is read.
    /// Matching rules and the handling of unknown names are whatever GetOrdinal does. The name is
    /// traced with type code 6, PD_TYPE_STRING.
    /// </summary>
    public object this[string inValue]
    {
      get
      {
        pdApiEntry1(1006, 6, 0, inValue);
        try
        {
          return m_dataWrappers[m_dataReader.GetOrdinal(inValue)].GetValue();
        }
        finally
        {
          pdApiExit(1006);
        }
      }
    }


    /// <summary>
    /// Forwarded to the reader. There is no try/finally here, so if the reader throws, the exit
    /// trace is skipped.
    /// </summary>
    public string GetDataTypeName (int i)
    {
      pdApiEntry1(977, 13, 0, i);
      string retVal = m_dataReader.GetDataTypeName(i);
      pdApiExit(977);
      return retVal;
    }

    /// <summary>
    /// Column type information comes from the reader, not from the wrapper, so it reflects the
    /// reader's view of the column.
    /// </summary>
    public Type GetFieldType (int i)
    {
      pdApiEntry1(982, 13, 0, i);
      try
      {
        return m_dataReader.GetFieldType(i);
      }
      finally
      {
        pdApiExit(982);
      }
    }
    /// <summary>
    /// Column names come from the reader; GetOrdinal below performs the reverse lookup.
    /// </summary>
    public string GetName (int i)
    {
      pdApiEntry1(988, 13, 0, i);
      try
      {
        return m_dataReader.GetName(i);
      }
      finally
      {
        pdApiExit(988);
      }
    }

    public int GetOrdinal (string inValue)
    {
      pdApiEntry1(989, 6, 0, inValue);
      try
      {
        return m_dataReader.GetOrdinal(inValue);
      }
      finally
      {
        pdApiExit(989);
      }
    }
    /// <summary>
    /// Returns the wrapper's boxed value. GetDB2Value asks the same wrapper for its DB2 type form
    /// instead.
    /// </summary>
    public object GetValue (int i)
    {
      pdApiEntry1(993, 13, 0, i);
      try
      {
        return m_dataWrappers[i].GetValue();
      }
      finally
      {
        pdApiExit(993);
      }
    }

    /// <summary>
    /// Copies min(values.Length, field count) values and returns that count. With a 3-slot array
    /// and 5 fields, slots 0 to 2 are filled and 3 is returned. With an 8-slot array, only the
    /// first 5 slots are written, and the rest keep their previous contents.
    /// </summary>
    public int GetValues (object[] values)
    {
      pdApiEntry1(994, 6, 0, values);
      try
      {
        int min = Math.Min(values.Length, m_fieldCount);
        for (int i = 0; i < min; i++)
        {
          values[i] = m_dataWrappers[i].GetValue();
        }
        return min;
      }
      finally
      {
        pdApiExit(994);
      }
    }

    /// <summary>
    /// Same wrapper as GetValue, but it returns the DB2-typed representation the wrapper produces.
    /// </summary>
    public object GetDB2Value (int i)
    {
      pdApiEntry1(1223, 13, 0, i);
      try
      {
        return m_dataWrappers[i].GetDB2Value();
      }
      finally
      {
        pdApiExit(1223);
      }
    }

    /// <summary>
    /// Follows the same rule as GetValues: it fills up to the smaller of the array length and the
    /// field count and returns how many slots were written.
    /// </summary>
    public int GetDB2Values (object[] values)
    {
      pdApiEntry1(1224, 6, 0, values);
      try
      {
        int min = Math.Min(values.Length, m_fieldCount);
        for (int i = 0; i < min; i++)
        {
          values[i] = m_dataWrappers[i].GetDB2Value();
        }
        return min;
      }
      finally
      {
        pdApiExit(1224);
      }
    }

    /// <summary>
    /// Reads the wrapper's DBNull flag, the same flag SetNull sets. Every DB2-typed getter below
    /// calls this first to choose its null branch.
    /// </summary>
    public bool IsDBNull (int i)
    {
      pdApiEntry1(1003, 13, 0, i);
      try
      {
        return m_dataWrappers[i].DBNull;
      }
      finally
      {
        pdApiExit(1003);
      }
    }

    /// <summary>
    /// Marks the column null by setting the wrapper flag; a later IsDBNull on this ordinal reads
    /// that flag back.
    /// </summary>
    public void SetNull (int i)
    {
      pdApiEntry1(1035, 13, 0, i);
      try
      {
        m_dataWrappers[i].DBNull = true;
      }
      finally
      {
        pdApiExit(1035);
      }
    }

    /// <summary>
    /// Asks the wrapper whether it is marked as default. SetDefault below marks the same wrapper.
    /// </summary>
    public bool IsSetAsDefault (int i)
    {
      pdApiEntry1(1004, 13, 0, i);
      try
      {
        return m_dataWrappers[i].IsSetAsDefault();
      }
      finally
      {
        pdApiExit(1004);
      }
    }

    /// <summary>
    /// Always throws InvalidCast, whatever the column holds; GetInt16 and the other integer getters
    /// read small integer columns.
    /// </summary>
    public byte GetByte (int i)
    {
      pdApiEntry(959);
      try
      {
        // Get Byte is not supported
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(959);
      }
    }
    /// <summary>
    /// Goes to the reader rather than to the wrapper, unlike GetInt16 and the other numeric
    /// getters.
    /// </summary>
    public char GetChar (int i)
    {
      pdApiEntry1(961, 13, 0, i);
      try
      {
        return m_dataReader.GetChar(i);
      }
      finally
      {
        pdApiExit(961);
      }
    }

    /// <summary>
    /// The conversion to short is done by the wrapper's Int16Value. No null or type check is made
    /// here, unlike GetDB2Int16.
    /// </summary>
    public short GetInt16 (int i)
    {
      pdApiEntry1(985, 13, 0, i);
      try
      {
        return m_dataWrappers[i].Int16Value;
      }
      finally
      {
        pdApiExit(985);
      }
    }

    /// <summary>
    /// Reads Int32Value directly from the wrapper, with no null or type check at this level.
    /// </summary>
    public int GetInt32 (int i)
    {
      pdApiEntry1(986, 13, 0, i);
      try
      {
        return m_dataWrappers[i].Int32Value;
      }
      finally
      {
        pdApiExit(986);
      }
    }

    /// <summary>
    /// Reads Int64Value directly from the wrapper, with no null or type check at this level.
    /// </summary>
    public long GetInt64 (int i)
    {
      pdApiEntry1(987, 13, 0, i);
      try
      {
        return m_dataWrappers[i].Int64Value;
      }
      finally
      {
        pdApiExit(987);
      }
    }

    /// <summary>
    /// Always throws InvalidCast; this record offers no boolean read.
    /// </summary>
    public bool GetBoolean (int i)
    {
      pdApiEntry1(958, 13, 0, i);
      try
      {
        // Get Boolean is not supported
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(958);
      }
    }

    /// <summary>
    /// Reads the wrapper's SingleValue. GetDB2Real is the form that returns a typed null.
    /// </summary>
    public float GetFloat (int i)
    {
      pdApiEntry1(983, 13, 0, i);
      try
      {
        return m_dataWrappers[i].SingleValue;
      }
      finally
      {
        pdApiExit(983);
      }
    }

    /// <summary>
    /// Accepts only a wrapper typed DWTypes.DateTime and throws InvalidCast for any other type.
    /// GetDateTime reads DateTimeValue without checking the type.
    /// </summary>
    public DateTime GetDate (int i)
    {
      pdApiEntry1(978, 13, 0, i);
      try
      {
        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
          return m_dataWrappers[i].DateTimeValue;
        else
          throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(978);
      }
    }

    /// <summary>
    /// No type check: the wrapper's DateTimeValue decides what happens for non-date columns.
    /// </summary>
    public DateTime GetDateTime (int i)
    {
      pdApiEntry1(979, 13, 0, i);
      try
      {
        return m_dataWrappers[i].DateTimeValue;
      }
      finally
      {
        pdApiExit(979);
      }
    }

    /// <summary>
    /// Reads through the DB2Decimal form and unwraps it with Value, so the result is whatever
    /// DB2Decimal.Value yields for this column.
    /// </summary>
    public decimal GetDecimal (int i)
    {
      pdApiEntry1(980, 13, 0, i);
      try
      {
        DB2Decimal d = m_dataWrappers[i].DB2DecimalValue;
        return d.Value;
      }
      finally
      {
        pdApiExit(980);
      }
    }

    /// <summary>
    /// For a null column, the result is DB2Decimal.Null only when the wrapper is typed DB2Decimal.
    /// A null in an integer column, for example, throws InvalidCast instead of returning a typed
    /// null. Non-null values come straight from the wrapper.
    /// </summary>
    public DB2Decimal GetDB2Decimal (int i)
    {
      pdApiEntry1(965, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DB2Decimal)
            return DB2Decimal.Null;
          else
            throw ADP.InvalidCast();
        }
        return m_dataWrappers[i].DB2DecimalValue;
      }
      finally
      {
        pdApiExit(965);
      }
    }

    /// <summary>
    /// Returns DB2DecimalFloat.Null for any null column without checking the wrapper's type, unlike
    /// the other DB2-typed getters in this class.
    /// </summary>
    public DB2DecimalFloat GetDB2DecimalFloat (int i)
    {
      pdApiEntry1(1279, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          return DB2DecimalFloat.Null;
        }
        return m_dataWrappers[i].DB2DecimalFloatValue;
      }
      finally
      {
        pdApiExit(1279);
      }
    }
    /// <summary>
    /// Reads DoubleValue from the wrapper; GetDB2Double adds the null and type handling.
    /// </summary>
    public double GetDouble (int i)
    {
      pdApiEntry1(981, 13, 0, i);
      try
      {
        return m_dataWrappers[i].DoubleValue;
      }
      finally
      {
        pdApiExit(981);
      }
    }

    /// <summary>
    /// Always throws InvalidCast; no Guid read is offered.
    /// </summary>
    public Guid GetGuid (int i)
    {
      pdApiEntry1(984, 13, 0, i);
      try
      {
        // Get Guid is not supported
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(984);
      }
    }

    /// <summary>
    /// String reads are forwarded to the reader, not to the wrapper.
    /// </summary>
    public string GetString (int i)
    {
      pdApiEntry1(990, 13, 0, i);
      try
      {
        return m_dataReader.GetString(i);
      }
      finally
      {
        pdApiExit(990);
      }
    }

    /// <summary>
    /// Forwarded to the reader, like GetString.
    /// </summary>
    public DB2String GetDB2String (int i)
    {
      pdApiEntry1(971, 13, 0, i);
      try
      {
        return m_dataReader.GetDB2String(i);
      }
      finally
      {
        pdApiExit(971);
      }
    }

    /// <summary>
    /// Same wrapper property as GetTimeSpan; the two names return identical results.
    /// </summary>
    public TimeSpan GetTime (int i)
    {
      pdApiEntry1(991, 13, 0, i);
      try
      {
        return m_dataWrappers[i].TimeSpanValue;
      }
      finally
      {
        pdApiExit(991);
      }
    }

    public TimeSpan GetTimeSpan (int i)
    {
      pdApiEntry1(992, 13, 0, i);
      try
      {
        return m_dataWrappers[i].TimeSpanValue;
      }
      finally
      {
        pdApiExit(992);
      }
    }

    /// <summary>
    /// Chunked binary reads are forwarded unchanged to the reader, including the offsets and length
    /// arguments.
    /// </summary>
    public long GetBytes (int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
    {
      pdApiEntry1(960, 13, 0, i);
      try
      {
        return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        pdApiExit(960);
      }
    }

    /// <summary>
    /// Forwarded to the reader; only the ordinal is traced.
    /// </summary>
    public DB2Binary GetDB2Binary (int i)
    {
      pdApiEntry1(963, 13, 0, i);
      try
      {
        return m_dataReader.GetDB2Binary(i);
      }
      finally
      {
        pdApiExit(963);
      }
    }

    /// <summary>
    /// Row id values come from the reader.
    /// </summary>
    public DB2RowId GetDB2RowId (int i)
    {
      pdApiEntry1(1110, 13, 0, i);
      try
      {
        return m_dataReader.GetDB2RowId(i);
      }
      finally
      {
        pdApiExit(1110);
      }
    }

    /// <summary>
    /// The trace logs all four integer arguments with type code 13. The read itself is forwarded to
    /// the reader.
    /// </summary>
    public long GetChars (int i, long dataIndex, char[] buffer, int bufferIndex, int length)
    {
      pdApiEntry4(962, 13, 0, i, 13, 0, dataIndex, 13, 0, bufferIndex, 13, 0, length);
      try
      {
        return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        pdApiExit(962);
      }
    }

    /// <summary>
    /// XML values are read through the reader; SetDB2Xml writes through the reader as well.
    /// </summary>
    public DB2Xml GetDB2Xml (int i)
    {
      pdApiEntry1(974, 13, 0, i);
      try
      {
        return m_dataReader.GetDB2Xml(i);
      }
      finally
      {
        pdApiExit(974);
      }
    }

    /// <summary>
    /// The null branch requires a wrapper typed DWTypes.DateTime, the same type that GetDate and
    /// SetDate check. A non-null value is built from the wrapper's DateTimeValue.
    /// </summary>
    public DB2Date GetDB2Date (int i)
    {
      pdApiEntry1(964, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DateTime)
          {
            return DB2Date.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Date(m_dataWrappers[i].DateTimeValue);
      }
      finally
      {
        pdApiExit(964);
      }
    }

    /// <summary>
    /// A null column gives DB2Double.Null only for a Double-typed wrapper; any other type throws
    /// InvalidCast. A non-null value is wrapped from DoubleValue.
    /// </summary>
    public DB2Double GetDB2Double (int i)
    {
      pdApiEntry1(966, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Double)
          {
            return DB2Double.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Double(m_dataWrappers[i].DoubleValue);
      }
      finally
      {
        pdApiExit(966);
      }
    }

    /// <summary>
    /// Example: a null column with an Int16-typed wrapper returns DB2Int16.Null. The same call on a
    /// null Int32 column throws InvalidCast. A non-null column of any type is read through
    /// Int16Value.
    /// </summary>
    public DB2Int16 GetDB2Int16 (int i)
    {
      pdApiEntry1(967, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Int16)
          {
            return DB2Int16.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Int16(m_dataWrappers[i].Int16Value);
      }
      finally
      {
        pdApiExit(967);
      }
    }

    /// <summary>
    /// Same pattern as GetDB2Int16, keyed to DWTypes.Int32 and Int32Value.
    /// </summary>
    public DB2Int32 GetDB2Int32 (int i)
    {
      pdApiEntry1(968, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Int32)
          {
            return DB2Int32.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Int32(m_dataWrappers[i].Int32Value);
      }
      finally
      {
        pdApiExit(968);
      }
    }

    /// <summary>
    /// Same pattern, keyed to DWTypes.Int64 and Int64Value.
    /// </summary>
    public DB2Int64 GetDB2Int64 (int i)
    {
      pdApiEntry1(969, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Int64)
          {
            return DB2Int64.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Int64(m_dataWrappers[i].Int64Value);
      }
      finally
      {
        pdApiExit(969);
      }
    }

    /// <summary>
    /// The null branch requires a Single-typed wrapper; a non-null value is wrapped from
    /// SingleValue.
    /// </summary>
    public DB2Real GetDB2Real (int i)
    {
      pdApiEntry1(970, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Single)
          {
            return DB2Real.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Real(m_dataWrappers[i].SingleValue);
      }
      finally
      {
        pdApiExit(970);
      }
    }

    /// <summary>
    /// Unlike the integer forms, a non-null value is returned as the wrapper's own DB2Real370Value,
    /// not built here.
    /// </summary>
    public DB2Real370 GetDB2Real370 (int i)
    {
      pdApiEntry1(1102, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DB2Real370)
          {
            return DB2Real370.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return m_dataWrappers[i].DB2Real370Value;
      }
      finally
      {
        pdApiExit(1102);
      }
    }

    /// <summary>
    /// Time columns are expected in TimeSpan-typed wrappers for the null case; a non-null value is
    /// wrapped from TimeSpanValue.
    /// </summary>
    public DB2Time GetDB2Time (int i)
    {
      pdApiEntry1(972, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
          {
            return DB2Time.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return new DB2Time(m_dataWrappers[i].TimeSpanValue);
      }
      finally
      {
        pdApiExit(972);
      }
    }

    /// <summary>
    /// Both DB2TimeStamp and DB2TimeStampExt wrappers may return DB2TimeStamp.Null; any other null
    /// column throws InvalidCast.
    /// </summary>
    public DB2TimeStamp GetDB2TimeStamp (int i)
    {
      pdApiEntry1(973, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp
          || m_dataWrappers[i].DWType == DWTypes.DB2TimeStampExt)
          {
            return DB2TimeStamp.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return m_dataWrappers[i].DB2TimeStampValue;
      }
      finally
      {
        pdApiExit(973);
      }
    }

    /// <summary>
    /// For a null column, only a wrapper typed DB2TimeStamp returns DB2DateTime.Null; every other
    /// type, DB2TimeStampExt included, throws InvalidCast.
    /// </summary>
    public DB2DateTime GetDB2DateTime (int i)
    {
      pdApiEntry1(1770, 13, 0, i);
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp)
          {
            return DB2DateTime.Null;
          }
          else
          {
            throw ADP.InvalidCast();
          }
        }
        return m_dataWrappers[i].DB2DateTimeValue;
      }
      finally
      {
        pdApiExit(1770);
      }
    }

    /// <summary>
    /// LOB reads are forwarded to the reader.
    /// </summary>
    public DB2Clob GetDB2Clob (int i)
    {
      pdApiEntry1(1226, 13, 0, i);
      try
      {
        return m_dataReader.GetDB2Clob(i);
      }
      finally
      {
        pdApiExit(1226);
      }
    }

    /// <summary>
    /// Forwarded to the reader, like GetDB2Clob.
    /// </summary>
    public DB2Blob GetDB2Blob (int i)
    {
      pdApiEntry1(1225, 13, 0, i);
      try
      {
        return m_dataReader.GetDB2Blob(i);
      }
      finally
      {
        pdApiExit(1225);
      }
    }


    /// <summary>
    /// Forwarded to the reader without try/finally, so if the reader throws, the exit trace is
    /// skipped.
    /// </summary>
    public XmlReader GetXmlReader (int i)
    {
      pdApiEntry(995);
      XmlReader retVal = m_dataReader.GetXmlReader(i);
      pdApiExit(995);
      return retVal;
    }

    /// <summary>
    /// Same shape as GetXmlReader, calling the reader's SAX variant.
    /// </summary>
    public XmlReader GetXmlSaxReader (int i)
    {
      pdApiEntry(996);
      XmlReader retVal = m_dataReader.GetXmlSaxReader(i);
      pdApiExit(996);
      return retVal;
    }

    /// <summary>
    /// Overload keyed by column ordinal. The two overloads below look up the schema by an object id
    /// instead.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet (int column)
    {
      pdApiEntry1(1000, 13, 0, column);
      XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(column);
      pdApiExit(1000);
      return retVal;
    }

    /// <summary>
    /// The id is converted to a string so that it can be traced with the string type code.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet (long xsrObjectId)
    {
      pdApiEntry1(1001, 6, 0, xsrObjectId.ToString());
      XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(xsrObjectId);
      pdApiExit(1001);
      return retVal;
    }

    /// <summary>
    /// Traces the wrapped id's Value as a string, then forwards the id to the reader.
    /// </summary>
    public XmlSchemaSet GetXmlSchemaSet (DB2XsrObjectId xsrObjectId)
    {
      pdApiEntry1(1002, 6, 0, xsrObjectId.Value.ToString());
      XmlSchemaSet retVal = m_dataReader.GetXmlSchemaSet(xsrObjectId);
      pdApiExit(1002);
      return retVal;
    }

    /// <summary>
    /// Forwarded to the reader without try/finally.
    /// </summary>
    public DB2XsrObjectId GetDB2XsrObjectId(int column)
    {
      pdApiEntry1(975, 13, 0, column);
      DB2XsrObjectId retVal = m_dataReader.GetDB2XsrObjectId(column);
      pdApiExit(975);
      return retVal;
    }

    /// <summary>
    /// The wrapper converts the boxed value; only the ordinal is traced, not the value.
    /// </summary>
    public void SetValue (int i, object inValue)
    {
      pdApiEntry1(1039, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetValue(inValue);
      }
      finally
      {
        pdApiExit(1039);
      }
    }

    /// <summary>
    /// Writes the first min(values.Length, field count) entries and skips null entries, so those
    /// columns keep what they held; SetNull stores a database null. Example: {5, null, "x"} on a
    /// 5-column record sets columns 0 and 2 and leaves 1, 3 and 4 alone. Unlike GetValues, it
    /// returns no count.
    /// </summary>
    public void SetValues (object[] values)
    {
      pdApiEntry(1040);
      try
      {
        int min = Math.Min(values.Length, m_fieldCount);
        for (int i = 0; i < min; i++)
        {
          if (values[i] != null)
          {
            m_dataWrappers[i].SetValue(values[i]);
          }
        }
      }
      finally
      {
        pdApiExit(1040);
      }
    }

    /// <summary>
    /// Delegates to the wrapper; IsSetAsDefault then queries the same wrapper.
    /// </summary>
    public void SetDefault (int i)
    {
      pdApiEntry1(1028, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDefault();
      }
      finally
      {
        pdApiExit(1028);
      }
    }

    /// <summary>
    /// Always throws InvalidCast; no byte write is offered.
    /// </summary>
    public void SetByte (int i, byte inValue)
    {
      pdApiEntry(1008);
      try
      {
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(1008);
      }
    }

    /// <summary>
    /// Each *Checked setter called below belongs to the wrapper, and that wrapper decides whether
    /// the value is accepted for the column's type.
    /// </summary>
    public void SetChar (int i, char inValue)
    {
      pdApiEntry(1010);
      try
      {
        m_dataWrappers[i].SetCharValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1010);
      }
    }

    /// <summary>
    /// Hands the short to the wrapper's checked setter.
    /// </summary>
    public void SetInt16 (int i, short inValue)
    {
      pdApiEntry1(1032, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetInt16ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1032);
      }
    }

    /// <summary>
    /// Hands the int to the wrapper's checked setter.
    /// </summary>
    public void SetInt32 (int i, int inValue)
    {
      pdApiEntry1(1033, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetInt32ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1033);
      }
    }

    /// <summary>
    /// Hands the long to the wrapper's checked setter.
    /// </summary>
    public void SetInt64 (int i, long inValue)
    {
      pdApiEntry1(1034, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetInt64ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1034);
      }
    }

    /// <summary>
    /// Always throws InvalidCast, matching GetBoolean.
    /// </summary>
    public void SetBoolean (int i, bool inValue)
    {
      pdApiEntry1(1007, 13, 0, i);
      try
      {
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(1007);
      }
    }

    /// <summary>
    /// Stores the float through the wrapper's checked single setter.
    /// </summary>
    public void SetFloat (int i, float inValue)
    {
      pdApiEntry1(1030, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetSingleValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1030);
      }
    }

    /// <summary>
    /// Mirrors GetDate: only a DWTypes.DateTime wrapper accepts the value, and any other type
    /// throws InvalidCast before the wrapper is touched.
    /// </summary>
    public void SetDate (int i, DateTime inValue)
    {
      pdApiEntry1(1025, 13, 0, i);
      try
      {
        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
        {
          m_dataWrappers[i].SetDateTimeValueChecked(inValue);
        }
        else
        {
          throw ADP.InvalidCast();
        }
      }
      finally
      {
        pdApiExit(1025);
      }
    }


    /// <summary>
    /// No type check here, unlike SetDate; the wrapper's checked setter is the only gate.
    /// </summary>
    public void SetDateTime (int i, DateTime inValue)
    {
      pdApiEntry1(1026, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDateTimeValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1026);
      }
    }

    /// <summary>
    /// Stores the decimal through the wrapper's checked setter.
    /// </summary>
    public void SetDecimal (int i, Decimal inValue)
    {
      pdApiEntry1(1027, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDecimalValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1027);
      }
    }

    /// <summary>
    /// Stores the double through the wrapper's checked setter.
    /// </summary>
    public void SetDouble (int i, double inValue)
    {
      pdApiEntry1(1029, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDoubleValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1029);
      }
    }

    /// <summary>
    /// Always throws InvalidCast, matching GetGuid.
    /// </summary>
    public void SetGuid (int i, Guid inValue)
    {
      pdApiEntry1(1031, 13, 0, i);
      try
      {
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(1031);
      }
    }

    /// <summary>
    /// String writes go to the wrapper, while GetString reads from the reader.
    /// </summary>
    public void SetString (int i, string inValue)
    {
      pdApiEntry1(1036, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetStringValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1036);
      }
    }

    public void SetDB2String (int i, DB2String inValue)
    {
      pdApiEntry1(1020, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2StringValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1020);
      }
    }

    public void SetTime (int i, TimeSpan inValue)
    {
      pdApiEntry1(1037, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1037);
      }
    }

    public void SetTimeSpan (int i, TimeSpan inValue)
    {
      pdApiEntry1(1038, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1038);
      }
    }

    /// <summary>
    /// Takes the whole buffer at once, unlike the chunked GetBytes read.
    /// </summary>
    public void SetBytes (int i, byte[] buffer)
    {
      pdApiEntry1(1009, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetBytesValueChecked(buffer);
      }
      finally
      {
        pdApiExit(1009);
      }
    }

    public  void SetDB2Binary (int i, DB2Binary inValue)
    {
      pdApiEntry1(1012, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2BinaryValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1012);
      }
    }

    /// <summary>
    /// Takes the whole char array at once, unlike the chunked GetChars read.
    /// </summary>
    public void SetChars (int i, char[] buffer)
    {
      pdApiEntry1(1011, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetCharsValueChecked(buffer);
      }
      finally
      {
        pdApiExit(1011);
      }
    }

    public void SetDB2Date (int i, DB2Date inValue)
    {
      pdApiEntry1(1013, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2DateValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1013);
      }
    }

    public void SetDB2Decimal (int i, DB2Decimal inValue)
    {
      pdApiEntry1(1014, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2DecimalValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1014);
      }
    }

    public void SetDB2DecimalFloat (int i, DB2DecimalFloat inValue)
    {
      pdApiEntry1(1280, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2DecimalFloatValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1280);
      }
    }

    /// <summary>
    /// The only setter that writes through the reader instead of a wrapper, so XML values follow
    /// the reader's path.
    /// </summary>
    public void SetDB2Xml (int i, DB2Xml inValue)
    {
      pdApiEntry(1023);
      try
      {
        m_dataReader.SetDB2Xml(i, inValue);
      }
      finally
      {
        pdApiExit(1023);
      }
    }

    public void SetDB2Double (int i, DB2Double inValue)
    {
      pdApiEntry1(1015, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2DoubleValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1015);
      }
    }

    /// <summary>
    /// The DB2-typed setters pass their value to the matching checked setter on the wrapper; null
    /// handling for the typed value is left to the wrapper.
    /// </summary>
    public void SetDB2Int16 (int i, DB2Int16 inValue)
    {
      pdApiEntry1(1016, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2Int16ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1016);
      }
    }

    public void SetDB2Int32 (int i, DB2Int32 inValue)
    {
      pdApiEntry1(1017, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2Int32ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1017);
      }
    }

    public void SetDB2Int64 (int i, DB2Int64 inValue)
    {
      pdApiEntry1(1018, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2Int64ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1018);
      }
    }

    public void SetDB2Real (int i, DB2Real inValue)
    {
      pdApiEntry1(1019, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2RealValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1019);
      }
    }

    public void SetDB2Real370 (int i, DB2Real370 inValue)
    {
      pdApiEntry1(1103, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2Real370ValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1103);
      }
    }

    public void SetDB2Time (int i, DB2Time inValue)
    {
      pdApiEntry1(1021, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2TimeValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1021);
      }
    }

    public void SetDB2TimeStamp (int i, DB2TimeStamp inValue)
    {
      pdApiEntry1(1022, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2TimeStampValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1022);
      }
    }

    /// <summary>
    /// Last of the typed setters; it uses the wrapper's DB2DateTime checked setter.
    /// </summary>
    public void SetDB2DateTime (int i, DB2DateTime inValue)
    {
      pdApiEntry1(1771, 13, 0, i);
      try
      {
        m_dataWrappers[i].SetDB2DateTimeValueChecked(inValue);
      }
      finally
      {
        pdApiExit(1771);
      }
    }
    #endregion

    //
    // Instance methods
    //

    // Creates and retrieves the parameter info used to position and insert the record
    internal void GetParamInfoList (out int numParams, out DB2ParamInfo[] rgParamInfo, out StringBuilder outCmdTxt)
    {
      // Asks the wrapper collection for insert parameters built from the current wrapper values,
      // the shared metadata and the column-0 table name; all three outputs are filled by that
      // call.
      m_dataWrappers.GetParamInfoList(ParamsForOp.Insert, m_metaData, m_quotedBaseTableName, out numParams, out rgParamInfo,
        out outCmdTxt);
    }

    #region Product (Proud)
    /// <summary>
    /// Category codes for ECF_ID_PACK: 2 marks internal functions (NMP_FNC_ID) and 3 marks external
    /// API calls (NMP_API_ID).
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

    /// <summary>
    /// Product and component codes packed into every trace id built in this class.
    /// </summary>
    internal static uint PROD_DB2 = 3;
    internal static uint SQLT_NMP = 84;

    /// <summary>
    /// Bit offsets for the packed id: the function number takes bits 0 to 15, the category starts
    /// at bit 16, the component at bit 19 and the product at bit 27.
    /// </summary>
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    /// <summary>
    /// Type codes passed as the t arguments of the trace calls. The public members pass 13
    /// (PD_TYPE_SINT) for int ordinals and 6 (PD_TYPE_STRING) for names.
    /// </summary>
    internal static uint PD_TYPE_BOOL = 34;    	    // bool
    internal static uint PD_TYPE_STRING = 6;   	    // char[x]
    internal static uint PD_TYPE_SINT = 13;    	    // int
    internal static uint PD_TYPE_UINT = 3;     	    // uint
    internal static uint PD_TYPE_PTR = 1;      	    // ****
    internal static uint PD_TYPE_HEXDUMP = 4;       // dump
    internal static uint PD_TYPE_DECIMAL = 35;      // decimal
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923; // ignore username/ password in connectionstring

    /// <summary>
    /// Shifts each part into its field and ORs them together. Example for NMP_API_ID(956):
    /// 3&lt;&lt;27 = 402653184, 84&lt;&lt;19 = 44040192, 3&lt;&lt;16 = 196608, and adding 956 gives
    /// 446890940. The parts do not overlap while func stays below 65536.
    /// </summary>
    internal static uint ECF_ID_PACK (uint prod, uint comp, uint cat, uint func)
    {
      return (((((prod << (int)ECF_ID_PROD_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT)) |
        (cat << (int)ECF_ID_CAT_SHIFT)) | (func)));
    }

    /// <summary>
    /// Trace id for a public API call: the same product and component as NMP_FNC_ID, with the
    /// external category.
    /// </summary>
    internal static uint NMP_API_ID (uint fnc)
    {
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP,
        ECF_ID_CAT_EXTERNAL_API, fnc));
    }

    /// <summary>
    /// Trace id for an internal function, used by the pdFnc helpers such as the constructor's entry
    /// and exit.
    /// </summary>
    internal static uint NMP_FNC_ID (uint fnc)
    {
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP,
        ECF_ID_CAT_INTERNAL_API, fnc));
    }

    /*
    * PD_TRACE_Xxx : API entry, internal function entry, API exit,
    * internal function exit, Probe data.
    */
    internal static void pdApiEntry (uint fnc)
    {
      // The API-level helpers use NMP_API_ID; the pdFnc helpers further down are identical except
      // that they use NMP_FNC_ID.
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    /// <summary>
    /// The numbered variants pass N triples of (type code, size, value); every caller in this class
    /// passes size 0.
    /// </summary>
    internal static void pdApiEntry1 (uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }
    internal static void pdApiEntry2 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiEntry3 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiEntry4 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdApiEntry5 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdApiEntry7 (uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }
    internal static void pdApiExit (uint fnc)
    {
      // No start time is measured; 0 is always passed to PDExit as the start time, with return
      // code 0.
      ulong startTime = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, startTime);
    }
    /// <summary>
    /// Same as pdApiExit, except that the caller's return code is passed on.
    /// </summary>
    internal static void pdApiExitRC (uint fnc, int rc)
    {
      ulong startTime = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, startTime);
    }
    internal static void pdApiExit1 (uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong startTime = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, startTime, t1, s1, d1);
    }
    internal static void pdApiExit2 (uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong startTime = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, startTime, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiExit3 (uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong startTime = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, startTime, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData (uint fnc, uint probe)
    {
      // A probe with no payload, sent as an empty string with the string type code.
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }
    internal static void pdApiData1 (uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdApiData2 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiData3 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData4 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncEntry (uint fnc)
    {
      // Used by the constructor, which is traced as an internal function rather than an API call.
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1 (uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5 (uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }
    internal static void pdFncExit (uint fnc)
    {
      ulong startTime = 0;
      // Internal-function exit, with return code 0 and start time 0, as in pdApiExit.
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, startTime);
    }
    internal static void pdFncExitRC (uint fnc, int rc)
    {
      ulong startTime = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, startTime);
    }
    internal static void pdFncExit1 (uint fnc, int rc, uint t1, int s1, object d1)
    {
      ulong startTime = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, startTime, t1, s1, d1);
    }
    internal static void pdFncExit2 (uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      ulong startTime = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, startTime, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncExit3 (uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      ulong startTime = 0;
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, startTime, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData (uint fnc, uint probe)
    {
      // Internal probes without data carry the fixed text "PROBE ONLY" instead of an empty string.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }
    internal static void pdFncData1 (uint fnc, uint probe, uint t1, int s1, object d1)
    {
      // The constructor uses this with probe 50 to log the quoted base table name.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdFncData2 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncData3 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData4 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncData5 (uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace (uint fnc, uint probe)
    {
      // Records a stack trace under the id that NMP_API_ID builds for fnc, tagged with the given
      // probe number.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }
    internal static void pdTraceCodePath (uint nbit)
    {
    }
    #endregion
  }
}
