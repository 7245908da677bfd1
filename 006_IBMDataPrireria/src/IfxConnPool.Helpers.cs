/*
 * Turns connection-string passwords into an encrypted, letter-encoded form and back, and offers
 * raw byte encryption, hex conversion and environment-variable parsing helpers for the pool. Every
 * encrypt and decrypt call shares the static _DesEncrypt and _DesDecrypt transforms under
 * _mCryptoMutex. The tools path starts at IsCalledByTools, which runs ParseToolsOptions once,
 * which calls LoadToolsAssembly to find and check a signed assembly and keep its factory object
 * and type. CheckClose is the idle-close timer callback, and PurgePool closes every idle
 * connection at once. ValidatePool, IsHdbcInAnyPool and ValidateLinkList walk the managed and
 * native linked lists to find broken back links.
 */
using System;
using Microsoft.Win32;
using System.Threading;
using System.Reflection;
using System.Diagnostics;
using System.Text;
using System.Text.RegularExpressions;
using System.Security;
using System.Security.Cryptography;
using System.IO;
using System.Runtime.InteropServices;
using System.Globalization;
using System.Web;
using System.Windows.Forms;

namespace IBM.Data.Prireria
{
 public sealed partial class IfxConnPool
 {
  /// <summary>
  /// Rewrites the Pwd and then the Password value in the connection string as encrypted text and
  /// returns the new string; if neither keyword matches, the string comes back unchanged.
  /// </summary>
  internal static string EncryptConnectionStringPassword(string value)
  {
   IfxTrace.FncEntry((int)TRACEID.CONNPOOL_ENCSTRPWD);
   // Pass 0 handles the Pwd keyword and pass 1 handles the Password keyword, so a string carrying
   // both gets both values encrypted.
   for (int n = 0; n < 2; ++n)
   {
    Match match = null;
    if (n == 0)
     match = MatchConnStrPwd(value);
    else
     match = MatchConnStrPassword(value);

    if (match != null && match.Success == true)
    {
     // Group b holds only the password value; an empty value is left alone.
     string pwd = match.Groups["b"].Value;
     int pwdLen = pwd.Length;

     if (pwdLen > 0)
     {
      // A value wrapped in matching double or single quotes loses them, so for "abc" only abc is
      // encrypted and pwdLen drops from 5 to 3.
      if ((pwd.Substring(0, 1) == "\"" && pwd.Substring(pwdLen - 1, 1) == "\"") ||
          (pwd.StartsWith("'") && pwd.EndsWith("'")))
      {
       pwd = pwd.Substring(1, pwdLen - 2);
       pwdLen -= 2;
      }
      // Encoding uses ASCII, so any character outside ASCII reaches the cipher as '?'.
      byte[] data = Encoding.ASCII.GetBytes(pwd);

      // **************************
      // ** ENTER CRITICAL AREA
      // ** Only one thread at a time can access the statics _DesEncrypt and
      // **  _DesDecrypt
      // **************************
      _mCryptoMutex.WaitOne();

      byte[] resultArray = null;
      try
      {
       MemoryStream msEncrypt = new MemoryStream();
       CryptoStream encStream = new CryptoStream(msEncrypt, _DesEncrypt, CryptoStreamMode.Write);

       // The mutex is taken before this block and released in finally, so the shared transform is
       // never used by two threads at once, even when the write throws.
       encStream.Write(data, 0, pwdLen);
       encStream.FlushFinalBlock();

       resultArray = msEncrypt.ToArray();
       // From here pwdLen is the ciphertext length, not the plain length, and it sizes the encoded
       // output below.
       pwdLen = resultArray.Length;
      }
      finally
      {
       _mCryptoMutex.ReleaseMutex();
      }

      // ***************************
      // ** EXIT CRITICAL AREA
      // ***************************

      // Output format: one byte holding the length of the encrypted data, followed by
      //  each encrypted byte written as two characters (low nibble, then high nibble, each or'ed with 0x60).
      byte[] hexbytes = new byte[pwdLen * 2 + 1];
      // The first character holds the count of encrypted bytes. Each byte then becomes two letters
      // in the 0x60 to 0x6F range, low nibble first: 0xA7 gives 0x67 'g' then 0x6A 'j', so the
      // output is 1 + 2 * length characters.
      hexbytes[0] = (byte)pwdLen;
      for (int i = 0; i < pwdLen; ++i)
      {
       hexbytes[i * 2 + 1] = (byte)((resultArray[i] & 0x0F) | 0x60);
       hexbytes[i * 2 + 2] = (byte)(((resultArray[i] & 0xF0) >> 4) | 0x60);
      }

      string esPwd = Encoding.ASCII.GetString(hexbytes);
      // The replacement uses regex substitution syntax: ${a} keeps what the match captured as
      // group a, and the trailing ';' closes the key-value pair.
      string newPwd = "${a}" + esPwd + ";";

      // The Replace call must match the keyword used by the matcher in this pass, or the wrong
      // pair would be rewritten.
      if (n == 0)
      {
       value = ReplaceConnStrPwd(value, newPwd, true);
      }
      else
      {
       value = ReplaceConnStrPassword(value, newPwd, true);
      }
     }
    }
   }
   IfxTrace.FncRetcode((int)TRACEID.CONNPOOL_ENCSTRPWD);
   return value;
  }

