/*
 * Merges connection keywords configured in db2dsdriver.cfg into a DB2 connection's settings, for
 * each handled keyword that the connection string did not already give. Callers mark
 * connection-string keywords with the SetConnStrBitmask methods. ProcessFromXmlConfig then fills
 * connAttrsFromXmlConfig through SQLGetConnAttribsADONET and reads each keyword's value with a
 * GetXmlConfigConnAttrib method, which records the keyword's presence in the matching
 * xmlConfigBitmask field. Accepted values go into the settings structs, connection properties and
 * the modifiedValue connection string. Dispose frees the native strings, and after that the
 * lookups and ProcessFromXmlConfig throw. Static helpers pack trace ids and pass probes to
 * DB2Trace.
 */
using System;
using System.Data;
using System.Runtime.InteropServices; // for StructLayoutAttribute
using System.Runtime.CompilerServices;
using System.Data.Common;
using System.Diagnostics;
using System.Reflection;      // for ConstructorInfo
using System.Text;
using System.Threading;
using System.Transactions;
using System.Security.Cryptography.X509Certificates;

namespace IBM.Data.DB2
{
  using System.Security.Cryptography.X509Certificates;
  using System.Runtime.InteropServices;
  using System.Text;     // for StringBuilder
  // This class reads the connection keywords configured in db2dsdriver.cfg and
  // applies those that are not already given in the connection string.

  internal class ConnSettingsFromXmlConfig : System.IDisposable
  {

    /// <summary>
    /// Dispose(bool) sets this once, after the native strings are freed. Each
    /// GetXmlConfigConnAttrib method and ProcessFromXmlConfig check it first and throw an
    /// ApplicationException, because the IntPtr fields of connAttrsFromXmlConfig would then point
    /// at released memory. The flag also keeps a second Dispose call, or the finalizer, from
    /// passing the same struct to SQLFreeConnAttribsADONET again.
    /// </summary>
    bool disposed = false;

    // Bits set when the keyword was given in the connection string.
    uint   connStrBitmask1 = 0;
    /// <summary>
    /// Plays the same role as connStrBitmask1 for the Bitmask2 keywords. Only SetConnStrBitmask2
    /// sets bits here and only IsConnStrSet2 reads them. Bits are only ever OR-ed in and never
    /// cleared, so a keyword once marked stays marked for the life of this object.
    /// </summary>
    uint   connStrBitmask2 = 0;
    /// <summary>
    /// Holds the Bitmask3 keywords given in the connection string. SetConnStrBitmask3 writes it and
    /// IsConnStrSet3 reads it, with the same OR-only rule as the other two connection-string masks.
    /// </summary>
    uint   connStrBitmask3 = 0;
    /// <summary>
    /// A bit is set only as a side effect of a GetXmlConfigConnAttrib1 call that finds a non-null
    /// pointer. So the bit says nothing about a keyword until that method has been called for it,
    /// and ProcessFromXmlConfig tests the bit right after each call.
    /// </summary>
    uint   xmlConfigBitmask1 = 0;   // Bits set when the keyword was found in db2dsdriver.cfg
    uint   xmlConfigBitmask2 = 0;   // Bits set when the keyword was found in db2dsdriver.cfg
    uint   xmlConfigBitmask3 = 0;   // Bits set when the keyword was found in db2dsdriver.cfg
    //The Connection Attrbutes set in the CFG file are stored in this object
    DB2SQLGetConnAttribsADONETParams connAttrsFromXmlConfig = new DB2SQLGetConnAttribsADONETParams();

    // reserved positions
    // 0x00000001 Authentication
    // 0x00000002 ConnLifetime
    // 0x00000004 Timeout
    // 0x00000008 CurrentSchema
    // 0x00000010 Enlist
    // 0x00000020 Pooling
    // 0x00000040 ConnReset
    // 0x00000080 PersistSecurityInfo
    // 0x00000100 Interrupt
    // 0x00000200 IsolationLevel
    // 0x00000400 MaxPoolSize
    // 0x00000800 MinPoolSize
    // 0x00001000 Security
    // 0x00002000 ServerType
    // 0x00004000 TrustedContextSystemPassword
    // 0x00008000 TrustedContextSystemUserID
    // 0x00010000 UID
    // 0x00020000 ConcurrentAccessResolution
    // 0x00040000 SSLClientKeystoredb
    // 0x00080000 SSLClientKeystash
    // 0x00100000
    // 0x00200000 StatementConcentrator
    // 0x00400000 DisableCursorHold
    // 0x00800000 RetrieveXmlInBinaryFormat
    // 0x01000000 SkipSynonymProcessing
    // 0x02000000 QueryTimeout
    // 0x04000000 DB2Explain
    // 0x08000000 ClientAccountingString
    // 0x10000000 ClientApplicationName
    // 0x20000000 ClientUserID
    // 0x40000000 ClientWorkstationName
    // 0x80000000 <unused>
    internal enum Bitmask1 //This is used for checking whether 32 connection string keywords have been set
    {
      /// <summary>
      /// Each member is a single bit, so several keywords can share one uint and be tested with a
      /// mask. 0x00100000 has no member, so no keyword maps to that bit. The lookup methods compare
      /// attr with ==, so a value that combines several members matches no branch and comes back
      /// null.
      /// </summary>
      Authentication                     = 0x00000001,
      ConnLifetime                       = 0x00000002,
      Timeout                            = 0x00000004,
      CurrentSchema                      = 0x00000008,
      Enlist                             = 0x00000010,
      Pooling                            = 0x00000020,
      ConnReset                          = 0x00000040,
      PersistSecurityInfo                = 0x00000080,
      Interrupt                          = 0x00000100,
      IsolationLevel                     = 0x00000200,
      MaxPoolSize                        = 0x00000400,
      MinPoolSize                        = 0x00000800,
      Security                           = 0x00001000,
      ServerType                         = 0x00002000,
      TrustedContextSystemPassword       = 0x00004000,
      TrustedContextSystemUserID         = 0x00008000,
      UID                                = 0x00010000,
      ConcurrentAccessResolution         = 0x00020000,
      SSLClientKeystoredb                = 0x00040000,
      SSLClientKeystash                  = 0x00080000,
      StatementConcentrator              = 0x00200000,
      DisableCursorHold                  = 0x00400000,
      RetrieveXmlInBinaryFormat          = 0x00800000,
      SkipSynonymProcessing              = 0x01000000,
      QueryTimeout                       = 0x02000000,
      DB2Explain                         = 0x04000000,
      ClientAccountingString             = 0x08000000,
      ClientApplicationName              = 0x10000000,
      ClientUserID                       = 0x20000000,
      ClientWorkstationName              = 0x40000000,
      // reserved 0x80000000
    } // enum Bitmask1 //This is used for checking whether 32 connection string keywords have been set

    // 0x00000001 ProgramId
    // 0x00000002 ProgramName
    // 0x00000004 SessionTimeZone
    // 0x00000008 FitHighPrecisionType
    // 0x00000010 TargetPrincipal
    // 0x00000020 SchemaList
    // 0x00000040 BlockForNRows
    // 0x00000080 Password
    // 0x00000100 CommitOnEOF
    // 0x00000200 ConnectNodeNumber
    // 0x00000400 CurrentPackageSet
    // 0x00000800 RetryParameterBindingOnError
    // 0x00001000 CaptureMode
    // 0x00002000 SSLClientLabel
    // 0x00004000 ExecutionMode
    // 0x00008000 PureQueryXml
    // 0x00010000 SSLClientKeystoreDBPassword
    // 0x00020000 TraceFile
    // 0x00040000 InternalProperty9
    // 0x00080000 FetchBufferSize
    // 0x00100000 DBName
    // x00200000 CurrentSQLID
    // x00400000 AllowDynamicSQL
    // 0x00800000 CapturedOnly
    // 0x01000000 EnableDynamicSQLReplacement
    // 0x02000000 MaxNonParmSQL
    // 0x04000000 SqlLiteralSubstitution
    // 0x08000000 TraceLevel
    // 0x10000000 PropertiesGroupId
    // 0x20000000 PureQueryXmlRepository
    // 0x40000000 RepositoryRequired
    // 0x80000000
    internal enum Bitmask2 //This is used for checking whether 32 connection string keywords have been set
    {
      /// <summary>
      /// This second group keeps its bits in connStrBitmask2 and xmlConfigBitmask2. The same number
      /// means a different keyword here than in Bitmask1: 0x00000001 is ProgramId here but
      /// Authentication there. A value must therefore be used only with the methods of its own
      /// group, such as IsConnStrSet2 and GetXmlConfigConnAttrib2.
      /// </summary>
      ProgramId                              = 0x00000001,
      ProgramName                            = 0x00000002,
      SessionTimeZone                        = 0x00000004,
      FitHighPrecisionType                   = 0x00000008,
      TargetPrincipal                        = 0x00000010,
      SchemaList                             = 0x00000020,
      BlockForNRows                          = 0x00000040,
      Password                               = 0x00000080,
      CommitOnEOF                            = 0x00000100,
      ConnectNodeNumber                      = 0x00000200,
      CurrentPackageSet                      = 0x00000400,
      RetryParameterBindingOnError           = 0x00000800,
      CaptureMode                            = 0x00001000,
      SSLClientLabel                         = 0x00002000,
      ExecutionMode                          = 0x00004000,
      PureQueryXml                           = 0x00008000,
      SSLClientKeystoreDBPassword            = 0x00010000,
      TraceFile                              = 0x00020000,
      InternalProperty9                      = 0x00040000,
      FetchBufferSize                        = 0x00080000,
      DBName                                 = 0x00100000,
      CurrentSQLID                           = 0x00200000,
      AllowDynamicSQL                        = 0x00400000,
      CapturedOnly                           = 0x00800000,
      EnableDynamicSQLReplacement            = 0x01000000,
      MaxNonParmSQL                          = 0x02000000,
      SqlLiteralSubstitution                 = 0x04000000,
      TraceLevel                             = 0x08000000,
      PropertiesGroupId                      = 0x10000000,
      PureQueryXmlRepository                 = 0x20000000,
      RepositoryRequired                     = 0x40000000
    } // enum Bitmask2 //This is used for checking whether 32 connection string keywords have been set

    // 0x00000001 CacheDataExceptionAsNull
    // 0x00000002 ClientCorrelationToken
    // 0x00000004 CurrentFunctionPath
    // 0x00000008 ExtendedTableInfo
    // 0x00000010 SSLServerCertificate
    // 0x00000020 Db2dumpSQLCodes
    // 0x00000040 Db2DumpSQLCodesInterval
    // 0x00000080 LibraryList
    // 0x00000100 StopServiceabilityTracing
    // 0x00000200 CfgRefreshInterval
    internal enum Bitmask3 //This is used for checking whether 10 connection string keywords have been set
    {
      /// <summary>
      /// This third group uses only the low ten bits of connStrBitmask3 and xmlConfigBitmask3.
      /// ProcessFromXmlConfig checks most of these keywords by their bit. Db2DumpSQLCodesInterval,
      /// StopServiceabilityTracing and CfgRefreshInterval are checked by a non-empty value instead.
      /// </summary>
      CacheDataExceptionAsNull             = 0x00000001,
      ClientCorrelationToken               = 0x00000002,
      CurrentFunctionPath                  = 0x00000004,
      ExtendedTableInfo                    = 0x00000008,
      SSLServerCertificate                 = 0x00000010,
      Db2dumpSQLCodes                      = 0x00000020,
      Db2DumpSQLCodesInterval              = 0x00000040,
      LibraryList                          = 0x00000080,
      StopServiceabilityTracing            = 0x00000100,
      CfgRefreshInterval                   = 0x00000200,
    } // enum Bitmask3 //This is used for checking whether 10 connection string keywords have been set


    /// <summary>
    /// Nothing is done here: connAttrsFromXmlConfig starts as a default struct with every pointer
    /// at IntPtr.Zero. Until ProcessFromXmlConfig fills it, each GetXmlConfigConnAttrib call finds
    /// nothing, returns null and sets no bit.
    /// </summary>
    internal ConnSettingsFromXmlConfig()
    {
    } // ConnSettingsFromXmlConfig() constructor

    // Use Finalizer to release the OS-level resource, which is the unmanaged memory that is allocted from DB2SQLGetConnAttribsADONET().
    // This is the last resort to clean up resources for those apps that do not call Dispose() by themselves (for example due to app malfunction).
    // However, for App code which is well formed and multi-threaded we should encourage classes to implement IDisposable and allow all handles to be deterministically cleaned up.
    // Users of the class can implement the Dispose pattern by calling dispose when they are done with the object, or by wrapping the use of the object
    // in a using statement.
    ~ConnSettingsFromXmlConfig()
    {
        // Passes false because other managed objects may already have been finalized.
        // Dispose(bool) frees the native strings either way, since they are not managed objects.
        this.Dispose(false);
    }

    // Implementing Disposable code pattern
    public void Dispose()
    {
        // Calling this more than once does no harm, because Dispose(bool) returns at once when the
        // disposed flag is already set.
        this.Dispose(true);
        // The native strings are already freed here, so the finalizer would only repeat the work.
        // Suppressing it also removes the object from the finalization queue.
        GC.SuppressFinalize(this);
    }

