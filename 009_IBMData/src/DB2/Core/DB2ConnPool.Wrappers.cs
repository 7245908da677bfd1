using System;
using System.Data;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;
using System.Threading;





namespace IBM.Data.DB2
{
  public sealed partial class DB2ConnPool
  {
    /// <summary>
    /// This wrapper class holds all of the data for a logical connection pool.
    /// </summary>
    internal sealed class DB2ConnPoolWrapper
    {
      /// <summary>
      /// Constructor for a Connection Pool Wrapper.
      /// </summary>
      internal DB2ConnPoolWrapper(string szConnectionString, DB2ConnPool.DB2ConnPoolWrapper pNextPool)
      {
        pdFncEntry(126);

        // Create the mutex.
        _mPool = new Mutex();
        // The weak reference observes the same mutex; the finalizer clears both.
        _wrPool = new WeakReference(_mPool);

        _szConnectionString = szConnectionString;
        _userIdFromOs = null;
        _iPoolConns = 0;
        _iFreeConns = 0;
        _bXA = false;
        _bconStrHasUID = false;
        _bTrusted = false;
        _kwSessionTimeZone = string.Empty;
        // -1 marks the explain setting as unset.
        _kwDB2Explain = -1;
        _iMinPoolSize = 0;
        _iMaxPoolSize = 0;
        _pFirstConn = null;
        _pLastConn = null;
        _pNextPool = pNextPool;
        _szServerType = null;
        _eServerType = DB2ServerTypes.DB2_UNKNOWN;
        _kwCurrentSQLID = string.Empty;
        pdFncExit(126);
      }

      /// <summary>
      /// Destructor for a Connection Pool Wrapper.
      /// </summary>
      ~DB2ConnPoolWrapper()
      {
        // Finalizer: connections still in the list lose their back reference to this pool, so
        // nothing reaches the pool through them afterwards.
        pdFncEntry(127);

        //
        // Clear out the free connection list which is referenced outside of the DB2ConnPool
        // class.
        //

        for (DB2ConnPool.DB2ConnWrapper pConn = _pFirstConn;
             pConn != null; 
             pConn = pConn._pNextConn)
        {
          pdFncData1(127, 15, PD_TYPE_PTR, 0, pConn._hDbc);

          pConn._pPool = null;
        }

        // Clear the mutex to be released on destruction of object.
        _mPool = null;
        _wrPool = null;

        pdFncExit(127);
      }

      /// <summary>
      /// This function is used for moving a connection wrapper to the end of the list
      /// of connections within the pool.  It also updates the necessary DB2ConnPoolWrapper 
      /// information.
      /// </summary>
      internal void UpdatePool(DB2ConnPool.DB2ConnWrapper pConn)
      {
        // Takes a free connection into use and moves it to the list tail, which keeps free
        // wrappers at the head. The caller is expected to hold the pool lock.
        pdFncEntry(1356);

        // Update the DB2ConnPoolWrapper stored data.
        _iFreeConns--;

        // A connection that is already last needs no relinking; only the counters change.
        if (pConn._pNextConn != null)
        {
          pdFncData3(1356, 104, PD_TYPE_PTR, 0, pConn._hDbc, PD_TYPE_PTR, 0, _pFirstConn._hDbc, PD_TYPE_PTR, 0, _pLastConn._hDbc);

          if (pConn == _pFirstConn)
          {
            _pFirstConn = pConn._pNextConn;
            // If pConn is first and has a successor, the successor becomes the new head.
            _pFirstConn._pPrevConn = null;
          }
          else
          {
            pConn._pPrevConn._pNextConn = pConn._pNextConn;
            pConn._pNextConn._pPrevConn = pConn._pPrevConn;
          }

          // The tail is never null here, because pConn has a successor.
          _pLastConn._pNextConn = pConn;
          pConn._pPrevConn = _pLastConn;
          pConn._pNextConn = null;
          _pLastConn = pConn;
        }

        if (_bPerfCounters)
        {
          System.Threading.Interlocked.Decrement(ref _iPooledConnections);
        }
        pdFncExit(1356);
      }

