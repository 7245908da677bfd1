/*
 * Mirrors a native structure of client-information strings, each stored as an Int32 length
 * followed by a pointer, plus an Int32 bit mask. DB2NmpSetiInfoSettings below holds single-bit
 * values, so any subset of them can be combined into one Int32 with bitwise OR.
 */
using System;
using System.Runtime.InteropServices;

namespace IBM.Data.DB2
{

  #region DB2NmpSetiInfo
  /// <summary>
  /// Sequential layout keeps the fields in declaration order, so each length must stay directly
  /// before its pointer.
  /// </summary>
  [StructLayout(LayoutKind.Sequential)]
    internal struct DB2NmpSetiInfo
    {
        internal Int32 bitMask;
        internal Int32 ClientUserLen;
        internal IntPtr ClientUser;
        internal Int32 WkstnNameLen;
        internal IntPtr WkstnName;
        internal Int32 AccStrLen;
        internal IntPtr AccStr;
        internal Int32 ApplNameLen;
        internal IntPtr ApplName;
        internal Int32 PrgNameLen;
        internal IntPtr PrgName;
        internal Int32 PrgIdLen;
        internal IntPtr PrgId;
    }
  #endregion
  internal enum DB2NmpSetiInfoSettings
  {
    NO_SETIINFO = 0,
    CLIENTUSER = ( 1 << 0 ),
    WRKSTNNAME = ( 1 << 1 ),
    ACCTSTR = ( 1 << 2 ),
    APPLNAME = ( 1 << 3 ),
    PRGNAME = ( 1 << 4 ),
    PRGID = ( 1 << 5 ),
    CLIENT_CORR_TOKEN = ( 1 << 6 ),
  }
}