  /// <summary>
  /// Undoes EncryptConnectionStringPassword for the Pwd and Password values in turn, replacing each
  /// encoded value with its plain text and returning the rewritten connection string.
  /// </summary>
  internal static string DecryptConnectionStringPassword(string value)
  {
   IfxTrace.FncEntry((int)TRACEID.CONNPOOL_DECSTRPWD);
   for (int n = 0; n < 2; ++n)
   {
    Match match = null;
    if (n == 0)
     match = MatchConnStrPwd(value);
    else
     match = MatchConnStrPassword(value);

    if (match != null && match.Success == true)
    {
     string pwd = match.Groups["b"].Value;
     byte[] data = Encoding.ASCII.GetBytes(pwd);
     int pwdLen = pwd.Length;

     // The first character of an encoded value is the byte count, so the pairs are taken from
     // positions 1 through 2 * count.
     if (pwdLen > 0)
     {
      // First index indicates how many bytes in real value was encrypted.
      pwdLen = data[0];

      // skip first byte that indicated length.
      pwd = pwd.Substring(1, pwdLen * 2);

      // get key bytes to decrypt
      data = Encoding.ASCII.GetBytes(pwd);

      // decode two bytes containing the hex pair and create a byte.
      byte[] pwdArray = new byte[pwdLen];
      for (int i = 0; i < pwdLen; ++i)
      {
       // Rebuilds each byte from its letter pair, low nibble first: 'g' (0x67) and 'j' (0x6A) give
       // 0x07 | 0xA0 = 0xA7.
       pwdArray[i] = (byte)((data[i * 2] & 0x0F) | (((data[i * 2 + 1]) & 0x0F) << 4));
      }

      // **************************
      // ** ENTER CRITICAL AREA
      // ** Only one thread at a time can access the statics _DesEncrypt and
      // **  _DesDecrypt
      // **************************
      _mCryptoMutex.WaitOne();
      byte[] resultArray = null;
      try
      {
       // decrypt the encrypted value, below is the syntax to decrypt.
       MemoryStream msDecrypt = new MemoryStream();
       CryptoStream decStream = new CryptoStream(msDecrypt, _DesDecrypt, CryptoStreamMode.Write);

       decStream.Write(pwdArray, 0, pwdLen);
       decStream.FlushFinalBlock();

       resultArray = msDecrypt.ToArray();
       pwdLen = resultArray.Length;
      }
      finally
      {
       _mCryptoMutex.ReleaseMutex();
       // ***************************
       // ** EXIT CRITICAL AREA
       // ***************************
      }

      // The decrypted bytes are read back as ASCII, the encoding used on the way in.
      pwd = Encoding.ASCII.GetString(resultArray);
      // Each '$' is doubled so the regex replacement puts a literal dollar sign in the password,
      // not a group reference; a plain "a$b" becomes "a$$b" here.
      string decPwd = "${a}" + pwd.Replace("$", "$$") + ";";
      if (n == 0)
      {
       value = ReplaceConnStrPwd(value, decPwd, true);
      }
      else
      {
       value = ReplaceConnStrPassword(value, decPwd, true);
      }

     }
    }
   }
   IfxTrace.FncRetcode((int)TRACEID.CONNPOOL_DECSTRPWD);
   return value;
  }

  /// <summary>
  /// Decodes one encrypted value that starts with a four-character prefix and returns its plain
  /// text; an empty input returns null.
  /// </summary>
  internal static string DecryptString(string value)
  {
   IfxTrace.FncEntry((int)TRACEID.CONNPOOL_DECSTR);
   string newPwd = null;

   byte[] data = null;
   int pwdLen = value.Length;

   if (pwdLen > 0)
   {
    // skip the four-character prefix
    value = value.Substring(4);
    // After the prefix the layout matches EncryptConnectionStringPassword output: one length
    // character, then two letters per byte.
    data = Encoding.ASCII.GetBytes(value);

    // First index indicates how many bytes in real value was encrypted.
    pwdLen = data[0];
    // decode two bytes containing the hex pair and create a byte.
    byte[] pwdArray = new byte[pwdLen];
    for (int i = 0; i < pwdLen; ++i)
    {
     // The pairs are read from offset 1 because the length character is still at index 0;
     // DecryptConnectionStringPassword strips it first, so there they start at 0.
     pwdArray[i] = (byte)((data[i * 2 + 1] & 0x0F) | (((data[i * 2 + 2]) & 0x0F) << 4));
    }

    // **************************
    // ** ENTER CRITICAL AREA
    // ** Only one thread at a time can access the statics _DesEncrypt and
    // **  _DesDecrypt
    // **************************
    _mCryptoMutex.WaitOne();
    byte[] resultArray = null;
    try
    {
     // decrypt the encrypted value, below is the syntax to decrypt.
     MemoryStream msDecrypt = new MemoryStream();
     CryptoStream decStream = new CryptoStream(msDecrypt, _DesDecrypt, CryptoStreamMode.Write);

     decStream.Write(pwdArray, 0, pwdLen);
     decStream.FlushFinalBlock();

     resultArray = msDecrypt.ToArray();
     pwdLen = resultArray.Length;
    }
    finally
    {
     _mCryptoMutex.ReleaseMutex();
     // ***************************
     // ** EXIT CRITICAL AREA
     // ***************************
    }

    // The result is decoded as ASCII, like the other password paths.
    newPwd = Encoding.ASCII.GetString(resultArray);
   }
   IfxTrace.FncRetcode((int)TRACEID.CONNPOOL_DECSTR);
   return newPwd;
  }