      /// <summary>
      /// Scans only the first _iFreeConns wrappers, which are the free ones at the head. ppConn is
      /// left unchanged when nothing matches.
      /// </summary>
      internal void FindConnWrapperWithSameXID(System.Guid xID, DB2ConnPool.DB2ConnWrapper pConnIn, ref DB2ConnPool.DB2ConnWrapper ppConn)
      {
        pdFncEntry(1354);

        DB2ConnPool.DB2ConnWrapper pConn = null;

        if (!_bPoolingNoXA)
        {
          pdTraceCodePath(1);

          pConn = _pFirstConn;

          // The loop assumes at least _iFreeConns linked wrappers exist. Otherwise pConn becomes
          // null and the next call throws.
          for (int i = 0; i < _iFreeConns; i++)
          {
            // Runs first so that a transaction the server has completed clears _xID before the
            // comparison.
            pConn.CheckXACallbackFlag();

            // A reused XA connection must also carry the same trusted-context end user and
            // password.
            if (pConn._xID == xID && 
                pConnIn._szTCEndUserUID == pConn._szTCEndUserUID &&
                pConnIn._szTCEndUserPwd == pConn._szTCEndUserPwd)
            {
              pdTraceCodePath(2);

              ppConn = pConn;
              break;
            }

            pConn = pConn._pNextConn;
          } // end for a fixed number of iterations.
        } // end if xa functions allowed

        pdFncExit(1354);
      } // end FindConnWrapperWithSameXID

      internal void LockPool()
      {
        pdFncEntry(241);

        // Tracing is skipped during finalization, when the connection string may no longer be
        // usable.
        if (!_bFinalizer)
          pdFncData1(241, 10, PD_TYPE_STRING, 0, DB2Connection.RemoveConnectionStringPassword(_szConnectionString, true));

        // Blocks with no timeout. Every call must be paired with UnlockPool on the same thread,
        // since a Mutex is owned by a thread.
        _mPool.WaitOne();

        pdFncExit(241);
      }
      internal bool LockPool(TimeSpan WaitTime)
      {
        bool ResultBool = false;

        pdFncEntry1(241, PD_TYPE_STRING, 0, WaitTime);

        pdFncData1(241, 10, PD_TYPE_STRING, 0, DB2Connection.RemoveConnectionStringPassword(_szConnectionString, true));

        try
        {
          // Returns false on timeout; an abandoned mutex is acquired and gives true, while other
          // exceptions from the wait are swallowed and give false.
          if (_mPool.WaitOne(WaitTime, false))
          {
            ResultBool = true;
          }
        }
        catch (AbandonedMutexException)
        {
          ResultBool = true;
        }
        catch
        { }

        pdFncExit1(241, 0, PD_TYPE_BOOL, 0, ResultBool);

        return ResultBool;
      }

      internal void UnlockPool()
      {
        pdFncEntry(242);

        if (!_bFinalizer)
          pdFncData1(242, 10, PD_TYPE_STRING, 0, DB2Connection.RemoveConnectionStringPassword(_szConnectionString, true));

        // ReleaseMutex throws if the calling thread does not own the mutex.
        _mPool.ReleaseMutex();

        pdFncExit(242);
      }

    internal string ServerType
    {
      get { return _szServerType; }
      // The setter always recomputes the platform enum, so the string and the enum stay in step.
      set 
      { 
          _szServerType = value;
          SetEServerType();
      }
    }

    internal DB2ServerTypes eServerType
    {
      get { return _eServerType; }
    }
    
    internal void SetEServerType()
    {
        // Exact, case-sensitive DBMS name matches; any unmatched name falls through to the
        // Linux/Unix/Windows type.
        if (_szServerType == "DB2") // mainframe
        {
            _eServerType = DB2ServerTypes.DB2_390;
        }
        else if (_szServerType == "AS") // iSeries
        {
            _eServerType = DB2ServerTypes.DB2_400;
        }
        else if (_szServerType == "SQLDS/VM") // Old mainframe
        {
            _eServerType = DB2ServerTypes.DB2_VM;
        }
        else if (_szServerType == "SQLDS/VSE") // VSE
        {
            _eServerType = DB2ServerTypes.DB2_VSE;
        }
        else if(_szServerType.StartsWith("IDS"))
        {
            _eServerType = DB2ServerTypes.DB2_IDS;
        }         
        else  // must be DB2 Server for Linux, Unix and Windows
        {
            _eServerType = DB2ServerTypes.DB2_UW;
        }
    } // end SetEServerType

