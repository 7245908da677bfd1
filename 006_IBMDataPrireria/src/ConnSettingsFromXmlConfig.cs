/*
 * Reads per-database connection attributes that the native client library loads from its XML
 * configuration, and merges them into a connection's settings only for keywords the connection
 * string did not already supply. The caller records each connection-string keyword with
 * SetConnStrBitmask1 before calling ProcessFromXmlConfig. ProcessFromXmlConfig then makes one
 * native call that fills connAttrsFromXmlConfig with ANSI string pointers. For every keyword not
 * marked in connStrBitmask1, it calls GetXmlConfigConnAttrib1, which converts, parses and checks
 * the value and marks xmlConfigBitmask1 when the configuration supplied it. Accepted values are
 * written into the ref settings structs or appended to the modifiedValue connection-string
 * builder, and both bitmasks use the bit positions of the Bitmask1 enum.
 */
#region Using Directives

using System;
using System.Data;
using System.Data.Common;
using System.Runtime.InteropServices;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Transactions;
using System.Threading;

using System.Runtime.Versioning;

#endregion

namespace IBM.Data.Prireria
{
    /// <summary>
    /// One instance carries state across the calls for a single connection setup: the native buffer
    /// plus the two masks, so the masks and pointers from one call influence the next.
    /// </summary>
    internal class ConnSettingsFromXmlConfig
    {
        /// <summary>
        /// Filled by reference in ProcessFromXmlConfig; until then every pointer is IntPtr.Zero, so
        /// GetXmlConfigConnAttrib1 called earlier returns null for every attribute and sets no bit.
        /// </summary>
        private IfxSQLGetConnAttribsADONETParams connAttrsFromXmlConfig = new IfxSQLGetConnAttribsADONETParams();
        /// <summary>
        /// Bits for keywords that the connection string itself supplied; only OR'ed in
        /// SetConnStrBitmask1 and never cleared here, so a keyword once marked is skipped by every
        /// later ProcessFromXmlConfig on this instance.
        /// </summary>
        private uint connStrBitmask1 = 0;
        /// <summary>
        /// Bits for keywords the configuration supplied, set inside GetXmlConfigConnAttrib1;
        /// ProcessFromXmlConfig tests this mask right after each getter call to tell a supplied
        /// value from an absent one, since both paths can leave readValue unchanged in type.
        /// </summary>
        private uint xmlConfigBitmask1 = 0;

        internal ConnSettingsFromXmlConfig() : base()
        {
        }

        /// <summary>
        /// Returns null when the pointer for attr is zero; otherwise returns a boxed value whose
        /// type depends on the keyword: int for ConnLifetime, MaxPoolSize and MinPoolSize, double
        /// for Timeout, and string for the rest. Enlist, Pooling, ConnReset and PersistSecurityInfo
        /// are lowercased. Callers unbox with matching casts, so changing a parsed type here breaks
        /// ProcessFromXmlConfig.
        /// </summary>
        internal object GetXmlConfigConnAttrib1(Bitmask1 attr)
        {
            IfxTrace.FncEntry(1391);
            object parsedValue = null;

