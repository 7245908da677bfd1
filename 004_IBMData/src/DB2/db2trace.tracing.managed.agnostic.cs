// **** Machine AGNOSTIC tracing calls

using System;
using System.Security; // SuppressUnmanagedCodeSecurityAttribute
using System.Runtime.InteropServices; // For DllImport

namespace IBM.Data.DB2
{
   /// <summary>
   /// Traces DB2 library calls and console calls internal
   /// to this provider for debugging purposes.
   /// </summary>
   [SuppressUnmanagedCodeSecurity()]
   public partial class DB2Trace
   {
      //----------------------------------------------------------------------------------
      //                               PD AGNOSTIC TRACING IMPORTS
      //----------------------------------------------------------------------------------

      #region DLL Imports

      #region PD Tracing Methods For Native Code
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry(uint fnc);

      /// <summary>
      /// Every PD import takes the event ID and then, per item, a type code, byte size and address,
      /// in the form PDFixUp leaves them. The managed wrappers free each pin right after the call,
      /// so an address is valid only while the call runs.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry1(uint fnc, uint t1, int s1, IntPtr p1);

      /// <summary>
      /// Two items, in the order passed by PDEntry2.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry2(uint fnc, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2);

      /// <summary>
      /// Three items, as passed by PDEntry3.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry3(uint fnc, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry4(uint fnc, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4);

      /// <summary>
      /// Five items; the six- and seven-item entry imports that follow extend the same layout.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry5(uint fnc, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4, uint t5, int s5, IntPtr p5);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry6(uint fnc, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4, uint t5, int s5, IntPtr p5, uint t6, int s6, IntPtr p6);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDEntry7(uint fnc, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4, uint t5, int s5, IntPtr p5, uint t6, int s6, IntPtr p6, uint t7, int s7, IntPtr p7);

      /// <summary>
      /// The marker type and ID are plain values; no data pointer is passed.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDMarker(uint fnc, uint mType, uint mID);

      /// <summary>
      /// A marker with one data item, passed as the same type, size and address triple as the entry
      /// imports.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDMarker1(uint fnc, uint mType, uint mID, uint t1, int s1, IntPtr p1);

      /// <summary>
      /// Besides PDData1, PDStackTrace sends the captured stack string here.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData1(uint fnc, uint probe, uint t1, int s1, IntPtr p1);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData2(uint fnc, uint probe, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData3(uint fnc, uint probe, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData4(uint fnc, uint probe, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData5(uint fnc, uint probe, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4, uint t5, int s5, IntPtr p5);

      /// <summary>
      /// The six- and seven-item data imports keep the same per-item layout as the smaller ones.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData6(uint fnc, uint probe, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4, uint t5, int s5, IntPtr p5, uint t6, int s6, IntPtr p6);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDData7(uint fnc, uint probe, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3, uint t4, int s4, IntPtr p4, uint t5, int s5, IntPtr p5, uint t6, int s6, IntPtr p6, uint t7, int s7, IntPtr p7);

      /// <summary>
      /// pdCodePath is a 64-bit value passed through unchanged from PDExit.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDExit(uint fnc, int rc, ulong pdCodePath);

      /// <summary>
      /// The exit imports put the return code and code path before the item triples.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDExit1(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, IntPtr p1);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDExit2(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpPDExit3(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, IntPtr p1, uint t2, int s2, IntPtr p2, uint t3, int s3, IntPtr p3);
      #endregion PD Tracing Methods For Native Code

      //
      // DB2app.dll respresentation of C's TRACE macros API.
      //
      #region TRACE Macro API Tracing Methods For Native Code
      //------------------------------------------------------------
      // Trace POINTS
      //------------------------------------------------------------
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern int nmpTraceOn();

      /// <summary>
      /// The API and Fnc imports take the int trace function ID as is. Unlike the PD imports, no
      /// ECF masking is applied on the managed side.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpApiEntry(int iTraceFunction);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpApiRetcode(int iTraceFunction, int uiRc);

      /// <summary>
      /// A probe-only data call passes 0 as iData.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpApiDataInt(int iTraceFunction, int iProbe, int iData);

      // Need to sometimes trace strings by value
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpApiDataStr(int iTraceFunction, int iProbe, string szData);

      /// <summary>
      /// FncEntry passes the same ID it used to index TraceStr for the console line.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncEntry(int uiTraceFunction);

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncRetcode(int uiTraceFunction, int uiRc);

      /// <summary>
      /// FncData sends bools as 1 or 0, RETCODE values as their integer value, and IntPtrs cut to
      /// their low 32 bits by an unchecked cast; for example 0x100000010 arrives as 16.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataInt(int iTraceFunction, int iProbe, int iData);

      /// <summary>
      /// Two-int form; FncData also uses it for pairs of IntPtrs, each cut to 32 bits.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

      #region 'str' with password
      // Making this with PW this overload of the string method
      // makes it so that we don't need to do a automatic scrubbing against
      // string contents in every FncData call
      // Instead, users should be careful to call FncDataPW when its appropriate

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataStr(int iTraceFunction, int iProbe, string szData);

      /// <summary>
      /// FncData has already turned null values into "null", and FncDataPW has already swapped
      /// password values for "********". The strings are marshalled as native copies for the
      /// duration of the call.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataStr2(int iTraceFunction, int iProbe, string szData1, string szData2);
      #endregion 'str' with password

      /// <summary>
      /// iLen is the count the caller gives: an array's length for byte arrays and 16 for a Guid.
      /// The pointer is a CNativeBuffer filled under the DB2Trace type lock just before the call.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);


      // cases when type overloads key off same function

      #region No db2trace (normal) calls
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncEntryAlt(int uiTraceFunction);

      /// <summary>
      /// FncRetcodeAlt without a code passes 0 here.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncRetcodeAlt(int uiTraceFunction, int uiRc);


      // FncData

      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataAltInt(int iTraceFunction, int iProbe, int iData);

      /// <summary>
      /// Two-int Alt form, also reached from the IntPtr pair overload with both values cut to 32
      /// bits.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataAltInt2(int iTraceFunction, int iProbe, int iData1, int iData2);

      /// <summary>
      /// Null strings arrive here as the literal "null".
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataAltStr(int iTraceFunction, int iProbe, string szData);

      /// <summary>
      /// FncDataAlt passes 16 here for a Guid written into the buffer by StructureToPtr.
      /// </summary>
      [DllImport("db2app", CallingConvention = CallingConvention.StdCall)]
      internal static extern void nmpFncDataAltByte(int iTraceFunction, int iProbe, int iLen, IntPtr pucData);
      #endregion No db2trace (normal) calls
      #endregion TRACE Macro API Tracing Methods For Native Code
      #endregion DLL Imports
   }
}