    /// <summary>
    /// Checks if the pool wrapper should use USRLIBL cache.
    /// </summary>
    /// <returns>True if pool wrapper uses the USRLIBL cache</returns>
      internal bool CacheUSRLIBLValue
      {
        get
        {
          pdFncEntry(1787);
          pdFncExit1(1787, 0, PD_TYPE_BOOL, 0, this._cacheUsrlibl);

          return this._cacheUsrlibl;
        }
        set
        {
          pdFncEntry1(1788, PD_TYPE_BOOL, 0, value);
          this._cacheUsrlibl = value;
          // Disabling the cache discards the stored value, so re-enabling it starts from empty.
          if (!this._cacheUsrlibl)
          {
            this._usrliblValue = string.Empty;
          }
          pdFncExit(1788);
        }
      }

    /// <summary>
    /// Contains the USRLIBL cache value.
    /// </summary>
    internal string USRLIBLCache
    {
      get
      {
          pdFncEntry(1789);
          pdFncExit1(1789, 0, PD_TYPE_STRING, 0, this._usrliblValue);
          return this._usrliblValue;
      }
      set
      {
          pdFncEntry1(1790, PD_TYPE_STRING, 0, value);
          this._usrliblValue = value;
          pdFncExit(1790);
      }
    }
    internal string _szConnectionString;
    internal string _userIdFromOs;
    internal int _iPoolConns;
    internal int _iFreeConns;
    internal int _iMaxPoolSize;
    internal int _iMinPoolSize;
    internal bool _bXA;
    internal bool _bconStrHasUID;
    internal bool _bTrusted;
    internal string _kwSessionTimeZone;
    internal int _kwDB2Explain;
    internal string _kwCurrentSQLID;

    internal Mutex _mPool;
    internal WeakReference _wrPool;

    internal DB2ConnPool.DB2ConnWrapper _pFirstConn;
    internal DB2ConnPool.DB2ConnWrapper _pLastConn;
    internal DB2ConnPool.DB2ConnPoolWrapper _pNextPool;

    internal System.Data.IsolationLevel _default_isolevel = System.Data.IsolationLevel.Unspecified;
    /// <summary>
    /// Whether the USRLIBL cache is used; enabled by default.
    /// </summary>
    internal bool _cacheUsrlibl = true;
    /// <summary>
    /// Keeps the USRLIBL value for a specific pool wrapper.
    /// </summary>
    internal string _usrliblValue = string.Empty;


    internal Thread _populatorThread;

    /// <summary>
    /// PrdID. Cached upon first use.
    /// </summary>
    internal string _szPrdID;

    // Add the server type.
    internal string _szServerType;
    internal DB2ServerTypes _eServerType;

  } // end class DB2ConnPoolWrapper 


    /// <summary>
    /// This wrapper class holds all of the data for a logical connection.
    /// </summary>
    internal sealed partial class DB2ConnWrapper
    {
      internal System.IntPtr _hDbc = System.IntPtr.Zero;
      internal bool _bFreeIfIdle;

      internal int _iLifetime;
      internal int _iCloseTimeLeft;

      internal bool _bInuse;
      internal bool _bFreeOnClose;
      internal bool _bReset;
      internal bool _bXA;
      internal bool _bRollbackOnDisconnect;

      // for xa tc processing
      internal int _SetiInfoBitMask;

      internal System.IntPtr _ppXADone = System.IntPtr.Zero;
      internal System.Guid _xID;
      internal string _szTCEndUserUID;
      internal string _szTCEndUserPwd;

      internal DB2ConnPool.DB2ConnPoolWrapper _pPool;
      internal DB2ConnPool.DB2ConnWrapper _pNextConn;
      internal DB2ConnPool.DB2ConnWrapper _pPrevConn;

      // DB8DB2-308 connection attribute
      // If we have already executed SQLGetInfo
      // Do not execute it nexttime
      internal ulong _ServerSupportBitMask1;
      internal string _szServerVersion;

      /// <summary>
      /// Constructor for a Connection Wrapper used for both non XA and XA connections.
      /// </summary>
      internal DB2ConnWrapper(DB2ConnPool.DB2ConnPoolWrapper pPool, bool bXA)
      {
        pdFncEntry(124);

        _pPool = pPool;
        _bXA = bXA;

        _szServerVersion = string.Empty;
        _ServerSupportBitMask1 = 0;

        pdFncExit(124);
      }

