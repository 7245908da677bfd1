/*
 * Opens and closes the physical database connections held by a connection pool. Open either fills
 * a parameter struct from the IfxConnection and calls the native SQLConnectADONET, or, when the
 * settings mark a U2 server type, opens a UCI connection through OpenUci. Values returned by the
 * connect (isolation level, server type, keyword settings, timeout, code page) flow back into the
 * pool, the connection and the caller's ref arguments. IfxConnPoolWrapper keeps a doubly linked
 * list of connection wrappers behind a Mutex and treats the first _iFreeConns entries as free.
 * ThreadedPoolProcessor flushes or fills one pool. Shared perf counters are changed with
 * Interlocked.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Threading;
using nmpU2Class = IBM.Data.U2.Ucinet;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public sealed partial class IfxConnPool
    {
        /// <summary>
        /// Prireria specific defines.
        /// </summary>
        internal enum Ifx_DRIVER_TYPE
        {
            SQL_CLI_DRIVER_TYPE_UNDEFINED = 0,
            SQL_CLI_DRIVER_RUNTIME_CLIENT = 1,
            SQL_CLI_DRIVER_CLI_DRIVER = 2
        }
        internal sealed partial class IfxConnWrapper
        {
            /// <summary>
            /// Opens the physical link for one pool entry. On success connectionTimeout and
            /// iServerCP are filled from the native parameter struct or from the UCI wrapper. When
            /// the error handler returns an exception, _hDbc is cleared and that exception is
            /// thrown.
            /// </summary>
            internal unsafe void Open(
                string szConnectionString,
                IsolationLevel isolevel, 
                int iQueryTimeout,
                IfxConnection connection,
                ref int connectionTimeout,     
                ref int iServerCP            
                )
            {
                // Starts as SUCCESS and changes only when a SQLConnectADONET call returns, so a
                // call that throws leaves it at SUCCESS.
                Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
                bool bTraceOn = IfxTrace.IsTraceOn();
                // Bits are ORed in as branches are taken, only while tracing is on, and reported
                // to PDExit on a normal return.
                ulong iTraceCode = 0;
                if(bTraceOn)IfxTrace.PDEntry(446890111u);

                if (connection._connSettings._bIsU2ServerType == false)
                {

	         
					 // Trace state taken before the connect, so the check after the connect can
					 // tell whether the driver asked to turn tracing on while it was off.
					 bool auxTraceOn = IfxTrace.IsTraceOn();
					 IfxSQLConnectADONETParams connParams = new IfxSQLConnectADONETParams(true);
					 CNativeBuffer correlator = null;

			         // A correlator of at most 255 bytes is copied into a 256-byte native buffer
			         // and passed by pointer. A longer one still reports its length, but
			         // pARMCorrelator is left unset. The buffer must stay alive until the connect
			         // call returns.
			         if (connection._ARMCorrelator != null)
			         {
				         connParams.iARMCorrelatorLength = connection._ARMCorrelator.Length;
				         if ( connection._ARMCorrelator.Length <= 255 )
				         {
					         correlator = new CNativeBuffer(256);
					         correlator.MarshalToNative(connection._ARMCorrelator, Ifx32.SQL_C.BINARY, 0);

					         connParams.pARMCorrelator = correlator.Ptr;
				         }
			         }

			         // The XA state of this wrapper is passed to the driver as 1 or 0.
			         if (_bXA == false)
			         {
                         connParams.iInXA = 0;
					 }
                     else
                     {
                         connParams.iInXA = 1; 
					 }


					 // Only a true setting is written, so an untrusted connection keeps whatever
					 // iTrusted the struct constructor gave.
					 if(connection._connSettings._bTrusted == true)
					 {
                         connParams.iTrusted = 1;
					 }

					 // Local value copy: the lengths and pointers written below change only this
					 // copy, not connection._SetiInfoStruct.
					 IfxNmpSetiInfo SetiInfoStruct;
					 if(connection._bNullConnect == false)
					 {
						 if (bTraceOn)	iTraceCode |= 0x1;					
						
						 connParams.bConnStrPwdEncrypt = (byte)(connection._connSettings._bConnStrPwdEncrypt ? 1 : 0);
						 SetiInfoStruct = connection._SetiInfoStruct;
						
						 // Pins the connection string so that pszConnStrIn stays valid during the
						 // native call. The pointer must not be used after this block.
						 fixed(char * pszConnString = szConnectionString)
						 {
							 connParams.pszConnStrIn = pszConnString;

							 // A zero bitMask means no client-info fields are requested, so a null
							 // info pointer is passed.
							 if(SetiInfoStruct.bitMask == 0)
							 {
								 if (bTraceOn)	iTraceCode |= 0x2;							
								 try
								 {
									 // The driver returns the connection handle in _hDbc and, in
									 // _ppXADone, the address of a flag byte that
									 // CheckXACallbackFlag reads later.
									 retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLConnectADONET(IfxConnPool._hEnv, out _hDbc,
										 null, out _ppXADone, 
										 ref connParams); 
								 }
								 catch(Exception ex)
								 {
									 // Any managed exception from the call marks the connection as
									 // errored and records a thread abort before
									 // HandleUnknownErrors is called.
									 connection._bError = true;
									 if(ex is System.Threading.ThreadAbortException)
									 {
										 connection._bThreadAborted = true;
									 }
									 HandleUnknownErrors("SQLConnect",ex, true);
								 }
							 }
							 else
							 {
								 // Null client fields become a single space, so each field gets a
								 // pinned pointer and a nonzero length.
								 string szClientUser = 
                                     (connection._ClientUser == null) ?
                                      " ": connection._ClientUser;

								  string szWkstnName = 
                                     (connection._ClientWorkStation == null) ?
                                      " ": connection._ClientWorkStation;
								  string szAccStr = 
                                     (connection._ClientAccountingInformation == null) ?
                                      " ": connection._ClientAccountingInformation;
								 string szApplName = 
                                     (connection._ClientApplicationInformation == null) ?
                                      " ": connection._ClientApplicationInformation;
	 								 
								 // Lengths are in bytes of UTF-16 text, two per char. For example
								 // "abc" gives 6 and the " " placeholder gives 2.
								 SetiInfoStruct.ClientUserLen = szClientUser.Length * 2;
								 SetiInfoStruct.WkstnNameLen = szWkstnName.Length * 2; 						
								 SetiInfoStruct.AccStrLen = szAccStr.Length * 2;
								 SetiInfoStruct.ApplNameLen = szApplName.Length * 2;

                                 // unmanaged pointer to SetiInfoStruct member
                                 IfxNmpSetiInfo * pSetiInfoStructUnmanaged = &SetiInfoStruct;

                                 try
                                 {
                                     // All four strings are pinned together. The IntPtrs stored in
                                     // the struct are valid only inside this block, so the native
                                     // call has to happen here.
                                     fixed (char* 
                                         pszClientUser = szClientUser, 
                                         pszWkstnName = szWkstnName, 
                                         pszAccStr = szAccStr,
                                         pszApplName = szApplName)
                                     {

                                         SetiInfoStruct.ClientUser = (IntPtr)pszClientUser;
                                         SetiInfoStruct.WkstnName = (IntPtr)pszWkstnName;
                                         SetiInfoStruct.AccStr = (IntPtr)pszAccStr;
                                         SetiInfoStruct.ApplName = (IntPtr)pszApplName;  
				 
                                         retcode =
                                             (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLConnectADONET(IfxConnPool._hEnv,
                                             out _hDbc,
                                             pSetiInfoStructUnmanaged,
                                             out _ppXADone,
                                             ref connParams);
                                     }
                                 }
                                 catch(Exception ex)
                                 {
                                     connection._bError = true;
                                     if(ex is System.Threading.ThreadAbortException)
                                     {
                                         connection._bThreadAborted = true;
                                     }
                                     HandleUnknownErrors("SQLConnect (Client Info)",ex, true);
                                 }
							 }						
						 }

					 }
					 else // null connect
					 {
						 try
						 {
							 // Null connect: pszConnStrIn is not set on this path, and no client
							 // info is passed.
							 retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLConnectADONET(
								 IfxConnPool._hEnv, out _hDbc, null, out _ppXADone, ref connParams); 
						 }
						 catch(Exception ex)
						 {
							 connection._bError = true;
							 if(ex is System.Threading.ThreadAbortException)
							 {
								 connection._bThreadAborted = true;
							 }
							 HandleUnknownErrors("SQLConnect (Null Connect)",ex, true);
						 }
					 }

			         // Freed only after the connect call has returned, because pARMCorrelator
			         // points into this buffer.
			         if ( correlator != null )
			         {
				         correlator.Dispose();
			         }

                     // Copied back whatever the return code is.
                     iServerCP = connParams.iServerCP;
                    
					 // When tracing was off before the connect and the driver reported iIfxTrace
					 // as nonzero, tracing is switched on here, so the trace block just below
					 // already runs.
					 if(auxTraceOn == false)
					 {						
					     if(connParams.iIfxTrace != 0)
					     {
						     IfxTrace.SetIfxTraceOn();
					     }
					 }

                     if(IfxTrace.IsTraceOn()) 
					 {
					     IfxTrace.FncData(
                                127,
							    117,
							    _hDbc
							    );
					     IfxTrace.FncData(
							    127,
							    _hDbc.ToInt32()
							    );
					     IfxTrace.FncData(
							    127,
							    118,
							    connParams.iIsolationLevel							    
							    );
				     }

                     // Any code other than SUCCESS lands here, including SUCCESS_WITH_INFO.
                     if (retcode != Ifx32.RETCODE.SUCCESS)
                     {                     
                          // No DBC handle was allocated, so diagnostics are read from the shared
                          // environment handle instead.
                          if(_hDbc == IntPtr.Zero)
                          {
                              IfxTrace.FncData(
                                  127,
                                  110,
                                  (int)retcode
                                  );
                              connection.HandleError(IfxConnPool._hEnv, 
                                  Ifx32.SQL_HANDLE.ENV, retcode);
                          }
                          else
                          {                              
                              IfxTrace.FncData(
                                  127,
                                  120,
                                  (int)retcode
                                  );
                              // Takes the error as a value instead of throwing, so the connection
                              // can be closed and its handle freed before the throw.
                              Exception e = connection.HandleErrorNoThrow(_hDbc, 
                                  Ifx32.SQL_HANDLE.DBC, retcode);

                              // On SUCCESS_WITH_INFO the handle is kept. Every other failure
                              // closes the connection and frees the DBC handle.
                              if(retcode != Ifx32.RETCODE.SUCCESS_WITH_INFO)
                              {
                                  connection.DisposeClose();
                                  UnsafeNativeMethods.Ifx32.SQLFreeHandle(
                                      (short)Ifx32.SQL_HANDLE.DBC, _hDbc);
                              }

                              // Whenever an exception object came back, _hDbc is cleared and the
                              // exception is thrown, whatever the return code was.
                              if(e != null) 
                              {
                                  if(bTraceOn) iTraceCode |= 0x8;
                                  if(retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
                                  {
                                      if(bTraceOn)iTraceCode |= 0x10;
                                  }
                                  _hDbc = IntPtr.Zero;
                                  throw e;
                              }
                          }
                     }
                     // Reached on SUCCESS, or on SUCCESS_WITH_INFO when no exception was thrown
                     // above.
                     if (retcode == Ifx32.RETCODE.SUCCESS || retcode == Ifx32.RETCODE.SUCCESS_WITH_INFO)
                     {
                          if(bTraceOn) iTraceCode |= 0x0200;

                          // The driver's isolation level becomes the default for both the pool and
                          // the connection. The current level starts equal to it and is replaced
                          // only when the caller asked for a specific level.
                          _pPool._default_isolevel = ConvertIsolevelCLI2NET(
                              connParams.iIsolationLevel
                              );
                          connection._default_isolevel = _pPool._default_isolevel;
                          connection._current_isolevel = connection._default_isolevel;

                          if (isolevel != IsolationLevel.Unspecified)
                          {
                              if(bTraceOn) iTraceCode |= 0x0400;
                              connection.SetIsolationLevel(isolevel, _hDbc);
                          }

                          // Must run before the server-type test below, because that test reads
                          // _pPool._szServerType, which this call may fill from the driver's DBMS
                          // name.
                          MarshalConnectionParams(ref connParams, connection);

                          // The timeout comes from the driver's reply, not from the value the
                          // caller passed in.
                          connectionTimeout = connParams.iConnectTimeout;

                          // For a server type starting with "IDS", a default of RepeatableRead
                          // with no level requested is changed to ReadCommitted. The resulting
                          // current level then becomes the new default for both the pool and the
                          // connection.
                          if(_pPool._szServerType.StartsWith("IDS") &&
                              connection._current_isolevel ==
                              IsolationLevel.RepeatableRead && isolevel ==
                              IsolationLevel.Unspecified)
                          {
                              if(bTraceOn) iTraceCode |= 0x0800;

                              connection.SetIsolationLevel(
                                  IsolationLevel.ReadCommitted, _hDbc);

                              _pPool._default_isolevel = connection._current_isolevel;
                              connection._default_isolevel = connection._current_isolevel;
                          }
                     }
                }
                else
                {
          	        // U2 server type: the connection goes through the managed UCI wrapper, and no
          	        // native DBC handle is allocated.
          	        OpenUci(szConnectionString, isolevel, connection, ref connectionTimeout, ref iServerCP);
                }

                // Counted for both connect paths. Close decrements the count only when it is not
                // disposing.
                if (IfxConnPool._bPerfCounters)
                {
                    if(bTraceOn) iTraceCode |= 0x080000;
                    Interlocked.Increment(ref IfxConnPool._iConnections);
                    IfxConnPool.perfCounterPooledAndNonPooledConnections.RawValue =
                        IfxConnPool._iConnections;
                }

                // Skipped when an exception leaves the method.
                if(bTraceOn)IfxTrace.PDExit(446890111u, 0, iTraceCode);
            }


            /// <summary>
            /// Disconnects and frees the native DBC handle, or closes the UCI wrapper when one
            /// exists. With bDisposing set, errors are collected but not thrown and the connection
            /// counter is left unchanged. _hDbc is cleared once the close steps have run.
            /// </summary>
            internal void Close(bool bDisposing)
            {
                Ifx32.RETCODE retcode = Ifx32.RETCODE.SUCCESS;
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong iTraceCode = 0;

                if(bTraceOn)IfxTrace.PDEntry(446890110u);
                Exception ex = null;                      
                try
                {
		            // A null UCI wrapper marks a native connection.
		            if(_mUciConnectionWrapper == null)
		            {
                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLDisconnect(_hDbc);
					}
					else
					{
						// A UCI close error is kept in ex and thrown at the end, and only when not
						// disposing.
						try
						{
							CloseUci(bDisposing);
						}
						catch (Exception ucie)
						{
                            ex = ucie;
						}
					}
                }
                catch(Exception ex2)
                {
                    HandleUnknownErrors("SQLDisconnect (hDbc=" + _hDbc.ToInt32() + ")", ex2, true);
                }
                // On the UCI path retcode stays SUCCESS, so this check applies only to
                // SQLDisconnect.
                if(retcode != Ifx32.RETCODE.SUCCESS)
                {
                    ex = IfxConnection.HandleErrorStatic(_hDbc, 
                        Ifx32.SQL_HANDLE.DBC, retcode, null);
                }
                // The handle is freed even when SQLDisconnect failed. A failure here replaces any
                // earlier ex.
                if(_mUciConnectionWrapper == null)
                {
                    try
                    {
                        retcode = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLFreeHandle(
                            (short)Ifx32.SQL_HANDLE.DBC, _hDbc);

                        if(retcode != Ifx32.RETCODE.SUCCESS)
                        {
                            ex = IfxConnection.HandleErrorStatic(
                                _hDbc, Ifx32.SQL_HANDLE.DBC, retcode, null);
                        }
                    }
                    catch(Exception ex2)
                    {
                        HandleUnknownErrors("SQLFreeHandle (hDbc=" + _hDbc.ToInt32() + ")", 
                            ex2, true);
                    }
                }
                
                // Disposal leaves the counter as it is. A normal close gives back the increment
                // made in Open.
                if(!bDisposing)
                {
                    if (IfxConnPool._bPerfCounters)
                    {						
                        Interlocked.Decrement(ref IfxConnPool._iConnections);
                        IfxConnPool.perfCounterPooledAndNonPooledConnections.RawValue = 
                            IfxConnPool._iConnections;
                    }
                }

                _hDbc = IntPtr.Zero;                        
                if(!bDisposing)
                {
                    if(ex != null)
                    {
                        throw ex;
                    }
                }

                if(bTraceOn)IfxTrace.PDExit(446890110u, 0, iTraceCode);
            }

            /// <summary>
            /// Reads the byte that the driver exposed through _ppXADone at connect time. When it is
            /// nonzero, _xID is reset to Guid.Empty and the byte is set back to 0, so each signal
            /// is acted on once. Nothing happens when no pointer was returned.
            /// </summary>
            internal unsafe void CheckXACallbackFlag()
            {
                try
                {
                    IfxTrace.FncEntry(454);
                    if(_ppXADone != IntPtr.Zero)
                    {
                        byte xaDone = *(byte *)((IntPtr)_ppXADone);

                        if(IfxTrace.IsTraceOn())
                        {
                            IfxTrace.FncData(454, 
                                10, _hDbc);
                            IfxTrace.FncData(454,
                                11,  (int)xaDone);
                        }

                        if(xaDone != 0)
                        {	                        
                            _xID = Guid.Empty;
                            *((sbyte *)(IntPtr)_ppXADone) = 0;
                        }
                    }
                }
                finally
                {
                    IfxTrace.FncRetcode(454);
                }
            }

            //
            // connection procedure helpers
            //

            internal unsafe void MarshalConnectionParams(
                ref IfxSQLConnectADONETParams conParams,
                IfxConnection connection
                )            
            {
                // Copies driver-returned keyword values into the managed settings. String values
                // fill only fields that are still null. Int values overwrite only when both sides
                // are set. _pPool._szServerType gets the DBMS name here.
                MarshalConnParamAnsi( ref conParams.pszDBMS,
                    ref _pPool._szServerType,
                    "DBMS_NAME");                

                MarshalConnParamAnsi( ref conParams.pCLISchema,
                    ref connection._connSettings._kwCLISchema,
                    "CLISCHEMA");

                MarshalConnParamAnsi( ref conParams.pSchemaList,
                    ref connection._connSettings._kwSchemaList,
                    "SCHEMALIST");

                MarshalConnParamAnsi( ref conParams.pDbName,
                    ref connection._connSettings._kwDbName,
                    "DBNAME");

                MarshalConnParamAnsi( ref conParams.pSysSchema,
                    ref connection._connSettings._kwSysSchema,
                    "SYSSCHEMA");

                MarshalConnParamAnsi( ref conParams.pTableType,
                    ref connection._connSettings._kwTableType,
                    "TABLETYPE");

                MarshalConnParamInt32(ref conParams.iGraphic,
                    ref connection._connSettings._kwGraphic,
                    "GRAPHIC");
                MarshalConnParamInt32(ref conParams.iConvertToLong,
                    ref connection._connSettings._kwConvertToLong,
                    "CONVERTTOLONG");
                MarshalConnParamInt32(ref conParams.iMapDate,
                    ref connection._connSettings._kwMapDate,
                    "MAPDATE");
                MarshalConnParamInt32(ref conParams.iMapTime,
                    ref connection._connSettings._kwMapTime,
                    "MAPTIME");
                MarshalConnParamInt32(ref conParams.iMapTimeStamp,
                    ref connection._connSettings._kwMapTimeStamp,
                    "MAPTIMESTAMP");                
            }

            private static void MarshalConnParamInt32(
                ref int connectReturnedValue,
                ref int targetManagedLocation,
                string paramName                 
                )                
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong iTraceCode = 0;

                if(bTraceOn)IfxTrace.PDEntry1(446825523u,
                6u, 0, paramName);

                // Both values must differ from _IntKeyWordNotSet. A managed field that is unset
                // stays unset, and an unset driver value never overwrites. For example, a managed
                // value of 0 and a returned value of 1 give 1.
                if(connectReturnedValue != _IntKeyWordNotSet &&
                    targetManagedLocation != _IntKeyWordNotSet)
                {
                    targetManagedLocation = connectReturnedValue;
                }

                if(bTraceOn)IfxTrace.PDExit1(446825523u, 
                    0, iTraceCode, 13u, 0, (object) targetManagedLocation);
            }

            private static void MarshalConnParamAnsi(
                ref IntPtr keywordPtr,
                ref string targetManagedLocation,
                string paramName
                )
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong iTraceCode = 0;

			
                if(bTraceOn)IfxTrace.PDEntry1(
                    446825524u,
                    6u, 0, paramName);

               
                // Existing managed strings take precedence over driver values. A null driver
                // pointer leaves the target untouched.
                if(keywordPtr != IntPtr.Zero && targetManagedLocation == null)
                {
                    // Reads a null-terminated ANSI string from driver memory. A value that is
                    // empty or only whitespace is ignored.
                    string szValue = Marshal.PtrToStringAnsi(keywordPtr);
                    if(szValue.Trim().Length > 0)
                    {
                        if(bTraceOn)IfxTrace.PDData1(
                            446825524u,
                            10u, 
                            6u, 0, szValue);

                        targetManagedLocation = szValue;
                    }
                }

                if(bTraceOn)IfxTrace.PDExit(
                    446825524u, 
                    0, iTraceCode);
            }

			/// <summary>
			/// Opens a U2 connection through the UCI environment wrapper instead of the native
			/// driver, then copies its timeout, code page, isolation level and server type back.
			/// </summary>
			private void OpenUci(
                string szConnectionString,
				IsolationLevel isolevel, 
				IfxConnection connection,
				ref int connectionTimeout,     
				ref int iServerCP)
			{
                IfxTrace.FncEntry((int)IfxTrace.U2Tracepoint.IFX_1026);
                // Have to decrypt the string because it was encrypted(or transformed)
                // during the opening of the connection on the managed side

                string szDecryptedConnectionString = DecryptConnectionStringPassword(szConnectionString);
                // Appends the pool flag as text. For example, with _bPooling true the string ends
                // in ";Pooling=True".
                _mUciConnectionWrapper = _mUciEnvWrapper.CreateConnection(szDecryptedConnectionString + ";Pooling=" + _bPooling);

                connectionTimeout = _mUciConnectionWrapper.ConnectionTimeout;
                iServerCP = _mUciConnectionWrapper.U2CodePage;

                // Set the server's isolation level 
                int currenIsolation = (int) _mUciConnectionWrapper.ProcessIsolationLevel;
                // The UCI isolation value is mapped to a .NET level and becomes the default and
                // current level, just as on the native path.
                _pPool._default_isolevel = ConvertIsolevelUCI2NET(currenIsolation);
                connection._default_isolevel = _pPool._default_isolevel;
                connection._current_isolevel = connection._default_isolevel;
                if (isolevel != IsolationLevel.Unspecified)
                    connection.SetIsolationLevelUci(isolevel, _mUciConnectionWrapper);
                // Overwrites the server type unconditionally, unlike the native path, which fills
                // it only when it is null.
                _pPool._szServerType = _mUciConnectionWrapper.ServerType;

			    IfxTrace.FncRetcode((int)IfxTrace.U2Tracepoint.IFX_1026);	
			}

			/// <summary>
			/// Disposing calls Dispose and a normal close calls DisconnectServer. Both happen only
			/// when the wrapper exists and reports IsConnected, and otherwise nothing is done.
			/// </summary>
			internal void CloseUci(bool bDisposing)
			{
                IfxTrace.FncEntry((int)IfxTrace.U2Tracepoint.IFX_1027);
            
				if(bDisposing)
				{
					if(_mUciConnectionWrapper!=null)
					{
						if(_mUciConnectionWrapper.IsConnected == true)
							_mUciConnectionWrapper.Dispose();
					}
				}
				else
				{
					if(_mUciConnectionWrapper!=null)
					{
						if(_mUciConnectionWrapper.IsConnected == true)
							_mUciConnectionWrapper.DisconnectServer();
					}
				}

                IfxTrace.FncRetcode((int)IfxTrace.U2Tracepoint.IFX_1027);	
			}
        }

        /// <summary>
        /// One pool per connection string. _pNextPool chains pools into a singly linked list, with
        /// each new pool placed in front of the one passed in.
        /// </summary>
        internal sealed class IfxConnPoolWrapper
        {
            internal string _szConnectionString;
            internal string _userIdFromOs;
            /// <summary>
            /// Total connections owned by this pool.
            /// </summary>
            internal int _iPoolConns;
            /// <summary>
            /// Number of free connections. The code treats the first _iFreeConns list entries as
            /// the free ones.
            /// </summary>
            internal int _iFreeConns;
            internal int _iMaxPoolSize;
            internal int _iMinPoolSize;
            internal bool _bXA;
            internal bool _bconStrHasUID;
            internal bool _bTrusted;
            internal IfxConnWrapper _pFirstConn;
            internal IfxConnWrapper _pLastConn;
            internal IfxConnPoolWrapper _pNextPool;
            /// <summary>
            /// Guards the connection list and counters. Callers bracket list access with LockPool
            /// and UnlockPool.
            /// </summary>
            internal Mutex  _mPool = null;
            internal WeakReference _wrPool = null;
            /// <summary>
            /// PopulateThisPool clears this in its finally block, and FlushThisPool aborts it if it
            /// is still alive.
            /// </summary>
            internal Thread _populatorThread;
            internal IsolationLevel _default_isolevel = IsolationLevel.Unspecified;
            internal string _szServerType = null;

            internal IfxConnPoolWrapper(
                string szConnectionString,
                IfxConnPoolWrapper pNextPool)
            {
                IfxTrace.FncEntry(124);
                // An unnamed mutex that is not initially owned. The first WaitOne takes it.
                _mPool = new Mutex(false, null);
                _wrPool = new WeakReference(_mPool);

                _szConnectionString = szConnectionString;
                _userIdFromOs = null;
                _iPoolConns = 0;
                _iFreeConns = 0;
                _bXA = false;
                _bconStrHasUID = false;
                _bTrusted = false;
                _iMinPoolSize = 0;
                _iMaxPoolSize = 0;
                _pFirstConn = null;
                _pLastConn = null;
                _pNextPool = pNextPool;
                _szServerType = null;

                IfxTrace.FncRetcode(124);
            }

            // Finalizer.
            ~IfxConnPoolWrapper()
            {
                // Connections are detached by clearing their _pPool back-reference. Their native
                // handles stay open.
                if (IfxTrace.IsTraceOn())
                {
                    IfxTrace.FncEntry(125);
                }

                // Detach any connections in the pool.
                //
                for (IfxConnWrapper pConn = _pFirstConn;
                    pConn != null;
                    pConn = pConn._pNextConn)
                {
                    IfxTrace.FncData(125, 15, pConn._hDbc);

                    // We don't disconnect the backend connection here because
                    // we'd still have the same exceptions trying to delete on
                    // the foreign thread that caused GC in the context of.
                    //
                    pConn._pPool = null;
                }

                // Disconnect this connection from its connection string.
                //
                _mPool = null;
                _wrPool = null;

                IfxTrace.FncRetcode(125);
            }

            /// <summary>
            /// Takes a free connection out of the free region by decrementing _iFreeConns and
            /// moving it to the tail. For example, list A,B,C with 3 free: taking B gives A,C,B
            /// with 2 free, so later scans see A and C. A connection already at the tail is not
            /// moved.
            /// </summary>
            internal void UpdatePool(IfxConnWrapper pConn)
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong iTraceCode = 0;

                if(bTraceOn)IfxTrace.PDEntry(446825804u);

                _iFreeConns--;

                if(pConn._pNextConn != null)
                {
                    IfxTrace.FncData(
                        1356, 104,
                        pConn._hDbc);
                    IfxTrace.FncData(
                        1356, 105,
                        _pFirstConn._hDbc, _pLastConn._hDbc);

                    // Unlinking the head makes its successor the new head, whose back link is
                    // cleared.
                    if(pConn == _pFirstConn)
                    {
                        _pFirstConn = pConn._pNextConn;
                        _pFirstConn._pPrevConn = null;
                    }
                    else
                    {
                        pConn._pPrevConn._pNextConn = pConn._pNextConn;
                        pConn._pNextConn._pPrevConn = pConn._pPrevConn;
                    }

                    // Relinks pConn after the current tail and makes it the new tail.
                    _pLastConn._pNextConn = pConn;
                    pConn._pPrevConn = _pLastConn;
                    pConn._pNextConn = null;
                    _pLastConn = pConn;
                }

                // One fewer pooled connection is available while this one is in use.
                if (IfxConnPool._bPerfCounters)
                {
                    Interlocked.Decrement(ref IfxConnPool._iPooledConnections);
                    IfxConnPool.perfCounterPooledConnections.RawValue = IfxConnPool._iPooledConnections;
                }

                if(bTraceOn)IfxTrace.PDExit(446825804u, 0, iTraceCode);
            }

            //
            // This function finds a pooled connection with the XID
            // when a XA transaction uses its XID to find an available connction from a pool.
            //
            internal void FindConnWrapperWithSameXID(Guid xID, IfxConnWrapper pConnIn,
                ref IfxConnWrapper ppConn)
            {
                bool bTraceOn = IfxTrace.IsTraceOn();
                ulong iTraceCode = 0;

                if(bTraceOn)IfxTrace.PDEntry(446825802u);

                IfxConnWrapper pConn = null;
                if (!IfxConnPool._bPoolingNoXA)
                {
                    if(bTraceOn)iTraceCode |= 0x1;
                    pConn = _pFirstConn;
                    // Assumes the list holds at least _iFreeConns nodes, since pConn is
                    // dereferenced on each pass.
                    for (int i = 0; i < _iFreeConns; i++)
                    {
                        // Refreshes the XA flag first, so a connection whose flag is set has its
                        // _xID reset to Guid.Empty before the comparison.
                        pConn.CheckXACallbackFlag();
                        if (pConn._xID == xID &&
                            pConnIn._szTCEndUserUID == pConn._szTCEndUserUID &&
                            pConnIn._szTCEndUserPwd == pConn._szTCEndUserPwd)
                        {
                            if(bTraceOn)iTraceCode |= 0x2;
                            ppConn = pConn;
                            break;
                        }
                        pConn = pConn._pNextConn;
                    }
                }
                if(bTraceOn)IfxTrace.PDExit(446825802u, 0, iTraceCode);
            }

            internal void LockPool()
            {
                if (IfxTrace.IsTraceOn())
                {
                    IfxTrace.FncEntry(239);
                    IfxTrace.FncDataPW(239, 10,
                         _szConnectionString);
                }

                // Blocks without a time limit. An AbandonedMutexException is not caught in this
                // overload.
                _mPool.WaitOne();

                IfxTrace.FncRetcode(239);
            }

            /// <summary>
            /// Timed variant. It returns true only when the mutex was acquired.
            /// </summary>
            internal bool LockPool(TimeSpan WaitTime)
            {
                bool bAcquired = false;

                if (IfxTrace.IsTraceOn())
                {
                    IfxTrace.FncEntry(239);
                    IfxTrace.FncDataPW(239, 10,
                         _szConnectionString);
                }

                try
                {
                    // Returns false on timeout or on any exception other than an abandoned mutex,
                    // so the caller has to treat false as "not locked".
                    if (_mPool.WaitOne(WaitTime, false))
                        bAcquired = true;
                }
                catch (AbandonedMutexException)
                {
                    // An abandoned mutex is still acquired by the waiting thread, so this counts
                    // as locked.
                    bAcquired = true;
                }
                catch
                {
                }

                IfxTrace.FncRetcode(239);

                return bAcquired;
            }


            /// <summary>
            /// ReleaseMutex has to run on the thread that acquired the mutex. Otherwise it throws
            /// ApplicationException.
            /// </summary>
            internal void UnlockPool()
            {
                if (IfxTrace.IsTraceOn())
                {
                    IfxTrace.FncEntry(240);
                    IfxTrace.FncDataPW(240, 10,
                         _szConnectionString);
                }
                _mPool.ReleaseMutex();

                IfxTrace.FncRetcode(240);
            }


        }

        /// <summary>
        /// Work object for pool maintenance threads. The original connection is needed only by
        /// PopulateThisPool.
        /// </summary>
        internal sealed class ThreadedPoolProcessor
        {
            private IfxConnPoolWrapper _Pool;
            private IfxConnection _originalConnection;

            internal ThreadedPoolProcessor(IfxConnPoolWrapper Pool)
            {
                _Pool = Pool;
            }

            internal ThreadedPoolProcessor(IfxConnPoolWrapper Pool, IfxConnection originalConnection)
            {
                _Pool = Pool;
                _originalConnection = originalConnection;
            }

            /// <summary>
            /// Stops a live populator thread, then closes every connection in the list with
            /// Close(false), which also decrements the connection counter. A failing close is
            /// ignored, so the rest are still closed.
            /// </summary>
            internal void FlushThisPool()
            {
                // The head is read before the populator is aborted. A node added afterwards at the
                // head is not visited.
                IfxConnWrapper pConn = _Pool._pFirstConn;

                if (_Pool._populatorThread != null && _Pool._populatorThread.IsAlive)
                {
                    try
                    {
                        _Pool._populatorThread.Abort();
                    }
                    catch (Exception ex)
                    {
                        ex = ADP.TraceException(ex);
                    }
                }

                for (; pConn != null; pConn = pConn._pNextConn)
                {
                    try
                    {
                        pConn.Close(false);
                    }
                    catch
                    {
                    }
                }
            }

            /// <summary>
            /// Opens and closes new connections on the original connection string until _iPoolConns
            /// reaches _iMinPoolSize. The first exception ends population, and the finally block
            /// always clears _populatorThread.
            /// </summary>
            internal void PopulateThisPool()
            {
                try
                {
                    try
                    {
                        while (_Pool._iPoolConns < _Pool._iMinPoolSize)
                        {
                            IfxConnection connection = new IfxConnection();
                            // Copies the original connection string so each new connection lands
                            // in the same pool.
                            connection.ConnectionString = _originalConnection.connectionString;
                            connection._bPopulatingPool = true;
                            // New connections are marked as populating, and as XA when the pool is
                            // an XA pool.
                            connection._bPopulatingXAPool = _Pool._bXA;
                            connection.Open();
                            connection.Close();
                        }
                    }
                    catch (Exception ex)
                    {
                        ex = ADP.TraceException(ex);
                    }
                }
                finally
                {
                    _Pool._populatorThread = null;
                }
            }
        }

        internal enum OnOffTypes
        {
            OFF = 0, 
            ON = 1
        }
        
        /// <summary>
        /// Holds the sizes of interop structures together with environment and version fields, all
        /// as 32-bit ints in declaration order.
        /// </summary>
        internal struct IfxSQLInitializeADONETParams
        {
            internal int iSize;
            internal int iSizeSqlocvcbx;
            internal int iSizeCSM_LOBPOSN;
            internal int iSizeCLI_FetchInfo;
            internal int iSizeIfxFetchScrollParameters;
            internal int iSizeIfxGetWorkingDataSetParameters;            
            internal int iSizeDDHeader;
            internal int iSizeDDValue;
            internal int iSizeDDExtHeader;
            internal int iSizedb2_cs_cdpg;
            internal int iSizedb2_mvs_cdpg;
            internal int iSizedb_cdpg;
            internal int iSizeCLI_GETDATAINFO;
            internal int iSizeCLI_LOCATOR_ELEMENT;
            internal int iSizeCLIENT_LOCATOR_INFO;
            internal int iSizeIfxParamInfo;
            internal int iSizeIfxDeleteWcoParameters; 
            internal int iSizeIfxExecResultSetParameters;
            internal int iSizeIfxBulkCopyFirstRowParameters; 
            internal int iSizeIfxBulkCopyOneRowParameters;
            internal int iSizeIfxExecDirectParameters;
            internal int iSizeIfxNmpSetiInfo;
            internal int iSizeIfxSQLConnectADONETParams;
            internal int iSizeIfxSQLGetConnAttribsADONETParams;
            internal int iSizedb2UCDataInfoList;
            internal int iEnableIfxEnv;
            internal int iMajorVersion;
            internal int iMinorVersion;
            internal int iFixPackNum;
            internal int iBuildDate;
        } // SQLINITIALIZE_ADONET_PARAMS;
		/// <summary>
		/// Bit flags. ALLDEFINED is the OR of the four lower flags, 1|2|4|8 = 0xF. BADINIT is a
		/// separate high bit outside that mask.
		/// </summary>
		public enum  IFX_PROV_FUNC
        {
			NONE              = 0x00000000,
			ENUMERATION       = 0x00000001,
			DISCOVERY         = 0x00000002,
			CREATEDB          = 0x00000004,
			DIRECTCONNECT     = 0x00000008,
			ALLDEFINED        = 0x0000000F,
			BADINIT           = 0x40000000 /* Make sure we notice */
        }
    }
}
