using System;

using System.Runtime.CompilerServices;
using IBM.Data.DB2.iSeries;

namespace IBM.Data.DB2.iSeries
{
  internal class ServerVersionUtilities
  {
    // translate the numeric server version into a string 
    internal static string ServerVersionToString(int serverVer)
    {
      // The version, release and modification are packed into separate bytes. For example,
      // 0x050400 gives "05.04.0000".
      int vr = (serverVer / 65536) & 0xFF;
      int rl = (serverVer / 256) & 0xFF;
      int ptg = (serverVer) & 0xFF;
      return string.Format("{0:00}.{1:00}.{2:0000}", vr, rl, ptg );
    }
    // assumes the first 2 for version and is then followed by [.] separator
    internal static int StringToServerVersion(string serverVer)
    {
      // Expects a version like "07.03". Characters 0 to 1 and 3 to 4 are read, so "07.03" gives
      // 7*4096 + 3*256 = 29440.
      int vr = Int32.Parse(serverVer.Substring(0,2));
      int rl = Int32.Parse(serverVer.Substring(3,2));
      return (vr * 4096) + (rl * 256);
    }
  }
}
