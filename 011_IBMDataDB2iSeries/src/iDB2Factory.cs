namespace IBM.Data.DB2.iSeries
{
  using System;
  using System.Data.Common;
  using System.Security;
  using System.Security.Permissions;
  using System.Reflection; 

	/// <summary>
	/// This class creates instances of classes providing the IBM iDB2 Data Provider.
	/// </summary>
  public sealed class iDB2Factory : DbProviderFactory, System.IServiceProvider
	{
		#region Constructor
    // Constructor
    static iDB2Factory()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory - constructor");
      }

      // A static constructor already runs once per AppDomain, so the lock and null check only
      // guard against a second assignment.
      lock (m_lockObject)
      {
        if (iDB2Factory.Instance == null)
          Instance = new iDB2Factory();
      }
    } // iDB2Factory

		#endregion
		  // static methods, used to create specific instances of DbConnection, DbDataAdapter, DbCommand, DbParameter
    /// <summary>
    /// This is the only Instance of the iDB2Factory.
    /// </summary>
    public static readonly iDB2Factory Instance;


    #region Private Members
    /// <summary>
    /// This field is declared after Instance, but static initializers run before the static
    /// constructor body, so the lock object exists when it is locked.
    /// </summary>
    private static readonly object m_lockObject = new object();
    private static Assembly m_entityFrameworkAssembly = null;
    private static object m_entityDllInstance = null;
    #endregion

    internal static Assembly entityFrameworkAssembly
    {
      get { return m_entityFrameworkAssembly; }
    }

    /// <summary>
    /// Determines if a data source enumerator is available
    /// </summary>
    /// <value></value>
    /// <returns><b>true</b> if a <see cref="DbDataSourceEnumerator" /> instance is available; otherwise <b>false.</b></returns>
    public override bool CanCreateDataSourceEnumerator
    {
      get
      {
        return true;
      }//CanCreateDataSourceEnumerator
    }

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbCommand" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbCommand"/>.</returns>
    public override DbCommand CreateCommand()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateCommand: Creating new iDB2Command");
      }
      iDB2Command returnValue = new iDB2Command();
      return returnValue;
    } //CreateCommand

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbCommandBuilder" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbCommandBuilder"/>.</returns>
    public override DbCommandBuilder CreateCommandBuilder()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateCommandBuilder: Creating new iDB2CommandBuilder");
      }
      iDB2CommandBuilder returnValue = new iDB2CommandBuilder();
      return returnValue;
    } //CreateDbCommandBuilder

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbConnection" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbConnection"/>.</returns>
    public override DbConnection CreateConnection()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateConnection: Creating new iDB2Connection");
      }
      iDB2Connection returnValue = new iDB2Connection();
      return returnValue;
    } //CreateConnection

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbConnectionStringBuilder" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbConnectionStringBuilder"/>.</returns>
    public override DbConnectionStringBuilder CreateConnectionStringBuilder()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateConnectionStringBuilder: Creating new iDB2ConnectionStringBuilder");
      }
      iDB2ConnectionStringBuilder returnValue = new iDB2ConnectionStringBuilder();
      return returnValue;
    }//CreateConnectionStringBuilder

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbDataAdapter" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbDataAdapter"/>.</returns>
    public override DbDataAdapter CreateDataAdapter()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateDataAdapter: Creating new iDB2DataAdapter");
      }
      iDB2DataAdapter returnValue = new iDB2DataAdapter();
      return returnValue;
    }//CreateDataAdapter

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbDataSourceEnumerator" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbDataSourceEnumerator"/>.</returns>
    public override DbDataSourceEnumerator CreateDataSourceEnumerator()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateDataSourceEnumerator: Creating new iDB2DataSourceEnumerator");
      }
      // This returns the enumerator's shared Instance, not a new object on each call.
      iDB2DataSourceEnumerator returnValue = iDB2DataSourceEnumerator.Instance;
      return returnValue;
    }//CreateDataSourceEnumerator

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="DbParameter" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="DbParameter"/>.</returns>
    public override DbParameter CreateParameter()
    {
      if (iDB2Trace.Tracing)
      {
        iDB2Trace.Trace("iDB2Factory.CreateParameter : Creating new iDB2Parameter");
      }
      iDB2Parameter returnValue = new iDB2Parameter();
      return returnValue;
    }//CreateParameter

    /// <summary>
    /// Returns a new instance of the provider's class that implements the <see cref="CodeAccessPermission" /> class.
    /// </summary>
    /// <returns>A new instance of <see cref="CodeAccessPermission"/>.</returns>
    /// <param name="state">A value from <see cref="PermissionState" />.</param>
    public override System.Security.CodeAccessPermission CreatePermission(System.Security.Permissions.PermissionState state)
    {
      iDB2Permission returnValue;
      
      returnValue = new iDB2Permission(state);
		
      return returnValue;
    }//CreatePermission

    ///////////////////////////////////////////////////////////////////

    object IServiceProvider.GetService(Type serviceType)
    {
      // The service type is matched by its full name, which avoids a compile-time reference to the
      // Entity Framework assembly; any other service type returns null.
      if (serviceType.ToString() == "System.Data.Common.DbProviderServices")
      {
        if (iDB2Trace.Tracing)
        {
          iDB2Trace.Trace("iDB2Factory.GetService: DbProviderServices requested");
        }

        // Insure we aren't creating the same dll multiple times.
        if (m_entityDllInstance == null)
        {
          // Look up IBM\Client Access\CurrentVersion\InstallPath
          String ClientAccessLocation = "HKEY_LOCAL_MACHINE\\Software\\IBM\\Client Access\\CurrentVersion";
          // Check if running a 64-bit operating system.
          if (IntPtr.Size == 8)
          {
            ClientAccessLocation = "HKEY_LOCAL_MACHINE\\Software\\Wow6432Node\\IBM\\Client Access\\CurrentVersion";
          }
          String ClientAccessRegistry = "InstallPath";

          // Read the Client Access Registry information.
          RegistryPermission regPermissions = new RegistryPermission(RegistryPermissionAccess.Read, ClientAccessLocation);
          String ClientAccessInstallPath = String.Empty;
          try
          {
            regPermissions.Assert();
            // Registry.GetValue returns null when the key is missing, so both null and empty are
            // rejected below.
            ClientAccessInstallPath = (string)Microsoft.Win32.Registry.GetValue(ClientAccessLocation, ClientAccessRegistry, String.Empty);
          }
          catch (Exception e)
          {
            if (iDB2Trace.Logging)
            {
              String msg = "Exception trying to read the Install path from the registry.  Exception type: " +
                e.GetType().ToString() + ", Exception message: " + e.Message;
              iDB2Trace.Log(this, msg);
            }
            // A registry failure returns null without caching anything, so the next request tries
            // again.
            return null;
          }
          finally
          {
            CodeAccessPermission.RevertAssert();
          }

          // Check if we really have a path.
          if (ClientAccessInstallPath == null || ClientAccessInstallPath == String.Empty)
          {
            if (iDB2Trace.Logging)
            {
              iDB2Trace.Log(this, "Error - Unable to determine the Install path in order to load the EntityFramework dll.");
            }
            // A missing install path returns null without caching anything, so the next request
            // tries again.
            return null;
          }

          // We have the installation path, so determine where the dll is.
          string DllPath = ClientAccessInstallPath + "\\Shared\\iDB2EntityFramework.dll";

          // We have the proper path, instantiate the dll.
          try
          {
            m_entityFrameworkAssembly = System.Reflection.Assembly.LoadFrom(DllPath);
            System.Type classType = m_entityFrameworkAssembly.GetType("IBM.Data.DB2.iSeries.iDB2ProviderServices");
            // The add-on's provider-services object is read from its static Instance field through
            // reflection, with no compile-time dependency on the add-on.
            m_entityDllInstance = classType.InvokeMember("Instance", BindingFlags.GetField, null, classType, null);
          }
          catch (Exception e)
          {
            if (iDB2Trace.Logging)
            {
              string msg = "Unable to resolve to the iDB2EntityFramework dll.  Exception type: " +
                e.GetType().ToString() + ", Exception message: " + e.Message;
              iDB2Trace.Log(this, msg);
            }
            // Both fields are cleared on failure so that a later request retries the load instead
            // of using a half-loaded assembly.
            m_entityFrameworkAssembly = null;
            m_entityDllInstance = null;
          }

          // Now we have the EntityFramework dll instance, go ahead and initialize the tracing.
          if (m_entityFrameworkAssembly != null)
          {
            // Trace setup runs only after a successful load. A failure here is only logged and
            // does not stop the provider-services object from being returned.
            try
            {
              // get the assembly executing this code.
              Assembly callingAssembly = Assembly.GetExecutingAssembly();

              // get the type of the trace class in the EntityFramework assembly
              Type EFTrace = m_entityFrameworkAssembly.GetType("IBM.Data.DB2.iSeries.eftrace");
              // This passes the current trace and log switches and file names to the add-on, so
              // both assemblies log to the same files.
              EFTrace.InvokeMember("setTraceLogInfo",
              BindingFlags.InvokeMethod,
              null,
              EFTrace,
              new object[] { iDB2Trace.Tracing, iDB2Trace.Logging, iDB2Trace.TraceFileName, iDB2Trace.LogFileName });
            }
            catch (Exception e)
            {
              if (iDB2Trace.Logging)
              {
                string msg = "Unable to initialize trace/log info for the iDB2EntityFramework dll.  Exception type: " +
                  e.GetType().ToString() + ", Exception message: " + e.Message;
                iDB2Trace.Log(this, msg);
              }
            }
          }

        }//if m_entityDllInstance == null

        return m_entityDllInstance;
      }
      
      return null;
    }//IServiceProvider.GetService
  }//iDB2Factory
}