      /// <summary>
      /// Destructor for a Connection Wrapper.
      /// </summary>
      ~DB2ConnWrapper()
      {
        pdFncEntry(125);

        pdFncData1(125, 10, PD_TYPE_PTR, 0, _hDbc);

        // Call SQLDisconnect and free the connection handle.
        if (_hDbc != IntPtr.Zero)
        {
          try
          {
            Close(true);
          }
          catch (System.ObjectDisposedException)
          { }
        }

        _pPool = null;

        pdFncExit(125);
      }

      /// <summary>
      /// This function will read a buffer and return a unique 
      /// product id string value. If a test PRDID is specified, it will
      /// return the corresponding product id value.
      /// </summary>
      /// <param name="baPRDID_Buffer">The buffer to store the PRDID string.</param>
      /// <param name="test_override_prdid">The test prdid string.</param>
      /// <returns>A product ID string.</returns>
      [System.Security.SecuritySafeCritical]
      private string GetPrdID(ref byte[] baPRDID_Buffer, string test_override_prdid)
      {
            // A test PRDID overrides the one in the buffer.
            if (test_override_prdid != null)
            {
                byte[] bProdName = (new ASCIIEncoding()).GetBytes(test_override_prdid);
                // Copies at most 10 bytes and null-terminates at that length, so the buffer needs
                // at least 11 bytes. For example, "ABCDEFGHIJKL" is stored as "ABCDEFGHIJ"
                // followed by a 0 byte.
                int len = bProdName.Length < 11 ? bProdName.Length : 10;
                for (int i = 0; i < len; i++)
                    baPRDID_Buffer[i] = bProdName[i];
                baPRDID_Buffer[len] = 0;
            }

            StringBuilder szRC = new StringBuilder("");

            // The buffer must contain a 0 byte, or indexing runs past its end and throws.
            for (int i = 0; baPRDID_Buffer[i] != 0; i++)
            {
                szRC.Append((char)baPRDID_Buffer[i]);
            }

            return szRC.ToString();
      }

      /// <summary>
      /// Checks if pool wrapper has changed server platform. If the
      /// ProdId has changed, it will mark all connection wrappers to be freed.
      /// </summary>
      /// <param name="ConnectionPrdid">The current connection product id.</param>
      private void CheckServerModeMigration(string ConnectionPrdid)
      {
            // We need to check at this point if the prdid has changed.

            _pPool.LockPool();

            // The first connection sets the pool's product id; later ones are only compared with
            // it.
            if (_pPool._szPrdID == null)
            {
                _pPool._szPrdID = ConnectionPrdid;
            }
            else
            {
              if (!_pPool._szPrdID.Equals(ConnectionPrdid))
              {
                // A different product id means the server platform changed, so every pooled
                // connection is retired, whether it is idle now or closed later.
                _pPool._szPrdID = ConnectionPrdid;
              
                for (DB2ConnPool.DB2ConnWrapper pConn = _pPool._pFirstConn;
                     pConn != null;
                     pConn = pConn._pNextConn)
                {
                    // mark all connection wrappers within this pool to be freed.
                    pConn._bFreeIfIdle = true;
                    pConn._bFreeOnClose = true;
                }
              } // if prdid changed
            } // if prodid is null

            _pPool.UnlockPool();

      } // end CheckServerModeMigration

      
      /// <summary>
      /// This function is used to release the handles and resources contained
      /// within the CLI engine for this connection.  It represents a hard release
      /// of this connection and cannot be used again to perform database operations.
      /// </summary>
      /// <param name="bDisposing">True if is disposing.</param>
      /// <exception cref="DB2Exception">Thrown when disconnect or memory free fails.</exception>
      [System.Security.SecuritySafeCritical]
      internal void Close(bool bDisposing)
      {
        DB232.RETCODE rc = 0;

        pdFncEntry(128);

        System.Exception oException = null;

        //
        // Real release of resources (calls into the dll)
        //

        try
        {
          // Disconnect and free are attempted separately, so the handle is freed even if
          // disconnect fails.
          rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLDisconnect(_hDbc);
        }
        catch (System.ObjectDisposedException)
        { }
        catch (System.Exception e)
        {
          // During runtime shutdown, errors are ignored instead of being reported.
          if (!System.Environment.HasShutdownStarted)
          {
            DB2ConnPool.HandleUnknownErrors("SQLDisconnect (hDbc="+((IntPtr) _hDbc).ToInt32().ToString()+")", e, true);
          }
        }

        if ((int)rc != (int)DB232.RETCODE.SUCCESS)
        {
          if (!System.Environment.HasShutdownStarted)
          {
            oException = DB2Connection.HandleErrorStatic(_hDbc, DB232.SQL_HANDLE.DBC, rc, null);
          }
        }

        try
        {
          // Handle type 2 is passed, matching the SQL_HANDLE.DBC used in the error reporting.
          rc = (DB232.RETCODE) UnsafeNativeMethods.DB232.SQLFreeHandle(2, _hDbc);

          if ((int)rc != (int)DB232.RETCODE.SUCCESS)
          {
            if (!System.Environment.HasShutdownStarted)
            {
              // A free failure replaces any earlier disconnect error, so only the last one is
              // thrown.
              oException = DB2Connection.HandleErrorStatic(_hDbc, DB232.SQL_HANDLE.DBC, rc, null);
            }
          }
        }
        catch (System.ObjectDisposedException)
        { }
        catch (System.Exception e) // need catch when clr unloaded
        {
          if (!System.Environment.HasShutdownStarted)
          {
            DB2ConnPool.HandleUnknownErrors("SQLFreeHandle (hDbc="+((IntPtr) _hDbc).ToInt32().ToString()+")", e, true);
          }
        }

				
        if (bDisposing == false)
        {
          if (_bPerfCounters)
          {
            System.Threading.Interlocked.Decrement(ref _iConnections);
          }
        }

        // The handle is cleared even after a failure, so a later Close or the finalizer does not
        // free it twice.
        _hDbc = System.IntPtr.Zero;

        _ServerSupportBitMask1 = 0;
        _szServerVersion = string.Empty;

        // Finalizer calls pass true, so errors never escape from finalization.
        if (bDisposing == false && oException != null) // only throw when not disposing
        {
          throw oException;
        }

        pdFncExit(128);
        
      }

