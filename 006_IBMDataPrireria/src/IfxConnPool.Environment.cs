/*
 * Sets up and tears down the process-wide native environment handle that pooled connections share,
 * and maps the current transaction onto connection settings. GetIfxConnPool initializes once under
 * double-checked locking. It reads tuning switches from environment variables, loads the native
 * driver, and checks that native and managed struct sizes and the driver version agree. It then
 * creates the pool mutexes, the close-check timer, the connection-string parsers, the password
 * cipher and the performance counters before publishing the handle. Every call adds to a shared
 * reference count; FreeIfxConnPool subtracts, and at zero releases all of that static state so the
 * next GetIfxConnPool starts over. CheckInTransaction picks a COM+ or System.Transactions
 * transaction and can copy its isolation level into the settings through Trans2DataIsolevel.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using System.Threading;
using db_cdpg = IBM.Data.DB2.db_cdpg;
using db2_cs_cdpg = IBM.Data.DB2.db2_cs_cdpg;
using db2_mvs_cdpg = IBM.Data.DB2.db2_mvs_cdpg;
using db2UCDataInfoList = IBM.Data.DB2.db2UCDataInfoList;

namespace IBM.Data.Prireria
{

	/// <summary>
	/// IfxConnPool represents the connection handle.
	/// There should be one per unique combination of 
	/// Database Server and Client Locale from all the connections
	/// in this process.
	/// </summary>
	public sealed partial class IfxConnPool
	{
		/// <summary>
		/// Returns the shared environment handle, creating it on first use. A failed driver load
		/// does not throw here: the exception is recorded in _mInitException and -1 is returned as
		/// the handle. Each call, including the one that initializes, adds one reference that
		/// FreeIfxConnPool must later take away.
		/// </summary>
		internal IntPtr GetIfxConnPool()
		{
			Ifx32.RETCODE	wWStatus  = Ifx32.RETCODE.SUCCESS;

			IfxTrace.FncEntry(Ifx_Function.IFX_F_GETIFXCONNPOOL);

			// if _hEnv is IntPtr zero, then this is the first time connecting
			// to this server and client locale
			if (IfxConnPool._hEnv == IntPtr.Zero)
			{
				// The unlocked check above keeps the common path free of locking once the handle
				// exists. The second check inside the lock stops two threads that both saw zero
				// from initializing twice.
				lock(this)
				{
					if (IfxConnPool._hEnv == IntPtr.Zero)
					{
						// Console tracing is configured before anything else, so the later steps
						// can already be traced.
						IfxTrace.ConsoleTraceSetting = GetEnvVarBool("IfxNMPTRACE", false);
						if (IfxTrace.ConsoleTraceSetting == true)
						{
							// The timestamp switch is read only when console tracing is on;
							// otherwise bTS keeps whatever value it already had.
							IfxStringBuilderTS.bTS = GetEnvVarBool("IfxNMPTRACETS", false);
						}

						// These pooling switches are read once per initialization. Changing the
						// environment variables later has no effect until the reference count
						// reaches zero and the handle is rebuilt.
						IfxConnPool._bPoolingMax = GetEnvVarBool("IfxNMPPOOLINGMAX", true);
						IfxConnPool._bPoolDump = GetEnvVarBool("IfxNMPPOOLDUMP", false);
						IfxConnPool._bPoolDumpReal = GetEnvVarBool("IfxNMPPOOLDUMPREAL", false);
						IfxConnPool._bPoolMemDump = GetEnvVarBool("IfxNMPPOOLMEMDUMP", false);
						IfxConnPool._bPoolingNoClose = GetEnvVarBool("IfxNMPPOOLNOCLOSE", false);
						IfxConnPool._bPoolingDisable = GetEnvVarBool("IfxNMPPOOLOFF", false);
						
						// This step can only clear _bPooling. When IfxNMPPOOLOFF is not set, the
						// existing value of _bPooling is kept unchanged.
						if (IfxConnPool._bPoolingDisable)
						{
							IfxConnPool._bPooling = false;
						}
						
						IfxConnPool._bPoolingNoXA = GetEnvVarBool("IfxNMPPOOLINGNOXA", false);		// Disable XA logic (mostly for debug)
						IfxConnPool._bPoolSVT_T3 = GetEnvVarBool ("IfxNMP_SVT_T3", false);
						// A true value set before initialization wins. The environment variable
						// can only turn this flag on, never off.
						if (IfxConnPool._bForceCTC == false)
						{
							IfxConnPool._bForceCTC = GetEnvVarBool("IfxNMPFORCECTC", false);	// force rowcount semantics on prepare
						}
						// Static latch per connection
						bool bStatic = GetEnvVarBool("IfxNMP_STATIC_LATCH", false);
						// The variable is first read as a boolean, and a true reading gives level
						// 1. Otherwise the same variable is read again as an integer, with 0 as
						// the default.
						if (bStatic)
						{
							IfxConnPool._iStaticLatchEnvVar = 1;
						}
						else
						{
							IfxConnPool._iStaticLatchEnvVar = GetEnvVarInt("IfxNMP_STATIC_LATCH", 0);
						}

						// Only when this switch is on do the extended struct size checks further
						// down run.
						bool bCheckStructs = GetEnvVarBool("IfxNMPCHECKSTRUCTS", false);	// check native and managed struct sizes
						// Stays zero until SQLInitializeADONET fills it, and becomes -1 if any
						// step in the try block throws. It is copied into _hEnv only at the very
						// end.
						IntPtr hEnvNew = IntPtr.Zero;
						try
						{
							// Do Interop Init
							UnsafeNativeMethods.IfxInterop.Init();

							// When the interop layer reports bIfxctc, no provider function bits
							// are set. Otherwise its iMask is cast directly into the IFX_PROV_FUNC
							// flags.
							if (UnsafeNativeMethods.IfxInterop.bIfxctc)
								IfxConnPool._eProviderFunction = IFX_PROV_FUNC.NONE;
							else
								IfxConnPool._eProviderFunction = (IFX_PROV_FUNC)UnsafeNativeMethods.IfxInterop.iMask;
												
							// loading connection driver
							IfxSQLInitializeADONETParams oIfxSQLInitializeADONETParams = new IfxSQLInitializeADONETParams();
							// The managed size travels in iSize so the native side can report its
							// own view back. The value is compared again after the call.
							oIfxSQLInitializeADONETParams.iSize = (Int32)Marshal.SizeOf(typeof(IfxSQLInitializeADONETParams));
							// -1 marks the extended size fields as not filled in. If the native
							// side leaves it at -1, the extended checks are skipped even when
							// IfxNMPCHECKSTRUCTS is on.
							oIfxSQLInitializeADONETParams.iSizeSqlocvcbx = -1;
							oIfxSQLInitializeADONETParams.iEnableIfxEnv = 1;
						
							// gather driver type
							IfxConnPool._eProviderType = (IfxConnPool.Ifx_DRIVER_TYPE)UnsafeNativeMethods.IfxInterop.iDriverType;
							
							// Check if Trace is ON, native side needs to do the same
							IfxTrace.CheckIfxTrace();

							//-------------------------------------
							// Enhanced Debugging Time
							//
							IntPtr pHandle = IntPtr.Zero;
							// Enhanced debugging is set up only when the named event already
							// exists. If OpenEvent returns zero, nothing more is done.
							try
							{
								// Only do this work if the "toggle" has been thrown.
								pHandle = SafeNativeMethods.OpenEvent(0x00020002u, // READ_CONTROL | EVENT_MODIFY_STATE
									false,
									_szDebugEvent);
								if (pHandle != IntPtr.Zero)
								{
									IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.ENHANCED_DEBUGGING_OPENING);
									GetAndSetRemoteDebugString(pHandle);
								}
							}
							catch (Exception e)
							{
								// Expected when enhanced debugging has not been set up.
								// Security violations are not swallowed.
								IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.ENHANCED_DEBUGGING_NOT_SET);

								// Only an InvalidOperationException whose message contains
								// "Security violation" is rethrown; every other failure is traced
								// and ignored. The rethrown exception still lands in the outer
								// catch, which records it and marks the handle as failed.
								if (e.GetType() == typeof(System.InvalidOperationException))
								{
									if (e.Message.IndexOf("Security violation") >= 0)
									{
										throw;
									}
								}
							}
							finally
							{
								// The event handle is needed only while GetAndSetRemoteDebugString
								// runs, so it is closed whether or not that call threw.
								if (pHandle != IntPtr.Zero)
								{
									SafeNativeMethods.CloseHandle(pHandle);
									pHandle = IntPtr.Zero;
								}
							}

							// Describes the calling process, thread and AppDomain and is handed to
							// the native initializer. The length is passed in bytes, two per
							// UTF-16 character, so a 70-character string is passed as 140.
							String sy = " DateTime " + DateTime.Now + " Process " +
								System.Diagnostics.Process.GetCurrentProcess().Id + " Thread " +
								Thread.CurrentThread.ManagedThreadId + " AppDomain " +
								AppDomain.CurrentDomain;

							IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.BEFORE_INITIALIZE_ADONET, IfxConnPool._hEnv);

							// Fills the new environment handle and the memory pool handle, and
							// writes version and struct size fields back into the parameter block.
							// The memory pool handle goes straight into its static field, while
							// the environment handle stays local until publication.
							wWStatus = (Ifx32.RETCODE)UnsafeNativeMethods.Ifx32.SQLInitializeADONET(
								out hEnvNew,		// this is the connection handle variable so we can save it
								out IfxConnPool._hEnvMemPool,	// this is the memory pool handle
								sy,
								sy.Length * 2,
								ref oIfxSQLInitializeADONETParams
							);

							IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.AFTER_INITIALIZE_ADONET, hEnvNew);
							IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.AFTER_INITIALIZE_ADONET_MEMPOOL, IfxConnPool._hEnvMemPool);

							// A mismatch between the native and managed structs causes native AVs
							// in random places, so the sizes are sanity checked here
							// and an exception is raised from InitializationFailed.
							// This is checked once per process
							String sExceptionEmbed = "";
							// Runs before the return code is looked at, so a layout mismatch is
							// reported even if the native call also failed. The message embeds the
							// native size, then the managed size, for example "48, 52". Index "0"
							// marks this outer block.
							if (oIfxSQLInitializeADONETParams.iSize != (Int32)Marshal.SizeOf(typeof(IfxSQLInitializeADONETParams)))
							{
								sExceptionEmbed = oIfxSQLInitializeADONETParams.iSize.ToString(CultureInfo.InvariantCulture)
									+ ", "
									+ ((Int32)Marshal.SizeOf(typeof(IfxSQLInitializeADONETParams))).ToString(CultureInfo.InvariantCulture);
								throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "0", sExceptionEmbed);
							}
							// Any version other than the single accepted major, minor and fix pack
							// triple is rejected. The message carries both the loaded version and
							// the expected one.
							if (oIfxSQLInitializeADONETParams.iMajorVersion != 9 ||
								oIfxSQLInitializeADONETParams.iMinorVersion != 5 ||
								oIfxSQLInitializeADONETParams.iFixPackNum != 3)
							{
								throw ADP.InitializationFailed(ADP.LOADED_DRIVER_VERSION_MISMATCH,
									oIfxSQLInitializeADONETParams.iMajorVersion.ToString(CultureInfo.InvariantCulture) + "." +
									oIfxSQLInitializeADONETParams.iMinorVersion.ToString(CultureInfo.InvariantCulture) + "." +
									oIfxSQLInitializeADONETParams.iFixPackNum.ToString(CultureInfo.InvariantCulture),
									9.ToString(CultureInfo.InvariantCulture) + "." +
									5.ToString(CultureInfo.InvariantCulture) + "." +
									3.ToString(CultureInfo.InvariantCulture)
								);
							}
							// A different build stamp is only traced, not rejected, so a driver
							// with the accepted version still loads.
							if (oIfxSQLInitializeADONETParams.iBuildDate != 20081118)
							{
								IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.LOADED_DRIVER_BUILD_MISMATCH, oIfxSQLInitializeADONETParams.iBuildDate, 20081118);
							}

							if (bCheckStructs)
							{
								// Runs only when IfxNMPCHECKSTRUCTS is set and the native side
								// replaced the -1 in iSizeSqlocvcbx. Each comparison throws with
								// its own index string, "1" through "24", so the message shows
								// which struct differs.
								if (oIfxSQLInitializeADONETParams.iSizeSqlocvcbx != -1)
								{
									if (oIfxSQLInitializeADONETParams.iSizeSqlocvcbx != (Int32)Marshal.SizeOf(typeof(Sqlocvcbx)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeSqlocvcbx.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(Sqlocvcbx))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "1", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeCSM_LOBPOSN != (Int32)Marshal.SizeOf(typeof(CSM_LOBPOSN)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeCSM_LOBPOSN.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(CSM_LOBPOSN))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "2", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeCLI_FetchInfo != (Int32)Marshal.SizeOf(typeof(CLI_FetchInfo)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeCLI_FetchInfo.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(CLI_FetchInfo))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "3", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxFetchScrollParameters != (Int32)Marshal.SizeOf(typeof(IfxFetchScrollParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxFetchScrollParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxFetchScrollParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "4", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxGetWorkingDataSetParameters != (Int32)Marshal.SizeOf(typeof(IfxGetWorkingDataSetParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxGetWorkingDataSetParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxGetWorkingDataSetParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "5", sExceptionEmbed);
									}
									// Unlike the other checks, this one compares the native
									// DDHeader size with the managed DDHeader and DDValue sizes
									// added together. For example, 16 plus 24 must equal a native
									// value of 40.
									if (oIfxSQLInitializeADONETParams.iSizeDDHeader !=	((Int32)Marshal.SizeOf(typeof(DDHeader)) + (Int32)Marshal.SizeOf(typeof(DDValue))))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeDDHeader.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(DDHeader)) + (Int32)Marshal.SizeOf(typeof(DDValue))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "6", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeDDValue != (Int32)Marshal.SizeOf(typeof(DDValue)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeDDValue.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(DDValue))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "7", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeDDExtHeader != (Int32)Marshal.SizeOf(typeof(DDExtHeader)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeDDExtHeader.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(DDExtHeader))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "8", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizedb2_cs_cdpg != (Int32)Marshal.SizeOf(typeof(db2_cs_cdpg)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizedb2_cs_cdpg.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(db2_cs_cdpg))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "9", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizedb2_mvs_cdpg != (Int32)Marshal.SizeOf(typeof(db2_mvs_cdpg)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizedb2_mvs_cdpg.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(db2_mvs_cdpg))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "10", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizedb_cdpg != (Int32)Marshal.SizeOf(typeof(db_cdpg)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizedb_cdpg.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(db_cdpg))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "11", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeCLI_GETDATAINFO != (Int32)Marshal.SizeOf(typeof(CLI_GETDATAINFO)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeCLI_GETDATAINFO.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(CLI_GETDATAINFO))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "12", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeCLI_LOCATOR_ELEMENT != (Int32)Marshal.SizeOf(typeof(CLI_LOCATOR_ELEMENT)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeCLI_LOCATOR_ELEMENT.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(CLI_LOCATOR_ELEMENT))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "13", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeCLIENT_LOCATOR_INFO != (Int32)Marshal.SizeOf(typeof(CLIENT_LOCATOR_INFO)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeCLIENT_LOCATOR_INFO.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(CLIENT_LOCATOR_INFO))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "14", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxParamInfo != (Int32)Marshal.SizeOf(typeof(IfxParamInfo)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxParamInfo.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxParamInfo))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "15", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxDeleteWcoParameters != (Int32)Marshal.SizeOf(typeof(IfxDeleteWcoParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxDeleteWcoParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxDeleteWcoParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "16", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxExecResultSetParameters != (Int32)Marshal.SizeOf(typeof(IfxExecResultSetParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxExecResultSetParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxExecResultSetParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "17", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxBulkCopyFirstRowParameters != (Int32)Marshal.SizeOf(typeof(IfxBulkCopyFirstRowParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxBulkCopyFirstRowParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxBulkCopyFirstRowParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "18", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxBulkCopyOneRowParameters != (Int32)Marshal.SizeOf(typeof(IfxBulkCopyOneRowParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxBulkCopyOneRowParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxBulkCopyOneRowParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "19", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxExecDirectParameters != (Int32)Marshal.SizeOf(typeof(IfxExecDirectParameters)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxExecDirectParameters.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxExecDirectParameters))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "20", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxNmpSetiInfo != (Int32)Marshal.SizeOf(typeof(IfxNmpSetiInfo)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxNmpSetiInfo.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxNmpSetiInfo))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "21", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxSQLConnectADONETParams != (Int32)Marshal.SizeOf(typeof(IfxSQLConnectADONETParams)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxSQLConnectADONETParams.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(IfxSQLConnectADONETParams))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "22", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizedb2UCDataInfoList != (Int32)Marshal.SizeOf(typeof(db2UCDataInfoList)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizedb2UCDataInfoList.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(db2UCDataInfoList))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "23", sExceptionEmbed);
									}
									if (oIfxSQLInitializeADONETParams.iSizeIfxSQLGetConnAttribsADONETParams != (Int32)Marshal.SizeOf(typeof(ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams)))
									{
										sExceptionEmbed =
											oIfxSQLInitializeADONETParams.iSizeIfxSQLGetConnAttribsADONETParams.ToString(CultureInfo.InvariantCulture)
											+ ", "
											+ ((Int32)Marshal.SizeOf(typeof(ConnSettingsFromXmlConfig.IfxSQLGetConnAttribsADONETParams))).ToString(CultureInfo.InvariantCulture);
										throw ADP.InitializationFailed(ADP.SIZED_STRUCT_UNEXPECTED_IfxSQLInitializeADONETParams_Size, "24", sExceptionEmbed);
									}
								}
							}

							// A failing return code is reported only after all the layout and
							// version checks have passed.
							if (wWStatus != Ifx32.RETCODE.SUCCESS)
							{
								throw ODC.CantAllocateEnvironmentHandle(wWStatus);
							}


						}	// try loading driver
						catch (Exception oException)
						{
							// Every failure in the load block ends here, including the layout and
							// version exceptions. The exception is kept and -1 becomes the
							// published handle, so later calls skip initialization until
							// FreeIfxConnPool resets the handle to zero.
							IfxConnPool._mInitException = oException;
							hEnvNew = (IntPtr)(-1);
						}

						// loaded
						IfxConnPool._iRefcount = 0;

						// init pooling data
						IfxConnPool._iConnections = 0;
						// Initialization continues even after a load failure, so the counters,
						// mutexes and parsers below exist whether or not the handle is valid.
						IfxConnPool._iPooledConnections = 0;
						IfxConnPool._iPeakPooled = 0;
						IfxConnPool._iPools = 0;
						IfxConnPool._pFirstPool = null;

						// we want multiple readers for pool
						IfxConnPool._mEntirePool = new Mutex();

						// we also want multiple readers for decrypting passwords
						IfxConnPool._mCryptoMutex = new Mutex();

						// so we don't have to allocate stack frames or allocate over and over again
						_buffer = new CNativeBuffer(16);

						// listen for DIED connections?
						if (IfxConnPool._bTimerNotNeeded == false)
						{
							// The timer state shares _buffer with the pool, so CheckClose works in
							// the same native buffer. iTimerCheckTime serves as both the first
							// delay and the period.
							IfxConnPool._mTimerState = new CheckCloseState();
							IfxConnPool._mTimerState._buffer = _buffer;
							IfxConnPool._mTimerDelegate = new TimerCallback(CheckClose);
							IfxConnPool._mCloseTimer = new Timer(IfxConnPool._mTimerDelegate,
										IfxConnPool._mTimerState, iTimerCheckTime, iTimerCheckTime);	// we want to check every second
						}

						// does not need to be serialized into every connection object
						_parserConnectionString = new Regex(regexConnectionString, RegexOptions.Compiled | RegexOptions.ExplicitCapture);	// IfxConnPool.regexConnectionString

						// does not need to be serialized into every connection object
						_parserConnectionStringPwd = new Regex(regexConnectionStringPwd, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
						// With ExplicitCapture, only the named groups in these password patterns
						// produce captures.
						_parserConnectionStringPwd2 = new Regex(regexConnectionStringPwd2, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
						_parserConnectionStringPassword = new Regex(regexConnectionStringPassword, RegexOptions.Compiled | RegexOptions.ExplicitCapture);
						_parserConnectionStringPassword2 = new Regex(regexConnectionStringPassword2, RegexOptions.Compiled | RegexOptions.ExplicitCapture);

						// The DES provider and its key are created once per initialization and
						// then shared by all connections for password handling.
						IfxConnPool._des =  new DESCryptoServiceProvider();


						byte[] bytes = new byte[8];

						// _Key is refilled with random bytes, and bytes 12 to 19 become the DES
						// key, so _Key must hold at least 20 bytes or Array.Copy throws. Such an
						// exception falls outside the load try block and leaves _hEnv at zero, so
						// the next call tries initialization again.
						RandomNumberGenerator.Create().GetBytes(_Key);	// an all-zero key is a weak DES key that the Key setter refuses
						Array.Copy(_Key, 12, bytes, 0, 8);
						_des.Key = bytes;
						// Only the key is regenerated here; the IV is taken as it stands in _IV.
						_des.IV = _IV;

						// we use Demand permission on all properties and on each method
						// we're just creating var for perf

						PerformanceCounterPermission p = new PerformanceCounterPermission();
						// The assert covers the counter creation below, so callers further up the
						// stack need not hold that permission themselves.
						p.Assert();		// none of the code calling this function will need permission

						// Need ASSERT here, but we really need to make sure this can be
						// used in Safe contexts (like Asp.Net)
						try
						{
							// The first counter works as a probe. If it cannot be created,
							// _bPerfCounters is cleared and the other five are never attempted.
							// The false argument opens each counter as writable.
							perfCounterPooledAndNonPooledConnections = new PerformanceCounter(
								".NET CLR Data", // Category Name
								"SqlClient: Current # pooled and nonpooled connections", // Counter Name
								"defaultdomain",// Instance Name
								false);
						}
						catch
						{
							IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.PERF_COUNTERS_OFF);
							_bPerfCounters = false;
						}
						// These should work if the first one was created, but they are here just to be careful...
						if (_bPerfCounters)
						{
							perfCounterPooledConnections = new PerformanceCounter(
								".NET CLR Data", // Category Name
								"SqlClient: Current # pooled connections", // Counter Name
								"defaultdomain",// Instance Name
								false);

							perfCounterNumberOfPools = new PerformanceCounter(
								".NET CLR Data", // Category Name
								"SqlClient: Current # connection pools", // Counter Name
								"defaultdomain",// Instance Name
								false);

							perfCounterMaxPooledConnections = new PerformanceCounter(
								".NET CLR Data", // Category Name
								"SqlClient: Peak # pooled connections", // Counter Name
								"defaultdomain",// Instance Name
								false);

							perfCounterTotalFailedConnects = new PerformanceCounter(
								".NET CLR Data", // Category Name
								"SqlClient: Total # failed connects", // Counter Name
								"defaultdomain",// Instance Name
								false);

							perfCounterTotalFailedCommands = new PerformanceCounter(
								".NET CLR Data", // Category Name
								"SqlClient: Total # failed commands", // Counter Name
								"defaultdomain",// Instance Name
								false);

							// Writing RawValue directly resets each counter to zero for the new
							// environment.
							perfCounterPooledAndNonPooledConnections.RawValue = 0;
							perfCounterPooledConnections.RawValue = 0;
							perfCounterNumberOfPools.RawValue = 0;
							perfCounterMaxPooledConnections.RawValue = 0;
							perfCounterTotalFailedConnects.RawValue = 0;
							perfCounterTotalFailedCommands.RawValue = 0;
						}

						// publish the handle only after everything above is ready
						Thread.MemoryBarrier();
						// The barrier keeps the stores above from being reordered after this one.
						// A thread that sees a nonzero _hEnv through the unlocked check therefore
						// also sees the mutexes, parsers and counters.
						IfxConnPool._hEnv = hEnvNew;
					}
				}
			}

			// Interlocked keeps the count exact when threads that skipped the lock arrive at the
			// same time. Because initialization reset the count to zero, the first caller brings
			// it to 1.
			Interlocked.Increment(ref IfxConnPool._iRefcount);

			// Traces the handle and count after the increment. A value of -1 here shows that
			// loading failed.
			IfxTrace.FncData(Ifx_Function.IFX_F_GETIFXCONNPOOL, Ifx_TraceData.HENV_AND_REFCOUNT, _hEnv, _iRefcount);
			IfxTrace.FncRetcode(Ifx_Function.IFX_F_GETIFXCONNPOOL, (int)Ifx32.RETCODE.SUCCESS);

			return IfxConnPool._hEnv;
		}

		// ---------------------------------------------------------------------
		// FreeIfxConnPool
		//
		internal static void FreeIfxConnPool()
		{
			// Takes away one reference, and only the caller that brings the count to zero tears
			// everything down. Teardown does not take the lock used by GetIfxConnPool.
			IfxTrace.FncEntry(Ifx_Function.IFX_F_FREEIFXCONNPOOL);

			if (Interlocked.Decrement(ref IfxConnPool._iRefcount) == 0)
			{
				// The timer is disposed first, so CheckClose stops firing before the state it is
				// handed is released.
				if (IfxConnPool._mCloseTimer != null)
				{
					IfxConnPool._mCloseTimer.Dispose();
					IfxConnPool._mCloseTimer = null;
					IfxConnPool._mTimerState = null;
				}
				// lose parser
				_parserConnectionString = null;

				// lose the password hide parsers
				_parserConnectionStringPwd = null;
				_parserConnectionStringPwd2 = null;
				_parserConnectionStringPassword = null;
				_parserConnectionStringPassword2 = null;

				_eventLog = null;

				// Close the Debugger Support resources
				if (_DebuggerSupportRemoteEvent != null)
				{
					// The debugger support events and memory handles are each closed and nulled,
					// or zeroed. A handle that was never opened is skipped.
					_DebuggerSupportRemoteEvent.Close();
					_DebuggerSupportRemoteEvent = null;
				}
				if (_DebuggerSupportConnEvent != null)
				{
					_DebuggerSupportConnEvent.Close();
					_DebuggerSupportConnEvent = null;
				}
				if (_DebuggerSupportDebugStrMemory != IntPtr.Zero)
				{
					SafeNativeMethods.CloseHandle(_DebuggerSupportDebugStrMemory);
					_DebuggerSupportDebugStrMemory = IntPtr.Zero;
				}
				if (_DebuggerSupportConnectMemory != IntPtr.Zero)
				{
					SafeNativeMethods.CloseHandle(_DebuggerSupportConnectMemory);
					_DebuggerSupportConnectMemory = IntPtr.Zero;
				}


				// close perf counters...
				if (perfCounterPooledAndNonPooledConnections != null)
				{
					// Each counter that was created is closed. When the probe counter failed, all
					// of these fields are still null, so the whole group is skipped.
					perfCounterPooledAndNonPooledConnections.Close();
					perfCounterPooledAndNonPooledConnections = null;
				}
				if (perfCounterPooledConnections != null)
				{
					perfCounterPooledConnections.Close();
					perfCounterPooledConnections = null;
				}
				if (perfCounterNumberOfPools != null)
				{
					perfCounterNumberOfPools.Close();
					perfCounterNumberOfPools = null;
				}
				if (perfCounterMaxPooledConnections != null)
				{
					perfCounterMaxPooledConnections.Close();
					perfCounterMaxPooledConnections = null;
				}
				if (perfCounterTotalFailedConnects != null)
				{
					perfCounterTotalFailedConnects.Close();
					perfCounterTotalFailedConnects = null;
				}
				if (perfCounterTotalFailedCommands != null)
				{
					perfCounterTotalFailedCommands.Close();
					perfCounterTotalFailedCommands = null;
				}


				// Free the memory pool
				if (IfxConnPool._hEnvMemPool != IntPtr.Zero)
				{
					// The memory pool is freed before the environment handle. The field is zeroed
					// even if it was already zero.
					UnsafeNativeMethods.Ifx32.SQLFreeMemPoolADONET(IfxConnPool._hEnvMemPool);
				}
				IfxConnPool._hEnvMemPool = IntPtr.Zero;

				IfxTrace.FncData(Ifx_Function.IFX_F_FREEIFXCONNPOOL, Ifx_TraceData.CLOSING_HENV, _hEnv);
				// -1 marks a failed load from GetIfxConnPool, where no native environment was
				// created, so SQLFreeHandle is skipped in that case.
				if (IfxConnPool._hEnv != (IntPtr)(-1))
				{
					// close handle
					UnsafeNativeMethods.Ifx32.SQLFreeHandle((short)Ifx32.SQL_HANDLE.ENV, IfxConnPool._hEnv);
				}			

				try
				{
					// Errors while closing _mUciEnvWrapper are ignored, so the rest of the
					// teardown still runs.
					if(null != _mUciEnvWrapper)
					{
						_mUciEnvWrapper.Close();
					}
				}
				catch(Exception )
				{
				}

				// close object that protects pool chain
				if (null != IfxConnPool._mEntirePool)
				{
					IfxConnPool._mEntirePool.Close();
					IfxConnPool._mEntirePool = null;
				}

				// close object that protects our certificate
				if (IfxConnPool._mCryptoMutex != null)
				{
					IfxConnPool._mCryptoMutex.Close();
					IfxConnPool._mCryptoMutex = null;
				}

				if (_DebuggerSupportGeneratedIdMutex != null)
				{
					_DebuggerSupportGeneratedIdMutex.Close();
					_DebuggerSupportGeneratedIdMutex = null;
				}

				IfxTrace.CloseTraceConsole();

				// Setting the handle back to zero makes the next GetIfxConnPool run the full
				// initialization again, including rereading every environment variable.
				IfxConnPool._hEnv = (IntPtr)0;

				// Runs last, after every static resource above has been released.
				IfxConnection.ResetConnPoolRef();
			}

			IfxTrace.FncData(Ifx_Function.IFX_F_FREEIFXCONNPOOL, Ifx_TraceData.FINAL_REFCOUNT, _iRefcount);
			IfxTrace.FncRetcode(Ifx_Function.IFX_F_FREEIFXCONNPOOL, (int)Ifx32.RETCODE.SUCCESS);
		}

		// ---------------------------------------------------------------------
		// convert from transaction isolation levels to data isolation levels
		//
		internal static IsolationLevel Trans2DataIsolevel(System.Transactions.IsolationLevel isolevel)
			{
			// Maps each System.Transactions level to the System.Data level of the same name; for
			// example, a RepeatableRead transaction yields IsolationLevel.RepeatableRead.
			// Unspecified, and any value not listed, map to Unspecified.
			switch(isolevel)
				{
				case System.Transactions.IsolationLevel.Chaos:
					return IsolationLevel.Chaos;

				case System.Transactions.IsolationLevel.ReadCommitted:
					return IsolationLevel.ReadCommitted;

				case System.Transactions.IsolationLevel.ReadUncommitted:
					return IsolationLevel.ReadUncommitted;

				case System.Transactions.IsolationLevel.RepeatableRead:
					return IsolationLevel.RepeatableRead;

				case System.Transactions.IsolationLevel.Serializable:
					return IsolationLevel.Serializable;
				case System.Transactions.IsolationLevel.Snapshot:
					return IsolationLevel.Snapshot;

				case System.Transactions.IsolationLevel.Unspecified:
				default:
					return IsolationLevel.Unspecified;
				}
			}


		// ---------------------------------------------------------------------
		// determine GLOBAL transaction context that we belong with
		//
		static void CheckInTransaction(
			IfxConnSettingsInternal pSettingsInternal,
			ref Boolean bInTxn,
			ref Object oTxn,
			ref Guid xID)
		{
			// Sets bInTxn, and sets oTxn and xID from the transaction it finds, looking at the
			// COM+ context first and the ambient System.Transactions transaction second. It may
			// also write _iIsoLevel and _bSkipEnlist in pSettingsInternal. oTxn and xID are left
			// as passed in when no transaction is taken.
			IfxTrace.FncEntry(Ifx_Function.IFX_F_CHECKINTRANSACTION);

			try { bInTxn = System.EnterpriseServices.ContextUtil.IsInTransaction; } catch (NotImplementedException) { bInTxn = false; }	// Mono has no COM+ context
			IfxTrace.FncData(Ifx_Function.IFX_F_CHECKINTRANSACTION, Ifx_TraceData.IS_DOT_NET_TXN, bInTxn);

			// The ambient transaction is used only when no COM+ transaction is active.
			if ((bInTxn == false) &&
					(System.Transactions.Transaction.Current != (System.Transactions.Transaction)null))
				{
				// GetDtcTransaction promotes the transaction to a distributed one. As a result,
				// the DistributedIdentifier read afterwards holds a real id rather than an empty
				// Guid.
				oTxn = System.Transactions.TransactionInterop.GetDtcTransaction(System.Transactions.Transaction.Current);

				// Transaction ID is taken from the System.Transactions API
				xID = System.Transactions.Transaction.Current.TransactionInformation.DistributedIdentifier;
				bInTxn = true;

				// The transaction's isolation level replaces the one in the settings only when the
				// settings ask for it.
				if (pSettingsInternal._bIsoLevelFromTransaction == true)
					{
					pSettingsInternal._iIsoLevel = Trans2DataIsolevel(System.Transactions.Transaction.Current.IsolationLevel);
					}

				// Clears any earlier skip request, because the connection will enlist in this
				// transaction.
				pSettingsInternal._bSkipEnlist = false; // We are enlisting in the DTC transaction.
				}
			else
				{
				// Just return the current context...
				if ((bInTxn == true) ||
						(pSettingsInternal._bSkipEnlist == true))
					{
					// Reached when a COM+ transaction is active, or when enlistment is to be
					// skipped.
					IfxTrace.FncData(Ifx_Function.IFX_F_CHECKINTRANSACTION, Ifx_TraceData.SKIP_ENLIST, pSettingsInternal._bSkipEnlist);

					if (pSettingsInternal._bSkipEnlist == false)
						{
						// Proceed with Enlisting inside a DTC transaction provided by the EnterpriseServices API.
						try
						{
							// Any failure while reading the COM+ transaction, its id or its
							// isolation level is wrapped by ADP.TraceException and thrown.
							oTxn = System.EnterpriseServices.ContextUtil.Transaction;
							xID = System.EnterpriseServices.ContextUtil.TransactionId;
							if (pSettingsInternal._bIsoLevelFromTransaction == true)
							{
								pSettingsInternal._iIsoLevel = Trans2DataIsolevel(System.EnterpriseServices.ContextUtil.SystemTransaction.IsolationLevel);
							}
							IfxTrace.FncData(Ifx_Function.IFX_F_CHECKINTRANSACTION, Ifx_TraceData.TRANSACTION_ID, xID.ToString());

							if (oTxn != null && IfxTrace.IsTraceOn()) // only when tracing is on
							{
								// GetIUnknownForObject adds a COM reference, so the pointer is
								// traced and then released at once to keep the count balanced.
								IntPtr pIfxTemp = System.Runtime.InteropServices.Marshal.GetIUnknownForObject(oTxn);
								IfxTrace.FncData(Ifx_Function.IFX_F_CHECKINTRANSACTION, Ifx_TraceData.ENLISTED_TXN_IUNKNOWN, pIfxTemp);
								System.Runtime.InteropServices.Marshal.Release(pIfxTemp);
							}
						}
						catch (Exception ex)
						{
							throw ADP.TraceException(ex);
						}
						}
					else
						{
						// When enlistment is skipped, bInTxn is reported true whether or not a
						// COM+ transaction exists, and oTxn and xID stay as passed in.
						bInTxn = true; // TX was enlisted with DTC before the connection object was open.
						}
					}
				else
					{
					// ...current isolation level is inconsistent with that specified in the connection string:
					if (pSettingsInternal._iIsoLevel != IsolationLevel.Unspecified)
						{
						// With no transaction of either kind and no skip request, any isolation
						// level other than Unspecified makes the call throw InvalidArgument.
						IfxTrace.FncData(Ifx_Function.IFX_F_CHECKINTRANSACTION, Ifx_TraceData.ISO_LEVEL_UNAKNOWN, pSettingsInternal._iIsoLevel.ToString());
						throw ODC.InvalidArgument();
						}
					}
				}

			// Traces the final flag, whichever branch set it.
			IfxTrace.FncRetcode(Ifx_Function.IFX_F_CHECKINTRANSACTION, bInTxn);	
			}

		}  // class IfxConnPool
}  // namespace IBM.Data.Prireria