            switch (attr)
            {
                case Bitmask1.Authentication:
                    if (connAttrsFromXmlConfig.pszAuthentication != System.IntPtr.Zero)
                    {
                        // Each literal OR'ed into xmlConfigBitmask1 equals the matching Bitmask1
                        // member (here 1 == 0x1, later 1024 == 0x400 for MaxPoolSize), because the
                        // caller tests the mask with the enum value; keep them equal when adding
                        // keywords.
                        xmlConfigBitmask1 |= 1;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszAuthentication);
                        IfxTrace.FncData(1391, 10, IfxConnectionString.LowerCaseKEYWORDS.Authentication + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.ConnLifetime:
                    if (connAttrsFromXmlConfig.pszConnLifetime != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 2;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnLifetime);

                        // A configured "30" becomes a boxed int 30, which the caller later unboxes
                        // with an (int) cast.
                        try { parsedValue = Int32.Parse((string)parsedValue); }
                        catch { ODC.InvalidArgument(); }
                        IfxTrace.FncData(1391, 20, IfxConnectionString.LowerCaseKEYWORDS.ConnectionLifetime + "=" + ((int)parsedValue).ToString());
                    }
                    break;

                case Bitmask1.Timeout:
                    if (connAttrsFromXmlConfig.pszTimeout != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 4;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTimeout);

                        // Double.Parse accepts fractional text such as "15.5"; the caller later
                        // converts the double to an int for the settings struct.
                        try { parsedValue = Double.Parse((string)parsedValue); }
                        catch { ODC.InvalidArgument(); }

                        // The value of timeout can range from 0 to 32767 
                        // So it's acceptable when parsedValue is 32767.0
                        if (((double)parsedValue) < 0 || ((double)parsedValue) > 32767)
                        {
                            // The rejected value is traced before the throw; for example a
                            // configured "40000" fails the upper bound of 32767 and ends here,
                            // while "32767" and "0" both pass.
                            IfxTrace.FncData(1391, 25, IfxConnectionString.LowerCaseKEYWORDS.ConnectionTimeout + "=" + ((double)parsedValue).ToString());
                            throw ODC.InvalidArgument();
                        }
                        IfxTrace.FncData(1391, 30, IfxConnectionString.LowerCaseKEYWORDS.ConnectionTimeout + "=" + ((double)parsedValue).ToString());

                    }
                    break;

