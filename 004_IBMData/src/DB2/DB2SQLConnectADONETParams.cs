/*
 * Holds connection settings, string pointers and flags as one block of fields, and its constructor
 * gives every field a starting value. Integer keyword fields begin at the pool's not-set value,
 * while pointers begin at zero.
 */
namespace IBM.Data.DB2
{
  using System;

  internal struct DB2SQLConnectADONETParams 
  {
    internal int iSize;
    internal unsafe char* pszConnStrIn;
    internal int iDB2Trace;
    internal int iConnectTimeout;
    internal int iServerCP;
    internal int iIsolationLevel;
    internal int iInXA;
    
    internal IntPtr pszDBMS;
    internal IntPtr pCLISchema;
    internal IntPtr pSysSchema;
    internal IntPtr pDbName;
    internal IntPtr pTableType;
    internal IntPtr pSchemaList;

    internal int iConvertToLong;
    internal int iGraphic;
    
    internal int iMapDate;
    internal int iMapTime;
    internal int iMapTimeStamp;
    
    internal byte bConnStrPwdEncrypt;
    
    internal IntPtr pARMCorrelator;
    internal int iARMCorrelatorLength;
    
    /// <summary>
    /// The bool parameter lets this constructor exist and is never read; a default instance would
    /// leave every field zero instead of these starting values.
    /// </summary>
    public unsafe DB2SQLConnectADONETParams(bool bInit)
    {
      bInit = true;
      // Records the struct's own byte size, which grows with pointer width because of its pointer
      // fields.
      iSize = sizeof(DB2SQLConnectADONETParams);
      pszConnStrIn = (char*)null;
      iDB2Trace = DB2ConnPool._IntKeyWordNotSet;
      iConnectTimeout = DB2ConnPool._IntKeyWordNotSet;
      iServerCP = DB2ConnPool._IntKeyWordNotSet;
      iIsolationLevel = DB2ConnPool._IntKeyWordNotSet;
      iInXA = 0;
      
      pszDBMS = IntPtr.Zero;
      pCLISchema = IntPtr.Zero;
      pSysSchema = IntPtr.Zero;
      pDbName = IntPtr.Zero;
      pTableType = IntPtr.Zero;
      pSchemaList = IntPtr.Zero;
      
      iConvertToLong = DB2ConnPool._IntKeyWordNotSet;
      iGraphic = DB2ConnPool._IntKeyWordNotSet;
      
      iMapDate = DB2ConnPool._IntKeyWordNotSet;
      iMapTime = DB2ConnPool._IntKeyWordNotSet;
      iMapTimeStamp = DB2ConnPool._IntKeyWordNotSet;
      
      // Unlike the other fields, this flag starts at one.
      bConnStrPwdEncrypt = (byte)1;
      pARMCorrelator = IntPtr.Zero;
      iARMCorrelatorLength = 0;

    }
  }

}
