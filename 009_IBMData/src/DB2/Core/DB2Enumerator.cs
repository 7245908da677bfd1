using System;
using System.Data;
using System.Runtime.CompilerServices;
using System.Collections.Generic;

#pragma warning disable 618

namespace IBM.Data.DB2
{
  /// <summary>
  /// Searches for DB2 instances that are running on the current machine or in the network (if directory services are available). Provides support for the "Provider Enumerator" functionality.
  /// </summary>
  public sealed class DB2Enumerator
  {
    /// <summary>
    /// Converts enumerator rows into database entries, one per row, in row order. An empty table
    /// yields an empty list. The alias and instance-name columns are cast straight to string, so a
    /// DBNull in either of them throws InvalidCastException.
    /// </summary>
    internal static List<DB2EnumDatabase> DataTableToEnumDatabaseArrayList(DataTable dt)
    {
      List<DB2EnumDatabase> DatabaseList = new List<DB2EnumDatabase>();

      foreach (DataRow dr in dt.Rows)
      {
        DB2EnumDatabase db = new DB2EnumDatabase();
        db.szDatabase = (string)dr[DB2DataSourceEnumerator.DATASOURCE_DBALIAS];

        // Host and port are only filled when a server name is present. Without one, Server,
        // ServerName and ServiceName all stay null.
        if (!(dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME] is System.DBNull))
        {
          db.szServer = (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME];
          // With both columns present, Server becomes "host:service", for example "dbhost" and
          // "50000" give "dbhost:50000". If the service is DBNull, Server holds the bare host and
          // ServiceName stays null.
          if (!(dr[DB2DataSourceEnumerator.DATASOURCE_SERVICE] is System.DBNull))
          {
            db.szServer = db.szServer + ":" + (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVICE];
			      db.szService = (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVICE];
          }
          db.szHost = (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME];
        }

        db.szInstanceName = (string)dr[DB2DataSourceEnumerator.DATASOURCE_INSTNAME];
        
        DatabaseList.Add(db);
      }

      return DatabaseList;
    }

    /// <summary>
    /// Searches all local databases
    /// </summary>
    public static List<DB2Enumerator.DB2EnumDatabase> InternalOperation1()
    {
      return EnumerateDBs();
    }

    /// <summary>
    /// Searches all local databases
    /// </summary>
    internal static List<DB2Enumerator.DB2EnumDatabase> EnumerateDBs()
    {
      // The enumerator is taken from its shared Instance, so every search here goes through the
      // same object.
      DB2DataSourceEnumerator l_Enumerator = DB2DataSourceEnumerator.Instance;

      DataTable l_DataSources;

      // The catch only rethrows, so any failure from the enumerator reaches the caller unchanged.
      try
      {
        l_DataSources = l_Enumerator.GetDataSources(true, 0, false);
      }
      catch
      {
        throw;
      }

      return DataTableToEnumDatabaseArrayList(l_DataSources);
    }

    /// <summary>
    /// Searches all databases in a particular DB2 instance
    /// </summary>
    public static List<DB2Enumerator.DB2EnumDatabase> InternalOperation2(DB2Enumerator.DB2EnumInstance instance, string szUserid, string szPswd)
    {
      return EnumerateDBs(instance, szUserid, szPswd);
    }

    /// <summary>
    /// Searches all databases in a particular DB2 instance
    /// </summary>
    internal static List<DB2Enumerator.DB2EnumDatabase> EnumerateDBs(DB2Enumerator.DB2EnumInstance instance, string szUserid, string szPswd)
    {
      DB2DataSourceEnumerator l_Enumerator = DB2DataSourceEnumerator.Instance;

      DataTable l_DataSources;

      try
      {
        // A null or empty host means the instance is local. The local lookup gets no credentials,
        // so the user id and password are ignored on that path.
        if ((instance.szHost == null) || (instance.szHost.Length == 0))
        {
          l_DataSources = l_Enumerator.GetLocalDataSources(null, false);
        }
        else
        {
          // Remote lookups pass the instance's host and service together with the caller's
          // credentials.
          l_DataSources = l_Enumerator.GetDataSources(instance.szHost, instance.szService, szUserid, szPswd, true, false);
        }
      }
      catch
      {
        throw;
      }

      return DataTableToEnumDatabaseArrayList(l_DataSources);
    }

    /// <summary>
    /// Searches for DB2 instances in the network.
    /// </summary>
    public static List<DB2Enumerator.DB2EnumInstance> InternalOperation3(int timeout)
    {
      return EnumerateInstances(timeout);
    }