                case Bitmask1.CurrentSchema:
                    if (connAttrsFromXmlConfig.pszCurrentSchema != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 8;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszCurrentSchema);
                        IfxTrace.FncData(1391, 40, IfxConnectionString.LowerCaseKEYWORDS.CurrentSchema + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.Enlist:
                    if (connAttrsFromXmlConfig.pszEnlist != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 16;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszEnlist);

                        // Lowercasing lets "True", "NO" or "Yes" match the lowercase literals that
                        // ProcessFromXmlConfig compares against.
                        parsedValue = (((string)parsedValue).ToLower());
                        IfxTrace.FncData(1391, 50, IfxConnectionString.LowerCaseKEYWORDS.Enlist + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.Pooling:
                    if (connAttrsFromXmlConfig.pszPooling != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 32;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPooling);

                        parsedValue = (((string)parsedValue).ToLower());
                        IfxTrace.FncData(1391, 60, IfxConnectionString.LowerCaseKEYWORDS.Pooling + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.ConnReset:
                    if (connAttrsFromXmlConfig.pszConnReset != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 64;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszConnReset);

                        parsedValue = (((string)parsedValue).ToLower());
                        IfxTrace.FncData(1391, 70, IfxConnectionString.LowerCaseKEYWORDS.ConnectionReset + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.PersistSecurityInfo:
                    if (connAttrsFromXmlConfig.pszPersistSecurityInfo != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 128;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszPersistSecurityInfo);

                        parsedValue = (((string)parsedValue).ToLower());
                        IfxTrace.FncData(1391, 80, IfxConnectionString.LowerCaseKEYWORDS.PersistSecurityInfo + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.Interrupt:
                    if (connAttrsFromXmlConfig.pszInterrupt != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 256;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszInterrupt);
                        IfxTrace.FncData(1391, 90, IfxConnectionString.LowerCaseKEYWORDS.Interrupt + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.IsolationLevel:
                    if (connAttrsFromXmlConfig.pszIsolationLevel != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 512;
                        // Returned exactly as read, with no lowercasing; the caller matches only
                        // lowercase names such as readcommitted, so any other spelling leads to an
                        // invalid-argument exception there.
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszIsolationLevel);
                        IfxTrace.FncData(1391, 100, IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.MaxPoolSize:
                    if (connAttrsFromXmlConfig.pszMaxPoolSize != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 1024;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMaxPoolSize);

                        try { parsedValue = Int32.Parse((string)parsedValue); }
                        catch { ODC.InvalidArgument(); }

                        if (((int)parsedValue) < 0)
                        {
                            IfxTrace.FncData(1391, 105, IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize + "=" + ((int)parsedValue).ToString());
                            ODC.InvalidArgument();
                        }
                        IfxTrace.FncData(1391, 110, IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize + "=" + ((int)parsedValue).ToString());
                    }
                    break;

                case Bitmask1.MinPoolSize:
                    if (connAttrsFromXmlConfig.pszMinPoolSize != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 2048;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszMinPoolSize);

                        try { parsedValue = Int32.Parse((string)parsedValue); }
                        catch { ODC.InvalidArgument(); }

                        if (((int)parsedValue) < 0)
                        {
                            IfxTrace.FncData(1391, 115, IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize + "=" + ((int)parsedValue).ToString());
                            ODC.InvalidArgument();
                        }
                        IfxTrace.FncData(1391, 120, IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize + "=" + ((int)parsedValue).ToString());
                    }
                    break;

                case Bitmask1.Security:
                    if (connAttrsFromXmlConfig.pszSecurity != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 4096;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszSecurity);
                        IfxTrace.FncData(1391, 130, IfxConnectionString.LowerCaseKEYWORDS.Security + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.ServerType:
                    if (connAttrsFromXmlConfig.pszServerType != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 8192;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszServerType);
                        IfxTrace.FncData(1391, 140, IfxConnectionString.LowerCaseKEYWORDS.ServerType + "=" + (string)parsedValue);
                    }
                    break;

                case Bitmask1.TrustedContextSystemPassword:
                    if (connAttrsFromXmlConfig.pszTrustedContextSystemPassword != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 16384;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTrustedContextSystemPassword);
                        // Unlike the other keywords, the trace records only the step number and
                        // not the value read.
                        IfxTrace.FncData(1391, 150);
                    }
                    break;

                case Bitmask1.TrustedContextSystemUserID:
                    if (connAttrsFromXmlConfig.pszTrustedContextSystemUserID != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 32768;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszTrustedContextSystemUserID);
                        IfxTrace.FncData(1391, 160, IfxConnectionString.LowerCaseKEYWORDS.TrustedContextSystemUserID + "=" + (string)parsedValue);
                    }
                    break;
                case Bitmask1.UID:
                    if (connAttrsFromXmlConfig.pszUID != System.IntPtr.Zero)
                    {
                        xmlConfigBitmask1 |= 65536;
                        parsedValue = Marshal.PtrToStringAnsi(connAttrsFromXmlConfig.pszUID);
                        IfxTrace.FncData(1391, 170, IfxConnectionString.LowerCaseKEYWORDS.uid + "=" + (string)parsedValue);
                    }
                    break;
            }
            // Exit trace and return are shared by every case, including an attr with no matching
            // case, which returns null and sets no bit.
            IfxTrace.FncRetcode(1391);
            return parsedValue;
        }

        /// <summary>
        /// Marks a keyword as supplied by the connection string so that ProcessFromXmlConfig leaves
        /// it alone; repeated calls for the same keyword are harmless because the bit is only OR'ed
        /// in.
        /// </summary>
        internal void SetConnStrBitmask1(Bitmask1 attrib)
        {
            IfxTrace.FncEntry(1390);
            connStrBitmask1 |= (uint)attrib;
            IfxTrace.FncData(1390, 10, (int)attrib);
            IfxTrace.FncRetcode(1390);
        }

        /// <summary>
        /// Tests the connection-string mask; for a single Bitmask1 member the result is true
        /// exactly when SetConnStrBitmask1 was called with it earlier on this instance.
        /// </summary>
        internal bool IsConnStrSet(Bitmask1 attrib)
        {
            IfxTrace.FncEntry(1389);
            bool isSet;

            if ((connStrBitmask1 & (uint)attrib) == 0)
                isSet = false;
            else
                isSet = true;

            IfxTrace.FncData(1390, 10, isSet);
            IfxTrace.FncRetcode(1389);

            return isSet;
        }

        // The connection attributes set in db2dsdriver.cfg file 
        // may influence connection attributes of the connection string.  
        //
        // We want the keywords set in the connection string 
        // to override the attributes set in db2dsdriver.cfg.

        // This will perform a driver callout.
        internal void ProcessFromXmlConfig(IfxConnection connection, string dbname,
                                            string server, string port,
                       string tmpClientEncAlg, string tmpAuthentication, string prevdb, string prevdb_ori,
                                            ref IfxConnPool.IfxConnSettings sSettings,
                                            ref IfxConnPool.IfxConnSettingsInternal sSettingsInternal,
                                            ref StringBuilder modifiedValue)
        {
            // readValue is reused across all keyword blocks; each block overwrites it via the
            // getter before reading it, so no value leaks from one keyword to the next.
            object readValue = null;
            IfxTrace.FncEntry(1388);

            // If connection-pool initialization recorded an exception, the method returns without
            // the native call, leaving every settings struct and modifiedValue unchanged.
            if (IfxConnPool._mInitException != null) {
                IfxTrace.FncRetcode(1388);
                return;
            }

            // Starting at ERROR means that if the native call throws and HandleUnknownErrors
            // returns instead of rethrowing, the check below still treats the call as failed.
            Ifx32.RETCODE iret = Ifx32.RETCODE.ERROR;

            try
            {
                // The native call uses the pool's shared environment handle and the database,
                // server and port to look up the configuration entry, writing string pointers into
                // connAttrsFromXmlConfig.
                iret = (Ifx32.RETCODE)
                            UnsafeNativeMethods.Ifx32.SQLGetConnAttribsADONET
                                                                 (IfxConnPool._hEnv, dbname, server, port,
                                                                 ref connAttrsFromXmlConfig);

            }
            catch (Exception e)
            {
                IfxTrace.FncData(1388, 5);

                // The connection is flagged as errored before error handling runs, and a thread
                // abort is recorded separately in its own flag.
                connection._bError = true;
                if (e is System.Threading.ThreadAbortException)
                    connection._bThreadAborted = true;

                IfxConnPool.HandleUnknownErrors("SQLGetConnAttribsADONET (Client Info)", e, true);
            }

            // Only these three return codes lead to the merge branch; any other code goes through
            // the diagnostic lookup below.
            if ((iret != Ifx32.RETCODE.SUCCESS) &&
                (iret != Ifx32.RETCODE.SUCCESS_WITH_INFO) &&
                (iret != Ifx32.RETCODE.TOLERATED_ERROR))
            {
                // Builds the exception without throwing, so its first native error number can be
                // checked before deciding whether to throw it.
                IfxException ex = (IfxException)
                    connection.HandleErrorNoThrow(IfxConnPool._hEnv, Ifx32.SQL_HANDLE.ENV, iret);
                if (ex != null && ex.Errors.Count > 0)
                {
                    // When this code is matched, the method falls through to the final trace and
                    // returns without touching any setting, because the merge branch is the else
                    // of this failure check.
                    if (ex.Errors[0].NativeError == -1531)
                    { // -1531 Could not locate requested configuration file
                        IfxTrace.FncData(1388, 10);
                        // we just ignore the return code;
                        // no parameters were set in db2dsdriver.cfg 
                    }
                    else
                    {
                        IfxTrace.FncData(1388, 20);
                        throw ex;
                    }
                }
                else
                {
                    IfxTrace.FncData(1388, 30);
                    // Reached when no diagnostic records are available, so a generic exception
                    // naming the native function is thrown instead.
                    throw new InvalidOperationException(Res.GetString("Ifx_ExceptionNoInfoMsg",
                        "SQLGetConnAttribsADONET - db2dsdriver.cfg"));
                }
            }
            else
            {
                // Authentication
                if (!this.IsConnStrSet(Bitmask1.Authentication))
                {
                    // Every block below keeps the same order: call the getter first, then test
                    // xmlConfigBitmask1, because the bit is only set inside the getter.
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.Authentication);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.Authentication) != 0)
                    {
                        // Check for the validity of clientencalg and authentication keywords
                        if (tmpClientEncAlg == null)
                        {
                            modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.Authentication + "=" + ((string)readValue) + ";");
                            tmpAuthentication = (string)readValue;
                        }
                        else
                        {
                            // With a client encryption algorithm of AES (any case), the configured
                            // authentication must be SERVER_ENCRYPT (any case) or the connection
                            // option is rejected; with any other algorithm nothing is appended and
                            // no check is made.
                            if ((tmpClientEncAlg.ToUpper().Equals("AES")) &&
                                !((string)readValue).ToUpper().Equals("SERVER_ENCRYPT"))
                            {
                                IfxTrace.FncData(1388, 1, IfxConnectionString.LowerCaseKEYWORDS.Authentication, (string)readValue);
                                IfxTrace.FncData(1388, 2, "ClientEncAlg", tmpClientEncAlg);
                                throw ADP.InvalidConnectionOption("Authentication");
                            }
                        }
                    }
                }