  /// <summary>
  /// Runs raw bytes through the shared encrypt or decrypt transform, with no letter or hex
  /// encoding, and returns the whole transformed output.
  /// </summary>
  internal static Byte[] EncryptDecryptValue(bool bEncrypt, Byte[] value)
  {
   // **************************
   // ** ENTER CRITICAL AREA
   // ** Only one thread at a time can access the statics _DesEncrypt and
   // **  _DesDecrypt
   // **************************
   _mCryptoMutex.WaitOne();
   Byte[] resultArray = null;
   try
   {
    MemoryStream msDecrypt = new MemoryStream();
    CryptoStream decStream;
    if (bEncrypt)
    {
     decStream = new CryptoStream(msDecrypt, _DesEncrypt, CryptoStreamMode.Write);
    }
    else
    {
     decStream = new CryptoStream(msDecrypt, _DesDecrypt, CryptoStreamMode.Write);
    }

    decStream.Write(value, 0, value.Length);
    decStream.FlushFinalBlock();

    // FlushFinalBlock has already run, so the array holds the final block as well.
    resultArray = msDecrypt.ToArray();
   }
   finally
   {
    _mCryptoMutex.ReleaseMutex();
    // ***************************
    // ** EXIT CRITICAL AREA
    // ***************************
   }
   return resultArray;
  }

  /// <summary>
  /// Turns a string of hex digit pairs into bytes, two characters per byte: "0A1F" gives {0x0A,
  /// 0x1F}.
  /// </summary>
  internal static Byte[] HexStringToByteArray(string sHexString)
  {
   Byte[] bytes = new byte[sHexString.Length / 2];
   for (int i = 0; i < sHexString.Length; i += 2)
   {
    bytes[i / 2] = byte.Parse(sHexString.Substring(i, 2), NumberStyles.HexNumber);
   }
   return bytes;
  }

  /// <summary>
  /// Writes each byte as two uppercase hex digits, high nibble first, so {0x0A, 0x1F} gives "0A1F"
  /// and HexStringToByteArray reverses it.
  /// </summary>
  internal static string ToHexString(Byte[] bytes)
  {
   char[] hexDigits = { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9',
                                   'A', 'B', 'C', 'D', 'E', 'F'};
   char[] chars = new char[bytes.Length * 2];
   for (int i = 0; i < bytes.Length; i++)
   {
    int b = bytes[i];
    chars[i * 2] = hexDigits[b >> 4];
    chars[i * 2 + 1] = hexDigits[b & 0xF];
   }
   return new string(chars);
  }

  /// <summary>
  /// Copies length bytes from unmanaged memory at source into a new managed array.
  /// </summary>
  internal static Byte[] ToByteArray(IntPtr source, int length)
  {
   Byte[] dst = new Byte[length];
   Marshal.Copy(source, dst, 0, length);
   return dst;
  }

  /// <summary>
  /// Reads an environment variable as a flag and falls back to bDefault when it is unset,
  /// unparseable or unreadable under the security policy.
  /// </summary>
  internal static bool GetEnvVarBool(string EnvVar, bool bDefault)
  {
   bool bReturnVal = false;
   try
   {
    Object test = System.Environment.GetEnvironmentVariable(EnvVar);
    try
    {
     if (test == null)
      bReturnVal = bDefault;
     else
      bReturnVal = Boolean.Parse((string)test);
    }
    catch (Exception e)
    {
     try
     {
      // The second attempt upper-cases the text with the en-US culture and parses it as
      // OnOffTypes, so "on" becomes true.
      bReturnVal = ((OnOffTypes)Enum.Parse(typeof(OnOffTypes), ((string)test).ToUpper(IfxConnectionString.LowerCaseKEYWORDS.Culture_enUS))) == OnOffTypes.ON ? true : false;
     }
     catch (Exception e2)
     {
      try
      {
       // The last attempt is an integer, where only 1 means true.
       bReturnVal = Int32.Parse((string)test) == 1 ? true : false;
      }
      catch
      {
       bReturnVal = bDefault;
      }
     }
    }
   }
   catch (SecurityException e)
   {
    // A SecurityException while reading the variable also yields the default rather than an error.
    bReturnVal = bDefault;
   }
   return bReturnVal;
  }

  /// <summary>
  /// Reads an environment variable as an integer. An unset variable, unparseable text or a
  /// SecurityException gives iDefault; "42" gives 42.
  /// </summary>
  internal static int GetEnvVarInt(string EnvVar, int iDefault)
  {
   int iReturnVal = 0;
   try
   {
    Object test = System.Environment.GetEnvironmentVariable(EnvVar);
    try
    {
     if (test == null)
      iReturnVal = iDefault;
     else
      iReturnVal = Int32.Parse((string)test);
    }
    catch (Exception e)
    {
     iReturnVal = iDefault;
    }
   }
   catch (SecurityException e)
   {
    iReturnVal = iDefault;
   }
   return iReturnVal;
  }

  /// <summary>
  /// Tells whether the tools assembly was loaded. The answer is computed once and cached in
  /// _iIsCalledbyTools, and it is always false while _ToolsOptions is empty.
  /// </summary>
  private static bool IsCalledByTools()
  {
   bool bTrace = IfxTrace.IsTraceOn();
   ulong boffset = 0;
   if (bTrace)
    IfxTrace.PDEntry((int)PROBE.IFXCONNPOOL_ISCALLEDTOOLS);

   bool bRet = false;
   if (_ToolsOptions != System.String.Empty)
   {
    // A negative value means the check has not run yet; after it runs the value is 1 or 0, so
    // parsing and loading happen only once.
    if (_iIsCalledbyTools < 0)
    {
     ParseToolsOptions();
     if (_ToolsProviderFactoryObject != null
                       && _ToolsProviderFactoryType != null)
     {
      _iIsCalledbyTools = 1;
     }
     else
     {
      _iIsCalledbyTools = 0;
     }
    }
    bRet = (_iIsCalledbyTools == 1);
   }

   if (bTrace)
    IfxTrace.PDExit1((int)PROBE.IFXCONNPOOL_ISCALLEDTOOLS, 0, boffset, (uint)IfxTraceDataType.BOOL, 0, bRet);

   return bRet;
  }

