/*
 * Routes trace events from the DB2 provider to up to three places: lines written with
 * Console.WriteLine (optionally redirected to a file), native trace functions in db2app64.dll, and
 * per-thread depth and indentation bookkeeping on `space`, which also runs when the DB2NMPTRACE
 * TraceSwitch is not Off. Callers pass a 32-bit ECF id, usually built by NMP_API_ID or NMP_FNC_ID.
 * The PD* methods unpack that id's component, category and function fields to decide where each
 * event goes. Values bound for native code are first normalized by PDFixUp into a type code, a
 * byte size and a pinnable object, pinned for the native call, then released. Static flags,
 * refreshed by the Check*Trace methods, SetDB2TraceOn/Off and ConsoleTraceSetting, gate every
 * path, and the PD* methods swallow their own exceptions so a tracing failure never reaches the
 * traced code.
 */
namespace IBM.Data.DB2
{
  using System;
  using System.Reflection;
  using System.Threading;
  using System.Runtime.InteropServices;
  using System.Security;
  using System.Security.Permissions;
  using System.Diagnostics;
  using System.IO;

  [SecuritySafeCritical, SuppressUnmanagedCodeSecurity]
  internal partial class DB2Trace
  {
    /// <summary>
    /// Per-thread prefix builder. A [ThreadStatic] initializer runs only on the thread that runs
    /// the static initializer, so every other thread first sees null here. The space property below
    /// creates a builder on demand, so code should read space rather than this field.
    /// </summary>
    [ThreadStatic]
    internal static DB2StringBuilderTS spaceBuilder = new DB2StringBuilderTS();
    /// <summary>
    /// Manual-reset event that starts signalled. Console writers call WaitOne, which returns at
    /// once while it is set and blocks only between Reset and Set in ConsoleTraceSetting and
    /// CloseTraceConsole, so no line is written while Console.Out is being swapped. It does not
    /// make writers take turns with each other.
    /// </summary>
    internal static EventWaitHandle consoleLock = new EventWaitHandle(true, EventResetMode.ManualReset);

    /// <summary>
    /// Switch named DB2NMPTRACE with default level Off; its Level is read from the application's
    /// diagnostics configuration. Any level other than Off (0) makes API-category entries and exits
    /// update call depth and indentation, and counts toward bAnyNMPTrace.
    /// </summary>
    private static TraceSwitch MSTraceSwitch = new TraceSwitch("DB2NMPTRACE", "System.Diagnostics.Trace switch", TraceLevel.Off.ToString());

    //Logging
    private static bool bNMPTrace = false;
    /// <summary>
    /// Set only by VSAI_CheckDB2Trace from the native vsaiTraceOn result; lets events whose
    /// component is 192 reach native trace.
    /// </summary>
    private static bool bVSAITrace = false;
    /// <summary>
    /// Set only by Entity_CheckDB2Trace from the native entityTraceOn result; lets events whose
    /// component is 193 reach native trace.
    /// </summary>
    private static bool bEFTrace = false;
    /// <summary>
    /// Changed only through ConsoleTraceSetting; when set, events whose component is 84 are printed
    /// to Console.Out, which may be a redirect file.
    /// </summary>
    private static bool bConsoleTrace = false;
    /// <summary>
    /// Cached value: it is recomputed only in ConsoleTraceSetting, CheckDB2Trace, SetDB2TraceOn and
    /// SetDB2TraceOff, so a later change of the switch level shows up in IsTraceOn only after one
    /// of those runs.
    /// </summary>
    private static bool bAnyNMPTrace = false;   // set to true when the MSTraceSwitch, bNMPTrace or bConsoleTrace is on, to save time on the hot path.

    private const string szIndent = "| ";
    private const int iIndentSize = 2;

    /// <summary>
    /// Redirect file opened by ConsoleTraceSetting when DB2NMPCONSOLE names a path. twConsoleOrig
    /// keeps the Console.Out it replaced, and swConsole wraps the file; CloseTraceConsole restores
    /// the former and clears the other two together.
    /// </summary>
    private static FileStream fsConsole;
    private static TextWriter twConsoleOrig;
    private static StreamWriter swConsole;

    /// <summary>
    /// Codes for the 3-bit category field. IsAPIFromECFID treats an id as API when both low bits of
    /// that field are set, so 3 counts as API and 2 does not.
    /// </summary>
    internal static uint ECF_ID_CAT_INTERNAL_API = 2u;
    internal static uint ECF_ID_CAT_EXTERNAL_API = 3u;

    /// <summary>
    /// Codes for the 8-bit component field. The PD* methods compare against the const copies
    /// cSQLT_NMP, cSQLT_VSAI and cSQLT_EF, so changing a value here without its matching const
    /// splits packing from routing.
    /// </summary>
    internal static uint SQLT_NMP = 84;
    internal static uint SQLT_VSAI = 192;
    internal static uint SQLT_EF = 193;
    /// <summary>
    /// Product code that ECF_ID_PACK places in the top five bits; 3 packs to 0x18000000.
    /// </summary>
    internal static uint PROD_DB2 = 3;


    /// <summary>
    /// These match the literal shifts written into ECF_ID_PACK and the Get*FromECFID helpers (16,
    /// 19, 27). Those methods use the literals, not these fields, so a change must be made in both
    /// places.
    /// </summary>
    internal static uint ECF_ID_CAT_SHIFT = 16;
    internal static uint ECF_ID_COMP_SHIFT = 19;
    internal static uint ECF_ID_PROD_SHIFT = 27;
    /// <summary>
    /// Type codes handed to native trace as each tN argument. PDFixUp replaces the caller's code
    /// for most value kinds; for example, any string passed as PD_TYPE_STRING goes out as
    /// PD_TYPE_HEXDUMP.
    /// </summary>
    internal static uint PD_TYPE_BOOL = 34;
    internal static uint PD_TYPE_STRING = 6;
    internal static uint PD_TYPE_SINT = 13;
    internal static uint PD_TYPE_UINT = 3;

    internal static uint PD_TYPE_PTR = 1;

    internal static uint PD_TYPE_HEXDUMP = 4;

    internal static uint PD_TYPE_DECIMAL = 35;
    internal static uint PD_TYPE_NMP_CONNECTIONSTRING = 178257923;

    // Created after the fields above: the pool's start switches tracing on, and their initializers must not switch it off again.
    private static DB2ConnPool _gConnPool = new DB2ConnPool();

