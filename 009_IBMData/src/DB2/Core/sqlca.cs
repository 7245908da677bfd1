using System.Runtime.InteropServices;
using System.Security; //used for the SuppressUnmanagedCodeSecurity attribute
using System.ComponentModel; //DefaultValueAttribute
using System.Text; //StringBuilder
using System;
using System.Net.Sockets;

namespace IBM.Data.DB2
{
  /// <summary>
  /// Pack = 1 removes padding, so the field offsets follow the declared sizes exactly. The short
  /// sqlerrml is followed straight by the 70-character message.
  /// </summary>
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
  [SecuritySafeCritical]
  public struct sqlca
  {
    /// <summary>
    /// The fixed-size arrays must keep these exact lengths. A different SizeConst shifts every
    /// later field in the marshalled layout.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public char[] sqlcaid;
    public int sqlcabc;
    public int sqlcode;
    public short sqlerrml;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 70)]
    public char[] sqlerrmc;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 8)]
    public char[] sqlerrp;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 6)]
    public int[] sqlerrd;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 11)]
    public char[] sqlwarn;
    [MarshalAs(UnmanagedType.ByValArray, SizeConst = 5)]
    public char[] sqlstate;

    /// <summary>
    /// Returns the sqlca identifier as a string e.g. SQLCA
    /// </summary>
    public string getsqlcaid()
    {
      // The string keeps the full fixed length, including any trailing padding characters from the
      // native buffer.
      string strsqlcaid = new string(sqlcaid);;
      return strsqlcaid;
    }
    /// <summary>
    /// Return the error message chars as a string
    /// </summary>
    /// <param name="format">Return a formatted copy</param>
    /// <returns>The message</returns>
    public string getsqlerrmc(bool format)
    {
      string strsqlerrmc = new string(sqlerrmc);
      if(format)
        strsqlerrmc = strsqlerrmc.Replace('\xFF', ' ');
      return strsqlerrmc;
    }
    public string getsqlerrp()
    {
      string strsqlerrp = new string(sqlerrp);;
      return strsqlerrp;
    }
    public string getsqlstate()
    {
      string strsqlstate = new string(sqlstate);;
      return strsqlstate;
    }
    public string getsqlwarn()
    {
      string strsqlwarn = new string(sqlwarn);;
      return strsqlwarn;
    }

  } //end struct sqlca
}