  /// <summary>
  /// Splits _ToolsOptions into an encrypted registry key name and the option values, then tries to
  /// load the tools assembly if none is loaded yet.
  /// </summary>
  private static void ParseToolsOptions()
  {
   bool bTrace = IfxTrace.IsTraceOn();
   ulong boffset = 0;
   if (bTrace)
    IfxTrace.PDEntry((int)PROBE.IFXCONNPOOL_PARSETOOLSOPTIONS);

   if (_ToolsOptions == System.String.Empty)
   {
    // No options to parse, leave.
   }
   else
   {
    // OPTIONS ARE: "reghkeyname", "substitutes-to-ProviderFactoryClassname", "const-enumvalues"
    string str = _ToolsOptions;

    // Remove surrounding quotes
    str = TrimQuotes(str);

    // break it up at comma
    int idx = str.IndexOf(',');
    // With no comma, or a comma as the first character, the whole string is the key name and the
    // option values end up empty.
    if (idx < 1)
     idx = str.Length;

    string szRegKeyName = str.Substring(0, idx);
    // For "key,opts" the key name is "key" and _ToolsOptionValues becomes "opts" once the leading
    // comma is removed below.
    _ToolsOptionValues = str.Substring(idx).Trim();
    if (_ToolsOptionValues.StartsWith(","))
     _ToolsOptionValues = _ToolsOptionValues.Substring(1);

    // Depends on an encrypted windows registry key
    if (_ToolsProviderFactoryObject == null && _ToolsProviderFactoryType == null)
    {
     // LoadToolsAssembly sets both factory fields or clears both, and IsCalledByTools reads that
     // pair.
     LoadToolsAssembly(szRegKeyName);
    }
    if (bTrace)
     IfxTrace.PDExit((int)PROBE.IFXCONNPOOL_PARSETOOLSOPTIONS, 0, boffset);
   }
  }

  // only called from ParseToolsOptions
  private static void LoadToolsAssembly(string encryptedRegKey)
  {
   // Finds the tools assembly through a registry key, checks its name and public key, and creates
   // the provider factory. On any failure both factory fields stay null and _ToolsOptionValues
   // holds the error text.
   bool bTrace = IfxTrace.IsTraceOn();
   ulong boffset = 0;
   if (bTrace)
    IfxTrace.PDEntry1((int)PROBE.IFXCONNPOOL_LOADTOOLSASSEMBLY, (uint)IfxTraceDataType.STRING, 0, encryptedRegKey);

   string ErrorDetail = string.Empty;
   try
   {
    // Get the reg key that is encrypted into this parameter.
    Byte[] data = EncryptDecryptValue(false, HexStringToByteArray(encryptedRegKey));
    string pwd = System.Text.Encoding.ASCII.GetString(data);

    // The key name is hex text that is decrypted with the shared transform and read as ASCII,
    // giving a subkey path under HKEY_LOCAL_MACHINE.
    RegistryKey key = Registry.LocalMachine.OpenSubKey(pwd);
    if (null == key)
    {
     if (bTrace)
      IfxTrace.PDData1((int)PROBE.IFXCONNPOOL_LOADTOOLSASSEMBLY, (int)IfxTraceCat.PROBE_ONLY, (uint)IfxTraceDataType.STRING, 0, "PROBE ONLY");
     ErrorDetail = "BAD KEY";
     return;
    }
    // The codebase value gives the assembly path; a missing value ends the load with "BAD
    // CODEBASE".
    string file = (string)key.GetValue((string)"codebase");
    if (null == file)
    {
     if (bTrace)
      IfxTrace.PDData1((int)PROBE.IFXCONNPOOL_LOADTOOLSASSEMBLY, (int)IfxTraceCat.PROBE_BAD_CODEBASE, (uint)IfxTraceDataType.STRING, 0, "PROBE ONLY");
     ErrorDetail = "BAD CODEBASE";
     return;
    }

    file = file.Trim();

    // Should be a full path to filename.dll
    if (!file.ToLower().EndsWith(".dll"))
     file += ".dll";
    string lowerFile = file.ToLower();

    // The lower-cased path must contain "ibm.data", and the same lower-cased path is what gets
    // loaded.
    if (!lowerFile.Contains("ibm.data"))
    {
     ErrorDetail = "BAD NAME";
     return;
    }

    Assembly assembly = null;
    try
    {
     // A load failure is recorded as "BAD - NO LOAD" and does not propagate.
     assembly = Assembly.LoadFile(lowerFile);
    }
    catch
    {
     ErrorDetail = "BAD - NO LOAD";
     return;
    }

    // Encrypted public key the tools assembly must be signed with
    string signature = "8EEABCFF9EB5D754CD17BD8049CBEF43558A9C897AB995615B2823CCFB3C18F51DF18D4731772246E4C5158070E0C23CC5D62C27CFFE2F4A5E01985D55EFE2097CD41E169AF2EBB6287D62C15211022E2D017A774E5440CCABA03F5C0151C9FD31D574FFEAA489B8EAE76CAF27EAC39CB66B4A3D0A17B4F1F3BC06564D33FB65855AAC2C803A2B4140C9B5FE0767CD0909034AC030457E029E8BBF46CD3F3EF3446FC8526B1006CF";
    // The stored key is decrypted and re-hexed so both sides of the comparison come from
    // ToHexString in uppercase.
    Byte[] databytes = EncryptDecryptValue(false, HexStringToByteArray(signature));
    string newsignature = ToHexString(databytes);

    // The loaded assembly's full public key, as hex, must equal the decrypted value exactly, or
    // loading stops with "BAD SIGNATURE".
    Byte[] assemblyTokenBytes = assembly.GetName().GetPublicKey();
    string assemblyToken = ToHexString(assemblyTokenBytes);

    if (String.Compare(newsignature, assemblyToken) != 0)
    {
     if (bTrace)
      IfxTrace.PDData1((int)PROBE.IFXCONNPOOL_LOADTOOLSASSEMBLY, (int)IfxTraceCat.PROBE_BAD_SIGNATURE, (uint)IfxTraceDataType.STRING, 0, "PROBE ONLY");
     ErrorDetail = "BAD SIGNATURE";
     return;
    }

    // Both lookups ignore case, and the type lookup throws when the class is missing, which the
    // catch below records.
    _ToolsProviderFactoryObject = assembly.CreateInstance(_ToolsVSProviderFactoryClassName, true);
    _ToolsProviderFactoryType = assembly.GetType(_ToolsVSProviderFactoryClassName, true, true);
   }
   catch (Exception ex)
   {
    // Any other exception, including one from creating the instance, keeps its full text as the
    // error detail.
    ErrorDetail = ex.ToString();
   }
   finally
   {
    // If we did not find the signed assembly AND loader, make both 
    // null so we will know above if we tried to load and failed.
    // Placing in a finally block so that if we fail while calling 
    // the assembly (creating instance, etc) we still make sure these
    // are null.
    if (ErrorDetail != string.Empty)
    {
     // The early returns inside try also run this block, so every failure path clears the pair and
     // stores its reason.
     _ToolsProviderFactoryType = null;
     _ToolsProviderFactoryObject = null;
     _ToolsOptionValues = ErrorDetail;
    }
   }

   if (bTrace)
    IfxTrace.PDExit((int)PROBE.IFXCONNPOOL_LOADTOOLSASSEMBLY, 0, boffset);
  }