    /// <summary>
    /// Returns the calling thread's builder, creating it the first time that thread asks. Each
    /// thread therefore keeps its own indentation and depth, and no two threads share one builder.
    /// </summary>
    internal static DB2StringBuilderTS space
    {
      get
      {
        if (spaceBuilder == null)
        {
          spaceBuilder = new DB2StringBuilderTS();
        }
        return spaceBuilder;
      }
    }

    /// <summary>
    /// Compile-time copies of the component codes, used in every routing test and in
    /// IsTraceOn(UInt32).
    /// </summary>
    const uint cSQLT_NMP = 84;
    const uint cSQLT_VSAI = 192;
    const uint cSQLT_EF = 193;

    // -------------------------------------------
    // Native trace entry points
    // -------------------------------------------

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry(UInt32 fnc);

    /// <summary>
    /// Native entry functions in db2app64.dll, all stdcall. Each tN, sN, pN triple is a type code,
    /// a byte count and the address of a value. The managed callers produce these with PDFixUp and
    /// a pinned GCHandle.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry1", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry1(UInt32 fnc, UInt32 t1, int s1, IntPtr p1);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry2", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry2(UInt32 fnc, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry3", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry3(UInt32 fnc, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry4", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry4(UInt32 fnc, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry5", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry5(UInt32 fnc, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4, UInt32 t5, int s5, IntPtr p5);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry6", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry6(UInt32 fnc, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4, UInt32 t5, int s5, IntPtr p5, UInt32 t6, int s6, IntPtr p6);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDEntry7", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDEntry7(UInt32 fnc, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4, UInt32 t5, int s5, IntPtr p5, UInt32 t6, int s6, IntPtr p6, UInt32 t7, int s7, IntPtr p7);

    /// <summary>
    /// Marker variants carry a marker type and id in place of a probe; PDMarker and PDMarker1 call
    /// them.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpPDMarker", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDMarker(UInt32 fnc, UInt32 mType, UInt32 mID);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDMarker1", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDMarker1(UInt32 fnc, UInt32 mType, UInt32 mID, UInt32 t1, int s1, IntPtr p1);

    /// <summary>
    /// Data variants add a probe number that identifies a point inside the function; PDData1 to
    /// PDData5 and PDStackTrace call them.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpPDData1", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData1(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDData2", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData2(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDData3", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData3(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDData4", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData4(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDData5", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData5(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4, UInt32 t5, int s5, IntPtr p5);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDData6", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData6(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4, UInt32 t5, int s5, IntPtr p5, UInt32 t6, int s6, IntPtr p6);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDData7", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDData7(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3, UInt32 t4, int s4, IntPtr p4, UInt32 t5, int s5, IntPtr p5, UInt32 t6, int s6, IntPtr p6, UInt32 t7, int s7, IntPtr p7);

    /// <summary>
    /// Exit variants take the return code and a 64-bit code-path value; the pdApiExit* and
    /// pdFncExit* wrappers below always pass 0 for the code path.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpPDExit", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDExit(UInt32 fnc, int rc, UInt64 pdCodePath);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDExit1", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDExit1(UInt32 fnc, int rc, UInt64 pdCodePath, UInt32 t1, int s1, IntPtr p1);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDExit2", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDExit2(UInt32 fnc, int rc, UInt64 pdCodePath, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2);

