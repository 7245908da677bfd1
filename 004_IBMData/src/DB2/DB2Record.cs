/*
 * Presents the current row of a DB2DataReader through the IDataRecord and IDB2GetTypedData
 * interfaces, and copies no row data of its own. Column values come from one of two places. Some
 * come from the reader's per-column wrapper collection, captured at construction and indexed by
 * ordinal. Others come from a direct call back into the reader: names, types, strings, characters,
 * byte and character streams, large objects and XML. The typed DB2 getters that read wrappers call
 * IsDBNull first. For a null column they return the type's Null, in all but one case only when the
 * wrapper's DWType matches, and otherwise throw InvalidCast. Every member brackets its work with
 * DB2Trace entry and exit calls keyed by a per-member identifier, and disposing the record
 * disposes the reader it wraps.
 */
using System;
using System.Data;
using System.ComponentModel;
using Microsoft.Win32;
using System.Xml;
using System.Xml.Schema;
using System.Data.Common;

using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*' />
  public sealed class DB2Record : MarshalByRefObject,
                                  IDB2GetTypedData,
                                  IDataRecord,
                                  IDisposable
  {
    /*(
     * Private Class Data Members
     */


    private DB2DataReader m_dataReader;
    /// <summary>
    /// Per-column value holders taken from the reader once, in the constructor. GetValue, IsDBNull
    /// and the numeric, date and time getters index this collection directly by column ordinal. No
    /// bounds check is made in this class, so an out-of-range ordinal reaches the collection's
    /// indexer unchanged.
    /// </summary>
    private DB2DataWrapperCollection m_dataWrappers;
    /// <summary>
    /// Column count supplied by the creator, not read from the reader. FieldCount returns it
    /// unchanged. GetValues reads wrappers 0 to this count minus one, so the count must not exceed
    /// the number of wrappers in m_dataWrappers.
    /// </summary>
    private int m_fieldCount;


    /*
     * Internal constructors and factory methods
     */
                 
    // Constructor
    internal DB2Record( DB2DataReader dataReader, int fieldCount )
    {
      // Tracing state is read once into a local, so the entry and exit calls are decided by the
      // same value even if tracing is switched on or off while the call runs. traceScopeId stays 0
      // and is only handed to PDExit. Every member below opens with this same pattern.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;

      if ( traceOn )
         DB2Trace.PDEntry( 446825230u ) ;

      // Stores the reader for Dispose and for the getters that delegate to it. A null reader
      // throws NullReferenceException on the next line when DataWrappers is read. Because the
      // constructor has no try/finally, PDExit is then skipped.
      m_dataReader = dataReader ;
      // The collection reference is copied once. Later reads go to this same object through the
      // field rather than through the reader's property.
      m_dataWrappers = dataReader.DataWrappers;
      m_fieldCount = fieldCount;

      if ( traceOn )
         DB2Trace.PDExit ( 446825230u, 0, traceScopeId ) ;
    
    }

    /*
    * System.IDisposable implementation
    */

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="Dispose"]/*' />
    public void Dispose()
    {
      // Disposes the wrapped reader through its IDisposable implementation, since the record holds
      // no other resource. Any other holder of the same reader then sees it disposed, and this
      // record's delegating getters then call a disposed reader.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;

      if ( traceOn )
      {
        DB2Trace.PDEntry( 446890767u ) ;
      }

      ((IDisposable)m_dataReader).Dispose();
     
      // Exit tracing here is not in a finally block, so if the reader's Dispose throws, PDExit is
      // not reached.
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890767u, 0, traceScopeId ) ;
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="FieldCount"]/*' />
    public int FieldCount
    {
      get 
      {
        // Returns the count given to the constructor. The try/finally lets the return value be
        // computed first and still records the trace exit afterwards, a shape most members below
        // repeat.
        bool traceOn = DB2Trace.IsTraceOn();
        ulong traceScopeId = 0;

        if ( traceOn )
        {
          DB2Trace.PDEntry( 446890768u ) ;
        }

        try{ return m_fieldCount ;}
        finally
        {
          if (traceOn) 
          {
            DB2Trace.PDExit( 446890768u, 0, traceScopeId ) ;
          }
        }
      }
    }

    // WebData 95195: the "i" is missing in the designer generated code if we don't hide this interface method from the designer.
    [EditorBrowsableAttribute(EditorBrowsableState.Never)]
    public IDataReader GetData (int i)
    {
        // Nested readers are not offered. The call always throws what ADP.NotSupported returns,
        // whatever i is, and the finally block still records the trace exit. The attribute above
        // hides the method from editor browsing.
        bool traceOn = DB2Trace.IsTraceOn();
        ulong traceScopeId = 0;
        if ( traceOn )
        {
          DB2Trace.PDEntry ( 446890789u ) ;
        }

        try {throw ADP.NotSupported();}
        finally
        {
          if (traceOn) 
          {
            DB2Trace.PDExit( 446890789u, 0, traceScopeId ) ;
          }
        }
    }

   

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="Item[int i]"  and not(@internal)]/*' />
    public Object this [ int i ] 
    {
        get 
        {
            // Takes the same path as GetValue: the wrapper at ordinal i produces the boxed value.
            // The ordinal goes to PDEntry1, so the trace records which column was read.
            bool traceOn = DB2Trace.IsTraceOn();
            ulong traceScopeId = 0;

            if ( traceOn )
            {                      
              DB2Trace.PDEntry1( 446890818u, 11u, 0, i ) ;
            }

            try {return m_dataWrappers[i].GetValue();}
            finally
            {
              if (traceOn) 
              {
                DB2Trace.PDExit( 446890818u, 0, traceScopeId ) ;
              }
            }
        } 
    }
    
    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="Item[String name]" and returns="" and not(@internal)]/*' />
    public Object this [ String value ] 
    {
        get 
        {
            // A name is resolved through the reader's GetOrdinal, and the resulting ordinal
            // indexes the wrapper collection. For example, for a name the reader maps to 2, this
            // returns m_dataWrappers[2].GetValue(). Unlike the integer indexer, the entry trace
            // carries no argument, and an unknown name fails in the reader's lookup.
            bool traceOn = DB2Trace.IsTraceOn();
            ulong traceScopeId = 0;

            if ( traceOn )
              DB2Trace.PDEntry( 446890819u ) ;

            try {
            	return m_dataWrappers[m_dataReader.GetOrdinal(value)].GetValue();
            }
            finally
            {
              if (traceOn) 
                DB2Trace.PDExit( 446890819u, 0, traceScopeId ) ;
            }
       }
    }

 
  /*
   * IDataRecord Implementation
   */


    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDataTypeName" and not(@internal)]/*' />
    public String GetDataTypeName(Int32 i)
    {
      // The record stores no column metadata. The type name, field type, name and ordinal are each
      // answered by the reader for the same ordinal.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890790u, 11u, 0, i ) ;
      }
      try{ return m_dataReader.GetDataTypeName(i); }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890790u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetFieldType" and not(@internal)]/*' />
    public Type GetFieldType(Int32 i)
    {
      // Answered by the reader, as with GetDataTypeName; the record keeps no type list.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890795u, 11u, 0, i ) ;
      }
      try{  return m_dataReader.GetFieldType(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890795u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetName" and not(@internal)]/*' />
    public String GetName(Int32 i)
    {
      // Column names come from the reader; the record has no name table of its own.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890801u, 11u, 0, i ) ;
      }
      try{  return m_dataReader.GetName(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890801u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetOrdinal" and not(@internal)]/*' />
    public Int32 GetOrdinal(String value)
    {
      // The name passes straight to the reader, so matching rules and the outcome for an unknown
      // name belong to the reader. The entry trace does not record the name.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry ( 446890802u ) ;
      }
      try
      {
        return m_dataReader.GetOrdinal(value);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890802u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetValue" and not(@internal)]/*' />
    public Object GetValue(Int32 i)
    {
      // Reads the boxed value from the wrapper at ordinal i. The wrapper's GetValue decides how a
      // database null appears in the result.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890806u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].GetValue();}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890806u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetValues" and not(@internal)]/*' />
    public Int32 GetValues(Object[] values)
    {
      // Fills the caller's array from the wrapper collection rather than asking the reader, and
      // returns how many slots were written.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry ( 446890807u ) ;
      }
      try
      {
      	// The copy stops at the smaller of the array length and the field count. With a 3-element
      	// array and 5 fields, slots 0 to 2 are filled and 3 is returned. With 10 elements and 5
      	// fields, slots 0 to 4 are filled, slots 5 to 9 keep their old contents and 5 is returned.
      	// A null array throws NullReferenceException here.
      	Int32 cnt = Math.Min(values.Length, m_fieldCount);
      	for (int i=0; i<cnt; i++)
      		values[i] = m_dataWrappers[i].GetValue();
      	return cnt;
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890807u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="IsNull" and not(@internal)]/*' />
    public Boolean IsDBNull(Int32 i)
    {
      // Answers from the wrapper's DBNull flag. The typed DB2 getters below call this public
      // method, so each of their calls adds a nested IsDBNull entry and exit trace pair inside
      // their own.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890816u, 11u, 0, i ) ;
      }
      try{ return m_dataWrappers[i].DBNull;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890816u, 0, traceScopeId ) ;
        }
      }
    }

    /*
     * GetXXX Methods
     */
    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetByte" and not(@internal)]/*' />
    public Byte GetByte(Int32 i)
    {
      // Byte reads are refused for every column. The method throws what ADP.InvalidCast returns
      // without looking at i or the wrapper, and the finally block still records the exit.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890770u, 11u, 0, i ) ;
      }
      try{throw ADP.InvalidCast();}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890770u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetChar" and not(@internal)]/*' />
    public Char GetChar(Int32 i)
    {
      // Character reads go to the reader instead of to the wrapper collection, as do GetString,
      // GetBytes and GetChars below.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890772u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetChar(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890772u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetInt16" and not(@internal)]/*' />
    public Int16 GetInt16(Int32 i)
    {
      // Returns the wrapper's Int16Value directly. No DWType or null test is made here, so any
      // conversion between the column's stored type and Int16 happens inside the wrapper property.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890798u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].Int16Value;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890798u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetInt32" and not(@internal)]/*' />
    public Int32 GetInt32(Int32 i)
    {
      // Same direct wrapper read as GetInt16, using Int32Value.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890799u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].Int32Value;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890799u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetInt64" and not(@internal)]/*' />
    public Int64 GetInt64(Int32 i)
    {
      // Same direct wrapper read as GetInt16, using Int64Value.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890800u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].Int64Value;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890800u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetBoolean" and not(@internal)]/*' />
    public Boolean GetBoolean(Int32 i)
    {
      // Throws InvalidCast for every ordinal, in the same way as GetByte.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890769u, 11u, 0, i ) ;
      }
      try{throw ADP.InvalidCast();}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890769u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetFloat" and not(@internal)]/*' />
    public Single GetFloat(Int32 i)
    {
      // The IDataRecord float is read from the wrapper's SingleValue, with no DWType test.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890796u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].SingleValue;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890796u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDate" and not(@internal)]/*' />
    public DateTime GetDate(Int32 i)
    {
      // Checks the wrapper's DWType before reading. Only a column whose wrapper reports
      // DWTypes.DateTime returns its DateTimeValue, and any other type throws InvalidCast.
      // IsDBNull is not consulted, so for a null DateTime column the result is whatever
      // DateTimeValue yields.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890791u, 11u, 0, i ) ;
      }
      try
      {
        if (m_dataWrappers[i].DWType == DWTypes.DateTime)
          return m_dataWrappers[i].DateTimeValue;
        else throw ADP.InvalidCast();
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890791u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDateTime" and not(@internal)]/*' />
    public DateTime GetDateTime(Int32 i)
    {
      // GetDate tests DWType first, but this method reads DateTimeValue without that test.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890792u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].DateTimeValue;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890792u, 0, traceScopeId ) ;
        }
      }
    }
    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDecimal" and not(@internal)]/*' />
    public Decimal GetDecimal(Int32 i)
    {
      // Takes the wrapper's DB2Decimal and unwraps it with Value to a plain Decimal. The
      // DB2Decimal type decides what Value does when the column is null.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890793u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].DB2DecimalValue.Value;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890793u, 0, traceScopeId ) ;
        }
      }
    }
    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDouble" and not(@internal)]/*' />
    public Double GetDouble(Int32 i)
    {
      // Reads DoubleValue directly, with no DWType or null test.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890794u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].DoubleValue;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890794u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetGuid" and not(@internal)]/*' />
    public Guid GetGuid(Int32 i)
    {
      // Always throws InvalidCast, like GetByte and GetBoolean, whatever the column holds.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890797u, 11u, 0, i ) ;
      }
     try{throw ADP.InvalidCast();}
     finally
     {
       if (traceOn) 
       {
         DB2Trace.PDExit( 446890797u, 0, traceScopeId ) ;
       }
     }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetString" and not(@internal)]/*' />
    public String GetString(Int32 i)
    {
      // Delegated to the reader rather than read from a wrapper, as with GetChar.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890803u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetString(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890803u, 0, traceScopeId ) ;
        }
      }
    }
    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetTime" and not(@internal)]/*' />
    public TimeSpan GetTime(Int32 i)
    {
      // GetTime and GetTimeSpan differ only in their trace identifiers. Both return the wrapper's
      // TimeSpanValue without a DWType or null test.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890804u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].TimeSpanValue;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890804u, 0, traceScopeId ) ;
        }
      }
    }
    
    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetTimeSpan" and not(@internal)]/*' />
    public TimeSpan GetTimeSpan(Int32 i)
    {
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890805u, 11u, 0, i ) ;
      }
      try{return m_dataWrappers[i].TimeSpanValue;}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890805u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetBytes" and not(@internal)]/*' />
    public Int64 GetBytes(Int32 i, Int64 dataIndex, Byte[] buffer, Int32 bufferIndex, Int32 length)
    {
      // All five arguments go to the reader unchanged, and its return value comes back as is. The
      // record adds no offset or length checks, and the entry trace records none of the arguments.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry ( 446890771u ) ;
      }
      try{
	return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890771u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetChars" and not(@internal)]/*' />
    public Int64 GetChars(Int32 i, Int64 dataIndex, Char[] buffer, Int32 bufferIndex, Int32 length)
    {
      // Same pass-through as GetBytes, for character data.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry ( 446890773u ) ;
      }
      try{return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890773u, 0, traceScopeId ) ;
        }
      }
    }

    /*
     * IDB2GetTypedData Implementation
     */

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Value"  and not(@internal)]/*' />
    public Object GetDB2Value(Int32 i)
    {
      // Provider-typed values for one column, and for the whole row in GetDB2Values, come from the
      // reader, not from m_dataWrappers. Neither method uses m_fieldCount, so the reader's result
      // decides how many slots GetDB2Values fills.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890785u, 11u, 0, i ) ;
      }
     try{return m_dataReader.GetDB2Value(i);}
     finally
     {
       if (traceOn) 
       {
         DB2Trace.PDExit( 446890785u, 0, traceScopeId ) ;
       }
     }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Values"  and not(@internal)]/*' />
    public Int32 GetDB2Values(object[] values)
    {
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry ( 446890786u ) ;
      }
      try
      {
      	return m_dataReader.GetDB2Values(values);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890786u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Binary"  and not(@internal)]/*' />
    public DB2Binary GetDB2Binary(Int32 i)
    {
      // Binary, row id, string, XML, CLOB and BLOB values are all delegated to the reader. Only
      // the numeric, decimal, date and time DB2 types are built from wrappers in this class.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890774u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetDB2Binary(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890774u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2RowId"  and not(@internal)]/*' />
    public DB2RowId GetDB2RowId(Int32 i)
    {
      // Delegated to the reader, like GetDB2Binary.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446891086u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetDB2RowId(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446891086u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Decimal"  and not(@internal)]/*' />
    public DB2Decimal GetDB2Decimal(Int32 i)
    {
      // A null column yields DB2Decimal.Null only when its wrapper's DWType is DB2Decimal. A null
      // column of any other type throws InvalidCast. For example, a null wrapper tagged DB2Decimal
      // returns the Null value, while a null wrapper tagged Int32 throws. A non-null column
      // returns the wrapper's DB2DecimalValue with no DWType test in this method.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890776u, 11u, 0, i ) ;
      }
      try
      {
       	if (IsDBNull(i))
      	{
          if (m_dataWrappers[i].DWType == DWTypes.DB2Decimal)
          {
            return DB2Decimal.Null;
          }
          throw ADP.InvalidCast();
      	}
      	return m_dataWrappers[i].DB2DecimalValue;
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890776u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2DecimalFloat"  and not(@internal)]/*' />
    public DB2DecimalFloat GetDB2DecimalFloat(Int32 i)
    {
      // This null rule differs from the others in the class: any null column returns
      // DB2DecimalFloat.Null without looking at DWType. So a null wrapper tagged Int32 gives
      // DB2DecimalFloat.Null here, where GetDB2Decimal would throw. Non-null columns read
      // DB2DecimalFloatValue.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446891255u, 11u, 0, i ) ;
      }
      try
      {
       	if (IsDBNull(i))
          return DB2DecimalFloat.Null;
      	return m_dataWrappers[i].DB2DecimalFloatValue;
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446891255u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2String"  and not(@internal)]/*' />
    public DB2String GetDB2String(Int32 i)
    {
      // Delegated to the reader; no null or DWType test is made in the record.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890782u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetDB2String(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890782u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Xml"  and not(@internal)]/*' />
    public DB2Xml GetDB2Xml(Int32 i)
    {
      // Delegated to the reader, like the other XML and large-object getters.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890787u, 11u, 0, i ) ;
      }
     try{return m_dataReader.GetDB2Xml(i);}
     finally
     {
       if (traceOn) 
       {
         DB2Trace.PDExit( 446890787u, 0, traceScopeId ) ;
       }
     }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Date"  and not(@internal)]/*' />
    public DB2Date GetDB2Date(Int32 i)
    {
      // The null test accepts wrappers tagged DWTypes.DateTime. For a non-null column, the DB2Date
      // is built from the Value of the wrapper's DB2TimeStampValue, not from the DateTimeValue
      // that GetDate reads.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890775u, 11u, 0, i ) ;
      }
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DateTime)
          {
            return DB2Date.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Date(m_dataWrappers[i].DB2TimeStampValue.Value);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890775u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Double"  and not(@internal)]/*' />
    public DB2Double GetDB2Double(Int32 i)
    {
      // Same null rule as GetDB2Decimal, with DWTypes.Double as the accepted tag. A non-null
      // result is a new DB2Double built from the wrapper's DoubleValue.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890777u, 11u, 0, i ) ;
      }
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Double)
          {
            return DB2Double.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Double(m_dataWrappers[i].DoubleValue);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890777u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Int16"  and not(@internal)]/*' />
    public DB2Int16 GetDB2Int16(Int32 i)
    {
      // Null is accepted only for a wrapper tagged DWTypes.Int16. For example, GetDB2Int16 on a
      // null column tagged Int32 throws InvalidCast, so null handling needs the getter that
      // matches the column's own tag.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890778u, 11u, 0, i ) ;
      }
      try
      {
      	if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Int16)
          {
            return DB2Int16.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Int16(m_dataWrappers[i].Int16Value);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890778u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Int32"  and not(@internal)]/*' />
    public DB2Int32 GetDB2Int32(Int32 i)
    {
      // Same shape as GetDB2Int16, with DWTypes.Int32 for the null test and Int32Value for the
      // result.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890779u, 11u, 0, i ) ;
      }
      try
      {
       	if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Int32)
          {
            return DB2Int32.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Int32(m_dataWrappers[i].Int32Value);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890779u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Int64"  and not(@internal)]/*' />
    public DB2Int64 GetDB2Int64(Int32 i)
    {
      // Same shape as GetDB2Int16, with DWTypes.Int64 for the null test and Int64Value for the
      // result.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890780u, 11u, 0, i ) ;
      }
      try
      {
       	if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Int64)
          {
            return DB2Int64.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Int64(m_dataWrappers[i].Int64Value);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890780u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Real"  and not(@internal)]/*' />
    public DB2Real GetDB2Real(Int32 i)
    {
      // DB2Real pairs with the wrapper's Single tag. The null test compares with DWTypes.Single,
      // and the value comes from SingleValue, the same source GetFloat reads.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890781u, 11u, 0, i ) ;
      }
      try
      {
       	if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.Single)
          {
            return DB2Real.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Real(m_dataWrappers[i].SingleValue);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890781u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Real370"  and not(@internal)]/*' />
    public DB2Real370 GetDB2Real370(Int32 i)
    {
      // Null requires DWTypes.DB2Real370. A non-null value is returned as the wrapper already
      // holds it, rather than being constructed from a CLR primitive as GetDB2Real does.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446891078u, 11u, 0, i ) ;
      }
      try
      {
        if (IsDBNull(i))
        {
          if ( m_dataWrappers[i].DWType == DWTypes.DB2Real370)
          {
            return DB2Real370.Null ;
          }
          throw ADP.InvalidCast();
        }
        return m_dataWrappers[i].DB2Real370Value;
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446891078u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Time"  and not(@internal)]/*' />
    public DB2Time GetDB2Time(Int32 i)
    {
      // Null requires DWTypes.TimeSpan. A non-null DB2Time is constructed from TimeSpanValue, the
      // same value GetTime returns.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890783u, 11u, 0, i ) ;
      }
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.TimeSpan)
          {
            return DB2Time.Null;
          }
          throw ADP.InvalidCast();
        }
        return new DB2Time(m_dataWrappers[i].TimeSpanValue);
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890783u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2TimeStamp"  and not(@internal)]/*' />
    public DB2TimeStamp GetDB2TimeStamp(Int32 i)
    {
      // Null requires DWTypes.DB2TimeStamp, a different tag from the DateTime tag GetDB2Date
      // tests. The non-null value is the wrapper's DB2TimeStampValue, returned directly.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890784u, 11u, 0, i ) ;
      }
      try
      {
        if (IsDBNull(i))
        {
          if (m_dataWrappers[i].DWType == DWTypes.DB2TimeStamp)
          {
            return DB2TimeStamp.Null;
          }
          throw ADP.InvalidCast();
        }
        return m_dataWrappers[i].DB2TimeStampValue;
      }
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446890784u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Clob"  and not(@internal)]/*' />
    public DB2Clob GetDB2Clob(Int32 i)
    {
      // Delegated to the reader; the record makes no null or type test.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446891207u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetDB2Clob(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446891207u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2Blob"  and not(@internal)]/*' />
    public DB2Blob GetDB2Blob(Int32 i)
    {
      // Delegated to the reader, like GetDB2Clob.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446891206u, 11u, 0, i ) ;
      }
      try{return m_dataReader.GetDB2Blob(i);}
      finally
      {
        if (traceOn) 
        {
          DB2Trace.PDExit( 446891206u, 0, traceScopeId ) ;
        }
      }
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetXmlReader"  and not(@internal)]/*' />
    public XmlReader GetXmlReader(int i)
    {
      // This and the remaining members call the reader outside any try/finally and hold the result
      // in a local before tracing the exit. If the reader throws, PDExit is not called for the
      // member.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890808u, 11u, 0, i ) ;
      }
      
      XmlReader result = m_dataReader.GetXmlReader(i);
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890808u, 0, traceScopeId ) ;
      }
      return result;
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetXmlSaxReader"  and not(@internal)]/*' />
    public XmlReader GetXmlSaxReader(int i)
    {
      // Same shape as GetXmlReader, returning whatever the reader's GetXmlSaxReader gives for
      // column i.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890809u, 11u, 0, i ) ;
      }
      
      XmlReader result = m_dataReader.GetXmlSaxReader(i);
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890809u, 0, traceScopeId ) ;
      }
      return result;
    }


    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetXmlSchemaCollection"  and not(@internal)]/*' />
    public System.Xml.Schema.XmlSchemaCollection GetXmlSchemaCollection(int column)
    {
      // Three overloads look up an XmlSchemaCollection: by column ordinal, by xsrObjectId as a
      // long, and by a DB2XsrObjectId. Each forwards its argument unchanged to the matching reader
      // overload.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890810u, 11u, 0, column ) ;
      }
      System.Xml.Schema.XmlSchemaCollection result = m_dataReader.GetXmlSchemaCollection(column);
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890810u, 0, traceScopeId ) ;
      }
      return result;
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetXmlSchemaCollection"  and not(@internal)]/*' />
    public System.Xml.Schema.XmlSchemaCollection GetXmlSchemaCollection(long xsrObjectId)
    {
      // The long id is converted to a string for the entry trace, instead of being passed as an
      // integer like the column ordinals.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890811u, 5u, 0, xsrObjectId.ToString () ) ;
      }
      System.Xml.Schema.XmlSchemaCollection result = m_dataReader.GetXmlSchemaCollection(xsrObjectId);
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890811u, 0, traceScopeId ) ;
      }
      return result;
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetXmlSchemaCollection"  and not(@internal)]/*' />
    public System.Xml.Schema.XmlSchemaCollection GetXmlSchemaCollection(IBM.Data.DB2Types.DB2XsrObjectId xsrObjectId)
    {
      // The id's Value is read, and turned into a string, only when tracing is on. The struct
      // itself goes to the reader unchanged.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890812u, 5u, 0, xsrObjectId.Value.ToString() ) ;
      }
      System.Xml.Schema.XmlSchemaCollection result = m_dataReader.GetXmlSchemaCollection(xsrObjectId);
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890812u, 0, traceScopeId ) ;
      }
      return result;
    }

    /// <include file='../common/ExternalAPIs.xml' path='docs/class[@name="DB2Record" and not(@internal)]/*[@name="GetDB2XsrObjectId"  and not(@internal)]/*' />
    public DB2XsrObjectId GetDB2XsrObjectId(int column)
    {
      // Returns the reader's DB2XsrObjectId for the column, which fits the DB2XsrObjectId overload
      // of GetXmlSchemaCollection above. As in the XML members, exit tracing is skipped if the
      // reader throws.
      bool traceOn = DB2Trace.IsTraceOn();
      ulong traceScopeId = 0;
      if ( traceOn )
      {
        DB2Trace.PDEntry1 ( 446890788u, 11u, 0, column ) ;
      }
      DB2XsrObjectId result = m_dataReader.GetDB2XsrObjectId(column) ;
      if (traceOn) 
      {
        DB2Trace.PDExit( 446890788u, 0, traceScopeId ) ;
      }
      return result;
    }
  }
}