  /// <summary>
  /// Returns _ToolsOptionValues, which holds either the option text after the key name or the error
  /// detail from LoadToolsAssembly.
  /// </summary>
  static private string InternalToolsOptions
  {
   get
   {
    bool bTrace = IfxTrace.IsTraceOn();
    ulong boffset = 0;
    if (bTrace)
     IfxTrace.PDEntry((int)PROBE.IFXCONNPOOL_INTERNALTOOLSOPTIONS);

    string rVal = _ToolsOptionValues;

    if (bTrace)
     IfxTrace.PDExit1((int)PROBE.IFXCONNPOOL_INTERNALTOOLSOPTIONS, 0, boffset, (uint)IfxTraceDataType.STRING, 0, rVal);
    return (rVal);
   }
  }

  /// <summary>
  /// Exposes the tools option values or load error publicly.
  /// </summary>
  public static string InternalOperation6()
  {
   return InternalToolsOptions;
  }

  public static string InternalOperation7()
  {
   return UnsafeNativeMethods.IfxInterop.szLoadedIfxPath;
  }

  public static string InternalOperation9()
  {
   return "20081118";
  }

  public static bool InternalOperation10()
  {
   return _bDebugEnabled;
  }


  /// <summary>
  /// Timer callback that counts down idle connections and closes those whose time has run out,
  /// walking every pool under its lock. The state argument is a CheckCloseState captured when the
  /// timer was built.
  /// </summary>
  private static void CheckClose(object state)
  {
   IfxConnPoolWrapper pPool = _pFirstPool;
   IfxConnPoolWrapper pNextPool;
   // the status object passed to the timer.
   // a snap of our status right at the time the timer was constructed.
   // this enables us to shut down the timer without worrying about locking issues.
   CheckCloseState curCheckCloseState = (CheckCloseState)state;

   if (IfxTrace.IsTraceOn())
   {
    IfxTrace.FncEntry((int)TRACEID.IFXCONNPOOL_CHECKCLOSE);
    IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_CHECKCLOSE, (int)IfxTraceCat.FNCDATA, DateTime.Now.ToString());
   }

   // When _bPoolingNoClose is set the walk is skipped entirely and only the entry and exit traces
   // are written.
   if (_bPoolingNoClose)
   {
    IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_CHECKCLOSE, (int)IfxTraceCat.PARMS);
    pPool = null;
   }

