using System;
using System.Net.Sockets;
using System.Collections;           // ArrayList
using System.Runtime.InteropServices; // DllImport
using System.Diagnostics;           // Debug.Assert
using System.Runtime.Versioning;
using System.Security;
using System.Security.Principal;
using System.Security.Permissions;  // CAS
using System.Reflection;            // Assembly Name, AssemblyName Version  

namespace IBM.Data.DB2
{
  /* This class contains the methods that are common and useful accross the library
   */
	sealed internal class nmpUtils
	{
    /// <summary>
    /// Succeeds only on an exact name match; numeric text such as "1" or a comma-separated list,
    /// which Enum.Parse would accept, returns false.
    /// </summary>
    static internal bool EnumTryNameParse<T>(String value, bool ignoreCase, out T enumValue)
    {

      bool found = false;
      Type convertType = typeof(T);

      // Make sure that the value passed in really is a enumeration value.
      enumValue = default(T);  // Initialize to default value.
      string[] names = Enum.GetNames(convertType);
      for (int i = 0; i < names.Length && !found; i++)
      {
        // Ordinal comparison avoids culture rules, so casing follows invariant ordinal folding
        // only.
        if (names[i].Equals(value, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal))
        {
          // Parse runs only after a name matched, so it cannot throw here; a null value never
          // matches and reaches it.
          enumValue = (T)Enum.Parse(convertType, value, ignoreCase);
          found = true;
        }
      }
      return found;

    }

    static internal string FitHighPrecisionType_GetStringKeyValue(CS_FitHighPrecisionType hpt)
    {
      bool bTrace = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
      ulong timestamp = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry(446825932u);
      }
      string val = string.Empty;
      // UnInitialized maps to empty text, the inverse of the setter treating null or empty as
      // UnInitialized.
      if (hpt == CS_FitHighPrecisionType.UnInitialized)
      {
        val = string.Empty;
      } else {
        val = hpt.ToString();
      }
      if (bTrace) DB2Trace.PDExit(446825932u, 0, timestamp);
      return val;
    }

    static internal CS_FitHighPrecisionType FitHighPrecisionType_SetStringKeyValue(string val)
    {
      bool bTrace = (!System.Environment.HasShutdownStarted && DB2Trace.IsTraceOn());
      ulong timestamp = 0;
      if (bTrace)
      {
        DB2Trace.PDEntry1(446825931u, 6u, 0, val);
      }
      CS_FitHighPrecisionType retval = CS_FitHighPrecisionType.UnInitialized;
      // Null and empty both mean "not set" rather than an error.
      if (val == null || val.Length == 0)
      {
        retval = CS_FitHighPrecisionType.UnInitialized;
      }  else {
        CS_FitHighPrecisionType _tmp_conv;
        // Names are matched ignoring case, so "uninitialized" also parses; unknown text throws
        // instead of falling back to a default.
        if (false == EnumTryNameParse<CS_FitHighPrecisionType>(val, true, out _tmp_conv))
        {
          throw ODC.InvalidArgument();
        } else {
          retval = _tmp_conv;
        }
      }
      if (bTrace) DB2Trace.PDExit(446825931u, 0, timestamp);
      return retval;
    }

	}

#if COPIES_OF_009 // nmpBit: copy, built from 009 DB2/Core/DB2Stream.cs
  // bit manipulation functions for easy processing
  sealed internal class nmpBit 
  {
    // return a boolean result indicating if the bit is set.
    internal static bool nmpBitTest(ref uint _bitmask, uint _bit)
    {
      // With several bits in _bit, true only when all of them are set; a zero _bit always yields
      // true.
      return ((_bitmask & _bit) == _bit);
    }
    // set the bit
    internal static void nmpBitSet(ref uint _bitmask, uint _bit)
    {
      _bitmask |= _bit;
    }
    // clear the indiacated bit.
    internal static void nmpBitClear(ref uint _bitmask, uint _bit)
    {
      _bitmask &= ~_bit;
    }
  }
#endif
}
