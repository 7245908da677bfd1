using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Per-connection state of the native monitoring layer (see DB2CscConnection): token and status
  /// that the native calls overwrite, and what pre-connect reported back.
  /// </summary>
  internal struct DB2CscConnInfo
  {
    internal int token;
    internal short status;
    internal string profileName;
    internal string targetDb;
    internal string targetHost;
    internal int targetPort;
    internal string pushDownStr;
    internal string pushDownErrorsStr;
  }

  /// <summary>
  /// Passed by reference to CSCDoPreConnectADONET; the native side fills the four buffers and
  /// targetPort, and sets throwError when a failure must abort the connect.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  internal struct DB2CscPreConnDataADONET
  {
    internal string dsnName;
    internal string dbName;
    internal string host;
    internal string port;
    internal string dataSourceCSCProperties;
    internal string connectionIdetifier;
    internal IntPtr profileName;
    internal short profileNameLen;
    internal IntPtr targetDb;
    internal short targetDbLen;
    internal IntPtr targetHost;
    internal short targetHostLen;
    internal IntPtr propPushDownStr;
    internal short propPushDownStrlen;
    internal int targetPort;
    internal int throwError;
  }

  /// <summary>
  /// Passed by reference to CSCDoPostConnectADONET after the physical connect.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi)]
  internal struct DB2CscPostConnDataADONET
  {
    internal string databaseProductName;
    internal string databaseProductVersion;
    internal string driverName;
    internal string driverVer;
    internal string connectionProperties;
    internal string connectionIdetifier;
    internal string partialRuntimeProperties;
  }
}