    [DllImport("db2app64.dll", EntryPoint = "nmpPDExit3", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpPDExit3(UInt32 fnc, int rc, UInt64 pdCodePath, UInt32 t1, int s1, IntPtr p1, UInt32 t2, int s2, IntPtr p2, UInt32 t3, int s3, IntPtr p3);

    /// <summary>
    /// Each returns nonzero when the matching native trace is on. The Check*Trace methods call them
    /// and cache the result in bNMPTrace, bVSAITrace and bEFTrace.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpTraceOn", CallingConvention = CallingConvention.StdCall)]
    internal static extern int nmpTraceOn();

    [DllImport("db2app64.dll", EntryPoint = "vsaiTraceOn", CallingConvention = CallingConvention.StdCall)]
    internal static extern int vsaiTraceOn();

    [DllImport("db2app64.dll", EntryPoint = "entityTraceOn", CallingConvention = CallingConvention.StdCall)]
    internal static extern int entityTraceOn();

    /// <summary>
    /// Integer-id entry points. No CharSet is given, so the String parameters of this group are
    /// marshalled with the C# DllImport default, ANSI.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpApiEntry", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpApiEntry(int iTraceFunction);

    [DllImport("db2app64.dll", EntryPoint = "nmpApiRetcode", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpApiRetcode(int iTraceFunction, int uiRc);

    [DllImport("db2app64.dll", EntryPoint = "nmpApiDataInt", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpApiDataInt(int iTraceFunction, int iProbe, int iData);

    [DllImport("db2app64.dll", EntryPoint = "nmpApiDataStr", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpApiDataStr(int iTraceFunction, int iProbe, String szData);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncEntry", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncEntry(int uiTraceFunction);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncRetcode", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncRetcode(int uiTraceFunction, int uiRc);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataInt", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataInt(int iTraceFunction, int iProbe, int iData);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataInt2", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataStr", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataStr(int iTraceFunction, int iProbe, String szData);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataStr2", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataStr2(int iTraceFunction, int iProbe, String szData1, String szData2);

    /// <summary>
    /// Takes a length and a raw pointer; the caller must keep the bytes from moving for the length
    /// of the call.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataByte", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);

    /// <summary>
    /// Alternate set with the same argument shapes as the non-Alt functions above.
    /// </summary>
    [DllImport("db2app64.dll", EntryPoint = "nmpFncEntryAlt", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncEntryAlt(int uiTraceFunction);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncRetcodeAlt", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncRetcodeAlt(int uiTraceFunction, int uiRc);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataAltInt", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataAltInt(int iTraceFunction, int iProbe, int iData);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataAltInt2", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataAltInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataAltStr", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataAltStr(int iTraceFunction, int iProbe, String szData);

    [DllImport("db2app64.dll", EntryPoint = "nmpFncDataAltByte", CallingConvention = CallingConvention.StdCall)]
    internal static extern void nmpFncDataAltByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);

    /// <summary>
    /// Records entry into a function. The id's component decides where the event goes: 84 prints to
    /// the console when console tracing is on, and 84, 192 or 193 reach native trace when their own
    /// flag is set. Call depth is updated only for the API category with the switch not Off. The
    /// line is written before Indent, and PDExit unindents before writing, so entry and exit lines
    /// share one prefix.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry(UInt32 ecfid)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        // Console output covers only the NMP component; VSAI and EF events never print.
        if (bConsoleTrace && component == cSQLT_NMP)
        {
          // Blocks only while Console.Out is being swapped; see consoleLock.
          DB2Trace.consoleLock.WaitOne();
          // TraceStr is indexed by the 16-bit function id. An id outside the table throws, and the
          // outer catch then skips every later step of this call, including the native one.
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry " : " fnc entry "));
        }
        // CallDepth runs before Indent here; PDExit runs it after UnIndent.
        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
        // Indent runs under exactly the condition PDExit uses for UnIndent. This keeps each
        // thread's indentation balanced as long as the flags do not change between the two calls.
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }
        // There is no data to convert here, so the id alone goes to native trace.
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
          nmpPDEntry(ecfid);
      }
      catch { }
    }

    /// <summary>
    /// Same routing as PDEntry, plus one value. The console shows the value's ToString, or null,
    /// while native trace gets the value after PDFixUp. For example, "abc" passed as PD_TYPE_STRING
    /// with size 0 goes out as PD_TYPE_HEXDUMP, 6 bytes.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry1(UInt32 ecfid, UInt32 t1, int s1, object oData1)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          // The console line uses the raw argument before PDFixUp, so null prints here as null but
          // reaches native trace as the string <NULL>.
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry1 - " : " fnc entry1 - ") + (oData1 == null ? "null" : oData1.ToString()));
        }
        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          // PDFixUp must come before pinning because it may replace the object (a Boolean with a
          // boxed int, other kinds with a string), and the address passed must be that of the
          // replacement.
          PDFixUp(ref t1, ref s1, ref oData1);
          // Pinning stops the collector from moving the object while native code holds its
          // address. AddrOfPinnedObject points to a string's first character, an array's first
          // element, or the boxed value.
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);

          try
          {
            nmpPDEntry1(ecfid, t1, s1, pin.AddrOfPinnedObject());
          }
          finally
          {
            // Freed in finally so a throwing native call does not leave the object pinned.
            pin.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Two-value form of PDEntry1. Console values are joined with ", ", each value is normalized
    /// and pinned separately, and all handles are freed after the single native call.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry2(UInt32 ecfid, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry2 - " : " fnc entry2 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
        }
        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          // Each value is normalized on its own, so mixed kinds such as a string and an Int32 go
          // out as HEXDUMP and SINT with their own sizes.
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);

          try
          {
            nmpPDEntry2(ecfid, t1, s1, pin.AddrOfPinnedObject(),
                                       t2, s2, pin2.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Three-value form; apart from arity it matches PDEntry2 step for step.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry3(UInt32 ecfid, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry3 - " : " fnc entry3 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
        }
        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);

          try
          {
            nmpPDEntry3(ecfid, t1, s1, pin.AddrOfPinnedObject(),
                                       t2, s2, pin2.AddrOfPinnedObject(),
                                       t3, s3, pin3.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Four-value form with the same steps as PDEntry2.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry4(UInt32 ecfid, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry4 - " : " fnc entry4 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()));
        }
        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          PDFixUp(ref t4, ref s4, ref oData4);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
          GCHandle pin4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);

          try
          {
            nmpPDEntry4(ecfid, t1, s1, pin.AddrOfPinnedObject(),
                                       t2, s2, pin2.AddrOfPinnedObject(),
                                       t3, s3, pin3.AddrOfPinnedObject(),
                                       t4, s4, pin4.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
            pin4.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Five-value form with the same steps. Only the console line's tag changes with arity, here "
    /// api entry5 - " or " fnc entry5 - ".
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry5(UInt32 ecfid, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4, UInt32 t5, int s5, object oData5)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry5 - " : " fnc entry5 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()));
        }

        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }

        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }

        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          PDFixUp(ref t4, ref s4, ref oData4);
          PDFixUp(ref t5, ref s5, ref oData5);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
          GCHandle pin4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
          GCHandle pin5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);

