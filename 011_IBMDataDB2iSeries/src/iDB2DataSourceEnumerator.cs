namespace IBM.Data.DB2.iSeries
{
	using System;
	using System.Data;
	using System.Data.Common;
		
	/// <summary>
	/// Exposes one shared enumerator through Instance; there is no public constructor, so all
	/// callers use that instance.
	/// </summary>
	public sealed class iDB2DataSourceEnumerator : DbDataSourceEnumerator
	{
		public static readonly iDB2DataSourceEnumerator Instance  = null;

		private static readonly object lockObject = new object();

		/// <summary>
		/// The runtime runs a static constructor once, before Instance is first read, so Instance
		/// is set before any caller can see it.
		/// </summary>
		static iDB2DataSourceEnumerator ()
		{           
			lock (lockObject)
			{
				if (Instance == null)
				{
					Instance = new iDB2DataSourceEnumerator ();
				}
			}
		}
		    
		/// <summary>
		/// Returns one row per configured system, with columns ServerName, InstanceName,
		/// IsClustered, Version and FactoryName. If the list handle cannot be created or sized, it
		/// returns the empty table instead of throwing. Exceptions from the native calls are
		/// rethrown after cleanup.
		/// </summary>
		public override
		DataTable
		GetDataSources()
		{
			// Trace that we're starting the call.
			if ( iDB2Trace.Tracing )
			{
				iDB2Trace.Trace( this, "Getting list of configured systems..." );
			}

            // The columns are added before any native call, so even the empty-result paths return
            // a table with the full schema.
            DataTable oDataSources = new DataTable();

            // Build a set of columns for our DataTable that match 
            // the exact columns prescribed by Microsoft's Interface spec.
            oDataSources.Columns.Add( "ServerName", typeof( String ));
            oDataSources.Columns.Add( "InstanceName", typeof( String ));
            oDataSources.Columns.Add( "IsClustered", typeof( String ));
            oDataSources.Columns.Add( "Version", typeof( String ));
            oDataSources.Columns.Add( "FactoryName", typeof( String ));

            // Stays IntPtr.Zero until CreateSysListHandle fills it. The catch block passes
            // whatever value it holds to DeleteSysListHandle.
            IntPtr hSysList = IntPtr.Zero;
            uint   retcode = 0;
            // Holds the name of the native call in progress, so the catch block can log which step
            // threw.
            string errorDetails = string.Empty;
            uint   numSystems = 0;

			try
			{
				// Create the list handle used in the rest of the processing.
                errorDetails = "CreateSysListHandle";
                // A nonzero return code skips the rest of the work and leaves the table empty. The
                // handle is deleted only on the success branch below.
                retcode = CwbCore.cwbCO_CreateSysListHandle ( ref hSysList, IntPtr.Zero );

                if ( retcode != 0 )
				{
					string unexpectedReturnCode
						= "Unexpected return code calling cwbCore.CreateSysListHandle: "
						+
						retcode
                        +
                        ".  Returning empty table.";

					if ( iDB2Trace.Tracing )
					{
						iDB2Trace.Trace ( this, unexpectedReturnCode );
					}
				}
				else
				{
                    // First get the total number of systems in the list.
                    errorDetails = "GetSysListSize";
                    retcode = CwbCore.cwbCO_GetSysListSize ( hSysList, ref numSystems );

                    if ( retcode != 0 )
                    {
						string unexpectedReturnCode
							= "Unexpected return code calling cwbCore.GetSysListSize: "
							+
							retcode
							+
							".  Returning empty table.";

						if ( iDB2Trace.Tracing )
						{
							iDB2Trace.Trace ( this, unexpectedReturnCode );
						}

                        // Since the GetSysSize failed, we don't know what
                        // system count to use to process this list, so set this
                        // to 0 to cause our datasource building loop to just skip over
                        // everything.
                        numSystems = 0;
                    }

                    // Now process through GetNextSysName from 0 to
                    // numSystems - 1 to build the DataTable.
                    errorDetails = "GetNextSysName";
                    // The buffer holds 256 characters. Its size is passed in bytes, two per UTF-16
                    // character, so the call receives 512.
                    int SYSLEN = 256;
                    uint sysnameneeded = 0;
                    // Ends after numSystems passes or earlier, when a name comes back blank.
                    for ( uint i = 0; i < numSystems; i++ )
                    {
                        // Size the buffer to the maximum possible system name
                        // that could be returned.
                        System.Text.StringBuilder sysnamebuffer = new System.Text.StringBuilder(SYSLEN);

                        retcode = CwbCore.cwbCO_GetNextSysName ( hSysList,
                                                                 sysnamebuffer,
                                                                 (uint) (SYSLEN * 2),// Double up to count for Unicode.
                                                                 ref sysnameneeded );
                        string sysname = sysnamebuffer.ToString();

                        if ( retcode != 0 )
                        {
							string unexpectedReturnCode
								= "Unexpected return code calling cwbCore.GetNextSysName: "
								+
								retcode
								+
								".  Aborting datasource list processing.";

							if ( iDB2Trace.Tracing )
							{
								iDB2Trace.Trace ( this, unexpectedReturnCode );
							}

                            // Since the GetNextSysName failed, we don't know what
                            // sysname to use to process this list, so set this
                            // to a blank string, which ends the processing below.
                            sysname = string.Empty;
                        }

                        // Replace any null characters in the sysname with blanks.
                        System.Text.StringBuilder sysnamebytes
                            = new System.Text.StringBuilder ( sysname );

						int sysnamelength = sysnamebytes.Length;

						for ( int j = 0;
							  j < sysnamelength;
							  j++ )
						{
							// The native call can leave null characters in the buffer. Trim does
							// not remove them, so they are turned into blanks first.
							if ( sysnamebytes[ j ] == 0 )
							{
								sysnamebytes[ j ] = ' ';
							}
						}

						string mySysName = sysnamebytes.ToString().Trim();

                        // Situation #1 is that we got no error, but no system
                        // name, either.  This means we hit the end of the datasource list - break!
                        if ( mySysName == String.Empty )
                        {
                            break;
                        }

                        // Fetch the version/release.
                        uint version  = 0;
                        uint release = 0;

                        errorDetails = "GetHostVersion";
                        retcode = CwbCore.cwbCO_GetHostVersion ( mySysName,
                                                                 ref version,
                                                                 ref release );

                        // A failure here only affects the Version column of this row; the listing
                        // goes on.
                        if ( retcode != 0 )
                        {
							string unexpectedReturnCode
								= "Unexpected return code calling cwbCore.GetHostVersion: "
								+
								retcode
								+
								".  Returning empty version information.";

							if ( iDB2Trace.Tracing )
							{
								iDB2Trace.Trace ( this, unexpectedReturnCode );
							}

                            // Since GetHostVersion failed, we don't know what
                            // the version/release is to use to process this list, so set this
                            // to 0/0 to cause our code to ignore.
                            version  = 0;
                            release = 0;
                        }

						string versionRelease = MPResourceManager.Unknown;
						// The version string is built only when both parts are nonzero, for
						// example version 7 and release 4 give "V7R4M0". If either part is zero,
						// the column shows the Unknown resource text.
						if (version != 0 && release != 0)
						{
							versionRelease = "V"
								+ version.ToString()
								+ "R"
								+ release.ToString()
								+ "M0";
						}

                        // The values must follow the column order added above. InstanceName is
                        // always empty and IsClustered is always the No resource text.
                        oDataSources.Rows.Add ( mySysName,                  // ServerName
                                                String.Empty,               // InstanceName
                                                MPResourceManager.No,         // IsClustered (iDB2 never supports this)
                                                versionRelease,             // Version
                                                typeof( iDB2Factory ).ToString()// FactoryName
                                                );
                }

                    errorDetails = "DeleteSysListHandle";
                    CwbCore.cwbCO_DeleteSysListHandle ( hSysList );
                }
            }
			catch
			{
				// errorDetails names the last step started, so the log shows which call threw.
				string error = "Exception calling CwbCore." + errorDetails;
				if ( iDB2Trace.Logging )
				{
					iDB2Trace.Log( this, error );
				}
                // Clean up, and re-throw the exception.
                try
                {
                    // If this delete throws, its exception propagates and replaces the original
                    // one. Otherwise the original exception is rethrown below with its stack
                    // intact.
                    CwbCore.cwbCO_DeleteSysListHandle ( hSysList );
                }
                catch
                {
                    throw;
                }
                throw;
			}

            return oDataSources;
		}
		
	}
}