      /// <summary>
      /// Check the XA done callback flag set by the server. If the flag is set, it means
      /// that the transaction has been completed, thereby rendering the prior
      /// guid invalid.
      /// </summary>
      [System.Security.SecuritySafeCritical]
      internal unsafe void CheckXACallbackFlag()
      {
        pdFncEntry(456);

        try
        {

            if (this._ppXADone != System.IntPtr.Zero)
            {
              // _ppXADone points to a CLI-owned byte that becomes nonzero when the server ends the
              // XA transaction.
              byte bFlag = *(byte*) ((System.IntPtr) _ppXADone);
              pdFncData2(456, 10, PD_TYPE_PTR, 0, _hDbc, PD_TYPE_HEXDUMP, 0, bFlag);

              if (bFlag != 0)
              {
                // An empty guid cannot match a live transaction id in FindConnWrapperWithSameXID.
                _xID = System.Guid.Empty;

                //
                // Reset the CLI information and zero out the local
                // copy of the data
                //
                *(sbyte*)((System.IntPtr) _ppXADone) = 0;
              } // end if *(_ppXADone) != 0
            } // end if ppXADone is null
        } // end try
        finally
        {
          pdFncExit(456);
        } // end finally

      } // end CheckXACallbackFlag

      internal void MarshalConnectionParams(ref DB2SQLConnectADONETParams conParams, DB2Connection connection)
      {
          MarshalConnParamAnsi(ref conParams.pszDBMS, ref _pPool._szServerType, "DBMS_NAME");
          if (_pPool._szServerType != null) _pPool.SetEServerType();
          MarshalConnParamAnsi(ref conParams.pCLISchema, ref connection._connSettings._kwCLISchema, "CLISCHEMA");
          MarshalConnParamAnsi(ref conParams.pSchemaList, ref connection._connSettings._kwSchemaList, "SCHEMALIST");
          MarshalConnParamAnsi(ref conParams.pDbName, ref connection._connSettings._kwDBName, "DBNAME");
          MarshalConnParamAnsi(ref conParams.pSysSchema, ref connection._connSettings._kwSysSchema, "SYSSCHEMA");
          MarshalConnParamAnsi(ref conParams.pTableType, ref connection._connSettings._kwTableType, "TABLETYPE");
          MarshalConnParamInt32(ref conParams.iGraphic, ref connection._connSettings._kwGraphic, "GRAPHIC");
          MarshalConnParamInt32(ref conParams.iConvertToLong, ref connection._connSettings._kwConvertToLong, "CONVERTTOLONG");
          MarshalConnParamInt32(ref conParams.iMapDate, ref connection._connSettings._kwMapDate, "MAPDATE");
          MarshalConnParamInt32(ref conParams.iMapTime, ref connection._connSettings._kwMapTime, "MAPTIME");
          MarshalConnParamInt32(ref conParams.iMapTimeStamp, ref connection._connSettings._kwMapTimeStamp, "MAPTIMESTAMP");
          MarshalConnParamAnsi(ref conParams.pLibraryList, ref connection._connSettings._kwLibraryList, "LIBRARYLIST");
      }