    [System.Security.SecuritySafeCritical]
    protected virtual void Dispose(bool disposing)
    {
        // Both Dispose() and the finalizer come here, and the flag turns any second call into a
        // no-op. The struct is passed by ref so that SQLFreeConnAttribsADONET sees the same
        // pointers that SQLGetConnAttribsADONET wrote into it. The struct is freed even when
        // ProcessFromXmlConfig never filled it.
        if (!disposed)
        {
            UnsafeNativeMethods.DB232.SQLFreeConnAttribsADONET(ref connAttrsFromXmlConfig); // Release unmanaged memory
            disposed = true;
        }
    }

    // These are all forms of GetXmlConfig______()
    // The input parameter to these methods specifies the param to get
    // This method returns the value of the ADO.NET connecton settings param
    [System.Security.SecuritySafeCritical]
    internal Object GetXmlConfigConnAttrib1(Bitmask1 attr)
    {
        // Looks up one Bitmask1 keyword. The branch matching attr checks its pointer in
        // connAttrsFromXmlConfig. If the pointer is non-null, it sets the keyword's bit in
        // xmlConfigBitmask1, copies the ANSI text into a managed string and traces the keyword
        // name with its value. A null pointer leaves val null and the bit clear, which is how
        // callers see an absent keyword. ConnLifetime, MaxPoolSize, MinPoolSize and QueryTimeout
        // come back as int, Timeout as double, and everything else as string.
        ConnSettingsFromXmlConfig.pdFncEntry(1403u);
        if (disposed)
        { // avoid a call into the CLI because DB2Connection.dispose() has been called
            ConnSettingsFromXmlConfig.pdFncData(1403u, 1u);
            throw new System.ApplicationException(Res.GetString("Provider_Error"));
        }

        // val stays null when attr is not configured or matches no branch. Both outcomes still
        // reach the exit probe and the return, so callers must test the bitmask rather than rely
        // on an exception.
        Object val = null;
        // Every branch follows the same steps: test the pointer, set the bit, copy the string,
        // then trace. Adding a keyword means a new pointer field in the struct, a new enum bit, a
        // new branch here and a new block in ProcessFromXmlConfig.
        if (attr == Bitmask1.Authentication)
        {
            if (connAttrsFromXmlConfig.pszAuthentication != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.Authentication;
                // PtrToStringAnsi makes a managed copy, so the returned string stays valid after
                // Dispose frees the native buffer.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszAuthentication);

                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     10u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.Authentication,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.ConnLifetime)
        {
            if (connAttrsFromXmlConfig.pszConnLifetime != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ConnLifetime;
                // The text is turned into an int here, so ProcessFromXmlConfig can cast val to int
                // directly. That method maps -1 to -2 and refuses other negative lifetimes.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnLifetime);
                try
                {
                  val = (int)Int32.Parse((String)val);
                }
                catch (Exception extest)
                {
                        extest.GetHashCode();
                        ODC.InvalidArgument();
                }
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     20u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.ConnectionLifetime,
                                                     PD_TYPE_SINT,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.Timeout)
        {
            if (connAttrsFromXmlConfig.pszTimeout != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.Timeout;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTimeout);
                try
                {
                    // Parsed as a double, so a value such as 30.5 is accepted.
                    // ProcessFromXmlConfig later converts it with Convert.ToInt32, which rounds
                    // halves to the even neighbour: 30.5 becomes 30 and 31.5 becomes 32.
                    val = (double)Double.Parse((String)val);
                }
                catch (Exception extest)
                {
                        extest.GetHashCode();   // to make code analysis happy
                        ODC.InvalidArgument();
                }
                // The accepted range is 0 through short.MaxValue (32767), inclusive. For example,
                // 45 passes and is traced as the connection timeout, while -1 or 40000 is traced
                // and then thrown as ODC.InvalidArgument.
                if ((Double)val < 0 || (Double)val > short.MaxValue)
                {
                    ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                           25u,
                                           PD_TYPE_STRING,
                                           0,
                                           DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout,
                                           PD_TYPE_DECIMAL,
                                           0,
                                           val);
                    throw ODC.InvalidArgument();
                }
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                           30u,
                                           PD_TYPE_STRING,
                                           0,
                                           DB2ConnectionString.LowerCaseKEYWORDS.ConnectionTimeout,
                                           PD_TYPE_DECIMAL,
                                           0,
                                           val);
            }
        }
        else if (attr == Bitmask1.CurrentSchema)
        {
            if (connAttrsFromXmlConfig.pszCurrentSchema != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.CurrentSchema;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentSchema);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     40u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.Enlist)
        {
            if (connAttrsFromXmlConfig.pszEnlist != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.Enlist;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszEnlist);
                // Lower-cased here so ProcessFromXmlConfig can compare the value with "false" and
                // "no" by plain string equality. Pooling, ConnReset and PersistSecurityInfo are
                // lower-cased in the same way just below.
                val = ((String)val).ToLowerInvariant();
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     50u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.Enlist,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.Pooling)
        {
            if (connAttrsFromXmlConfig.pszPooling != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.Pooling;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPooling);
                val = ((String)val).ToLowerInvariant();
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     60u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.Pooling,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.ConnReset)
        {
            if (connAttrsFromXmlConfig.pszConnReset != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ConnReset;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnReset);
                val = ((String)val).ToLowerInvariant();
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     70u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.ConnectionReset,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.PersistSecurityInfo)
        {
            if (connAttrsFromXmlConfig.pszPersistSecurityInfo != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.PersistSecurityInfo;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPersistSecurityInfo);
                val = ((String)val).ToLowerInvariant();
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     80u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.Interrupt)
        {
            if (connAttrsFromXmlConfig.pszInterrupt != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.Interrupt;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszInterrupt);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     90u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.Interrupt,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.IsolationLevel)
        {
            if (connAttrsFromXmlConfig.pszIsolationLevel != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.IsolationLevel;
                // Returned exactly as configured. ProcessFromXmlConfig lower-cases it before
                // matching the level names and their numeric forms.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszIsolationLevel);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     100u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.MaxPoolSize)
        {
            if (connAttrsFromXmlConfig.pszMaxPoolSize != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.MaxPoolSize;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMaxPoolSize);
                try
                {
                    val = (int)Int32.Parse((String)val);
                }
                catch (Exception extest)
                {
                     extest.GetHashCode();   // Avoid C# compile warning
                     ODC.InvalidArgument();
                }

                // Zero is accepted. A negative size such as -5 is traced with the keyword and its
                // value before ODC.InvalidArgument is called.
                if ((int)val < 0)
                {
                  ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                       105u,
                                                       PD_TYPE_STRING,
                                                       0,
                                                       DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize,
                                                       PD_TYPE_SINT,
                                                       0,
                                                       val);
                  ODC.InvalidArgument();
                }
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     110u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize,
                                                     PD_TYPE_SINT,
                                                     0,
                                                     val);

            }
        }
        else if (attr == Bitmask1.MinPoolSize)
        {
            if (connAttrsFromXmlConfig.pszMinPoolSize != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.MinPoolSize;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMinPoolSize);
                try
                {
                    val = (int)Int32.Parse((String)val);
                }
                catch (Exception extest)
                {
                    extest.GetHashCode();   // Avoid C# compile warning
                    ODC.InvalidArgument();
                }

                // MinPoolSize goes through the same parse and sign check as MaxPoolSize. Nothing
                // in this class compares the two sizes with each other, so a configured minimum
                // above the maximum is not caught here.
                if ((int)val < 0)
                {
                  ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                       115u,
                                                       PD_TYPE_STRING,
                                                       0,
                                                       DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize,
                                                       PD_TYPE_SINT,
                                                       0,
                                                       val);
                  ODC.InvalidArgument();
                }
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     120u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize,
                                                     PD_TYPE_SINT,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.Security)
        {
            if (connAttrsFromXmlConfig.pszSecurity != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.Security;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSecurity);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     130u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.Security,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.ServerType)
        {
            if (connAttrsFromXmlConfig.pszServerType != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ServerType;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszServerType);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     140u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.ServerType,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.TrustedContextSystemPassword)
        {
            if (connAttrsFromXmlConfig.pszTrustedContextSystemPassword != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.TrustedContextSystemPassword;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTrustedContextSystemPassword);
                // Only the probe id is traced here, not the value, unlike the keywords around it.
                // The Password and SSLClientKeystoreDBPassword branches in GetXmlConfigConnAttrib2
                // do the same, so none of these secrets reach the trace from this method.
                ConnSettingsFromXmlConfig.pdFncData(1403u,
                                                    150u);
            }
        }
        else if (attr == Bitmask1.TrustedContextSystemUserID)
        {
            if (connAttrsFromXmlConfig.pszTrustedContextSystemUserID != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.TrustedContextSystemUserID;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTrustedContextSystemUserID);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     160u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.UID)
        {
            if (connAttrsFromXmlConfig.pszUID != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.UID;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszUID);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     170u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.uid,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.ConcurrentAccessResolution)
        {
            if (connAttrsFromXmlConfig.pszConcurrentAccessResolution != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ConcurrentAccessResolution;
                // Returned raw. ProcessFromXmlConfig trims quotes, lower-cases the text and maps
                // it to a number before appending it.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConcurrentAccessResolution);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     180u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.SSLClientKeystoredb)
        {
            if (connAttrsFromXmlConfig.pszSSLClientKeystoredb != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.SSLClientKeystoredb;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientKeystoredb);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     190u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystoredb,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.SSLClientKeystash)
        {
            if (connAttrsFromXmlConfig.pszSSLClientKeystash != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.SSLClientKeystash;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientKeystash);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     200u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.SSLClientKeystash,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.StatementConcentrator)
        {
            if (connAttrsFromXmlConfig.pszStatementConcentrator != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.StatementConcentrator;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszStatementConcentrator);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     220u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "StatementConcentrator",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.DisableCursorHold)
        {
            if (connAttrsFromXmlConfig.pszDisableCursorHold != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.DisableCursorHold;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDisableCursorHold);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     230u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "DisableCursorHold",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.RetrieveXmlInBinaryFormat)
        {
            if (connAttrsFromXmlConfig.pszRetrieveXmlInBinaryFormat != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.RetrieveXmlInBinaryFormat;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszRetrieveXmlInBinaryFormat);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     240u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "RetrieveXmlInBinaryFormat",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.SkipSynonymProcessing)
        {
            if (connAttrsFromXmlConfig.pszSkipSynonymProcessing != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.SkipSynonymProcessing;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSkipSynonymProcessing);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     260u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "SkipSynonymProcessing",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.QueryTimeout)
        {
            if (connAttrsFromXmlConfig.pszQueryTimeout != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.QueryTimeout;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszQueryTimeout);
                try
                {
                    // The value passes through DB2ConnPool.TrimQuotes before Int32.Parse. Any
                    // parse failure, including a number beyond the int range that makes
                    // Int32.Parse throw OverflowException, is traced and rethrown as
                    // ODC.InvalidArgument.
                    val = DB2ConnPool.TrimQuotes((String)val);
                    val = (int)Int32.Parse((String)val);
                }
                catch (Exception ex)
                {
                    ex.GetHashCode();
                    ConnSettingsFromXmlConfig.pdFncData(1403u,
                                                        250u);
                    throw ODC.InvalidArgument();
                }

                // Zero is accepted and only negatives are refused. So 0 comes back as the int 0,
                // and ProcessFromXmlConfig can cast val to int without further checks.
                if ((int)val < 0)
                {
                  ConnSettingsFromXmlConfig.pdFncData(1403u,
                                                      251u);
                  throw ODC.InvalidArgument();
                }
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     252u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "QueryTimeout",
                                                     PD_TYPE_SINT,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask1.DB2Explain)
        {
            if (connAttrsFromXmlConfig.pszDB2Explain != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.DB2Explain;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDB2Explain);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     253u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "DB2Explain",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        // The remaining Bitmask1 branches start new if statements instead of continuing the
        // else-if chain. Because attr is compared with == against distinct single-bit values, at
        // most one branch can still match.
        if (attr == Bitmask1.ClientAccountingString)
        {
            if (connAttrsFromXmlConfig.pszClientAccountingString != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ClientAccountingString;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientAccountingString);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     254u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ClientAccountingString",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        if (attr == Bitmask1.ClientApplicationName)
        {
            if (connAttrsFromXmlConfig.pszClientApplicationName != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ClientApplicationName;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientApplicationName);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     270u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ClientApplicationName",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        if (attr == Bitmask1.ClientUserID)
        {
            if (connAttrsFromXmlConfig.pszClientUserID != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ClientUserID;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientUserID);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     280u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ClientUserID",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        if (attr == Bitmask1.ClientWorkstationName)
        {
            if (connAttrsFromXmlConfig.pszClientWorkstationName != System.IntPtr.Zero)
            {
                xmlConfigBitmask1 |= (uint)Bitmask1.ClientWorkstationName;
                // Returned with its quotes, if any. ProcessFromXmlConfig treats the quoted text
                // 'nodefault' differently from every other workstation name.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientWorkstationName);
                ConnSettingsFromXmlConfig.pdFncData2(1403u,
                                                     290u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ClientWorkstationName",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        ConnSettingsFromXmlConfig.pdFncExit(1403u);
        return val;
    }// GetXmlConfigConnAttrib1(Bitmask1 attr)

    // These are all forms of GetXmlConfig______()
    // The input parameter to these methods specifies the param to get
    // This method returns the value of ADO.NET connecton settings param
    [System.Security.SecuritySafeCritical]
    internal Object GetXmlConfigConnAttrib2(Bitmask2 attr)
    {
        // Works like GetXmlConfigConnAttrib1 for the Bitmask2 keywords, but every value comes back
        // as the raw string. No branch parses numbers, so ProcessFromXmlConfig parses
        // BlockForNRows and ConnectNodeNumber itself, and they fail there with the exceptions that
        // Int32.Parse throws.
        ConnSettingsFromXmlConfig.pdFncEntry(1453u);
        if (disposed) //avoid a call into the CLI because DB2Connection.dispose() has been called
        {
            ConnSettingsFromXmlConfig.pdFncData(1453u, 1u);
            throw new System.ApplicationException(Res.GetString("Provider_Error"));
        }

        Object val = null;
        if (attr == Bitmask2.ProgramId)
        {
            if (connAttrsFromXmlConfig.pszProgramId != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.ProgramId;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszProgramId);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     10u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ProgramId",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        // ProgramName starts the else-if chain, while ProgramId above is a separate if. With
        // distinct single-bit values, at most one branch matches either way.
        if (attr == Bitmask2.ProgramName)
        {
            if (connAttrsFromXmlConfig.pszProgramName != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.ProgramName;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszProgramName);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     20u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ProgramName",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.SessionTimeZone)
        {
            if (connAttrsFromXmlConfig.pszSessionTimeZone != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.SessionTimeZone;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSessionTimeZone);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     30u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "SessionTimeZone",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.FitHighPrecisionType)
        {
            if (connAttrsFromXmlConfig.pszFitHighPrecisionType != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.FitHighPrecisionType;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszFitHighPrecisionType);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     40u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "FitHighPrecisionType",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.TargetPrincipal)
        {
            if (connAttrsFromXmlConfig.pszTargetPrincipal != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.TargetPrincipal;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTargetPrincipal);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     50u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "TargetPrincipal",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.Password)
        {
            if (connAttrsFromXmlConfig.pszPassword != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.Password;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPassword);
                // The password text is returned to the caller, but only a bare probe is traced, so
                // the value itself stays out of the trace.
                ConnSettingsFromXmlConfig.pdFncData(1453u,
                                                    60u);
            }
        }
        else if (attr == Bitmask2.SchemaList)
        {
            if (connAttrsFromXmlConfig.pszSchemaList != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.SchemaList;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSchemaList);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     70u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "SchemaList",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.BlockForNRows)
        {
            if (connAttrsFromXmlConfig.pszBlockForNRows != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.BlockForNRows;
                // Returned as text even though it is numeric. ProcessFromXmlConfig parses it and
                // appends the original text to modifiedValue.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszBlockForNRows);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     80u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "BlockForNRows",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.CommitOnEOF)
        {
            if (connAttrsFromXmlConfig.pszCommitOnEOF != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.CommitOnEOF;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCommitOnEOF);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     90u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "CommitOnEOF",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.RetryParameterBindingOnError)
        {
            if (connAttrsFromXmlConfig.pszRetryParameterBindingOnError != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.RetryParameterBindingOnError;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszRetryParameterBindingOnError);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     100u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "RetryParameterBindingOnError",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.ConnectNodeNumber)
        {
            if (connAttrsFromXmlConfig.pszConnectNodeNumber != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.ConnectNodeNumber;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnectNodeNumber);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     110u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ConnectNodeNumber",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.CurrentPackageSet)
        {
            if (connAttrsFromXmlConfig.pszCurrentPackageSet != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.CurrentPackageSet;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentPackageSet);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     120u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "CurrentPackageSet",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.CaptureMode)
        {
            if (connAttrsFromXmlConfig.pszCaptureMode != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.CaptureMode;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCaptureMode);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     130u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "captureMode",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.ExecutionMode)
        {
            if (connAttrsFromXmlConfig.pszExecutionMode != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.ExecutionMode;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszExecutionMode);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     140u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "executionMode",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.PureQueryXml)
        {
            // The struct field is spelled pszPureQueryXML while the enum member is PureQueryXml.
            // The bit and the trace name follow the enum side.
            if (connAttrsFromXmlConfig.pszPureQueryXML != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.PureQueryXml;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPureQueryXML);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     150u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "pureQueryXML",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.TraceFile)
        {
            if (connAttrsFromXmlConfig.pszTraceFile != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.TraceFile;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTraceFile);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     160u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "traceFile",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.FetchBufferSize)
        {
            if (connAttrsFromXmlConfig.pszFetchBufferSize != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.FetchBufferSize;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszFetchBufferSize);
                 ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     170u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "FetchBufferSize",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.DBName)
        {
            if (connAttrsFromXmlConfig.pszDBName != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.DBName;
                // This reads pszDBName, the Bitmask2 keyword. It is not pszDbName, the database
                // that ProcessFromXmlConfig uses to rewrite a data source alias.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDBName);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     180u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "DBName",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.CurrentSQLID)
        {
            if (connAttrsFromXmlConfig.pszCurrentSQLID != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.CurrentSQLID;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentSQLID);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     190u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "CurrentSQLID",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.SSLClientLabel)
        {
            if (connAttrsFromXmlConfig.pszSSLClientLabel != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.SSLClientLabel;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientLabel);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     200u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     DB2ConnectionString.LowerCaseKEYWORDS.SSLClientLabel,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.SSLClientKeystoreDBPassword)
        {
            if (connAttrsFromXmlConfig.pszSSLClientKeystoreDBPassword != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.SSLClientKeystoreDBPassword;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLClientKeystoreDBPassword);
                // Like the other password branches, only the probe id is traced and the value is
                // left out.
                ConnSettingsFromXmlConfig.pdFncData(1453u,
                                                    210u);
            }
        }
        else if (attr == Bitmask2.AllowDynamicSQL)
        {
            if (connAttrsFromXmlConfig.pszAllowDynamicSQL != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.AllowDynamicSQL;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszAllowDynamicSQL);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     220u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "allowDynamicSQL",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.CapturedOnly)
        {
            if (connAttrsFromXmlConfig.pszCapturedOnly != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.CapturedOnly;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCapturedOnly);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     230u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "capturedOnly",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.EnableDynamicSQLReplacement)
        {
            if (connAttrsFromXmlConfig.pszEnableDynamicSQLReplacement != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.EnableDynamicSQLReplacement;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszEnableDynamicSQLReplacement);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     240u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "enableDynamicSQLReplacement",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.MaxNonParmSQL)
        {
            if (connAttrsFromXmlConfig.pszMaxNonParmSQL != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.MaxNonParmSQL;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMaxNonParmSQL);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     250u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "maxNonParmSQL",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.SqlLiteralSubstitution)
        {
            if (connAttrsFromXmlConfig.pszSqlLiteralSubstitution != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.SqlLiteralSubstitution;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSqlLiteralSubstitution);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     260u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "sqlLiteralSubstitution",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.TraceLevel)
        {
            if (connAttrsFromXmlConfig.pszTraceLevel != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.TraceLevel;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTraceLevel);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     270u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "traceLevel",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.PropertiesGroupId)
        {
            if (connAttrsFromXmlConfig.pszPropertiesGroupId != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.PropertiesGroupId;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPropertiesGroupId);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     280u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "propertiesGroupId",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.PureQueryXmlRepository)
        {
            if (connAttrsFromXmlConfig.pszPureQueryXmlRepository != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.PureQueryXmlRepository;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPureQueryXmlRepository);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     290u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "pureQueryXmlRepository",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask2.RepositoryRequired)
        {
            if (connAttrsFromXmlConfig.pszRepositoryRequired != System.IntPtr.Zero)
            {
                xmlConfigBitmask2 |= (uint)Bitmask2.RepositoryRequired;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszRepositoryRequired);
                ConnSettingsFromXmlConfig.pdFncData2(1453u,
                                                     300u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "repositoryRequired",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        ConnSettingsFromXmlConfig.pdFncExit(1453u);
        return val;
    }  // GetXmlConfigConnAttrib2(Bitmask2 attr)

    // attr must be member of enum Bitmask3
    [System.Security.SecuritySafeCritical]
    internal Object GetXmlConfigConnAttrib3(Bitmask3 attr)
    {
        // Looks up the Bitmask3 keywords in the same way, after the same disposal check. Every
        // value comes back as a string, and ProcessFromXmlConfig is left to interpret it.
        ConnSettingsFromXmlConfig.pdFncEntry(1816u);
        if (disposed) //avoid a call into the CLI because DB2Connection.dispose() has been called
        {
            ConnSettingsFromXmlConfig.pdFncData(1816u, 1u);
            throw new System.ApplicationException(Res.GetString("Provider_Error"));
        }

        Object val = null;
        if (attr == Bitmask3.CacheDataExceptionAsNull)
        {
            if (connAttrsFromXmlConfig.pszCacheDataExceptionAsNull != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.CacheDataExceptionAsNull;
                // An empty string configured in the file still has a non-null pointer. So the bit
                // is set and "" is returned, which is why some blocks in ProcessFromXmlConfig also
                // test the length.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCacheDataExceptionAsNull);
                ConnSettingsFromXmlConfig.pdFncData2(1817u,
                                                     666u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "CacheDataExceptionAsNull",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        if (attr == Bitmask3.ClientCorrelationToken)
        {
            if (connAttrsFromXmlConfig.pszClientCorrelationToken != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.ClientCorrelationToken;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszClientCorrelationToken);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     10u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ClientCorrelationToken",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.CurrentFunctionPath)
        {
            if (connAttrsFromXmlConfig.pszCurrentFunctionPath != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.CurrentFunctionPath;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentFunctionPath);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     20u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "CurrentFunctionPath",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.ExtendedTableInfo)
        {
            if (connAttrsFromXmlConfig.pszExtendedTableInfo != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.ExtendedTableInfo;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszExtendedTableInfo);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     30u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "ExtendedTableInfo",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.SSLServerCertificate)
        {
            if (connAttrsFromXmlConfig.pszSSLServerCertificate != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.SSLServerCertificate;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSSLServerCertificate);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     40u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "SSLServerCertificate",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.Db2dumpSQLCodes)
        {
            if (connAttrsFromXmlConfig.pszDb2dumpSQLCodes != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.Db2dumpSQLCodes;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDb2dumpSQLCodes);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     50u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "Db2dumpSQLCodes",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.Db2DumpSQLCodesInterval)
        {
            if (connAttrsFromXmlConfig.pszDb2DumpSQLCodesInterval != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.Db2DumpSQLCodesInterval;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDb2DumpSQLCodesInterval);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     60u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "Db2DumpSQLCodesInterval",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.LibraryList)
        {
            if (connAttrsFromXmlConfig.pszLibraryList != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.LibraryList;
                // Returned as configured. ProcessFromXmlConfig trims it and adds parentheses when
                // several libraries are separated by spaces.
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszLibraryList);
                ConnSettingsFromXmlConfig.pdFncData2(1817u,
                                                     70u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "LibraryList",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.StopServiceabilityTracing)
        {
            if (connAttrsFromXmlConfig.pszStopServiceabilityTracing != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.StopServiceabilityTracing;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszStopServiceabilityTracing);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     80u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "StopServiceabilityTracing",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }
        else if (attr == Bitmask3.CfgRefreshInterval)
        {
            if (connAttrsFromXmlConfig.pszCfgRefreshInterval != System.IntPtr.Zero)
            {
                xmlConfigBitmask3 |= (uint)Bitmask3.CfgRefreshInterval;
                val = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCfgRefreshInterval);
                ConnSettingsFromXmlConfig.pdFncData2(1816u,
                                                     90u,
                                                     PD_TYPE_STRING,
                                                     0,
                                                     "CfgRefreshInterval",
                                                     PD_TYPE_STRING,
                                                     0,
                                                     val);
            }
        }

        ConnSettingsFromXmlConfig.pdFncExit(1816u);
        return val;
    } // GetXmlConfigConnAttrib3(Bitmask3 attr)
    // These 3 methods record that the connection string contains the keyword
    internal void SetConnStrBitmask1(Bitmask1 attrib)
    {
      // Callers must mark every keyword found in the connection string before ProcessFromXmlConfig
      // runs, because that method skips exactly the keywords whose bit is set here. Marking the
      // same keyword twice has no further effect.
      ConnSettingsFromXmlConfig.pdFncEntry(1402u);
      connStrBitmask1 |= (uint)attrib;

      // The member's value is traced as a signed int. Bitmask1 leaves the top bit unused, so the
      // traced number is never negative.
      ConnSettingsFromXmlConfig.pdFncData1(1402u, 10, PD_TYPE_SINT, 0, (int)attrib);
      ConnSettingsFromXmlConfig.pdFncExit(1402u);
    }  //SetConnStrBitmask1

    /// <summary>
    /// Marks a Bitmask2 keyword as given by the connection string, so ProcessFromXmlConfig leaves
    /// the configured value alone. The OR keeps earlier marks intact.
    /// </summary>
    internal void SetConnStrBitmask2(Bitmask2 attrib)
    {
      connStrBitmask2 |= (uint)attrib; // no probes, keep code small
    } // SetConnStrBitmask2

    /// <summary>
    /// Marks a Bitmask3 keyword as given by the connection string and traces its numeric value, in
    /// the same way as SetConnStrBitmask1.
    /// </summary>
    internal void SetConnStrBitmask3(Bitmask3 attrib)
    {
      ConnSettingsFromXmlConfig.pdFncEntry(1818u);
      connStrBitmask3 |= (uint)attrib;

      ConnSettingsFromXmlConfig.pdFncData1(1818u, 10, PD_TYPE_SINT, 0, (int)attrib);
      ConnSettingsFromXmlConfig.pdFncExit(1818u);
    }  //SetConnStrBitmask3

    // These 3 methods are used to tell if the connection string contains the keyword
    internal bool IsConnStrSet(Bitmask1 attrib)
    {
      // Tests one bit: (connStrBitmask1 & attrib) is nonzero exactly when SetConnStrBitmask1 was
      // called with that member. A combined value returns true if any of its members was marked.
      // For example, Pooling|Enlist with only Enlist marked gives true.
      bool rc;

      ConnSettingsFromXmlConfig.pdFncEntry(1401u);
      if ((connStrBitmask1 & (uint)attrib) == 0)
      {
        rc = false;
      }
      else
      {
        rc = true;
      }

      ConnSettingsFromXmlConfig.pdFncExit1(1401u, 0, PD_TYPE_BOOL, 0, rc);
      return rc;
    } //IsConnStrSet

    /// <summary>
    /// Runs the same mask test against connStrBitmask2, without trace probes. ProcessFromXmlConfig
    /// uses it to skip every Bitmask2 keyword that the connection string gave.
    /// </summary>
    internal bool IsConnStrSet2(Bitmask2 attrib)
    {
      bool rc;

      if ((connStrBitmask2 & (uint)attrib) == 0)
      {
        rc = false;
      }
      else
      {
        rc = true;
      }

      return rc;
    } //IsConnStrSet2

    /// <summary>
    /// Runs the same mask test against connStrBitmask3 and is used by the Bitmask3 blocks of
    /// ProcessFromXmlConfig.
    /// </summary>
    internal bool IsConnStrSet3(Bitmask3 attrib)
    {
      bool rc;

      if ((connStrBitmask3 & (uint)attrib) == 0)
      {
        rc = false;
      }
      else
      {
        rc = true;
      }

      return rc;
    } //IsConnStrSet3

    // These 2 methods are used to tell if db2dsdriver.cfg contains the keyword
    internal bool IsDSDriverCfgAttrSet(Bitmask1 attrib)
    {
      // Reports the bit that GetXmlConfigConnAttrib1 recorded, so it is false for any keyword not
      // yet looked up. That includes every keyword that ProcessFromXmlConfig skipped because the
      // connection string already gave it, even if the file has that keyword too.
      bool rc;

      ConnSettingsFromXmlConfig.pdFncEntry(1421u);
      if ((xmlConfigBitmask1 & (uint)attrib) == 0)
      {
        rc = false;
      }
      else
      {
        rc = true;
      }

      ConnSettingsFromXmlConfig.pdFncExit1(1421u, 0, PD_TYPE_BOOL, 0, rc);
      return rc;
    } //IsDSDriverCfgAttrSet

    /// <summary>
    /// Reports the Bitmask2 bit that GetXmlConfigConnAttrib2 recorded in xmlConfigBitmask2, with
    /// the same rule that only keywords already looked up can show as set.
    /// </summary>
    internal bool IsDSDriverCfgAttrSet2(Bitmask2 attrib)
    {
      bool rc;

      if ((xmlConfigBitmask2 & (uint)attrib) == 0)
      {
        rc = false;
      }
      else
      {
        rc = true;
      }

      return rc;
    } //IsDSDriverCfgAttrSet2


    /// <summary>
    /// Merges the db2dsdriver.cfg settings into one connection open. It calls
    /// SQLGetConnAttribsADONET with the environment handle, dbname, host and port to fill
    /// connAttrsFromXmlConfig. Then, for each keyword not marked by SetConnStrBitmask, it reads the
    /// configured value and applies it to sSettings or sSettingsInternal, to connection properties,
    /// or to modifiedValue as key=value;. When DB2ConnPool.IsCscInitialized is true it also appends
    /// the value to connection.dsdriverConnString. Values are validated as they are applied, and an
    /// invalid one throws, leaving keywords handled earlier already applied.
    /// </summary>
    [System.Security.SecuritySafeCritical]
    internal void ProcessFromXmlConfig(DB2Connection connection,
                                     String dbname,
                                     String host,
                                     String port,
                                     String tmpClientEncAlg,
                                     String tmpAuthentication,
                                     String prevdb,
                                     String prevdb_ori,
                                     ref DB2ConnPool.DB2ConnSettings sSettings,
                                     ref DB2ConnPool.DB2ConnSettingsInternal sSettingsInternal,
                                     ref StringBuilder modifiedValue)
    {
      // val holds the last looked-up value and is reused for every keyword, so each block must
      // read it right after its own Get call. sVal holds a normalized copy used for comparisons.
      Object val = null;
      String sVal = null;

      ConnSettingsFromXmlConfig.pdFncEntry(1400u);

      if (disposed) //avoid a call into the CLI because DB2Connection.dispose() has been called
      {
        ConnSettingsFromXmlConfig.pdFncData(1400u, 1u);
        throw new System.ApplicationException(Res.GetString("Provider_Error"));
      }

      // When DB2ConnPool has recorded an initialization exception, nothing is read from the
      // configuration, and the method goes straight to its exit probe.
      if (DB2ConnPool._mInitException == null)
      {
        // If the native call throws and HandleUnknownErrors returns, rc is still ERROR. The error
        // handling below then runs instead of keyword processing reading a struct the call may not
        // have filled.
        DB232.RETCODE rc = DB232.RETCODE.ERROR; //assume error unless otherwise

        try
        {
            // Fills connAttrsFromXmlConfig in place with pointers to native strings for the given
            // dbname, host and port. The pointers stay valid until Dispose passes the same struct
            // to SQLFreeConnAttribsADONET, so every read must come before disposal.
            rc = (DB232.RETCODE)UnsafeNativeMethods.DB232.SQLGetConnAttribsADONET(
                                                            DB2ConnPool._hEnv,
                                                            dbname,
                                                            host,
                                                            port,
                                                            ref connAttrsFromXmlConfig);
        }
        catch (Exception extest1)
        {
          ConnSettingsFromXmlConfig.pdFncData(1400u, 5u);
          // The connection is marked as failed before the error is passed on. _bThreadAborted is
          // set only when the exception is a ThreadAbortException.
          connection._bError = true;
          if (extest1 is ThreadAbortException)
          {
            connection._bThreadAborted = true;
          }
          DB2ConnPool.HandleUnknownErrors("SQLGetConnAttribsADONET (Client Info)", extest1, true);

        }

        // SUCCESS, SUCCESS_WITH_INFO and TOLERATED_ERROR all go on to keyword processing. Any
        // other code goes through the error diagnostics.
        if (rc != DB232.RETCODE.SUCCESS && rc != DB232.RETCODE.SUCCESS_WITH_INFO &&
            rc != DB232.RETCODE.TOLERATED_ERROR)
        {
          // Turns the environment handle's diagnostics into a DB2Exception without throwing, so
          // the native error code of the first record can decide below whether to tolerate it or
          // rethrow it.
          DB2Exception warningExp = (DB2Exception)connection.HandleErrorNoThrow(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, rc);
          if (warningExp != null && warningExp.Errors.Count > 0)
          {
              // Native errors -1531 and -1097 are only traced. No exception is thrown, but keyword
              // processing sits in the else branch, so no configured value is applied and the
              // connection keeps only its connection-string settings.
              if ((warningExp.Errors[0].NativeError == -1531) || (warningExp.Errors[0].NativeError == -1097))
              {
                  ConnSettingsFromXmlConfig.pdFncData(1400u, 10u);
              }
              else
              {
                  ConnSettingsFromXmlConfig.pdFncData(1400u, 20u);
                  throw warningExp;
              }
          }
          else
          {
            // With no diagnostic records there is nothing specific to rethrow, so a generic
            // InvalidOperationException is raised naming the call and the configuration file.
            ConnSettingsFromXmlConfig.pdFncData(1400u, 30u);
            throw new System.InvalidOperationException(Res.GetString("DB2_ExceptionNoInfoMsg", "SQLGetConnAttribsADONET - db2dsdriver.cfg"));
          }
        }
        else
        {
          if (rc == DB232.RETCODE.SUCCESS_WITH_INFO)
          { // Process any warnings/informationals
            // Collects informational diagnostics without throwing. The returned exception object
            // is discarded, and processing goes on.
            connection.HandleErrorNoThrow(DB2ConnPool._hEnv, DB232.SQL_HANDLE.ENV, rc);
          }

          if (DB2ConnPool.IsCscInitialized)
          {
            // dsdriverConnString starts fresh on each call. It then gathers "; Key=value" entries
            // for the keywords taken from the file, which gives a record of what the configuration
            // supplied to this connection.
            connection.dsdriverConnString = new System.Text.StringBuilder(""); //allocate text builder for database
          } // if CSC initialized
          // Runs when the caller gave no host but the configuration entry has one, so dbname acts
          // as an alias for the database, host and port in the file. The alias reference in
          // modifiedValue is replaced by the real database name, and connection details are
          // appended.
          if (host == null && connAttrsFromXmlConfig.pszHost != System.IntPtr.Zero)
          {
              // handles the BOTH HOST AND DSN CONFIG ENTRIES CASE
              string sDsn = null;
              // The database name is upper-cased with DB2ConnectionString's en-US culture, so the
              // result does not depend on the thread's culture. For example, sample becomes
              // SAMPLE.
              string sDb = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDbName).ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
              string sHost = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszHost);
              string sPort = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPort);
              // The key that names the alias depends on the driver type: dsn= for the runtime
              // client and database= otherwise. For example, with dbname MYDSN and a configured
              // database sample, "dsn=MYDSN" becomes "database=SAMPLE" and ";dsn=MYDSN" is
              // appended.
              if (DB2ConnPool.DB2_DRIVER_TYPE.SQL_CLI_DRIVER_RUNTIME_CLIENT
                  == DB2ConnPool._eProviderType)
              {
                sDsn = "dsn=" + dbname;
              }
              else
              {
                sDsn = "database=" + dbname;
              }
              string sDatabase = "database=" + sDb;
              modifiedValue.Replace(sDsn, sDatabase); //take out "bracket" DSN, put in lower-case database
              modifiedValue.Append(";dsn=" + dbname);  // have upper-case DSN

            // write/append tcpip remote settings in case client runs into an unregistered database
            //
            if (!sHost.Equals("LOCALHOST", StringComparison.CurrentCultureIgnoreCase) ||
                !sPort.Equals("0"))
            {
              // TCP/IP details are written unless the host is LOCALHOST (ignoring case, in the
              // current culture) and the port is "0" at the same time. Host h1 with port 0, or
              // LOCALHOST with port 50000, still gets hostname, port and protocol=tcpip.
              modifiedValue.Append(";hostname=" + sHost);
              modifiedValue.Append(";port=" + sPort);
              modifiedValue.Append(";protocol=tcpip;");
            }
            else
            {
              // Only LOCALHOST together with port "0" reaches here. The connection string then
              // names IPC and the instance configured for the entry instead of a network address.
              modifiedValue.Append(";protocol=ipc");
              modifiedValue.Append(";instance=" + System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszIPCInstance) + ";");
            } // if not remote, must use IPC with local instance ;

            if ((connection.cscValidateEIInfo != null) &&
                (connection.cscValidateEIInfo.bValidateEIForTestconn))
            {
                // Test-connection validation gets the same configured database, host and port that
                // were just written into modifiedValue, with the database upper-cased the same
                // way.
                connection.cscValidateEIInfo.dbName = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszDbName).ToUpper(DB2ConnectionString.LowerCaseKEYWORDS.Culture_enUS);
                connection.cscValidateEIInfo.server = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszHost);
                connection.cscValidateEIInfo.port = System.Runtime.InteropServices.Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPort);
            }

            // Keep the pre-connection data in step with the database, host and port read from the configuration.
            if ((connection._dbcWrapper != null) &&
                (connection._dbcWrapper.cscConn != null))
            {
              connection._dbcWrapper.cscConn.cscPreConnData.dsnName = dbname;
              connection._dbcWrapper.cscConn.cscPreConnData.dbName = sDb;
              connection._dbcWrapper.cscConn.cscPreConnData.host = sHost;
              connection._dbcWrapper.cscConn.cscPreConnData.port = sPort;
            }
          } //host pszHost

          // Ability to look for dsn via LDAP, currently CLI only
          if ((DB2ConnPool.DB2_DRIVER_TYPE.SQL_CLI_DRIVER_CLI_DRIVER
                  == DB2ConnPool._eProviderType) &&
              (host == null && connAttrsFromXmlConfig.pszHost == System.IntPtr.Zero) &&
              (DB2ConnPool.GetEnvVarBool("DB2_ENABLE_LDAP", false)))
          {
            // Every "database=" in modifiedValue becomes "dsn=", so the name is resolved as a data
            // source. This happens only for the CLI driver type, with no host from either the
            // caller or the file, and with DB2_ENABLE_LDAP set true in the environment; it
            // defaults to false.
            modifiedValue.Replace("database=", "dsn=");
          }

          // Each block from here follows one pattern: skip the keyword if the connection string
          // gave it, call the Get method, and act only when the xmlConfigBitmask bit shows the
          // file had it. The blocks run in this fixed order.
          if (!IsConnStrSet(Bitmask1.Authentication))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.Authentication);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.Authentication) != 0)
            {
                // With no ClientEncAlg, the configured authentication is appended. With
                // ClientEncAlg AES, only SERVER_ENCRYPT in any case is accepted, and even then
                // nothing is appended; any other type throws InvalidConnectionOption. With a
                // non-AES ClientEncAlg, nothing is appended or checked.
                if(tmpClientEncAlg == null)
                {
                    modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.Authentication + "=" + (String)val + ";");
                    tmpAuthentication = (String)val;
                    if (DB2ConnPool.IsCscInitialized)
                    {
                        connection.dsdriverConnString.Append("; Authentication="+(String)val);
                    }
                }
                else if(tmpClientEncAlg.ToUpperInvariant().Equals("AES") && !((String)val).ToUpperInvariant().Equals("SERVER_ENCRYPT"))
                {
                      ConnSettingsFromXmlConfig.pdFncData2(1400u,
                                                                   1u,
                                                                   PD_TYPE_STRING,
                                                                   0,
                                                                   DB2ConnectionString.LowerCaseKEYWORDS.Authentication,
                                                                   PD_TYPE_STRING,
                                                                   0,
                                                                   (String)val);
                    ConnSettingsFromXmlConfig.pdFncData2(1400u,
                                                         2u,
                                                         PD_TYPE_STRING,
                                                         0,
                                                         "ClientEncAlg",
                                                         PD_TYPE_STRING,
                                                         0,
                                                         tmpClientEncAlg);
                      throw ADP.InvalidConnectionOption("Authentication");
                }
            }
          }

          if (!IsConnStrSet(Bitmask1.ConnLifetime))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ConnLifetime);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ConnLifetime) != 0)
            {
              // A configured -1 is stored as -2, any other negative throws, and zero or a positive
              // value is stored as given. For example, 300 gives _iLifetime 300, and -1 gives -2
              // while dsdriverConnString still records -1.
              if (((int)val) < 0)
              {
                if (((int)val) == -1)
                {
                  sSettingsInternal._iLifetime = -2;
                }
                else
                {
                  throw ODC.InvalidArgument();
                }
              }
              else
              {
                sSettingsInternal._iLifetime = (int)val;
              }
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Connection Lifetime=" + ((int)val).ToString());
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.Timeout))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.Timeout);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.Timeout) != 0)
            {
              // The double is written back in its current-culture string form, so 30 appears as
              // ConnectTimeout=30. _iConnectionTimeout gets Convert.ToInt32's rounding, which
              // turns 2.5 into 2 and 3.5 into 4.
              modifiedValue.Append("ConnectTimeout=" + ((Double)val).ToString() + ";");
              sSettings._iConnectionTimeout = Convert.ToInt32((Double)val);
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Connection Timeout=" + ((Double)val).ToString());
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.CurrentSchema))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.CurrentSchema);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.CurrentSchema) != 0)
            {
              // The schema is both appended to modifiedValue and kept in
              // sSettings._szCurrentSchema, so it reaches the connection string that is passed on
              // as well as the pooled settings.
              modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.CurrentSchema + "=" + (String)val + ";");
              sSettings._szCurrentSchema = (String)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; CurrentSchema="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.Enlist))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.Enlist);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.Enlist) != 0)
            {
              // Only false and no, already lower-cased by the lookup, turn enlistment off. Any
              // other text leaves _bSkipEnlist unchanged, and dsdriverConnString records the value
              // either way.
              if ("false" == (String)val || "no" == (String)val)
              {
                sSettingsInternal._bSkipEnlist = true;
              }
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Enlist="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.Pooling))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.Pooling);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.Pooling) != 0)
            {
              sVal = ((String)val).ToLowerInvariant(); // in order to compare with true, false, t, f pass sVal
              // false or no turn pooling off, and any other configured text, such as yes or maybe,
              // turns it on. POOLING= is added to modifiedValue only when DB2ConnPool._bPoolingMax
              // is false.
              if ("false" == sVal || "no" == sVal)
              {
                sSettingsInternal._iPooling = 0;
              }
              else
              {
                sSettingsInternal._iPooling = 1;
              }
              if (!DB2ConnPool._bPoolingMax)
              {
                modifiedValue.Append("POOLING=" + ((val != null) ? val.ToString() : null) + ";");
              }
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Pooling="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ConnReset))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ConnReset);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ConnReset) != 0)
            {
              sVal = ((String)val).ToLowerInvariant(); // in order to compare with true, false, t, f pass sVal
              // Only true or yes set _bReset. false or unknown text leaves the flag as it was, and
              // the value is still recorded in dsdriverConnString.
              if ("true" == sVal || "yes" == sVal)
              {
                sSettingsInternal._bReset = true;
              }
              // else Reconfirmed Decision: don't write to modifiedValue so as to not pollute connection string
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Connection Reset="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.PersistSecurityInfo))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.PersistSecurityInfo);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.PersistSecurityInfo) != 0)
            {
              sVal = ((String)val).ToLowerInvariant(); // in order to compare with true, false, t, f pass sVal
              if ("true" == sVal || "yes" == sVal)
              {
                // Only true or yes set _bPersist, with the same one-way rule as ConnReset: nothing
                // here clears the flag.
                sSettings._bPersist = true;
              }
              // else Reconfirmed Decision: don't write to modifiedValue so as to not pollute connection string
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; PersistSecurityInfo="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.Interrupt))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.Interrupt);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.Interrupt) != 0)
            {
              // Passed through untouched. No validation happens here, so whatever the file holds
              // is appended under the Interrupt keyword.
              modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.Interrupt + "=" + (String)val + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Interrupt="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.IsolationLevel))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.IsolationLevel);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.IsolationLevel) != 0)
            {
              sVal = ((String)val).ToLowerInvariant(); // in order to compare with correct case, use sVal

              // Names and their numeric forms map to the same level, and the match ignores case.
              // readcommitted or 2 gives ReadCommitted, and nocommit or 32 gives Chaos.
              // transaction sets no level but sets _bIsoLevelFromTransaction. Anything else, such
              // as cursorstability, is traced and rejected.
              switch(sVal)
              {
                case "readuncommitted":
                case "1":
                  sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadUncommitted;
                  break;
                case "readcommitted":
                case "2":
                  sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadCommitted;
                  break;
                case "repeatableread":
                case "4":
                  sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.RepeatableRead;
                  break;
                case "serializable":
                case "8":
                  sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.Serializable;
                  break;
                case "nocommit":
                case "32":
                  sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.Chaos;
                  break;
                case "transaction":
                  ConnSettingsFromXmlConfig.pdFncData2(1400u,
                                                               72u,
                                                               PD_TYPE_STRING,
                                                               0,
                                                               DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel,
                                                               PD_TYPE_STRING,
                                                               0,
                                                               "transaction");
                  sSettingsInternal._bIsoLevelFromTransaction = true;
                  break;
                default:
                  ConnSettingsFromXmlConfig.pdFncData2(1400u,
                                                               71u,
                                                               PD_TYPE_STRING,
                                                               0,
                                                               DB2ConnectionString.LowerCaseKEYWORDS.IsolationLevel,
                                                               PD_TYPE_STRING,
                                                               0,
                                                               (String)val);
                  throw ODC.InvalidArgument();
              } // switch sVal
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; IsolationLevel="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.MaxPoolSize))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.MaxPoolSize);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.MaxPoolSize) != 0)
            {
              // The size always reaches sSettingsInternal, but it appears in modifiedValue only
              // when _bPoolingMax is false, the same rule that applies to POOLING=.
              if (!DB2ConnPool._bPoolingMax)
              {
                modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.MaxPoolSize + "=" + ((int)val).ToString() + ";");
              }
              sSettingsInternal._iMaxPoolSize = (int)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Max Pool Size=" + ((int)val).ToString());
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.MinPoolSize))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.MinPoolSize);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.MinPoolSize) != 0)
            {
              if (!DB2ConnPool._bPoolingMax)
              {
                modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.MinPoolSize + "=" + ((int)val).ToString() + ";");
              }
              sSettingsInternal._iMinPoolSize = (int)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Min Pool Size=" + ((int)val).ToString());
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.Security))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.Security);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.Security) != 0)
            {
              // The security value is appended without validation, and it has no field in the
              // settings structs.
              modifiedValue.Append(DB2ConnectionString.LowerCaseKEYWORDS.Security + "=" + (String)val + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Security="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ServerType))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ServerType);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ServerType) != 0)
            {
              // Write the servertype configuration in the key

              modifiedValue.Append("servertype=" + (String)val + ";");
              // After the server type is recorded, any dsn= or database= reference to prevdb in
              // modifiedValue is rewritten to prevdb_ori. This runs only when the file supplies
              // ServerType. For example, with prevdb X1 and prevdb_ori x1, "dsn=X1" becomes
              // "dsn=x1".
              sSettings.servertype = (String)val;

              // Change it back to no-bracket database if previously was that way
              String replace_dsn = "dsn=" + prevdb;
              String replacement_dsn = "dsn=" + prevdb_ori;
              modifiedValue.Replace(replace_dsn, replacement_dsn);

              replace_dsn = "database=" + prevdb;
              replacement_dsn = "database=" + prevdb_ori;
              modifiedValue.Replace(replace_dsn, replacement_dsn);
            }
          }

          if (!IsConnStrSet(Bitmask1.TrustedContextSystemPassword))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.TrustedContextSystemPassword);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.TrustedContextSystemPassword) != 0)
            {
              // Either trusted-context keyword sets _bTrusted on its own, so a file with only the
              // user id still marks the connection as trusted. The password goes through
              // appendQuoteCharacters, which wraps an already quoted value in single quotes.
              sSettings._bTrusted = true;
              sSettings._szTrustedPwd = appendQuoteCharacters((String)val);
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; TrustedContextSystemPassword="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.TrustedContextSystemUserID))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.TrustedContextSystemUserID);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.TrustedContextSystemUserID) != 0)
            {
              sSettings._bTrusted = true;
              sSettings._szTrustedUid = (String)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; TrustedContextSystemUserID="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.UID))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.UID);
            // Needs both an unmarked UID bit and a null sSettings.userid. So a user id that was
            // filled in another way before this call also takes precedence over the file.
            if ((xmlConfigBitmask1 & (uint)Bitmask1.UID) != 0 && (sSettings.userid == null)) // db2dsdriver.cfg parameters should not take precedence over connection string
            {
              sSettings._bconStrHasUID = true;
              sSettings.userid = (String)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; UserID="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ConcurrentAccessResolution))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ConcurrentAccessResolution);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ConcurrentAccessResolution) != 0)
            {
              // After TrimQuotes and lower-casing, the three names map to 1, 2 and 3 in
              // modifiedValue. For example, WaitForOutcome appends the key followed by "= 2; ".
              // Anything else is traced and thrown.
              val = DB2ConnPool.TrimQuotes((String)val);
              sVal = ((String)val).ToLowerInvariant(); // in order to compare with correct case, use sVal
              String key = DB2ConnectionString.LowerCaseKEYWORDS.ConcurrentAccessResolution;
              if (sVal == "currentlycommitted")
              {
                modifiedValue.Append(key + "= 1; ");
              }
              else if (sVal == "waitforoutcome")
              {
                modifiedValue.Append(key + "= 2; ");
              }
              else if (sVal == "skiplockeddata")
              {
                modifiedValue.Append(key + "= 3; ");
              }
              else
              {
                ConnSettingsFromXmlConfig.pdFncData(1400u,
                                                             73u);
                throw ODC.InvalidArgument(); // invalid value should throw exception
              }
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ConcurrentAccessResolution="+(String)val);
              }
            }
          } // if (!IsConnStrSet(Bitmask1.ConcurrentAccessResolution))

          if (!IsConnStrSet(Bitmask1.SSLClientKeystoredb))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.SSLClientKeystoredb);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.SSLClientKeystoredb) != 0)
            {
              // The file keyword is passed on under the SSL_Client_KeystoreDB spelling, and the
              // path it holds is not checked here.
              modifiedValue.Append("SSL_Client_KeystoreDB=" + ((val != null) ? val.ToString() : null) + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; SSLClientKeystoredb="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.SSLClientKeystash))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.SSLClientKeystash);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.SSLClientKeystash) != 0)
            {
              // Passed on under the SSL_Client_Keystash spelling, unvalidated, like the keystore
              // database above.
              modifiedValue.Append("SSL_Client_Keystash=" + ((val != null) ? val.ToString() : null) + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; SSLClientKeystash="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.StatementConcentrator)) // this entry is valid for both connection string as well as db2dsdriver.cfg
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.StatementConcentrator);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.StatementConcentrator) != 0)
            {
              // Only literals and off are allowed, compared after lower-casing and TrimQuotes.
              // _szStatementConcentrator keeps that normalized form rather than the raw text.
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with correct case, use sVal

              if (!("literals" == sVal) && !("off" == sVal))
              {
                throw ODC.InvalidArgument();
              }

              sSettingsInternal._szStatementConcentrator = sVal;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; StatementConcentrator="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.DisableCursorHold)) // this entry is valid for both connection string as well as db2dsdriver.cfg
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.DisableCursorHold);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.DisableCursorHold) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with true, false, t, f pass sVal

              // Accepts false, no or 0, and true, yes or 1. Any other text throws
              // ODC.InvalidArgument, so a mistyped value fails the open instead of falling back to
              // a default.
              if ("false" == sVal || "no" == sVal || "0" == sVal)
              {
                sSettingsInternal._bDisableCursorHold = false;
              }
              else if ("true" == sVal || "yes" == sVal || "1" == sVal)
              {
                sSettingsInternal._bDisableCursorHold = true;
              }
              else
              {
                throw ODC.InvalidArgument();
              }

              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; DisableCursorHold="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.RetrieveXmlInBinaryFormat)) // this entry is valid for both connection string as well as db2dsdriver.cfg
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.RetrieveXmlInBinaryFormat);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.RetrieveXmlInBinaryFormat) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with true, false, t, f pass sVal
                // Unlike DisableCursorHold and SkipSynonymProcessing, the values 0 and 1 are not
                // accepted here and throw like any other unknown text.
                if("false" == sVal || "no" == sVal )
                {
                    sSettings._bRetrieveXmlInBinaryFormat = false;
                }
                else if("true" == sVal || "yes" == sVal )
                {
                    sSettings._bRetrieveXmlInBinaryFormat = true;
                }
                else
                {
                    throw ODC.InvalidArgument();
                }
                if (DB2ConnPool.IsCscInitialized)
                {
                    connection.dsdriverConnString.Append("; RetrieveXmlInBinaryFormat=" + (String)val);
                }
            }
          }

          if (!IsConnStrSet(Bitmask1.SkipSynonymProcessing)) // this entry is valid for both connection string as well as db2dsdriver.cfg
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.SkipSynonymProcessing);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.SkipSynonymProcessing) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with true, false, t, f pass sVal
                if("false" == sVal || "no" == sVal || "0" == sVal)
                {
                    sSettings._bSkipSynonymProcessing = false;
                }
                else if("true" == sVal || "yes" == sVal || "1" == sVal)
                {
                    sSettings._bSkipSynonymProcessing = true;
                }
                else
                {
                    throw ODC.InvalidArgument();
                }
                if (DB2ConnPool.IsCscInitialized)
                {
                    connection.dsdriverConnString.Append("; SkipSynonymProcessing=" + (String)val);
                }
            }
          }

          if (!IsConnStrSet(Bitmask1.QueryTimeout))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.QueryTimeout);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.QueryTimeout) != 0)
            {
              // This is already an int of zero or more, because GetXmlConfigConnAttrib1 parsed and
              // checked it. Nothing is added to modifiedValue, only to the settings.
              sSettings._iQueryTimeout = (int)val;
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; QueryTimeout="+((int)val).ToString());
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.DB2Explain))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.DB2Explain);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.DB2Explain) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with correct case, use sVal

              // Matches after lower-casing and TrimQuotes: off gives 0, snapshot gives 1, table
              // gives 2 and snapshotandtable gives 3. Any other value throws.
              if ("off" == sVal)
              {
                sSettings._kwDB2Explain = 0;
              }
              else if ("snapshot" == sVal)
              {
                sSettings._kwDB2Explain = 1;
              }
              else if ("table" == sVal)
              {
                sSettings._kwDB2Explain = 2;
              }
              else if ("snapshotandtable" == sVal)
              {
                sSettings._kwDB2Explain = 3;
              }
              else
              {
                throw ODC.InvalidArgument();
              }
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; DB2Explain="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ClientAccountingString))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ClientAccountingString);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ClientAccountingString) != 0)
            {
              // The four client information keywords go to connection properties instead of
              // modifiedValue, and their values are not validated.
              connection.InternalClientAccountingInformation = (String)val; // set CLI_INFO_ACC_STR
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ClientAccountingString="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ClientApplicationName))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ClientApplicationName);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ClientApplicationName) != 0)
            {
              connection.InternalClientApplicationInformation = (String)val; // set CLI_INFO_APP_NAME
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ClientApplicationName="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ClientUserID))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ClientUserID);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ClientUserID) != 0)
            {
              connection.InternalClientUser = (String)val; // set CLI_INFO_USER_ID
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ClientUserID="+(String)val);
              }
            }
          }

          if (!IsConnStrSet(Bitmask1.ClientWorkstationName))
          {
            val = GetXmlConfigConnAttrib1(Bitmask1.ClientWorkstationName);
            if ((xmlConfigBitmask1 & (uint)Bitmask1.ClientWorkstationName) != 0)
            {
              sVal = ((String)val).ToLowerInvariant(); // in order to compare with correct case, use sVal
              // The comparison includes the single quotes. Only the exact text 'nodefault', in any
              // case, is passed on as ClientWrkStnName in modifiedValue, and then no workstation
              // property is set and dsdriverConnString is not touched. Any other value becomes
              // InternalClientWorkStation.
              if (sVal == "'nodefault'")
              {
                modifiedValue.Append("ClientWrkStnName=" + ((val != null) ? val.ToString() : null) + ";");
              }
              else
              {
                connection.InternalClientWorkStation = (String)val; // set CLI_INFO_WRKSTN_ID
                if (DB2ConnPool.IsCscInitialized)
                {
                    connection.dsdriverConnString.Append("; ClientWorkstationName="+(String)val);
                }
              }
            }
          }




          /********* Second bitmask *************/




          if (!IsConnStrSet2(Bitmask2.ProgramId))
          {
            // The Bitmask2 keywords follow the same pattern, using IsConnStrSet2 and
            // xmlConfigBitmask2. The blocks run in their own order, not in enum order.
            val = GetXmlConfigConnAttrib2(Bitmask2.ProgramId);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.ProgramId) != 0)
            {
              connection.InternalClientProgramID = (String)val; // set CLI_INFO_PROGRAM_ID
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ProgramId=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.ProgramName))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.ProgramName);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.ProgramName) != 0)
            {
              connection.InternalClientProgramName = (String)val; // set CLI_INFO_PROGRAM_NAME
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ProgramName=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.SessionTimeZone))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.SessionTimeZone);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.SessionTimeZone) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with correct case, use sVal

              // Validate the offset, reject it if not valid
              if (IBM.Data.DB2Types.DB2TimeStampOffset.IsValidOffset((String)val))
              {
                // DB2TimeStampOffset.IsValidOffset checks the raw configured text, and that raw
                // text is what gets stored. An offset it rejects throws ODC.InvalidArgument.
                sSettings._kwSessionTimeZone = (String)val;
              }
              else
              {
                throw ODC.InvalidArgument();
              }
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; SessionTimeZone=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.InternalProperty9))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.InternalProperty9);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.InternalProperty9) != 0)
            {
              sSettings._szInternalProperty9 = (String)val; // processed like all other internal properties later on
            }
          }

          if (!IsConnStrSet2(Bitmask2.CurrentSQLID))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.CurrentSQLID);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.CurrentSQLID) != 0)
            {
              // The SQL id is kept in sSettings and also appended as CurrentSQLID=, without
              // validation.
              sSettings._kwCurrentSQLID = (String)val;
              modifiedValue.Append("CurrentSQLID="+((val != null) ? val.ToString() : null)+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; CurrentSQLID=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.FitHighPrecisionType))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.FitHighPrecisionType);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.FitHighPrecisionType) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant());
              // FitHighPrecisionType_SetStringKeyValue turns the lower-cased, unquoted text into
              // the stored setting. Nothing is appended to modifiedValue.
              sSettings._kwFitHighPrecisionType = nmpUtils.FitHighPrecisionType_SetStringKeyValue(sVal);
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; FitHighPrecisionType="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.TargetPrincipal))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.TargetPrincipal);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.TargetPrincipal) != 0)
            {
              // The principal is stored in sSettings and appended to modifiedValue unchanged.
              sSettings._szTargetPrincipal = (String)val;
              modifiedValue.Append("TargetPrincipal="+((val != null) ? val.ToString() : null)+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; TargetPrincipal=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.BlockForNRows))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.BlockForNRows);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.BlockForNRows) != 0)
            {
              // Parsed with Int32.Parse, so a non-numeric or out-of-range value throws
              // FormatException or OverflowException out of this method. The original text, not
              // the parsed number, is what gets appended.
              sSettingsInternal._iBlockForNRows = (int)Int32.Parse(val.ToString());
              modifiedValue.Append("BlockForNRows="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("BlockForNRows=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.SchemaList))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.SchemaList);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.SchemaList) != 0)
            {
              // The value is trimmed and wrapped in double quotes unless it already starts with
              // one; only the first character is checked. For example, a, b becomes "a, b", and
              // the quoted form is both stored and appended.
              string temp = ((String)val).Trim();
              if(!temp.StartsWith("\""))
              {
                  temp = "\"" + temp + "\"";
              }
              sSettings._kwSchemaList = temp;
              modifiedValue.Append("SchemaList="+temp+";");
              if(DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; SchemaList=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.Password))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.Password);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.Password) != 0)
            {
              // Goes through appendQuoteCharacters like the trusted-context password. It is kept
              // only in sSettings._szPwd and not in modifiedValue.
              sSettings._szPwd = appendQuoteCharacters((String)val);
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; Password=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.CommitOnEOF))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.CommitOnEOF);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.CommitOnEOF) != 0)
            {
                sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant());
                // _bCommtOnEOFSet is set before validation. Whatever spelling was configured,
                // modifiedValue gets the normalized CommitOnEOF=1 or CommitOnEOF=0 from
                // Convert.ToInt32 of the bool, so on becomes 1 and off becomes 0.
                sSettingsInternal._bCommtOnEOFSet = true;
                switch (sVal)
                {
                    case "true":
                    case "on":
                    case "yes":
                    case "1":
                        sSettingsInternal._bCommitOnEOF = true;
                        break;
                    case "false":
                    case "off":
                    case "no":
                    case "0":
                        sSettingsInternal._bCommitOnEOF = false;
                        break;
                    default:
                        ConnSettingsFromXmlConfig.pdFncData(1400u,
                                                            123u);
                        throw ODC.InvalidArgument();
                }

                // This keyword should still get passed down from .NET to CLI Wrapper
                modifiedValue.Append("CommitOnEOF=" + Convert.ToInt32(sSettingsInternal._bCommitOnEOF).ToString() + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("CommitOnEOF=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.ConnectNodeNumber))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.ConnectNodeNumber);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.ConnectNodeNumber) != 0)
            {
              // Parsed with Int32.Parse, which throws on text that is not an integer. The original
              // text is passed on under the shorter ConnectNode key.
              sSettings._iConnectNodeNumber = (int)Int32.Parse(val.ToString());
              modifiedValue.Append("ConnectNode="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; ConnectNodeNumber=" + (String)val + ";");
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.CurrentPackageSet))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.CurrentPackageSet);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.CurrentPackageSet) != 0)
            {
              // The package set is stored and appended unchanged, with no check on its content.
              sSettings._szCurrentPackageSet = (String)val;
              modifiedValue.Append("CurrentPackageSet=" + (String)val + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; CurrentPackageSet="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.RetryParameterBindingOnError))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.RetryParameterBindingOnError);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.RetryParameterBindingOnError) != 0)
            {
              sVal = DB2ConnPool.TrimQuotes(((String)val).ToLowerInvariant()); // in order to compare with true, false, t, f pass sVal
                // The recognised false and true spellings are written as 0 or 1. Any other text
                // still turns the retry on but is passed through as configured: maybe gives
                // RetryParameterBindingOnError=maybe;.
                if ("false" == sVal || "off" == sVal || "0" == sVal || "no" == sVal)
                {
                    connection._bRetryParameterBindingOnError = false;
                    modifiedValue.Append("RetryParameterBindingOnError=0;");
                }
                else if ("true" == sVal || "on" == sVal || "1" == sVal || "yes" == sVal)
                {
                    connection._bRetryParameterBindingOnError = true;
                    modifiedValue.Append("RetryParameterBindingOnError=1;");
                }
                else
                {
                    // any other value is treated like "1", "yes", "on"
                    connection._bRetryParameterBindingOnError = true;
                    modifiedValue.Append("RetryParameterBindingOnError=" + val.ToString() + ";");
                }
                if (DB2ConnPool.IsCscInitialized)
                {
                    connection.dsdriverConnString.Append("; RetryParameterBindingOnError=" + (String)val);
                }
            }
          }

          if (!IsConnStrSet2(Bitmask2.CaptureMode))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.CaptureMode);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.CaptureMode) != 0)
            {
                modifiedValue.Append("captureMode="+((val != null) ? val.ToString() : null)+";");
                // The value is passed through as configured. Only ON, in any case, sets
                // _bpqCaptureOn, so OFF or any other text only reaches modifiedValue.
                if (val.ToString().ToUpperInvariant() == "ON")
                {
                    sSettingsInternal._bpqCaptureOn = true;
                }
                if(DB2ConnPool.IsCscInitialized)
                {
                    connection.dsdriverConnString.Append("; captureMode="+(String)val);
                }
            }
          }

          if (!IsConnStrSet2(Bitmask2.ExecutionMode))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.ExecutionMode);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.ExecutionMode) != 0)
            {
              // The mode is upper-cased before it is appended, so static and STATIC produce the
              // same key=value entry.
              modifiedValue.Append("executionMode=" + val.ToString().ToUpperInvariant() + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; executionMode=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.PureQueryXml))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.PureQueryXml);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.PureQueryXml) != 0)
            {
              // The file name is appended as configured. It is neither parsed nor checked for
              // existence here.
              modifiedValue.Append("pureQueryXml=" + (String)val + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; pureQueryXML=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.TraceFile))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.TraceFile);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.TraceFile) != 0)
            {
                // The trace file setting is passed on unchanged. This class does not open or
                // create the file.
                modifiedValue.Append("traceFile=" + (String)val + ";");
                  if(DB2ConnPool.IsCscInitialized)
                  {
                    connection.dsdriverConnString.Append("; traceFile="+(String)val);
                  }
            }
          }

          if (!IsConnStrSet2(Bitmask2.FetchBufferSize))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.FetchBufferSize);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.FetchBufferSize) != 0)
            {
              // Stored as text and passed on under the Fet_Buf_Size spelling. The size is not
              // parsed or range-checked here.
              sSettings._szFetchBufferSize = (String)val;
              modifiedValue.Append("Fet_Buf_Size=" + (String)val + ";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("Fet_Buf_Size=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.DBName))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.DBName);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.DBName) != 0)
            {
              // val.ToString() keeps the text exactly as configured. The value is stored in
              // sSettings._kwDBName and appended as DBName=.
              sSettings._kwDBName = val.ToString();
              modifiedValue.Append("DBName="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; DBName=" + (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.AllowDynamicSQL))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.AllowDynamicSQL);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.AllowDynamicSQL) != 0)
            {
              // The blocks from allowDynamicSQL to repositoryRequired pass the text through
              // unchanged under camel-case keyword names. None of them validates its value or
              // updates the settings structs.
              modifiedValue.Append("allowDynamicSQL="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; allowDynamicSQL="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.CapturedOnly))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.CapturedOnly);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.CapturedOnly) != 0)
            {
              modifiedValue.Append("capturedOnly="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; capturedOnly="+ (String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.EnableDynamicSQLReplacement))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.EnableDynamicSQLReplacement);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.EnableDynamicSQLReplacement) != 0)
            {
              modifiedValue.Append("enableDynamicSQLReplacement="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; enableDynamicSQLReplacement="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.MaxNonParmSQL))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.MaxNonParmSQL);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.MaxNonParmSQL) != 0)
            {
              modifiedValue.Append("maxNonParmSQL="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; maxNonParmSQL="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.SqlLiteralSubstitution))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.SqlLiteralSubstitution);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.SqlLiteralSubstitution) != 0)
            {
              modifiedValue.Append("sqlLiteralSubstitution="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; sqlLiteralSubstitution="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.TraceLevel))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.TraceLevel);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.TraceLevel) != 0)
            {
              modifiedValue.Append("traceLevel="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; traceLevel="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.PropertiesGroupId))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.PropertiesGroupId);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.PropertiesGroupId) != 0)
            {
              modifiedValue.Append("propertiesGroupId="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; propertiesGroupId="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.PureQueryXmlRepository))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.PureQueryXmlRepository);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.PureQueryXmlRepository) != 0)
            {
              modifiedValue.Append("pureQueryXmlRepository="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; pureQueryXmlRepository="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.RepositoryRequired))
          {
            val = GetXmlConfigConnAttrib2(Bitmask2.RepositoryRequired);
            if ((xmlConfigBitmask2 & (uint)Bitmask2.RepositoryRequired) != 0)
            {
              modifiedValue.Append("repositoryRequired="+val.ToString()+";");
              if (DB2ConnPool.IsCscInitialized)
              {
                connection.dsdriverConnString.Append("; repositoryRequired="+(String)val);
              }
            }
          }

          if (!IsConnStrSet2(Bitmask2.SSLClientLabel))
          {
              val = GetXmlConfigConnAttrib2(Bitmask2.SSLClientLabel);
              if ((xmlConfigBitmask2 & (uint)Bitmask2.SSLClientLabel) != 0)
              {
                // The SSL label and the keystore password below are appended to modifiedValue as
                // configured. The password also goes into dsdriverConnString, unlike in the
                // lookup's trace.
                modifiedValue.Append("SSLClientLabel=" + val.ToString() + ";");
                  if (DB2ConnPool.IsCscInitialized)
                  {
                    connection.dsdriverConnString.Append("; SSLClientLabel="+(String)val);
                  }

              }
          }

          if (!IsConnStrSet2(Bitmask2.SSLClientKeystoreDBPassword))
          {
              val = GetXmlConfigConnAttrib2(Bitmask2.SSLClientKeystoreDBPassword);
              if ((xmlConfigBitmask2 & (uint)Bitmask2.SSLClientKeystoreDBPassword) != 0)
              {
                modifiedValue.Append("SSLClientKeystoreDBPassword=" + val.ToString() + ";");
                  if (DB2ConnPool.IsCscInitialized)
                  {
                    connection.dsdriverConnString.Append("; SSLClientKeystoreDBPassword="+(String)val);
                  }
              }
          }



          /********* Third bitmask *************/

          if (!IsConnStrSet3(Bitmask3.CacheDataExceptionAsNull))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.CacheDataExceptionAsNull);
              if ((xmlConfigBitmask3 & (uint)Bitmask3.CacheDataExceptionAsNull) != 0)
              {
                String strVal = (String)val;
                // true, on, 1 or yes, in any case, turn the flag on. Any other value leaves the
                // connection's flag as it was, and nothing is appended or recorded in
                // dsdriverConnString.
                if ("true".Equals(strVal.ToLowerInvariant()) ||
                    "on".Equals(strVal.ToLowerInvariant()) ||
                    "1".Equals(strVal.ToLowerInvariant()) ||
                    "yes".Equals(strVal.ToLowerInvariant()))
                {
                  connection._bCacheDataExceptionAsNull = true;
                }
              }
          }

          if (!IsConnStrSet3(Bitmask3.ClientCorrelationToken))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.ClientCorrelationToken);
              if ((xmlConfigBitmask3 & (uint)Bitmask3.ClientCorrelationToken) != 0)
              {
                // Sets the correlation token as a connection property, and records it in
                // dsdriverConnString when that is active.
                connection.InternalClientCorrelationToken = (String)val; // set CLI_INFO_CORR_TOKEN
                  if (DB2ConnPool.IsCscInitialized)
                  {
                    connection.dsdriverConnString.Append("; ClientCorrelationToken="+(String)val);
                  }

              }
          }

          if (!IsConnStrSet3(Bitmask3.CurrentFunctionPath))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.CurrentFunctionPath);
              if ((xmlConfigBitmask3 & (uint)Bitmask3.CurrentFunctionPath) != 0)
              {
                // The function path is both stored in sSettings and appended to modifiedValue,
                // without validation.
                sSettings._szCurrentFunctionPath = (String)val;
                modifiedValue.Append("CurrentFunctionPath=" + (String)val + ";");
                if (DB2ConnPool.IsCscInitialized)
                {
                  connection.dsdriverConnString.Append("; CurrentFunctionPath="+(String)val);
                }

              }
          }

          if (!IsConnStrSet3(Bitmask3.ExtendedTableInfo))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.ExtendedTableInfo);
              if ((xmlConfigBitmask3 & (uint)Bitmask3.ExtendedTableInfo) != 0)
              {
                String strVal = (String)val;
                strVal = strVal.ToLowerInvariant();
                // The same four true spellings turn extended table information on. Other values
                // leave _bExtendedTableInfo untouched.
                if ("true".Equals(strVal) ||
                    "on".Equals(strVal) ||
                    "1".Equals(strVal) ||
                    "yes".Equals(strVal))
                {
                  connection._bExtendedTableInfo = true;
                }

              }
          }

          if (!IsConnStrSet3(Bitmask3.SSLServerCertificate))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.SSLServerCertificate);
              if ((xmlConfigBitmask3 & (uint)Bitmask3.SSLServerCertificate) != 0)
              {
                // Appended as configured. Unlike most keywords, it is not recorded in
                // dsdriverConnString.
                modifiedValue.Append("SSLServerCertificate=" + (String)val + ";");
              }
          }

          if (!IsConnStrSet3(Bitmask3.Db2dumpSQLCodes))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.Db2dumpSQLCodes);
              // The off test is an exact, case-sensitive string comparison, so only lower-case off
              // is dropped. OFF is appended like any other value.
              if ("off" != (String)val && (xmlConfigBitmask3 & (uint)Bitmask3.Db2dumpSQLCodes) != 0)
              {
                modifiedValue.Append("Db2dumpSQLCodes=" + (String)val + ";");
              }
          }

          if (!IsConnStrSet3(Bitmask3.Db2DumpSQLCodesInterval))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.Db2DumpSQLCodesInterval);
              // Presence is judged by a non-empty string rather than by the xmlConfigBitmask3 bit.
              // A keyword that is in the file with an empty value is therefore skipped.
              String val_string = (string) val;
              if (val_string != null && val_string.Length > 0)
              {
                modifiedValue.Append("Db2DumpSQLCodesInterval=" + (String)val + ";");
              }
          }

          if (!IsConnStrSet3(Bitmask3.LibraryList))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.LibraryList);
              if ((xmlConfigBitmask3 & (uint)Bitmask3.LibraryList) != 0)
              {
                String strVal = ((String) val).Trim();

                // Handle the format
                // library1 library2 -> (library1 library 2)
                if (strVal.Contains(" ") && !strVal.Contains("("))
                {
                  strVal = "(" + strVal + ")";
                }

                // A list already containing ( or without a space is kept as it is, so lib1 stays
                // lib1 and (a b) stays (a b). The result is both stored and appended.
                sSettings._kwLibraryList = strVal;
                modifiedValue.Append("LibraryList=" + strVal + ";");
              }
          }

          if (!IsConnStrSet3(Bitmask3.StopServiceabilityTracing))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.StopServiceabilityTracing);
              // Uses the same non-empty test as Db2DumpSQLCodesInterval. The value is appended
              // without any check on its content.
              String val_string = (string) val;
              if (val_string != null && val_string.Length > 0)
              {
                  modifiedValue.Append("StopServiceabilityTracing=" + (String)val + ";");
              }
          }

          if (!IsConnStrSet3(Bitmask3.CfgRefreshInterval))
          {
              val = GetXmlConfigConnAttrib3(Bitmask3.CfgRefreshInterval);
              String val_string = (string) val;
              // Uses the same non-empty test. The refresh interval is passed on as text and is not
              // parsed into a number here.
              if (val_string != null && val_string.Length > 0)
              {
                  modifiedValue.Append("CfgRefreshInterval=" + (String)val + ";");
              }
          }
        }
      }

      // Reached on every path that does not throw, including the skips when an initialization
      // exception exists or when a tolerated native error was only traced.
      ConnSettingsFromXmlConfig.pdFncExit(1400u);
    }// ProcessFromXmlConfig

    // wraps a value that is already enclosed in double or single quotes in single quotes
    internal static string appendQuoteCharacters(string keyvalue)
    {
      // A value counts as quoted when its first and last characters are both double quotes or both
      // single quotes; only then is it wrapped again in single quotes. For example, "pw" becomes
      // '"pw"', 'x' becomes ''x'', and abc is returned unchanged. keyvalue must be non-null and
      // non-empty, because Substring(0, 1) throws on an empty string.
      if ((keyvalue.Substring(0, 1) == "\"" && keyvalue.Substring(keyvalue.Length - 1, 1) == "\"") ||
            ((keyvalue.StartsWith("\'")) && (keyvalue.EndsWith("\'"))))
      {
        keyvalue = "'" + keyvalue + "'";
      } // if appropriate
      return keyvalue;
    } // appendQuoteCharacters

        // Trace Section
    // Must keep section synced with ODBC Wrapper. Number must be the same

    internal static uint ECF_ID_PACK (
      uint prod, // product id (db2:optional for ECF)
      uint comp, // component id
      uint cat, // fid type id - API, user, internal use, etc.
      uint func) // function id within the component
    {
      // Packs four fields into one id by shifting and OR-ing. For example, NMP_FNC_ID(1403) is
      // 1403 | 2<<16 | 84<<19 | 3<<27, which is 1403 + 131072 + 44040192 + 402653184 = 446825851.
      return func
        | (cat << (int)ECF_ID_CAT_SHIFT)
        | (comp << (int)ECF_ID_COMP_SHIFT)
        | (prod << (int)ECF_ID_PROD_SHIFT);
    } // ECF_ID_PACK
    /// <summary>
    /// Category values placed at ECF_ID_CAT_SHIFT. NMP_FNC_ID and the pdFnc helpers use 2, and
    /// NMP_API_ID and the pdApi helpers use 3.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3;

    // Need SQLT_NMP in TDK and trcTKToProduct.c
    internal static uint PROD_DB2 = 3;
    /// <summary>
    /// Component value shared by NMP_API_ID and NMP_FNC_ID, so every id from this class carries the
    /// same component.
    /// </summary>
    internal static uint SQLT_NMP = 84;

    // Must keep section synced with ODBC Wrapper. Number must be the same
    internal static uint ECF_ID_CAT_SHIFT   = 16;
    /// <summary>
    /// With these shifts, the function field has 16 bits, the category 3 bits and the component 8
    /// bits before the next field starts. Because the fields are OR-ed rather than masked, a wider
    /// value would spill into the field next to it.
    /// </summary>
    internal static uint ECF_ID_COMP_SHIFT  = 19;
    internal static uint ECF_ID_PROD_SHIFT  = 27;

    // From DBToolType.h:
    internal static uint PD_TYPE_BOOL   = 34;
    /// <summary>
    /// Type tags passed with each traced datum to tell DB2Trace what kind of value it is. Names and
    /// text use PD_TYPE_STRING, parsed ints use PD_TYPE_SINT, the double timeout uses
    /// PD_TYPE_DECIMAL, and IsConnStrSet's result uses PD_TYPE_BOOL. These are mutable statics, so
    /// changing one changes every probe that uses it.
    /// </summary>
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT   = 13;
    internal static uint PD_TYPE_UINT   = 3;
    internal static uint PD_TYPE_PTR    = 1;
    internal static uint PD_TYPE_HEXDUMP = 4;
    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 0x0AA00003;

    /// <summary>
    /// Packs fnc with PROD_DB2, SQLT_NMP and the external category. Every pdApi helper and
    /// pdFncStackTrace tag their records this way.
    /// </summary>
    internal static uint NMP_API_ID (uint fnc)
    {
      return  ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc);
    }  // NMP_API_ID

    /// <summary>
    /// Packs fnc with the internal category, giving the ids used by the pdFnc helpers that the
    /// methods of this class call.
    /// </summary>
    internal static uint NMP_FNC_ID(uint fnc)
    {
      return ECF_ID_PACK (PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc);
    }  // NMP_FNC_ID

    /// <summary>
    /// Writes an entry record with no data, keyed by the external-API id of fnc.
    /// </summary>
    internal static void pdApiEntry (uint fnc)
    {
        DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    /// <summary>
    /// Each entry variant takes one (type, size, data) triple per traced value and hands them
    /// unchanged to the DB2Trace.PDEntry method of the same arity.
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
    internal static void pdApiEntry4 (uint fnc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3,
                                    uint t4, int s4, object d4)
    {
        DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdApiEntry5 (uint fnc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3,
                                    uint t4, int s4, object d4,
                                    uint t5, int s5, object d5)
    {
        DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdApiEntry7 (uint fnc,
                                    uint t1, int s1, object d1,
                                    uint t2, int s2, object d2,
                                    uint t3, int s3, object d3,
                                    uint t4, int s4, object d4,
                                    uint t5, int s5, object d5,
                                    uint t6, int s6, object d6,
                                    uint t7, int s7, object d7)
    {
        DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }
    /// <summary>
    /// Exit records carry a return code followed by 0UL. pdApiExit always passes 0, and pdApiExitRC
    /// passes the caller's code.
    /// </summary>
    internal static void pdApiExit (uint fnc)
    {
        DB2Trace.PDExit(NMP_API_ID(fnc), 0, 0UL);
    }
    internal static void pdApiExitRC (uint fnc, int rc)
    {
        DB2Trace.PDExit(NMP_API_ID(fnc), rc, 0UL);
    }
    internal static void pdApiExit1 (uint fnc, int rc, uint t1, int s1, object d1)
    {
        DB2Trace.PDExit1(NMP_API_ID(fnc), rc, 0UL, t1, s1, d1);
    }
    internal static void pdApiExit2 (uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2)
    {
        DB2Trace.PDExit2(NMP_API_ID(fnc), rc, 0UL, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiExit3 (uint fnc, int rc, uint t1, int s1, object d1, uint t2, int s2, object d2, uint t3, int s3, object d3)
    {
        DB2Trace.PDExit3(NMP_API_ID(fnc), rc, 0UL, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    /// <summary>
    /// A probe-only record whose single datum is an empty string tagged as a string.
    /// </summary>
    internal static void pdApiData (uint fnc, uint probe)
    {
        DB2Trace.PDData1(NMP_API_ID(fnc), probe, PD_TYPE_STRING, 0, string.Empty);
    }
    internal static void pdApiData1 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1)
    {
        DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdApiData2 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2)
    {
        DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiData3 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3)
    {
        DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData4 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4)
    {
        DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

  // Uses NMP_FNC_ID to create an ECF id for internal function calls
  // internal so that other classes within this namespace can access it
    internal static void pdFncEntry (uint fnc)
    {
        // Each traced method in this class opens with this. On its normal return paths it closes
        // with pdFncExit or pdFncExit1 using the same fnc, so the two records pair up in the
        // trace.
        DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1 (uint fnc,
                                        uint t1, int s1, object oData1)
    {
        DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2 (uint fnc,
                                        uint t1, int s1, object oData1,
                                        uint t2, int s2, object oData2)
    {
        DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3 (uint fnc,
                                        uint t1, int s1, object oData1,
                                        uint t2, int s2, object oData2,
                                        uint t3, int s3, object oData3)
    {
        DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4 (uint fnc,
                                        uint t1, int s1, object oData1,
                                        uint t2, int s2, object oData2,
                                        uint t3, int s3, object oData3,
                                        uint t4, int s4, object oData4)
    {
        DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncEntry5 (uint fnc,
                                        uint t1, int s1, object oData1,
                                        uint t2, int s2, object oData2,
                                        uint t3, int s3, object oData3,
                                        uint t4, int s4, object oData4,
                                        uint t5, int s5, object oData5)
    {
        DB2Trace.PDEntry5(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4, t5, s5, oData5);
    }
    /// <summary>
    /// Always reports return code 0. pdFncExitRC or pdFncExit1 is needed to record anything else,
    /// as IsConnStrSet does with its bool.
    /// </summary>
    internal static void pdFncExit (uint fnc)
    {
        DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, 0UL);
    }
    internal static void pdFncExitRC (uint fnc, int rc)
    {
        DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, 0UL);
    }
    internal static void pdFncExit1 (uint fnc, int rc,
                                        uint t1, int s1, object d1)
    {
        DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, 0UL, t1, s1, d1);
    }
    internal static void pdFncExit2 (uint fnc, int rc,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2)
    {
        DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, 0UL, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncExit3 (uint fnc, int rc,
                                        uint t1, int s1, object d1,
                                        uint t2, int s2, object d2,
                                        uint t3, int s3, object d3)
    {
        DB2Trace.PDExit3(NMP_FNC_ID(fnc), rc, 0UL, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    /* variations used to help cut down API ID calls for providers */
    internal static void pdFncData (uint fnc, uint probe)
    {
        // Used where a probe id alone is enough, such as the disposed checks, the password
        // branches and the rejection probes. The fixed text PROBE ONLY fills the datum slot.
        DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }
    internal static void pdFncData1 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1)
    {
        DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }
    /// <summary>
    /// Carries a keyword name and value pair in the lookup methods. Callers pair PD_TYPE_SINT with
    /// parsed ints and PD_TYPE_DECIMAL with the double timeout.
    /// </summary>
    internal static void pdFncData2 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2)
    {
        DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncData3 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3)
    {
        DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData4 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4)
    {
        DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncData5 (uint fnc,
                                     uint probe,
                                     uint t1, int s1, object d1,
                                     uint t2, int s2, object d2,
                                     uint t3, int s3, object d3,
                                     uint t4, int s4, object d4,
                                     uint t5, int s5, object d5)
    {
        DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    /// <summary>
    /// Unlike the other pdFnc helpers, this one packs fnc with NMP_API_ID, so its record carries
    /// the external-API category.
    /// </summary>
    internal static void pdFncStackTrace (uint fnc, uint probe)
    {
        DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    // Trace function for code defect tracking
    internal static void pdTraceCodePath (uint nbit)
    {
    }  // function pdTraceCodePath

    /// <summary>
    /// Holds the unmanaged strings that SQLGetConnAttribsADONET returns for the
    /// keywords configured in db2dsdriver.cfg.
    /// The unmanaged memory is released by SQLFreeConnAttribsADONET in Dispose.
    /// </summary>
  [System.Security.SecuritySafeCritical]
  [StructLayout(LayoutKind.Sequential)]
  internal struct DB2SQLGetConnAttribsADONETParams
  {
    /// <summary>
    /// LayoutKind.Sequential fixes the field order that the native call fills through the ref
    /// argument. Inserting, removing or reordering a field changes which keyword lands in which
    /// pointer. Each field is IntPtr.Zero for a keyword absent from the file, or otherwise points
    /// to an ANSI string read with PtrToStringAnsi.
    /// </summary>
    internal IntPtr pszDbName;     // = null;
    internal IntPtr pszHost;       // = null;
    internal IntPtr pszPort;       // = null;
    /// <summary>
    /// From here the fields back the keywords of the three Bitmask groups, though not in enum
    /// order. pszDbName, pszHost, pszPort and pszIPCInstance have no bit and are read directly by
    /// ProcessFromXmlConfig.
    /// </summary>
    internal IntPtr pszAuthentication;   // = null;
    internal IntPtr pszConnLifetime;   // = null;
    internal IntPtr pszTimeout;   // = null;
    internal IntPtr pszCurrentSchema;   // = null;
    internal IntPtr pszEnlist;   // = null;
    internal IntPtr pszPooling;   // = null;
    internal IntPtr pszConnReset;   // = null;
    internal IntPtr pszPersistSecurityInfo;   // = null;
    internal IntPtr pszInterrupt;   // = null;
    internal IntPtr pszIsolationLevel;   // = null;
    internal IntPtr pszMaxPoolSize;   // = null;
    internal IntPtr pszMinPoolSize;   // = null;
    internal IntPtr pszSecurity;   // = null;
    internal IntPtr pszServerType;   // = null;
    internal IntPtr pszTrustedContextSystemPassword;   // = null;
    internal IntPtr pszTrustedContextSystemUserID;   // = null;
    internal IntPtr pszUID;   // = null;
    internal IntPtr pszConcurrentAccessResolution;   // = null;
    internal IntPtr pszSSLClientKeystoredb;   // = null;
    internal IntPtr pszSSLClientKeystash;   // = null;
    /// <summary>
    /// These two fields belong to Bitmask2 keywords even though they sit among the Bitmask1 fields.
    /// Their position follows the struct layout, not the enum grouping.
    /// </summary>
    internal IntPtr pszSSLClientLabel;   // = null;
    internal IntPtr pszSSLClientKeystoreDBPassword;   // = null;
    internal IntPtr pszStatementConcentrator;     // = null;
    internal IntPtr pszDisableCursorHold;     // = null;
    internal IntPtr pszRetrieveXmlInBinaryFormat;     // = null;
    internal IntPtr pszSkipSynonymProcessing;     // = null;
    internal IntPtr pszQueryTimeout;     // = null;
    internal IntPtr pszDB2Explain;     // = null;
    internal IntPtr pszClientAccountingString;     // = null;
    internal IntPtr pszClientApplicationName;     // = null;
    internal IntPtr pszClientUserID;     // = null;
    internal IntPtr pszClientWorkstationName;     // = null;
    internal IntPtr pszProgramId;     // = null;
    internal IntPtr pszProgramName;     // = null;
    internal IntPtr pszSessionTimeZone;     // = null;
    internal IntPtr pszFitHighPrecisionType;   // = null;
    internal IntPtr pszTargetPrincipal;   // = null;
    internal IntPtr pszBlockForNRows;   // = null;
    internal IntPtr pszSchemaList;   // = null;
    internal IntPtr pszPassword;   // = null;
    internal IntPtr pszCommitOnEOF;   // = null;
    internal IntPtr pszConnectNodeNumber; // = null;
    internal IntPtr pszCurrentPackageSet; // = null;
    /// <summary>
    /// Read only for a local entry, that is LOCALHOST with port 0, to name the IPC instance
    /// appended to modifiedValue.
    /// </summary>
    internal IntPtr pszIPCInstance; // = null;
    internal IntPtr pszRetryParameterBindingOnError; // = null;
    internal IntPtr pszCaptureMode; // = null;
    internal IntPtr pszExecutionMode; // = null;
    internal IntPtr pszPureQueryXML; // = null;
    internal IntPtr pszTraceFile; // = null;
    internal IntPtr pszFetchBufferSize; // = null;
    /// <summary>
    /// Backs the Bitmask2 DBName keyword. It is separate from pszDbName at the top, which is the
    /// database used to rewrite an alias in modifiedValue.
    /// </summary>
    internal IntPtr pszDBName; // = null;
    internal IntPtr pszCurrentSQLID; // = null;
    internal IntPtr pszAllowDynamicSQL; // = null;
    internal IntPtr pszCapturedOnly; // = null;
    internal IntPtr pszEnableDynamicSQLReplacement; // = null;
    internal IntPtr pszMaxNonParmSQL; // = null;
    internal IntPtr pszSqlLiteralSubstitution; // = null;
    internal IntPtr pszTraceLevel; // = null;
    internal IntPtr pszPropertiesGroupId; // = null;
    internal IntPtr pszPureQueryXmlRepository; // = null;
    internal IntPtr pszRepositoryRequired; // = null;
    /// <summary>
    /// The last ten fields back the Bitmask3 keywords, in the same order as that enum.
    /// </summary>
    internal IntPtr pszCacheDataExceptionAsNull; // = null;
    internal IntPtr pszClientCorrelationToken; // = null;
    internal IntPtr pszCurrentFunctionPath; // = null;
    internal IntPtr pszExtendedTableInfo; // = null;
    internal IntPtr pszSSLServerCertificate; // = null;
    internal IntPtr pszDb2dumpSQLCodes; // = null;
    internal IntPtr pszDb2DumpSQLCodesInterval; // = null;
    internal IntPtr pszLibraryList; // = null;
    internal IntPtr pszStopServiceabilityTracing; // = null;
    internal IntPtr pszCfgRefreshInterval; // = null;
  } // DB2SQLGetConnAttribsADONETParams
  } // class ConnSettingsFromXmlConfig
}//namespace IBM.Data.DB2
