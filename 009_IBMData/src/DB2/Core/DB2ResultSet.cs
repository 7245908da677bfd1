using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlTypes;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Text;
using System.Security;
using System.Security.Permissions;
using System.Xml;
using System.Xml.Schema;
using IBM.Data.DB2Types;

namespace IBM.Data.DB2
{
  /// <summary>
  /// DB2 scrollable result set.
  /// </summary>
  /// <remarks>This object can be used to stand alone to execute queries against
  /// a database.  It emulates certain behaviors of both a <see cref="DB2DataReader"/>
  /// and can emulate the updatability of a <see cref="DB2DataAdapter"/> on the fetched
  /// data.  This object is not connected with the database in any way outside the
  /// live instance of the object (IE it can be independently created and used apart
  /// from other data manipulation objects).  This object is not like the DataReader
  /// as it is scrollable if you specify the cursor type to be scrollable.
  /// <para>The DataReader forward only behavior can be achieved by configuring the
  /// <see cref="DB2Command.CursorType"/> as forward-only.</para>
  /// <para>Creation of this object follows the pattern of first creating a command
  /// object and then from that command note the desired behavior through command
  /// properties, then explicitly call the <see cref="DB2Command.ExecuteResultSet()"/>
  /// family of functions to execute the query and create an instance of this object.</para>
  /// </remarks>
  public sealed class DB2ResultSet :
    MarshalByRefObject, IDB2GetTypedData, IDB2SetTypedData, IDataReader, IDataRecord, IDisposable, System.Collections.IEnumerable
  {
    private DB2CursorType m_cursorType;
    private bool m_skipDeleted;
    private DB2DataReader m_dataReader;
    private string m_quotedBaseTableName;
    private DB2Connection m_connection;
    private IntPtr m_stmt;
    private string m_cursorName;
    private bool m_isDeleted;
    private MetaData[] m_metaData;
    private DB2DataWrapperCollection m_dataWrappers;
    private DB2DeleteWcoParameters m_deleteWcoParams;
    private DB2ExecResultSetParameters m_execResultSetParams;
    private int m_recordsAffected = -1;

    /// <summary>Number of rows fetched in one block.</summary>
    /// <value>Rows per block</value>
    public int BlockForNRows
    {
      get
      {
        pdApiEntry(1494);
        pdApiExit1(1494,
          0,
          PD_TYPE_SINT,
          0,
          m_dataReader.BlockForNRows);
        return m_dataReader.BlockForNRows;
      }
      set
      {
        pdApiEntry1(1495,
          PD_TYPE_SINT,
          0,
          value);
        m_dataReader.BlockForNRows = value;
        pdApiExit(1495);
      }
    }

    /// <summary>
    /// The constructor copies the statement handle and settings out of the reader once. Later
    /// changes to the reader are only picked up again in NextResult.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal unsafe DB2ResultSet(DB2DataReader dataReader)
    {
      pdFncEntry(847);
      m_dataReader = dataReader;
      m_cursorType = dataReader.CursorType;
      m_connection = dataReader.Connection;
      m_dataWrappers = dataReader.DataWrappers;
      m_stmt = dataReader.Statement;
      m_skipDeleted = dataReader.SkipDeleted;

      pdFncData2(
        847,
        10,
        PD_TYPE_SINT,
        0,
        (int)m_cursorType,
        PD_TYPE_BOOL,
        0,
        m_skipDeleted
      );
      // iSize tells native code the struct layout size. fRebuildStmt starts at 1 so the first
      // positioned delete builds its statement.
      m_deleteWcoParams.iSize = sizeof(DB2DeleteWcoParameters);
      m_deleteWcoParams.hStmt = m_stmt;
      m_deleteWcoParams.fRebuildStmt = 1;
      // The timeout is taken when the result set is created. Changing the command's timeout
      // afterwards has no effect here.
      m_deleteWcoParams.iCommandTimeout = m_dataReader.Command.CommandTimeout;
      m_execResultSetParams.iSize = sizeof(DB2ExecResultSetParameters);
      m_execResultSetParams.hStmt = m_stmt;
      m_execResultSetParams.iCommandTimeout = m_dataReader.Command.CommandTimeout;
      // With zero columns there is no base table. m_metaData and the table name stay null, and
      // Update and Delete then have nothing to build from.
      if ( m_dataReader.FieldCount > 0 )
      {
        m_metaData = m_dataReader.MetaData;
        m_quotedBaseTableName = dataReader.GetQuotedQualifiedBaseTableName(0);
      }
      pdFncData1(
        847,
        50,
        PD_TYPE_BOOL,
        m_quotedBaseTableName == null ? 0 : m_quotedBaseTableName.Length,
        m_quotedBaseTableName
      );
      pdFncExit(847);
    }
    /// Standard implementation of IDisposable.Dispose
    public void Dispose()
    {
      // Disposing closes the shared reader, so the reader's own object must not be used
      // afterwards.
      pdApiEntry(850);
      (m_dataReader as IDisposable).Dispose();
      pdApiExit(850);
    }
    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      // The enumerator closes the connection at the end only if the command was run with
      // CloseConnection.
      return new DbEnumerator(this, m_dataReader.IsBehavior(CommandBehavior.CloseConnection));
    }

    /// <summary>Determine if the result set will cache the fetched the data.</summary>
    /// <value>True - cache the fetched data</value>
    /// <remarks>If true, the DB2ResultSet will cache fetched rows of data.  The
    /// caching capability allows the DB2ResultSet to be able to scroll the query
    /// results.  If this is false, the DB2ResultSet can only move forward (and
    /// the data values read are discarded as the new row of data is fetched).
    /// Default is that cache is on (true).</remarks>
    public bool CacheData
    {
      get
      {
        pdApiEntry(1752);
        pdApiExit1(1752,
          0,
          PD_TYPE_BOOL,
          0,
          m_dataReader.CacheData);
        return m_dataReader.CacheData;
      }
      set
      {
        pdApiEntry1(1753,
          PD_TYPE_BOOL,
          0,
          value);
        m_dataReader.CacheData = value;
        pdApiExit(1753);
      }
    }
    /// <summary>Create an record from the result set meta data.</summary>
    /// <returns>An instane of a <see cref="DB2UpdatableRecord"/> class.</returns>
    /// <remarks>This object can be used (i.e. does not have to be used) to
    /// provide the data for an update, delete, or insert operation.
    /// This  rule also applies to when
    /// autocommit is off - i.e. the transaction semantics for row locks and
    /// locks will be followed and the updates will not be committed until the
    /// application explicitly commits.</remarks>
    public DB2UpdatableRecord CreateRecord()
    {
      pdApiEntry(845);
      // Closed is checked before Updatable because the Updatable getter also throws on a closed
      // cursor, with a different method name.
      if ( IsClosed )
        throw ADP.CursorClosed("CreateRecord");
      DB2UpdatableRecord record;
      // A read-only cursor throws, and pdApiExit is then skipped for this call because no finally
      // is used here.
      if ( Updatable )
      {
        // The new reader shares the buffer definitions and metadata but not the current row, so a
        // record starts empty and fills in the same column layout.
        DB2DataReader dataReader = new DB2DataReader(
          m_dataReader.sqlddDefOutput,
          m_dataReader.sqlddDefColInfo,
          m_dataReader.MetaData,
          m_connection);
        record = new DB2UpdatableRecord(this, dataReader, FieldCount);
      }
      else
        throw ADP.NeedsUpdatableCursor("CreateRecord");
      pdApiExit(845);
      return record;
    }

    /// <summary>
    /// The recursion or "nesting" level for the current result set.
    /// </summary>
    /// <remarks>
    /// <para>Multiple result sets can be recursed into simply by calling
    /// <see cref="NextResult()"/>.  When a call is made, it results in calling
    /// back into the database.  This bumps the level up by 1.</para>
    /// <para>If you have three result sets that result in the following values for 
    /// <see cref="Depth"/> injections listed below, then the effective depth of 
    /// recursion is 1:
    /// <list type="bullet">
    ///   <item><see cref="Depth"/>==0</item>
    ///   <item><see cref="Depth"/>==1</item>
    ///   <item><see cref="Depth"/>==2</item>
    /// </list>
    /// </para>
    /// <para>Since the algorithm followed by <see cref="NextResult()"/> is re-entrant
    /// to the same level that you are currently at - the <see cref="Depth"/> does not
    /// decrement when you go past end of results.  This then implies that unless
    /// you can prove the exact level you entered at, you cannot have a logical
    /// stopping point in the algorithm based on the depth only.  The termination
    /// of loop ends when a call to <see cref="NextResult()"/> results in a
    /// value false.  This is standard ADO.NET behavior for DataReader.</para>
    /// </remarks>
    /// <value>Depth&gt;=0</value>
    public int Depth
    {
      get
      {
        pdApiEntry(849);
        try
        {
          return m_dataReader.Depth;
        }
        finally
        {
          pdApiExit(849);
        }
      }
    }

    /// <summary>
    /// Indicates if the DB2ResultSet contains data.
    /// </summary>
    /// <value>True if the DB2ResultSet contains data</value>
    public bool HasRows
    {
      get
      {
        pdApiEntry(899);
        try
        {
          return m_dataReader.HasRows;
        }
        finally
        {
          pdApiExit(899);
        }
      }
    }

    /// <summary>Determine if the result set is closed.</summary>
    /// <value>True if the result set is closed</value>
    /// <remarks>This implies that data is no longer able to be read
    /// from the result set, that row by row locks may have been released.
    /// Note that this has no effect on what was committed to the database -
    /// in transactions updated rows will be changed in the database
    /// based on the autocommit setting and having not explicitly committed
    /// or explicitly ran SQL COMMIT statement.</remarks>
    public bool IsClosed
    {
      get
      {
        pdApiEntry(901);
        try
        {
          return m_dataReader.IsClosed;
        }
        finally
        {
          pdApiExit(901);
        }
      }
    }

    /// <summary>
    /// From the last operation, the number of records affected.
    /// This refers to an update operation - see <see cref="Insert"/>,
    /// <see cref="Update"/>, and <see cref="Delete"/>.
    /// </summary>
    /// <remarks>This value is reset to -1 if <see cref="NextResult()"/> moves
    /// to next resultset.  It is also purposely invalidated otherwise to prevent
    /// meaningless values to be returned (as update operations would invalidate
    /// the results of read operations and vice versa,</remarks>
    /// <value>-1 if not valid (for example if <see cref="NextResult()"/> moved
    /// to another result set, or the number of rows affected by update operations
    /// as follows:
    /// <list type="bullet">
    /// <item>0 - unsuccessful</item>
    /// <item>1 - successful</item>
    /// </list>
    /// </value>
    public int RecordsAffected
    {
      get
      {
        pdApiEntry(914);
        pdApiExit1(914,
          0,
          PD_TYPE_SINT,
          0,
          m_recordsAffected);
        return m_recordsAffected;
      }
    }

    /// <summary>Is the result set scrollable?</summary>
    /// <value>True if the cursor is scrollable</value>
    public bool Scrollable
    {
      get
      {
        pdApiEntry(915);
        bool scrollable = false;
        try
        {
          if ( IsClosed )
            throw ADP.CursorClosed("Scrollable");
          // Every type other than ForwardOnly counts as scrollable, including Static.
          scrollable = m_cursorType != DB2CursorType.ForwardOnly;
        }
        finally
        {
          pdApiExit1(915,
            0,
            PD_TYPE_BOOL,
            0,
            scrollable);
        }
        return scrollable;
      }
    }

