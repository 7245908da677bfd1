using System;
using System.Collections;
using System.Data;
using System.Data.Common;

namespace IBM.Data.Prireria
{
  /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator"]/IfxEnumerator/*'/>
  public sealed class IfxEnumerator
  {
    /// <summary>
    /// Turns each data-source row into an IfxEnumDatabase. The database alias and instance name
    /// columns are cast to string directly, so a DBNull there throws InvalidCastException. An empty
    /// table gives an empty list.
    /// </summary>
    internal static ArrayList DataTableToEnumDatabaseArrayList(DataTable dt)
    {
      ArrayList enumDatabases = new ArrayList();
      IfxEnumDatabase enumDB;

      foreach (DataRow dr in dt.Rows)
      {
        enumDB = new IfxEnumDatabase();
        enumDB.szDatabase = (string)dr[IfxDataSourceEnumerator.DATASOURCE_DBALIAS];
        // Server, service and host stay null when the server name is DBNull. The service is read
        // only when a server name is present.
        if (!(dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME] is DBNull))
        {
          enumDB.szServer = (string)dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];
          if (!(dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE] is DBNull))
          {
            // Server becomes "host:service", for example "dbhost:9088", while szHost keeps only
            // the bare host.
            enumDB.szServer += ':' + (string)dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE];
            enumDB.szService = (string)dr[IfxDataSourceEnumerator.DATASOURCE_SERVICE];
          }
          enumDB.szHost = (string)dr[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];
        }
        enumDB.szInstanceName = (string)dr[IfxDataSourceEnumerator.DATASOURCE_INSTNAME];
        enumDatabases.Add(enumDB);
      }

      return enumDatabases;
    }

    /// <summary>
    /// Enumerate all accessable databases.
    /// </summary>
    /// <returns>List of enumerated databases.</returns>
    static public ArrayList InternalOperation1 ()
    {
      return EnumerateDBs ();
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator"]/EnumerateDBs/*'/>
    static internal ArrayList EnumerateDBs ()
    {
      // Asks the shared enumerator for every reachable database with no timeout. Exceptions are
      // rethrown unchanged.
      IfxDataSourceEnumerator dbdse = IfxDataSourceEnumerator.Instance;
      DataTable dt;
      try
      {
        dt = dbdse.GetDataSources (true, 0, false);
      } catch
      {
        throw;
      }

      return DataTableToEnumDatabaseArrayList (dt);
    }

    /// <summary>
    /// Enumerate all accessable databases on the specified instance using
    /// the specified user ID and password.
    /// </summary>
    /// <param name="instance">Instance to enumerate databases on.  Must contain a valid hostname and service.</param>
    /// <param name="szUserid">User ID on remote instance.</param>
    /// <param name="szPswd">Password for userID on remote instance</param>
    /// <returns>List of enumerated databases.</returns>
    static public ArrayList InternalOperation2 (IfxEnumInstance instance, 
						string szUserid, 
						string szPswd)
    {
      return EnumerateDBs (instance, szUserid, szPswd);
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator"]/EnumerateDBs/*'/>
    static internal ArrayList EnumerateDBs (IfxEnumInstance instance,
                                            string szUserid, 
                                            string szPswd)
    {
      IfxDataSourceEnumerator dbdse = IfxDataSourceEnumerator.Instance;
      DataTable dt;
      try
      {
	// A null or empty host means a local enumeration, and the user ID and password are then not
	// used. Otherwise the remote host and service are queried with the given credentials.
	if (null == instance.szHost || String.Empty == instance.szHost)
	  dt = dbdse.GetLocalDataSources(null, false);
	else
	{
	  // Call the remote API on the instance specified
	  dt = dbdse.GetDataSources (instance.szHost, 
				     instance.szService, 
				     szUserid, 
				     szPswd, 
				     true, 
				     false);
	}
      } catch 
      {
        throw;
      }
      

      return DataTableToEnumDatabaseArrayList (dt);
    }

    /// <summary>
    /// Enumerate all accessable instances specifying a timeout period.
    /// <remarks>
    /// This only applies to remote enumerations.  If you are enumerating databases on your local
    /// system you will always get every instance in your path.  For remote clients, the server instances
    /// specified in the DB2.NET control panel are always enumerated, even if they are not started, 
    /// and may take signicant time to timeout when they are not running.  Therefore, an appropriate 
    /// timeout value should be specified here based on your network and remote server performance.
    /// </remarks>
    /// </summary>
    /// <param name="timeout">Overall enumeration timeout period in seconds</param>
    /// <returns>List of enumerated instances.</returns>
    static public ArrayList InternalOperation3 (int timeout)
    {
      return EnumerateInstances (timeout);
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator"]/EnumerateInstances/*'/>
    static internal ArrayList EnumerateInstances(int timeout)
    {
      IfxDataSourceEnumerator dbdse = IfxDataSourceEnumerator.Instance;
      DataTable dt;
      try
      {
        dt = dbdse.GetDataSources(false, timeout, true);
      }
      catch
      {
        throw;
      }

      ArrayList alInstances = new ArrayList();
      // Strip instances with same hostname for remote enumerations
      //
      foreach (DataRow row in dt.Rows)
      {
        bool alreadyListed = false;
        
        // Compares against every instance already kept, so the work grows with rows times kept
        // instances. A DBNull server name becomes a null host, and such local rows are never
        // merged.
        foreach (IfxEnumInstance existingInst in alInstances)
        {
          string szHost = null;

          if (!(row[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME] is DBNull))
            szHost = (string)row[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];

          if (null != szHost && existingInst.szHost == szHost)
            alreadyListed = true;
        }

        if (!alreadyListed)
        {
          // add new instance to the arraylist
          IfxEnumInstance enumInst = new IfxEnumInstance();
          
          // The instance name is cast without a DBNull check, unlike host and service.
          enumInst.szInstanceName = (string) row [IfxDataSourceEnumerator.DATASOURCE_INSTNAME];

          if (!(row[IfxDataSourceEnumerator.DATASOURCE_SERVERNAME] is DBNull))
	     enumInst.szHost = (string) row [IfxDataSourceEnumerator.DATASOURCE_SERVERNAME];
          
	  
	  if (!(row[IfxDataSourceEnumerator.DATASOURCE_SERVICE] is DBNull))
	     enumInst.szService = (string) row[ IfxDataSourceEnumerator.DATASOURCE_SERVICE];

          alInstances.Add(enumInst);
        }
        
      }

      return alInstances;
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumInstance"]/IfxEnumInstance/*'/>
    public class IfxEnumInstance
    {
      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumInstance"]/InstanceName/*'/>
      public string InstanceName
      {
        get
        {
          return szInstanceName;
        }
      }

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumInstance"]/Server/*'/>
      public string Server
      {
        // Yields "host:service" when both are set, the bare host when only the host is set, and
        // null when there is no host. A service without a host is ignored.
        get
        {
          if (null != szHost && null != szService)
            return szHost + ":" + szService;
          else if (null != szHost)
            return szHost;
          return null;
        }
      }

      internal string szInstanceName = null;
      internal string szHost = null;
      internal string szService = null;

      internal IfxEnumInstance()
      {}

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumInstance"]/New/*'/>
      public IfxEnumInstance (String host, String service)
      {
        szHost = host;
        // The service is kept only when both host and service are given. It must parse as an
        // Int32, and it is stored in normalised form, so "09088" becomes "9088". A non-numeric
        // value throws FormatException and an out-of-range one throws OverflowException.
        if (null != host && null != service)
        {
          try 
          {
            int tmp = Int32.Parse (service);
            szService = tmp.ToString();
          } catch 
          {
            throw;
          }
        }
      }
    }

    /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumDatabase"]/IfxEnumDatabase/*'/>
    public class IfxEnumDatabase
    {
      internal string szDatabase;
      internal string szServer;
      internal string szInstanceName;
      internal string szHost;
      internal string szService;

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumDatabase"]/Database/*'/>
      public string Database
      {
	get 
	{
	  return szDatabase;
	}
      }

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumDatabase"]/Server/*'/>
      public string Server
      {
        get
        {
          return szServer;
        }
      }

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumDatabase"]/InstanceName/*'/>
      public string InstanceName
      {
        get
        {
          return szInstanceName;
        }
      }

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumDatabase"]/ServerName/*'/>
      public string ServerName
      {
        get
        {
          return szHost;
        }
      }

      /// <include file='IfxDocumentation.xml' path='docs/members[@name="IfxEnumerator+IfxEnumDatabase"]/ServiceName/*'/>
      public string ServiceName
      {
        get 
        {
          return szService;
        }
      }

      internal IfxEnumDatabase()
      {}
    }
  }
}
