/*
 * Builds the DataTable that GetDataSources returns from the local database and node catalogs.
 * GetDataSources calls GetLocalDbCatalogIntoManagedCode, which calls the native
 * SQLEnumerateLocalCatalogADONET and parses the fixed-width records it returns into two
 * Hashtables, plus default instance and service names. Database records are keyed by alias and
 * node records by normalized node name. GetDataSources then emits one row per database record,
 * taking server, service and instance from the matching node record, or from the host name and the
 * defaults when the database names no node. These tables and default fields live on the shared
 * Instance, and both tables are rebuilt on each call.
 */
using System;
using System.Net;
using System.Data;
using System.Data.Common;
using System.Text;
using System.Collections;
using System.Runtime.InteropServices;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Enumerates all Ifx data providers
    /// </summary>
    public sealed class IfxDataSourceEnumerator : DbDataSourceEnumerator
    {
        public static readonly string DATASOURCE_TABLENAME = "IfxDataSources";
        public static readonly string DATASOURCE_DBALIAS = "DatabaseAlias";
        public static readonly string DATASOURCE_DBNAME = "DatabaseName";
        public static readonly string DATASOURCE_SERVERNAME = "ServerName";
        public static readonly string DATASOURCE_SERVICE = "ServiceName";
        public static readonly string DATASOURCE_INSTNAME = "InstanceName";
        public static readonly string DATASOURCE_DBLOCATION = "DatabaseLocation";
        /// <summary>
        /// The only instance, since the constructor is private.
        /// </summary>
        public static IfxDataSourceEnumerator Instance = new IfxDataSourceEnumerator();

        private const uint PD_GET_DATA_SOURCES = 446890618u;
        private const uint PD_GET_DATA_SOURCES_PROBE = 446825082u;

        /// <summary>
        /// Created on the first GetDataSources call and kept afterwards; it is not read elsewhere
        /// in this class.
        /// </summary>
        private IfxConnPool _connPool = null;
        internal  string _DefaultInstName = null;
        internal  string _DefaultInstSvcename = null;
        /// <summary>
        /// Maps the trimmed database alias to its IfxDbRecord; a new table replaces it on each
        /// catalog read.
        /// </summary>
        internal  Hashtable _DbRecordHash;
        /// <summary>
        /// Maps the node name, trimmed and upper-cased by NormalizeNodeName, to its IfxNodeRecord;
        /// database records look up their node by the same normalized form.
        /// </summary>
        internal Hashtable _NodeRecordHash;
        /// <summary>
        /// One database catalog entry; _nodename is empty when the database names no node, and
        /// _location is either "LOCAL" or "REMOTE".
        /// </summary>
        internal class IfxDbRecord
        {
            internal string _alias;
            internal string _dbname;
            internal string _nodename;
            internal string _location;
        }
        
        /// <summary>
        /// One node catalog entry, giving the host, service and remote instance for every database
        /// that names this node.
        /// </summary>
        internal class IfxNodeRecord
        {
            internal string _nodename;
            internal string _hostname;
            internal string _service_name;
            internal string _remote_instname;
        }

        
        /// <summary>
        /// ctor
        /// </summary>
        private IfxDataSourceEnumerator()
        {
        }

        /// <summary>
        /// Returns the databases of the local catalog. Databases on the network are not
        /// discovered.
        /// </summary>
        public override DataTable GetDataSources()
        {
            if (_connPool == null)
                _connPool = new IfxConnPool();

			bool PDTraceOn = IfxTrace.IsTraceOn();
            ulong PDTransactionId = 0;
            if (PDTraceOn)
                IfxTrace.PDEntry(PD_GET_DATA_SOURCES);
            //Declare the dataTable
            DataTable dataTable = new DataTable(DATASOURCE_TABLENAME);
            try
            {
                DataColumnCollection columns = dataTable.Columns;
                columns.Add(new DataColumn(DATASOURCE_DBALIAS, typeof(string)));
                columns.Add(new DataColumn(DATASOURCE_DBNAME, typeof(string)));
                columns.Add(new DataColumn(DATASOURCE_SERVERNAME, typeof(string)));
                columns.Add(new DataColumn(DATASOURCE_SERVICE, typeof(string)));
                columns.Add(new DataColumn(DATASOURCE_INSTNAME, typeof(string)));
                columns.Add(new DataColumn(DATASOURCE_DBLOCATION, typeof(string)));
                // When the provider is not set up for enumeration, the table comes back with its
                // six columns and no rows, and the native catalog is never read.
                if ((IfxConnPool._eProviderFunction &
                     IfxConnPool.IFX_PROV_FUNC.ENUMERATION) == 0)

                {
                    if (PDTraceOn)
                        IfxTrace.PDData1(PD_GET_DATA_SOURCES_PROBE, 6u, 5u, 0, "PROBE ONLY");
                    return dataTable;
                }
                //This function invokes the native Ifx API, that enumerates the databases in Ifx catalog
                DataRow row = null;
                // Fills _DbRecordHash, _NodeRecordHash and the default instance fields that the
                // loop below reads.
                this.GetLocalDbCatalogIntoManagedCode();
                string shortName = String.Empty;
                // A host name failure is traced and swallowed; shortName then stays empty, and
                // local databases get an empty server name.
                try
                {
                    shortName = Dns.GetHostName();
                }
                catch (Exception e)
                {
                    String tst = e.ToString();
                    if (PDTraceOn)
                        IfxTrace.PDData1(PD_GET_DATA_SOURCES_PROBE, 50u, 5u, 0, tst);
                }

                // Hashtable enumeration order is unspecified, so the rows have no defined order.
                IDictionaryEnumerator dictEnum = this._DbRecordHash.GetEnumerator();
                while (dictEnum.MoveNext())
                {
                    IfxDbRecord ifxDbRecord = (IfxDbRecord)dictEnum.Value;
                    string alias = ifxDbRecord._alias;
                    string dbname = ifxDbRecord._dbname;
                    string nodename = ifxDbRecord._nodename;
                    string location = ifxDbRecord._location;
                    row = dataTable.NewRow();
                    row[DATASOURCE_DBNAME] = dbname;
                    row[DATASOURCE_DBALIAS] = alias;
                    row[DATASOURCE_DBLOCATION] = location;

                    // nodename was normalized the same way as the node table keys, so this lookup
                    // matches despite differences in case or padding in the catalog.
                    if (this._NodeRecordHash.ContainsKey(nodename))
                    {
                        IfxNodeRecord nodeRecord = (IfxNodeRecord)this._NodeRecordHash[nodename];
                        row[DATASOURCE_SERVERNAME] = nodeRecord._hostname;
                        row[DATASOURCE_SERVICE] = nodeRecord._service_name;
                        row[DATASOURCE_INSTNAME] = nodeRecord._remote_instname; 
                    }
                    else if (nodename == null || nodename.Length == 0)
                    {
                        //If the node is not present - it indicates a local database
                        //Default to the local machine name and database manager instance names
                        row[DATASOURCE_SERVERNAME] = shortName;
                        row[DATASOURCE_SERVICE] = this._DefaultInstSvcename; 
                        row[DATASOURCE_INSTNAME] = this._DefaultInstName;                         
                    }
                    else
                    {
                        // A database whose node entry is missing is still added, with its server,
                        // service and instance columns left unset.
                        String errmsg = "Unable to find node entry for nodename: " + nodename;
                        if (PDTraceOn)
                                IfxTrace.PDData1(PD_GET_DATA_SOURCES_PROBE, 150u, 5u, 0, errmsg);
                    }
                    // Accepting each row and then the whole table leaves the result with no
                    // pending changes.
                    dataTable.Rows.Add(row);
                    row.AcceptChanges();
                } //while

                dataTable.AcceptChanges();

                
            }
            catch (Exception ex)
            {
                if (PDTraceOn)
                    IfxTrace.PDData1(PD_GET_DATA_SOURCES, 911u, 5u, 0, ex.ToString());
                throw ex;
            }
            finally
            {
                if (PDTraceOn)
                    IfxTrace.PDExit(PD_GET_DATA_SOURCES, 0, PDTransactionId);
            }
            return dataTable;
        }
        
        #region Native Interface

#pragma warning disable 618
        /// <summary>
        /// Copies the native catalog into the managed tables. The database buffer holds
        /// numDbsEntries packed 25-byte records (8-byte alias, 8-byte name, 8-byte node, 1 type
        /// byte), so the third record starts at offset 50. The node buffer holds numNodeEntries
        /// packed 285-byte records (8-byte node, 255-byte host, 14-byte service, 8-byte remote
        /// instance). p is the running byte offset into whichever buffer is being read.
        /// </summary>
        private unsafe void GetLocalDbCatalogIntoManagedCode()
        {
            Ifx32.RETCODE retcode;
            IntPtr* pNodeDirBuffer = null;
            IntPtr* pDbDirBuffer = null;
            IntPtr* pDbmCfg = null;
            int numDbsEntries;
            int numNodeEntries;
            int p = 0;

            try
            {
                retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLEnumerateLocalCatalogADONET(
                    out pDbDirBuffer, out numDbsEntries,
                    out pNodeDirBuffer, out numNodeEntries, out pDbmCfg);


                // The configuration block may be absent; the default instance and service names
                // then keep whatever values they held before.
                if ((IntPtr)pDbmCfg != IntPtr.Zero)
                {
                    p = 0;
                    // The instance name takes 8 bytes and the byte after it is skipped, so the
                    // service name starts at offset 9 and spans 14 bytes.
                    this._DefaultInstName = Marshal.PtrToStringAnsi((IntPtr)pDbmCfg, 8);

                    p += 8+1;
                    this._DefaultInstSvcename = Marshal.PtrToStringAnsi((IntPtr)((byte*)pDbmCfg + p), 14);
                    // PtrToStringAnsi with a length reads exactly that many bytes, so StripPadding
                    // cuts each value at its first NUL or space.
                    if (this._DefaultInstName != null)
                        this._DefaultInstName = StripPadding(this._DefaultInstName);
                    if (this._DefaultInstSvcename != null)
                        this._DefaultInstSvcename = StripPadding(this._DefaultInstSvcename);
                }
                this._DbRecordHash = new Hashtable();
                p = 0;
                // Each pass reads one record and decrements the count; a null buffer yields no
                // records even when the count is positive.
                while (numDbsEntries > 0 && (IntPtr)pDbDirBuffer != IntPtr.Zero)
                {
                    string alias = Marshal.PtrToStringAnsi((IntPtr)((byte*)pDbDirBuffer + p), 8);
                    p += 8;
                    string dbname = Marshal.PtrToStringAnsi((IntPtr)((byte*)pDbDirBuffer + p), 8);
                    p += 8;
                    string nodename = Marshal.PtrToStringAnsi((IntPtr)((byte*)pDbDirBuffer + p), 8);
                    p += 8;	
                    byte type = Marshal.ReadByte((IntPtr)((byte*)pDbDirBuffer + p));
                    p += 1; // The catalog type
                    numDbsEntries--;
					
                    IfxDbRecord ifxDbRecord = new IfxDbRecord();
                    ifxDbRecord._alias = alias.Trim();
                    ifxDbRecord._dbname = dbname.Trim();                    
                    ifxDbRecord._nodename = this.NormalizeNodeName(nodename);
                    // Type bytes 48 and 50 mark the database LOCAL; 52 and every other value mark
                    // it REMOTE.
                    switch (type)
                    {
                        case 48:
                        case 50:
                            ifxDbRecord._location = "LOCAL";
                            break;

                        case 52:
                        default:
                            ifxDbRecord._location = "REMOTE";
                            break;
                    }
                    // Hashtable.Add throws on an alias that is already present, which ends the
                    // read through the catch below.
                    this._DbRecordHash.Add(ifxDbRecord._alias, ifxDbRecord);

                } //while numDbsEntries > 0
					
                 //Process the NODE catalog
                 //This information needs to be used to qualify the databases	
                this._NodeRecordHash = new Hashtable();
                // The offset restarts at zero because node records live in their own buffer.
                p = 0;
                while (numNodeEntries > 0 && (IntPtr)pNodeDirBuffer != IntPtr.Zero)
                {
                    string node = Marshal.PtrToStringAnsi((IntPtr)((byte*)pNodeDirBuffer + p), 8);
                    p += 8;
					
                    string hostname = Marshal.PtrToStringAnsi((IntPtr)((byte*)pNodeDirBuffer + p), 255);
                    p += 255;

                    string service_name = Marshal.PtrToStringAnsi((IntPtr)((byte*)pNodeDirBuffer + p), 14);
                    p += 14;

                    string remote_instname = Marshal.PtrToStringAnsi((IntPtr)((byte*)pNodeDirBuffer + p), 8);
                    p += 8;

                    numNodeEntries--;

                    IfxNodeRecord nodeRecord = new IfxNodeRecord();
                    nodeRecord._nodename = NormalizeNodeName(node);
                    nodeRecord._hostname = hostname.Trim();
                    nodeRecord._service_name = service_name.Trim();
                    nodeRecord._remote_instname = remote_instname.Trim();

                    // As with aliases, a repeated normalized node name makes Add throw.
                    this._NodeRecordHash.Add(nodeRecord._nodename, nodeRecord);					

                }//while node entries > 0
            }
            catch (Exception ex)
            {
                // Any failure here, including one partway through parsing, goes to
                // HandleUnknownErrors under this operation name.
                IfxConnPool.HandleUnknownErrors("EnumerateLocalDatabaseCatalog", ex, true);
            }
            finally
            {		
                // Runs in every case, so the native buffers are handed back even when enumeration
                // or parsing fails; any of the three pointers may still be null at this point.
                UnsafeNativeMethods.Ifx32.SQLEnumerateCleanupADONET(pDbDirBuffer, pNodeDirBuffer, pDbmCfg);
            }
        }
#pragma warning restore 618
        /// <summary>
        /// Keeps only the characters before the first NUL or space, so "Ifx  x" becomes "Ifx", and
        /// a value that starts with padding becomes empty.
        /// </summary>
        private  string  StripPadding(String  str)
        {
            // Characters are copied until the first padding character, so an empty input yields an
            // empty string.
            char[] charArray = str.ToCharArray();
            StringBuilder newstr = new StringBuilder();

            for (int i =0; i <charArray.Length; i ++)
            {
                char ch = charArray[i];
                if (ch != '\0' && ch != ' ')
                {
                    newstr.Append(ch);
                    continue;
                }
                break;
            }
            return newstr.ToString();
        }
        /// <summary>
        /// Trims and upper-cases node names so database records and node records, which come from
        /// separate buffers, compare equal; null becomes empty, which GetDataSources treats as a
        /// local database.
        /// </summary>
        private string NormalizeNodeName(string nodename)
        {
            if (nodename == null)
                return String.Empty;
            nodename = nodename.Trim();
            nodename = nodename.ToUpper();
            return nodename;
        }
        #endregion
    }
}
