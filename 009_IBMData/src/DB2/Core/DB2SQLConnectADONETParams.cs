/*
 * Holds the connection settings handed to native code as one sequential block; the constructor
 * presets each field so that only values set afterwards differ from the defaults.
 */
using System.Runtime.InteropServices;
using System.Security; //used for the SuppressUnmanagedCodeSecurity attribute

namespace IBM.Data.DB2
{
  /// <summary>
  /// Sequential layout places the fields in declared order, so adding, removing or reordering a
  /// field shifts every later offset.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  [SecuritySafeCritical]
  internal struct DB2SQLConnectADONETParams
  {
    internal int iSize;
    internal unsafe char* pszConnStrIn;
    internal int iDB2Trace;
    internal int iConnectTimeout;
    internal int iServerCP;
    internal int iIsolationLevel;
    internal int iInXA;
    internal System.IntPtr pszDBMS;
    internal System.IntPtr pCLISchema;
    internal System.IntPtr pSysSchema;
    internal System.IntPtr pDbName;
    internal System.IntPtr pTableType;
    internal System.IntPtr pSchemaList;
    internal int iConvertToLong;
    internal int iGraphic;
    internal int iMapDate;
    internal int iMapTime;
    internal int iMapTimeStamp;
    internal byte bConnStrPwdEncrypt;
    internal System.IntPtr pARMCorrelator;
    internal int iARMCorrelatorLength;
    internal int iTrusted;
    internal int iDB2Explain;
    internal unsafe char* pszSessionTimeZone;
    internal unsafe byte* pszPRDID;
    internal ulong iServerSupportBitMask1;
    internal System.IntPtr pLibraryList;

    public unsafe DB2SQLConnectADONETParams(bool bInit)
    {
      // default everything to be ignored
      bInit = true;
      // The struct records its own byte size, which is larger in a 64-bit process than in a 32-bit
      // one because of the pointer and IntPtr fields.
      iSize = sizeof(DB2SQLConnectADONETParams);
      pszConnStrIn = null;
      iDB2Trace = -99999;
      iConnectTimeout = -99999;
      iServerCP = -99999;
      iIsolationLevel = -99999;
      // iInXA, iTrusted and iARMCorrelatorLength start at zero rather than at the -99999 used for
      // most int settings.
      iInXA = 0;
      pszDBMS = System.IntPtr.Zero;
      pCLISchema = System.IntPtr.Zero;
      pSysSchema = System.IntPtr.Zero;
      pDbName = System.IntPtr.Zero;
      pTableType = System.IntPtr.Zero;
      pSchemaList = System.IntPtr.Zero;
      iConvertToLong = -99999;
      iGraphic = -99999;
      iMapDate = -99999;
      iMapTime = -99999;
      iMapTimeStamp = -99999;
      bConnStrPwdEncrypt = 1; // means enabled
      pARMCorrelator = System.IntPtr.Zero;
      iARMCorrelatorLength = 0;
      iTrusted = 0;
      // Unlike the other int settings, this one defaults to -1 rather than -99999.
      iDB2Explain = -1;

      pszSessionTimeZone = null;
      pszPRDID = null;
      iServerSupportBitMask1 = 0;

      pLibraryList = System.IntPtr.Zero;
    }
    }
}