      /// <summary>
      /// This method assigns the value of the unmanaged field to the managed field
      /// only if both the unmanaged & managed fields are set (not _IntKeyWordNotSet).
      /// </summary>
      /// <param name="connectReturnedValue">Unmanaged field.</param>
      /// <param name="targetManagedLocation">Managed field.</param>
      /// <param name="paramName">The parameter name that is being examined.</param>
      private static void MarshalConnParamInt32(ref int connectReturnedValue, ref int targetManagedLocation, string paramName)
      {
          pdFncEntry1(1077, PD_TYPE_STRING, 0, paramName);

          // The value is copied only when both sides are set, so an unset keyword on either side
          // keeps the managed value.
          if (connectReturnedValue != _IntKeyWordNotSet && targetManagedLocation != _IntKeyWordNotSet)
          {
              targetManagedLocation = connectReturnedValue;
          }

          pdFncExit1(1077, 0, PD_TYPE_SINT, 0, targetManagedLocation);
      }

      [System.Security.SecuritySafeCritical]
      private static void MarshalConnParamAnsi(ref IntPtr keywordPtr, ref string targetManagedLocation, string paramName)
      {

          pdFncEntry1(1078, PD_TYPE_STRING, 0, paramName);

          // Only fills managed values that are still null, and ignores returned strings that are
          // empty or blank, so explicit settings win.
          if (keywordPtr != IntPtr.Zero && targetManagedLocation == null)
          {
              string keywordValue = Marshal.PtrToStringAnsi(keywordPtr);
              if (keywordValue.Trim().Length > 0)
              {
                  pdFncData1(1078, 10, PD_TYPE_STRING, 0, keywordValue);
                  targetManagedLocation = keywordValue;
              }
          }

          pdFncExit(1078);
      }

    } // end class DB2ConnWrapper

    internal sealed partial class DB2ConnSettings // MDAC 70199 & MDAC 70249
    {
        /// <summary>
        /// Makes a copy of the internal connection properties.
        /// </summary>
        /// <param name="copyTo">Struct to copy into.</param>
        internal void Copy(DB2ConnSettings copyTo)
        {
            copyTo._iConnectionTimeout = _iConnectionTimeout;
            copyTo._iServerCP = _iServerCP;
            copyTo._iQueryTimeout = _iQueryTimeout;
            copyTo.database_ori = database_ori;
            copyTo.userid = userid;
            copyTo._bPersist = _bPersist;
            copyTo._bConnStrPwdEncrypt = _bConnStrPwdEncrypt;
            copyTo._bconStrHasUID = _bconStrHasUID;
            copyTo._iStaticLatch = _iStaticLatch;
            copyTo._bHostVarParameters = _bHostVarParameters;
            copyTo._bRetrieveXmlInBinaryFormat = _bRetrieveXmlInBinaryFormat;
            copyTo._bSkipSynonymProcessing = _bSkipSynonymProcessing;
            copyTo._bEnableEFCaseSensitivity = _bEnableEFCaseSensitivity;
            copyTo._kwCLISchema = _kwCLISchema;
            copyTo._kwSysSchema = _kwSysSchema;
            copyTo._kwDBName = _kwDBName;
            copyTo._kwTableType = _kwTableType;
            copyTo._kwSchemaList = _kwSchemaList;
            copyTo._kwConvertToLong = _kwConvertToLong;
            copyTo._kwGraphic = _kwGraphic;
            copyTo._kwMapDate = _kwMapDate;
            copyTo._kwMapTime = _kwMapTime;
            copyTo._kwMapTimeStamp = _kwMapTimeStamp;
            copyTo._szCurrentSchema = _szCurrentSchema;
            copyTo._szTargetPrincipal = _szTargetPrincipal;
            copyTo._iConnectNodeNumber = _iConnectNodeNumber;
            copyTo._szCurrentPackageSet = _szCurrentPackageSet;
            copyTo._szPwd = _szPwd;
            copyTo._szTrustedPwd = _szTrustedPwd;
            copyTo._szTrustedUid = _szTrustedUid;
            copyTo._szTrustedUrn = _szTrustedUrn;
            copyTo._szFetchBufferSize = _szFetchBufferSize;
            copyTo._szCurrentFunctionPath = _szCurrentFunctionPath;
            copyTo._szExtendedTableInfo = _szExtendedTableInfo;
            copyTo._szSSLServerCertificate = _szSSLServerCertificate;
            copyTo._szDb2dumpSQLCodes = _szDb2dumpSQLCodes;
            copyTo._szDb2DumpSQLCodesInterval = _szDb2DumpSQLCodesInterval;
            copyTo._kwLibraryList = _kwLibraryList;
        } // end Copy

    } // end class DB2ConnSettings