   while (pPool != null)
   {
    pPool.LockPool();
    if (IfxTrace.IsTraceOn())
    {
     IfxTrace.FncDataPW((int)TRACEID.IFXCONNPOOL_CHECKCLOSE, (int)IfxTraceCat.CHK_CLOSE, "   " + pPool._szConnectionString + ", xa: " + pPool._bXA + ", conns: " + pPool._iPoolConns + ", free: " + pPool._iFreeConns);
     ValidatePool(pPool, (int)Probes.IFXCONPOOL_CHECKCLOSE_PROBE25, (int)TRACEID.IFXCONNPOOL_CHECKCLOSE);
    }
    else
    {
     // Without tracing, only the head and tail links are checked here; a first node with a
     // previous link or a last node with a next link throws an exception with code -911.
     if (pPool._pFirstConn != null && pPool._pFirstConn._pPrevConn != null ||
            pPool._pLastConn != null && pPool._pLastConn._pNextConn != null)
     {
      IfxErrorCollection acc = new IfxErrorCollection();
      StringBuilder msg = new StringBuilder();
      msg.Append("ConnPool corrupted!");
      if (pPool._pFirstConn != null && pPool._pFirstConn._pPrevConn != null)
      {
       msg.Append("pPool._pFirstConnection._pPrevConn is not null. ");
       msg.Append("  pFirst._pPrev.hDbc = " + pPool._pFirstConn._pPrevConn._hDbc);
      }
      if (pPool._pLastConn != null && pPool._pLastConn._pNextConn != null)
      {
       msg.Append("pPool._pLastConn._pNextConn is not null. ");
       msg.Append(" pLast._pNext.hDbc = " + pPool._pLastConn._pNextConn._hDbc);
      }
      acc.Add(new IfxError(msg.ToString(), "99999", -911));
      throw new IfxException(acc, Ifx32.RETCODE.INVALID_HANDLE);
     }

    }


    IfxConnWrapper pConn = pPool._pFirstConn;
    while (pConn != null)
    {
     if (IfxTrace.IsTraceOn())
     {
      IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_CHECKCLOSE, (int)IfxTraceCat.CHK_CLOSE_CONN, "      dbc: " + pConn._hDbc + ", xa: " + pConn._bXA + ", inuse: " + pConn._bInuse + ", free on close: " + pConn._bFreeOnClose + ", lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
      if (pConn._bXA)
      {
       IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_CHECKCLOSE, (int)IfxTraceCat.CALLERS_BUFFER, pConn._xID, curCheckCloseState._buffer);
      }
     }
     else
     {
      // Each node's next must point back to it; a broken back link throws an exception with code
      // -911 while the pool is still locked.
      if (pConn._pNextConn != null)
      {
       if (pConn._pNextConn._pPrevConn != pConn)
       {
        IfxErrorCollection acc = new IfxErrorCollection();
        StringBuilder msg = new StringBuilder();
        msg.Append("ConnPool corrupted! Linkage error.");
        msg.Append("pConn is " + pConn._hDbc);
        msg.Append(" pNext.hDbc = " + pConn._pNextConn._hDbc);
        msg.Append(" pNext.pPrev.hDbc = " + pConn._pNextConn._pPrevConn._hDbc);
        acc.Add(new IfxError(msg.ToString(), "99999", -911));
        throw new IfxException(acc, Ifx32.RETCODE.INVALID_HANDLE);
       }
      }
     }
     IfxConnWrapper pNextConn = pConn._pNextConn;
     // Only idle connections count down, and only while the pool is above its minimum size. A
     // _iCloseTimeLeft of -2 exempts a connection, so a value of 3 closes the connection on the
     // third qualifying tick.
     if (pConn._bInuse == false && pConn._iCloseTimeLeft != -2 && pPool._iPoolConns > pPool._iMinPoolSize)
     {
      pConn._iCloseTimeLeft--;
      if (pConn._iCloseTimeLeft <= 0)
      {
       if (_bPoolDump)
        IfxTrace.FncData_nc((int)TRACEID.IFXCONNPOOL_CHECKCLOSE, (int)IfxTraceCat.FREEALLCONN, "      dbc: " + pConn._hDbc + ", inuse: " + pConn._bInuse + ", free on close: " + pConn._bFreeOnClose + ", lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
       pPool._iFreeConns--;
       RealClose(pConn, curCheckCloseState._buffer);
       // The pool is locked again after RealClose, as in PurgePool, before the UnlockPool that
       // ends this pool's pass; at most one connection per pool is closed in each pass.
       pPool.LockPool();
       // The connection may have been freed by RealClose, so
       // stop walking this pool for this pass.
       pConn = null;
       continue;
      }
     }
     pConn = pNextConn;
    }

    // The next pool is read before unlocking so the walk continues from a link taken under the
    // lock.
    pNextPool = pPool._pNextPool;
    pPool.UnlockPool();
    pPool = pNextPool;
   }