    /// <summary>Is the result set sensitive?</summary>
    /// <value>True if the cursor is sensitive to updates</value>
    public bool Sensitive
    {
      get
      {
        pdApiEntry(916);
        bool sensitive = false;
        try
        {
          if ( IsClosed )
            throw ADP.CursorClosed("Sensitive");
          // Static is scrollable but not sensitive, so only Keyset and Dynamic style cursors
          // report true.
          sensitive = m_cursorType != DB2CursorType.ForwardOnly &&
            m_cursorType != DB2CursorType.Static;
        }
        finally
        {
          pdApiExit1(916,
            0,
            PD_TYPE_BOOL,
            0,
            sensitive);
        }
        return sensitive;
      }
    }

    /// <summary>Determine if the result set is updatable.</summary>
    /// <value>True if the cursor is updatable</value>
    public bool Updatable
    {
      get
      {
        pdApiEntry(952);
        bool updatable = false;
        try
        {
          if ( IsClosed )
            throw ADP.CursorClosed("Updatable");
          updatable = m_dataReader.Updatable;
        }
        finally
        {
          pdApiExit1(952,
            0,
            PD_TYPE_BOOL,
            0,
            updatable);
        }
        return updatable;
      }
    }

    /// <summary>Get the type of cursor used for the result set.</summary>
    /// <remarks>The cursor type is not explicitly specified.  Rather the algorithm
    /// is used to determine the probable cursor type based on results of
    /// calling the DB2 callable API.  The algorithm to determine the CursorType
    /// is as follows:
    /// <list type="table">
    ///   <listheader><term>CursorType</term><description>Criteria.</description></listheader>
    ///   <item><term>CursorType.ForwardOnly</term>
    ///     <description>We got less than 5 rows in a DML query such
    ///     as SELECT (this will imply that scrollability
    ///     is not an option because of memory constraints,useless for
    ///     scrollability).</description></item>
    ///   <item><term>CursorType.Keyset</term>
    ///     <description>We get atleast 5 rows and also we get a KEYSET_SIZE
    ///     specification from API that is less than the number of rows. (this says we can try
    ///     to give better results with concurrency by getting the key part
    ///     of the row to be able to detect if someone
    ///     else has changed it before we commit - note we may still fetch
    ///     the entire row - but we want to know how to distinguish
    ///     concurrent updaters altered the row from updates we are performing).
    ///     </description></item>
    ///   <item><term>CursorType.Dynamic</term>
    ///     <description>This is selected when maximum possible performance is
    ///     desired and you are indicating you need to know or see the changes
    ///     made by other users at the same time.</description></item>
    /// </list>
    /// The application explicitly can indicate the CursorType by setting it via
    /// calls to <see cref="DB2Command.CursorType"/>.  If this is done, then the
    /// API behavior settings in <see cref="DB2Command"/> will be ignored if their
    /// values are in contradiction to the CursorType.
    /// </remarks>
    /// <value>Cursor type</value>
    public DB2CursorType CursorType
    {
      get
      {
        pdApiEntry(846);
        // The exit trace is written before the closed check, so a throw still leaves a matching
        // exit record.
        pdApiExit1(846,
          0,
          PD_TYPE_SINT,
          0,
          (int)m_cursorType);
        if ( IsClosed )
          throw ADP.CursorClosed("CursorType");
        return m_cursorType;
      }
    }

    /// <summary>
    /// Determine if the current row is deleted.
    /// </summary>
    /// <remarks>Only certain cursors in DB2 support the concept of
    /// detecting deleted rows.  If individual concurrency control
    /// is needed, explicit concurrency management can be written
    /// to test all columns of a row is in agreement with their
    /// response of their original values.  If this returns true, then
    /// this method <see cref="ReadAbsolute()"/> must be called
    /// to get the row rather than simply calling <see cref="Read()"/>.</remarks>
    /// <value>True if the row has been deleted</value>
    public bool IsDeleted
    {
      get
      {
        pdApiEntry(903);
        pdApiExit1(903,
          0,
          PD_TYPE_BOOL,
          0,
          m_isDeleted);
        if ( IsClosed )
          throw ADP.CursorClosed("IsDeleted");
        return m_isDeleted;
      }
    }

    /// <summary>Determine if deleted rows are skipped or not skipped.</summary>
    /// <value>True if the row has been deleted</value>
    /// <remarks>Even in cases when row level locking is not required, DB2 by
    /// default optimizes to lock the current row of a cursor.  As such, even if
    /// concurrency is optimized the semantics of certain API's will suggest that
    /// you are in the transaction and that applying updates may not apply off
    /// line (at that point some data value may have changed which would cause
    /// your transaction to fail).</remarks>
    public bool SkipDeleted
    {
      get
      {
        pdApiEntry(951);
        pdApiExit1(951,
          0,
          PD_TYPE_BOOL,
          0,
          m_skipDeleted);
        if ( IsClosed )
          throw ADP.CursorClosed("SkipDeleted");
        return m_skipDeleted;
      }
    }

    /// <summary>
    /// For the current row - how many columns are in it?
    /// </summary>
    /// <value>Number of columns in table or SQL query</value>
    /// <remarks>This value is fixed for the life of the result set.</remarks>
    public int FieldCount
    {
      get
      {
        pdApiEntry(851);
        try
        {
          return m_dataReader.FieldCount;
        }
        finally
        {
          pdApiExit(851);
        }
      }
    }

    /// <summary>Close an open result set.</summary>
    /// <remarks>Has the same behavior as calling <see cref="Dispose()"/>.
    /// This is an instance method.</remarks>
    public void Close()
    {
      pdApiEntry(844);
      Dispose();
      pdApiExit(844);
    }

    /// <summary>Not Supported.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Not SUpported</returns>
    /// <remarks>Not supported in DB2 .NET Provider.  This method
    /// is required because the .NET Framework requires all types
    /// to support the IDataReader interface.  There is no IDataReader
    /// in DB2 .NET Provider.</remarks>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public IDataReader GetData(int i)
    {
      pdApiEntry(870);
      try
      {
        // This always throws. The method exists only to satisfy IDataRecord.
        throw ADP.NotSupported();
      }
      finally
      {
        pdApiExit(870);
      }
    }

    /// <summary>Get weakly typed value for a specific column.</summary>
    /// <param name="i">Which column to get from current row.</param>
    /// <returns>The value for the column.  This is not byte copied until
    /// you have called Dispose on the DB2ResultSet object or
    /// <see cref="Read()"/> to advance a row</returns>
    public object this[int i]
    {
      get
      {
        pdApiEntry1(905,
          PD_TYPE_SINT,
          0,
          i);
        try
        {
          // A row marked as deleted has no readable values. Every getter that checks this flag
          // throws instead of returning stale buffer data.
          if ( m_isDeleted )
            throw ADP.RowsHasBeenDeleted("Item");
          return m_dataReader[i];
        }
        finally
        {
          pdApiExit(905);
        }
      }
    }

    /// <summary>Get weakly typed value for a specific column.</summary>
    /// <param name="value">Which column to get from current row.</param>
    /// <returns>The value for the column.  This is not byte copied until
    /// you have called Dispose on the DB2ResultSet object or
    /// <see cref="Read()"/> to advance a row</returns>
    public object this[string value]
    {
      get
      {
        pdApiEntry1(906,
          PD_TYPE_STRING,
          0,
          value);
        try
        {
          if ( m_isDeleted )
            throw ADP.RowsHasBeenDeleted("Item");
          return m_dataReader[value];
        }
        finally
        {
          pdApiExit(906);
        }
      }
    }

    /// <summary>Get the name of a database type for a specific column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Name of the database type</returns>
    public string GetDataTypeName(int i)
    {
      pdApiEntry1(871,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        return m_dataReader.GetDataTypeName(i);
      }
      finally
      {
        pdApiExit(871);
      }
    }

    /// <summary>Get the weak .NET type that would be referenced when
    /// calling <see cref="GetValue(int)"/>.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Weak .NET reference type for the column.</returns>
    public Type GetFieldType(int i)
    {
      pdApiEntry1(876,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        return m_dataReader.GetFieldType(i);
      }
      finally
      {
        pdApiExit(876);
      }
    }

    /// <summary>Get the name of the column of the current row.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Name of the column</returns>
    public string GetName(int i)
    {
      pdApiEntry1(882,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        return m_dataReader.GetName(i);
      }
      finally
      {
        pdApiExit(882);
      }
    }

    /// <summary>Get column ordinal based on name of the column</summary>
    /// <param name="value">Name of the column</param>
    /// <returns>Column ordinal</returns>
    public int GetOrdinal(string value)
    {
      pdApiEntry(883);
      try
      {
        return m_dataReader.GetOrdinal(value);
      }
      finally
      {
        pdApiExit(883);
      }
    }

    /// <summary>Get weakly typed value (as in <see cref="Item"/> but
    /// as a function call.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Weakly typed value for the column</returns>
    public object GetValue(int i)
    {
      pdApiEntry1(888,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetValue");
        return m_dataReader.GetValue(i);
      }
      finally
      {
        pdApiExit(888);
      }
    }