    /// <summary>
    /// Searches for DB2 instances in the network.
    /// </summary>
    internal static List<DB2Enumerator.DB2EnumInstance> EnumerateInstances(int timeout)
    {
      DB2DataSourceEnumerator l_Enumerator = DB2DataSourceEnumerator.Instance;

      DataTable l_DataSources;

      try
      {
        // The arguments differ from the local database search, which passes (true, 0, false). Here
        // the caller's timeout is passed, and the flags are reversed.
        l_DataSources = l_Enumerator.GetDataSources(false, timeout, true);
      }
      catch
      {
        throw;
      }

      List<DB2EnumInstance> InstanceList = new List<DB2EnumInstance>();

      // Keeps only the first row seen for each server name. Later rows with the same host are
      // dropped, so their instance name and service are lost. Rows whose server name is DBNull
      // compare as null, so only one host-less entry is kept.
      foreach (DataRow dr in l_DataSources.Rows)
      {
        bool bFoundItem = false;
        // The inner loop does not stop at the first match. It scans the whole list for every row,
        // which costs O(rows × instances).
        foreach (DB2EnumInstance t_instance in InstanceList)
        {
          string t_szHost = (dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME] is System.DBNull) ? null : (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME];
          if (t_instance.szHost == t_szHost)
          {
            bFoundItem = true;
          }
        }
        if (!bFoundItem)
        {
          DB2EnumInstance instance = new DB2EnumInstance();
          instance.szInstanceName = (string)dr[DB2DataSourceEnumerator.DATASOURCE_INSTNAME];
          if (!(dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME] is System.DBNull))
          {
            instance.szHost = (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVERNAME];
          }
          if (!(dr[DB2DataSourceEnumerator.DATASOURCE_SERVICE] is System.DBNull))
          {
            instance.szService = (string)dr[DB2DataSourceEnumerator.DATASOURCE_SERVICE];
          }
          InstanceList.Add(instance);
        }
      }

      return InstanceList;
    }

    /// <summary>
    /// Holds information about discovered DB2 instances
    /// </summary>
    public class DB2EnumInstance
    {
      internal string szInstanceName = null;
      internal string szHost = null;
      internal string szService = null;

      /// <summary>
      /// Returns the instance name
      /// </summary>
      public string InstanceName {
        get {
          return szInstanceName;
        }
      }

      /// <summary>
      /// Returns the "hostname:portnumber" for the instance
      /// </summary>
      public string Server {
        get {
          // Returns "host:service" when both are set, the host alone when there is no service, and
          // null when there is no host, even if a service is set.
          if (szHost != null)
          {
            if (szService != null)
            {
              return szHost + ":" + szService;
            }
            else
            {
              return szHost;
            }
          }
          else
          {
            return null;
          }
        }
      }

      internal DB2EnumInstance()
      {
      }

      /// <summary>
      /// Creates an instance with a specific hostname and port number
      /// Both values are optional and could be null if not available.
      /// </summary>
      /// <param name="host">The hostname on which the instance is available</param>
      /// <param name="service">The port number on which the instance is available</param>
      public DB2EnumInstance(string host, string service)
      {
        szHost = host;
        // A service given without a host is discarded. This keeps Server from ever showing a port
        // with no host.
        if ((host != null) && (service != null))
        {
          try
          {
            // The service must be a decimal integer. Int32.Parse throws FormatException or
            // OverflowException otherwise, and the exception passes through. Round-tripping
            // normalises the text, for example " 050000" becomes "50000".
            int port = Int32.Parse(service);
            szService = port.ToString();
          }
          catch
          {
            throw;
          }
        }
      }
    }

    /// <summary>
    /// Holds information about discovered DB2 databases
    /// </summary>
    public class DB2EnumDatabase
    {
      internal string szDatabase = null;
      /// <summary>
      /// Holds the combined "host:service" text built when the row is converted. It is not derived
      /// on read, unlike DB2EnumInstance.Server.
      /// </summary>
      internal string szServer = null;
      internal string szInstanceName = null;
      internal string szHost = null;
      internal string szService = null;

      /// <summary>
      /// Returns the database name
      /// </summary>
      public string Database {
        get {
          return szDatabase;
        }
      }

      /// <summary>
      /// Returns the "hostname:portnumber" for the database
      /// </summary>
      public string Server {
        get {
          return szServer;
        }
      }

      /// <summary>
      /// Returns the instance name for the database
      /// </summary>
      public string InstanceName {
        get {
          return szInstanceName;
        }
      }

      /// <summary>
      /// Returns the hostname for the database
      /// </summary>
      public string ServerName {
        get {
          return szHost;
        }
      }

      /// <summary>
      /// Returns the port number for the database
      /// </summary>
      public string ServiceName {
        get {
          return szService;
        }
      }

      internal DB2EnumDatabase()
      {
      }
    }
  }
}