                //ConnectionLifetime
                if (!this.IsConnStrSet(Bitmask1.ConnLifetime))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.ConnLifetime);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.ConnLifetime) != 0)
                    {
                        // -2 is used to indicate wait forever
                        if ((int)readValue < 0)
                        {
                            // A negative lifetime is accepted only as -1, stored as -2; for
                            // example "-1" gives _iLifetime = -2, "-5" throws, and "60" stores 60.
                            if ((int)readValue == -1)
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
                            sSettingsInternal._iLifetime = (int)readValue;
                        }
                    }
                }

                //Timeout
                if (!this.IsConnStrSet(Bitmask1.Timeout))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.Timeout);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.Timeout) != 0)
                    {
                        // The double is appended in its text form, and Convert.ToInt32 rounds to
                        // the nearest even integer at .5, so 15.5 gives 16 and 14.5 gives 14.
                        modifiedValue.Append("ConnectTimeout=" + ((double)readValue).ToString() + ";");
                        sSettings._iConnectionTimeout = System.Convert.ToInt32(((double)readValue));
                    }
                }


                //CurrentSchema
                if (!this.IsConnStrSet(Bitmask1.CurrentSchema))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.CurrentSchema);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.CurrentSchema) != 0)
                    {
                        modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.CurrentSchema + "=" + ((string)readValue) + ";");
                    }
                }

                // Enlist
                if (!this.IsConnStrSet(Bitmask1.Enlist))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.Enlist);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.Enlist) != 0)
                    {
                        // Only "false" or "no" disable enlisting; any other configured value
                        // leaves _bSkipEnlist as it was.
                        if ("false" == (string)readValue || "no" == (string)readValue)
                            sSettingsInternal._bSkipEnlist = true;
                    }
                }

                // POOLING
                if (!this.IsConnStrSet(Bitmask1.Pooling))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.Pooling);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.Pooling) != 0)
                    {
                        // Unlike Enlist, any value other than "false" or "no", including
                        // unrecognized text, turns pooling on.
                        if ("false" == (string)readValue || "no" == (string)readValue)
                            sSettingsInternal._iPooling = 0;
                        else
                            sSettingsInternal._iPooling = 1;
                        // only need it once in ConnectionString when Max Pooling is in effect
                        if (IfxConnPool._bPoolingMax == false)
                        {
                            // The appended text is the lowercased value as read, not the
                            // normalized 0 or 1 stored in _iPooling.
                            modifiedValue.Append("POOLING=" + readValue + ";");
                        }
                    }
                }

                //Connection reset
                if (!this.IsConnStrSet(Bitmask1.ConnReset))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.ConnReset);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.ConnReset) != 0)
                    {
                        // Only "true" or "yes" turn on reset; other values leave _bReset
                        // unchanged.
                        if ("true" == (string)readValue || "yes" == (string)readValue)
                            sSettingsInternal._bReset = true;
                    }
                }

                // Persist Security Info
                if (!this.IsConnStrSet(Bitmask1.PersistSecurityInfo))
                {
                    // Only "true" or "yes" set _bPersist; other values leave it unchanged.
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.PersistSecurityInfo);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.PersistSecurityInfo) != 0)
                    {
                        if ("true" == (string)readValue || "yes" == (string)readValue)
                            sSettings._bPersist = true;
                    }
                }

                // Interrupt
                if (!this.IsConnStrSet(Bitmask1.Interrupt))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.Interrupt);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.Interrupt) != 0)
                    {
                        modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.Interrupt + "=" + ((string)readValue) + ";");
                    }
                }

                //IsolationLevel
                if (!this.IsConnStrSet(Bitmask1.IsolationLevel))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.IsolationLevel) != 0)
                    {
                        // readValue is cast to string on both sides, so these are value
                        // comparisons of string content, not reference checks.
                        if ("readcommitted" == (string)readValue)
                            sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadCommitted;
                        else if ("readuncommitted" == (string)readValue)
                            sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.ReadUncommitted;
                        else if ("repeatableread" == (string)readValue)
                            sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.RepeatableRead;
                        else if ("serializable" == (string)readValue)
                            sSettingsInternal._iIsoLevel = System.Data.IsolationLevel.Serializable;
                        else if ("transaction" == (string)readValue)
                        {
                            IfxTrace.FncData(1388, 72, IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel, "transaction");
                            // The "transaction" setting raises a flag and leaves _iIsoLevel
                            // untouched.
                            sSettingsInternal._bIsoLevelFromTransaction = true;
                        }
                        else
                        {
                            IfxTrace.FncData(1388, 71, IfxConnectionString.LowerCaseKEYWORDS.IsolationLevel, (string)readValue);
                            throw ODC.InvalidArgument();
                        }
                    }
                }

                // Maxpoolsize
                if (!this.IsConnStrSet(Bitmask1.MaxPoolSize))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.MaxPoolSize);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.MaxPoolSize) != 0)
                    {
                        // only need it once in ConnectionString when Max Pooling is in effect
						if (IfxConnPool._bPoolingMax == false)
                        {
                            // The keyword is appended only while _bPoolingMax is false, but the
                            // settings field below is updated in either case.
                            modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.MaxPoolSize + "=" + ((int)readValue).ToString() + ";");
                        }
                        sSettingsInternal._iMaxPoolSize = (int)readValue;
                    }
                }

                // Minpoolsize
                if (!this.IsConnStrSet(Bitmask1.MinPoolSize))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.MinPoolSize);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.MinPoolSize) != 0)
                    {
                        // only need it once in ConnectionString when Max Pooling is in effect
						if (IfxConnPool._bPoolingMax == false)
                        {
                            // Same rule as MaxPoolSize: the text is appended only while
                            // _bPoolingMax is false, and _iMinPoolSize is always updated.
                            modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.MinPoolSize + "=" + ((int)readValue).ToString() + ";");
                        }
                        sSettingsInternal._iMinPoolSize = (int)readValue;
                    }
                }

                // Security
                if (!this.IsConnStrSet(Bitmask1.Security))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.Security);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.Security) != 0)
                    {
                        // The security value is passed through unchanged as connection-string
                        // text, with no check here.
                        modifiedValue.Append(IfxConnectionString.LowerCaseKEYWORDS.Security + "=" + ((string)readValue) + ";");
                    }
                }

                // ServerType
                if (!this.IsConnStrSet(Bitmask1.ServerType))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.ServerType);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.ServerType) != 0)
                    {
                        // After servertype is added, every "dsn=" and "database=" entry carrying
                        // prevdb is rewritten to carry prevdb_ori; for example, with prevdb
                        // "sales" and prevdb_ori "Sales", "dsn=sales" becomes "dsn=Sales".
                        // StringBuilder.Replace is case-sensitive and replaces every occurrence.
                        modifiedValue.Append("servertype=" + ((string)readValue) + ";");
                        sSettings.servertype = ((string)readValue);
                        /* Restore the original DSN/database name in the connection string */
                        String preV = "dsn=" + prevdb;
                        String retV = "dsn=" + prevdb_ori;
                        modifiedValue.Replace(preV, retV);
                        preV = "database=" + prevdb;
                        retV = "database=" + prevdb_ori;
                        modifiedValue.Replace(preV, retV);
                    }
                }

                // TrustedContextSystemPassword
                if (!this.IsConnStrSet(Bitmask1.TrustedContextSystemPassword))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemPassword);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemPassword) != 0)
                    {
                        // Either trusted-context value alone turns on _bTrusted, even if the
                        // matching password or user ID is not configured.
                        sSettings._bTrusted = true;
                        sSettings._szTrustedPwd = (string)readValue;
                    }
                }

                // TrustedContextSystemUserID
                if (!this.IsConnStrSet(Bitmask1.TrustedContextSystemUserID))
                {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemUserID);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.TrustedContextSystemUserID) != 0)
                    {
                        sSettings._bTrusted = true;
                        sSettings._szTrustedUid = (string)readValue;
                    }
                }

                // UID
                if (!this.IsConnStrSet(Bitmask1.UID)) {
                    readValue = GetXmlConfigConnAttrib1(ConnSettingsFromXmlConfig.Bitmask1.UID);
                    if ((this.xmlConfigBitmask1 & (uint)ConnSettingsFromXmlConfig.Bitmask1.UID) != 0) {
                        // The configured user ID is used only when the settings hold no user ID
                        // yet; in that case the flag is also set as though the connection string
                        // had supplied one.
                        if (sSettings.userid == null) {
                            sSettings._bconStrHasUID = true;
                            sSettings.userid = (string)readValue;
                        }
                    }
                }
            }

            // Exit trace reached by the normal path and by the tolerated-error path, but not when
            // an exception is thrown above.
            IfxTrace.FncRetcode(1388);
        }

        // Bitmask1 and member variables which are related to the following bitmask are to be
        // modified as needed to include more keywords for Connection string
        internal enum Bitmask1 : int
        {
            /// <summary>
            /// One bit per keyword, shared by connStrBitmask1 and xmlConfigBitmask1; a new keyword
            /// needs a fresh bit, a matching literal in GetXmlConfigConnAttrib1 and a new block in
            /// ProcessFromXmlConfig.
            /// </summary>
            Authentication = 0x00000001,
            ConnLifetime = 0x00000002,
            Timeout = 0x00000004,
            CurrentSchema = 0x00000008,
            Enlist = 0x00000010,
            Pooling = 0x00000020,
            ConnReset = 0x00000040,
            PersistSecurityInfo = 0x00000080,
            Interrupt = 0x00000100,
            IsolationLevel = 0x00000200,
            MaxPoolSize = 0x00000400,
            MinPoolSize = 0x00000800,
            Security = 0x00001000,
            ServerType = 0x00002000,
            TrustedContextSystemPassword = 0x00004000,
            TrustedContextSystemUserID = 0x00008000,
            /// <summary>
            /// The highest bit in use is 0x10000, which fits easily in the uint masks that the
            /// values are cast into.
            /// </summary>
            UID = 0x00010000
        }

        // The pointers are to be modified as needed to include more keywords for Connection string
        internal struct IfxSQLGetConnAttribsADONETParams
        {
            /// <summary>
            /// The struct is passed by reference to native code, and C# structs default to
            /// sequential layout, so the order and count of these fields must match what the native
            /// function writes.
            /// </summary>
            internal System.IntPtr pszAuthentication;
            internal System.IntPtr pszConnLifetime;
            internal System.IntPtr pszTimeout;
            internal System.IntPtr pszCurrentSchema;
            internal System.IntPtr pszEnlist;
            internal System.IntPtr pszPooling;
            internal System.IntPtr pszConnReset;
            internal System.IntPtr pszPersistSecurityInfo;
            internal System.IntPtr pszInterrupt;
            internal System.IntPtr pszIsolationLevel;
            internal System.IntPtr pszMaxPoolSize;
            internal System.IntPtr pszMinPoolSize;
            internal System.IntPtr pszSecurity;
            internal System.IntPtr pszServerType;
            internal System.IntPtr pszTrustedContextSystemPassword;
            internal System.IntPtr pszTrustedContextSystemUserID;
            internal System.IntPtr pszUID;
        }



    } // class ConnSettingsFromXmlConfig
} // IBM.Data.Prireria namespace