   IfxTrace.FncRetcode((int)TRACEID.IFXCONNPOOL_CHECKCLOSE);
  }


  public static void InternalOperation1()
  {
   PurgePool();
  }



  /// <summary>
  /// Closes every idle connection in every pool, leaves in-use ones open, then makes the close
  /// timer fire at once.
  /// </summary>
  internal static void PurgePool()
  {
   IfxTrace.FncEntry((int)TRACEID.IFXCONNPOOL_PURGEPOOL);
   IfxConnPoolWrapper pPool = _pFirstPool;
   IfxConnPoolWrapper pNextPool;
   while (pPool != null)
   {
    if (IfxTrace.IsTraceOn())
    {
     IfxTrace.FncDataPW((int)TRACEID.IFXCONNPOOL_PURGEPOOL, (int)IfxTraceCat.PURGE_POOL, "   " + pPool._szConnectionString + ", xa: " + pPool._bXA + ", conns: " + pPool._iPoolConns + ", free: " + pPool._iFreeConns);
    }
    pPool.LockPool();
    IfxConnWrapper pConn = pPool._pFirstConn;
    IfxConnWrapper pNextConn;
    while (pConn != null)
    {
     IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_PURGEPOOL, (int)IfxTraceCat.PURGE_POOL_CONN, "      dbc: " + pConn._hDbc + ", xa: " + pConn._bXA + ", inuse: " + pConn._bInuse + ", free on close: " + pConn._bFreeOnClose + ", lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
     pNextConn = pConn._pNextConn;

     // After a close the walk restarts from the pool's first connection because the list has
     // changed; in-use connections are stepped over, so the loop ends when only in-use ones
     // remain.
     if (pConn._bInuse == false)
     {
      pPool._iFreeConns--;
      RealClose(pConn, null);
      pPool.LockPool();
      pConn = pPool._pFirstConn;
     }
     else
      pConn = pNextConn;
    }
    pNextPool = pPool._pNextPool;
    pPool.UnlockPool();
    pPool = pNextPool;
   }

   if (_mCloseTimer != null)
   {
    // A due time of 0 runs CheckClose right away, and it then repeats every iTimerCheckTime.
    _mCloseTimer.Change(0, iTimerCheckTime);
   }

   IfxTrace.FncRetcode((int)TRACEID.IFXCONNPOOL_PURGEPOOL);
  }


  public static void InternalOperation2(bool bTrace)
  {
   ToggleConsoleTrace(bTrace);
  }


  /// <summary>
  /// Turns console tracing on or off.
  /// </summary>
  internal static void ToggleConsoleTrace(bool bTrace)
  {
   IfxTrace.ConsoleTraceSetting = (bTrace == true);
  }


  internal static void DumpMemDebugInfo()
  {
   // Passing true makes the runtime collect garbage before the total is read.
   long memCounter = System.GC.GetTotalMemory(true);
   UnsafeNativeMethods.Ifx32.nmp_md_DumpMsg("NMP Allocated Memory: " + memCounter);
  }


  /// <summary>
  /// Checks that a pool's connection list links correctly both ways, traces the chain as
  /// "hdbc-&gt;...-&gt;NULL" and throws when a link is broken. It does nothing when tracing is off
  /// or the pool is null.
  /// </summary>
  internal static void ValidatePool(IfxConnPoolWrapper pPool, int probe, int trcID)
  {
   if (!IfxTrace.IsTraceOn())
    return;

   StringBuilder sb = new StringBuilder();
   bool bCorrupt = false;
   if (pPool != null)
   {
    IfxConnWrapper pConn = pPool._pFirstConn;
    IfxConnWrapper pPrevConn = null;
    sb.Append("POOL [");
    sb.Append(IfxConnection.RemoveConnectionStringPassword((pPool._szConnectionString), true));
    sb.Append("] ");
    // Each step compares the next node's previous link with the node just left; a mismatch marks
    // the pool corrupt but the walk goes on.
    while (pConn != null)
    {
     sb.Append(pConn._hDbc + "->");
     pPrevConn = pConn;
     pConn = pConn._pNextConn;
     if (pConn != null)
     {
      if (pPrevConn != pConn._pPrevConn)
      {
       bCorrupt = true;
       sb.Append("uh oh, prev ref does not match!");
       sb.Append("bad pC is " + pConn._hDbc);
       if (pConn._pPrevConn == null)
        sb.Append(" pC._pPrevConn is null");
       else
        sb.Append(" pC._pPrev.hdbc = " + pConn._pPrevConn._hDbc);
      }
     }
    }
    sb.Append("NULL");
    // The head must have no previous link and the tail must have no next link.
    if (pPool._pFirstConn != null)
    {
     if (pPool._pFirstConn._pPrevConn != null)
     {
      sb.Append(" pPool.pFirstConn.pPrevConn = " + pPool._pFirstConn._pPrevConn._hDbc);
      bCorrupt = true;
     }
    }
    if (pPool._pLastConn == null)
    {
     sb.Append("    pPool.pLastConn == NULL");
    }
    else
    {
     sb.Append("    pPool.pLastConn = " + pPool._pLastConn._hDbc);
     if (pPool._pLastConn._pNextConn != null)
     {
      sb.Append("  pConnLast._pNextConn == " + sb.Append(pPool._pLastConn._pNextConn._hDbc));
      bCorrupt = true;
     }
    }
    string msg = sb.ToString();
    IfxTrace.FncDataPW(trcID, probe, msg);
    if (bCorrupt)
    {
     IfxTrace.FncData(trcID, (int)IfxMessage.WSE_ODBC_CORRUPT, "ConnPool corrupted");
     IfxErrorCollection acc = new IfxErrorCollection();
     acc.Add(new IfxError("ConnPool.ValidatePool() - ConnPool Corrupted!", "99999", -911));
     // With _bPoolSVT_T3 set, an attached debugger breaks here before the exception with code -911
     // is thrown.
     if (_bPoolSVT_T3) { System.Diagnostics.Debugger.Break(); }
     throw new IfxException(acc, Ifx32.RETCODE.INVALID_HANDLE);
    }
   }

  }



  /// <summary>
  /// With tracing on, dumps every pool and connection and returns true when any connection's handle
  /// equals dbc or when a back link is broken. With tracing off it returns false without walking.
  /// </summary>
  internal static bool IsHdbcInAnyPool(int dbc)
  {
   if (!IfxTrace.IsTraceOn())
    return false;

   IfxConnPoolWrapper pPool = _pFirstPool;
   StringBuilder sb = new StringBuilder();
   bool bError = false;
   while (pPool != null)
   {
    sb.Append(" POOL [" + IfxConnection.RemoveConnectionStringPassword((pPool._szConnectionString), true) + "] , xa: " + pPool._bXA + ", conns: " + pPool._iPoolConns + ", free: " + pPool._iFreeConns);
    IfxConnWrapper pConn = pPool._pFirstConn;
    while (pConn != null)
    {
     sb.Append("      dbc: " + pConn._hDbc + ", inuse: " + pConn._bInuse + ", xa: " + pConn._bXA + ", free on close: " + pConn._bFreeOnClose + ", lifetime: " + pConn._iLifetime + ", " + pConn._iCloseTimeLeft);
     // The handle is compared after a cast to int.
     if ((int)pConn._hDbc == dbc)
     {
      bError = true;
     }
     IfxConnWrapper pConnPrev = pConn;
     pConn = pConn._pNextConn;
     if (pConn != null)
     {
      // A broken back link is traced right away and makes the result true, even when dbc itself is
      // not found.
      if (pConn._pPrevConn != pConnPrev)
      {
       string msg1 =
                            "FATAL! conn pool back chain linking error.   I am " + unchecked((int)pConnPrev._hDbc) +
                            "  and my next is " + unchecked((int)pConn._hDbc) + "  but my next's previous is " + unchecked((int)pConn._pPrevConn._hDbc) + "  He should be pointing back to me!";
       IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_VALIDATELINKLIST, (int)IfxMessage.WSE_RCV_ODBC_DATA, msg1);
       bError = true;
      }
     }
    }
    pPool = pPool._pNextPool;
   }
   IfxTrace.FncDataPW((int)TRACEID.IFXCONNPOOL_ISHDBCINANYPOOL, (int)Probes.IFXCONNPOOL_PURGEPOOL_PROBE23, sb.ToString());
   return bError;
  }


  /// <summary>
  /// Rethrows HttpException and ThreadAbortException through ADP.TraceException. Any other
  /// exception is wrapped in an IfxException with SQLSTATE 58005 and code -902, written to the
  /// event log, then thrown or only traced depending on bThrow.
  /// </summary>
  internal static void HandleUnknownErrors(string strFncMsg, Exception exception, bool bThrow)
  {
   IfxTrace.FncEntry((int)TRACEID.IFXCONNPOOL_HANDLEUNKNOWNERRORS);
   if (
               exception is HttpException ||
               exception is System.Threading.ThreadAbortException)
   {
    throw ADP.TraceException(exception);
   }
   else
   {
    try
    {
     // The message carries process, thread, AppDomain, function name and stack trace, and the
     // original exception becomes the inner exception.
     int retCode = -902;
     string sqlState = "58005";

     string strMessage = "[IBM][Ifx.NET] SQL0902 An unexpected exception has occurred in " +
                " Process: " + Process.GetCurrentProcess().Id +
                " Thread " + Thread.CurrentThread.ManagedThreadId +
                " AppDomain: " + AppDomain.CurrentDomain +
                " Function: " + strFncMsg +
                "\n CallStack: " + Environment.StackTrace +
                " InnerException Message: " + exception.Message +
                " Check InnerException property for more detail." +
                "  SQLSTATE=" + sqlState;

     IfxErrorCollection acc = new IfxErrorCollection();
     acc.Add(new IfxError(strMessage, sqlState, retCode));

     IfxException fde =
                      new IfxException(acc, Ifx32.RETCODE.ERROR, strMessage, exception);


     // Write to Event Viewer :   
     string sLogEntry = fde.ToString();
     // The event log entry is written before the throw decision, so it is written in both modes.
     LogEntry(sLogEntry, EventLogEntryType.Error);

     if (bThrow)
     {
      // Now throw the exception to break the function
      throw fde;
     }
     else
     {
      IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_HANDLEUNKNOWNERRORS, (int)IfxTraceCat.INNER_EXCEPTIONS, exception.ToString());
     }
    }
    finally
    {
     IfxTrace.FncRetcode((int)TRACEID.IFXCONNPOOL_HANDLEUNKNOWNERRORS);
    }
   }

  }

  /// <summary>
  /// Walks a native linked list of statement links, tracing each node and checking that each node's
  /// previous link points at the node before it. A mismatch is reported through
  /// HandleUnknownErrors, which throws.
  /// </summary>
  internal static void ValidateLinkList(IntPtr pStmtList, IntPtr pListLock, string msg)
  {
   IfxTrace.FncEntry((int)TRACEID.IFXCONNPOOL_VALIDATELINKLIST);
   IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_VALIDATELINKLIST, (int)IfxMessage.WSE_LISTVALIDATE);
   // The list head and its lock are both checked as 24-byte blocks before any field is read.
   ValidateMemBlock(pStmtList, 6 * 4, "ValidateLinkList: " + msg + " pStmtList");
   ValidateMemBlock(pListLock, 6 * 4, "ValidateLinkList: " + msg + " pListLock");

   // A null list pointer gives a null first link, so the walk below does nothing.
   IntPtr pFirstLink = (pStmtList == (IntPtr)0) ? (IntPtr)0 : Marshal.ReadIntPtr(pStmtList, (int)IfxStmtList.pFront);
   string szListInfo =
                "pStmtList =" + ((pStmtList == (IntPtr)0) ? "null" : pStmtList.ToString("X")) +
                " pListLock =" + ((pListLock == (IntPtr)0) ? "null" : pListLock.ToString("X")) +
                " pFirstLink=" + ((pFirstLink == (IntPtr)0) ? "null" : pFirstLink.ToString("X"));
   IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_VALIDATELINKLIST, (int)IfxMessage.PROBE_500, msg + "\n" + szListInfo);

   bool bError = false;
   IntPtr pLink = pFirstLink;
   // The first link's previous pointer is expected to equal the list head itself, not null.
   IntPtr pLinkPrev = pStmtList;
   int iCounter = 0;
   while (pLink != (IntPtr)0)
   {
    iCounter++;
    // Fields are read at the IfxDataLink offsets; pointer-sized reads keep the layout correct on
    // both 32-bit and 64-bit processes.
    IntPtr pPrev = Marshal.ReadIntPtr(pLink, (int)IfxDataLink.pPrev);
    IntPtr pNext = Marshal.ReadIntPtr(pLink, (int)IfxDataLink.pNext);
    IntPtr value = Marshal.ReadIntPtr(pLink, (int)IfxDataLink.oValue);
    msg =
                    "[" + iCounter + "]pLink=" + pLink + " prev=" + pPrev + " pNext=" + pNext + " oValue=" + value + " pLinkPrev=" + pLinkPrev;
    IfxTrace.FncData((int)TRACEID.IFXCONNPOOL_VALIDATELINKLIST, (int)IfxMessage.PROBE_501, msg);

    // These printed only indirect (vs recursive) chain checking
    ValidateMemBlock(pPrev, -1, "pPrev: " + msg);
    ValidateMemBlock(pNext, -1, "pNext: " + msg);

    // detect linking errors
    if (pPrev != pLinkPrev)
     bError = true;

    pLinkPrev = pLink;
    pLink = pNext;
   }
   // The whole list is walked and traced before the error is raised, so the trace shows every
   // link.
   if (bError)
   {
    string szMessage = "ValidateLinkList detected an error. Link is not linked correctly";
    IfxConnPool.HandleUnknownErrors(szMessage, new Exception(szMessage), true);
   }

   IfxTrace.FncRetcode((int)TRACEID.IFXCONNPOOL_VALIDATELINKLIST, (int)IfxMessage.OK);
  }
 }
}
