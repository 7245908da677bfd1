/*
 * Sends driver trace events to two separate sinks: indented text on Console.Out, which can be
 * redirected to a file, and the native trace entry points in db2app64.dll. bConsoleTrace and
 * bIfxTrace select the sinks, and bAnyTrace holds their OR so the Api and Fnc wrappers can return
 * at once when both are off; the PD wrappers test the two flags directly instead. Entry calls
 * append one indent step to the shared space prefix and exit or return-code calls remove one, so
 * entries and exits must be paired for console nesting to line up. The PD wrappers normalize each
 * object argument with PDFixUp, pin it, pass the native call a type, size and address for it, and
 * unpin in finally. The flags change through ConsoleTraceSetting, CheckIfxTrace and
 * SetIfxTraceOn/Off, and each of these writes a version record when tracing turns on.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;


using System.Diagnostics;

namespace IBM.Data.Prireria
{
#region IfxTrace

[System.Security.SuppressUnmanagedCodeSecurity()]
public partial class IfxTrace
{
   /// <summary>
   /// One indent step, appended on each entry. Its two characters must match iIndentSize, or exits
   /// would strip a different amount than entries add.
   /// </summary>
   private const string szIndent = "| ";
   /// <summary>
   /// Number of characters each exit removes from space. For example, two entries grow the prefix
   /// by four characters and two exits bring it back to where it started.
   /// </summary>
   private const int  iIndentSize = 2;

   /// <summary>
   /// Native sink flag. CheckIfxTrace sets it from nmpTraceOn, and SetIfxTraceOn/Off set it
   /// directly.
   /// </summary>
   static bool bIfxTrace = false;
   /// <summary>
   /// Console sink flag, changed only through ConsoleTraceSetting.
   /// </summary>
   static bool bConsoleTrace = false;
   /// <summary>
   /// Cached bIfxTrace || bConsoleTrace, recomputed by every setter. The Api/Fnc wrappers read it,
   /// and so do TraceVersion's FncData calls, so it must be updated before TraceVersion runs or the
   /// version record is dropped.
   /// </summary>
   static bool bAnyTrace = false;
   
   /// <summary>
   /// File behind the redirected console. It is set only when the IfxNMPCONSOLE variable names a
   /// path.
   /// </summary>
   static FileStream fsConsole = null;
   /// <summary>
   /// Console.Out as it was before redirection. CloseTraceConsole puts it back.
   /// </summary>
   static TextWriter twConsoleOrig = null;
   /// <summary>
   /// Auto-flushing writer installed as Console.Out. A non-null value means a redirect is active,
   /// which is the test CloseTraceConsole uses.
   /// </summary>
   static StreamWriter swConsole = null;
   
   /// <summary>
   /// Indentation prefix shared by every console line, constructed with szIndent. It is static and
   /// lives across all calls and threads, so an entry without a matching exit shifts all later
   /// output.
   /// </summary>
   static internal IfxStringBuilderTS space = new IfxStringBuilderTS(szIndent);

   /// <summary>
   /// Native entry record with no data items. The numbered variants below add one to seven items.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention = CallingConvention.StdCall)]
   static extern internal void nmpPDEntry(
                              uint      fnc);

   /// <summary>
   /// Each data item crosses as a triple: a type code, a byte size and the address of pinned
   /// managed data. The PDEntry wrappers build all three through PDFixUp.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry1(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry2(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry3(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry4(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry5(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4,
                              uint      t5,
                              int       s5,
                              IntPtr    p5);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry6(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4,
                              uint      t5,
                              int       s5,
                              IntPtr    p5,
                              uint      t6,
                              int       s6,
                              IntPtr    p6);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDEntry7(
                              uint      fnc,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4,
                              uint      t5,
                              int       s5,
                              IntPtr    p5,
                              uint      t6,
                              int       s6,
                              IntPtr    p6,
                              uint      t7,
                              int       s7,
                              IntPtr    p7);

   /// <summary>
   /// Marker records carry a marker type and an id instead of a return code. The 1 variant adds one
   /// data triple.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention = CallingConvention.StdCall)]
   static extern internal void nmpPDMarker(
                              uint      fnc,
                              uint      mType,
                              uint      mID);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDMarker1(
                              uint      fnc,
                              uint      mType,
                              uint      mID,
                              uint      t1,
                              int       s1,
                              IntPtr    p1);

   /// <summary>
   /// Data records put a probe number before the triples. The probe marks the point inside the
   /// traced function.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData1(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData2(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData3(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData4(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData5(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4,
                              uint      t5,
                              int       s5,
                              IntPtr    p5);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData6(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4,
                              uint      t5,
                              int       s5,
                              IntPtr    p5,
                              uint      t6,
                              int       s6,
                              IntPtr    p6);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDData7(
                              uint      fnc,
                              uint      probe,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3,
                              uint      t4,
                              int       s4,
                              IntPtr    p4,
                              uint      t5,
                              int       s5,
                              IntPtr    p5,
                              uint      t6,
                              int       s6,
                              IntPtr    p6,
                              uint      t7,
                              int       s7,
                              IntPtr    p7);

   /// <summary>
   /// Exit records carry the return code and a 64-bit code path value, passed through unchanged
   /// from the caller.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention = CallingConvention.StdCall)]
   static extern internal void nmpPDExit(
                              uint      fnc,
                              int       rc,
                              ulong     pdCodePath);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDExit1(
                              uint      fnc,
                              int       rc,
                              ulong     pdCodePath,
                              uint      t1,
                              int       s1,
                              IntPtr    p1);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDExit2(
                              uint      fnc,
                              int       rc,
                              ulong     pdCodePath,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpPDExit3(
                              uint      fnc,
                              int       rc,
                              ulong     pdCodePath,
                              uint      t1,
                              int       s1,
                              IntPtr    p1,
                              uint      t2,
                              int       s2,
                              IntPtr    p2,
                              uint      t3,
                              int       s3,
                              IntPtr    p3);

   /// <summary>
   /// Returns nonzero while native tracing is active. CheckIfxTrace turns the result into
   /// bIfxTrace.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal int nmpTraceOn();

   /// <summary>
   /// The Api, Fnc and FncAlt families below take int trace ids and plain int or string data with
   /// no type-size triples. Their string arguments use the default DllImport string marshalling.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpApiEntry(
                                          int iTraceFunction);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpApiRetcode(
                                          int iTraceFunction,
                                          int uiRc);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpApiDataInt(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iData);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpApiDataStr(
                                          int iTraceFunction,
                                          int iProbe,
                                          string szData);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncEntry(
                                          int uiTraceFunction);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncRetcode(
                                          int uiTraceFunction,
                                          int uiRc);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataInt(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iData);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataInt2(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iData1,
                                          int iData2);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataStr(
                                          int iTraceFunction,
                                          int iProbe,
                                          string szData);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataStr2(
                                          int iTraceFunction,
                                          int iProbe,
                                          string szData1,
                                          string szData2);

   /// <summary>
   /// Raw byte dump: the callee reads iLen bytes starting at pucData. The managed wrappers fill
   /// that memory from a CNativeBuffer while holding a lock.
   /// </summary>
   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataByte(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iLen,
                                          IntPtr pucData);

    /// <summary>
    /// Alt entry points mirror the Fnc ones. They are reached only through the FncEntryAlt,
    /// FncRetcodeAlt and FncDataAlt wrappers.
    /// </summary>
    [DllImport("db2app64.dll", CallingConvention = CallingConvention.StdCall)]
   static extern internal void nmpFncEntryAlt(
                                          int uiTraceFunction);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncRetcodeAlt(
                                          int uiTraceFunction,
                                          int uiRc);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataAltInt(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iData);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataAltInt2(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iData1,
                                          int iData2);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataAltStr(
                                          int iTraceFunction,
                                          int iProbe,
                                          string szData);

   [DllImport("db2app64.dll", CallingConvention=CallingConvention.StdCall)]
   static extern internal void nmpFncDataAltByte(
                                          int iTraceFunction,
                                          int iProbe,
                                          int iLen,
                                          IntPtr pucData);

   /// <summary>
   /// Writes an entry line and deepens the console indent, then emits the native entry record. Each
   /// sink is gated by its own flag; bAnyTrace is not consulted.
   /// </summary>
   static internal void PDEntry(uint fnc)
   { 
      if (bConsoleTrace)
      {
         // Only the low 16 bits index TraceStr. Because fnc itself is overwritten, the native call
         // below also receives the masked id whenever console tracing is on.
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry ");
         // The indent is added after printing, so the entry line sits at the caller's depth and
         // everything up to the matching exit sits one level deeper.
         space.Append(szIndent);
      }
      if (bIfxTrace)
         nmpPDEntry(fnc);
   }

   /// <summary>
   /// One-item entry. The console line shows ToString of the raw argument, while the native path
   /// sends the normalized form produced by PDFixUp.
   /// </summary>
   static internal void PDEntry1(uint fnc, uint t1, int s1, object oData1)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry1 - " + (oData1 == null ? "null" : oData1.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         // The fix-up must run before pinning because it may replace oData1 with a string or a
         // boxed int. The handle has to pin the object that is actually sent.
         PDFixUp(ref t1, ref s1, ref oData1);
         // Pinning keeps the GC from moving the object while native code reads through its
         // address. The handle must be freed, or the object stays pinned for the life of the
         // process.
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         try
         {
            // The address points at the first char of a string, the first element of an array, or
            // the value inside a boxed primitive.
            nmpPDEntry1(fnc, t1, s1, gch1.AddrOfPinnedObject());
         }
         finally
         {
            // Freed in finally so that a native call that throws still releases the pin.
            gch1.Free();
         }
      }
   }

   /// <summary>
   /// Same sequence as PDEntry1 for two items. All fix-ups finish before any handle is taken.
   /// </summary>
   static internal void PDEntry2(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry2 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         try
         {
            nmpPDEntry2(fnc, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject());
         }
         finally
         {
            // Each handle taken above is released here. The order of unpinning does not matter,
            // only that every handle is freed.
            gch1.Free();
            gch2.Free();
         }
      }
   }

   /// <summary>
   /// Three-item variant. The console line joins the items with ", " after a " - " separator.
   /// </summary>
   static internal void PDEntry3(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry3 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         try
         {
            nmpPDEntry3(fnc, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
         }
      }
   }

   /// <summary>
   /// Four-item variant. Each item goes through PDFixUp, Alloc, the native call and Free, in that
   /// order.
   /// </summary>
   static internal void PDEntry4(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry4 - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         PDFixUp(ref t4, ref s4, ref oData4);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         GCHandle gch4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
         try
         {
            nmpPDEntry4(fnc, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject(), t4, s4, gch4.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
            gch4.Free();
         }
      }
   }

   /// <summary>
   /// Five-item variant. Unlike the lower counts, its console text has no " - " between the label
   /// and the items.
   /// </summary>
   static internal void PDEntry5(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry5 " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         PDFixUp(ref t4, ref s4, ref oData4);
         PDFixUp(ref t5, ref s5, ref oData5);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         GCHandle gch4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
         GCHandle gch5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
         try
         {
            nmpPDEntry5(fnc, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject(), t4, s4, gch4.AddrOfPinnedObject(), t5, s5, gch5.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
            gch4.Free();
            gch5.Free();
         }
      }
   }

   /// <summary>
   /// Six-item variant, following the same fix-up, pin, call and free order.
   /// </summary>
   static internal void PDEntry6(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5, uint t6, int s6, object oData6)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry6 " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         PDFixUp(ref t4, ref s4, ref oData4);
         PDFixUp(ref t5, ref s5, ref oData5);
         PDFixUp(ref t6, ref s6, ref oData6);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         GCHandle gch4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
         GCHandle gch5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
         GCHandle gch6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
         try
         {
            nmpPDEntry6(fnc, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject(), t4, s4, gch4.AddrOfPinnedObject(), t5, s5, gch5.AddrOfPinnedObject(), t6, s6, gch6.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
            gch4.Free();
            gch5.Free();
            gch6.Free();
         }
      }
   }

   /// <summary>
   /// Seven-item variant, the widest entry form the native side declares.
   /// </summary>
   static internal void PDEntry7(uint fnc, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5, uint t6, int s6, object oData6, uint t7, int s7, object oData7)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry7 " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()) + ", " + (oData6 == null ? "null" : oData6.ToString()) + ", " + (oData7 == null ? "null" : oData7.ToString()));
         space.Append(szIndent);
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         PDFixUp(ref t4, ref s4, ref oData4);
         PDFixUp(ref t5, ref s5, ref oData5);
         PDFixUp(ref t6, ref s6, ref oData6);
         PDFixUp(ref t7, ref s7, ref oData7);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         GCHandle gch4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
         GCHandle gch5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
         GCHandle gch6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
         GCHandle gch7 = GCHandle.Alloc(oData7, GCHandleType.Pinned);
         try
         {
            nmpPDEntry7(fnc, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject(), t4, s4, gch4.AddrOfPinnedObject(), t5, s5, gch5.AddrOfPinnedObject(), t6, s6, gch6.AddrOfPinnedObject(), t7, s7, gch7.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
            gch4.Free();
            gch5.Free();
            gch6.Free();
            gch7.Free();
         }
      }
   }

   /// <summary>
   /// A marker line leaves the indent unchanged, since a marker is neither an entry nor an exit.
   /// </summary>
   static internal void PDMarker(uint fnc, uint mType, uint mID)
   { 
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc marker ");
      }
      if (bIfxTrace)
         nmpPDMarker(fnc, mType, mID);
   }

   /// <summary>
   /// The console line omits the data item; only the native record carries it, after fix-up.
   /// </summary>
   static internal void PDMarker1(uint fnc, uint mType, uint mID, uint t1, int s1, object oData1)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc marker1 ");
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         try
         {
            nmpPDMarker1(fnc, mType, mID, t1, s1, gch1.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
         }
      }
   }

   /// <summary>
   /// Data record for one probe point. The console shows the probe number and the value and leaves
   /// the indent as it is.
   /// </summary>
   static internal void PDData1(uint fnc, uint probe, uint t1, int s1, object oData1)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc data " + probe + ": " + (oData1 == null ? "null" : oData1.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         try
         {
            nmpPDData1(fnc, probe, t1, s1, gch1.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
         }
      }
   }

   /// <summary>
   /// Two-item data record. For example, probe 3 with 5 and "x" prints "... fnc data2 3: 5, x"
   /// after the prefix and the function name.
   /// </summary>
   static internal void PDData2(uint fnc, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc data2 " + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         try
         {
            nmpPDData2(fnc, probe, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
         }
      }
   }

   /// <summary>
   /// Three-item data record, using the same pin-and-free pattern as the entries.
   /// </summary>
   static internal void PDData3(uint fnc, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc data3 " + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         try
         {
            nmpPDData3(fnc, probe, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
         }
      }
   }

   /// <summary>
   /// Four-item data record.
   /// </summary>
   static internal void PDData4(uint fnc, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc data4 " + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         PDFixUp(ref t4, ref s4, ref oData4);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         GCHandle gch4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
         try
         {
            nmpPDData4(fnc, probe, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject(), t4, s4, gch4.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
            gch4.Free();
         }
      }
   }

   /// <summary>
   /// Five-item data record. Fix-up, pinning, the native call and freeing follow the same order as
   /// the smaller forms.
   /// </summary>
   static internal void PDData5(uint fnc, uint probe, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3, uint t4, int s4, object oData4, uint t5, int s5, object oData5)
   {
      if (bConsoleTrace)
      {
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc data5 " + probe + ": " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()) + ", " + (oData4 == null ? "null" : oData4.ToString()) + ", " + (oData5 == null ? "null" : oData5.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         PDFixUp(ref t4, ref s4, ref oData4);
         PDFixUp(ref t5, ref s5, ref oData5);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         GCHandle gch4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
         GCHandle gch5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
         try
         {
            nmpPDData5(fnc, probe, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject(), t4, s4, gch4.AddrOfPinnedObject(), t5, s5, gch5.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
            gch4.Free();
            gch5.Free();
         }
      }
   } // PDData5()

   /// <summary>
   /// Sends the current managed stack trace as one string item to the native sink only. Nothing is
   /// written to the console, even when console tracing is on.
   /// </summary>
   static internal void PDStackTrace(uint fnc, uint probe)
   {
       if (bIfxTrace)
       {
           // Reading Environment.StackTrace needs environment permission under code access
           // security. The assert lets the read succeed even when callers lack that permission,
           // and RevertAssert in finally ends it.
           EnvironmentPermission ep = new EnvironmentPermission(System.Security.Permissions.PermissionState.Unrestricted);
           ep.Assert();
            // T_UNKNOW lets PDFixUp choose the string type, and size 0 makes it compute the byte
            // length.
            uint t1 = (uint)BaseCmd.CollectionT.T_UNKNOW;
            int s1 = 0;
            object oData1 = Environment.StackTrace;
            IfxTrace.PDFixUp(ref t1, ref s1, ref oData1);
            GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
                
                 try
                 {
                     nmpPDData1(fnc, probe, t1, s1, gch1.AddrOfPinnedObject());
                 }
                 finally
                 {
                     gch1.Free();
                     System.Security.CodeAccessPermission.RevertAssert();
                 }
       }
   } // PDStackTrace()

   /// <summary>
   /// Removes one indent step before printing, so the exit line lines up with its entry line. The
   /// Length check skips the removal when the prefix is already empty.
   /// </summary>
   static internal void PDExit(uint fnc, int rc, ulong pdCodePath)
   {
      if (bConsoleTrace)
      {
         if (space.Length > 0)
             space.Remove(space.Length - iIndentSize, iIndentSize);
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc exit, rc = " + rc);
      }
      if (bIfxTrace)
         nmpPDExit(fnc, rc, pdCodePath);
   }

   /// <summary>
   /// Exit with one data item. The console shows rc and the raw item; the native side receives the
   /// fixed-up triple.
   /// </summary>
   static internal void PDExit1(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, object oData1)
   {
      if (bConsoleTrace)
      {
         if (space.Length > 0)
             space.Remove(space.Length - iIndentSize, iIndentSize);
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc exit1, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         try
         {
            nmpPDExit1(fnc, rc, pdCodePath, t1, s1, gch1.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
         }
      }
   }

   /// <summary>
   /// Two-item exit record. The indent is removed first, as in PDExit.
   /// </summary>
   static internal void PDExit2(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, object oData1, uint t2, int s2, object oData2)
   {
      if (bConsoleTrace)
      {
         if (space.Length > 0)
             space.Remove(space.Length - iIndentSize, iIndentSize);
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc exit2, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         try
         {
            nmpPDExit2(fnc, rc, pdCodePath, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
         }
      }
   }

   /// <summary>
   /// Three-item exit record, the widest exit form declared.
   /// </summary>
   static internal void PDExit3(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, object oData1, uint t2, int s2, object oData2, uint t3, int s3, object oData3)
   {
      if (bConsoleTrace)
      {
         if (space.Length > 0)
             space.Remove(space.Length - iIndentSize, iIndentSize);
         fnc = GetFncIDFromECFID(fnc);
         Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc exit3, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()) + ", " + (oData2 == null ? "null" : oData2.ToString()) + ", " + (oData3 == null ? "null" : oData3.ToString()));
      }
      if (bIfxTrace)
      {
         PDFixUp(ref t1, ref s1, ref oData1);
         PDFixUp(ref t2, ref s2, ref oData2);
         PDFixUp(ref t3, ref s3, ref oData3);
         GCHandle gch1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
         GCHandle gch2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
         GCHandle gch3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
         try
         {
            nmpPDExit3(fnc, rc, pdCodePath, t1, s1, gch1.AddrOfPinnedObject(), t2, s2, gch2.AddrOfPinnedObject(), t3, s3, gch3.AddrOfPinnedObject());
         }
         finally
         {
            gch1.Free();
            gch2.Free();
            gch3.Free();
         }
      }
   } // PDExit3()

   /// <summary>
   /// Turns one data item into what the native triple expects: a pinnable object, a byte size and a
   /// type code. For strings and byte arrays, a positive size passed by the caller is kept. For the
   /// primitive types, both size and type are overwritten.
   /// </summary>
   unsafe static private void PDFixUp(ref uint type, ref int size, ref object oData)
   {
      // Null becomes the six-character string "<NULL>", which is 12 bytes, so there is always an
      // object to pin.
      if (oData == null)
         oData = "<NULL>";
      if (oData is string)
      {
         // Size in bytes of UTF-16 text. For example, "abc" has Length 3, and shifting left once
         // gives 6.
         if (size < 1) size = ((string)(oData)).Length<<1;
         // For strings, a type chosen by the caller is kept unless it is T_UNKNOW.
         if (type == (uint)BaseCmd.CollectionT.T_UNKNOW) type = (uint)BaseCmd.CollectionT.T_STRING;
      }
      else if (oData is IntPtr)
      {
         // sizeof(IntPtr) is the pointer width of the process, for example 8 in a 64-bit process,
         // although the item is tagged T_INT32.
         size = sizeof(IntPtr);
         type = (uint)BaseCmd.CollectionT.T_INT32;
      }
      else if (oData is Int16)
      {
         size = 2;
         type = (uint)BaseCmd.CollectionT.T_INT16;
      }
      else if (oData is Int32)
      {
         size = 4;
         type = (uint)BaseCmd.CollectionT.T_INT32;
      }
      else if (oData is bool)
      {
         // A bool is replaced by a boxed int of 1 or 0, so the native side reads four bytes.
         int i = (bool)oData ? 1 : 0;
         oData = i;
         size = 4;
         type = (uint)BaseCmd.CollectionT.T_BOOL;
      }
      else if (oData is float)
      {
         size = 4;
         type = (uint)BaseCmd.CollectionT.T_FLOAT;
      }
      else if (oData is double)
      {
         // double shares the T_FLOAT code with float; only the size, 8 instead of 4, tells them
         // apart.
         size = 8;
         type = (uint)BaseCmd.CollectionT.T_FLOAT;
      }
      else if (oData is byte[])
      {
         // A positive size from the caller limits how many bytes are sent. For example, size 4 on
         // a 10-byte array sends only the first 4.
         if (size < 1) size = ((byte[])oData).Length;
         type = (uint)BaseCmd.CollectionT.T_STRING;
      }
      else if (oData is byte)
      {
         // A single byte is sent as a one-byte T_STRING item.
         size = 1;
         type = (uint)BaseCmd.CollectionT.T_STRING;
      }
      else
      {
         // Any other type is traced as its text, which also makes it pinnable. The size is
         // recomputed even if the caller gave one; for example, 42L becomes "42", which is 4
         // bytes.
         oData = oData.ToString();
         size = ((string)(oData)).Length<<1;
         type = (uint)BaseCmd.CollectionT.T_STRING;
      }
   } // IfxTrace.PDFixUp()


   /// <summary>
   /// Keeps the low 16 bits of the id. For example, 0x00A50012 gives 0x0012, which is 18, and that
   /// value indexes TraceStr.
   /// </summary>
   static uint GetFncIDFromECFID(uint ecfID)
   {
      return(ecfID & 0x0000FFFF);
   }

   #region Managed Data trace

   /// <summary>
   /// Tells if the driver is being traced to the console.
   /// </summary>
   internal static bool ConsoleTraceSetting
   {
      get
      {
         return bConsoleTrace;
      }
      // Changing from false to true may redirect Console.Out to a file and then writes the version
      // record. Setting false only clears the flag; any redirect stays in place until
      // CloseTraceConsole runs.
      set
      {
         bool old_setting = bConsoleTrace;
         bConsoleTrace = value;

         // Updated before TraceVersion runs, because its FncData calls return early unless
         // bAnyTrace is set.
         bAnyTrace = (bIfxTrace || bConsoleTrace);
         if (bConsoleTrace && !old_setting)
         {
            // When this variable is absent, console trace goes to whatever Console.Out already is.
            string consolePath = System.Environment.GetEnvironmentVariable("IfxNMPCONSOLE");
            if (consolePath != null)
            {
               // A file left open by an earlier enable is closed first, which also puts the
               // original writer back before it is saved for CloseTraceConsole to restore.
               CloseTraceConsole();
               twConsoleOrig = Console.Out;
               // FileMode.Create truncates an existing file, so each enable starts a fresh trace
               // file at that path.
               fsConsole = new FileStream(consolePath, FileMode.Create);
               swConsole = new StreamWriter(fsConsole);
               // AutoFlush pushes out every line as it is written, so the file holds everything
               // traced so far at any point.
               swConsole.AutoFlush = true;
               Console.SetOut(swConsole);
            }
            TraceVersion();
         }
      }
   }

   /// <summary>
   /// Used to stop trace data from being written to the trace file.
   /// </summary>
   internal static void CloseTraceConsole()
   {
      // Does nothing unless a redirect is active, so repeated calls are harmless. Closing the
      // writer also closes the FileStream under it.
      if (swConsole != null)
      {
         // The original writer is restored before closing, so no later console write lands on the
         // closed stream.
         Console.SetOut(twConsoleOrig);
         swConsole.Close();
         swConsole = null;
         fsConsole = null;
      }
   }

   /// <summary>
   /// Api entry counterpart of FncEntry. It returns at once when no sink is on; otherwise it
   /// prints, indents, then calls the native api entry.
   /// </summary>
   static internal void ApiEntry(
      int   uiTraceFunction)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api entry");
         space.Append(szIndent);
      }
      if (bIfxTrace)
         nmpApiEntry(uiTraceFunction);
   }

   /// <summary>
   /// Probe with no value; the native side receives 0 as its data.
   /// </summary>
   static internal void ApiData(
      int   uiTraceFunction,
      int   uiProbe)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe);
      if (bIfxTrace)
         nmpApiDataInt(uiTraceFunction, uiProbe, 0);
   }
   /// <summary>
   /// A null string shows as empty on the console, because concatenating null adds nothing, but the
   /// native call receives "null".
   /// </summary>
   static internal void ApiData(
      int     uiTraceFunction,
      int     uiProbe,
      string szData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe + ": " + szData);
      if (bIfxTrace)
         nmpApiDataStr(uiTraceFunction, uiProbe, szData==null?"null":szData);
   }

   static internal void ApiData(
      int   uiTraceFunction,
      int   uiProbe,
      int   iData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe + ": " + iData);
      if (bIfxTrace)
         nmpApiDataInt(uiTraceFunction, uiProbe, iData);
   }

   /// <summary>
   /// A bool is sent natively as 1 or 0; the console prints True or False.
   /// </summary>
   static internal void ApiData(
      int   uiTraceFunction,
      int   uiProbe,
      bool  bData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe + ": " + bData);
      if (bIfxTrace)
      {
         int iData = bData ? 1 : 0;
         nmpApiDataInt(uiTraceFunction, uiProbe, iData);
      }
   }
   
   /// <summary>
   /// The connection state is sent natively as its enum name, for example Open.
   /// </summary>
   static internal void ApiData(
      int                  uiTraceFunction,
      int                  uiProbe,
      System.Data.ConnectionState   sState)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe + ": " + sState);
      if (bIfxTrace)
         nmpApiDataStr(uiTraceFunction, uiProbe, sState.ToString());
   }

   /// <summary>
   /// A Type is traced by the string its ToString returns.
   /// </summary>
   static internal void ApiData(
      int   uiTraceFunction,
      int   uiProbe,
      Type  tType)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe + ": " + tType);
      if (bIfxTrace)
         nmpApiDataStr(uiTraceFunction, uiProbe, tType.ToString());
   }

   /// <summary>
   /// The SQL type is traced by its enum name on both sinks.
   /// </summary>
   static internal void ApiData(
      int          uiTraceFunction,
      int          uiProbe,
      Ifx32.SQL_TYPE  tType)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api data " + uiProbe + ": " + tType);
      if (bIfxTrace)
         nmpApiDataStr(uiTraceFunction, uiProbe, tType.ToString());
   }

   /// <summary>
   /// Api exit: removes one indent step, prints the return code, and forwards it natively.
   /// </summary>
   static internal void ApiRetcode(
      int   uiTraceFunction,
      int   uiRc)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         if (space.Length > 0)
            space.Remove(space.Length - iIndentSize, iIndentSize);
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api exit, rc = " + uiRc);
      }
      if (bIfxTrace)
         nmpApiRetcode(uiTraceFunction, uiRc);
   }

   /// <summary>
   /// true maps to rc 1 and false to rc 0 for the native call.
   /// </summary>
   static internal void ApiRetcode(
      int   uiTraceFunction,
      bool  bRc)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         if (space.Length > 0)
            space.Remove(space.Length - iIndentSize, iIndentSize);
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api exit, rc = " + bRc);
      }
      if (bIfxTrace)
      {
         int iRc = bRc ? 1 : 0;
         nmpApiRetcode(uiTraceFunction, iRc);
      }
   }

   /// <summary>
   /// A return with no explicit code is traced as rc 0.
   /// </summary>
   static internal void ApiRetcode(
      int   uiTraceFunction)
   {
      ApiRetcode(uiTraceFunction, 0);
   }

   /// <summary>
   /// Public entry tracer. Each call should be matched by a FncRetcode overload, so the shared
   /// indent returns to its earlier level.
   /// </summary>
   static public void FncEntry(
      int   uiTraceFunction)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         Console.WriteLine(space.ToString() + TraceID.TraceStr[uiTraceFunction] + " fnc entry");
         space.Append(szIndent);
      }
      if (bIfxTrace)
         nmpFncEntry(uiTraceFunction);
   }

   /// <summary>
   /// Public exit tracer. It strips the indent step FncEntry added before printing, so the entry
   /// and exit lines share one prefix.
   /// </summary>
   static public void FncRetcode(int uiTraceFunction, int uiRc)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         if (space.Length > 0)
            space.Remove(space.Length - iIndentSize, iIndentSize);
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc exit, rc = " + uiRc);
      }
      if (bIfxTrace)
         nmpFncRetcode(uiTraceFunction, uiRc);
   }

   /// <summary>
   /// A bool return is traced natively as 1 or 0 and printed as True or False.
   /// </summary>
   static internal void FncRetcode(
      int   uiTraceFunction,
      bool  bRc)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         if (space.Length > 0)
            space.Remove(space.Length - iIndentSize, iIndentSize);
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc exit, rc = " + bRc);
      }
      if (bIfxTrace)
      {
         int iRc = bRc ? 1 : 0;
         nmpFncRetcode(uiTraceFunction, iRc);
      }
   }

   /// <summary>
   /// Records a return code of 0.
   /// </summary>
   static public void FncRetcode(
      int   uiTraceFunction)
   {
      FncRetcode(uiTraceFunction, 0);
   }

   /// <summary>
   /// Probe marker with no value; the native data is 0.
   /// </summary>
   static public void FncData(
      int   uiTraceFunction,
      int   uiProbe)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe);
      if (bIfxTrace)
         nmpFncDataInt(uiTraceFunction, uiProbe, 0);
   }

   /// <summary>
   /// The pointer is cut to its low 32 bits for the native int. For example, 0x100000010 becomes
   /// 16; the console line still shows the full value.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      IntPtr upiData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + upiData);
      if (bIfxTrace)
         nmpFncDataInt(uiTraceFunction, uiProbe, unchecked((int)upiData.ToInt64()));
   }

   static public void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      int   uiData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + uiData);
      if (bIfxTrace)
         nmpFncDataInt(uiTraceFunction, uiProbe, uiData);
   }

   static public void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      bool  bData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + bData);
      if (bIfxTrace)
      {
         int iData = bData ? 1 : 0;
         nmpFncDataInt(uiTraceFunction, uiProbe, iData);
      }
   }

   /// <summary>
   /// The return-code enum is sent natively as its integer value and printed on the console by
   /// name.
   /// </summary>
   static internal void FncData(
      int               uiTraceFunction,
      int               uiProbe,
      Ifx32.RETCODE  rcData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + rcData);
      if (bIfxTrace)
         nmpFncDataInt(uiTraceFunction, uiProbe, (int)rcData);
   }

   /// <summary>
   /// Null becomes "null" before either sink sees it, so the console and the native trace agree.
   /// </summary>
   static public void FncData(
      int     uiTraceFunction,
      int     uiProbe,
      string szData)
   {
      if (!bAnyTrace) return;
      if (szData == null)
         szData = "null";
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData);
      if (bIfxTrace)
         nmpFncDataStr(uiTraceFunction, uiProbe, szData);
   }
   

   /// <summary>
   /// Traces the result of IfxConnection.RemoveConnectionStringPassword applied to the text. The
   /// null check runs first, so that call never receives null.
   /// </summary>
   static internal void FncDataPW (
      int   uiTraceFunction,
      int   uiProbe,
      string  szData)
   {
      if (!bAnyTrace) 
         return;

      if (szData == null)
         szData = "null";
      
      FncData(uiTraceFunction, uiProbe, 
              IfxConnection.RemoveConnectionStringPassword(szData, true));

   } // FncDataPW (string)


   /// <summary>
   /// Hex dump of the whole array, each byte printed as two lowercase hex digits; for example,
   /// {0x0A, 0xFF} gives "0aff". The native path copies the bytes into buffer and passes its
   /// pointer, so buffer must hold at least ucData.Length bytes.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      byte[]   ucData,
      CNativeBuffer buffer)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         Console.Write(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": ");
         for (int i=0; i < ucData.Length; i++)
            Console.Write(String.Format("{0:x2}",ucData[i]));
         Console.WriteLine("");
      }

      if (bIfxTrace)
      {
            // The lock keeps the copy and the native read together. Another traced call that takes
            // the same lock cannot overwrite the buffer between them.
            lock(typeof(IfxTrace))
            {
               Marshal.Copy(ucData, 0, buffer.Ptr, ucData.Length);
               nmpFncDataByte(uiTraceFunction, uiProbe, ucData.Length, buffer.Ptr);
            }

      }
   }

   /// <summary>
   /// Like the array overload, but traces only the first uiLen bytes. uiLen must not exceed
   /// ucData.Length, or both the console loop and Marshal.Copy throw.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      byte[]   ucData,
      int   uiLen,
      CNativeBuffer buffer)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         Console.Write(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": ");
         for (int i=0; i < uiLen; i++)
            Console.Write(String.Format("{0:x2}",ucData[i]));
         Console.WriteLine("");
      }

      if (bIfxTrace)
      {
            lock(typeof(IfxTrace))
            {
               Marshal.Copy(ucData, 0, buffer.Ptr, uiLen);
               nmpFncDataByte(uiTraceFunction, uiProbe, uiLen, buffer.Ptr);
            }

      }
   } // FncData (uint, uint, byte[], int, CNativeBuffer)


   /// <summary>
   /// Char overload. Marshal.Copy moves uiLen chars, which is 2*uiLen bytes, so buffer must be
   /// sized for that many bytes.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      char[]   ucData,
      int   uiLen,
      CNativeBuffer buffer)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         Console.Write(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": ");
         for (int i = 0; i < uiLen; i++)
            Console.Write(String.Format("{0:x2}", ucData[i]));
         Console.WriteLine("");
      }

      if (bIfxTrace)
      {
         lock (typeof(IfxTrace))
         {
            Marshal.Copy(ucData, 0, buffer.Ptr, uiLen);
            nmpFncDataByte(uiTraceFunction, uiProbe, uiLen, buffer.Ptr);
         }

      }
   } // FncData (uint, uint, char[], int, CNativeBuffer)


   /// <summary>
   /// Writes the 16-byte Guid into the native buffer and traces it as bytes. When buffer is null or
   /// holds a zero pointer, it traces the text "null" instead.
   /// </summary>
   static internal void FncData(int   uiTraceFunction,
                                int   uiProbe,
                                Guid  gData,
                                CNativeBuffer buffer)
   {
            if (!bAnyTrace) return;
      if (bConsoleTrace)
               Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + gData);

      if (bIfxTrace)
            {
          if (buffer != null  &&
              buffer.Ptr != IntPtr.Zero)
          {
            lock(typeof(IfxTrace))
            {
              // fDeleteOld is false because the buffer is raw memory, not an earlier marshalled
              // structure, so nothing is freed first.
              Marshal.StructureToPtr(gData, buffer.Ptr, false);
              nmpFncDataByte(uiTraceFunction, uiProbe, 16, buffer.Ptr);
            } // lock
          }
          else
            FncData(uiTraceFunction, uiProbe, "null");
            }
   } // FncData() - guid, buffer

   
   /// <summary>
   /// The _nc forms print to the console without checking bConsoleTrace or bAnyTrace. Only the
   /// native call is gated, by bIfxTrace.
   /// </summary>
   static internal void FncData_nc(int   uiTraceFunction,
                                   int   uiProbe,
                                   string szData)
   {
      if (szData == null)
         szData = "null";
      Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData);
      if (bIfxTrace)
         nmpFncDataStr(uiTraceFunction, 
                       uiProbe, 
                       szData);
   } // FncData_nc (string)


   /// <summary>
   /// Unlike the FncData Guid overload, this one does not check buffer. Callers must pass a buffer
   /// with a valid pointer to at least 16 bytes whenever bIfxTrace is on.
   /// </summary>
   static internal void FncData_nc(int   uiTraceFunction,
                                   int   uiProbe,
                                   Guid  gData,
                                   CNativeBuffer buffer)
   {
      Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + gData);
      if (bIfxTrace)
      {
         lock(typeof(IfxTrace))
         {
            Marshal.StructureToPtr(gData, buffer.Ptr, false);
            nmpFncDataByte(uiTraceFunction, uiProbe, 16, buffer.Ptr);
         } // lock
      }
   } // FncData_nc () - guid


   /// <summary>
   /// Hex dump of the whole array that always goes to the console. The native copy is made under
   /// the shared lock, and buffer must hold ucData.Length bytes.
   /// </summary>
   static internal void FncData_nc(int   uiTraceFunction,
                                   int   uiProbe,
                                   byte[]   ucData,
                                   CNativeBuffer buffer)
   {
      Console.Write(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": ");
      for (int i=0; i < ucData.Length; i++)
         Console.Write(String.Format("{0:x2}",ucData[i]));
      Console.WriteLine("");

      if (bIfxTrace)
      {
         lock(typeof(IfxTrace))
         {
            Marshal.Copy(ucData, 0, buffer.Ptr, ucData.Length);
            nmpFncDataByte(uiTraceFunction, 
                           uiProbe, 
                           ucData.Length, 
                           buffer.Ptr);
         }
      }
   } // FncData_nc() - byte[]

   /// <summary>
   /// Two strings under one probe, each null replaced by "null". The console joins them with ", ",
   /// and the native side receives both separately.
   /// </summary>
   static internal void FncData(
      int     uiTraceFunction,
      int     uiProbe,
      string szData1,
      string szData2)
   {
      if (!bAnyTrace) return;
      if (szData1 == null)
         szData1 = "null";
      if (szData2 == null)
         szData2 = "null";
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData1 + ", " + szData2);
      if (bIfxTrace) 
         nmpFncDataStr2(uiTraceFunction, 
                        uiProbe, 
                        szData1, 
                        szData2);
   }


   /// <summary>
   /// Masks a value when its name is "password" or "pwd" in any case; for example, ("PWD",
   /// "secret") is traced as ("PWD", "********"). Other pairs pass unchanged, including a null
   /// name, which has already become "null".
   /// </summary>
   static internal void FncDataPW(
      int     uiTraceFunction,
      int     uiProbe,
      string  szData1,
      string  szData2)
   {
      if (!bAnyTrace) 
         return;

      if (szData1 == null)
         szData1 = "null";

      if (szData2 == null)
         szData2 = "null";

      FncData(uiTraceFunction, 
        uiProbe, 
              szData1,
              ((String.Equals(szData1, "password", StringComparison.OrdinalIgnoreCase) || String.Equals(szData1, "pwd", StringComparison.OrdinalIgnoreCase)) ? "********"
         : szData2));

   } // FncDataPW (string, string)


   /// <summary>
   /// Both pointers are cut to their low 32 bits for the native two-int record; the console shows
   /// the full values separated by a space.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      IntPtr  uiData1,
      IntPtr  uiData2)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);
      if (bIfxTrace)
         nmpFncDataInt2(uiTraceFunction, uiProbe, unchecked((int)uiData1.ToInt64()), unchecked((int)uiData2.ToInt64()));
   }

   /// <summary>
   /// Two ints under one probe, separated by a space on the console.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      int   uiData1,
      int   uiData2)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);
      if (bIfxTrace)
         nmpFncDataInt2(uiTraceFunction, uiProbe, uiData1, uiData2);
   }

   /// <summary>
   /// A pointer and an int under one probe; only the pointer is truncated to 32 bits.
   /// </summary>
   static internal void FncData(
      int   uiTraceFunction,
      int   uiProbe,
      IntPtr  upiData,
      int   uiData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + upiData + " " + uiData);
      if (bIfxTrace)
         nmpFncDataInt2(uiTraceFunction, uiProbe, unchecked((int)upiData.ToInt64()), uiData);
   }

   /// <summary>
   /// Alt entry. Console indent handling is the same as FncEntry, but the native record goes to
   /// nmpFncEntryAlt; pair it with FncRetcodeAlt.
   /// </summary>
   static internal void FncEntryAlt(
      int   uiTraceFunction)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc entry");
         space.Append(szIndent);
      }
      if (bIfxTrace)
         nmpFncEntryAlt(uiTraceFunction);
   }

   /// <summary>
   /// Alt exit, removing the indent step FncEntryAlt added before printing.
   /// </summary>
   static internal void FncRetcodeAlt(
      int   uiTraceFunction,
      int   uiRc)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
      {
         if (space.Length > 0)
            space.Remove(space.Length - iIndentSize, iIndentSize);
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc exit, rc = " + uiRc);
      }
      if (bIfxTrace)
         nmpFncRetcodeAlt(uiTraceFunction, uiRc);
   }

   /// <summary>
   /// Records a return code of 0 through the Alt path.
   /// </summary>
   static internal void FncRetcodeAlt(
      int   uiTraceFunction)
   {
      FncRetcodeAlt(uiTraceFunction, 0);
   }

   /// <summary>
   /// Alt probe with no value; the native data is 0.
   /// </summary>
   static internal void FncDataAlt(
      int   uiTraceFunction,
      int   uiProbe)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe);
      if (bIfxTrace)
         nmpFncDataAltInt(uiTraceFunction, uiProbe, 0);
   }

   /// <summary>
   /// The pointer is truncated to its low 32 bits for nmpFncDataAltInt.
   /// </summary>
   static internal void FncDataAlt(
      int   uiTraceFunction,
      int   uiProbe,
      IntPtr  upiData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + upiData);
      if (bIfxTrace)
         nmpFncDataAltInt(uiTraceFunction, uiProbe, unchecked((int)upiData.ToInt64()));
   }

   /// <summary>
   /// A bool is sent as 1 or 0.
   /// </summary>
   static internal void FncDataAlt(
      int   uiTraceFunction,
      int   uiProbe,
      bool  bData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + bData);
      if (bIfxTrace)
      {
         int iData = bData ? 1 : 0;
         nmpFncDataAltInt(uiTraceFunction, uiProbe, iData);
      }
   }

   /// <summary>
   /// The return-code enum is sent as its integer value.
   /// </summary>
   static internal void FncDataAlt(
      int               uiTraceFunction,
      int               uiProbe,
      Ifx32.RETCODE  rcData)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + rcData);
      if (bIfxTrace)
         nmpFncDataAltInt(uiTraceFunction, uiProbe, (int)rcData);
   }

   /// <summary>
   /// Null becomes "null" before either sink sees it.
   /// </summary>
   static internal void FncDataAlt(
      int     uiTraceFunction,
      int     uiProbe,
      string szData)
   {
      if (!bAnyTrace) return;
      if (szData == null)
         szData = "null";
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData);
      if (bIfxTrace) 
         nmpFncDataAltStr(uiTraceFunction, uiProbe, szData);
   }

   /// <summary>
   /// Alt Guid form. It does not check buffer, so buffer must be valid and hold 16 bytes whenever
   /// native trace is on.
   /// </summary>
   static internal void FncDataAlt(int   uiTraceFunction,
                                   int   uiProbe,
                                   Guid  gData,
                                   CNativeBuffer buffer)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + gData);
      if (bIfxTrace)
      {
         lock(typeof(IfxTrace))
         {
            Marshal.StructureToPtr(gData, buffer.Ptr, false);
            nmpFncDataAltByte(uiTraceFunction, uiProbe, 16, buffer.Ptr);
         } // lock
      }
   } // FncDataAlt()


   /// <summary>
   /// Both pointers are truncated to their low 32 bits for nmpFncDataAltInt2.
   /// </summary>
   static internal void FncDataAlt(
      int   uiTraceFunction,
      int   uiProbe,
      IntPtr  uiData1,
      IntPtr  uiData2)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);
      if (bIfxTrace)
         nmpFncDataAltInt2(uiTraceFunction, uiProbe, unchecked((int)uiData1.ToInt64()), unchecked((int)uiData2.ToInt64()));
   }

   /// <summary>
   /// Two ints under one probe on the Alt path.
   /// </summary>
   static internal void FncDataAlt(
      int   uiTraceFunction,
      int   uiProbe,
      int   uiData1,
      int   uiData2)
   {
      if (!bAnyTrace) return;
      if (bConsoleTrace)
         Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);
      if (bIfxTrace)
         nmpFncDataAltInt2(uiTraceFunction, uiProbe, uiData1, uiData2);
   }
   
   /// <summary>
   /// Alt string form that always writes to the console; null becomes "null", and only the native
   /// call checks bIfxTrace.
   /// </summary>
   static internal void FncDataAlt_nc(int   uiTraceFunction,
                                      int   uiProbe,
                                      string szData)
   {
      if (szData == null)
         szData = "null";
      Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc data " + uiProbe + ": " + szData);
      if (bIfxTrace)
         nmpFncDataAltStr(uiTraceFunction, 
                          uiProbe, 
                          szData);
   } // FncDataAlt_nc (string)


   /// <summary>
   /// Asks the native side whether tracing is on and brings bIfxTrace and bAnyTrace in line with
   /// the answer. It can switch native trace off as well as on.
   /// </summary>
   static internal void CheckIfxTrace()
   {
      bool old_Trace = bIfxTrace;
      if (nmpTraceOn() != 0)
         bIfxTrace = true;
      else
         bIfxTrace = false;
      bAnyTrace = (bIfxTrace || bConsoleTrace);
      // The console echo shows the result of each check, for example "db2trace True".
      if (bConsoleTrace)
         Console.WriteLine("db2trace " + bIfxTrace);
      // The version record is written only on the change from off to on, so repeated checks while
      // tracing is on do not repeat it.
      if (bIfxTrace && !old_Trace)
         TraceVersion();
   }

   /// <summary>
   /// Writes the assembly version and the runtime version as two string data records through
   /// FncData. It therefore emits nothing unless bAnyTrace is already set.
   /// </summary>
   static internal void TraceVersion()
   {
       System.Reflection.Assembly thisAssembly = System.Reflection.Assembly.GetExecutingAssembly();
       FncData(235, 10, "Version: " + thisAssembly.GetName().Version);
       FncData(235, 11, @"Framework: " + Environment.Version);
   }

   /// <summary>
   /// True if either sink is on, so callers can skip building trace arguments when it is false.
   /// </summary>
   static public bool IsTraceOn()
   {
      return bAnyTrace;
   }

   /// <summary>
   /// The version is written only when no sink was on before. Turning native trace on while console
   /// trace is already active writes no new version record.
   /// </summary>
   static internal void SetIfxTraceOn()
   {
      bIfxTrace = true;
      if (!bAnyTrace)
      {
         // bAnyTrace is set before TraceVersion, so its FncData calls are not skipped.
         bAnyTrace = true;
         TraceVersion();
      }
   }

   /// <summary>
   /// If console trace is still on, bAnyTrace stays true.
   /// </summary>
   static internal void SetIfxTraceOff()
   {
      bIfxTrace = false;
      bAnyTrace = bConsoleTrace;
   }
   #endregion Managed Data trace
} // IfxTrace class
#endregion IfxTrace
} // namespace