          try
          {
            nmpPDEntry5(ecfid, t1, s1, pin.AddrOfPinnedObject(),
                                       t2, s2, pin2.AddrOfPinnedObject(),
                                       t3, s3, pin3.AddrOfPinnedObject(),
                                       t4, s4, pin4.AddrOfPinnedObject(),
                                       t5, s5, pin5.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
            pin4.Free();
            pin5.Free();
          }
        }
      }
      catch { }
    }
    /// <summary>
    /// Six-value form with the same steps as PDEntry2.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry6(UInt32 ecfid, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4, UInt32 t5, int s5, object oData5, UInt32 t6, int s6, object oData6)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry6 - " : " fnc entry6 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()));
        }
        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          PDFixUp(ref t4, ref s4, ref oData4);
          PDFixUp(ref t5, ref s5, ref oData5);
          PDFixUp(ref t6, ref s6, ref oData6);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
          GCHandle pin4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
          GCHandle pin5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
          GCHandle pin6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);

          try
          {
            nmpPDEntry6(ecfid, t1, s1, pin.AddrOfPinnedObject(),
                                       t2, s2, pin2.AddrOfPinnedObject(),
                                       t3, s3, pin3.AddrOfPinnedObject(),
                                       t4, s4, pin4.AddrOfPinnedObject(),
                                       t5, s5, pin5.AddrOfPinnedObject(),
                                       t6, s6, pin6.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
            pin4.Free();
            pin5.Free();
            pin6.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Seven-value form, the widest native entry variant, reached through pdApiEntry7; same steps
    /// as PDEntry2.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDEntry7(UInt32 ecfid, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4, UInt32 t5, int s5, object oData5, UInt32 t6, int s6, object oData6, UInt32 t7, int s7, object oData7)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api entry7 - " : " fnc entry7 - ") + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()) + ", " + (oData7 == null ? "null" : oData7.ToString()));
        }

        if (((MSTraceSwitch.Level != 0) && APIflag))
        {
          space.CallDepth();
        }
  
        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.Indent();
        }

        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          PDFixUp(ref t4, ref s4, ref oData4);
          PDFixUp(ref t5, ref s5, ref oData5);
          PDFixUp(ref t6, ref s6, ref oData6);
          PDFixUp(ref t7, ref s7, ref oData7);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
          GCHandle pin4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
          GCHandle pin5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
          GCHandle pin6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
          GCHandle pin7 = GCHandle.Alloc(oData7, GCHandleType.Pinned);

          try
          {
            nmpPDEntry7(ecfid, t1, s1, pin.AddrOfPinnedObject(),
                                       t2, s2, pin2.AddrOfPinnedObject(),
                                       t3, s3, pin3.AddrOfPinnedObject(),
                                       t4, s4, pin4.AddrOfPinnedObject(),
                                       t5, s5, pin5.AddrOfPinnedObject(),
                                       t6, s6, pin6.AddrOfPinnedObject(),
                                       t7, s7, pin7.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
            pin4.Free();
            pin5.Free();
            pin6.Free();
            pin7.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Records a marker with a type and id. Unlike the entry and data methods it touches no
    /// indentation. It checks only bNMPTrace, not the component, before calling native code, so a
    /// VSAI or EF id is passed on only when NMP trace is on.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDMarker(UInt32 ecfid, UInt32 mType, UInt32 mID)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          // The console line names the function but shows neither the marker type nor the id.
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api marker " : " fnc marker "));
        }

        if (bNMPTrace)
          nmpPDMarker(ecfid, mType, mID);
      }
      catch { }
    }

    /// <summary>
    /// Marker with one value. The console line omits the value, while native trace gets it after
    /// PDFixUp and pinning; gating matches PDMarker.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDMarker1(UInt32 ecfid, UInt32 mType, UInt32 mID, UInt32 t1, int s1, object oData1)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api marker1 " : " fnc marker1 "));
        }

        if (bNMPTrace)
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);

          try
          {
            nmpPDMarker1(ecfid, mType, mID, t1, s1, pin.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Records a value at a numbered probe inside a function. It neither indents nor changes call
    /// depth, so it may be called any number of times between an entry and its exit. The console
    /// form is prefix, function name, " fnc data1 ", probe, ": ", value; for probe 10 and value "x"
    /// that ends in "fnc data1 10: x".
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDData1(UInt32 ecfid, UInt32 probe, UInt32 t1, int s1, object oData1)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api data1 " : " fnc data1 ") + probe.ToString() + ": " + (oData1 == null ? "null" : oData1.ToString()));
        }

        // Component routing matches PDEntry: NMP, VSAI and EF each need their own flag.
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);

          try
          {
            nmpPDData1(ecfid, probe, t1, s1,
                                 pin.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Two-value probe record. Console values are joined with ", ", and each value is normalized
    /// and pinned on its own.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDData2(UInt32 ecfid, UInt32 probe, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api data2 " : " fnc data2 ") + probe.ToString() + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
        }

        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);

          try
          {
            nmpPDData2(ecfid, probe, t1, s1, pin.AddrOfPinnedObject(),
                                             t2, s2, pin2.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Three-value probe record with the same steps as PDData2.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDData3(UInt32 ecfid, UInt32 probe, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api data3 " : " fnc data3 ") +
            probe.ToString() + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " +
            (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
        }

        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);

          try
          {
            nmpPDData3(ecfid, probe, t1, s1, pin.AddrOfPinnedObject(),
                                             t2, s2, pin2.AddrOfPinnedObject(),
                                             t3, s3, pin3.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Four-value probe record with the same steps as PDData2.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDData4(UInt32 ecfid, UInt32 probe, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api data4 " : " fnc data4 ") +
            probe.ToString() + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " +
                                      (oData2 == null ? "null" : oData2.ToString()) + ", " +
                                      (oData3 == null ? "null" : oData3.ToString()) + ", " +
                                      (oData4 == null ? "null" : oData4.ToString()));
        }

        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          PDFixUp(ref t4, ref s4, ref oData4);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
          GCHandle pin4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);

          try
          {
            nmpPDData4(ecfid, probe, t1, s1, pin.AddrOfPinnedObject(),
                                             t2, s2, pin2.AddrOfPinnedObject(),
                                             t3, s3, pin3.AddrOfPinnedObject(),
                                             t4, s4, pin4.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
            pin4.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Five-value probe record with the same steps as PDData2; the widest data form with a managed
    /// wrapper here.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDData5(UInt32 ecfid, UInt32 probe, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4, UInt32 t5, int s5, object oData5)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api data5 " : " fnc data5 ") + probe.ToString() + ": " +
            (oData1 == null ? "null" : oData1.ToString()) + ", " +
            (oData2 == null ? "null" : oData2.ToString()) + ", " +
            (oData3 == null ? "null" : oData3.ToString()) + ", " +
            (oData4 == null ? "null" : oData4.ToString()) + ", " +
            (oData5 == null ? "null" : oData5.ToString()));
        }

        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          PDFixUp(ref t4, ref s4, ref oData4);
          PDFixUp(ref t5, ref s5, ref oData5);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
          GCHandle pin4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
          GCHandle pin5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);

          try
          {
            nmpPDData5(ecfid, probe, t1, s1, pin.AddrOfPinnedObject(),
                                             t2, s2, pin2.AddrOfPinnedObject(),
                                             t3, s3, pin3.AddrOfPinnedObject(),
                                             t4, s4, pin4.AddrOfPinnedObject(),
                                             t5, s5, pin5.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
            pin4.Free();
            pin5.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Sends the current managed stack trace as one string to native trace at the given probe. It
    /// gates on bNMPTrace alone, never writes to the console, and passes fnc on as given without
    /// unpacking it.
    /// </summary>
    internal static void PDStackTrace(UInt32 fnc, UInt32 probe)
    {
      try
      {
        if (bNMPTrace)
        {
          // Passed as PD_TYPE_STRING with size 0, so PDFixUp sets size to twice the text length
          // and the type to PD_TYPE_HEXDUMP; a 500-character trace is sent as 1000 bytes.
          UInt32 t1 = PD_TYPE_STRING;
          int s1 = 0;
          object oData1 = System.Environment.StackTrace;
          PDFixUp(ref t1, ref s1, ref oData1);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);

          try
          {
            nmpPDData1(fnc, probe, t1, s1, pin.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Records a function exit with its return code, undoing PDEntry's steps in reverse order:
    /// UnIndent first, then CallDepth, then the console line at the restored prefix, then the
    /// native call. The console line ends with ", rc = " and rc in decimal; for rc -1 that is ", rc
    /// = -1".
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDExit(UInt32 ecfid, int rc, UInt64 pdCodePath)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.UnIndent();
        }
        if ((MSTraceSwitch.Level != 0) && APIflag)
        {
          space.CallDepth();
        }
        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api exit" : " fnc exit") + ", rc = " + "" + rc);
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
          nmpPDExit(ecfid, rc, pdCodePath);
      }
      catch { }
    }

    /// <summary>
    /// Exit with one value. The console line appends " - " and the value after rc, and native trace
    /// gets the normalized, pinned value.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDExit1(UInt32 ecfid, int rc, UInt64 pdCodePath, UInt32 t1, int s1, object oData1)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.UnIndent();
        }
        if ((MSTraceSwitch.Level != 0) && APIflag)
        {
          space.CallDepth();
        }
        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api exit1" : " fnc exit1") + ", rc = " + "" + rc + " - " +
            (oData1 == null ? "null" : oData1.ToString()));
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);

          try
          {
            nmpPDExit1(ecfid, rc, pdCodePath, t1, s1,
                                  pin.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
          }
        }
      }
      catch {}
    }

    /// <summary>
    /// Exit with two values; same steps as PDExit1, with the values joined by ", ".
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDExit2(UInt32 ecfid, int rc, UInt64 pdCodePath, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.UnIndent();
        }
        if ((MSTraceSwitch.Level != 0) && APIflag)
        {
          space.CallDepth();
        }
        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api exit2" : " fnc exit2") + ", rc = " + "" + rc + " - " +
            (oData1 == null ? "null" : oData1.ToString()) + ", " +
            (oData2 == null ? "null" : oData2.ToString()));
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);

          try
          {
            nmpPDExit2(ecfid, rc, pdCodePath, t1, s1, pin.AddrOfPinnedObject(),
                                                      t2, s2, pin2.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Exit with three values, the widest exit form; same steps as PDExit1.
    /// </summary>
    [System.Reflection.ObfuscationAttribute(Exclude = true)]
    internal static void PDExit3(UInt32 ecfid, int rc, UInt64 pdCodePath, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3)
    {
      try
      {
        UInt32 component = GetCompIDFromECFID(ecfid);
        UInt32 function = GetFncIDFromECFID(ecfid);
        bool APIflag = IsAPIFromECFID(ecfid);

        if ((bConsoleTrace && component == cSQLT_NMP || ((MSTraceSwitch.Level != 0) && APIflag)))
        {
          space.UnIndent();
        }
        if ((MSTraceSwitch.Level != 0) && APIflag)
        {
          space.CallDepth();
        }
        if (bConsoleTrace && component == cSQLT_NMP)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine(space.ToString() + TraceID.TraceStr[function] + (APIflag ? " api exit3" : " fnc exit3") + ", rc = " + "" + rc + " - " +
            (oData1 == null ? "null" : oData1.ToString()) + ", " +
            (oData2 == null ? "null" : oData2.ToString()) + ", " +
            (oData3 == null ? "null" : oData3.ToString()));
        }
        if ((bNMPTrace && component == cSQLT_NMP || ((bVSAITrace && component == cSQLT_VSAI || bEFTrace && component == cSQLT_EF))))
        {
          PDFixUp(ref t1, ref s1, ref oData1);
          PDFixUp(ref t2, ref s2, ref oData2);
          PDFixUp(ref t3, ref s3, ref oData3);
          GCHandle pin = GCHandle.Alloc(oData1, GCHandleType.Pinned);
          GCHandle pin2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
          GCHandle pin3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);

          try
          {
            nmpPDExit3(ecfid, rc, pdCodePath, t1, s1, pin.AddrOfPinnedObject(),
                                                      t2, s2, pin2.AddrOfPinnedObject(),
                                                      t3, s3, pin3.AddrOfPinnedObject());
          }
          finally
          {
            pin.Free();
            pin2.Free();
            pin3.Free();
          }
        }
      }
      catch { }
    }

    /// <summary>
    /// Normalizes one value for native trace, rewriting type, size and object in place. A string
    /// keeps a caller size of 1 or more and otherwise gets 2 bytes per char; PD_TYPE_STRING becomes
    /// PD_TYPE_HEXDUMP and other codes are kept. Every non-string kind gets a fixed type and size,
    /// and unlisted kinds such as Int64 or UInt32 are replaced by their ToString text. Examples:
    /// (short)5 gives SINT, 2; true gives boxed 1, BOOL, 4; a double gives DECIMAL, 8.
    /// </summary>
    private static void PDFixUp(ref UInt32 type, ref int size, ref object oData)
    {
      if (oData == null)
      {
        // Null becomes the six-character string <NULL> and then takes the string path: 12 bytes
        // when size is below 1.
        oData = "<NULL>";
      }
      // A caller-given size is honoured only for strings and byte arrays; a size larger than the
      // content is passed on unchanged.
      if (oData is string)
      {
        if (size < 1)
        {
          size = ((string)oData).Length * 2;
        }
        if (type == PD_TYPE_STRING)
        {
          type = PD_TYPE_HEXDUMP;
        }
      }
      else
      {
        // IntPtr is tested before the enum and integer tests. Its size follows the process, 8
        // bytes in a 64-bit process.
        if (oData is System.IntPtr)
        {
          size = (int)System.IntPtr.Size;
          type = PD_TYPE_PTR;
        }
        else if (oData is System.Enum)
        {
          // An enum goes out as its ToString text, not its number; a member named Open becomes
          // "Open", 8 bytes.
          type = PD_TYPE_HEXDUMP;
          oData = oData.ToString();
          size = ((string)oData).Length * 2;
        }
        else if (oData is Int16)
        {
          size = (int)2;
          type = PD_TYPE_SINT;
        }
        else if (oData is Int32)
        {
          size = (int)4;
          type = PD_TYPE_SINT;
        }
        else if (oData is Boolean)
        {
          // The bool is swapped for a boxed int 0 or 1, so four bytes are pinned and sent.
          int iData = (bool)oData ? 1 : 0;
          oData = (object)iData;
          size = (int)4;
          type = PD_TYPE_BOOL;
        }
        else if (oData is Single)
        {
          size = (int)4;
          type = PD_TYPE_DECIMAL;
        }
        else if (oData is Double)
        {
          size = (int)8;
          type = PD_TYPE_DECIMAL;
        }
        else if (oData is byte[])
        {
          // A size of 1 or more is kept even if it differs from the array length; below 1 the full
          // length is used, e.g. 16 for a 16-byte array.
          if (size < 1)
          {
            size = ((byte[])oData).Length;
          }
          type = PD_TYPE_HEXDUMP;
        }
        else if (oData is byte)
        {
          // A single byte is sent as a 1-byte hex dump whatever type the caller gave.
          size = (int)1;
          type = PD_TYPE_HEXDUMP;
        }
        else
        {
          // Fallback for any other value, such as a Guid or DateTime, which is sent as its
          // ToString text at 2 bytes per char. The object later pinned is therefore always a
          // string, byte array, IntPtr or boxed primitive.
          oData = oData.ToString();
          size = ((string)oData).Length * 2;
          type = PD_TYPE_HEXDUMP;
        }
      }

      return;

    }

    // -------------------------------------------
    // Extract information from a ECF id
    // -------------------------------------------

    // get the function id from an ecfid
    private static UInt32 GetFncIDFromECFID(UInt32 ecfID)
    {
      // Keeps the low 16 bits; for NMP_FNC_ID(237), which is 0x1AA200ED, this gives 237.
      return (ecfID & 0x0000ffff);
    }

    // get the component id from an ecfid
    private static UInt32 GetCompIDFromECFID(UInt32 ecfID)
    {
      // Takes eight bits starting at bit 19. For 0x1AA200ED, shifting right by 19 gives 0x354, and
      // the mask keeps 0x54, which is 84, dropping the product bits.
      return ((ecfID >> 19) & 0xff);
    }

    // is the function external (api) rathen than internal
    private static Boolean IsAPIFromECFID(UInt32 ecfID)
    {
      // Tests both low bits of the category field: category 3 gives true, and 2 gives false
      // because 2 & 3 = 2. Only those two bits are read, so category 7 would also count as API.
      return ((((ecfID >> 16) & ECF_ID_CAT_EXTERNAL_API) == ECF_ID_CAT_EXTERNAL_API) ? true : false);
    }

    /// <summary>
    /// Turns console tracing on or off, and every set recomputes bAnyNMPTrace. Only a change from
    /// off to on does more: if DB2NMPCONSOLE is set, Console.Out is redirected to a new file at
    /// that path, and version records are written either way. Turning it off only clears the flag;
    /// a redirect file stays open until CloseTraceConsole.
    /// </summary>
    internal static bool ConsoleTraceSetting
    {
      get
      {
        return bConsoleTrace;
      }
      set
      {
        try
        {
          bool previous = bConsoleTrace;

          bConsoleTrace = value;
          // Recomputed before the redirect work, so IsTraceOn reflects the new value even if
          // opening the file fails.
          bAnyNMPTrace = (bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != 0));
          if (bConsoleTrace && previous == false)
          {
            // Without DB2NMPCONSOLE, output stays on the current Console.Out.
            String outputFileName = Environment.GetEnvironmentVariable("DB2NMPCONSOLE");

            if (outputFileName != null)
            {
              // A file left open by an earlier enable is closed first, which also puts the
              // original writer back before it is saved.
              DB2Trace.CloseTraceConsole();
              // Reset holds back other console writers until the Set below, so none write while
              // Console.Out is being replaced.
              DB2Trace.consoleLock.Reset();
              twConsoleOrig = System.Console.Out;
              // FileMode.Create truncates an existing file, so each off-to-on change starts the
              // file empty.
              fsConsole = new System.IO.FileStream(outputFileName, System.IO.FileMode.Create);
              swConsole = new System.IO.StreamWriter(fsConsole);
              // Finalization is suppressed for the stream, its handle and the writer, so the file
              // is closed only through CloseTraceConsole and not by the finalizer while
              // Console.Out may still point at it.
              GC.SuppressFinalize(fsConsole);
              GC.SuppressFinalize(fsConsole.SafeFileHandle);
              GC.SuppressFinalize(swConsole);

              // AutoFlush writes each line straight through to the file, so nothing is left
              // buffered if the process ends without CloseTraceConsole.
              swConsole.AutoFlush = true;
              System.Console.SetOut(swConsole);
              DB2Trace.consoleLock.Set();
            }
            // Runs even when no file is named, so version records go to the console and, if NMP
            // trace is on, to native trace.
            DB2Trace.TraceVersion();
          }
        } 
        catch {
          // If opening the file or redirecting throws after the Reset, this Set releases writers
          // that would otherwise stay blocked on consoleLock.
          DB2Trace.consoleLock.Set();
        }
      }
    }

    /// <summary>
    /// Ends console redirection by putting back the saved Console.Out, closing the writer and
    /// dropping both references, while other writers are held back. Console tracing stays on if it
    /// was on, and later lines go to the restored writer.
    /// </summary>
    internal static void CloseTraceConsole()
    {
      try
      {
        DB2Trace.consoleLock.Reset();
        // A null swConsole means no redirect is open, and the method then only resets and sets the
        // lock.
        if (swConsole != null)
        {
          // Console.Out is restored before the writer is closed, so no later WriteLine reaches a
          // closed writer.
          System.Console.SetOut(twConsoleOrig);
          swConsole.Close();
          swConsole = null;
          fsConsole = null;
        }
      }
      catch { }
      finally
      {
        // In finally so writers are released even if closing throws.
        DB2Trace.consoleLock.Set();
      }
    }

    // Display the trace for functions
    internal static void FncData_nc(int uiTraceFunction, int uiProbe, String szData)
    {
      try
      {
        // Null is shown as the word null rather than skipped.
        if (szData == null)
        {
          szData = "null";
        }

        // Writes straight to the console with no flag check and no consoleLock wait; callers
        // decide whether tracing is on.
        Console.WriteLine(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe.ToString() + ": " + szData);
      }
      catch { }
    }

    // Display the trace for functions
    internal static void FncData_nc(int uiTraceFunction, int uiProbe, Guid gData, CNativeBuffer buffer)
    {
      try
      {
        // Only gData is printed, in the default Guid format of 32 hex digits grouped 8-4-4-4-12.
        Console.WriteLine(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe.ToString() + ": " + gData);
      }
      catch { }
    }

    /// <summary>
    /// Display the trace for functions
    /// </summary>
    /// <param name="uiTraceFunction">function ID</param>
    /// <param name="uiProbe">probe point</param>
    /// <param name="ucData">data</param>
    /// <param name="buffer"></param>
    internal static void FncData_nc(int uiTraceFunction, int uiProbe, byte[] ucData, CNativeBuffer buffer)
    {
      try
      {
        // The prefix and probe are written without a newline, then each byte as two lowercase hex
        // digits, so {0x0A, 0xFF} prints 0aff, and WriteLine ends the line. A null array throws
        // after the prefix is written; the catch swallows it and the line is left without a
        // newline.
        Console.Write(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe.ToString() + ": ");
        for (int i = 0; i < ucData.Length; i++)
        {
          Console.Write("{0:x2}", ucData[i]);
        }
        Console.WriteLine();
      }
      catch { }
    }

    // Check whether the DB2 trace is turned on.
    internal static void CheckDB2Trace()
    {
      
      try
      {
        // Keeping the earlier value lets an off-to-on change be detected, so version records are
        // written once per switch-on and not on every call.
        bool previous = bNMPTrace;

        // Any nonzero result from nmpTraceOn counts as on.
        if (nmpTraceOn() != 0)
        {
          // NMP Trace On
          bNMPTrace = true;
        }
        else
        {
          // NMP Trace Off
          bNMPTrace = false;
        }

        // if either NMP or console tracing, set flag for faster performance
        bAnyNMPTrace = (bNMPTrace || bConsoleTrace || (MSTraceSwitch.Level != 0));
        // With console tracing on, every call prints db2trace True or db2trace False, the bool's
        // ToString.
        if (bConsoleTrace)
        {
          DB2Trace.consoleLock.WaitOne();
          Console.WriteLine("db2trace " + bNMPTrace.ToString());
        }

        if (bNMPTrace && previous == false)
        {
          TraceVersion();
        }

      }
      catch
      {

      }

    }

    // Check whether the DB2 VSAI trace is turned on.
    internal static void VSAI_CheckDB2Trace()
    {

      try
      {
        // Same pattern as CheckDB2Trace for the VSAI flag. It does not recompute bAnyNMPTrace,
        // which ignores VSAI; IsTraceOn(192) reads bVSAITrace directly.
        bool previous = bVSAITrace;

        if (vsaiTraceOn() != 0)
        {
          // VSAI Trace On
          bVSAITrace = true;
        }
        else
        {
          // VSAI Trace Off
          bVSAITrace = false;
        }

        // Version records carry the NMP component, so on a VSAI-only switch-on they reach native
        // trace only if bNMPTrace is also set.
        if (bVSAITrace && previous == false)
        {
          TraceVersion();
        }

      }
      catch
      {

      }

    }

    // Check whether the DB2 entity framework trace is turned on.
    internal static void Entity_CheckDB2Trace()
    {

      try
      {
        // Same pattern for the entity framework flag from entityTraceOn; like the VSAI check it
        // leaves bAnyNMPTrace alone.
        bool previous = bEFTrace;

        if (entityTraceOn() != 0)
        {
          // EF Trace On
          bEFTrace = true;
        }
        else
        {
          // EF Trace Off
          bEFTrace = false;
        }

        if (bEFTrace && previous == false)
        {
          TraceVersion();
        }

      }
      catch
      {

      }

    }
        
    /// <summary>
    /// Writes two probe records under NMP function 237: probe 10 carries this assembly's version
    /// and probe 11 the runtime version from Environment.Version. Each goes through PDData1, so it
    /// reaches the console only when console tracing is on and native trace only when bNMPTrace is
    /// set.
    /// </summary>
    internal static void TraceVersion()
    {
      // write out version numbers
      try
      {
        DB2Trace.PDData1(DB2Trace.NMP_FNC_ID(237), 10, PD_TYPE_STRING, 0, "Version: " + Assembly.GetExecutingAssembly().GetName().Version);
        DB2Trace.PDData1(DB2Trace.NMP_FNC_ID(237), 11, PD_TYPE_STRING, 0, ("Framework: " + Environment.Version));
      }
      catch { }
    }

    // Check if any trace is on
    internal static Boolean IsTraceOn()
    {
      // A cheap test that lets callers skip building trace arguments. It is true when native NMP,
      // console or switch tracing was on at the last recompute.
      return bAnyNMPTrace;
    }

    // Check if a specific trace is on
    internal static Boolean IsTraceOn(UInt32 componentID)
    {
      // Component 84 uses the combined NMP flag, 192 and 193 use their own flags, and any other id
      // gives false.
      if (componentID == cSQLT_NMP)
      {
        return bAnyNMPTrace;
      }
      else if (componentID == cSQLT_VSAI)
      {
        return bVSAITrace;
      }
      else if (componentID == cSQLT_EF)
      {
        return bEFTrace;
      }
      return false;
    }

    internal static void SetDB2TraceOn()
    {
      // Forces native NMP trace on without calling nmpTraceOn; a later CheckDB2Trace overwrites it
      // with the native result.
      bNMPTrace = true;
      // Version records are written only when nothing counted as on before, so none are written if
      // console or switch tracing was already on. The flag is set first, so these records reach
      // native trace.
      if (!bAnyNMPTrace)
      {
        bAnyNMPTrace = true;
        TraceVersion();
      }

    }

    internal static void SetDB2TraceOff()
    {
      // Clears the NMP flag and recomputes the combined flag from the two remaining sources, so
      // console or switch tracing keeps IsTraceOn true.
      bNMPTrace = false;
      bAnyNMPTrace = bConsoleTrace || (MSTraceSwitch.Level != 0);

    }

    // Setup the 32 bit ECF ID 
    // Product,Component,Category,Function
    //  5 bits,  8 bits,  3 bits , 16 bits
    //                |--------------ECFid--------------|

    internal static UInt32 ECF_ID_PACK(UInt32 prod, UInt32 comp, UInt32 cat, UInt32 func)
    {
      // Packs the four fields without masking, so each argument must fit its width (func below
      // 65536, cat below 8, comp below 256, prod below 32) or it spills into the next field.
      // Example: NMP_FNC_ID(237) = 0x18000000 | 0x02A00000 | 0x00020000 | 0xED = 0x1AA200ED.
      return ((func) |
            (cat << 16) |
            (comp << 19) |
            (prod << 27));
    }

    internal static UInt32 NMP_API_ID(UInt32 fnc)
    {
      // Uses external-API category 3, so entries and exits made with this id count as API for
      // CallDepth and indentation; NMP_API_ID(237) = 0x1AA300ED.
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_EXTERNAL_API, fnc));
    }

    internal static UInt32 NMP_FNC_ID(UInt32 fnc)
    {
      // Uses internal category 2. These ids are never API, so they change indentation only under
      // console tracing.
      return (ECF_ID_PACK(PROD_DB2, SQLT_NMP, ECF_ID_CAT_INTERNAL_API, fnc));
    }

    internal static void pdApiEntry(UInt32 fnc)
    {
      // The pdApi* wrappers pack fnc with NMP_API_ID and forward every other argument unchanged;
      // there is no six-value entry wrapper.
      DB2Trace.PDEntry(NMP_API_ID(fnc));
    }
    internal static void pdApiEntry1(UInt32 fnc, UInt32 t1, int s1, object d1)
    {
      DB2Trace.PDEntry1(NMP_API_ID(fnc), t1, s1, d1);
    }
    internal static void pdApiEntry2(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      DB2Trace.PDEntry2(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiEntry3(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      DB2Trace.PDEntry3(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiEntry4(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4)
    {
      DB2Trace.PDEntry4(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdApiEntry5(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5)
    {
      DB2Trace.PDEntry5(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }
    internal static void pdApiEntry7(UInt32 fnc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5, UInt32 t6, int s6, object d6, UInt32 t7, int s7, object d7)
    {
      DB2Trace.PDEntry7(NMP_API_ID(fnc), t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5, t6, s6, d6, t7, s7, d7);
    }

    internal static void pdApiExit(UInt32 fnc)
    {
      // The exit wrappers always send code path 0. pdApiExit also sends rc 0, while pdApiExitRC
      // sends the given rc.
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), 0, pdCodePath);
    }

    internal static void pdApiExitRC(UInt32 fnc, int rc)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit(NMP_API_ID(fnc), rc, pdCodePath);
    }
    internal static void pdApiExit1(UInt32 fnc, int rc, UInt32 t1, int s1, object d1)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit1(NMP_API_ID(fnc), rc, pdCodePath, t1, s1, d1);
    }
    internal static void pdApiExit2(UInt32 fnc, int rc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit2(NMP_API_ID(fnc), rc, pdCodePath, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiExit3(UInt32 fnc, int rc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit3(NMP_API_ID(fnc), rc, pdCodePath, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }

    internal static void pdApiData1(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1)
    {
      // Probe-record wrappers for API ids; like PDData*, they do not affect indentation or call
      // depth.
      DB2Trace.PDData1(NMP_API_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdApiData2(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdApiData3(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdApiData4(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_API_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }

    internal static void pdFncEntry(UInt32 fnc)
    {
      // The pdFnc* wrappers mirror pdApi* but use NMP_FNC_ID, marking each record as internal.
      DB2Trace.PDEntry(NMP_FNC_ID(fnc));
    }
    internal static void pdFncEntry1(UInt32 fnc, UInt32 t1, int s1, object oData1)
    {
      DB2Trace.PDEntry1(NMP_FNC_ID(fnc), t1, s1, oData1);
    }
    internal static void pdFncEntry2(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2)
    {
      DB2Trace.PDEntry2(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2);
    }
    internal static void pdFncEntry3(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3)
    {
      DB2Trace.PDEntry3(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3);
    }
    internal static void pdFncEntry4(UInt32 fnc, UInt32 t1, int s1, object oData1, UInt32 t2, int s2, object oData2, UInt32 t3, int s3, object oData3, UInt32 t4, int s4, object oData4)
    {
      DB2Trace.PDEntry4(NMP_FNC_ID(fnc), t1, s1, oData1, t2, s2, oData2, t3, s3, oData3, t4, s4, oData4);
    }
    internal static void pdFncExit(UInt32 fnc)
    {
      // Both rc and code path are 0.
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), 0, pdCodePath);
    }
    internal static void pdFncExitRC(UInt32 fnc, int rc)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit(NMP_FNC_ID(fnc), rc, pdCodePath);
    }
    internal static void pdFncExit1(UInt32 fnc, int rc, UInt32 t1, int s1, object d1)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit1(NMP_FNC_ID(fnc), rc, pdCodePath, t1, s1, d1);
    }
    internal static void pdFncExit2(UInt32 fnc, int rc, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      UInt64 pdCodePath = 0;
      DB2Trace.PDExit2(NMP_FNC_ID(fnc), rc, pdCodePath, t1, s1, d1, t2, s2, d2);
    }

    internal static void pdFncData(UInt32 fnc, UInt32 probe)
    {
      // A probe with no value sends the text PROBE ONLY, which PDFixUp turns into a 20-byte hex
      // dump (10 characters at 2 bytes each).
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, PD_TYPE_STRING, 0, "PROBE ONLY");
    }

    internal static void pdFncData1(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1)
    {
      DB2Trace.PDData1(NMP_FNC_ID(fnc), probe, t1, s1, d1);
    }
    internal static void pdFncData2(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2)
    {
      DB2Trace.PDData2(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2);
    }
    internal static void pdFncData3(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3)
    {
      DB2Trace.PDData3(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3);
    }
    internal static void pdFncData4(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4)
    {
      DB2Trace.PDData4(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4);
    }
    internal static void pdFncData5(UInt32 fnc, UInt32 probe, UInt32 t1, int s1, object d1, UInt32 t2, int s2, object d2, UInt32 t3, int s3, object d3, UInt32 t4, int s4, object d4, UInt32 t5, int s5, object d5)
    {
      DB2Trace.PDData5(NMP_FNC_ID(fnc), probe, t1, s1, d1, t2, s2, d2, t3, s3, d3, t4, s4, d4, t5, s5, d5);
    }

    internal static void pdFncStackTrace(UInt32 fnc, UInt32 probe)
    {
      // Packed with NMP_API_ID, so the record carries the external-API category; PDStackTrace
      // passes the id on unchanged.
      DB2Trace.PDStackTrace(NMP_API_ID(fnc), probe);
    }

    internal static void pdTraceCodePath(UInt32 nbit)
    {
      // Accepts 1 through 64. A value of 0, or 65 and above, is reported through
      // ADP.TraceException, and a value in range does nothing here.
      if (nbit > 64 || nbit <= 0)
      {
        ADP.TraceException(new Exception("nbit is not within range 1-64"));
      }
    }
  }
}
