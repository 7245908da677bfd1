/*
 * Reads a string value or the subkey names under a local machine registry subkey, each time
 * asserting read permission for just that subkey path and reverting the assert in a finally block,
 * so the assert ends even when a read throws. Both methods return null when the subkey is missing.
 */
using System;
using System.Security;
using System.Security.Permissions;
using Microsoft.Win32;

namespace IBM.Data.DB2
{
  // The registry reads of 004's DB2Resource (004 DB2/DB2Resource.cs, left out as a copy of 009's class), which
  // 004's UnsafeNativeMethods and DB2Enumerator call.
  public sealed partial class DB2Resource
  {
    internal static String GetRegistryValue(String subKey, String keyName)
    {
      RegistryKey lmKey = Registry.LocalMachine;
      RegistryKey k = null;
      String returnValue = null;
      String rootLocation = lmKey.Name + "\\" + subKey;

      new RegistryPermission(RegistryPermissionAccess.Read,
        rootLocation).Assert();

      try
      {
        k = lmKey.OpenSubKey(subKey);
        if (k != null)
        {
          // A missing value name gives null; a value of a non-string kind makes the cast throw.
          returnValue = (String)k.GetValue(keyName);
          k.Close();
        }
      }
      finally
      {
        CodeAccessPermission.RevertAssert();
      }

      return returnValue;
    }

    internal static String[] GetRegistryKeys(String subKey)
    {
      RegistryKey lmKey = Registry.LocalMachine;
      RegistryKey k = null;
      String[] keyNames = null;
      String rootLocation = lmKey.Name + "\\" + subKey;
      new RegistryPermission(RegistryPermissionAccess.Read,
        rootLocation).Assert();
      try
      {
        k = lmKey.OpenSubKey(subKey);
        if (k != null)
        {
          keyNames = k.GetSubKeyNames();
          k.Close();
        }
      }
      finally
      {
        CodeAccessPermission.RevertAssert();
      }

      return keyNames;
    }
  }
}
