namespace IBM.Data.DB2.iSeries
{
  using System;
  using System.Collections;
  using System.ComponentModel;
  using System.Data;
  using System.Data.Common;
  using System.Reflection;
  using System.Diagnostics;
  using System.Text;

  /// <summary> iDB2ConnectionStringBuilder class. Provides a way to create and manage the contents of the connection string used by the iDB2Connection
  ///   class.</summary>
  [DefaultProperty("DataSource")]
  public sealed class iDB2ConnectionStringBuilder : System.Data.Common.DbConnectionStringBuilder
  {
    #region Constructors, properties and methods

    internal enum iDB2ConnectionProperty
    {
      EmptyProperty = 0,
      DataSource,
      UserID,
      Password,
      Database,
      SSL,
      ConnectionTimeout,
      DataCompression,
      SortSequence,
      SortLanguageId,
      SortTable,
      HexParserOption,
      MaximumDecimalPrecision,
      MaximumDecimalScale,
      MinimumDivideScale,
      DefaultCollection,
      DefaultIsolationLevel,
      Pooling,
      MaximumPoolSize,
      MinimumPoolSize,
      MaximumUseCount,
      Trace,
      QueryOptionsFileLibrary,
      EnablePreFetch,
      AllowUnsupportedChar,
      Naming,
      LibraryList,
      MaximumInlineLobSize,
      CheckConnectionOnOpen,
      LobBlockSize,
      XmlStripWhitespace,
      QueryOptimizeGoal,
      QueryStorageLimit,
      NumericErrorOption,
      DecfloatRoundingMode,
      DecfloatErrorOption,
      ApplicationName,
      ClientAccounting,
      ClientProgramID,
      ClientUserID,
      ClientWorkstation,
      Enlist,
      XaLockTimeout,
      XaTransactionTimeout,
      PersistSecurityInfo,
      BlockSize,
      AutocommitIsolationLevel,
      SchemaSearchList,
      DateTimeAsString,
      DecNumericAsString,
      CharBitDataAsString,
      CharBitDataCcsid,
      TransactionCompletionTimeout,
      ConcurrentAccessResolution,
      Prompt
    }

    /// <summary> List of connection string keywords used by this provider. Returned by the Keys property and used by the Values property.</summary>
    internal string[] iDB2ConnectionStringKeyNames = new string[] {
                                                      "DataSource",
                                                      "UserID",
                                                      "Password",
                                                      "DefaultCollection",
                                                      "Naming",
                                                      "LibraryList",
                                                      "SchemaSearchList",
                                                      "MaximumInlineLobSize",
                                                      "LobBlockSize",
                                                      "XmlStripWhitespace",
                                                      "ConnectionTimeout",
                                                      "Database",
                                                      "DataCompression",
                                                      "SSL",
                                                      "SortSequence",
                                                      "SortLanguageId",
                                                      "SortTable",
                                                      "HexParserOption",
                                                      "Pooling",
                                                      "MaximumPoolSize",
                                                      "MinimumPoolSize",
                                                      "MaximumUseCount",
                                                      "QueryOptionsFileLibrary",
                                                      "CheckConnectionOnOpen",
                                                      "DefaultIsolationLevel",
                                                      "MaximumDecimalPrecision",
                                                      "MaximumDecimalScale",
                                                      "MinimumDivideScale",
                                                      "QueryOptimizeGoal",
                                                      "QueryStorageLimit",
                                                      "NumericErrorOption",
                                                      "DecfloatRoundingMode",
                                                      "DecfloatErrorOption",
                                                      "ApplicationName",
                                                      "ClientAccounting",
                                                      "ClientProgramID",
                                                      "ClientUserID",
                                                      "ClientWorkstation",
                                                      "EnablePreFetch",
                                                      "AllowUnsupportedChar",
                                                      "Trace",
                                                      "Enlist",
                                                      "XaLockTimeout",
                                                      "XaTransactionTimeout",
                                                      "PersistSecurityInfo",
                                                      "BlockSize",
                                                      "AutocommitIsolationLevel",
                                                      "DateTimeAsString",
                                                      "DecNumericAsString",
                                                      "CharBitDataAsString",
                                                      "CharBitDataCcsid",
                                                      "TransactionCompletionTimeout",
                                                      "ConcurrentAccessResolution",
                                                      "Prompt"
                                                      };