    /// <summary>
    /// ThreadedPoolProcessor - used to flush and initialize a pool of connections in a
    /// thread safe and pool specific manner.
    /// </summary>
    internal sealed class ThreadedPoolProcessor
    {
      /// <summary>
      /// This constructor is used to specify a pool only.
      /// </summary>
      /// <param name="Pool"></param>
      internal ThreadedPoolProcessor(DB2ConnPoolWrapper Pool)
      {
        _Pool = Pool;
      }

      /// <summary>
      /// This constructor is used to specify a pool, and to take a connection along for the ride.
      /// The connection string and passwords of the connection are kept.
      /// </summary>
      /// <param name="Pool"></param>
      /// <param name="originalConnection"></param>
      internal ThreadedPoolProcessor(DB2ConnPoolWrapper Pool, DB2Connection originalConnection)
      {
        _Pool = Pool;
        // Passwords are copied separately, since the stored connection string may not contain
        // them.
        _originalConnectionString = originalConnection.connectionString;
        _originalPwd = originalConnection._connSettings._szPwd;
        _originalTrustedPwd = originalConnection._connSettings._szTrustedPwd;
      }

      /// <summary>
      /// This function is used to 'flush' the connections associated with a specific pool
      /// after aborting the thread that is potentially populating it.
      /// </summary>
      internal void FlushThisPool()
      {
        DB2ConnPool.DB2ConnWrapper conn = _Pool._pFirstConn;

        // If we have a populator thread, kill it before we start manipulating the
        // pool locklists.
        if (_Pool._populatorThread != null && _Pool._populatorThread.IsAlive)
        {
          try
          {
            // The populator is stopped before connections are closed, so it does not add to the
            // pool during the flush. Abort throws PlatformNotSupportedException on .NET Core; that
            // exception is traced and ignored.
            _Pool._populatorThread.Abort();
          }
          catch (Exception eAbortThread)
          {
            ADP.TraceException(eAbortThread);
          }
        }

        while (conn != null)
        {
          try
          {
            // Close errors are ignored so that one bad handle does not stop the rest of the flush.
            conn.Close(false);
          }
          catch
          { }

          // Connections stay linked after Close; only their handles are released.
          conn = conn._pNextConn;
        }
      }

      /// <summary>
      /// Opens and closes connections until the pool reaches its minimum size. Each Close returns a
      /// connection to the pool, which raises _iPoolConns.
      /// </summary>
      internal void PopulateThisPool()
      {
        try
        {
          // MDAC 68008 - Populate the pool before we go idle.
          while (_Pool._iPoolConns < _Pool._iMinPoolSize)
          {
            DB2Connection populatorConnection =
              new DB2Connection();

            populatorConnection._bPopulatingPool = true;

            populatorConnection._connSettings._szPwd = _originalPwd;
            populatorConnection._connSettings._szTrustedPwd = _originalTrustedPwd;

            populatorConnection.ConnectionString = _originalConnectionString;
            populatorConnection._bPopulatingXAPool = _Pool._bXA;
            populatorConnection.Open();
            populatorConnection.Close();
          }
        } // end try
        catch (Exception exceptPool)
        {
          // Ignore if we didn't populate it far enough.
          ADP.TraceException(exceptPool);
        } // end catch
        finally
        {
          // Clearing the thread reference in finally lets a new populator start later, even after
          // a failure.
          _Pool._populatorThread = null;
        }
      } // end PopulateThisPool()

