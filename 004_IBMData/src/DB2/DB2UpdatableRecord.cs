/*
 * Presents one row of a DB2 result as a record that can be both read and written column by column,
 * addressed by zero-based ordinal or by column name. The constructor takes from the data reader
 * the column value wrappers, the column metadata and the quoted base table name, and it keeps them
 * for the life of the record. Most typed reads and writes go straight to the wrapper for the
 * column. Strings, characters, binaries, LOBs, row ids, XML, names, ordinals and field types are
 * delegated to the reader instead. GetParamInfoList passes the wrappers, the metadata and the
 * table name on to build insert parameters and command text. Most public members wrap their body
 * in trace entry and exit calls, with the exit call in a finally block so a thrown exception still
 * records an exit.
 */
using System;
using System.Data;
using System.ComponentModel;
using System.Data.SqlTypes;
using System.Text;
using System.Xml;
using System.Xml.Schema;

namespace IBM.Data.DB2
{
  /// <summary>
  /// The record implements IDataRecord for reading and the DB2 typed get and set interfaces for
  /// writing. It derives from MarshalByRefObject, so callers in another application domain get a
  /// proxy to this instance rather than a copy. Most members take a column ordinal i and use it to
  /// index m_dataWrappers or to call the matching method on m_dataReader. Getters that have no
  /// supported column type throw InvalidCast without reading any data.
  /// </summary>
  public class DB2UpdatableRecord : MarshalByRefObject,
                                    IDB2GetTypedData,
                                    IDB2SetTypedData,
                                    IDataRecord,
                                    IDisposable
  {
    /// <summary>
    /// Result set this record was built for. Among the members here, only IsChildOf reads it, and
    /// it compares it by reference.
    /// </summary>
    private DB2ResultSet         m_creator ;
    /// <summary>
    /// Reader that supplied the wrappers, the metadata and the table name. Many getters, and
    /// SetDB2Xml, delegate to it. Dispose disposes it, so the reader's lifetime ends with this
    /// record's.
    /// </summary>
    private DB2DataReader        m_dataReader ;
    /// <summary>
    /// Column count given by the caller rather than read from the reader. GetValues, GetDB2Values
    /// and SetValues use it as their loop bound, so it must not exceed the number of entries in
    /// m_dataWrappers.
    /// </summary>
    private int                  m_fieldCount = 0 ;
    private DB2DataDescriptor    m_outputDD ;
    /// <summary>
    /// Column metadata captured from the reader at construction. In this class it is only passed on
    /// to GetParamInfoList.
    /// </summary>
    private MetaData[]           m_metaData ;
    /// <summary>
    /// Quoted, qualified name of the base table. It stays null until the constructor assigns it,
    /// and GetParamInfoList uses it when building the insert command text.
    /// </summary>
    private string               m_quotedBaseTableName = null ;
    /// <summary>
    /// Per-column value holders shared with the reader. Typed setters and typed getters on the same
    /// ordinal use the same wrapper, so a value written with SetInt32(2, 7) is what GetInt32(2)
    /// reads back from the wrapper.
    /// </summary>
    private DB2DataWrapperCollection m_dataWrappers = null ;

    //---------------------------------------------
    // Constructors
    //---------------------------------------------
    // NOTE: this does not QueryForKeyInfo...caller
    //       must be aware of this because they must
    //       then do that before getting to the
    //       MetaData call.

    internal DB2UpdatableRecord ( DB2ResultSet resultSet,
                                  DB2DataReader creator,
                                  int           fieldCount
                                )
    {
      // Tracing is checked once and kept in a local, so the exit call fires only when the entry
      // call did, even if tracing is switched on or off during the call. pdTimer stays 0 and is
      // passed unchanged to PDExit.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry (446825396u);      

      // The try/finally makes sure the exit trace is written even if one of the reader property
      // reads below throws partway through.
      try
      {
        // A failure partway through leaves the fields assigned so far set and the rest at their
        // initial values.
        m_creator          = resultSet ;
        m_dataReader       = creator ;
        // From here on, the record holds the same wrapper collection object as the reader, not a
        // separate one.
        m_outputDD         = creator.sqlddDefColInfo;
        m_dataWrappers     = creator.DataWrappers;
        // The reader's QuerySchemaForKeyInfo flag is cleared before its MetaData property is read
        // on the next line. That way the metadata read happens with the flag off, which is the
        // condition the note above the constructor warns callers about.
        creator.QuerySchemaForKeyInfo = false ;
        m_metaData         = creator.MetaData;
        // The count is taken from the parameter rather than from the reader or the wrapper
        // collection. A caller that passes a larger value than there are wrappers causes
        // out-of-range indexing in the bulk get and set loops.
        m_fieldCount       = fieldCount ;
        
        // The base table name is fetched once here, with argument 0, and reused by every later
        // GetParamInfoList call. If this call throws, the field keeps its null initial value.
        m_quotedBaseTableName = creator.GetQuotedQualifiedBaseTableName (0);
      }
      finally
      {
        if (trcOn) DB2Trace.PDData1(446825396u, 50u, 5u, 0,
                                m_quotedBaseTableName) ;
        if (trcOn) DB2Trace.PDExit (446825396u, 0, pdTimer);
      }
    }

    /// <summary>
    /// Reports whether this record was created for the given result set. Callers can use it to tell
    /// whether a record belongs to a particular result set.
    /// </summary>
    internal bool IsChildOf ( DB2ResultSet resultSet )
    {
      // ReferenceEquals compares identity only. A different result set object returns false even
      // if it describes the same rows, and passing null returns true only when m_creator is itself
      // null.
      return Object.ReferenceEquals ( resultSet, m_creator ) ; 
    }

    // IDisposable
    //------------------------
    public void Dispose()
    {
      // Disposing the record disposes the reader it borrowed through the IDisposable cast, so the
      // reader cannot be used afterward by anything else that holds it. There is no try/finally
      // here, so if the reader's Dispose throws, no exit trace is written.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry (446890933u);      

      ((IDisposable)m_dataReader).Dispose() ;

      if (trcOn) DB2Trace.PDExit (446890933u, 0, pdTimer);
    }

    // Properties
    //------------
    public int FieldCount
    {
      // Returns the count stored at construction. The try/finally exists only to pair the entry
      // and exit trace calls.
      get 
      { 
        bool trcOn = DB2Trace.IsTraceOn();
        ulong pdTimer = 0;
        if (trcOn) DB2Trace.PDEntry (446890934u);      

        try
        {
          return m_fieldCount; 
        }
        finally
        {
          if (trcOn) DB2Trace.PDExit (446890934u, 0, pdTimer);
        }
      }
    }

    //----------------------------------------------------------------
    // NOT SUPPORTED.
    // Only implemented such that client can more easily upgrade
    // from IDataRecord to UpdatableDataRecord.
    //----------------------------------------------------------------
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData(int i)
    {
      // Tracing still records the call even though the body only throws.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry (446890953u);      

      try
      {
        // Every call throws NotSupported. The finally block below still writes the exit trace
        // before the exception leaves the method.
        throw ADP.NotSupported();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890953u, 0, pdTimer);
      }
    }
    //----------------------------------------------------------------

    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
     public object this[int i]
     {
       // Reads the value through the column's wrapper, not the reader, so it reflects any value
       // set on this record. It returns the same result as GetValue(i).
       get
       {
        bool trcOn = DB2Trace.IsTraceOn();
        ulong pdTimer = 0;
        if (trcOn) DB2Trace.PDEntry1(446890982u,
                                11u, 0, i) ;
        try
        {
          return m_dataWrappers[i].GetValue();
        }
        finally
        {
          if (trcOn) DB2Trace.PDExit(446890982u, 0, pdTimer);
        }
       }
     }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
     public object this[string inValue]
     {
       // The name is first resolved to an ordinal by the reader's GetOrdinal, and the value is
       // then read from the wrapper at that ordinal. A name that does not resolve fails in the
       // reader before any wrapper is touched.
       get
       {
        bool trcOn = DB2Trace.IsTraceOn();
        ulong pdTimer = 0;
        if (trcOn) DB2Trace.PDEntry ( 446890983u ) ;
        try
        {
          // Only the ordinal lookup goes to the reader. The value itself comes from the wrapper,
          // so edits made through this record are visible here too.
          return m_dataWrappers [ m_dataReader.GetOrdinal (inValue) ].GetValue();
        }
        finally
        {
          if (trcOn) DB2Trace.PDExit (446890983u, 0, pdTimer);
        }
       }
     }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public string GetDataTypeName( int i)
    {
      // Unlike most members, this one has no try/finally. The exit trace is written before the
      // reader call runs, so the trace does not bracket that call.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890954u ) ;

      if (trcOn) DB2Trace.PDExit(446890954u, 0, pdTimer);
      return m_dataReader.GetDataTypeName(i) ;
    }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public Type GetFieldType(int i)
    {
      // The field type comes from the reader's column description, not from the wrapper. This
      // stays the same no matter what value has been set on the record.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890959u ) ;
      try
      {
        return m_dataReader.GetFieldType (i) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890959u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public string GetName(int i)
    {
      // Column names come from the reader. This record keeps no name table of its own.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890965u ) ;
      try
      {
        return m_dataReader.GetName (i);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890965u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public int GetOrdinal(string inValue)
    {
      // Delegates name lookup to the reader. The string indexer uses the same lookup, so both
      // resolve a given name to the same ordinal.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890966u ) ;
      try
      {return m_dataReader.GetOrdinal (inValue) ; }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890966u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public object GetValue(int i)
    {
      // Same path as the integer indexer. It returns the wrapper's GetValue result, which includes
      // any value assigned through SetValue or the typed setters.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890970u ) ;
      try
      {
        return m_dataWrappers[i].GetValue() ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890970u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public int GetValues(object[] values)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890971u ) ;
      try
      {
        // The copy count is the smaller of the array length and the field count. For example, an
        // array of 3 with 5 fields fills slots 0 to 2 and returns 3. An array of 7 with 5 fields
        // fills slots 0 to 4, returns 5, and leaves slots 5 and 6 untouched. An empty array
        // returns 0 without reading any wrapper.
        int cnt = Math.Min (values.Length,m_fieldCount) ;

        for ( int i = 0 ; i < cnt ; i++ )
          values[i] = m_dataWrappers[i].GetValue();
        return cnt ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890971u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord - custom
    //------------------------------------------------------------
    public object GetDB2Value(int i)
    {
      // Returns the wrapper's DB2-typed form of the value rather than the plain object that
      // GetValue produces.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446891200u ) ;
      try
      {
        return m_dataWrappers[i].GetDB2Value();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446891200u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord - custom
    //------------------------------------------------------------
    public int GetDB2Values(object[] values)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446891201u ) ;
      try
      {
        // Uses the same bounding rule as GetValues, but fills the array with each wrapper's
        // GetDB2Value result. A 2-slot array with 4 fields reads wrappers 0 and 1 and returns 2.
        int cnt = Math.Min (values.Length,m_fieldCount) ;

        for ( int i = 0 ; i < cnt ; i++ )
          values[i] = m_dataWrappers[i].GetDB2Value();
        return cnt ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446891201u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord
    //------------------------------------------------------------
    public bool IsDBNull ( int i )
    {
      // Answers from the wrapper's DBNull flag. SetNull sets that flag, and the typed GetDB2
      // getters call this method before choosing their null result, which nests a second traced
      // call inside theirs.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890980u,
                              11u, 0, i) ;
      try
      {
        return m_dataWrappers[i].DBNull ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890980u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDataRecord - custom
    //------------------------------------------------------------
    public void SetNull ( int i )
    {
      // Marks the column null by setting the wrapper's DBNull flag. A later IsDBNull(i) on the
      // same ordinal reads this flag.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891012u,
                              11u, 0, i) ;
      try
      {
        // Only the flag is written here. Whatever value the wrapper held before is not cleared by
        // this line.
        m_dataWrappers[i].DBNull = true ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891012u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDataRecord - custom
    //------------------------------------------------------------
    public bool IsSetAsDefault ( int i )
    {
      // The answer comes from the wrapper. SetDefault on the same ordinal is the method in this
      // class that asks the wrapper to take the default.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890981u,
                              11u, 0, i) ;
      try
      {
        return m_dataWrappers[i].IsSetAsDefault() ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890981u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public byte GetByte(int i)
    {
      // A byte read is never supported on this record. Every call throws InvalidCast no matter
      // what the column holds.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890936u ) ;
      try
      {
        throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890936u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public char GetChar(int i)
    {
      // Character reads go to the reader, not the wrapper. SetChar, by contrast, writes to the
      // wrapper.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890938u,
                              11u, 0, i) ;
      try
      {
        return m_dataReader.GetChar(i);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890938u, 0, pdTimer);
      }     
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public short GetInt16(int i)
    {
      // Reads the wrapper's Int16Value property directly. Any conversion from a wider column type,
      // or any refusal, is decided by the wrapper.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890962u,
                              11u, 0, i) ;
      try
      {
        return m_dataWrappers[i].Int16Value;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890962u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public int GetInt32(int i)
    {
      // Reads straight from the wrapper's Int32Value, the same property GetDB2Int32 wraps when the
      // column is not null.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890963u,
                              11u, 0, i) ;
      try
      {
        return m_dataWrappers[i].Int32Value;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890963u, 0, pdTimer);
      }  
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public long GetInt64(int i)
    {
      // Reads straight from the wrapper's Int64Value, the same property GetDB2Int64 wraps when the
      // column is not null.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890964u,
                              11u, 0, i) ;
      try
      {
        return m_dataWrappers[i].Int64Value;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890964u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public bool GetBoolean(int i)
    {
      // A Boolean read is never supported on this record. Every call throws InvalidCast, and the
      // finally block records the exit.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890935u,
                              11u, 0, i) ;
      try
      {
        throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890935u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public float GetFloat(int i)
    {
      // The IDataRecord float maps to the wrapper's SingleValue property, the same one GetDB2Real
      // uses.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890960u,
                              11u, 0, i) ;
      try
      {
        return m_dataWrappers[i].SingleValue;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890960u, 0, pdTimer);
      }          
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public DateTime GetDate(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890955u,
                              11u, 0, i) ;
      try
      {
        // Only a DateTime-typed wrapper is accepted. Any other type throws InvalidCast here,
        // before the wrapper's DateTimeValue is read.
        if ( m_dataWrappers[i].DWType == DWTypes.DateTime )
          return m_dataWrappers[i].DateTimeValue;
        else
          throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890955u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public DateTime GetDateTime(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890956u,
                              11u, 0, i) ;
      try
      {
        // Unlike GetDate, this method does no type check of its own. It reads DateTimeValue and
        // leaves any type handling to the wrapper.
        return m_dataWrappers[i].DateTimeValue ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890956u, 0, pdTimer);
      }          
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public decimal GetDecimal(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890957u,
                              11u, 0, i) ;
      try
      {
        // Takes the plain decimal out of the wrapper's DB2Decimal value through its Value
        // property. GetDB2Decimal returns that DB2Decimal itself.
        return m_dataWrappers[i].DB2DecimalValue.Value;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890957u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public DB2Types.DB2Decimal GetDB2Decimal(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890942u,
                              11u, 0, i) ;
      try
      {
        // The null branch is chosen first. When the column is null, the typed Null is returned
        // only if the wrapper's type is DB2Decimal, and any other type throws InvalidCast. A
        // non-null column returns the wrapper's stored DB2Decimal as is.
        if ( IsDBNull ( i ) )
        {
          // The type check applies only on the null path. A null INTEGER column asked for a
          // DB2Decimal throws here instead of returning a typed null.
          if ( m_dataWrappers[i].DWType == DWTypes.DB2Decimal )
            return DB2Types.DB2Decimal.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return m_dataWrappers[i].DB2DecimalValue;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890942u, 0, pdTimer);
      }            
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public DB2Types.DB2DecimalFloat GetDB2DecimalFloat(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891256u,
                              11u, 0, i) ;
      try
      {
        // Unlike the sibling getters, the null path here returns DB2DecimalFloat.Null without
        // checking the wrapper's type. Non-null values come from the wrapper's
        // DB2DecimalFloatValue.
        if ( IsDBNull ( i ) )
          return DB2Types.DB2DecimalFloat.Null;
        else
          return m_dataWrappers[i].DB2DecimalFloatValue;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891256u, 0, pdTimer);
      }            
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public double GetDouble(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890958u,
                              11u, 0, i) ;
      try
      {
        // Reads straight from the wrapper's DoubleValue, the same property GetDB2Double wraps when
        // the column is not null.
        return m_dataWrappers[i].DoubleValue;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890958u, 0, pdTimer);
      }        
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public System.Guid GetGuid(int i)
    {
      // A Guid read is never supported on this record. Every call throws InvalidCast.
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890961u,
                              11u, 0, i) ;
      try
      {
        throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890961u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public string GetString(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890967u,
                              11u, 0, i) ;
      try
      {
        // String reads come from the reader, not the wrapper. GetDB2String builds on this method
        // for non-null values.
        return m_dataReader.GetString (i);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890967u, 0, pdTimer);
      }        
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public DB2Types.DB2String GetDB2String(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890948u,
                              11u, 0, i) ;
      try
      {
        // When the column is null, the typed Null comes back only for a String-typed wrapper. A
        // non-null column is read through GetString, so the value comes from the reader, and it is
        // then wrapped in a new DB2String.
        if ( IsDBNull(i) )
        {
          if ( m_dataWrappers[i].DWType == DWTypes.String )
            return DB2Types.DB2String.Null;
          else 
            throw ADP.InvalidCast() ;
        }
        else
          return new DB2Types.DB2String ( GetString ( i ) ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890948u, 0, pdTimer);        
      }
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public TimeSpan GetTime(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890968u,
                              11u, 0, i) ;
      try
      {
        // Reads the wrapper's TimeSpanValue. GetTimeSpan does exactly the same, so the two methods
        // always return the same value for a column.
        return m_dataWrappers[i].TimeSpanValue ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890968u, 0, pdTimer);
      }     
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public TimeSpan GetTimeSpan(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890969u,
                              11u, 0, i) ;
      try
      {
        // Identical to GetTime. Both read TimeSpanValue from the same wrapper.
        return m_dataWrappers[i].TimeSpanValue ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890969u, 0, pdTimer);
      }     
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public long GetBytes ( int i, long dataIndex, byte[] buffer,
                           int bufferIndex, int length )
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890937u,
                              11u, 0, i) ;
      try
      {
        // All five arguments are passed through unchanged to the reader, which handles the chunked
        // copy and the length it returns.
        return m_dataReader.GetBytes ( i, dataIndex, buffer, bufferIndex, length );
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit( 446890937u, 0, pdTimer ) ;
      }  
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public DB2Types.DB2Binary GetDB2Binary(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry (446890940u);      
      try
      {
        // Binary values come from the reader rather than the wrapper collection.
        return m_dataReader.GetDB2Binary (i) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890940u, 0, pdTimer);
      }        
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public DB2Types.DB2RowId GetDB2RowId(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry (446891087u);      
      try
      {
        // Row id values come from the reader rather than the wrapper collection.
        return m_dataReader.GetDB2RowId (i) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891087u, 0, pdTimer);
      }        
    }
    //------------------------------------------------------------
    // IDB2GetTypedData - from IDataRecord
    //------------------------------------------------------------
    public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry (446890939u);      
      try
      {
        // All five arguments are passed through unchanged. The chunked character copy and the
        // count it returns are the reader's.
        return m_dataReader.GetChars ( i, dataIndex, buffer, bufferIndex, length );
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit( 446890939u, 0, pdTimer );
      }  
    }
    //------------------------------------------------------------
    // IDB2GetTypedData
    //------------------------------------------------------------
    public DB2Types.DB2Xml GetDB2Xml(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890951u ) ;
      try
      {
        // XML reads go to the reader. SetDB2Xml also writes through the reader, so XML never goes
        // through m_dataWrappers in this class.
        return m_dataReader.GetDB2Xml(i);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit (446890951u, 0, pdTimer);
      }
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Date GetDB2Date(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890941u,
                              11u, 0, i) ;
      try
      {
        // The null check accepts a DateTime-typed wrapper as a date column. A non-null value is
        // built fresh from the wrapper's DateTimeValue, not taken as a stored DB2Date.
        if ( IsDBNull ( i ) )
        {
          if ( m_dataWrappers[i].DWType == DWTypes.DateTime )
            return DB2Types.DB2Date.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Date(m_dataWrappers[i].DateTimeValue) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890941u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Double GetDB2Double(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890943u,
                              11u, 0, i) ;
      try
      {
        // When the column is null, the typed Null comes back only for a Double-typed wrapper. A
        // non-null column returns a new DB2Double built from the wrapper's DoubleValue.
        if ( IsDBNull ( i ) )
        {
          if ( m_dataWrappers[i].DWType == DWTypes.Double )
            return DB2Types.DB2Double.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Double (m_dataWrappers[i].DoubleValue) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890943u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Int16 GetDB2Int16(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890944u,
                              11u, 0, i) ;
      try
      {
        if ( IsDBNull ( i ) )
        {
          // Only an Int16 wrapper yields DB2Int16.Null on a null column. For example, a null Int32
          // column asked for GetDB2Int16 throws InvalidCast instead.
          if ( m_dataWrappers[i].DWType == DWTypes.Int16 )
            return DB2Types.DB2Int16.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Int16(m_dataWrappers[i].Int16Value) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890944u, 0, pdTimer);
      }
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Int32 GetDB2Int32(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890945u,
                              11u, 0, i) ;
      try
      {
        if ( IsDBNull ( i ) )
        {
          // Example: for a null column whose wrapper type is Int32, this returns DB2Int32.Null.
          // For a non-null value of 42, it returns new DB2Int32(42) built from Int32Value.
          if ( m_dataWrappers[i].DWType == DWTypes.Int32 )
            return DB2Types.DB2Int32.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Int32(m_dataWrappers[i].Int32Value) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890945u, 0, pdTimer);
      }
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Int64 GetDB2Int64(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890946u,
                              11u, 0, i) ;
      try
      {
        if ( IsDBNull ( i ) )
        {
          // A null column gives DB2Int64.Null only when the wrapper type is Int64. A non-null
          // column is converted through Int64Value into a new DB2Int64.
          if ( m_dataWrappers[i].DWType == DWTypes.Int64 )
            return DB2Types.DB2Int64.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Int64(m_dataWrappers[i].Int64Value) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890946u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Real GetDB2Real(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890947u,
                              11u, 0, i) ;
      try
      {
        if ( IsDBNull ( i ) )
        {
          // A null REAL column maps to the Single wrapper type. The non-null path builds a new
          // DB2Real from the wrapper's SingleValue, the same property GetFloat reads.
          if ( m_dataWrappers[i].DWType == DWTypes.Single )
            return DB2Types.DB2Real.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Real(m_dataWrappers[i].SingleValue) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890947u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Real370 GetDB2Real370(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891079u,
                              11u, 0, i) ;      
      try
      {
        if ( IsDBNull ( i ) )
        {
          // When the column is not null, the wrapper's stored DB2Real370Value is returned
          // directly, not rebuilt from a primitive value.
          if ( m_dataWrappers[i].DWType == DWTypes.DB2Real370 )
            return DB2Types.DB2Real370.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return m_dataWrappers[i].DB2Real370Value;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891079u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Time GetDB2Time(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890949u,
                              11u, 0, i) ;
      try
      {
        if ( IsDBNull ( i ) )
        {
          // Time columns are held as TimeSpan wrappers. A non-null value is rebuilt from
          // TimeSpanValue, the same property GetTime and GetTimeSpan return.
          if ( m_dataWrappers[i].DWType == DWTypes.TimeSpan )
            return DB2Types.DB2Time.Null;
          else 
            throw ADP.InvalidCast();
        }
        else
          return new DB2Types.DB2Time ( m_dataWrappers[i].TimeSpanValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890949u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2TimeStamp GetDB2TimeStamp(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890950u,
                              11u, 0, i) ;
      try
      {
        if ( IsDBNull ( i ) )
        {
          // Timestamps have their own wrapper type and are returned as the stored
          // DB2TimeStampValue, unlike GetDB2Date, which rebuilds its value from DateTimeValue.
          if ( m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp )
            return DB2Types.DB2TimeStamp.Null;
          else
            throw ADP.InvalidCast();
        }
        else
          return m_dataWrappers[i].DB2TimeStampValue;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890950u, 0, pdTimer);
      }            
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Clob GetDB2Clob(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891203u,
                              11u, 0, i) ;      
      try
      {
        // CLOB values come from the reader rather than the wrapper collection.
        return m_dataReader.GetDB2Clob ( i ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891203u, 0, pdTimer);
      }
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2Blob GetDB2Blob(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891202u,
                              11u, 0, i) ;      
      try
      {
        // BLOB values come from the reader rather than the wrapper collection.
        return m_dataReader.GetDB2Blob ( i ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891202u, 0, pdTimer);
      }
    }    
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public XmlReader GetXmlReader(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890972u ) ;
      // There is no try/finally in the XML reader members. If the reader call throws, no exit
      // trace is written for this entry.
      XmlReader rc = m_dataReader.GetXmlReader(i) ;
      if (trcOn) DB2Trace.PDExit( 446890972u, 0, pdTimer );
      return rc;
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public XmlReader GetXmlSaxReader(int i)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890973u ) ;
      // Same pattern as GetXmlReader, but it asks the reader for its SAX-style XML reader.
      XmlReader rc = m_dataReader.GetXmlSaxReader(i) ;
      if (trcOn) DB2Trace.PDExit( 446890973u, 0, pdTimer );
      return rc;
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public XmlSchemaCollection GetXmlSchemaCollection(int column)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1 ( 446890974u,
                                   11u, 0, column);
      // The overload taking an int column resolves the schema collection by column. The overloads
      // below take an XSR object id instead, either as a long or as a DB2XsrObjectId.
      XmlSchemaCollection rc = m_dataReader.GetXmlSchemaCollection(column) ;
      if (trcOn) DB2Trace.PDExit( 446890974u, 0, pdTimer );
      return rc;
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public XmlSchemaCollection GetXmlSchemaCollection(long xsrObjectId)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1 ( 446890975u,
                                    5u, 0, xsrObjectId.ToString() ) ;
      // The long id goes to the trace as text through ToString, and that text is built only when
      // tracing is on.
      XmlSchemaCollection rc = m_dataReader.GetXmlSchemaCollection(xsrObjectId) ;
      if (trcOn) DB2Trace.PDExit( 446890975u, 0, pdTimer );
      return rc;
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public XmlSchemaCollection GetXmlSchemaCollection(DB2Types.DB2XsrObjectId xsrObjectId)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      // xsrObjectId.Value is read only when tracing is on, and only to produce the trace text. The
      // reader receives the whole struct.
      if (trcOn) DB2Trace.PDEntry1 ( 446890976u,
                                    5u, 0, xsrObjectId.Value.ToString()) ;
      XmlSchemaCollection rc = m_dataReader.GetXmlSchemaCollection(xsrObjectId) ;
      if (trcOn) DB2Trace.PDExit( 446890976u, 0, pdTimer );
      return rc;
    }
    //-------------------------------------------------------------
    // IDB2GetTypedData
    //-------------------------------------------------------------
    public DB2Types.DB2XsrObjectId GetDB2XsrObjectId(int column)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1 ( 446890952u,
                                    11u, 0, column) ;
      // Returns the reader's XSR object id for the column. Callers can pass it to the
      // GetXmlSchemaCollection overloads above.
      DB2Types.DB2XsrObjectId rc = m_dataReader.GetDB2XsrObjectId(column) ;
      if (trcOn) DB2Trace.PDExit( 446890952u, 0, pdTimer );
      return rc;
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetValue(int i, object inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891016u,
                              11u, 0, i) ;
      try
      {
        // Untyped writes hand the object to the wrapper's SetValue, which decides how to store it.
        m_dataWrappers[i].SetValue ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891016u, 0, pdTimer);
      }            
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetValues(object[] values)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446891017u ) ;      
      try
      {
        // Same bounding rule as GetValues. An array of 3 with 5 fields writes columns 0 to 2, and
        // columns 3 and 4 keep their current values. A null entry is skipped, so that column is
        // also left as it was. Use SetNull to mark a column null. Nothing is returned.
        int cnt = Math.Min ( values.Length, m_fieldCount ) ;

        for ( int i = 0 ; i < cnt ; i++ )
          if ( values[i] != null )
            m_dataWrappers[i].SetValue(values[i]);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891017u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord - custom
    //------------------------------------------------------------
    public void SetDefault ( int i )
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891005u,
                              11u, 0, i) ;      
      try
      {
        // The wrapper is told to take the default. IsSetAsDefault on the same ordinal queries the
        // same wrapper.
        m_dataWrappers[i].SetDefault();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891005u, 0, pdTimer);
      }                  
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetByte(int i, byte inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890985u ) ;      
      try
      {
        // A byte write is never supported on this record. Every call throws InvalidCast, and the
        // column is left unchanged.
        throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890985u, 0, pdTimer);
      } 
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetChar(int i, char inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446890987u ) ;      
      try
      {
        // Character writes go to the wrapper's checked setter, although GetChar reads from the
        // reader.
        m_dataWrappers[i].SetCharValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890987u, 0, pdTimer);
      }            
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetInt16(int i, Int16 inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891009u,
                              11u, 0, i) ;      
      try
      {
        // The wrapper's checked setter decides whether this Int16 fits the column type.
        m_dataWrappers[i].SetInt16ValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891009u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetInt32(int i, int inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891010u,
                              11u, 0, i) ;      
      try
      {
        // The wrapper's checked setter decides whether this Int32 fits the column type.
        m_dataWrappers[i].SetInt32ValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891010u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetInt64(int i, long inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891011u,
                              11u, 0, i) ;      
      try
      {
        // The wrapper's checked setter decides whether this Int64 fits the column type.
        m_dataWrappers[i].SetInt64ValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891011u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetBoolean(int i, bool inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890984u,
                              11u, 0, i) ;      
      try
      {
        // A Boolean write is never supported on this record. Every call throws InvalidCast.
        throw ADP.InvalidCast() ;        
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890984u, 0, pdTimer);
      }            
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetFloat(int i, float inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891007u,
                              11u, 0, i) ;      
      try
      {
        // Float writes go to the Single setter, the counterpart of the SingleValue property that
        // GetFloat reads.
        m_dataWrappers[i].SetSingleValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891007u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetDate(int i, System.DateTime inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891002u,
                              11u, 0, i) ;      
      try
      {
        // The DateTime type check mirrors GetDate. A wrapper of any other type throws InvalidCast
        // before the setter runs.
        if ( m_dataWrappers[i].DWType == DWTypes.DateTime )
          m_dataWrappers[i].SetDateTimeValueChecked(inValue) ;
        else
        throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891002u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetDateTime(int i, System.DateTime inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891003u,
                              11u, 0, i) ;      
      try
      {
        // Unlike SetDate, there is no type check here. Acceptance is left to
        // SetDateTimeValueChecked.
        m_dataWrappers[i].SetDateTimeValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891003u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetDecimal(int i, decimal inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891004u,
                              11u, 0, i) ;      
      try
      {
        // The wrapper's checked decimal setter decides acceptance. GetDecimal later reads the
        // value back through DB2DecimalValue.Value.
        m_dataWrappers[i].SetDecimalValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891004u, 0, pdTimer);
      }            
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetDouble(int i, double inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891006u,
                              11u, 0, i) ;      
      try
      {
        m_dataWrappers[i].SetDoubleValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891006u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetGuid(int i, Guid inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891008u,
                              11u, 0, i) ;      
      try
      {
        // A Guid write is never supported on this record. Every call throws InvalidCast.
        throw ADP.InvalidCast();
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891008u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetString(int i, string inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891013u,
                              11u, 0, i) ;      
      try
      {
        // Writes go to the wrapper, although GetString reads from the reader.
        m_dataWrappers[i].SetStringValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891013u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2String(int i, DB2Types.DB2String inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890997u,
                              11u, 0, i) ;      
      try
      {
        // The DB2String is handed to the wrapper as is. Whether it is a typed null is the
        // wrapper's concern.
        m_dataWrappers[i].SetDB2StringValueChecked ( inValue );
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890997u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetTime(int i, TimeSpan inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891014u,
                              11u, 0, i) ;      
      try
      {
        // SetTime and SetTimeSpan call the same checked setter, mirroring how GetTime and
        // GetTimeSpan share TimeSpanValue.
        m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891014u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetTimeSpan(int i, TimeSpan inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891015u,
                              11u, 0, i) ;      
      try
      {
        // Identical to SetTime.
        m_dataWrappers[i].SetTimeSpanValueChecked(inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891015u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData - from IDataRecord
    //------------------------------------------------------------
    public void SetBytes(int i, byte[] buffer)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890986u,
                              11u, 0, i) ;      
      try
      {
        // The whole array is passed as the new value. There are no offset or length arguments
        // here, unlike GetBytes.
        m_dataWrappers[i].SetBytesValueChecked ( buffer ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890986u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Binary(int i, DB2Types.DB2Binary inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890989u,
                              11u, 0, i) ;      
      try
      {
        // DB2Binary writes use the wrapper's checked binary setter. Reads of this type go through
        // the reader instead.
        m_dataWrappers[i].SetDB2BinaryValueChecked ( inValue );
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890989u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetChars(int i, char[] buffer)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890988u,
                              11u, 0, i) ;      
      try
      {
        // The whole character array is passed as the new value, with no offset or length
        // arguments, unlike GetChars.
        m_dataWrappers[i].SetCharsValueChecked ( buffer ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890988u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Date(int i, DB2Types.DB2Date inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890990u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Date goes to the wrapper, the same holder whose DateTimeValue GetDB2Date later
        // reads.
        m_dataWrappers[i].SetDB2DateValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890990u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Decimal(int i, DB2Types.DB2Decimal inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890991u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Decimal goes to the wrapper's checked setter. GetDB2Decimal reads it back from
        // DB2DecimalValue.
        m_dataWrappers[i].SetDB2DecimalValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890991u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2DecimalFloat(int i, DB2Types.DB2DecimalFloat inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891257u,
                              11u, 0, i) ;      
      try
      {
        // The DB2DecimalFloat goes to the wrapper's checked setter. GetDB2DecimalFloat reads it
        // back from DB2DecimalFloatValue.
        m_dataWrappers[i].SetDB2DecimalFloatValueChecked ( inValue );
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891257u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Xml(int i, DB2Types.DB2Xml inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry ( 446891000u ) ;
      try
      {
        // The one typed setter that writes through the reader rather than the wrapper collection.
        // It also has no per-column trace argument.
        m_dataReader.SetDB2Xml(i,inValue);
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891000u, 0, pdTimer);
      }
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Double(int i, DB2Types.DB2Double inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890992u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Double goes to the wrapper's checked setter. GetDB2Double reads the value back
        // through DoubleValue.
        m_dataWrappers[i].SetDB2DoubleValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890992u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Int16(int i, DB2Types.DB2Int16 inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890993u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Int16 goes to the wrapper's checked setter. GetDB2Int16 reads the value back
        // through Int16Value.
        m_dataWrappers[i].SetDB2Int16ValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890993u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Int32(int i, DB2Types.DB2Int32 inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890994u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Int32 goes to the wrapper's checked setter. GetDB2Int32 reads the value back
        // through Int32Value.
        m_dataWrappers[i].SetDB2Int32ValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890994u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Int64(int i, DB2Types.DB2Int64 inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890995u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Int64 goes to the wrapper's checked setter. GetDB2Int64 reads the value back
        // through Int64Value.
        m_dataWrappers[i].SetDB2Int64ValueChecked ( inValue );
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890995u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Real(int i, DB2Types.DB2Real inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890996u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Real goes to the wrapper's checked setter. GetDB2Real reads the value back
        // through SingleValue.
        m_dataWrappers[i].SetDB2RealValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890996u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Real370(int i, DB2Types.DB2Real370 inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446891080u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Real370 goes to the wrapper's checked setter. GetDB2Real370 returns the stored
        // value directly.
        m_dataWrappers[i].SetDB2Real370ValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446891080u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2Time(int i, DB2Types.DB2Time inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890998u,
                              11u, 0, i) ;      
      try
      {
        // The DB2Time goes to the wrapper's checked setter. GetDB2Time rebuilds its result from
        // TimeSpanValue.
        m_dataWrappers[i].SetDB2TimeValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890998u, 0, pdTimer);
      }      
    }
    //------------------------------------------------------------
    // IDB2SetTypedData
    //------------------------------------------------------------
    public void SetDB2TimeStamp(int i, DB2Types.DB2TimeStamp inValue)
    {
      bool trcOn = DB2Trace.IsTraceOn();
      ulong pdTimer = 0;
      if (trcOn) DB2Trace.PDEntry1(446890999u,
                              11u, 0, i) ;      
      try
      {
        // The DB2TimeStamp goes to the wrapper's checked setter. GetDB2TimeStamp returns the
        // stored DB2TimeStampValue as is.
        m_dataWrappers[i].SetDB2TimeStampValueChecked ( inValue ) ;
      }
      finally
      {
        if (trcOn) DB2Trace.PDExit(446890999u, 0, pdTimer);
      }      
    }

    //--------------------------------------------------------
    // HELPER USED BY WRITE
    //--------------------------------------------------------
    internal void GetParamInfoList ( out int              numParams,
                                     out DB2ParamInfo[]   rgParamInfo,
                                     out StringBuilder    outCmdTxt)
    {
      // The write path always asks for insert parameters. It passes the metadata and quoted table
      // name captured at construction, and all three out values come straight from the wrapper
      // collection. There is no tracing and no try/finally, so any exception from the wrappers
      // reaches the caller directly.
      m_dataWrappers.GetParamInfoList ( ParamsForOp.Insert,
                                        m_metaData,
                                        m_quotedBaseTableName,
                                        out numParams,
                                        out rgParamInfo,
                                        out outCmdTxt );
    }
  }
}