    /// <summary> Default constructor.</summary>
    public iDB2ConnectionStringBuilder ()
      : base ()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace (this, "iDB2ConnectionStringBuilder() constructor");
      }
      // Each setting is stored under its enum member name, which is the key GetConnectionString
      // writes.
      m_properties = new SortedList (); // @B2C
    }

    /// <summary> Internal constructor that does not trace. @B2C</summary>
    /// <param name="x"> Throwaway int designed to avoid ctor ambiguity. @B2C</param>
    internal iDB2ConnectionStringBuilder (int x)
      : base ()
    {
      // Same as the default constructor but emits no trace. The int parameter only tells the two
      // apart.
      m_properties = new SortedList (); // @B2C
    }

    /// <summary> Constructor that takes a connection string.</summary>
    /// <param name="connectionString">Connection string to be used to initialize the iDB2ConnectionStringBuilder.</param>
    public iDB2ConnectionStringBuilder (string connectionString)
      : base ()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace (this, "iDB2ConnectionStringBuilder(String) constructor");
      }
      m_properties = new SortedList (); // @B2C
      string propertyInError = String.Empty;
      Exception innerException = new Exception();
      // Throwing mode: an invalid string makes the constructor fail with ArgumentException.
      SetConnectionString (ref connectionString, false, ref propertyInError, ref innerException);
    }

    /// <summary> Gets or sets the Application Name (<XL HTML="APPLICATION NAME"/>) property.</summary>
    /// <value><para> The Application Name (<XL HTML="APPLICATION NAME"/>) property is a string 
    ///    with a value indicating the application name for the connection. 
    ///    By default, the property has the current running application name.
    ///    </para></value>
    [iDB2Category ("PropertyCategory_Context")]
    [iDB2Description ("PropertyDescription_ApplicationName")]
    public string ApplicationName
    {
      get
      {
        // The default is not stored, so it never appears in the rebuilt connection string.
        object val = m_properties[iDB2ConnectionProperty.ApplicationName.ToString()];
        if (val == null)
          return iDB2ProviderSettings.getRunningApplicationName();
        return (string)val;
      }
      set
      {
        // Setting null removes the value so the default applies again. The other string properties
        // do the same.
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.ApplicationName.ToString());
          base.Remove ("ApplicationName");
          return;
        }
        m_properties[iDB2ConnectionProperty.ApplicationName.ToString()] = value;
        // Every setter writes both the typed store and the base class store. Count and the rebuilt
        // string come from the typed store only.
        base["ApplicationName"] = value;
      }
    }

    /// <summary> Gets or sets the Autocommit Isolation Level (<XL HTML="AUTOCOMMIT ISOLATION LEVEL"/>) property.</summary>
    /// <value><para> The Autocommit Isolation Level (<XL HTML="AUTOCOMMIT ISOLATION LEVEL"/>) property is set 
    ///    to the System.Data.IsolationLevel of a new connection when it is opened.</para></value>
    [iDB2Description ("PropertyDescription_AutocommitIsolationLevel")]
    [iDB2Category ("PropertyCategory_Initialization")]
    public IsolationLevel AutocommitIsolationLevel
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.AutocommitIsolationLevel.ToString()];
        if (val == null)
          return IsolationLevel.Chaos; // This prevents setting the isolation level on the server at open.
        return (IsolationLevel)val;
      }
      set
      {
        // Only the five listed levels pass. Other IsolationLevel members, such as Snapshot or
        // Unspecified, throw.
        switch (value)
        {
          case IsolationLevel.Chaos:
          case IsolationLevel.ReadUncommitted:
          case IsolationLevel.ReadCommitted:
          case IsolationLevel.RepeatableRead:
          case IsolationLevel.Serializable:
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "AutocommitIsolationLevel not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("AutocommitIsolationLevel"));
        }
        m_properties[iDB2ConnectionProperty.AutocommitIsolationLevel.ToString()] = value;
        base["AutocommitIsolationLevel"] = value;
      }
    }

    /// <summary> Gets or sets the Block Size (<XL HTML="BLOCK SIZE"/>) property.</summary>
    /// <value><para> The Block Size property, in kilobytes (KB), to use for reading data and is specified as an integer from zero to 8192 inclusive.</para></value>
    [iDB2Description ("PropertyDescription_BlockSize")]
    [iDB2Category ("PropertyCategory_Performance")]
    public int BlockSize
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.BlockSize.ToString()];
        if (val == null)
          return 0;

        return (int)val;
      }

      set
      {
        // Range is 0 to 8192 inclusive.
        if (value > 8192 || value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "BlockSize not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("BlockSize"));
        }
        m_properties[iDB2ConnectionProperty.BlockSize.ToString()] = value;
        base["BlockSize"] = value;
      }
    }

    /// <summary> Gets or sets the Char Bit Data As String (<XL HTML="CHAR BIT DATA AS STRING"/>) property.</summary>
    /// <value>  <para>The Char Bit Data As String (<XL HTML="CHAR BIT DATA AS STRING"/>) property gets and sets a Boolean value indicating whether
    ///   character columns tagged with CCSID 65535 (bit data) should be treated as a character string or as binary data when returned to the application.
    ///   If True, such columns are returned to the application as a string, else they are returned to the application
    ///   as binary data. The CharBitDataCcsid property controls the CCSID used when this property is True.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_CharBitDataAsString")]
    public bool CharBitDataAsString
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.CharBitDataAsString.ToString()];
        if (val == null)
          return iDB2ProviderSettings.CharBitDataAsString;
        return (Boolean)val;
      }
      set
      {
        m_properties[iDB2ConnectionProperty.CharBitDataAsString.ToString()] = value;
        base["CharBitDataAsString"] = value;
      }
    }

    /// <summary> Gets or sets the Char Bit Data Ccsid (<XL HTML="CHAR BIT DATA CCSID"/>) property.</summary>
    /// <value>  <para>The Char Bit Data CCSID (<XL HTML="CHAR BIT DATA CCSID"/>) property gets and sets the CCSID used to tag data
    ///   returned to the application, when the column has CCSID 65535 (bit data) and the connection property CharBitDataAsString is True.
    ///   The default value comes from the provider settings.</para></value>
    [iDB2Description ("PropertyDescription_CharBitDataCcsid")]   
    [iDB2Category ("PropertyCategory_Advanced")]   
    public int CharBitDataCcsid
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.CharBitDataCcsid.ToString()];
        if (val == null)
          return iDB2ProviderSettings.CharBitDataCcsid;
        return (int)val;
      }
      set
      {
        // Any int is accepted as the CCSID; there is no range check.
        m_properties[iDB2ConnectionProperty.CharBitDataCcsid.ToString()] = value;
        base["CharBitDataCcsid"] = value;
      }
    }

    /// <summary> Gets or sets the Check Connection On Open (<XL HTML="CHECK CONNECTION ON OPEN"/>) property.</summary>
    /// <value><para> The Check Connection On Open (<XL HTML="CHECK CONNECTION ON OPEN"/>) property is a Boolean value indicating whether the 
    ///    iDB2Connection.Open method will check an existing connection (from the connection pool) to make sure the connection is active before being retrieved from the pool.
    ///     The false setting assumes the connection will always be acceptable. The default is false.
    ///     Not relevant when the Pooling (<XL HTML="POOLING"/>) property is set to False.</para></value>
    [iDB2Description ("PropertyDescription_CheckConnectionOnOpen")]   
    [iDB2Category ("PropertyCategory_Pooling")]
    public bool CheckConnectionOnOpen
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.CheckConnectionOnOpen.ToString()];
        if (val == null)
          return false;
        return (bool)val;
      }
      set
      {
        m_properties[iDB2ConnectionProperty.CheckConnectionOnOpen.ToString()] = value;
        base["CheckConnectionOnOpen"] = value;
      }
    }

    /// <summary> Gets or sets the Client Accounting (<XL HTML="CLIENT ACCOUNTING"/>) property.</summary>
    /// <value><para> The Client Accounting (<XL HTML="CLIENT ACCOUNTING"/>) property is a string containing an external identifier for
    ///    the iSeries accounting code (QACGJOB).</para>
    /// 	<para> The accounting code can only be changed between SQL transactions on an existing connection. 
    ///    A change does not take effect until the next transaction.
    ///    The maximum length for this keyword is eight single byte characters.</para></value>
    [iDB2Category ("PropertyCategory_Context")]
    [iDB2Description ("PropertyDescription_ClientAccounting")]
    public string ClientAccounting
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.ClientAccounting.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.ClientAccounting.ToString());
          base.Remove ("ClientAccounting");
          return;
        }
        m_properties[iDB2ConnectionProperty.ClientAccounting.ToString()] = value;
        base["ClientAccounting"] = value;
      }
    }

    /// <summary> Gets or sets the Client Program ID (<XL HTML="CLIENT PROGRAM ID"/>) property.</summary>
    /// <value><para> The Client Program ID (<XL HTML="CLIENT PROGRAM ID"/>) property gets and sets a string containing an external program identifier for
    ///    the iSeries client program ID (APPLICATION_ID). A change does not take effect until the next transaction.
    ///    The maximum length for this keyword is 255 single byte characters.</para></value>
    [iDB2Category ("PropertyCategory_Context")]
    [iDB2Description ("PropertyDescription_ClientProgramID")]
    public string ClientProgramID
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.ClientProgramID.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.ClientProgramID.ToString());
          base.Remove ("ClientProgramID");
          return;
        }
        m_properties[iDB2ConnectionProperty.ClientProgramID.ToString()] = value;
        base["ClientProgramID"] = value;
      }
    }

    /// <summary> Gets or sets the Client User ID (<XL HTML="CLIENT USER ID"/>) property.</summary>
    /// <value><para> The Client User ID (<XL HTML="CLIENT USER ID"/>) property gets and sets a string containing an external user identifier for
    ///    the iSeries client user ID (CLIENT_USERID). A change does not take effect until the next transaction.
    ///    The maximum length for this keyword is 255 single byte characters.</para></value>
    [iDB2Category ("PropertyCategory_Context")]
    [iDB2Description ("PropertyDescription_ClientUserID")]
    public string ClientUserID
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.ClientUserID.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.ClientUserID.ToString());
          base.Remove ("ClientUserID");
          return;
        }
        m_properties[iDB2ConnectionProperty.ClientUserID.ToString()] = value;
        base["ClientUserID"] = value;
      }
    }

    /// <summary> Gets or sets the Client Workstation (<XL HTML="CLIENT WORKSTATION"/>) property.</summary>
    /// <value><para> The Client Workstation (<XL HTML="CLIENT WORKSTATION"/>) property gets and sets a string containing an external workstation identifier for
    ///    the iSeries client workstation ID (WRKSTNNAME).
    ///    The maximum length for this keyword is ten single byte characters.</para></value>
    [iDB2Category ("PropertyCategory_Context")]
    [iDB2Description ("PropertyDescription_ClientWorkstation")]
    public string ClientWorkstation
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.ClientWorkstation.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove( iDB2ConnectionProperty.ClientWorkstation.ToString() );
          base.Remove ("ClientWorkstation");
          return;
        }
        m_properties[ iDB2ConnectionProperty.ClientWorkstation.ToString() ] = value;
        base[ "ClientWorkstation" ] = value;
      }
    }
    
    /// <summary> Gets or sets the Concurrent Access Resolution (<XL HTML="CONCURRENT ACCESS RESOLUTION"/>) property.</summary>
    /// <value><para> The Concurrent Access Resolution (<XL HTML="CONCURRENT ACCESS RESOLUTION"/>) property determines how read-only cursors
    ///    resolve access to locked rows. Setting the property to Default will prevent the 
    ///    <XL HTML="CONCURRENT ACCESS RESOLUTION"/> option from being used. UseCurrentlyCommitted returns the currently committed row even if locked,
    ///    WaitForOutcome waits for the outcome of pending changes, and SkipLockedData skips locked rows.</para></value>
    [iDB2Category ("PropertyCategory_Transactions")]
    [iDB2Description ("PropertyDescription_ConcurrentAccessResolution")]
    public iDB2ConcurrentAccessResolution ConcurrentAccessResolution
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.ConcurrentAccessResolution.ToString()];
        if (val == null)
          return iDB2ConcurrentAccessResolution.Default;
        return (iDB2ConcurrentAccessResolution)val;
      }
      set
      {
        // The value is stored only inside the accepted cases; anything else throws before any
        // store is written.
        switch (value)
        {
          case iDB2ConcurrentAccessResolution.Default:
          case iDB2ConcurrentAccessResolution.UseCurrentlyCommitted:
          case iDB2ConcurrentAccessResolution.WaitForOutcome:
          case iDB2ConcurrentAccessResolution.SkipLockedData:
            m_properties[ iDB2ConnectionProperty.ConcurrentAccessResolution.ToString() ] = value;
            base[ "ConcurrentAccessResolution" ] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "ConcurrentAccessResolution not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("ConcurrentAccessResolution"));
        }
      }
    }

    /// <summary> Gets or sets the Prompt (<XL HTML="PROMPT"/>) property.</summary>
    /// <value><para> The Prompt (<XL HTML="PROMPT"/>) property determines whether the user 
    ///    is prompted for authentication information (user id and password).
    ///    By default, <XL HTML="PROMPT"/> = true.</para></value>
    [iDB2Description ("PropertyDescription_Prompt")]   
    [iDB2Category ("PropertyCategory_Context")]
    public bool Prompt
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.Prompt.ToString()];
        if (val == null)
          return true;
        return (bool)val;
      }
      set
      {
        m_properties[iDB2ConnectionProperty.Prompt.ToString()] = value;
        base["Prompt"] = value;
      }
    }

    /// <summary> Gets or sets the Connection String (<XL HTML="CONNECTIONSTRING"/>) property used to open the database.</summary>
    /// <value> <para>A detailed description of the structure of the connection string can be found <link iDB2Connection.ConnectionString, here>.</para></value>
    [RefreshProperties (RefreshProperties.All)]
    [iDB2Description ("PropertyDescription_ConnectionString")]
    [iDB2Category ("PropertyCategory_Data")]
    public string ConnectionString
    {
      get
      {
        // The password is always included in this public form. ConnectionStringNoPassword gives
        // the password-free version.
        return GetConnectionString(true);
      }
      set
      {
        string propertyInError = String.Empty;
        Exception innerException = new Exception();
        // Uses the throwing mode. A bad string raises ArgumentException and leaves the previous
        // settings in place.
        SetConnectionString(ref value, false, ref propertyInError, ref innerException);
      }
    }

    /// <summary> Gets the ConnectionString without the password included.</summary>
    /// <value> <para>This is here for iDB2ConnectionPool and iDB2ConnectionFactory.ToString() to use.</para></value>
    internal string ConnectionStringNoPassword
    {
      get
      {
        return GetConnectionString(false);
      }
    }

    /// <summary>This is a private method to build the connection string from the internal
    ///   properties when requested.</summary>
    internal string GetConnectionString( bool returnPassword )
    {
      // With nothing set the result is empty, not a string of defaults.
      if (m_properties.Count == 0)
      {
        return String.Empty;
      }
      bool bStart = false;
      StringBuilder connectionStringSb = new StringBuilder(string.Empty);
      string propertyName;
      string val;

      // SortedList keys come back in alphabetical order, so the rebuilt string lists properties by
      // canonical name, not in input order. For example, "UserID=u;DataSource=s" comes back as
      // "DataSource=s; UserID=u;".
      foreach (string key in m_properties.Keys)
      {
        propertyName = key;
        // Values are written by ToString with no quoting. Enum values appear as member names, such
        // as "ReadCommitted", and bools as "True" or "False".
        val = m_properties[key].ToString();

        if (bStart)
        {
          connectionStringSb.Append(' ');
        }
        else
        {
          bStart = true;
        }

        // The password pair is left out unless returnPassword is true. The match on the name
        // ignores case.
        if (!propertyName.ToUpper().CompareTo("PASSWORD").Equals(0) || returnPassword)
        {
          connectionStringSb.Append(propertyName);
          connectionStringSb.Append('=');
          connectionStringSb.Append(val);
          connectionStringSb.Append(';');
        }
      }

      return connectionStringSb.ToString();
    }

    /// <summary>This is a private method to build the connection string from the internal
    ///   properties with delimiters added around values where needed. The password is included only when PersistSecurityInfo is true.</summary>
    internal string GetConnectionStringWithDelimiters()
    {
      // Same output as GetConnectionString, except that values are delimited where needed and the
      // password follows PersistSecurityInfo.
      if (m_properties.Count == 0)
      {
        return String.Empty;
      }
      bool bStart = false;
      StringBuilder connectionStringSb = new StringBuilder(string.Empty);
      string propertyName;
      string propertyNameUpper;
      string val;

      foreach (string key in m_properties.Keys)
      {
        propertyName = key;
        propertyNameUpper = propertyName.ToUpper();
        val = m_properties[key].ToString();

        if (bStart)
        {
          connectionStringSb.Append(' ');
        }
        else
        {
          bStart = true;
        }

        // The password is included only when PersistSecurityInfo is true.
        if (!propertyNameUpper.CompareTo("PASSWORD").Equals(0) || PersistSecurityInfo)
        {
          connectionStringSb.Append(propertyName);
          connectionStringSb.Append('=');
          // Values with spaces, '=', ';' or quotes are quoted, so
          // removeExtraDelimitersFromProperty can recover them exactly.
          connectionStringSb.Append(addExtraDelimitersToProperty(val));
          connectionStringSb.Append(';');
        }
      }

      return connectionStringSb.ToString();
    }

    /// <summary>Overrides the base Object.ToString method, returning the current connection string.</summary>
    public override string ToString()
    {
      return this.ConnectionString;
    }
    #endregion

    #region Private data/methods
    
    private SortedList m_properties;
    private string m_sortTableLib;
    private string m_sortTableFile;
    #endregion

    #region Properties not implemented in IConnectionString, iDB2ConnectionStringBuilder

    /// <summary> Gets or sets a value indicating the length of time (in seconds) to wait for a connection to the server
    ///    before terminating the attempt and generating an error.</summary>
    [iDB2Description ("PropertyDescription_ConnectionTimeout")]
    [iDB2Category ("PropertyCategory_Initialization")]
      public int ConnectionTimeout
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.ConnectionTimeout.ToString() ];
        if (val == null)
          return iDB2Constants.CWBCO_CONNECT_TIMEOUT_DEFAULT;
        return (int)val;
      }
      set
      {
        // Range is 0 to iDB2Constants.CWBCO_CONNECT_TIMEOUT_MAX inclusive. A value of 0 is
        // allowed.
        if (value > iDB2Constants.CWBCO_CONNECT_TIMEOUT_MAX || value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "ConnectionTimeout not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("ConnectionTimeout"));
        }
        m_properties[ iDB2ConnectionProperty.ConnectionTimeout.ToString() ] = value;
        base[ "ConnectionTimeout" ] = value;
      }
    }

    /// <summary> Gets or sets the database name in an SQL environment.</summary>
    [iDB2Category ("PropertyCategory_Initialization")]
    [iDB2Description ("PropertyDescription_Database")]
    public string Database
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.Database.ToString() ];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove( iDB2ConnectionProperty.Database.ToString() );
          base.Remove ("Database");
          return;
        }
        // Length is checked against iDB2Constants.CWBDC_MAX_RDBNAME_LEN, and an empty string
        // passes.
        if (value.Length > iDB2Constants.CWBDC_MAX_RDBNAME_LEN)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Database not a valid value.  Must be <= " + iDB2Constants.CWBDC_MAX_RDBNAME_LEN + " characters.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("Database"));
        }
        m_properties[ iDB2ConnectionProperty.Database.ToString() ] = value;
        base[ "Database" ] = value;
      }
    }

    /// <summary> Gets or sets the Data Compression (<XL HTML="DATA COMPRESSION"/>) property.</summary>
    /// <value> <para> The Data Compression (<XL HTML="DATA COMPRESSION"/>) property is 
    ///    a Boolean value indicating whether data to and from the iSeries is compressed.
    ///    The default is true.</para></value>
    [iDB2Category ("PropertyCategory_Performance")]
    [iDB2Description ("PropertyDescription_DataCompression")]
    public bool DataCompression
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.DataCompression.ToString() ];
        if (val == null)
          return true;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.DataCompression.ToString() ] = value;
        base[ "DataCompression" ] = value;
      }
    }

    /// <summary> Gets or sets the DataSource (<XL HTML="DATASOURCE"/>) property that identifies the server to which to connect.</summary>
    /// <value> <para> The Data Source (<XL HTML="DATA SOURCE"/>) value can be a name or an IP address.</para></value>
    [iDB2Description ("PropertyDescription_DataSource")]
    [iDB2Category ("PropertyCategory_Initialization")]
    public string DataSource
    {
      get 
      { 
        object val = m_properties[iDB2ConnectionProperty.DataSource.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.DataSource.ToString());          
          base.Remove("DataSource");
          return;
        }
        m_properties[ iDB2ConnectionProperty.DataSource.ToString() ] = value;
        base[ "DataSource" ] = value;
      }
    }

    /// <summary> Gets or sets the Date Time As String (<XL HTML="DATE TIME AS STRING"/>) connection string property.</summary>
    /// <value> Data Type: Boolean 
    ///  <para> If True, date and time values are returned to the application as strings.
    ///    The default value comes from the provider settings.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_DateTimeAsString")]
    public bool DateTimeAsString
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.DateTimeAsString.ToString()];
        if (val == null)
          return iDB2ProviderSettings.DateTimeAsString;
        return (bool)val;
      }
      set
      {
        m_properties[iDB2ConnectionProperty.DateTimeAsString.ToString()] = value;
        base["DateTimeAsString"] = value;
      }
    }

    /// <summary> Gets or sets the error handling option for invalid division or invalid conversions of decfloat.</summary>
    /// <value> <para>Valid values are 0 and 1.
    ///     The default is 0.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_DecfloatErrorOption")]
    public int DecfloatErrorOption
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.DecfloatErrorOption.ToString()];
        if (val == null)
          return 0;
        return (int)val;
      }
      set
      {
        // Only 0 and 1 are accepted.
        if (value != 0 && value != 1)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "DecfloatErrorOption not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("DecfloatErrorOption"));
        }
        m_properties[iDB2ConnectionProperty.DecfloatErrorOption.ToString()] = value;
        base["DecfloatErrorOption"] = value;
      }
    }

    /// <summary> Gets or sets the rounding mode for decfloat type conversions.</summary>
    /// <value> <para>See iDB2DecfloatRoundingMode for details of each possible rounding type.
    ///    The default is RoundHalfEven.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_DecfloatRoundingMode")]
    public iDB2DecfloatRoundingMode DecfloatRoundingMode
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.DecfloatRoundingMode.ToString()];
        if (val == null)
          return iDB2DecfloatRoundingMode.RoundHalfEven;
        return (iDB2DecfloatRoundingMode)val;
      }
      set
      {
        switch (value)
        {
          case iDB2DecfloatRoundingMode.RoundHalfEven:
          case iDB2DecfloatRoundingMode.RoundHalfUp:
          case iDB2DecfloatRoundingMode.RoundDown:
          case iDB2DecfloatRoundingMode.RoundCeiling:
          case iDB2DecfloatRoundingMode.RoundFloor:
          case iDB2DecfloatRoundingMode.RoundHalfDown:
          case iDB2DecfloatRoundingMode.RoundUp:
            m_properties[iDB2ConnectionProperty.DecfloatRoundingMode.ToString()] = value;
            base["DecfloatRoundingMode"] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "DecfloatRoundingMode not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("DecfloatRoundingMode"));
        }
      }
    }

    /// <summary> Gets or sets the Dec Numeric As String (<XL HTML="DEC NUMERIC AS STRING"/>) connection string property.</summary>
    /// <value> Data Type: Boolean 
    ///  <para> If True, return columns defined as DECIMAL/NUMERIC to the application as strings.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_DecNumericAsString")]
    public bool DecNumericAsString
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.DecNumericAsString.ToString()];
        if (val == null)
          return iDB2ProviderSettings.DecNumericAsString;
        return (bool)val;
      }
      set
      {
        m_properties[iDB2ConnectionProperty.DecNumericAsString.ToString()] = value;
        base["DecNumericAsString"] = value;
      }
    }

    /// <summary> Gets or sets the Default Collection (<XL HTML="DEFAULT COLLECTION"/>) connection string keyword. This is the schema used to
    ///  qualify unqualified names. The value can be up to 128 characters long.</summary>
    [iDB2Category ("PropertyCategory_SchemaKeywords")]
    [iDB2Description ("PropertyDescription_DefaultCollection")]
    public string DefaultCollection
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.DefaultCollection.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.DefaultCollection.ToString());          
          base.Remove("DefaultCollection");
          return;
        }
        // At most 128 characters; an empty string is accepted.
        if (value.Length > 128)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "DefaultCollection not a valid value.  Must be <= 128 characters.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("DefaultCollection"));
        }
        m_properties[ iDB2ConnectionProperty.DefaultCollection.ToString() ] = value;
        base[ "DefaultCollection" ] = value;
      }
    }

    /// <summary> Gets or sets the default Isolation Level (<XL HTML="DEFAULT ISOLATION LEVEL"/>) property.</summary>
    /// <value><para> The Default Isolation Level (<XL HTML="DEFAULT ISOLATION LEVEL"/>) property is set to the System.Data.IsolationLevel of a new connection when it is opened. By default
    ///   <XL HTML="DEFAULT ISOLATION LEVEL"/> is ReadUncommitted.</para></value>
    [iDB2Description ("PropertyDescription_DefaultIsolationLevel")]
    [iDB2Category ("PropertyCategory_Transactions")]
    public IsolationLevel DefaultIsolationLevel
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.DefaultIsolationLevel.ToString()];
        // The default is ReadUncommitted, not Chaos as with AutocommitIsolationLevel, so a level
        // always exists before open.
        if (val == null)
          return IsolationLevel.ReadUncommitted; // This allows us to set the iso level on the connection before it's opened. @B7A
        return (IsolationLevel)val;
      }
      set
      {
        switch (value)
        {
          case IsolationLevel.Chaos:
          case IsolationLevel.ReadUncommitted:
          case IsolationLevel.ReadCommitted:
          case IsolationLevel.RepeatableRead:
          case IsolationLevel.Serializable:
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "DefaultIsolationLevel not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("DefaultIsolationLevel"));
        }
        m_properties[ iDB2ConnectionProperty.DefaultIsolationLevel.ToString() ] = value;
        base[ "DefaultIsolationLevel" ] = value;
      }
    }

    /// <summary> Gets or sets the Enable Pre Fetch (<XL HTML="ENABLE PRE FETCH"/>) property.</summary>
    /// <value><para> The Enable Pre Fetch (<XL HTML="ENABLE PRE FETCH"/>) property is a Boolean value indicating whether
    ///    data is fetched ahead of the application's requests. The default is true.</para></value>
    [iDB2Category ("PropertyCategory_Performance")]
    [iDB2Description ("PropertyDescription_EnablePreFetch")]
    public bool EnablePreFetch
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.EnablePreFetch.ToString()];
        if (val == null)
          return true;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.EnablePreFetch.ToString() ] = value;
        base[ "EnablePreFetch" ] = value;
      }
    }

    /// <summary> Gets or sets the Allow Unsupported Char (<XL HTML="ALLOW UNSUPPORTED CHAR"/>) property.</summary>
    /// <value><para> The Allow Unsupported Char (<XL HTML="ALLOW UNSUPPORTED CHAR"/>) property is a Boolean value indicating whether
    ///    characters not supported by the server are allowed in command text. The default is false.</para></value>
    [iDB2Description ("PropertyDescription_AllowUnsupportedChar")]
    [iDB2Category ("PropertyCategory_Advanced")]
    public bool AllowUnsupportedChar
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.AllowUnsupportedChar.ToString()];
        if (val == null)
          return false;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.AllowUnsupportedChar.ToString() ] = value;
        base[ "AllowUnsupportedChar" ] = value;
      }
    }

    /// <summary> Gets or sets the Enlist (<XL HTML="ENLIST"/>) property indicating whether or not to automatically enlist in a System.Transaction associated
    ///  with the creation of the connection.</summary>
    [iDB2Category ("PropertyCategory_Transactions")]
    [iDB2Description ("PropertyDescription_Enlist")]
    public bool Enlist
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.Enlist.ToString() ];
        if (val == null)
          return true;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.Enlist.ToString() ] = value;
        base[ "Enlist" ] = value;
      }
    }
    /// <summary> Gets or sets the Hex Parser Option (<XL HTML="HEX PARSER OPTION"/>) property.</summary>
    /// <value><para> The Hex Parser Option (<XL HTML="HEX PARSER OPTION"/>) property determines
    ///    how hexadecimal constants are treated. If property = Character, 
    ///    they are treated as character data. If property = Binary, they are treated as binary data.
    ///    The default is Character.</para></value>
    [iDB2Description ("PropertyDescription_HexParserOption")]
    [iDB2Category ("PropertyCategory_Advanced")]
    public iDB2HexParseOption HexParserOption
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.HexParserOption.ToString()];
        if (val == null)
          return iDB2HexParseOption.Character;
        return (iDB2HexParseOption)val;
      }
      set
      {
        switch (value)
        {
          case iDB2HexParseOption.Character:
          case iDB2HexParseOption.Binary:
            m_properties[ iDB2ConnectionProperty.HexParserOption.ToString() ] = value;
            base[ "HexParserOption" ] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "HexParserOption not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("HexParserOption"));
        }
      }
    }

    /// <summary> Gets or sets the Library List (<XL HTML="LIBRARY LIST"/>) keyword, the list of libraries for the server job,
    ///  each as a string in comma-delimited fashion.</summary>
    [iDB2Category ("PropertyCategory_SchemaKeywords")]
    [iDB2Description ("PropertyDescription_LibraryList")]
    public string LibraryList
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.LibraryList.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.LibraryList.ToString());
          base.Remove("LibraryList");
          return;
        }
        m_properties[ iDB2ConnectionProperty.LibraryList.ToString() ] = value;
        base[ "LibraryList" ] = value;
      }
    }

    /// <summary> Gets or sets the Schema Search List (<XL HTML="SCHEMASEARCHLIST"/>) keyword, a list of libraries to search for routines and types.
    ///  Specify libraries (<XL HTML="LIBRARY"/>) in comma-delimited fashion.</summary>
    /// <remarks> The *ALL value must not be used in combination with any other value.
    ///  The value is stored with leading and trailing whitespace removed.</remarks>
    [iDB2Category ("PropertyCategory_SchemaKeywords")]
    [iDB2Description ("PropertyDescription_SchemaSearchList")]
    public string SchemaSearchList
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.SchemaSearchList.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove( iDB2ConnectionProperty.SchemaSearchList.ToString() );
          base.Remove("SchemaSearchList");
          return;
        }
        // "*ALL" anywhere in the text, in any case, is accepted only when the trimmed value is
        // exactly four characters. For example, " *all " passes, but "*ALL,LIB1" and "MY*ALLX"
        // throw.
        if (value.IndexOf("*ALL", 0, StringComparison.CurrentCultureIgnoreCase) >= 0 && value.Trim().Length != 4)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "*ALL cannot be used in combination with any other value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("SchemaSearchList"));
        }
        // The trimmed form is what both stores keep and what the getter returns.
        m_properties[ iDB2ConnectionProperty.SchemaSearchList.ToString() ] = value.Trim();
        base[ "SchemaSearchList" ] = value.Trim();
      }
    }

    /// <summary>Gets an System.Collections.ICollection that contains the keywords in the System.Data.Common.DbConnectionStringBuilder.</summary>
    public override ICollection Keys
    {
      get
      {
        // Returns every supported keyword, set or not. Its length therefore does not match Count,
        // which only counts the keywords that are set.
        string[] keys = new string[iDB2ConnectionStringKeyNames.GetLength(0)];
        int i = 0;
        foreach (string keyName in iDB2ConnectionStringKeyNames)
        {
          keys[i] = keyName;
          i++;
        }
        return keys;
      }
    }

    /// <summary>Gets an System.Collections.ICollection that contains the values of all keywords in the System.Data.Common.DbConnectionStringBuilder.</summary>
    public override ICollection Values
    {
      get
      {
        // Values line up one-to-one with Keys. Unset keywords contribute their default values
        // through the getters.
        object[] vals = new object[iDB2ConnectionStringKeyNames.GetLength(0)];
        int i = 0;
        foreach (string keyName in iDB2ConnectionStringKeyNames)
        {
          vals[i] = this[keyName];
          i++;
        }
        return vals;
      }
    }

    /// <summary>Removes the entry with the specified key from the System.Data.Common.DbConnectionStringBuilder instance.</summary>
    /// <returns>true if the key is a supported keyword; false otherwise.</returns>
    /// <param name="keyword">The key of the key/value pair to be removed from the connection string in this System.Data.Common.DbConnectionStringBuilder.</param>
    public override bool Remove(string keyword)
    {
      // Removing a supported keyword returns true even when it was not set. Only an unknown name
      // gives false.
      iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
      if (!IdentifyPropertyName(ref keyword, ref prop))
      {
        return false;
      }
      // Both stores are cleared under the canonical name, so removing by an alias such as "User
      // ID" works.
      m_properties.Remove(prop.ToString());
      base.Remove(prop.ToString());
      return true;
    }

    /// <summary> Gets or sets the Lob Block Size (<XL HTML="LOB BLOCK SIZE"/>) property (any size &gt;= 1, &lt;= 1024).</summary>
    /// <value><para> The Lob Block Size (<XL HTML="LOB BLOCK SIZE"/>) property is the block size, in KB, used for LOB data.
    ///    The default value is 512.</para></value>
    [iDB2Description ("PropertyDescription_LobBlockSize")]
    [iDB2Category ("PropertyCategory_Performance")]
    public int LobBlockSize
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.LobBlockSize.ToString() ];
        if (val == null)
          return 512;
        return (int)val;
      }
      set
      {
        // Range is 1 to 1024 KB; 0 is rejected, unlike BlockSize.
        if (value > 1024 || value < 1)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "LobBlockSize not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("LobBlockSize"));
        }
        m_properties[ iDB2ConnectionProperty.LobBlockSize.ToString() ] = value;
        base[ "LobBlockSize" ] = value;
      }
    }

    /// <summary> Gets or sets the Xml Strip Whitespace (<XL HTML="XML STRIP WHITESPACE"/>) property.</summary>
    /// <value> <para> The Xml Strip Whitespace (<XL HTML="XML STRIP WHITESPACE"/>) property, if True, causes the host server to remove whitespace characters 
    ///    between XML markup tags when the XML column is serialized. The default is True.</para></value>
    [iDB2Category ("PropertyCategory_Performance")]
    [iDB2Description ("PropertyDescription_XmlStripWhitespace")]
    public bool XmlStripWhitespace
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.XmlStripWhitespace.ToString() ];
        if (val == null)
          return true;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.XmlStripWhitespace.ToString() ] = value;
        base[ "XmlStripWhitespace" ] = value;
      }
    }

    /// <summary> Gets or sets the Maximum Decimal Precision (<XL HTML="MAXIMUM DECIMAL PRECISION"/>) property.</summary>
    /// <value><para> Valid values are 31 (the default) and 63.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_MaximumDecimalPrecision")]
    public int MaximumDecimalPrecision
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MaximumDecimalPrecision.ToString() ];
        if (val == null)
          return 31;
        return (int)val;
      }
      set
      {
        // Only 31 and 63 are accepted; values in between are rejected.
        switch (value)
        {
          case 31:
          case 63:
            m_properties[ iDB2ConnectionProperty.MaximumDecimalPrecision.ToString() ] = value;
            base[ "MaximumDecimalPrecision" ] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "MaximumDecimalPrecision not a valid value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MaximumDecimalPrecision"));
        }
      }
    }

    /// <summary> Gets or sets the Maximum Decimal Scale (<XL HTML="MAXIMUM DECIMAL SCALE"/>) property.</summary>
    /// <value><para> Valid values are 0 to 63; the default is 31.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_MaximumDecimalScale")]
    public int MaximumDecimalScale
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MaximumDecimalScale.ToString() ];
        if (val == null)
          return 31;
        return (int)val;
      }
      set
      {
        // Range is 0 to 63 inclusive.
        if (value > 63 || value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "MaximumDecimalScale not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MaximumDecimalScale"));
        }
        m_properties[ iDB2ConnectionProperty.MaximumDecimalScale.ToString() ] = value;
        base[ "MaximumDecimalScale" ] = value;
      }
    }

    /// <summary> Gets or sets the Minimum Divide Scale (<XL HTML="MINIMUM DIVIDE SCALE"/>) property.</summary>
    /// <value><para> This property is used to set the resulting scale of a decimal division operation. This property must be greater than or equal to zero
    ///    and less than or equal to nine. The default is the value of zero.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_MinimumDivideScale")]
    public int MinimumDivideScale
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MinimumDivideScale.ToString() ];
        if (val == null)
          return 0;
        return (int)val;
      }
      set
      {
        // Range is 0 to 9 inclusive.
        if (value > 9 || value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "MinimumDivideScale not a supported value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MinimumDivideScale"));
        }
        m_properties[ iDB2ConnectionProperty.MinimumDivideScale.ToString() ] = value;
        base[ "MinimumDivideScale" ] = value;
      }
    }

    /// <summary> Gets or sets the Maximum Inline Lob Size (<XL HTML="MAXIMUM INLINE LOB SIZE"/>) property in KB.</summary>
    /// <value> <para> The Maximum Inline Lob Size (<XL HTML="MAXIMUM INLINE LOB SIZE"/>) property determines the 
    ///   largest size of LOB data returned inline with the result set. Valid values are 0 to 15360; the default is 32.</para></value>
    [iDB2Description ("PropertyDescription_MaximumInlineLobSize")]
    [iDB2Category ("PropertyCategory_Performance")]
    public int MaximumInlineLobSize
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MaximumInlineLobSize.ToString() ];
        if (val == null)
          return 32;
        return (int)val;
      }
      set
      {
        // Range is 0 to 15360 KB inclusive.
        if (value < 0 || value > 15360)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "MaximumInlineLobSize not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MaximumInlineLobSize"));
        }
        m_properties[ iDB2ConnectionProperty.MaximumInlineLobSize.ToString() ] = value;
        base[ "MaximumInlineLobSize" ] = value;
      }

    }
    /// <summary> Gets or sets the Maximum Pool Size (<XL HTML="MAXIMUM POOL SIZE"/>) property.</summary>
    /// <value><para> The Maximum Pool Size (<XL HTML="MAXIMUM POOL SIZE"/>) property determines the maximum number of pooled connections allowed 
    ///    per unique connection string. The default is -1, which means no limit to the number of connections in a pool.</para></value>
    [iDB2Description ("PropertyDescription_MaximumPoolSize")]   
    [iDB2Category ("PropertyCategory_Pooling")]
    public int MaximumPoolSize
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MaximumPoolSize.ToString() ];
        if (val == null)
          return -1;
        return (int)val;
      }
      set
      {
        // -1 means no limit. Any value from 0 up is accepted, including 0.
        if (value < -1)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "MaximumPoolSize not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MaximumPoolSize"));
        }
        m_properties[ iDB2ConnectionProperty.MaximumPoolSize.ToString() ] = value;
        base[ "MaximumPoolSize" ] = value;
      }
    }

    /// <summary> Gets or sets the Maximum Use Count (<XL HTML="MAXIMUM USE COUNT"/>) property.</summary>
    /// <value><para> The Maximum Use Count (<XL HTML="MAXIMUM USE COUNT"/>) property specifies the number of times that a connection can be opened and closed
    ///  before being discarded from the connection pool. The default is 500.</para></value>
    [iDB2Category ("PropertyCategory_Pooling")]
    [iDB2Description ("PropertyDescription_MaximumUseCount")]
    public int MaximumUseCount
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MaximumUseCount.ToString() ];
        if (val == null)
          return 500;
        return (int)val;
      }
      set
      {
        // Must be at least 1; there is no upper bound.
        if (value < 1)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "MaximumUseCount not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MaximumUseCount"));
        }
        m_properties[ iDB2ConnectionProperty.MaximumUseCount.ToString() ] = value;
        base[ "MaximumUseCount" ] = value;
      }
    }

    /// <summary> Gets or sets the Minimum Pool Size (<XL HTML="MINIMUM POOL SIZE"/>) property.</summary>
    /// <value><para> The Minimum Pool Size (<XL HTML="MINIMUM POOL SIZE"/>) specifies the minimum number of connections to be maintained in the
    ///    connection pool for each connection string. This property applies to connections with Pooling (<XL HTML="POOLING"/>) property set to true.
    ///    The default is 0.</para></value>
    [iDB2Category ("PropertyCategory_Pooling")]
    [iDB2Description ("PropertyDescription_MinimumPoolSize")]
    public int MinimumPoolSize
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.MinimumPoolSize.ToString() ];
        if (val == null)
          return 0;
        return (int)val;
      }
      set
      {
        // Must be 0 or more; it is not checked against MaximumPoolSize.
        if (value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "MinimumPoolSize not a supported value.  Must be >= 0.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("MinimumPoolSize"));
        }
        m_properties[ iDB2ConnectionProperty.MinimumPoolSize.ToString() ] = value;
        base[ "MinimumPoolSize" ] = value;
      }
    }

    /// <summary> Gets or sets the Naming (<XL HTML="NAMING"/>) keyword. This keyword determines
    ///  whether qualification for qualified SQL names comes from the library list or SQL schema.</summary>
    [iDB2Description ("PropertyDescription_Naming")]
    [iDB2Category ("PropertyCategory_Initialization")]
    public iDB2NamingConvention Naming
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.Naming.ToString() ];
        if (val == null)
          return iDB2NamingConvention.SQL;
        return (iDB2NamingConvention) val;
      }
      set
      {
        switch (value)
        {
          case iDB2NamingConvention.System:
          case iDB2NamingConvention.SQL:
            m_properties[ iDB2ConnectionProperty.Naming.ToString() ] = value;
            base[ "Naming" ] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "Naming not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("Naming"));
        }
      }
    }

    /// <summary> Gets or sets the Numeric Error Option (<XL HTML="NUMERIC ERROR OPTION"/>) property.</summary>
    /// <value><para> The Numeric Error Option (<XL HTML="NUMERIC ERROR OPTION"/>) property value
    ///    determines the error handling option for invalid division or invalid decimal 
    ///    conversions. Valid values are 0 to 3. Default is 1.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_NumericErrorOption")]
    public int NumericErrorOption
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.NumericErrorOption.ToString() ];
        if (val == null)
          return 1;
        return (int)val;
      }
      set
      {
        if (value < 0 || value > 3)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "NumericErrorOption not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("NumericErrorOption"));
        }
        m_properties[ iDB2ConnectionProperty.NumericErrorOption.ToString() ] = value;
        base[ "NumericErrorOption" ] = value;
      }
    }
    /// <summary> Gets or sets the Password (<XL HTML="PASSWORD"/>) property.</summary>
    /// <value><para> The Password (<XL HTML="PASSWORD"/>) property 
    ///    identifies the database password to use.</para></value>
    [iDB2Category ("PropertyCategory_Security")]
    [iDB2Description ("PropertyDescription_Password")]
    [PasswordPropertyText (true)]
    public string Password
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.Password.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.Password.ToString());          
          base.Remove("Password");
          return;
        }
        // Length may be at most half of iDB2Constants.CWBCO_MAX_PASSWORD.
        if (value.Length > iDB2Constants.CWBCO_MAX_PASSWORD/2)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Password not a supported value.  Must be <= " + iDB2Constants.CWBCO_MAX_PASSWORD/2 + ".");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("Password"));
        }
        m_properties[ iDB2ConnectionProperty.Password.ToString() ] = value;
        base[ "Password" ] = value;
      }
    }

    /// <summary> Gets or sets the Persist Security Info (<XL HTML="PERSIST SECURITY INFO"/>) property indicating whether sensitive security information, 
    ///  such as the password, is kept in the delimited connection string. The default is false.</summary>
    [iDB2Description ("PropertyDescription_PersistSecurityInfo")]
    [iDB2Category ("PropertyCategory_Security")]
    public bool PersistSecurityInfo
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.PersistSecurityInfo.ToString()];
        if (val == null)
          return false;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.PersistSecurityInfo.ToString() ] = value;
        base[ "PersistSecurityInfo" ] = value;
      }
    }

    /// <summary> Gets or sets the Pooling (<XL HTML="POOLING"/>) property.</summary>
    /// <value><para> The Pooling (<XL HTML="POOLING"/>) property indicates whether connections can be "returned" 
    ///    to a connection pool when closed, or if the connection should be fully closed and discarded.
    ///    By default, <XL HTML="POOLING"/> = true.</para></value>
    [iDB2Category ("PropertyCategory_Pooling")]
    [iDB2Description ("PropertyDescription_Pooling")]
    public bool Pooling
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.Pooling.ToString() ];
        if (val == null)
          return true;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.Pooling.ToString() ] = value;
        base[ "Pooling" ] = value;
      }
    }

    /// <summary> Gets or sets the Query Optimize Goal (<XL HTML="QUERY OPTIMIZE GOAL"/>) property.</summary>
    /// <value><para> The Query Optimize Goal (<XL HTML="QUERY OPTIMIZE GOAL"/>) property gets and sets the optimization goal
    ///    for queries on the associated connection. Default prevents the option from being used, 
    ///    FirstBlock optimizes for returning the first block of data and FullQuery optimizes for returning the entire 
    ///    result set.</para></value>
    [iDB2Category ("PropertyCategory_Performance")]
    [iDB2Description ("PropertyDescription_QueryOptimizeGoal")]
    public iDB2QueryOptimizeGoal QueryOptimizeGoal
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.QueryOptimizeGoal.ToString()];
        if (val == null)
          return iDB2QueryOptimizeGoal.Default;
        return (iDB2QueryOptimizeGoal) val;
      }
      set
      {
        switch (value)
        {
          case iDB2QueryOptimizeGoal.Default:
          case iDB2QueryOptimizeGoal.FirstBlock:
          case iDB2QueryOptimizeGoal.FullQuery:
            m_properties[iDB2ConnectionProperty.QueryOptimizeGoal.ToString()] = value;
            base["QueryOptimizeGoal"] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "QueryOptimizeGoal not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("QueryOptimizeGoal"));
        }
      }
    }

    /// <summary> Gets or sets the Query Storage Limit (<XL HTML="QUERY STORAGE LIMIT"/>) property.</summary>
    /// <value><para> This property is used to set the database server job QRYSTGLMT attribute for the associated connection.
    ///    -1 (the default) uses the job default, 0 means no limit, and a value greater than 0 sets the limit.
    ///    The value must be between -1 and 2147352578.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_QueryStorageLimit")]
    public int QueryStorageLimit
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.QueryStorageLimit.ToString()];
        if (val == null)
          return -1;
        return (int) val;
      }
      set
      {
        // -1 keeps the job default and 0 means no limit. The upper bound is 2147352578.
        if (value > 2147352578 || value < -1)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "QueryStorageLimit not a valid value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("QueryStorageLimit"));
        }
        m_properties[iDB2ConnectionProperty.QueryStorageLimit.ToString()] = value;
        base["QueryStorageLimit"] = value;
      }
    }

    /// <summary> Gets or sets the Query Options File Library (<XL HTML="QUERY OPTIONS FILE LIBRARY"/>) property.</summary>
    /// <value><para> The Query Options File Library (<XL HTML="QUERY OPTIONS FILE LIBRARY"/>) property names the library where the 
    ///    Query Options File (QAQQINI) to use resides.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_QueryOptionsFileLibrary")]
    public string QueryOptionsFileLibrary
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.QueryOptionsFileLibrary.ToString()];
        if (val == null)
          return String.Empty;
        return (string) val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.QueryOptionsFileLibrary.ToString());          
          base.Remove("QueryOptionsFileLibrary");
          return;
        }
        // Length may be at most iDB2Constants.CWBDC_MAX_QSYS_NAME_LEN; an empty string passes.
        if (value.Length > iDB2Constants.CWBDC_MAX_QSYS_NAME_LEN)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "QueryOptionsFileLibrary not a valid value.  Must be <= " + iDB2Constants.CWBDC_MAX_QSYS_NAME_LEN + " characters.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("QueryOptionsFileLibrary"));
        }
        m_properties[iDB2ConnectionProperty.QueryOptionsFileLibrary.ToString()] = value;
        base["QueryOptionsFileLibrary"] = value;
      }
    }

    /// <summary> Gets or sets the Sort Sequence (<XL HTML="SORT SEQUENCE"/>) property.</summary>
    /// <value><para> The Sort Sequence (<XL HTML="SORT SEQUENCE"/>) property specifies the iSeries sort sequence table to be used 
    ///    for string comparisons. The default is Hex. <LITERAL DATA XL HTML="UserSpecified" /> causes the Sort Table (<XL HTML="SORT TABLE"/>)
    ///    property to be used.</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_SortSequence")]
    public iDB2SortSequence SortSequence
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.SortSequence.ToString()];
        if (val == null)
          return iDB2SortSequence.Hex;
        return (iDB2SortSequence)val;
      }
      set
      {
        switch (value)
        {
          case iDB2SortSequence.Hex:
          case iDB2SortSequence.SharedWeight:
          case iDB2SortSequence.UniqueWeight:
          case iDB2SortSequence.UserSpecified:
            m_properties[ iDB2ConnectionProperty.SortSequence.ToString() ] = value;
            base[ "SortSequence" ] = value;
            break;
          default:
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log (this, "SortSequence not a supported value.");
            }
            throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("SortSequence"));
        }
      }
    }

    /// <summary> Gets or sets the Sort Language Id (<XL HTML="SORT LANGUAGE ID"/>) property.</summary>
    /// <value><para> The Sort Language Id (<XL HTML="SORT LANGUAGE ID"/>) property specifies the 3-character language identifier used with 
    ///    the SortSequence property.</para></value>
    [iDB2Description ("PropertyDescription_SortLanguageId")]
    [iDB2Category ("PropertyCategory_Advanced")]
    public string SortLanguageId
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.SortLanguageId.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.SortLanguageId.ToString());          
          base.Remove("SortLanguageId");
          return;
        }
        // Exactly three characters are required, so an empty string is rejected.
        if (value.Length != 3)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "SortLanguageId not a valid value.  Must be 3 characters long.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("SortLanguageId"));
        }
        m_properties[ iDB2ConnectionProperty.SortLanguageId.ToString() ] = value;
        base[ "SortLanguageId" ] = value;
      }
    }

    /// <summary> Gets or sets the Sort Table (<XL HTML="SORT TABLE"/>) property.</summary>
    /// <value><para> The Sort table property specifies a user defined sort sequence table to be used for string 
    ///    comparisons if the SortSequence connection property is set to UserSpecified. 
    ///    The value must have the form <EXTERNAL DATA XL HTML="library/fileName" />, where the library and file names are each
    ///    one to 10 characters long.</para></value>
    [iDB2Description ("PropertyDescription_SortTable")]
    [iDB2Category ("PropertyCategory_Advanced")]
    public string SortTable
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.SortTable.ToString()];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.SortTable.ToString());
          // The cached library and file parts are cleared together with the stored value.
          m_sortTableLib = String.Empty;
          m_sortTableFile = String.Empty;
          base.Remove("SortTable");
          return;
        }
        string lib = String.Empty;
        string file = String.Empty;
        // The value must split on '/' into two parts. parseName's result and both parts are
        // checked.
        if (!iDB2Parse.parseName('/', ref value, ref lib, ref file) || lib == null || file == null)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "SortTable not a valid value.  Must be a string of the form lib/table.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("SortTable"));
        }
        // The parts are trimmed before the length checks. For example, " LIB / FILE " yields "LIB"
        // and "FILE".
        lib = lib.Trim();
        file = file.Trim();
        // Each part must be 1 to iDB2Constants.CWBDC_MAX_QSYS_NAME_LEN characters after trimming.
        if (lib.Length < 1 || file.Length < 1 || lib.Length > iDB2Constants.CWBDC_MAX_QSYS_NAME_LEN || file.Length > iDB2Constants.CWBDC_MAX_QSYS_NAME_LEN)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "SortTable not a valid value.  Must be a string of the form lib/table.  The lib and table name must each be <= 10 characters long.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("SortTable"));
        }
        // The trimmed parts are cached for SortTableLib and SortTableFile. The stored value keeps
        // the caller's original text.
        m_sortTableLib = lib;
        m_sortTableFile = file;
        m_properties[ iDB2ConnectionProperty.SortTable.ToString() ] = value;
        base[ "SortTable" ] = value;
      }
    }

    /// <summary>
    /// These hold the parts parsed from SortTable. Setting them directly does not change the
    /// SortTable value.
    /// </summary>
    internal string SortTableLib
    {
      get { return m_sortTableLib; }
      set { m_sortTableLib = value; }
    }
    internal string SortTableFile
    {
      get { return m_sortTableFile; }
      set { m_sortTableFile = value; }
    }

    /// <summary> Gets or sets the SSL (<XL HTML="SSL"/>) connection string property (Secure Sockets Layer).</summary>
    /// <value> <para> The SSL (<XL HTML="SSL"/>) property specifies whether data sent to and from 
    ///    the server is encrypted using SSL. The default is false.</para></value>
    [iDB2Category ("PropertyCategory_Security")]
    [iDB2Description ("PropertyDescription_SSL")]
    public bool SSL
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.SSL.ToString() ];
        if (val == null)
          return false;
        return (bool)val;
      }
      set
      {
        m_properties[ iDB2ConnectionProperty.SSL.ToString() ] = value;
        base[ "SSL" ] = value;
      }
    }

    /// <summary> Gets or sets the Trace (<XL HTML="TRACE"/>) property.</summary>
    /// <value><para> The Trace (<XL HTML="TRACE"/>) property determines which .NET managed code level iDB2Trace categories will be enabled.  The default is
    /// 'Default' which enables trace information that can be useful in diagnosing
    /// common application level problems.  Trace is a bit mapped enum,
    /// allowing the user to enable whatever level of tracing they need by adding the
    /// desired enumeration members using binary "or" ( | ).</para></value>
    [iDB2Category ("PropertyCategory_Advanced")]
    [iDB2Description ("PropertyDescription_Trace")]
    public iDB2TraceOptions Trace
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.Trace.ToString()];
        if (val == null)
          return iDB2TraceOptions.Default;
        return (iDB2TraceOptions)val;
      }
      set
      {
        // Options are bit flags using the low five bits, so any combination from 0 to 0x1F passes.
        // For example, 0x20 is rejected.
        int max = 0x0000001F;

        if ((int) value < 0 || (int) value > max)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Trace not a valid value..");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("Trace"));
        }
        m_properties[ iDB2ConnectionProperty.Trace.ToString() ] = value;
        base[ "Trace" ] = value;
      }
    }

    /// <summary> Gets or sets the Transaction Completion Timeout (<XL HTML="TRANSACTION COMPLETION TIMEOUT"/>) property (commit/rollback timeout).</summary>
    [iDB2Category ("PropertyCategory_Transactions")]
    [iDB2Description ("PropertyDescription_TransactionCompletionTimeout")]
    public int TransactionCompletionTimeout
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.TransactionCompletionTimeout.ToString()];
        // An unset value comes from the provider settings each time it is read.
        if (val == null)
          return iDB2ProviderSettings.TransactionCompletionTimeout;
        return (int)val;
      }

      set
      {
        // Any int is accepted here; there is no range check.
        m_properties[ iDB2ConnectionProperty.TransactionCompletionTimeout.ToString() ] = value;
        base[ "TransactionCompletionTimeout" ] = value;
      }
    }

    /// <summary> Gets or sets the User ID (<XL HTML="USER ID"/>) connection string keyword.</summary>
    [iDB2Description ("PropertyDescription_UserID")]
    [iDB2Category ("PropertyCategory_Security")]
    public string UserID
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.UserID.ToString() ];
        if (val == null)
          return String.Empty;
        return (string)val;
      }
      set
      {
        if (value == null)
        {
          m_properties.Remove(iDB2ConnectionProperty.UserID.ToString());
          base.Remove("UserID");
          return;
        }
        // Length may be at most iDB2Constants.CWBCO_MAX_USER_ID.
        if (value.Length > iDB2Constants.CWBCO_MAX_USER_ID)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "UserID not a supported value.  Must be <= " + iDB2Constants.CWBCO_MAX_USER_ID + ".");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("UserID"));
        }
        m_properties[ iDB2ConnectionProperty.UserID.ToString() ] = value;
        base[ "UserID" ] = value;
      }
    }

    /// <summary> Gets or sets the Xa Lock Timeout (<XL HTML="XA LOCK TIMEOUT"/>) property (time to wait for a lock until exception occurs).</summary>
    [iDB2Category ("PropertyCategory_Transactions")]
    [iDB2Description ("PropertyDescription_XaLockTimeout")]
    public int XaLockTimeout
    {
      get
      {
        object val = m_properties[iDB2ConnectionProperty.XaLockTimeout.ToString()];
        if (val == null)
          return 0;
        return (int)val;
      }
      set
      {
        // value >= 0
        if (value > 999999999 || value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "XaLockTimeout not a supported value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("XaLockTimeout"));
        }
        m_properties[ iDB2ConnectionProperty.XaLockTimeout.ToString() ] = value;
        base[ "XaLockTimeout" ] = value;
      }
    }

    /// <summary> Gets or sets the Xa Transaction Timeout (<XL HTML="XA TRANSACTION TIMEOUT"/>) property (length of time that the transaction has to commit).</summary>
    [iDB2Category ("PropertyCategory_Transactions")]
    [iDB2Description ("PropertyDescription_XaTransactionTimeout")]
    public int XaTransactionTimeout
    {
      get
      {
        object val = m_properties[ iDB2ConnectionProperty.XaTransactionTimeout.ToString()];
        if (val == null)
          return 0;
        return (int)val;
      }
      set
      {
        // value >= 0
        if (value > 999999999 || value < 0)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "XaTransactionTimeout not a supported value.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue ("XaTransactionTimeout"));
        }
        m_properties[ iDB2ConnectionProperty.XaTransactionTimeout.ToString() ] = value;
        base[ "XaTransactionTimeout" ] = value;
      }
    }

    /// <summary> Gets the number of items in the DbConnectionStringBuild instance.</summary>
    public override int Count
    {
      // Counts only keywords that have been set explicitly, not the full keyword list.
      get { return m_properties.Count; }
    }

    /// <summary> Gets a value that indicates whether the System.Data.Common.DbConnectionStringBuilder has a fixed size.</summary>
    /// <returns>true if the System.Data.Common.DbConnectionStringBuilder has a fixed size. false if it does not.</returns>
    public override bool IsFixedSize
    {
      // The keyword set is fixed by the enum; arbitrary keys can never be added.
      get { return true; }
    }

    #endregion

    /// <summary>Gets or sets the value associated with the specified key.</summary>
    /// <param name="keyword"> The key of the item to get or set.</param>
    /// <exception cref="System.ArgumentNullException"> The keyword is null.</exception>
    /// <exception cref="System.Collections.Generic.KeyNotFoundException"> The property is read and keyword does not exist in the collection.</exception>
    /// <exception cref="System.ArgumentException"> The property is set and keyword does not exist in the collection, or the value is not valid.</exception> 
    public override Object this [string keyword]
    {
      get
      {
        if (keyword == null)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Keyword is null.");
          }
          throw new ArgumentNullException ("keyword");
        }
        iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
        // Any accepted alias works here. The canonical enum name is what is then used to reach the
        // property.
        if (!IdentifyPropertyName (ref keyword, ref prop))
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Keyword is not a supported property.");
          }
          // Reads report an unknown keyword as KeyNotFoundException, and writes report it as
          // ArgumentException, as the documented exceptions for this indexer state.
          throw new System.Collections.Generic.KeyNotFoundException (MPResourceManager.InvalidPropertyName (keyword));
        }
        // Reads go through the typed getter, so unset keywords return their defaults, not null.
        return typeof (iDB2ConnectionStringBuilder).InvokeMember (prop.ToString(), BindingFlags.GetProperty, null, this, null);
      }

      set
      {
        if (keyword == null)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Keyword is null.");
          }
          throw new ArgumentNullException ("keyword");
        }
        iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
        if (!IdentifyPropertyName (ref keyword, ref prop))
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Keyword is not a supported property.");
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyName (keyword));
        }

        // A null value removes the setting from both stores, so the getter falls back to its
        // default.
        if (value == null)
        {
          // Put this here so sortTableLib and file is cleared when value is set to null.
          m_properties.Remove( prop.ToString() );
          base.Remove(prop.ToString());
          // SortTable also keeps its parsed library and file parts, and these must be cleared with
          // it.
          if (prop == iDB2ConnectionProperty.SortTable)
          {
            m_sortTableLib = String.Empty;
            m_sortTableFile = String.Empty;
          }
          return;
        }
        bool val;
        int intVal;
        iDB2DecfloatRoundingMode decRndVal;
        IsolationLevel isoVal;
        iDB2HexParseOption hexVal;
        iDB2SortSequence ssVal;
        iDB2TraceOptions traceVal;
        iDB2NamingConvention nameVal;
        iDB2QueryOptimizeGoal qoVal;
        iDB2ConcurrentAccessResolution carVal;

        // Property kinds missing from every case, EmptyProperty among them, fall through without
        // storing anything.
        switch (prop)
        {
          case iDB2ConnectionProperty.SSL:
          case iDB2ConnectionProperty.DataCompression:
          case iDB2ConnectionProperty.Pooling:
          case iDB2ConnectionProperty.EnablePreFetch:
          case iDB2ConnectionProperty.AllowUnsupportedChar:
          case iDB2ConnectionProperty.CheckConnectionOnOpen:
          case iDB2ConnectionProperty.XmlStripWhitespace:
          case iDB2ConnectionProperty.Enlist:
          case iDB2ConnectionProperty.PersistSecurityInfo:
          case iDB2ConnectionProperty.DateTimeAsString:
          case iDB2ConnectionProperty.DecNumericAsString:
          case iDB2ConnectionProperty.CharBitDataAsString:
          case iDB2ConnectionProperty.Prompt:
            // Boolean.Parse accepts "true" or "false" in any case, with surrounding blanks.
            // Anything else, such as "1" or "yes", throws FormatException, which the parser turns
            // into invalidPropertyValue.
            if (value.GetType() == typeof(string))
            {
              val = Boolean.Parse((string)value);
            }
            else 
            {
              val = (bool)value;
            }
            try
            {
              // Sets the public property of the same name by reflection. Each enum member name
              // must therefore equal its property name exactly.
              typeof (iDB2ConnectionStringBuilder).InvokeMember (prop.ToString(), BindingFlags.SetProperty, null, this, new Object[] { val });
            }
            catch (TargetInvocationException tie)
            {
              // Reflection wraps setter exceptions. Rethrowing the inner one lets callers see the
              // setter's ArgumentException directly.
              throw tie.InnerException;
            }
            break;
          case iDB2ConnectionProperty.ConnectionTimeout:
          case iDB2ConnectionProperty.MaximumDecimalPrecision:
          case iDB2ConnectionProperty.MaximumDecimalScale:
          case iDB2ConnectionProperty.MinimumDivideScale:
          case iDB2ConnectionProperty.MaximumPoolSize:
          case iDB2ConnectionProperty.MinimumPoolSize:
          case iDB2ConnectionProperty.MaximumUseCount:
          case iDB2ConnectionProperty.MaximumInlineLobSize:
          case iDB2ConnectionProperty.LobBlockSize:
          case iDB2ConnectionProperty.QueryStorageLimit:
          case iDB2ConnectionProperty.NumericErrorOption:
          case iDB2ConnectionProperty.DecfloatErrorOption:
          case iDB2ConnectionProperty.XaLockTimeout:
          case iDB2ConnectionProperty.XaTransactionTimeout:
          case iDB2ConnectionProperty.BlockSize:
          case iDB2ConnectionProperty.CharBitDataCcsid:
          case iDB2ConnectionProperty.TransactionCompletionTimeout:
            // Strings go through Int32.Parse, so "512" is accepted. "512KB" or a value beyond the
            // Int32 range throws before the setter's own range check.
            if (value.GetType() == typeof(string))
            {
              intVal = Int32.Parse((string)value);
            }
            else 
            {
              intVal = (int)value;
            }
            try
            {
              typeof (iDB2ConnectionStringBuilder).InvokeMember (prop.ToString(), BindingFlags.SetProperty, null, this, new Object[] { intVal });
            }
            catch (TargetInvocationException tie)
            {
              throw tie.InnerException;
            }
            break;
          case iDB2ConnectionProperty.DataSource:
          case iDB2ConnectionProperty.UserID:
          case iDB2ConnectionProperty.Password:
          case iDB2ConnectionProperty.Database:
          case iDB2ConnectionProperty.SortLanguageId:
          case iDB2ConnectionProperty.SortTable:
          case iDB2ConnectionProperty.DefaultCollection:
          case iDB2ConnectionProperty.QueryOptionsFileLibrary:
          case iDB2ConnectionProperty.LibraryList:
          case iDB2ConnectionProperty.ApplicationName:
          case iDB2ConnectionProperty.ClientAccounting:
          case iDB2ConnectionProperty.ClientProgramID:
          case iDB2ConnectionProperty.ClientUserID:
          case iDB2ConnectionProperty.ClientWorkstation:
          case iDB2ConnectionProperty.SchemaSearchList:
            try
            {
              // String properties take the value as given. The typed setter does any length or
              // format checks.
              typeof (iDB2ConnectionStringBuilder).InvokeMember (prop.ToString(), BindingFlags.SetProperty, null, this, new Object[] { (string)value });
            }
            catch (TargetInvocationException tie)
            {
              throw tie.InnerException;
            }
            break;
          case iDB2ConnectionProperty.DecfloatRoundingMode:
            if (value.GetType() == typeof(string))
            {
              // Enum.Parse ignores case and also accepts numeric text. A number outside the named
              // members then reaches the setter's switch and is rejected there.
              decRndVal = (iDB2DecfloatRoundingMode)Enum.Parse (typeof (iDB2DecfloatRoundingMode), (string)value, true);
            }
            else 
            {
              decRndVal = (iDB2DecfloatRoundingMode)value;
            }
            DecfloatRoundingMode = decRndVal;
            break;
          case iDB2ConnectionProperty.DefaultIsolationLevel:
          case iDB2ConnectionProperty.AutocommitIsolationLevel:
            if (value.GetType() == typeof(string))
            {
              // Isolation levels accept System.Data.IsolationLevel names in any case, such as
              // "readcommitted".
              isoVal = (IsolationLevel)Enum.Parse (typeof (IsolationLevel), (string)value, true);
            }
            else 
            {
              isoVal = (IsolationLevel)value;
            }
            if (prop == iDB2ConnectionProperty.DefaultIsolationLevel) // Only one of these - the if check was creating compiler warning @B3C.
              DefaultIsolationLevel = isoVal;
            else
              AutocommitIsolationLevel = isoVal; // @B3A
            break;
          case iDB2ConnectionProperty.HexParserOption:
            if (value.GetType() == typeof(string))
            {
              hexVal = (iDB2HexParseOption)Enum.Parse (typeof (iDB2HexParseOption), (string)value, true);
            }
            else 
            {
              hexVal = (iDB2HexParseOption)value;
            }
            HexParserOption = hexVal;
            break;
          case iDB2ConnectionProperty.SortSequence:
            if (value.GetType() == typeof(string))
            {
              ssVal = (iDB2SortSequence)Enum.Parse (typeof (iDB2SortSequence), (string)value, true);
            }
            else 
            {
              ssVal = (iDB2SortSequence)value;
            }
            SortSequence = ssVal;
            break;
          case iDB2ConnectionProperty.Trace:
            if (value.GetType() == typeof(string))
            {
              // Trace is a flags enum, so a comma-separated list of member names parses into their
              // combination before the range check in the setter.
              traceVal = (iDB2TraceOptions)Enum.Parse (typeof (iDB2TraceOptions), (string)value, true);
            }
            else 
            {
              traceVal = (iDB2TraceOptions)value;
            }
            Trace = traceVal;
            break;
          case iDB2ConnectionProperty.Naming:
            if (value.GetType() == typeof(string))
            {
              nameVal = (iDB2NamingConvention)Enum.Parse (typeof (iDB2NamingConvention), (string)value, true);
            }
            else 
            {
              nameVal = (iDB2NamingConvention)value;
            }
            Naming = nameVal;
            break;
          case iDB2ConnectionProperty.QueryOptimizeGoal:
            if (value.GetType() == typeof(string))
            {
              qoVal = (iDB2QueryOptimizeGoal)Enum.Parse (typeof (iDB2QueryOptimizeGoal), (string)value, true);
            }
            else 
            {
              qoVal = (iDB2QueryOptimizeGoal)value;
            }
            QueryOptimizeGoal = qoVal;
            break;
          case iDB2ConnectionProperty.ConcurrentAccessResolution:
            if (value.GetType() == typeof(string))
            {
              carVal = (iDB2ConcurrentAccessResolution)Enum.Parse (typeof (iDB2ConcurrentAccessResolution), (string)value, true);
            }
            else 
            {
              carVal = (iDB2ConcurrentAccessResolution)value;
            }
            ConcurrentAccessResolution = carVal;
            break;
        }
      } //set
    } //this indexer

    /// <summary> Determines whether the DbConnectionStringBuilder contains a specific key. This will be called by Visual Studio Server Explorer
    /// as a result of iDB2ConnectionPropertyHelper.Value.get and iDB2ConnectionPropertyHelper.Value.set.</summary>
    /// <seealso cref="iDB2ConnectionStringBuilder.ContainsKey"/> 
    /// <param name="keyname">The key to locate in the System.Data.Common.DbConnectionStringBuilder.</param>
    /// <returns>true if the DbConnectionStringBuilder contains an element that has the specified key; otherwise, false.</returns>
    public override bool ContainsKey (string keyname)
    {
      // True for any supported keyword or alias, whether or not a value has been set.
      iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
      bool rtn = IdentifyPropertyName (ref keyname, ref prop);

      return rtn;
    }

    /// <summary> Indicates whether the specified key has a value set in this iDB2ConnectionStringBuilder instance.</summary>
    /// <param name="keyname">The key to locate in the System.Data.Common.DbConnectionStringBuilder.</param>
    /// <returns>Returns true if the key is supported and has a value set; otherwise, false.</returns>
    public override bool ShouldSerialize (string keyname)
    {
      // Unlike ContainsKey, this needs the keyword to be supported and actually stored.
      iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
      bool rtn = IdentifyPropertyName (ref keyname, ref prop);

      if (rtn)
      {
        rtn = m_properties.ContainsKey(prop.ToString() );
      }
      return rtn;
    }

    /// <summary>Compares the connection information in this System.Data.Common.DbConnectionStringBuilder object with the connection
    ///    information in the supplied object.</summary> 
    /// <returns>false if connectionStringBuilder is not of type iDB2ConnectionStringBuilder or any keyword value differs; otherwise, true.</returns>
    public override bool EquivalentTo(DbConnectionStringBuilder connectionStringBuilder)
    {
      // Only an exact iDB2ConnectionStringBuilder counts as equivalent, never a base or other
      // derived builder.
      if (connectionStringBuilder.GetType() != typeof(iDB2ConnectionStringBuilder))
        return false;

      // Iterates the full keyword list, so defaults take part in the comparison. An unset keyword
      // equals one explicitly set to its default value.
      foreach (string key in this.Keys)
      {
        Object value1 = this[key];
        Object value2 = connectionStringBuilder[key];

        // Values are boxed, so Equals compares by value for ints, bools, enums and strings.
        if (!value1.Equals(value2))
          return false;        
      }
      return true;
    }

    /// <summary>Retrieves a value corresponding to the supplied key from this iDB2ConnectionStringBuilder.</summary>
    /// <param name="keyword">The key whose value to retrieve.</param>
    /// <param name="value">When this method returns, contains the value associated with the supplied key; null if the key is not found.</param>
    /// <returns>true if the key was found within the connection string; otherwise, false.</returns>
    public override bool TryGetValue(string keyword, out object value)
    {
      // value is null on every false return.
      value = null;
      if (keyword == null)
      {
        return false;
      }
      iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
      if (!IdentifyPropertyName (ref keyword, ref prop))
      {
        return false;
      }
      // Every supported property returns its getter value, so defaults count as found and the
      // result is true.
      switch (prop)
      {
        case iDB2ConnectionProperty.AllowUnsupportedChar:
          value = AllowUnsupportedChar;
          break;
        case iDB2ConnectionProperty.ApplicationName:
          value = ApplicationName;
          break;
        case iDB2ConnectionProperty.AutocommitIsolationLevel: // @B3A
          value = AutocommitIsolationLevel;
          break;
        case iDB2ConnectionProperty.BlockSize:
          value = BlockSize;
          break;
        case iDB2ConnectionProperty.CharBitDataAsString:
          value = CharBitDataAsString;
          break;
        case iDB2ConnectionProperty.CharBitDataCcsid:
          value = CharBitDataCcsid;
          break;
        case iDB2ConnectionProperty.CheckConnectionOnOpen:
          value = CheckConnectionOnOpen;
          break;
        case iDB2ConnectionProperty.ClientAccounting:
          value = ClientAccounting;
          break;
        case iDB2ConnectionProperty.ClientProgramID:
          value = ClientProgramID;
          break;
        case iDB2ConnectionProperty.ClientUserID:
          value = ClientUserID;
          break;
        case iDB2ConnectionProperty.ClientWorkstation:
          value = ClientWorkstation;
          break;
        case iDB2ConnectionProperty.ConcurrentAccessResolution:
          value = ConcurrentAccessResolution;
          break;
        case iDB2ConnectionProperty.ConnectionTimeout:
          value = ConnectionTimeout;
          break;
        case iDB2ConnectionProperty.Database: 
          value = Database;
          break;
        case iDB2ConnectionProperty.DataCompression:
          value = DataCompression;
          break;
        case iDB2ConnectionProperty.DataSource:
          value = DataSource;
          break;
        case iDB2ConnectionProperty.DateTimeAsString:
          value = DateTimeAsString;
          break;
        case iDB2ConnectionProperty.DecfloatErrorOption:
          value = DecfloatErrorOption;
          break;
        case iDB2ConnectionProperty.DecfloatRoundingMode:
          value = DecfloatRoundingMode;
          break;
        case iDB2ConnectionProperty.DecNumericAsString:
          value = DecNumericAsString;
          break;
        case iDB2ConnectionProperty.DefaultCollection:
          value = DefaultCollection;
          break;
        case iDB2ConnectionProperty.DefaultIsolationLevel:
          value = DefaultIsolationLevel;
          break;
        case iDB2ConnectionProperty.EnablePreFetch:
          value = EnablePreFetch;
          break;
        case iDB2ConnectionProperty.Enlist:
          value = Enlist;
          break;
        case iDB2ConnectionProperty.HexParserOption:
          value = HexParserOption;
          break;
        case iDB2ConnectionProperty.LibraryList:
          value = LibraryList;
          break;
        case iDB2ConnectionProperty.LobBlockSize:
          value = LobBlockSize;
          break;
        case iDB2ConnectionProperty.MaximumDecimalPrecision:
          value = MaximumDecimalPrecision;
          break;
        case iDB2ConnectionProperty.MaximumDecimalScale:
          value = MaximumDecimalScale;
          break;
        case iDB2ConnectionProperty.MaximumInlineLobSize:
          value = MaximumInlineLobSize;
          break;
        case iDB2ConnectionProperty.MaximumPoolSize:
          value = MaximumPoolSize;
          break;
        case iDB2ConnectionProperty.MaximumUseCount:
          value = MaximumUseCount;
          break;
        case iDB2ConnectionProperty.MinimumDivideScale:
          value = MinimumDivideScale;
          break;
        case iDB2ConnectionProperty.MinimumPoolSize:
          value = MinimumPoolSize;
          break;
        case iDB2ConnectionProperty.Naming:
          value = Naming;
          break;
        case iDB2ConnectionProperty.NumericErrorOption:
          value = NumericErrorOption;
          break;
        case iDB2ConnectionProperty.Password:
          value = Password;
          break;
        case iDB2ConnectionProperty.PersistSecurityInfo:
          value = PersistSecurityInfo;
          break;
        case iDB2ConnectionProperty.Pooling:
          value = Pooling;
          break;
        case iDB2ConnectionProperty.Prompt:
          value = Prompt;
          break;
        case iDB2ConnectionProperty.QueryOptimizeGoal:
          value = QueryOptimizeGoal;
          break;
        case iDB2ConnectionProperty.QueryStorageLimit:
          value = QueryStorageLimit;
          break;
        case iDB2ConnectionProperty.QueryOptionsFileLibrary:
          value = QueryOptionsFileLibrary;
          break;
        case iDB2ConnectionProperty.SchemaSearchList:
          value = SchemaSearchList;
          break;
        case iDB2ConnectionProperty.SortLanguageId:
          value = SortLanguageId;
          break;
        case iDB2ConnectionProperty.SortSequence:
          value = SortSequence;
          break;
        case iDB2ConnectionProperty.SortTable:
          value = SortTable;
          break;
        case iDB2ConnectionProperty.SSL:
          value = SSL;
          break;
        case iDB2ConnectionProperty.Trace:
          value = Trace;
          break;
        case iDB2ConnectionProperty.TransactionCompletionTimeout:
          value = TransactionCompletionTimeout;
          break;
        case iDB2ConnectionProperty.UserID:
          value = UserID;
          break;
        case iDB2ConnectionProperty.XaLockTimeout:
          value = XaLockTimeout;
          break;
        case iDB2ConnectionProperty.XaTransactionTimeout:
          value = XaTransactionTimeout;
          break;
        case iDB2ConnectionProperty.XmlStripWhitespace:
          value = XmlStripWhitespace;
          break;
        // Reached only when IdentifyPropertyName knows a keyword that has no case here.
        default:
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Error, item check is missing from case statement.");
          }
          return false;
      }
      return true;
    }

    /// <summary>This is a private method to parse a connection string.</summary>
    /// <remarks> If returnErrors is true, the error is returned to the caller.  Otherwise
    ///   the properties are rolled back to what they were before starting and an argument exception is thrown.</remarks>
    internal parseReturnValue SetConnectionString(ref string connectionString, bool returnErrors, 
      ref string propertyInError, ref Exception innerException)
    {
      parseReturnValue retval = parseReturnValue.noError;

      // A null, empty or all-blank string clears the typed settings and skips parsing.
      if (connectionString == null || connectionString.Trim() == string.Empty)
      {
        m_properties.Clear();
      }
      else
      {
        // Snapshot of the current settings so a failed parse can restore them. Parsing then starts
        // from an empty list, so keys from the previous string do not carry over into the new one.
        SortedList saveProperties = (SortedList) m_properties.Clone();
        m_properties = new SortedList (); //@B2C Start from an empty list.
        retval = ParseConnectionString(ref connectionString, ref propertyInError, ref innerException);

        if (retval != parseReturnValue.noError)
        {
          // Roll back to the snapshot. After a failure the builder holds exactly what it held
          // before the call, whether the error is returned or thrown.
          m_properties = (SortedList)saveProperties.Clone();
          // When returnErrors is true the caller gets the parse result and propertyInError and
          // reports the error itself. Nothing is thrown here in that case.
          if(returnErrors)
            return retval;
          switch (retval)
          {
            case parseReturnValue.invalidPropertyName:
              if (iDB2Trace.Logging)
              {
                iDB2Trace.Log (this, "Invalid property name specified: " + propertyInError);
              }
              throw new ArgumentException (MPResourceManager.InvalidPropertyName (propertyInError));
            case parseReturnValue.invalidPropertyValue:
              if (iDB2Trace.Logging)
              {
                iDB2Trace.Log (this, "Invalid property value specified: " + propertyInError);
              }
              // innerException is null when GetNextProperty rejected the syntax. It holds the
              // setter's exception when a value failed its type or range check.
              if (innerException == null)
              {
                throw new ArgumentException (MPResourceManager.InvalidPropertyValue (propertyInError));
              }
              else
              {
                throw new ArgumentException (MPResourceManager.InvalidPropertyValue (propertyInError), innerException);
              }
          }
        }
      }
      return retval;
    }
    /// <summary> Appends a keyword and value to the end of a string, after checking that the keyword is supported.
    ///  </summary>
    /// <exceptions>
    /// <exception cref="System.ArgumentException">builder is null. -or- keyword is null.-or- value is null.-or- keyword is not supported.</exception>
    /// </exceptions>
    public static void AppendKeyValuePair(System.Text.StringBuilder builder, string keyword, string value)
    {
      // Each null argument is reported as ArgumentException, not ArgumentNullException, as this
      // method's documented exceptions state.
      if (builder == null)
      {
        if (iDB2Trace.Logging)
        {
          iDB2Trace.Log ("iDB2ConnectionStringBuilder.AppendKeyValuePair cannot be called with a null StringBuilder.");
        }
        throw new ArgumentException (MPResourceManager.ParameterMustNotBeNull ("builder"));
      }
      if (keyword == null)
      {
        if (iDB2Trace.Logging)
        {
          iDB2Trace.Log ("iDB2ConnectionStringBuilder.AppendKeyValuePair cannot be called with a null keyword.");
        }
        throw new ArgumentException (MPResourceManager.ParameterMustNotBeNull ("keyword"));
      }
      if (value == null)
      {
        if (iDB2Trace.Logging)
        {
          iDB2Trace.Log ("iDB2ConnectionStringBuilder.AppendKeyValuePair cannot be called with a null value.");
        }
        throw new ArgumentException (MPResourceManager.ParameterMustNotBeNull ("value"));
      }

      iDB2ConnectionProperty prop = iDB2ConnectionProperty.EmptyProperty;
      // Only the keyword is checked. The value is appended as given, with no quoting.
      if (!IdentifyPropertyName (ref keyword, ref prop))
      {
        if (iDB2Trace.Logging)
        {
          iDB2Trace.Log ("iDB2ConnectionStringBuilder.AppendKeyValuePair -- unsupported keyword '{0}'.", keyword);
        }
        throw new ArgumentException (MPResourceManager.InvalidPropertyName (keyword));
      }
      // Appends the keyword in the caller's spelling, so an alias such as "User ID" is kept as
      // written.
      builder.Append(keyword).Append("=").Append(value).Append(";");
    }

    /// <summary> Appends a keyword and value to the end of a string, after checking that the keyword is supported.
    /// useOdbcRules is ignored and AppendKeyValuePair(StringBuilder, string, string) is called.
    /// </summary>
    /// <exceptions>
    /// <exception cref="System.ArgumentException">builder is null. -or- keyword is null.-or- value is null.-or- keyword is not supported.</exception>
    /// </exceptions>
    public static void AppendKeyValuePair(System.Text.StringBuilder builder, string keyword, string value, bool useOdbcRules)
    {
      // The ODBC rules flag has no effect; both overloads produce the same text.
      AppendKeyValuePair(builder, keyword, value);
    }

    /// <summary>Clears the contents of the iDB2ConnectionStringBuilder instance.</summary>
    public override void Clear()
    {
      // Both stores are cleared, so the base class and the typed settings stay in step.
      m_properties.Clear();
      base.Clear();
    }

    private parseReturnValue ParseConnectionString(ref string propString, ref string propertyInError, 
      ref Exception innerException)
    {
      StringBuilder inputString = new StringBuilder(propString.Trim());
      iDB2ConnectionProperty propName = iDB2ConnectionProperty.EmptyProperty;
      StringBuilder propVal = new StringBuilder(string.Empty);
      string propError = string.Empty;

      // Every pair must end in ';', because GetNextProperty looks for a terminating semicolon. For
      // example, "DataSource=sys1" becomes "DataSource=sys1;" so the last pair still parses.
      if (!inputString.ToString().EndsWith(';'.ToString()))
      {
        inputString.Append(';');
      }

      // The caller has already swapped in an empty list. This keeps the method self-contained if
      // it is called on a populated builder.
      m_properties.Clear();
      // The designer check walks the call stack, so it runs once per parse, not once per property.
      bool fromDesigner = this.calledFromVisualStudioDesigner();
      while (inputString.Length != 0)
      {
        bool allowEmptyValues = false;
        parseReturnValue rtnValue = GetNextProperty(ref inputString, ref propName, ref propVal, ref propError, allowEmptyValues);
        if (rtnValue != parseReturnValue.noError) {
          propertyInError = propError;
          // Syntax errors carry no inner exception. SetConnectionString relies on the null to
          // choose which ArgumentException constructor to use.
          innerException = null;
          return rtnValue;
        }
        string val = propVal.ToString().Trim();
        // Set before the value is applied, so a conversion or range failure reports the canonical
        // property name. The raw text is not reported.
        propertyInError = propName.ToString();
        try
        {
          if (fromDesigner)
          {
            // Design-time tools send values wrapped in quotes. They are stripped only in that
            // context, so an ordinary caller's quotes stay part of the value.
            val = removeExtraDelimitersFromProperty(val);
          }
          // Going through the indexer gives parsed values the same string conversion, enum parsing
          // and range checks as programmatic sets. Any exception becomes invalidPropertyValue.
          this[propName.ToString()] = val;
        }
        catch (Exception e)
        {
          innerException = e;
          return parseReturnValue.invalidPropertyValue;
        }
      }
      return parseReturnValue.noError;
    }

    private parseReturnValue GetNextProperty(ref StringBuilder cnString, ref iDB2ConnectionProperty propName,
      ref StringBuilder propValue, ref string propError, bool allowEmptyPropertyValues)
    {
      // allowEmptyPropertyValues is true when called from NormalizeRestrictionString, where
      // every property must have an empty value.

      if (cnString == null || cnString.ToString() == string.Empty)
      {
        propError = MPResourceManager.EmptyPropertyName;
        return parseReturnValue.invalidPropertyName;
      }
      // The first '=' splits name from value. A name therefore can never contain '=', but a value
      // can, as in "LibraryList=A=B;" whose value is "A=B".
      int ind = cnString.ToString().IndexOf('=');
      if (ind == -1)
      {
        // With no '=' left, the leftover text is reported as the bad name, with the appended
        // terminating ';' removed.
        if (cnString[cnString.Length - 1] == ';')
        {
          propError = cnString.ToString(0, cnString.Length - 1);
        }
        else {
          propError = cnString.ToString();
        }
        return parseReturnValue.invalidPropertyName;
      }
      // A pair that starts with '=' has an empty name.
      if (ind == 0)
      {
        propError = MPResourceManager.EmptyPropertyName;
        return parseReturnValue.invalidPropertyName;
      }

      string sPropName = cnString.ToString(0, ind).Trim();
      // Drops the name and its '=' so the buffer now starts at the value.
      cnString.Remove(0, ind + 1);

      // Trims leading blanks from the value text before looking for the ending semicolon. An index
      // of 0 then means a truly empty value.
      cnString.Replace(cnString.ToString(), cnString.ToString().Trim());
      // Semicolons inside double quotes do not end the value. For example, the value in
      // Password="a;b"; is "a;b" with the quotes kept.
      ind = findEndingSemicolon(cnString.ToString());
      if (ind == -1)
      {
        // Report the property name, not the unparsed rest, which may hold a password.
        propError = sPropName;
        return parseReturnValue.invalidPropertyValue;
      }
      // Normal parsing rejects "Key=;". Restriction strings pass true here because they must be
      // exactly of that form.
      if (ind == 0 && !allowEmptyPropertyValues)
      {
        propError = MPResourceManager.EmptyPropertyValue;
        return parseReturnValue.invalidPropertyValue;
      }
      string sPropValue = cnString.ToString(0, ind).Trim();    
      cnString.Remove(0, ind + 1);	
      // StringBuilder.Replace throws when asked to replace an empty string, so the trim runs only
      // while text remains.
      if (cnString.Length > 0)                                                    // @L2A
        cnString.Replace(cnString.ToString(), cnString.ToString().Trim());

      // The name is checked after the pair is consumed. Either way the error path returns, and the
      // buffer is not reused.
      if (!IdentifyPropertyName(ref sPropName, ref propName))
      {
        propError = sPropName;
        return parseReturnValue.invalidPropertyName;
      }
      // A fresh builder is handed back through the ref parameter, so the caller's previous value
      // object is not modified.
      propValue = new StringBuilder(sPropValue);
      return parseReturnValue.noError;
    }

    /// <summary>
    /// Maps every accepted spelling to one enum member, ignoring case. Most keywords accept both a
    /// joined and a spaced form, so "user id" and "UserID" match the same property.
    /// "InitialCatalog", "Initial Catalog" and "Database" all map to Database. "ConnectTimeout" and
    /// "Connect Timeout" are extra aliases for ConnectionTimeout. A new keyword also needs an enum
    /// member, an entry in iDB2ConnectionStringKeyNames, a case in the indexer setter and a case in
    /// TryGetValue.
    /// </summary>
    private static bool IdentifyPropertyName(ref string propName, ref iDB2ConnectionProperty prop)
    {
      bool rtnVal = true;
      if (string.Compare(propName, "DataSource", true) == 0)
      {
        prop = iDB2ConnectionProperty.DataSource;
      }
      else if (string.Compare(propName, "Data Source", true) == 0)
      {
        prop = iDB2ConnectionProperty.DataSource;
      }
      else if (string.Compare(propName, "UserID", true) == 0)
      {
        prop = iDB2ConnectionProperty.UserID;
      }
      else if (string.Compare(propName, "User ID", true) == 0)
      {
        prop = iDB2ConnectionProperty.UserID;
      }
      else if (string.Compare(propName, "Password", true) == 0)
      {
        prop = iDB2ConnectionProperty.Password;
      }
      else if (string.Compare(propName, "InitialCatalog", true) == 0)
      {
        prop = iDB2ConnectionProperty.Database;
      }
      else if (string.Compare(propName, "Initial Catalog", true) == 0)
      {
        prop = iDB2ConnectionProperty.Database;
      }
      else if (string.Compare(propName, "Database", true) == 0)
      {
        prop = iDB2ConnectionProperty.Database;
      }
      else if (string.Compare(propName, "ConnectionTimeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.ConnectionTimeout;
      }
      else if (string.Compare(propName, "Connection Timeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.ConnectionTimeout;
      }
      else if (string.Compare(propName, "ConnectTimeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.ConnectionTimeout;
      }
      else if (string.Compare(propName, "Connect Timeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.ConnectionTimeout;
      }
      else if (string.Compare(propName, "DataCompression", true) == 0)
      {
        prop = iDB2ConnectionProperty.DataCompression;
      }
      else if (string.Compare(propName, "Data Compression", true) == 0)
      {
        prop = iDB2ConnectionProperty.DataCompression;
      }
      else if (string.Compare(propName, "SortSequence", true) == 0)
      {
        prop = iDB2ConnectionProperty.SortSequence;
      }
      else if (string.Compare(propName, "Sort Sequence", true) == 0)
      {
        prop = iDB2ConnectionProperty.SortSequence;
      }
      else if (string.Compare(propName, "SortLanguageId", true) == 0)
      {
        prop = iDB2ConnectionProperty.SortLanguageId;
      }
      else if (string.Compare(propName, "Sort Language Id", true) == 0)
      {
        prop = iDB2ConnectionProperty.SortLanguageId;
      }
      else if (string.Compare(propName, "SortTable", true) == 0)
      {
        prop = iDB2ConnectionProperty.SortTable;
      }
      else if (string.Compare(propName, "Sort Table", true) == 0)
      {
        prop = iDB2ConnectionProperty.SortTable;
      }
      else if (string.Compare(propName, "HexParserOption", true) == 0)
      {
        prop = iDB2ConnectionProperty.HexParserOption;
      }
      else if (string.Compare(propName, "Hex Parser Option", true) == 0)
      {
        prop = iDB2ConnectionProperty.HexParserOption;
      }
      else if (string.Compare(propName, "MaximumDecimalPrecision", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumDecimalPrecision;
      }
      else if (string.Compare(propName, "Maximum Decimal Precision", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumDecimalPrecision;
      }
      else if (string.Compare(propName, "MaximumDecimalScale", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumDecimalScale;
      }
      else if (string.Compare(propName, "Maximum Decimal Scale", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumDecimalScale;
      }
      else if (string.Compare(propName, "MinimumDivideScale", true) == 0)
      {
        prop = iDB2ConnectionProperty.MinimumDivideScale;
      }
      else if (string.Compare(propName, "Minimum Divide Scale", true) == 0)
      {
        prop = iDB2ConnectionProperty.MinimumDivideScale;
      }
      else if (string.Compare(propName, "DefaultCollection", true) == 0)
      {
        prop = iDB2ConnectionProperty.DefaultCollection;
      }
      else if (string.Compare(propName, "Default Collection", true) == 0)
      {
        prop = iDB2ConnectionProperty.DefaultCollection;
      }
      else if (string.Compare(propName, "DefaultIsolationLevel", true) == 0)
      {
        prop = iDB2ConnectionProperty.DefaultIsolationLevel;
      }
      else if (string.Compare(propName, "Default Isolation Level", true) == 0)
      {
        prop = iDB2ConnectionProperty.DefaultIsolationLevel;
      }
      else if (string.Compare(propName, "Pooling", true) == 0)
      {
        prop = iDB2ConnectionProperty.Pooling;
      }
      else if (string.Compare(propName, "MaximumPoolSize", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumPoolSize;
      }
      else if (string.Compare(propName, "Maximum Pool Size", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumPoolSize;
      }
      else if (string.Compare(propName, "MinimumPoolSize", true) == 0)
      {
        prop = iDB2ConnectionProperty.MinimumPoolSize;
      }
      else if (string.Compare(propName, "Minimum Pool Size", true) == 0)
      {
        prop = iDB2ConnectionProperty.MinimumPoolSize;
      }
      else if (string.Compare(propName, "MaximumUseCount", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumUseCount;
      }
      else if (string.Compare(propName, "Maximum Use Count", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumUseCount;
      }
      else if (string.Compare(propName, "Trace", true) == 0)
      {
        prop = iDB2ConnectionProperty.Trace;
      }
      else if (string.Compare(propName, "QueryOptionsFileLibrary", true) == 0)
      {
        prop = iDB2ConnectionProperty.QueryOptionsFileLibrary;
      }
      else if (string.Compare(propName, "Query Options File Library", true) == 0)
      {
        prop = iDB2ConnectionProperty.QueryOptionsFileLibrary;
      }
      else if (string.Compare(propName, "SSL", true) == 0)
      {
        prop = iDB2ConnectionProperty.SSL;
      }
      else if (string.Compare(propName, "Prompt", true) == 0)
      {
        prop = iDB2ConnectionProperty.Prompt;
      }
      else if (string.Compare(propName, "EnablePreFetch", true) == 0)
      {
        prop = iDB2ConnectionProperty.EnablePreFetch;
      }
      else if (string.Compare(propName, "Enable Pre Fetch", true) == 0)
      {
        prop = iDB2ConnectionProperty.EnablePreFetch;
      }
      else if (string.Compare(propName, "Naming", true) == 0)
      {
        prop = iDB2ConnectionProperty.Naming;
      }
      else if (string.Compare(propName, "LibraryList", true) == 0)
      {
        prop = iDB2ConnectionProperty.LibraryList;
      }
      else if (string.Compare(propName, "Library List", true) == 0)
      {
        prop = iDB2ConnectionProperty.LibraryList;
      }
      else if (string.Compare(propName, "LobBlockSize", true) == 0)
      {
        prop = iDB2ConnectionProperty.LobBlockSize;
      }
      else if (string.Compare(propName, "Lob Block Size", true) == 0)
      {
        prop = iDB2ConnectionProperty.LobBlockSize;
      }
      else if (string.Compare(propName, "XmlStripWhitespace", true) == 0)
      {
        prop = iDB2ConnectionProperty.XmlStripWhitespace;
      }
      else if (string.Compare(propName, "Xml Strip Whitespace", true) == 0)
      {
        prop = iDB2ConnectionProperty.XmlStripWhitespace;
      }
      else if (string.Compare(propName, "MaximumInlineLobSize", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumInlineLobSize;
      }
      else if (string.Compare(propName, "Maximum Inline Lob Size", true) == 0)
      {
        prop = iDB2ConnectionProperty.MaximumInlineLobSize;
      }
      else if (string.Compare(propName, "CheckConnectionOnOpen", true) == 0)
      {
        prop = iDB2ConnectionProperty.CheckConnectionOnOpen;
      }
      else if (string.Compare(propName, "Check Connection On Open", true) == 0)
      {
        prop = iDB2ConnectionProperty.CheckConnectionOnOpen;
      }
      else if (string.Compare(propName, "QueryOptimizeGoal", true) == 0)
      {
        prop = iDB2ConnectionProperty.QueryOptimizeGoal;
      }
      else if (string.Compare(propName, "Query Optimize Goal", true) == 0)
      {
        prop = iDB2ConnectionProperty.QueryOptimizeGoal;
      }
      else if (string.Compare(propName, "QueryStorageLimit", true) == 0)
      {
        prop = iDB2ConnectionProperty.QueryStorageLimit;
      }
      else if (string.Compare(propName, "Query Storage Limit", true) == 0)
      {
        prop = iDB2ConnectionProperty.QueryStorageLimit;
      }
      else if (string.Compare(propName, "NumericErrorOption", true) == 0)
      {
        prop = iDB2ConnectionProperty.NumericErrorOption;
      }
      else if (string.Compare(propName, "Numeric Error Option", true) == 0)
      {
        prop = iDB2ConnectionProperty.NumericErrorOption;
      }
      else if (string.Compare(propName, "DecfloatRoundingMode", true) == 0)
      {
        prop = iDB2ConnectionProperty.DecfloatRoundingMode;
      }
      else if (string.Compare(propName, "Decfloat Rounding Mode", true) == 0)
      {
        prop = iDB2ConnectionProperty.DecfloatRoundingMode;
      }
      else if (string.Compare(propName, "DecfloatErrorOption", true) == 0)
      {
        prop = iDB2ConnectionProperty.DecfloatErrorOption;
      }
      else if (string.Compare(propName, "Decfloat Error Option", true) == 0)
      {
        prop = iDB2ConnectionProperty.DecfloatErrorOption;
      }
      else if (string.Compare(propName, "ApplicationName", true) == 0)
      {
        prop = iDB2ConnectionProperty.ApplicationName;
      }
      else if (string.Compare(propName, "Application Name", true) == 0)
      {
        prop = iDB2ConnectionProperty.ApplicationName;
      }
      else if (string.Compare(propName, "ClientAccounting", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientAccounting;
      }
      else if (string.Compare(propName, "Client Accounting", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientAccounting;
      }
      else if (string.Compare(propName, "ClientProgramID", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientProgramID;
      }
      else if (string.Compare(propName, "Client Program ID", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientProgramID;
      }
      else if (string.Compare(propName, "ClientUserID", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientUserID;
      }
      else if (string.Compare(propName, "Client User ID", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientUserID;
      }
      else if (string.Compare(propName, "ClientWorkstation", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientWorkstation;
      }
      else if (string.Compare(propName, "Client Workstation", true) == 0)
      {
        prop = iDB2ConnectionProperty.ClientWorkstation;
      }
      else if (string.Compare(propName, "ConcurrentAccessResolution", true) == 0)
      {
        prop = iDB2ConnectionProperty.ConcurrentAccessResolution;
      }
      else if (string.Compare(propName, "Concurrent Access Resolution", true) == 0)
      {
        prop = iDB2ConnectionProperty.ConcurrentAccessResolution;
      }
      else if (string.Compare(propName, "Enlist", true) == 0)
      {
        prop = iDB2ConnectionProperty.Enlist;
      }
      else if (string.Compare(propName, "XaLockTimeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.XaLockTimeout;
      }
      else if (string.Compare(propName, "Xa Lock Timeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.XaLockTimeout;
      }
      else if (string.Compare(propName, "XaTransactionTimeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.XaTransactionTimeout;
      }
      else if (string.Compare(propName, "Xa Transaction Timeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.XaTransactionTimeout;
      }
      else if (string.Compare(propName, "PersistSecurityInfo", true) == 0)
      {
        prop = iDB2ConnectionProperty.PersistSecurityInfo;
      }
      else if (string.Compare(propName, "Persist Security Info", true) == 0)
      {
        prop = iDB2ConnectionProperty.PersistSecurityInfo;
      }
      else if (string.Compare(propName, "BlockSize", true) == 0)
      {
        prop = iDB2ConnectionProperty.BlockSize;
      }
      else if (string.Compare(propName, "Block Size", true) == 0)
      {
        prop = iDB2ConnectionProperty.BlockSize;
      }
      else if (string.Compare(propName, "AutocommitIsolationLevel", true) == 0)
      {
        prop = iDB2ConnectionProperty.AutocommitIsolationLevel;
      }
      else if (string.Compare(propName, "Autocommit Isolation Level", true) == 0)
      {
        prop = iDB2ConnectionProperty.AutocommitIsolationLevel;
      }
      else if (string.Compare(propName, "SchemaSearchList", true) == 0)
      {
        prop = iDB2ConnectionProperty.SchemaSearchList;
      }
      else if (string.Compare(propName, "Schema Search List", true) == 0)
      {
        prop = iDB2ConnectionProperty.SchemaSearchList;
      }
      else if (string.Compare(propName, "CharBitDataAsString", true) == 0)
      {
        prop = iDB2ConnectionProperty.CharBitDataAsString;
      }
      else if (string.Compare(propName, "Char Bit Data As String", true) == 0)
      {
        prop = iDB2ConnectionProperty.CharBitDataAsString;
      }
      else if (string.Compare(propName, "CharBitDataCcsid", true) == 0)
      {
        prop = iDB2ConnectionProperty.CharBitDataCcsid;
      }
      else if (string.Compare(propName, "Char Bit Data Ccsid", true) == 0)
      {
        prop = iDB2ConnectionProperty.CharBitDataCcsid;
      }
      else if (string.Compare(propName, "DateTimeAsString", true) == 0)
      {
        prop = iDB2ConnectionProperty.DateTimeAsString;
      }
      else if (string.Compare(propName, "Date Time As String", true) == 0)
      {
        prop = iDB2ConnectionProperty.DateTimeAsString;
      }
      else if (string.Compare(propName, "DecNumericAsString", true) == 0)
      {
        prop = iDB2ConnectionProperty.DecNumericAsString;
      }
      else if (string.Compare(propName, "Dec Numeric As String", true) == 0)
      {
        prop = iDB2ConnectionProperty.DecNumericAsString;
      }
      else if (string.Compare(propName, "TransactionCompletionTimeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.TransactionCompletionTimeout;
      }
      else if (string.Compare(propName, "Transaction Completion Timeout", true) == 0)
      {
        prop = iDB2ConnectionProperty.TransactionCompletionTimeout;
      }
      else if (string.Compare(propName, "AllowUnsupportedChar", true) == 0)
      {
        prop = iDB2ConnectionProperty.AllowUnsupportedChar;
      }
      else if (string.Compare(propName, "Allow Unsupported Char", true) == 0)
      {
        prop = iDB2ConnectionProperty.AllowUnsupportedChar;
      }
      else
        rtnVal = false;

      // False means the name matched no alias. prop is then left as the caller passed it, which is
      // EmptyProperty at every call site.
      return rtnVal;
    }

    /// <summary>This is a private method to find the semicolon that ends a property value, ignoring semicolons inside double quotes.</summary>
    /// <returns>The index of the ending semicolon, or -1 if there is none or a double quote is not closed.</returns>
    private static int findEndingSemicolon(string s)
    {
      // Fast path: with no quote, or no semicolon, the first semicolon index is already the
      // answer. That index is -1 when no semicolon exists.
      int ind1 = s.IndexOf('"');
      int ind2 = s.IndexOf(';');
      if (ind1 == -1 || ind2 == -1)
      {
        return ind2;
      }
      // have to tell if delimiter in the quoted string
      StringBuilder sb = new StringBuilder();
      bool inQuote = false;
      for (int i = 0; i < s.Length; i++)
      {
        char c = s[i];
        if (c == '\"')
        {
          // The masked copy keeps the same length as s, so an index found in it is valid in s.
          sb.Append('X');
          if (!inQuote)
            inQuote = true;
          else
            inQuote = false;
        }
        else if (inQuote)
          sb.Append('X');  // any char will work here
        else
          sb.Append(c);
      }
      // An unmatched quote means the value has no end, so the caller reports the property as
      // having an invalid value.
      if (inQuote)
      {
        return -1;
      }
      else
      {
        ind2 = sb.ToString().IndexOf(';');
        return ind2;
      }
    }

    /// <summary>
    /// Undoes the delimiting done by addExtraDelimitersToProperty. A value wrapped in single quotes
    /// loses them. A value wrapped in double quotes loses them and has each doubled quote
    /// collapsed, so "\"a\"\"b\"" becomes a"b.
    /// </summary>
    private static string removeExtraDelimitersFromProperty(string val)
    {
      string retVal = val;
      if (val.StartsWith('\''.ToString())) 
      {
        // At least three characters are required, so a bare pair of quotes is left as it is.
        if (val.EndsWith('\''.ToString()) && val.Length >= 3) 
        {
          retVal = val.Substring(1, val.Length - 2);
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("iDB2ConnectionStringBuilder: Visual Studio Server Explorer environment detected.  Delimiters removed from a property value.");
        }
      }
      // Tested against the original text, so a value wrapped in single quotes that also starts
      // with '"' is handled by whichever rule matches last.
      if (val.StartsWith('"'.ToString())) 
      {
        if (val.EndsWith('"'.ToString()) && val.Length >= 3) 
        {
          StringBuilder tempsb = new StringBuilder(val.Substring(1, val.Length - 2));
          tempsb.Replace("\"\"", "\"");
          retVal = tempsb.ToString();
          if (iDB2Trace.Tracing)
            iDB2Trace.Trace("iDB2ConnectionStringBuilder: Visual Studio Server Explorer environment detected.  Delimiters removed from a property value.");
        }
      }
      return retVal;
    }

    /// <summary>
    /// Quotes a value only when it holds '=', ';', a quote or a space. Double quotes are used
    /// unless the value contains only double quotes, in which case single quotes are used. When
    /// both kinds appear, double quotes are doubled. For example: abc stays abc; a b becomes "a b";
    /// say "x" becomes 'say "x"'; and a'b"c becomes "a'b""c".
    /// </summary>
    private static string addExtraDelimitersToProperty(string val)
    {
      string retVal = String.Empty;
      char [] badchars = { '=', ';', '\'', '"', ' '};
      if (val.IndexOfAny(badchars) == -1)
      {
        retVal = val;
      }
      else
      {
        bool containsSingle = val.Contains("'");
        bool containsDouble = val.Contains("\"");
        if (!containsSingle && !containsDouble)
        {
          retVal = '"' + val + '"';
        }
        else if (containsDouble && !containsSingle)
        {
          retVal = '\'' + val + '\'';
        }
        else if (containsSingle && !containsDouble)
        {
          retVal = '"' + val + '"';
        }
        else
        {
          string escapedDouble = "\"\"";
          retVal = val.Replace("\"", escapedDouble);
          retVal = '"' + retVal + '"';
        }
      }
      return retVal;
    }

    /// <summary>This is a private method to determine if the application or component we're talking to is the Visual Studio Server Explorer
    /// so we can strip off the extra delimiters for single or double quotes.</summary>
    private bool calledFromVisualStudioDesigner()
    {
      // Skips the four innermost frames and scans the rest of the stack for the namespaces of the
      // design-time data tools. The match ignores case.
      StackTrace StacKTrace = new StackTrace(4);
      string StacKTraceString = StacKTrace.ToString();

      string VisualStudioMetadataString = "Microsoft.VisualStudio.Data";
      string VisualStudioDesignTimeMetadataString = "Microsoft.VSDesigner.DataSource";
      if ((StacKTraceString.IndexOf(VisualStudioMetadataString, StringComparison.CurrentCultureIgnoreCase) >= 0) || (StacKTraceString.IndexOf(VisualStudioDesignTimeMetadataString, StringComparison.CurrentCultureIgnoreCase) >= 0))
        return true;
      return false;
    }

    /// <summary>This is a private method to sanity check a restriction string.</summary>
    /// <remarks> Each property in the restriction string must be a supported keyword with an empty value.
    /// The result lists each property name followed by "=;".</remarks>
    /// <param name="restrictions">The restrictions (in) string to be normalized.</param>
    /// <returns>Normalized string</returns>
    internal string NormalizeRestrictionString(string restrictions)
    {
      // Validates a restriction string and rewrites it with canonical names. For example, "data
      // source=; user id=" becomes "DataSource=;UserID=;".
      StringBuilder restrictionValues = new StringBuilder(string.Empty);

      // A null or empty restriction string yields an empty result without parsing.
      if (restrictions == null || restrictions == string.Empty)
      {
        return string.Empty;
      }

      StringBuilder inputString = new StringBuilder(restrictions.Trim());
      iDB2ConnectionProperty propName = iDB2ConnectionProperty.EmptyProperty;
      StringBuilder propVal = new StringBuilder(string.Empty);
      string propError = string.Empty;

      // The last restriction is terminated just as in ParseConnectionString.
      if (!inputString.ToString().EndsWith(';'.ToString()))
      {
        inputString.Append(';');
      }

      while (inputString.Length != 0)
      {
        bool allowEmptyValues = true;
        parseReturnValue rtnValue = GetNextProperty(ref inputString, ref propName, ref propVal, ref propError, allowEmptyValues);
        // Every syntax error from GetNextProperty, including an unclosed quote in a value, is
        // reported here as an invalid property name.
        if (rtnValue != parseReturnValue.noError)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Invalid property name specified: " + propError);
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyName (propError));
        }
        string val = propVal.ToString().Trim();
        // A restriction names a property only. Any non-blank value is rejected, and the value
        // itself is what gets reported.
        if (val != string.Empty)
        {
          if (iDB2Trace.Logging)
          {
            iDB2Trace.Log (this, "Invalid property value specified.  Expected: null value, Received: " + val);
          }
          throw new ArgumentException (MPResourceManager.InvalidPropertyValue (val));
        }
        // The enum member name is written, so every alias in the input comes out in one spelling.
        restrictionValues.Append (propName.ToString ()).Append ("=;");
      }
      return restrictionValues.ToString();
    }
  }
}