      private DB2ConnPool.DB2ConnPoolWrapper _Pool;
      private string _originalPwd;
      private string _originalTrustedPwd;
      private string _originalConnectionString;

    } // end sealed class ThreadedPoolProcessor


    //
    // Copied info from fabcli.def
    //

    #region FABCLI.DEF Definitions

    internal enum DB2_DRIVER_TYPE  : int
    {
        SQL_CLI_DRIVER_TYPE_UNDEFINED = 0,
        SQL_CLI_DRIVER_RUNTIME_CLIENT = 1,
        SQL_CLI_DRIVER_CLI_DRIVER = 2
    }

    /// <summary>
    /// Public enumberations of the providers describing its abilities.
    /// </summary>
    public enum DB2_PROV_FUNC : int
    {
      NONE        = 0,
      ENUMERATION = 1,
      DISCOVERY   = 2,
      CREATEDB    = 4,
      DIRECTCONNECT = 8,
      /// <summary>
      /// The sum of the four capability flags, 1 + 2 + 4 + 8 = 0xf.
      /// </summary>
      ALLDEFINED  = 0xf,
      BADINIT     = 0x40000000
    }
    #endregion

    internal enum OnOffTypes : int
    {
      OFF = 0,
      ON = 1
    }

    internal enum YesNoTypes : int
    {
      NO = 0,
      YES = 1
    }

    #region CLI_Initialize AND CLI_Uninitialize PARAMETERS AND MAJOR AND MINOR VERSION

    /// <summary>
    /// Structure used to pass the initialization parameters to CLI driver.
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    [System.Security.SecuritySafeCritical]
    internal unsafe struct DB2SQLInitializeADONETParams
    {
      /// <summary>
      /// Sequential layout must match the native structure exactly. Adding, removing or reordering
      /// fields breaks the CLI call.
      /// </summary>
      internal int iSize; //size of this structure

      // SQL LOB Locator Parameters
      internal int iSizeSqlocvcbx;
      internal int iSizeCSM_LOBPOSN;
      internal int iSizeCLI_FetchInfo;

      // DB2 Scrollable Cursor Parameters
      internal int iSizeDB2FetchScrollParameters;
      internal int iSizeDB2GetWorkingDataSetParameters;

      // DB2 Discover Parameters
      internal int iSizeDDHeader;
      internal int iSizeDDValue;
      internal int iSizeDDExtHeader;

      // DBCS conversion tables and information.
      internal int iSizedb2_cs_cdpg;
      internal int iSizedb2_mvs_cdpg;
      internal int iSizedb_cdpg;

      // Used for retrieving blob, clob, and dbclob from the server
      internal int iSizeCLI_GETDATAINFO;
      internal int iSizeCLI_LOCATOR_ELEMENT;
      internal int iSizeCLIENT_LOCATOR_INFO;

      // Used for VVs
      internal int iSizeDB2ParamInfo;

      // Used for Delete WCO
      internal int iSizeDB2DeleteWcoParameters;

      // Used for ExecResultSet
      internal int iSizeDB2ExecResultSetParameters;

      // Used for BulkCopy
      internal int iSizeDB2BulkCopyFirstRowParameters;
      internal int iSizeDB2BulkCopyOneRowParameters;

      // Used for ExecDirect
      internal int iSizeDB2ExecDirectParameters;

      // Named Memory Buffers
      internal int iSizeDB2NmpSetiInfo;

      // LIST: Parameters for DB2Connection_Open
      internal int iSizeDB2SQLConnectADONETParams;

      // LIST: Parameters for DB2Connection_GetStringAttribute
      internal int iSizeDB2SQLGetConnAttribsADONETParams;

      // XML
      internal int iSizedb2UCDataInfoList;

      // this flag tells CLI whether it should set any environment variables specific to an application
      internal int iEnableIfxEnv;

      // saving the version info
      internal int iMajorVersion;
      internal int iMinorVersion;

      // FixPack Number
      internal int iFixPackNum;

      // Build Date
      internal int iBuildDate;

      // CSC flags
      internal int isCscInitialized;
      internal int isOPMEIControllerSpecified;
      internal int isCscPushdownEnabled;

      // Modification level
      internal int iModLevel;

    }

    #endregion

  }


}