    /// <summary>Returns all column values for the row.</summary>
    /// <param name="values">Array of objects.  This must be non-null,
    /// and it must be sized 1..<see cref="FieldCount"/>.</param>
    /// <returns>The actual number of values returned.</returns>
    public int GetValues(object[] values)
    {
      pdApiEntry(889);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetValues");
        // The array is passed as is, and the returned count comes from the reader.
        return m_dataReader.GetValues((object[])values);
      }
      finally
      {
        pdApiExit(889);
      }
    }

    /// <summary>
    /// Gets a DB2 specific value for the column.  This takes DB2 SpecificTypes
    /// such as DB2Decimal
    /// for DB2 data types such as DECIMAL or NUMERIC.
    /// </summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>DB2 type specific value from DB2Types namespace</returns>
    public object GetDB2Value(int i)
    {
      pdApiEntry1(1221,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Value");
        return m_dataReader.GetDB2Value(i);
      }
      finally
      {
        pdApiExit(1221);
      }
    }

    /// <summary>Returns DB2 specific values for each column of the row.</summary>
    /// <param name="values">Array of objects.  This must be non-null,
    /// and it must be sized 1..<see cref="FieldCount"/>.</param>
    /// <returns>The actual number of values returned.</returns>
    public int GetDB2Values(object[] values)
    {
      pdApiEntry(1222);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Values");
        return m_dataReader.GetDB2Values((object[])values);
      }
      finally
      {
        pdApiExit(1222);
      }
    }

    /// <summary>Determine if a column value is NULL or not.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>True if the value is NULL</returns>
    public bool IsDBNull(int i)
    {
      pdApiEntry1(902,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("IsDBNull");
        return m_dataReader.IsDBNull(i);
      }
      finally
      {
        pdApiExit(902);
      }
    }

    /// <summary>Set value to NULL - affects update/delete only</summary>
    /// <param name="i">Column ordinal</param>
    /// <remarks>The value is NOT changed in the row 
    /// until applying an update.</remarks>
    public void SetNull(int i)
    {
      pdApiEntry1(945,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetNull");
        // This only marks the pending value as NULL. The row changes only when Update runs.
        m_dataReader.SetNull(i);
      }
      finally
      {
        pdApiExit(945);
      }
    }

    /// <summary>Is the value set to Default? (affects update/delete only).</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>True if the value is set to DEFAULT</returns>
    public bool IsSetAsDefault(int i)
    {
      pdApiEntry1(904,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("IsSetAsDefault");
        return m_dataReader.IsSetAsDefault(i);
      }
      finally
      {
        pdApiExit(904);
      }
    }

    //
    // VISUALLY SORTING ALGORITHM:
    // Sap.NET Keywords:  Get<<.NET Typename>>
    // DB2 .NET Provider specific types added for both getting
    // and setting which are not in the normal IDataRecord family:
    // any command where DB2Type is provided to the method
    // get type information for their column (can be done once).
    // make performing sequential fetches fast (short pathlength).
    //

    /// <summary>Get data as a <see cref="byte"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="byte"/></returns>
    public byte GetByte(int i)
    {
      pdApiEntry1(853,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        // This always throws InvalidCast, whatever the column type.
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(853);
      }
    }
    /// <summary>Get data as a <see cref="char"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="char"/></returns>
    public char GetChar(int i)
    {
      pdApiEntry1(855,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetChar");
        return m_dataReader.GetChar(i);
      }
      finally
      {
        pdApiExit(855);
      }
    }
    /// <summary>Get data as a <see cref="Int16"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="Int16"/></returns>
    public Int16 GetInt16(int i)
    {
      pdApiEntry1(879,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetInt16");
        return m_dataReader.GetInt16(i);
      }
      finally
      {
        pdApiExit(879);
      }
    }

    /// <summary>Get data as a <see cref="int"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="int"/></returns>
    public int GetInt32(int i)
    {
      pdApiEntry1(880,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetInt32");
        return m_dataReader.GetInt32(i);
      }
      finally
      {
        pdApiExit(880);
      }
    }

    /// <summary>Get data as a <see cref="long"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="long"/></returns>
    public Int64 GetInt64(int i)
    {
      pdApiEntry1(881,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetInt64");
        return m_dataReader.GetInt64(i);
      }
      finally
      {
        pdApiExit(881);
      }
    }

    /// <summary>Get data as a <see cref="bool"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="bool"/></returns>
    public bool GetBoolean(int i)
    {
      pdApiEntry1(852,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetBoolean");
        return m_dataReader.GetBoolean(i);
      }
      finally
      {
        pdApiExit(852);
      }
    }

    /// <summary>Get data as a <see cref="float"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="float"/></returns>
    public float GetFloat(int i)
    {
      pdApiEntry1(877,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetFloat");
        return m_dataReader.GetFloat(i);
      }
      finally
      {
        pdApiExit(877);
      }
    }

    /// <summary>Get data as a <see cref="DateTime"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DateTime"/></returns>
    public DateTime GetDate(int i)
    {
      pdApiEntry1(872,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDate");
        return m_dataReader.GetDate(i);
      }
      finally
      {
        pdApiExit(872);
      }
    }

    /// <summary>Get data as a <see cref="DateTime"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DateTime"/></returns>
    public DateTime GetDateTime(int i)
    {
      pdApiEntry1(873,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDateTime");
        return m_dataReader.GetDateTime(i);
      }
      finally
      {
        pdApiExit(873);
      }
    }

    /// <summary>Get data as a <see cref="decimal"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="decimal"/></returns>
    public decimal GetDecimal(int i)
    {
      pdApiEntry1(874,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDecimal");
        return m_dataReader.GetDecimal(i);
      }
      finally
      {
        pdApiExit(874);
      }
    }

    /// <summary>Get data as a <see cref="DB2Decimal"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Decimal"/></returns>
    public DB2Decimal GetDB2Decimal(int i)
    {
      pdApiEntry1(859,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Decimal");
        return m_dataReader.GetDB2Decimal(i);
      }
      finally
      {
        pdApiExit(859);
      }
    }

    /// <summary>Get data as a <see cref="DB2DecimalFloat"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Decimal"/></returns>
    public DB2DecimalFloat GetDB2DecimalFloat(int i)
    {
      pdApiEntry1(1219,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2DecimalFloat");
        return m_dataReader.GetDB2DecimalFloat(i);
      }
      finally
      {
        pdApiExit(1219);
      }
    }

    /// <summary>Get data as a <see cref="double"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="double"/></returns>
    public double GetDouble(int i)
    {
      pdApiEntry1(875,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDouble");
        return m_dataReader.GetDouble(i);
      }
      finally
      {
        pdApiExit(875);
      }
    }

    /// <summary>Get data as a <see cref="Guid"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="Guid"/></returns>
    public Guid GetGuid(int i)
    {
      pdApiEntry1(878,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        // This always throws InvalidCast, so Guid values cannot be read through this method.
        throw ADP.InvalidCast();
      }
      finally
      {
        pdApiExit(878);
      }
    }

    /// <summary>Get data as a <see cref="string"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="string"/></returns>
    public String GetString(int i)
    {
      pdApiEntry1(885,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetString");
        return m_dataReader.GetString(i);
      }
      finally
      {
        pdApiExit(885);
      }
    }

    /// <summary>Get data as a <see cref="DB2String"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="String"/></returns>
    public DB2String GetDB2String(int i)
    {
      pdApiEntry1(865,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        // Unlike most getters, this one does not check the deleted flag.
        return m_dataReader.GetDB2String(i);
      }
      finally
      {
        pdApiExit(865);
      }
    }
    /// <summary>Get data as a <see cref="TimeSpan"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="TimeSpan"/></returns>
    public TimeSpan GetTime(int i)
    {
      pdApiEntry1(886,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetTime");
        return m_dataReader.GetTime(i);
      }
      finally
      {
        pdApiExit(886);
      }
    }
    /// <summary>Get data as a <see cref="TimeSpan"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="TimeSpan"/></returns>
    public TimeSpan GetTimeSpan(int i)
    {
      pdApiEntry1(887,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetTimeSpan");
        return m_dataReader.GetTimeSpan(i);
      }
      finally
      {
        pdApiExit(887);
      }
    }
    /// <summary>Retrieve a copy of a subset of <see cref="byte"/> data (such as
    /// for obtaining a large object one chunk at a time).</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="dataIndex">The source <see cref="byte"/> index to read from.</param>
    /// <param name="buffer">The buffer <see cref="byte"/> data to write into.</param>
    /// <param name="bufferIndex">The buffer location to begin writing into.</param>
    /// <param name="length">The amount to be written into buffer from the source data.</param>
    /// <returns>The actual number of <see cref="byte"/> copied</returns>
    /// <remarks>This is a copy.  Reexcuting the query against the database will not
    /// change the value.  You can alter this copy and that will have no effect either
    /// on the result set data in progress or result set if reexecuted in the future).</remarks>
    public long GetBytes(int i, long dataIndex, byte[] buffer, int bufferIndex, int length)
    {
      pdApiEntry(854);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetBytes");
        // Bounds for dataIndex, buffer and length are left to the reader.
        return m_dataReader.GetBytes(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        pdApiExit(854);
      }
    }
    /// <summary>Get data as a <see cref="DB2Binary"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Binary"/></returns>
    public DB2Binary GetDB2Binary(int i)
    {
      pdApiEntry1(857,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        // This passes through without the deleted-row check.
        return m_dataReader.GetDB2Binary(i);
      }
      finally
      {
        pdApiExit(857);
      }
    }
    /// <summary>Get data as a <see cref="DB2RowId"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2RowId"/></returns>
    public DB2RowId GetDB2RowId(int i)
    {
      pdApiEntry1(1112,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        // This passes through without the deleted-row check.
        return m_dataReader.GetDB2RowId(i);
      }
      finally
      {
        pdApiExit(1112);
      }
    }
    /// <summary>Retrieve a copy of a subset of <see cref="char"/> data (such as
    /// for obtaining a large object one chunk at a time).</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="dataIndex">The source <see cref="char"/> index to read from.</param>
    /// <param name="buffer">The buffer <see cref="char"/> data to write into.</param>
    /// <param name="bufferIndex">The buffer location to begin writing into.</param>
    /// <param name="length">The amount to be written into buffer from the source data.</param>
    /// <returns>The actual number of <see cref="char"/> copied</returns>
    /// <remarks>This is a copy.  Reexcuting the query against the database will not
    /// change the value.  You can alter this copy and that will have no effect either
    /// on the result set data in progress or result set if reexecuted in the future).</remarks>
    public long GetChars(int i, long dataIndex, char[] buffer, int bufferIndex, int length)
    {
      pdApiEntry(856);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetChars");
        return m_dataReader.GetChars(i, dataIndex, buffer, bufferIndex, length);
      }
      finally
      {
        pdApiExit(856);
      }
    }
    /// <summary>Get data as a <see cref="DB2Xml"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Xml"/></returns>
    public DB2Xml GetDB2Xml(int i)
    {
      pdApiEntry1(868,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        // This passes through without the deleted-row check.
        return m_dataReader.GetDB2Xml(i);
      }
      finally
      {
        pdApiExit(868);
      }
    }
    /// <summary>Get data as a <see cref="DB2Date"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Date"/></returns>
    public DB2Date GetDB2Date(int i)
    {
      pdApiEntry1(858,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Date");
        return m_dataReader.GetDB2Date(i);
      }
      finally
      {
        pdApiExit(858);
      }
    }
    /// <summary>Get data as a <see cref="DB2Double"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Double"/></returns>
    public DB2Double GetDB2Double(int i)
    {
      pdApiEntry1(860,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Double");
        return m_dataReader.GetDB2Double(i);
      }
      finally
      {
        pdApiExit(860);
      }
    }
    /// <summary>Get data as a <see cref="DB2Int16"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Int16"/></returns>
    public DB2Int16 GetDB2Int16(int i)
    {
      pdApiEntry1(861,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Int16");
        return m_dataReader.GetDB2Int16(i);
      }
      finally
      {
        pdApiExit(861);
      }
    }
    /// <summary>Get data as a <see cref="DB2Int32"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Int32"/></returns>
    public DB2Int32 GetDB2Int32(int i)
    {
      pdApiEntry1(862,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Int32");
        return m_dataReader.GetDB2Int32(i);
      }
      finally
      {
        pdApiExit(862);
      }
    }
    /// <summary>Get data as a <see cref="DB2Int64"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Int64"/></returns>
    public DB2Int64 GetDB2Int64(int i)
    {
      pdApiEntry1(863,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Int64");
        return m_dataReader.GetDB2Int64(i);
      }
      finally
      {
        pdApiExit(863);
      }
    }
    /// <summary>Get data as a <see cref="DB2Real"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Real"/></returns>
    public DB2Real GetDB2Real(int i)
    {
      pdApiEntry1(864,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Real");
        return m_dataReader.GetDB2Real(i);
      }
      finally
      {
        pdApiExit(864);
      }
    }
    /// <summary>Get data as a <see cref="DB2Real370"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Real370"/></returns>
    public DB2Real370 GetDB2Real370(int i)
    {
      pdApiEntry1(1105,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Real370");
        return m_dataReader.GetDB2Real370(i);
      }
      finally
      {
        pdApiExit(1105);
      }
    }
    /// <summary>Get data as a <see cref="DB2Time"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Time"/></returns>
    public DB2Time GetDB2Time(int i)
    {
      pdApiEntry1(866,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Time");
        return m_dataReader.GetDB2Time(i);
      }
      finally
      {
        pdApiExit(866);
      }
    }
    /// <summary>Get data as a <see cref="DB2TimeStamp"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2TimeStamp"/></returns>
    public DB2TimeStamp GetDB2TimeStamp(int i)
    {
      pdApiEntry1(867,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2TimeStamp");
        return m_dataReader.GetDB2TimeStamp(i);
      }
      finally
      {
        pdApiExit(867);
      }
    }
    /// <summary>Get data as a <see cref="DB2DateTime"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2DateTime"/></returns>
    public DB2DateTime GetDB2DateTime(int i)
    {
      pdApiEntry1(1768,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2DateTime");
        return m_dataReader.GetDB2DateTime(i);
      }
      finally
      {
        pdApiExit(1768);
      }
    }
    /// <summary>Get data as a <see cref="DB2Clob"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Clob"/></returns>
    public DB2Clob GetDB2Clob(int i)
    {
      pdApiEntry1(1232,
        PD_TYPE_SINT,
        0,
        i);
      try
        {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Clob");
        return m_dataReader.GetDB2Clob(i);
      }
      finally
      {
        pdApiExit(1232);
      }
    }
    /// <summary>Get data as a <see cref="DB2Blob"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="DB2Blob"/></returns>
    public DB2Blob GetDB2Blob(int i)
    {
      pdApiEntry1(1231,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("GetDB2Blob");
        return m_dataReader.GetDB2Blob(i);
      }
      finally
      {
        pdApiExit(1231);
      }
    }
    /// <summary>Get data as a <see cref="XmlReader"/></summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="XmlReader"/></returns>
    public XmlReader GetXmlReader(int i)
    {
      pdApiEntry1(890,
        PD_TYPE_SINT,
        0,
        i);
      // There is no try/finally here, so a throw skips the exit trace.
      if ( m_isDeleted )
        throw ADP.RowsHasBeenDeleted("GetXmlReader");
      XmlReader reader = m_dataReader.GetXmlReader(i);
      pdApiExit(890);
      return reader;
    }
    /// <summary>Get data as a <see cref="XmlReader"/>.  This is exactly equivalent to
    /// <see cref="GetXmlReader(int)"/> in that the XmlReader that is given to
    /// the application is xml fully validated, well formed checked, and any
    /// attempts to improperly manipulate the Xml Reader results in an exception.</summary>
    /// <param name="i">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="XmlReader"/></returns>
    public XmlReader GetXmlSaxReader(int i)
    {
      pdApiEntry1(891,
        PD_TYPE_SINT,
        0,
        i);
      // There is no try/finally here, so a throw skips the exit trace.
      if ( m_isDeleted )
        throw ADP.RowsHasBeenDeleted("GetXmlSaxReader");
      XmlReader saxReader = m_dataReader.GetXmlSaxReader(i);
      pdApiExit(891);
      return saxReader;
    }
    /// <summary>Get data as a <see cref="XmlSchema"/>.  This is like <see cref="GetXmlReader(int)"/>, but
    /// the primary functional difference is the object that represents the XML data.  In this case all the
    /// types are Xml Schema types so it can be assigned and persisted from disk.  Since the SQL and the
    /// table definition does not change they are identical results, except that the provider has had to
    /// convert from XML Schema to Xml Nodes (which are much larger objects in memory).  If you need Db2xmlCLI
    /// object - use <see cref="GetDB2Xml(int)"/>, which will return a handle to a Db2xmlCLI implementation but
    /// in the ADO.NET model.</summary>
    /// <param name="column">Column ordinal</param>
    /// <returns>Data accessed as a <see cref="XmlSchema"/></returns>
    public XmlSchemaSet GetXmlSchemaSet(int column)
    {
      pdApiEntry1(895,
        PD_TYPE_SINT,
        0,
        column);
      // There is no deleted-row check here. The schema depends on the column, not on the row
      // values.
      XmlSchemaSet schemaSet = m_dataReader.GetXmlSchemaSet(column);
      pdApiExit(895);
      return schemaSet;
    }
    /// <summary>Gets an XmlSchemaSet directly based on the XSR Object ID.</summary>
    /// <param name="xsrObjectId">XSR Object ID</param>
    /// <returns>.NET XML schema type</returns>
    public XmlSchemaSet GetXmlSchemaSet(long  xsrObjectId)
    {
      // The long id is traced as a string because the trace types include no 64-bit integer.
      pdApiEntry1(896,
        PD_TYPE_STRING,
        0,
        xsrObjectId.ToString());
      XmlSchemaSet schemaSet = m_dataReader.GetXmlSchemaSet(xsrObjectId);
      pdApiExit(896);
      return schemaSet;
    }
	/// <summary>Gets an XmlSchemaSet directly based on the xml schema object ID.</summary>
	/// <param name="xsrObjectId">DB2XsrObjectId</param>
	/// <returns>.NET XML schema type</returns>
    public XmlSchemaSet GetXmlSchemaSet(DB2XsrObjectId xsrObjectId)
    {
      // Reads .Value, so the DB2XsrObjectId must hold a value or the tracing itself fails.
      pdApiEntry1(897,
        PD_TYPE_STRING,
        0,
        xsrObjectId.Value.ToString());
      XmlSchemaSet schemaSet = m_dataReader.GetXmlSchemaSet(xsrObjectId);
      pdApiExit(897);
      return schemaSet;
    }
    /// <summary>Returns the XML schema information for an XML column.</summary>
    /// <param name="column">Column ordinal</param>
    /// <returns>>DB2XsrObjectId value containing
    /// XML schema information for an XML column.</returns>
    public DB2XsrObjectId GetDB2XsrObjectId(int column)
    {
      pdApiEntry1(869,
        PD_TYPE_SINT,
        0,
        column);
      // There is no try/finally here, so a throw skips the exit trace.
      if ( m_isDeleted )
        throw ADP.RowsHasBeenDeleted("GetDB2XsrObjectId");
      DB2XsrObjectId xsrObjectId = m_dataReader.GetDB2XsrObjectId(column);
      pdApiExit(869);
      return xsrObjectId;
    }

    //
    // VISUALLY SORTING ALGORITHM:
    // Sap.NET Keywords:  Set<<.NET Typename>>
    // DB2 .NET Provider specific types added for both getting
    // and setting which are not in the normal IDataRecord family:
    // any command where DB2Type is provided to the method
    // get type information for their column (can be done once).
    // make performing sequential fetches fast (short pathlength).
    //

    /// <summary>Set a value for update or insert.  This
    /// takes on the prime interface of item.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to store</param>
    /// <remarks>    
    ///  <para>Useful for update and insert operations.</para>  
    ///  <para> Sets the value in a row of data.
    ///  The value is not set at the row level (it is a pending value) until you 
    ///  call <see cref="Insert(DB2UpdatableRecord)"/> or <see cref="Update()"/></para></remarks>
    public void SetValue(int i, object value)
    {
      pdApiEntry1(949,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetValue");
        // Values are only buffered as pending until Update or Insert runs, and they are blocked on
        // a deleted row like the getters.
        m_dataReader.SetValue(i, value);
      }
      finally
      {
        pdApiExit(949);
      }
    }

    /// <summary>Set a value for update or insert.  This
    /// takes on the prime interface of item.</summary>
    /// <param name="values">Array of objects.  This must be non-null,
    /// and it must be sized 1..<see cref="FieldCount"/>.</param>
    /// <remarks>  
    ///  <para>Useful for update and insert operations.</para>  
    ///  <para> Sets the value in a row of data.
    ///  The value is not set at the row level (it is a pending value) until you 
    ///  call <see cref="Insert(DB2UpdatableRecord)"/> or <see cref="Update()"/></para></remarks>
    public void SetValues(object[] values)
    {
      pdApiEntry(950);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetValues");
        m_dataReader.SetValues(values);
      }
      finally
      {
        pdApiExit(950);
      }
    }
    /// <summary>Specify the column to use DB2 DEFAULT semantics for the prepared insert or update</summary>
    /// <param name="i">Column ordinal</param>
    public void SetDefault(int i)
    {
      pdApiEntry1(938,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDefault");
        // A column marked DEFAULT is sent as the DEFAULT keyword, not as a value, in the next
        // Update or Insert.
        m_dataReader.SetDefault(i);
      }
      finally
      {
        pdApiExit(938);
      }
    }
    /// <summary>Set a <see cref="byte"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetByte(int i, byte value)
    {
      pdApiEntry1(918,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetByte");
        // There is no matching getter, because GetByte always throws, so a byte set here cannot be
        // read back through this class.
        m_dataReader.SetByte(i, value);
      }
      finally
      {
        pdApiExit(918);
      }
    }
    /// <summary>Set a <see cref="char"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetChar(int i, char value)
    {
      pdApiEntry1(920,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetChar");
        m_dataReader.SetChar(i, value);
      }
      finally
      {
        pdApiExit(920);
      }
    }
    /// <summary>Set a <see cref="Int16"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetInt16(int i, Int16 value)
    {
      pdApiEntry1(942,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetInt16");
        m_dataReader.SetInt16(i, value);
      }
      finally
      {
        pdApiExit(942);
      }
    }

    /// <summary>Set a <see cref="int"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetInt32(int i, Int32 value)
    {
      pdApiEntry1(943,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetInt32");
        m_dataReader.SetInt32(i, value);
      }
      finally
      {
        pdApiExit(943);
      }
    }

    /// <summary>Set a <see cref="long"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetInt64(int i, long value)
    {
      pdApiEntry1(944,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetInt64");
        m_dataReader.SetInt64(i, value);
      }
      finally
      {
        pdApiExit(944);
      }
    }

    /// <summary>Set a <see cref="bool"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetBoolean(int i, bool value)
    {
      pdApiEntry1(917,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetBoolean");
        m_dataReader.SetBoolean(i, value);
      }
      finally
      {
        pdApiExit(917);
      }
    }

    /// <summary>Set a <see cref="float"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetFloat(int i, float value)
    {
      pdApiEntry1(940,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetFloat");
        m_dataReader.SetFloat(i, value);
      }
      finally
      {
        pdApiExit(940);
      }
    }

    /// <summary>Set a <see cref="DateTime"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetDate(int i, DateTime value)
    {
      pdApiEntry1(935,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDate");
        m_dataReader.SetDate(i, value);
      }
      finally
      {
        pdApiExit(935);
      }
    }

    /// <summary>Set a <see cref="DateTime"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetDateTime(int i, DateTime value)
    {
      pdApiEntry1(936,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDateTime");
        m_dataReader.SetDateTime(i, value);
      }
      finally
      {
        pdApiExit(936);
      }
    }

    /// <summary>Set a <see cref="decimal"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetDecimal(int i, decimal value)
    {
      pdApiEntry1(937,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDecimal");
        m_dataReader.SetDecimal(i, value);
      }
      finally
      {
        pdApiExit(937);
      }
    }

    /// <summary>Set a <see cref="double"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetDouble(int i, double value)
    {
      pdApiEntry1(939,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDouble");
        m_dataReader.SetDouble(i, value);
      }
      finally
      {
        pdApiExit(939);
      }
    }

    /// <summary>Set a <see cref="Guid"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetGuid(int i, Guid value)
    {
      pdApiEntry1(941,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetGuid");
        m_dataReader.SetGuid(i, value);
      }
      finally
      {
        pdApiExit(941);
      }
    }

    /// <summary>Set a <see cref="string"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetString(int i, String value)
    {
      pdApiEntry1(946,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetString");
        m_dataReader.SetString(i, value);
      }
      finally
      {
        pdApiExit(946);
      }
    }

    /// <summary>
    /// Set a DB2 specific value for the column into a result set buffer for the row.
    /// These are provided for optimization purposes to allow for extraction
    /// of data into .NET structures that are as close to what the data are in
    /// the server and to have typesafety.
    /// </summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2String(int i, DB2String value)
    {
      pdApiEntry1(930,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2String");
        m_dataReader.SetDB2String(i, value);
      }
      finally
      {
        pdApiExit(930);
      }
    }
    /// <summary>Set a <see cref="TimeSpan"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetTime(int i, TimeSpan value)
    {
      pdApiEntry1(947,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetTime");
        m_dataReader.SetTime(i, value);
      }
      finally
      {
        pdApiExit(947);
      }
    }
    /// <summary>Set a <see cref="TimeSpan"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Value to set</param>
    public void SetTimeSpan(int i, TimeSpan value)
    {
      pdApiEntry1(948,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetTimeSpan");
        m_dataReader.SetTimeSpan(i, value);
      }
      finally
      {
        pdApiExit(948);
      }
    }
    /// <summary>Set a <see cref="byte"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="buffer"></param>
    public void SetBytes(int i, byte[] buffer)
    {
      pdApiEntry1(919,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetBytes");
        m_dataReader.SetBytes(i, buffer);
      }
      finally
      {
        pdApiExit(919);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Binary(int i, DB2Binary value)
    {
      pdApiEntry1(922,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Binary");
        m_dataReader.SetDB2Binary(i, value);
      }
      finally
      {
        pdApiExit(922);
      }
    }
    /// <summary>Set a <see cref="char"/> value - useful in updates/inserts</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="buffer"></param>
    public void SetChars(int i, char[] buffer)
    {
      pdApiEntry1(921,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetChars");
        m_dataReader.SetChars(i, buffer);
      }
      finally
      {
        pdApiExit(921);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Date(int i, DB2Date value)
    {
      pdApiEntry1(923,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Date");
        m_dataReader.SetDB2Date(i, value);
      }
      finally
      {
        pdApiExit(923);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Decimal(int i, DB2Decimal value)
    {
      pdApiEntry1(924,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Decimal");
        m_dataReader.SetDB2Decimal(i, value);
      }
      finally
      {
        pdApiExit(924);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2DecimalFloat(int i, DB2DecimalFloat value)
    {
      pdApiEntry1(1220,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2DecimalFloat");
        m_dataReader.SetDB2DecimalFloat(i, value);
      }
      finally
      {
        pdApiExit(1220);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Xml(int i, DB2Xml value)
    {
      pdApiEntry1(933,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Xml");
        m_dataReader.SetDB2Xml(i, value);
      }
      finally
      {
        pdApiExit(933);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Double(int i, DB2Double value)
    {
      pdApiEntry1(925,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Double");
        m_dataReader.SetDB2Double(i, value);
      }
      finally
      {
        pdApiExit(925);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Int16(int i, DB2Int16 value)
    {
      pdApiEntry1(926,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Int16");
        m_dataReader.SetDB2Int16(i, value);
      }
      finally
      {
        pdApiExit(926);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Int32(int i, DB2Int32 value)
    {
      pdApiEntry1(927,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Int32");
        m_dataReader.SetDB2Int32(i, value);
      }
      finally
      {
        pdApiExit(927);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Int64(int i, DB2Int64 value)
    {
      pdApiEntry1(928,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Int64");
        m_dataReader.SetDB2Int64(i, value);
      }
      finally
      {
        pdApiExit(928);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Real(int i, DB2Real value)
    {
      pdApiEntry1(929,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Real");
        m_dataReader.SetDB2Real(i, value);
      }
      finally
      {
        pdApiExit(929);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Real370(int i, DB2Real370 value)
    {
      pdApiEntry1(1104,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Real370");
        m_dataReader.SetDB2Real370(i, value);
      }
      finally
      {
        pdApiExit(1104);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2Time(int i, DB2Time value)
    {
      pdApiEntry1(931,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2Time");
        m_dataReader.SetDB2Time(i, value);
      }
      finally
      {
        pdApiExit(931);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2TimeStamp(int i, DB2TimeStamp value)
    {
      pdApiEntry1(932,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2TimeStamp");
        m_dataReader.SetDB2TimeStamp(i, value);
      }
      finally
      {
        pdApiExit(932);
      }
    }
    /// <summary>Set DB2 type specific value into the result set buffer for the column.</summary>
    /// <param name="i">Column ordinal</param>
    /// <param name="value">Type specific value</param>
    public void SetDB2DateTime(int i, DB2DateTime value)
    {
      // The trace uses the same id as SetDB2TimeStamp.
      pdApiEntry1(932,
        PD_TYPE_SINT,
        0,
        i);
      try
      {
        if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("SetDB2DateTime");
        m_dataReader.SetDB2DateTime(i, value);
      }
      finally
      {
        pdApiExit(932);
      }
    }

    /// <summary>
    /// Delete a row from the result set.  Also resets the current result set
    /// position to 'invalid row' and may implicitly scroll to next row.
    /// </summary>
    /// <remarks><para>The result of the operation can be determined by the value
    /// found in <see cref="RecordsAffected"/>.  Value of 1 indicates
    /// operation was a success.</para>
    /// <para>If the value of <see cref="RecordsAffected"/> is 0, then two
    /// considerations will be present.  First, it is possible that a reexecution
    /// of the query to obtain the result set after the row would have been deleted
    /// and a row lock was still being held indicates that you could not delete
    /// the row, or that your attempt to delete was blocked for some period of time,
    /// then you gave up on the delete and canceled it (implicitly or explicitly
    /// via API's).</para>
    /// <para>The delete operation will be committed (or rolled back) based on
    /// the global setting of SQL_AUTO_COMMIT - i.e. follows proper transaction
    /// semantics from the target database source.  For example, when you use 
    /// DB2 on z/OS (IBM mainframe), with
    /// autocommit on you will commit all add SQL to the database.  If you come
    /// off IBM mainframe to DB2 LUW (UDB), the semantics of the defaults is the
    /// opposite.  Both environments may have specific differences based on the
    /// setting of application concurrency control.  The defaults should be addressed
    /// before production applications are written and deployed.  Autocommit on,
    /// may result in poor performance, but it can sometimes provide for
    /// faster row locking behavior for concurrent transactions at the expense of
    /// the granularity of the committed unit.</para>
    /// <para>If a delete is performed on a scrollable cursor on a
    /// query that is defined by <see cref="Sensitive"/> to changes of the rows
    /// of data from the outside world, the value of <see cref="IsDeleted"/>
    /// will be set to true, and it is recommended to use
    /// <see cref="ReadAbsolute(long)"/> (if you know where the row is) or
    /// to reexecute the query whereby you use <see cref="Read()"/> to advance
    /// to the unpositioned start of the result set and read again.  The mention of this
    /// behavior is to improve performance in some environments, so that the actual
    /// row no longer exists, but this was not propogated to the application.
    /// This will occur if your cursor type is not Static.</para>
    /// </remarks>
    [System.Security.SecuritySafeCritical]
    unsafe public void Delete()
    {
      pdApiEntry(848);
      try
      {
        DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
        // Reset before any check so that RecordsAffected reads 0, not a stale count, if a
        // precondition throws.
        m_recordsAffected = 0;
        if ( IsClosed )
          throw ADP.CursorClosed("Delete");
        // The order of checks matters. Having no current row is reported before updatability, an
        // already deleted row, or a newly added row.
        if ( !m_dataReader.IsValidRow )
          throw ADP.DataReaderNoData();
        else if ( !Updatable )
          throw ADP.NeedsUpdatableCursor("Delete");
        else if ( m_isDeleted )
          throw ADP.RowsHasBeenDeleted("Delete");
        else if ( m_dataReader.IsAddedRow )
          throw ADP.CanNotUpdateNewRow("Delete ");

        // Only non-Dynamic cursors delete through the native positioned-delete call on the current
        // row handle. A Dynamic cursor instead runs a generated DELETE statement with the row
        // values as parameters.
        if ( m_cursorType != DB2CursorType.Dynamic )
        {
          // The row handle must be stored before the struct is pinned and passed, because the
          // native call reads hRow from this struct.
          m_deleteWcoParams.hRow = m_dataReader.CurrentRowHandle;

          // The struct is pinned so its address stays valid while native code reads it. The
          // pointer must not be kept once the fixed block ends.
          fixed( DB2DeleteWcoParameters * pParams = &m_deleteWcoParams )
          {
            try
            {
              // Native exceptions are routed to HandleUnknownErrors. If it does not throw, rc
              // keeps its initial SUCCESS and the row is marked as deleted.
              rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLDeleteWcoADONET(pParams);
            }
            catch( Exception e )
            {
              DB2ConnPool.HandleUnknownErrors("SQLDeleteWcoADONET (Params)", e, true);
            }
            // SUCCESS_WITH_INFO still counts as deleted, so the row is marked and RecordsAffected
            // becomes 1. Because the next check is against SUCCESS only, the info is then passed
            // to HandleErrorNoThrow as well.
            if ( DB232.RETCODE.SUCCESS == rc || DB232.RETCODE.SUCCESS_WITH_INFO == rc )
            {
              m_isDeleted = true;
              m_recordsAffected = 1;
            }
            // HandleErrorNoThrow may return null, for example for info only. In that case the
            // delete stands without an exception.
            if ( DB232.RETCODE.SUCCESS != rc )
            {
              Exception error = m_connection.HandleErrorNoThrow(m_stmt, DB232.SQL_HANDLE.STMT, rc);
              if ( error != null )
              {
                // A concurrency conflict reported by the server is rethrown as the provider's own
                // UpdateDeleteConcurrencyViolation, so callers can tell it apart from other
                // errors.
                if ( error is DB2Exception && (error as DB2Exception).Errors.ContainsUpdateDeleteConcurrencyViolation )
                {
                  throw ADP.UpdateDeleteConcurrencyViolation("Delete");
                }
                else
                {
                  throw error;
                }
              }
            }
          }// end fixed
        }// CursorType != Dynamic
        else // Dynamic
        {
          int nParams;
          DB2ParamInfo[] rgParamData;
          StringBuilder resultSql;
          m_dataWrappers.GetParamInfoList(
            ParamsForOp.DeleteDynamic,
            m_metaData,
            m_quotedBaseTableName,
            out nParams,
            out rgParamData,
            out resultSql);
          pdApiData2(
            848,
            10,
            PD_TYPE_SINT,
            0,
            nParams,
            PD_TYPE_PTR,
            0,
            rgParamData
          );
          // A dynamic delete needs the row values as parameters. An empty list is only traced, not
          // thrown, so execution still continues.
          if ( nParams == 0 )
          {
            ADP.TraceException(
              new Exception("Delete() on dynamic cursor.  Not possible to have no parameters")
            );
          }
          string psmtSql = resultSql.ToString();
          // The builder is dropped once the SQL text has been taken from it.
          resultSql = null;
          pdApiData1(
            848,
            30,
            PD_TYPE_SINT,
            0,
            psmtSql
          );
          // This is only traced. If rgParamData really is null, taking &rgParamData[0] below
          // throws.
          if ( rgParamData == null )
            ADP.TraceException(
              new Exception("Delete() on dynamic cursor.  Not possible to have null parameters")
            );

          // Three pins are nested: the parameter struct, the first element of the parameter array,
          // and the SQL text. All pointers stored into m_execResultSetParams are valid only inside
          // these blocks.
          fixed ( DB2ExecResultSetParameters * pParams = &m_execResultSetParams )
          {
            fixed ( DB2ParamInfo * pParamData = &rgParamData[0] )
            {
              fixed ( char * psmtText = psmtSql )
              {
                m_execResultSetParams.pszSqlStrIn = psmtText;
                m_execResultSetParams.iNumParams = nParams;
                m_execResultSetParams.rgParamInfo = pParamData;

                m_execResultSetParams.iRowsAffected = 0;
                m_execResultSetParams.sStmtType = 8;
                DB2ResultSetCmdProperty resultSetProperty = 0;
                // The OFF flag is set only when the command asks for "off" and the CLI-level
                // setting is not already "off". Otherwise the bit is cleared, so the server is not
                // asked to repeat a setting it already has.
                if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("off") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("off"))
                {
                    resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_OFF;
                }
                else
                {
                    // resultSetProperty starts at 0, so clearing the bit here has no effect. It is
                    // kept to match the set branch.
                    resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_OFF);
                }
                // Same rule for "literals": the flag is sent only when the command and CLI
                // settings differ.
                if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("literals") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("literals"))
                {
                    resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
                }
                else
                {
                    resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_LITERALS);
                }
                // The concentrator flags are rebuilt on every call, so a change to
                // StatementConcentrator between calls takes effect.
                m_execResultSetParams.bfCommandBehavior = (int)resultSetProperty;
                try
                {
                  rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                }
                catch( Exception e )
                {
                  DB2ConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
                }
                if ( DB232.RETCODE.SUCCESS == rc || DB232.RETCODE.SUCCESS_WITH_INFO == rc )
                {
                  m_isDeleted = true;
                  // For a dynamic delete the count comes from the native result and may be 0 or
                  // more than 1. The positioned path always reports 1.
                  m_recordsAffected = m_execResultSetParams.iRowsAffected;
                }
                if ( DB232.RETCODE.SUCCESS != rc )
                {
                  // NO_DATA means the generated DELETE matched no row, because the row no longer
                  // had the fetched values. This is reported as a concurrency violation.
                  if ( DB232.RETCODE.NO_DATA == rc )
                  {
                    throw ADP.UpdateDeleteConcurrencyViolation("Delete");
                  }
                  else
                  {
                    // Any other failure, including SUCCESS_WITH_INFO, is passed to HandleError,
                    // which decides whether to throw.
                    m_connection.HandleError(m_stmt, DB232.SQL_HANDLE.STMT, rc);
                  }
                }
              }// end fixed psmtText
            }// end fixed pParamData
          }// end fixed pParams
        }// Dynamic
      }
      finally
      {
        pdApiExit(848);
      }
    }

    /// <summary>
    /// Insert the data upon which the <see cref="DB2UpdatableRecord"/> is based.
    /// Document that the current translation of DELETE/INSERT/UPDATE is implied
    /// by the connection and the maximum compatibility after you divert out from
    /// the database.
    /// </summary>
    /// <param name="updatableRecord"></param>
    /// <exception cref="ArgumentNullException">Thrown if the
    /// <paramref name="updatableRecord"/> is null (after determining first
    /// if cursor is closed and if not closed that cursor is updatable).</exception>
    /// <exception cref="DB2Exception">Thrown if the
    /// <paramref name="updatableRecord"/> is not the same as the updatable record
    /// that was created by the calling result set.</exception>
    /// <exception cref="InvalidOperationException">Thrown if the operation cannot
    /// be performed because the cursor is closed or the cursor is not updatable
    /// (or implicitly updatable through a select-into or index column relationship).</exception>
    /// <exception cref="DB2Exception">Thrown if the native API's encounter problem.</exception>
    [System.Security.SecuritySafeCritical]
    unsafe public void Insert(DB2UpdatableRecord updatableRecord)
    {
      pdApiEntry(900);
      DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
      try
      {
        // Closed is checked first, then Updatable, then the record argument. A null record on a
        // closed cursor reports the closed cursor, not the null.
        if ( IsClosed )
          throw ADP.CursorClosed("Insert");
        else if ( Updatable )
        {
          m_recordsAffected = 0;
          // RecordsAffected is reset only once the cursor is known to be open and updatable. A
          // closed or read-only cursor keeps the old value.
          if ( updatableRecord == null )
            throw ADP.ArgumentNull("updatableRecord");
          else if ( !updatableRecord.IsChildOf(this) )
            throw ADP.UpdatableRecordNotCreatedByResultSet();

          int nParams;
          DB2ParamInfo[] rgParamData;
          StringBuilder sb;
          updatableRecord.GetParamInfoList(
            out nParams,
            out rgParamData,
            out sb);
          string psmtSql = sb.ToString();
          sb = null;
          pdApiData2(
            900,
            10,
            PD_TYPE_SINT,
            0,
            nParams,
            PD_TYPE_STRING,
            0,
            psmtSql
          );
          m_execResultSetParams.iRowsAffected = 0;
          // The statement type is set before pinning. Only pointer fields have to be assigned
          // inside the fixed blocks.
          m_execResultSetParams.sStmtType = 15;

          fixed( DB2ExecResultSetParameters * pParams = &m_execResultSetParams )
          {
            fixed( char * psmtText = psmtSql )
            {
              m_execResultSetParams.pszSqlStrIn = psmtText;
              DB2ResultSetCmdProperty resultSetProperty = 0;
              if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("off") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("off"))
              {
                  resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_OFF;
              }
              else
              {
                  resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_OFF);
              }
              if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("literals") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("literals"))
              {
                  resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
              }
              else
              {
                  resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_LITERALS);
              }
              m_execResultSetParams.bfCommandBehavior = (int)resultSetProperty;
              try
              {
                // A record with no parameters produces a null array. &rgParamData[0] cannot be
                // taken then, so the call is made with a zero count and a null pointer.
                if (rgParamData != null)
                {
                    fixed ( DB2ParamInfo* pParamData = &rgParamData[0] )
                    {
                        m_execResultSetParams.iNumParams = nParams;
                        m_execResultSetParams.rgParamInfo = pParamData;
                        rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                    }
                }
                else
                {
                    m_execResultSetParams.iNumParams = 0;
                    m_execResultSetParams.rgParamInfo = null;
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                }
              }
              catch( Exception e )
              {
                DB2ConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
              }
              // For an insert, any non-SUCCESS code, including SUCCESS_WITH_INFO, is passed to
              // HandleError. Unlike Update and Delete, there is no concurrency-violation mapping.
              if ( DB232.RETCODE.SUCCESS != rc )
                m_connection.HandleError(m_stmt, DB232.SQL_HANDLE.STMT, rc);
              // This is reached only if HandleError did not throw. The count is the native
              // iRowsAffected.
              m_recordsAffected = m_execResultSetParams.iRowsAffected;
            }
          }
        }
        else
          throw ADP.NeedsUpdatableCursor("Insert");
      }
      finally
      {
        pdApiExit(900);
      }
    }

    /// <summary>Update the current row of data</summary>
    /// <remarks><para>The result of the operation can be determined by the value
    /// found in <see cref="RecordsAffected"/>.  Value of 1 indicates
    /// operation was a success.</para>
    /// <para>If the value of <see cref="RecordsAffected"/> is 0, then two
    /// considerations will be present.  First, it is possible that a reexecution
    /// of the query to obtain the result set after the row would have been deleted
    /// and a row lock was still being held indicates that you could not delete
    /// the row, or that your attempt to delete was blocked for some period of time,
    /// then you gave up on the delete and canceled it (implicitly or explicitly
    /// via API's).</para>
    /// <para>The delete operation will be committed (or rolled back) based on
    /// the global setting of SQL_AUTO_COMMIT - i.e. follows proper transaction
    /// semantics from the target database source.  For example, when you use 
    /// DB2 on z/OS (IBM mainframe), with
    /// autocommit on you will commit all add SQL to the database.  If you come
    /// off IBM mainframe to DB2 LUW (UDB), the semantics of the defaults is the
    /// opposite.  Both environments may have specific differences based on the
    /// setting of application concurrency control.  The defaults should be addressed
    /// before production applications are written and deployed.  Autocommit on,
    /// may result in poor performance, but it can sometimes provide for
    /// faster row locking behavior for concurrent transactions at the expense of
    /// the granularity of the committed unit.</para>
    /// <para>If a Delete is performed on a scrollable cursor on a
    /// query that is defined by <see cref="Sensitive"/> to changes of the rows
    /// of data from the outside world, the value of <see cref="IsDeleted"/>
    /// will be set to true, and it is recommended to use
    /// <see cref="ReadAbsolute(long)"/> (if you know where the row is) or
    /// to reexecute the query whereby you use <see cref="Read()"/> to advance
    /// to the unpositioned start of the result set and read again.  The mention of this
    /// behavior is to improve performance in some environments, so that the actual
    /// row no longer exists, but this was not propogated to the application.
    /// This will occur if your cursor type is not Static.</para>
    /// </remarks>
    [System.Security.SecuritySafeCritical]
    public unsafe void Update()
    {
      pdApiEntry(953);
      try
      {
        if ( IsClosed )
          throw ADP.CursorClosed("Update");
        else if ( Updatable )
        {
          DB232.RETCODE rc = DB232.RETCODE.SUCCESS;
          // Reset after the Updatable check, as in Insert. Failures on a closed or read-only
          // cursor leave the previous value.
          m_recordsAffected = 0;
          if ( !m_dataReader.IsValidRow )
            throw ADP.DataReaderNoData();
          else if ( m_isDeleted )
            throw ADP.RowsHasBeenDeleted("Update");
          else if ( m_dataReader.IsAddedRow )
            throw ADP.CanNotUpdateNewRow("Update");

          int nParams;
          DB2ParamInfo[] rgParamData;
          StringBuilder sb;
          string psmtSql;

          if ( m_cursorType != DB2CursorType.Dynamic )
          {
            m_dataWrappers.GetParamInfoList(
              ParamsForOp.UpdateWCO,
              m_metaData,
              m_quotedBaseTableName,
              out nParams,
              out rgParamData,
              out sb
            );
            // A count that does not match the array is only traced. The code below then uses only
            // whether rgParamData is null.
            if ( ( nParams != 0 && rgParamData == null )
              || ( nParams == 0 && rgParamData != null ) )
              ADP.TraceException(
                new Exception(
                "( numParams != 0 && rgParamInfo == null ) || ( numParams == 0 && rgParamInfo != null )"
                )
              );
            // A null builder means there is no UPDATE to run, probably because no column was
            // changed. The method returns without post-processing, so RecordsAffected stays 0.
            if ( sb == null )
              return;
            // The cursor name is looked up once per result set and cached. NextResult clears it,
            // because the next result has a different cursor.
            if ( m_cursorName == null )
            {
              m_cursorName = m_dataReader.CursorName;
              pdApiData1(
                953,
                5,
                PD_TYPE_STRING,
                0,
                m_cursorName);
            }

            // The cursor name is appended to the generated SQL, so the builder's text must end
            // just before the cursor name.
            psmtSql = sb.Append(m_cursorName).ToString();
            sb = null;
            pdApiData3(
              953,
              10,
              PD_TYPE_SINT,
              0,
              nParams,
              PD_TYPE_STRING,
              0,
              psmtSql,
              PD_TYPE_PTR,
              0,
              rgParamData
            );
            // A positioned update needs the current row handle in the struct before the native
            // call.
            m_execResultSetParams.hRow = m_dataReader.CurrentRowHandle;

            fixed( DB2ExecResultSetParameters * pParams = &m_execResultSetParams )
            {
              fixed( char * psmtText = psmtSql )
              {
                m_execResultSetParams.pszSqlStrIn = psmtText;
                m_execResultSetParams.iRowsAffected = 0;
                m_execResultSetParams.sStmtType = 20;
                DB2ResultSetCmdProperty resultSetProperty = 0;
                if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("off") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("off"))
                {
                    resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_OFF;
                }
                else
                {
                    resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_OFF);
                }
                if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("literals") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("literals"))
                {
                    resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
                }
                else
                {
                    resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_LITERALS);
                }
                m_execResultSetParams.bfCommandBehavior = (int)resultSetProperty;
                try
                {
                  // This guard is needed because &rgParamData[0] would throw on a null array, for
                  // example when only DEFAULT or NULL markers were set.
                  if ( rgParamData != null )
                  {
                    fixed ( DB2ParamInfo * pParamData = &rgParamData[0] )
                    {
                      m_execResultSetParams.iNumParams = nParams;
                      m_execResultSetParams.rgParamInfo = pParamData;
                      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                    }
                  }
                  else
                  {
                    m_execResultSetParams.iNumParams = 0;
                    m_execResultSetParams.rgParamInfo = null;
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                  }
                }
                catch( Exception e )
                {
                  DB2ConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
                }
                // A non-SUCCESS code with a null result from HandleErrorNoThrow is treated as
                // success, and the method goes on to post-processing.
                if ( DB232.RETCODE.SUCCESS != rc )
                {
                  Exception connException = m_connection.HandleErrorNoThrow(m_stmt, DB232.SQL_HANDLE.STMT, rc);
                  if ( connException != null )
                  {
                    if ( connException is DB2Exception && (connException as DB2Exception).Errors.ContainsUpdateDeleteConcurrencyViolation )
                    {
                      throw ADP.UpdateDeleteConcurrencyViolation("Update");
                    }
                    else
                    {
                      throw connException;
                    }
                  }
                }
              }// end fixed psmtText
            }// end fixed pParams
          }// end if CursorType != Dynamic
          else // Dynamic
          {
            m_dataWrappers.GetParamInfoList(
              ParamsForOp.UpdateDynamic,
              m_metaData,
              m_quotedBaseTableName,
              out nParams,
              out rgParamData,
              out sb
            );
            if ( ( nParams != 0 && rgParamData == null )
              || ( nParams == 0 && rgParamData != null ) )
              ADP.TraceException(
                new Exception(
                "( numParams != 0 && rgParamInfo == null ) || ( numParams == 0 && rgParamInfo != null )"
                )
              );
            // As in the positioned branch, a null builder ends Update early, without
            // UpdatePostProcessing.
            if ( sb == null )
              return;
            psmtSql = sb.ToString();
            sb = null;
            pdApiData3(
              953,
              10,
              PD_TYPE_SINT,
              0,
              nParams,
              PD_TYPE_STRING,
              0,
              psmtSql,
              PD_TYPE_PTR,
              0,
              rgParamData              
            );

            fixed( DB2ExecResultSetParameters * pParams = &m_execResultSetParams )
            {
              fixed( char * psmtText = psmtSql )
              {
                m_execResultSetParams.pszSqlStrIn = psmtText;
                m_execResultSetParams.iRowsAffected = 0;
                m_execResultSetParams.sStmtType = 19;
                DB2ResultSetCmdProperty resultSetProperty = 0;
                if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("off") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("off"))
                {
                    resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_OFF;
                }
                else
                {
                    resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_OFF);
                }
                if (m_dataReader.Command.StatementConcentrator != null && m_dataReader.Command.StatementConcentrator.Equals("literals") && !m_dataReader.Command._szStatementConcentratorCLI.Equals("literals"))
                {
                    resultSetProperty |= DB2ResultSetCmdProperty.StatementConcentrator_LITERALS;
                }
                else
                {
                    resultSetProperty &= (~DB2ResultSetCmdProperty.StatementConcentrator_LITERALS);
                }
                m_execResultSetParams.bfCommandBehavior = (int)resultSetProperty;
                try
                {
                  if ( rgParamData != null )
                  {
                    fixed ( DB2ParamInfo * pParamData = &rgParamData[0] )
                    {
                      m_execResultSetParams.iNumParams = nParams;
                      m_execResultSetParams.rgParamInfo = pParamData;
                      rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                    }
                  }
                  else
                  {
                    m_execResultSetParams.iNumParams = 0;
                    m_execResultSetParams.rgParamInfo = null;
                    rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLExecResultSetADONET(pParams);
                  }
                }
                catch( Exception e )
                {
                  DB2ConnPool.HandleUnknownErrors("SQLExecResultSetADONET (Params)", e, true);
                }
                if ( DB232.RETCODE.SUCCESS != rc )
                {
                  // For a searched dynamic update, NO_DATA means no row still matched the fetched
                  // values. This is a concurrency conflict, not a plain failure.
                  if ( DB232.RETCODE.NO_DATA == rc )
                  {
                    throw ADP.UpdateDeleteConcurrencyViolation("Update");
                  }
                  else
                  {
                    m_connection.HandleError(m_stmt, DB232.SQL_HANDLE.STMT, rc);
                  }
                }
              }// end fixed psmtText
            }// end fixed pParams
          }// Dynamic
          // This runs only after either branch finishes without throwing. A failed update leaves
          // the pending values in the wrappers unprocessed.
          m_dataWrappers.UpdatePostProcessing();
          // Both branches report the native row count. 0 after a successful call means no row was
          // changed.
          m_recordsAffected = m_execResultSetParams.iRowsAffected;
        }// Updatable
        else
          throw ADP.NeedsUpdatableCursor("Update");
      }
      finally
      {
        pdApiExit(953);
      }
    }
    /// <summary>
    /// Retrieve the schema table for the query.
    /// </summary>
    /// <returns>Table representing schema for the query.</returns>
    /// <remarks><para>The DB2 .NET Provider populates the contents of the
    /// schema table that is returned in a way that exceeds the requirements
    /// for full ADO.NET conformity.  The returned DataTable will return values
    /// that will be useful for building either DataAdapter's or building
    /// table mappings and generic SQL for building fetch query's and
    /// insert query's for first level entry into a table based on a query.</para>
    /// <para>If you are exporting non-XML data, you may be able to use this table
    /// to build a decent approximation of the import CREATE TABLE statement, and
    /// then export the schema table meta data and manually edit it and wrap it
    /// with a CREATE TABLE statement (this sacrifices GENERATED and IDENTITY
    /// columns and other constraints unless present in the query.</para>
    /// <para>The schema table has integer valued types instead of strings whereever
    /// possible.  For example instead of using the string "System.Int32" <see cref="System.Int32"/>
    /// is put there instead.</para>
    /// <para>The following is a list of null column values that completely constrain
    /// the query:
    /// <list type="table">
    ///   <listheader><term>Column</term><description>Value</description></listheader>
    ///   <item><term>IsAliased</term>
    ///     <description>All columns either are generated columns or named columns.</description></item>
    ///   <item><term>IsExpression</term>
    ///     <description>All columns map directly into result set.</description></item>
    ///   <item><term>ProviderSpecificDataType</term>
    ///     <description>Not used with DB2 .NET Provider.</description></item>
    ///   <item><term>ProviderType</term>
    ///     <description>Not used with DB2 .NET Provider.</description></item>
    /// </list>
    /// </para>
    /// <para>Currently depends on both a "FOR FETCH ONLY" or "FOR READ ONLY" clause
    /// at the end of the query to help fully constrain the columns.  If that clause
    /// is not there, the schema table is filled in to the best case of ability - i.e.
    /// all columns map directly with no joins, and all columns are updatable which
    /// may or may not be true, depending on whether you are using a FOR FETCH ONLY clause
    /// or not using a cursor or also if the target database system prohibits concurrent
    /// updates based on "INTENT" concurrency control versus "INSTANTANEOUS" update
    /// locking (see old Microsoft documentation).</para>
    /// <para>In addition, the NULL default value comes from the parameter markers (from the server).</para>
    /// </remarks>
    ///
    public DataTable GetSchemaTable()
    {
      pdApiEntry(884);
      try
      {
        return m_dataReader.GetSchemaTable();
      }
      finally
      {
        pdApiExit(884);
      }
    }
    /// <summary>Read the next row and advance the current
    /// position to that row.</summary>
    /// <remarks>This is the bare minimum emulation of a DataReader, to advance the
    /// results to another row of data and to detect end of data.  For example, 
    /// the <see cref="NextResult()"/> family of methods automatically invalidate
    /// the position, so that you start with this method to advance to the first
    /// row of each result set.  Also, in addition to calling this method to
    /// advance to the next row - this method verifies that the cursor can scroll
    /// forward properly (proper scrolling status) and repositions after any and
    /// all intervening calls, such as if you were to call a monitoring object
    /// (which is sharing the same connection, but performed more operations that
    /// could influence the position of the cursor).  For example, you could have
    /// the DB2ResultSet object open against connection string A
    /// and then call a DB2Monitor object against connection string B (the same
    /// database instance but a different connection to that database).</remarks>
    /// <returns>True if a valid row was found</returns>
    /// <see cref="ReadFirst()"/>
    /// <see cref="ReadAbsolute(long)"/>
    /// <see cref="ReadLast()"/>
    /// <see cref="ReadPrevious()"/>
    /// <see cref="ReadRelative(long)"/>
    /// <see cref="IsDeleted"/>
    public bool Read()
    {
      pdApiEntry(908);
      bool isValidPosition = false;
      bool isDiagMonStarted = false;

      try
      {
        try
        {
          // Monitoring starts only when no timer is running yet and every link in the chain
          // exists. A Read called from ReadFirst therefore does not start a second timer.
          if ( m_dataReader.command != null
            && m_dataReader.command.cscIsStartTimerCalled == false
            && m_dataReader._cmdWrapper != null
            && m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
            // This records that this call started the timer, so only the same call stops it.
            isDiagMonStarted = true;
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            908,
            21,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }

        // A forward-only cursor reads through the plain reader path, which cannot detect deleted
        // rows, so the deleted flag is cleared every time. Scrollable cursors get the flag from
        // Fetch.
        if ( m_cursorType == DB2CursorType.ForwardOnly )
        {
          isValidPosition = m_dataReader.Read();
          // set the value to false everytime it's called, unnecessary complicated for us
          // to expose this to users since only forwardonly works properly
          m_isDeleted = false;
        }
        else
        {
          isValidPosition = m_dataReader.Fetch(FetchDirection.Next, 0, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          // The timer is stopped in finally so it closes even if the fetch throws. Only Read
          // passes a row count, 1 or 0, to EndTimer.
          if ( m_dataReader.command != null &&
            m_dataReader.command.cscIsStartTimerCalled == true &&
            isDiagMonStarted == true &&
            m_dataReader._cmdWrapper != null &&
            m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.EndTimer(false, isValidPosition ? 1 : 0);
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            908,
            51,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }
        pdApiExit1(908,
          0,
          PD_TYPE_BOOL,
          0,
          isValidPosition);
      }
      return isValidPosition;
    }

    /// <summary>Special method that blends close current result set (if open)
    /// and execute next result and open the result set.</summary>
    /// <returns>The result set will be closed if it is open (implicitly it will
    /// be canceled, because CLI does not allow execution until the previous
    /// operation is closed).  That behavior has been incorporated into this method.
    ///
    /// This executes from the database into the DB2ResultSet and becomes open.</returns>
    public bool NextResult()
    {
      pdApiEntry(907);
      try
      {
        // Reset first so that a false result leaves RecordsAffected at -1.
        m_recordsAffected = -1;
        // The delete statement must be rebuilt for the new result, so the flag is set again here
        // as it is in the constructor.
        m_deleteWcoParams.fRebuildStmt = 1;
        m_cursorName = null;
        //before next result set the no data is thrown, the records affected should be set
        int preResultSetRecordsAffected = m_dataReader.RecordsAffected;
        bool result = m_dataReader.NextResult();
        if ( result )
        {
          m_recordsAffected = m_dataReader.RecordsAffected - preResultSetRecordsAffected;
          m_cursorType = m_dataReader.CursorType;
          m_skipDeleted = m_dataReader.SkipDeleted;
          // With no columns the metadata and table name keep their old values from the previous
          // result.
          if ( m_dataReader.FieldCount > 0 )
          {
            m_metaData = m_dataReader.MetaData;
            m_quotedBaseTableName = m_dataReader.GetQuotedQualifiedBaseTableName(0);
          }
        }
        return result;
      }
      finally
      {
        pdApiExit(907);
      }
    }

    /// <summary>Reads a row of data directly.</summary>
    /// <remarks>
    ///   <para>Read a row by its absolute position in the query.  Positions
    /// less than 1 are rejected with an <see cref="ArgumentOutOfRangeException"/>.</para>
    ///   <para>Only scrollable cursors can be positioned this way; a
    /// <see cref="DB2CursorType.ForwardOnly"/> cursor results in an exception.</para>
    /// </remarks>
    /// <param name="position">The position to read data from.</param>
    /// <returns>True if read was successful (i.e. if we found a row).</returns>
    public bool ReadAbsolute(long position)
    {
      bool valid = false;
      bool isDiagMonStarted = false;
      pdApiEntry1(909,
        PD_TYPE_STRING,
        0,
        position.ToString()
      );
      try
      {
        // Closed is checked before Scrollable because the Scrollable getter itself throws on a
        // closed cursor.
        if ( IsClosed )
          throw ADP.CursorClosed("ReadAbsolute");

        if ( Scrollable == false )
          throw ADP.NeedsScrollableCursor("ReadAbsolute");

        // Positions are 1-based. 0 and negative values are rejected before any fetch or timer
        // start.
        if ( position <= 0 )
          throw new ArgumentOutOfRangeException();

        else
        {
          try
          {
            if ( m_dataReader.command != null
              && m_dataReader.command.cscIsStartTimerCalled == false
              && m_dataReader._cmdWrapper != null
              && m_dataReader._cmdWrapper.cscStmt != null )
            {
              m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
              isDiagMonStarted = true;
            }
          }
          catch ( Exception e )
          {
            pdApiData1(
              909,
              21,
              PD_TYPE_STRING,
              0,
              "Monitoring exception"
            );
            ADP.TraceException(e);
          }
          // Fetch sets m_isDeleted. A row found but deleted returns true, and the getters then
          // throw until the cursor moves.
          valid = m_dataReader.Fetch(FetchDirection.Absolute, position, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          if ( m_dataReader.command != null &&
            m_dataReader.command.cscIsStartTimerCalled == true &&
            isDiagMonStarted == true &&
            m_dataReader._cmdWrapper != null &&
            m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            909,
            51,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }
        pdApiExit1(909,
          0,
          PD_TYPE_BOOL,
          0,
          valid);
      }
      return valid;
    }
    /// <summary>Read the first row of a scrollable cursor, or if 
    /// cursor is forwardonly, simply advance in the following manner:
    /// <list type="bullet">
    /// <item>If cursor was closed or unpositioned should go to first row of the table/view.</item>
    /// <item>If cursor was positioned on last row should go to unpositioned start of file.</item>
    /// <item>Other conditions - system error.</item>
    /// </list>
    /// </summary>
    /// <returns>True if the cursor location actually moved to a valid row.
    /// If no move occurs for one reason or another, the cursor is positioned
    /// to unpositioned start of file and advancing should get the first or last
    /// row (depending if moving forward or backward, if the cursor is forwardonly,
    /// moving backward does not work and will properly reposition to first row).
    /// </returns>
    public bool ReadFirst()
    {
      pdApiEntry(910);
      bool valid = false;
      bool isDiagMonStarted = false;
      try
      {
        if ( IsClosed )
          throw ADP.CursorClosed("ReadFirst");

        // A forward-only cursor is allowed here only while it is still before the first row, where
        // reading forward reaches the first row.
        if ( Scrollable == false && !m_dataReader.IsBOF() )
          throw ADP.NeedsScrollableCursor("ReadFirst");

        try
        {
          if ( m_dataReader.command != null
              && m_dataReader.command.cscIsStartTimerCalled == false
              && m_dataReader._cmdWrapper != null
              && m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
            isDiagMonStarted = true;
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            910,
            21,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }

        // Before the first row a plain Read gives the first row on any cursor type. It also leaves
        // the timer to Read, because isDiagMonStarted is still true only here.
        if ( m_dataReader.IsBOF() )
        {
          valid = Read();
        }
        else
        {
          // This check matters only if the cursor is not before the first row. A non-scrollable
          // cursor has already thrown above.
          if ( Scrollable )
            valid = m_dataReader.Fetch(FetchDirection.First, 0, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          if ( m_dataReader.command != null &&
            m_dataReader.command.cscIsStartTimerCalled == true &&
            isDiagMonStarted == true &&
            m_dataReader._cmdWrapper != null &&
            m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            910,
            51,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }
        pdApiExit1(910,
          0,
          PD_TYPE_BOOL,
          0,
          valid);
      }
      return valid;
    }
    /// <summary>Read the last row.</summary>
    /// <returns>True if the read was successful (i.e. cursor is scrollable)</returns>
    public bool ReadLast()
    {
      pdApiEntry(911);
      bool valid = false;
      bool isDiagMonStarted = false;
      try
      {
        if ( IsClosed )
          throw ADP.CursorClosed("ReadLast");
        if ( Scrollable == false )
          throw ADP.NeedsScrollableCursor("ReadLast");
        else
        {
          try
          {
            if ( m_dataReader.command != null
              && m_dataReader.command.cscIsStartTimerCalled == false
              && m_dataReader._cmdWrapper != null
              && m_dataReader._cmdWrapper.cscStmt != null )
            {
              m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
              isDiagMonStarted = true;
            }
          }
          catch ( Exception e )
          {
            pdApiData1(
              911,
              21,
              PD_TYPE_STRING,
              0,
              "Monitoring exception"
            );
            ADP.TraceException(e);
          }
          valid = m_dataReader.Fetch(FetchDirection.Last, 0, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          if ( m_dataReader.command != null &&
            m_dataReader.command.cscIsStartTimerCalled == true &&
            isDiagMonStarted == true &&
            m_dataReader._cmdWrapper != null &&
            m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            911,
            51,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }
        pdApiExit1(911,
          0,
          PD_TYPE_BOOL,
          0,
          valid);
      }
      return valid;
    }
    /// <summary>Read the previous row if scrollable</summary>
    /// <returns>True if the row read successfully (i.e. cursor is scrollable)</returns>
    public bool ReadPrevious()
    {
      pdApiEntry(912);
      bool valid = false;
      bool isDiagMonStarted = false;
      try
      {
        if ( IsClosed )
          throw ADP.CursorClosed("ReadPrevious");
        if ( Scrollable == false )
          throw ADP.NeedsScrollableCursor("ReadPrevious");
        else
        {
          try
          {
            if ( m_dataReader.command != null
              && m_dataReader.command.cscIsStartTimerCalled == false
              && m_dataReader._cmdWrapper != null
              && m_dataReader._cmdWrapper.cscStmt != null )
            {
              m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
              isDiagMonStarted = true;
            }
          }
          catch ( Exception e )
          {
            pdApiData1(
              912,
              21,
              PD_TYPE_STRING,
              0,
              "Monitoring exception"
            );
            ADP.TraceException(e);
          }
          valid = m_dataReader.Fetch(FetchDirection.Previous, 0, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          if ( m_dataReader.command != null &&
            m_dataReader.command.cscIsStartTimerCalled == true &&
            isDiagMonStarted == true &&
            m_dataReader._cmdWrapper != null &&
            m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            912,
            51,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }
        pdApiExit1(912,
          0,
          PD_TYPE_BOOL,
          0,
          valid);
      }
      return valid;
    }
    /// <summary>Read a row relative to the current position.</summary>
    /// <remarks>Reads a row relative to the current position in either direction,
    /// forward or backward.  The cursor must be scrollable; a forward only
    /// cursor results in an exception.</remarks>
    ///
    public bool ReadRelative(long position)
    {
      pdApiEntry1(913,
        PD_TYPE_STRING,
        0,
        position.ToString()
      );
      bool valid = false;
      bool isDiagMonStarted = false;
      try
      {
        if ( IsClosed )
          throw ADP.CursorClosed("ReadRelative");
        if ( Scrollable == false )
          throw ADP.NeedsScrollableCursor("ReadRelative");
        else
        {
          try
          {
            if ( m_dataReader.command != null
              && m_dataReader.command.cscIsStartTimerCalled == false
              && m_dataReader._cmdWrapper != null
              && m_dataReader._cmdWrapper.cscStmt != null )
            {
              m_dataReader._cmdWrapper.cscStmt.StartTimer(false);
              isDiagMonStarted = true;
            }
          }
          catch ( Exception e )
          {
            pdApiData1(
              913,
              21,
              PD_TYPE_STRING,
              0,
              "Monitoring exception"
            );
            ADP.TraceException(e);
          }
          // position may be negative to move backward. 0 is passed through to Fetch unchanged.
          valid = m_dataReader.Fetch(FetchDirection.Relative, position, out m_isDeleted);
        }
      }
      finally
      {
        try
        {
          if ( m_dataReader.command != null &&
            m_dataReader.command.cscIsStartTimerCalled == true &&
            isDiagMonStarted == true &&
            m_dataReader._cmdWrapper != null &&
            m_dataReader._cmdWrapper.cscStmt != null )
          {
            m_dataReader._cmdWrapper.cscStmt.EndTimer(false);
          }
        }
        catch ( Exception e )
        {
          pdApiData1(
            913,
            51,
            PD_TYPE_STRING,
            0,
            "Monitoring exception"
          );
          ADP.TraceException(e);
        }
        pdApiExit1(913,
          0,
          PD_TYPE_BOOL,
          0,
          valid);
      }
      return valid;
    }

    /// <summary>
    /// The category values fit in the 3 bits between the two shifts.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;  // diag.api.h
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;  //diag.api.h
    internal static uint PROD_DB2 = 3;
    /// <summary>
    /// This is the component number placed in bits 19 to 26 by ECF_ID_PACK.
    /// </summary>
    internal static uint SQLT_NMP = 84;
    /// <summary>
    /// The shift values define the id layout, so they must not overlap the widths of the fields
    /// below them.
    /// </summary>
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;

    // PData data types.
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;
    internal static uint PD_TYPE_PTR = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    /// <summary>
    /// Builds the trace id that DB2Trace receives. Every pdApi and pdFnc helper below goes through
    /// this, so changing a shift changes every id this class emits.
    /// </summary>
    internal static uint ECF_ID_PACK(uint prod, uint comp, uint cat, uint func)
    {
      // The fields are packed as func in bits 0 to 15, cat in bits 16 to 18, comp in bits 19 to 26
      // and prod from bit 27 up. A func of 65536 or more, or a cat above 7, would spill into the
      // next field and produce a different id. Example: NMP_API_ID(908) = 908 | 3<<16 | 84<<19 |
      // 3<<27 = 908 + 196608 + 44040192 + 402653184 = 446890892.
      return func | (cat << (int)ECF_ID_CAT_SHIFT) | (comp << (int)ECF_ID_COMP_SHIFT) | (prod << (int)ECF_ID_PROD_SHIFT);
    }
    internal static uint NMP_API_ID(uint fnc)
    {
      // Public entry points use the external API category. The same fnc number therefore gives a
      // different id from NMP_FNC_ID, which uses the internal category.
      return ECF_ID_PACK(DB2ResultSet.PROD_DB2, DB2ResultSet.SQLT_NMP, DB2ResultSet.ECF_ID_CAT_EXTERNAL_API, fnc);
    }
    internal static uint NMP_FNC_ID(uint fnc)
    {
      // Used by the constructor's pdFnc calls. It differs from NMP_API_ID only in the category
      // bits.
      return ECF_ID_PACK(DB2ResultSet.PROD_DB2, DB2ResultSet.SQLT_NMP, DB2ResultSet.ECF_ID_CAT_INTERNAL_API, fnc);
    }
    internal static void pdApiEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    internal static void pdApiEntry1(uint fnc, uint t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }
    internal static void pdApiEntry2(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiEntry3(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiEntry4(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdApiEntry5(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdApiEntry7(uint fnc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5, uint t6, int s6, object d6, uint t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit(uint fnc)
    {
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, 0);
    }
    internal static void pdApiExitRC(uint fnc, int rc)
    {
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, 0);
    }
    internal static void pdApiExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, 0, t1, s1, d1);
    }
    internal static void pdApiExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData(uint fnc, uint probe)
    {
      // An empty string is sent as the payload so the probe is still recorded with a string type.
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, "");
    }
    internal static void pdApiData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdApiData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncEntry(uint fnc)
    {
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1(uint fnc, uint t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
    {
      DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }
    internal static void pdFncExit(uint fnc)
    {
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, 0);
    }
    internal static void pdFncExitRC(uint fnc, int rc)
    {
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, 0);
    }
    internal static void pdFncExit1(uint fnc, int rc, uint t1, int s1, object d1)
    {
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, 0, t1, s1, d1);
    }
    internal static void pdFncExit2(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncExit3(uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, 0, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData(uint fnc, uint probe)
    {
      // The fixed text marks a probe that carries no data of its own.
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }
    internal static void pdFncData1(uint fnc, uint probe, uint t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdFncData2(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncData3(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData4(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncData5(uint fnc, uint probe, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3, uint t4, int s4, object d4, uint t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdFncStackTrace(uint fnc, uint probe)
    {
      // This uses the API id, not the function id, so a stack trace lines up with the pdApi entry
      // and exit records for the same fnc.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }
    /// <summary>
    /// The body is empty, so calls have no effect.
    /// </summary>
    internal static void pdTraceCodePath(uint nbit)
    {
    }
  }
}
