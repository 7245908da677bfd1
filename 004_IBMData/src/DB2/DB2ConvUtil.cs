namespace IBM.Data.DB2
{
  using System.Runtime.InteropServices;

  //
  // Defines all the native structurs that we need.
  //
  #pragma warning disable 169
  [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Auto)]
  internal unsafe struct Sqlocvcbx
  {
    // Start of DNG_STR1
    internal byte dng_str0;                  // EBCDICisDBCS
    /// <summary>
    /// The dng_str fields are padding, kept so the layout lines up with the native structure;
    /// reordering or resizing them shifts every later field.
    /// </summary>
    internal byte dng_str1;                  // BOM insertion into output
    internal byte dng_str2;                  // Last input char is a DBCS lead byte.
    internal byte dng_str3;                  // Preserve surrogate between input and output buffer
    internal byte dng_str4;                  // tr_or_nl
    internal byte dng_str5;
    internal byte dng_str6;
    internal byte dng_str7;

    // Start of DNG_STR2
    internal byte* data_out;
    internal uint  out_len;
    internal ushort dng_str_len;
    internal ushort out_len_needed;
    internal byte bEBCDICisDBCS;             // DBCS data
    internal byte bOutputIncludeBOM;         // Output requires BOM
    internal byte bNoMoreInput;
    internal byte bPreserveSurrogate;        // Preserve surrogate
    internal byte bTraceData;
    internal byte bConvertLastChar;          // Forced conversion of last char
    /// <summary>
    /// Set to -1 by Initialize to mean the byte order has not been decided yet.
    /// </summary>
    internal short sInputEndian;             // CCSID 13488 Endianness

    /// <summary>
    /// Sets only some fields; data_out, out_len, out_len_needed and the padding bytes must be
    /// filled in by the caller.
    /// </summary>
    internal static void Initialize(Sqlocvcbx* pConvCB)
    {
      pConvCB->bEBCDICisDBCS = 0;
      pConvCB->dng_str_len = 0;
      pConvCB->bOutputIncludeBOM = 0;
      pConvCB->bNoMoreInput = 1;
      pConvCB->bPreserveSurrogate = 1;  // Turn surrogate preservation on.
      pConvCB->bTraceData = 1;          // Turn data trace on, when trace is on
      pConvCB->sInputEndian = -1;       // Initialize to undecided.
      pConvCB->bConvertLastChar = 0;    // Usual conversion.
    }
  }; // Sqlocvcbx

  #pragma warning restore 169

  internal class DB2ConvUtil
  {
    // Do internal constants
    internal const uint  SQL_CP_UTF16BE   = 1200;
    internal const uint  SQL_CP_13488     = 13488;
    internal const uint  SQL_CP_UTF16LE   = 1202;
    internal const uint  SQL_CP_1208      = 1208;

    private const uint SQLO_CDRA = 0x00;

    
    internal DB2ConvUtil()
    { 
    }

    //
    // Copy bytes and swap bytes according to 2
    // eg.  1 2 -> 2 1
    //      1 2 3 4 -> 2 1 4 3
    //      1 2 3 4 5 6 -> 2 1 4 3 6 5
    //
    // Note: This API does not validate the request.
    //
    // Calling extreme caution!
    //

    internal static unsafe void CopyAndSwap2( byte* pSource,
                                              int   iSourceLen,
                                              byte* pTarget,   // pre allocated
                                              int   iTargetSize)
    {
      // Swaps each pair of bytes: source 0x12 0x34 0x56 0x78 becomes 0x34 0x12 0x78 0x56. An odd
      // iSourceLen reads and writes one byte past the end. iTargetSize is never checked, so the
      // target must hold at least iSourceLen bytes.
      for ( int loop = 0; loop < iSourceLen; loop += 2)
      {
        pTarget[loop] = pSource[loop+1];
        pTarget[loop+1] = pSource[loop];
      }
      return;
    }
  }; // DB2ConvUtil
}
