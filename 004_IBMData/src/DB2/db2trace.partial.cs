/*
 * Sends problem-determination trace events to two sinks, each gated by its own flag. The console
 * sink writes a line indented by the shared space prefix. The native sink passes each value to
 * db2app as a type code, byte size and pinned address. Every data-carrying method runs its objects
 * through PDFixUp, pins the results with GCHandle, calls the matching native import and frees the
 * handles in a finally block. Entry methods deepen the console indent after printing and exit
 * methods trim it before printing, so each entry needs one matching exit; markers, data and stack
 * traces leave the indent alone.
 */
using System;
using System.Security; // SuppressUnmanagedCodeSecurityAttribute
using System.Security.Permissions; // For EnvironmentPermission
using System.Runtime.InteropServices; // For GCHandle

namespace IBM.Data.DB2
{
   /// <summary>
   /// Traces DB2 library calls and console calls internal
   /// to this provider for debugging purposes.
   /// </summary>
   [SuppressUnmanagedCodeSecurity()]
   public partial class DB2Trace
   {
      #region PD Tracing Methods

      #region PDEntry
      /// <summary>
      /// Carries no data, only the entry event. The console prints the name found through the low
      /// 16 bits of fnc.
      /// </summary>
      internal static void PDEntry(uint fnc)
      {
         // Unlike the Fnc methods there is no combined-flag check first, so each sink's flag is
         // read on its own; with both off the method only reads two flags.
         if (bConsoleTrace)
         {
            // TraceStr is indexed by the 2-byte event ID, not the full ECF ID; for example
            // 0x00A50012 masks to 0x0012, so entry 18 names the function.
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc entry ");
            // The indent grows after the line is printed, so this entry shows at the caller's
            // depth and nested events show one level deeper until PDExit trims it back.
            space.Append(szIndent);
         }

         if (bDB2Trace)
            nmpPDEntry(fnc);
      }

      /// <remarks> Always make fnc be the first parameter. In the managed code,
      /// fnc is an extended format trace event control flag (ECF) ID.
      /// GetFncIDFromECFID() filters out the ECF and retrieves the first 2 byte
      /// trace event ID, by which the TraceID class displays the function name at 
      /// console.</remarks>

      internal static void PDEntry1(uint fnc, uint t1, int s1, Object oData1)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            // A null argument prints as "null" here, while the native sink gets the string
            // "<NULL>" that PDFixUp substitutes.
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry1 - " + (oData1 == null ? "null" : oData1.ToString()));
            space.Append(szIndent);
         }

         if (bDB2Trace)
         {
            // PDFixUp must run before pinning. It can replace oData1 (null becomes "<NULL>", bool
            // becomes a boxed int, unlisted types become strings) and it sets t1 and s1 to match
            // what will be pinned.
            PDFixUp(ref t1, ref s1, ref oData1);
            // Pinning stops the garbage collector from moving the object while native code reads
            // it. AddrOfPinnedObject gives the first character of a string, the first element of
            // an array, or the value inside a boxed number.
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            try
            {
               // The address is valid only until the handle is freed just after this call returns.
               nmpPDEntry1(fnc, t1, s1, oHandle1.AddrOfPinnedObject());
            }
            finally
            {
               // Freeing in finally unpins the object even if the native call throws; a handle
               // left allocated keeps the object pinned and alive.
               oHandle1.Free();
            }
         }
      }

      /// <summary>
      /// Same shape as PDEntry1 with two items; the console lists both values comma-separated.
      /// </summary>
      internal static void PDEntry2(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry2 - "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()));
            space.Append(szIndent);
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            // Each item is fixed up on its own, so the items may be of different types and get
            // different type codes and sizes.
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            try
            {
               // Each item passes its type, size and address in that order, matching the
               // nmpPDEntry2 import.
               nmpPDEntry2(fnc, t1, s1, oHandle1.AddrOfPinnedObject(), t2, s2, oHandle2.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
            }
         }
      }

      /// <summary>
      /// Three-item form of PDEntry1; all three objects stay pinned together for the one native
      /// call.
      /// </summary>
      internal static void PDEntry3(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry3 - "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()));
            space.Append(szIndent);
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            try
            {
               nmpPDEntry3(fnc, t1, s1, oHandle1.AddrOfPinnedObject(),
                           t2, s2, oHandle2.AddrOfPinnedObject(),
                           t3, s3, oHandle3.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
            }
         }
      }

      /// <summary>
      /// Four-item form of PDEntry1.
      /// </summary>
      internal static void PDEntry4(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry4 - "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()) + ", "
               + (oData4 == null ? "null" : oData4.ToString()));
            space.Append(szIndent);
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            PDFixUp(ref t4, ref s4, ref oData4);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            GCHandle oHandle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
            try
            {
               nmpPDEntry4(fnc, t1, s1, oHandle1.AddrOfPinnedObject(),
                           t2, s2, oHandle2.AddrOfPinnedObject(),
                           t3, s3, oHandle3.AddrOfPinnedObject(),
                           t4, s4, oHandle4.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
               oHandle4.Free();
            }
         }
      }

      /// <summary>
      /// Five-item form of PDEntry1; its console label has no dash before the values, unlike the
      /// one- to four-item forms.
      /// </summary>
      internal static void PDEntry5(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry5 " + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()) + ", "
               + (oData4 == null ? "null" : oData4.ToString()) + ", "
               + (oData5 == null ? "null" : oData5.ToString()));
            space.Append(szIndent);
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            PDFixUp(ref t4, ref s4, ref oData4);
            PDFixUp(ref t5, ref s5, ref oData5);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            GCHandle oHandle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
            GCHandle oHandle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
            try
            {
               nmpPDEntry5(fnc, t1, s1, oHandle1.AddrOfPinnedObject(),
                           t2, s2, oHandle2.AddrOfPinnedObject(),
                           t3, s3, oHandle3.AddrOfPinnedObject(),
                           t4, s4, oHandle4.AddrOfPinnedObject(),
                           t5, s5, oHandle5.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
               oHandle4.Free();
               oHandle5.Free();
            }
         }
      }

      /// <summary>
      /// Six-item form of PDEntry1.
      /// </summary>
      internal static void PDEntry6(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5, uint t6, int s6, Object oData6)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry6 " + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()) + ", "
               + (oData4 == null ? "null" : oData4.ToString()) + ", "
               + (oData5 == null ? "null" : oData5.ToString()) + ", "
               + (oData6 == null ? "null" : oData6.ToString()));
            space.Append(szIndent);
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            PDFixUp(ref t4, ref s4, ref oData4);
            PDFixUp(ref t5, ref s5, ref oData5);
            PDFixUp(ref t6, ref s6, ref oData6);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            GCHandle oHandle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
            GCHandle oHandle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
            GCHandle oHandle6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
            try
            {
               nmpPDEntry6(fnc, t1, s1, oHandle1.AddrOfPinnedObject(),
                           t2, s2, oHandle2.AddrOfPinnedObject(),
                           t3, s3, oHandle3.AddrOfPinnedObject(),
                           t4, s4, oHandle4.AddrOfPinnedObject(),
                           t5, s5, oHandle5.AddrOfPinnedObject(),
                           t6, s6, oHandle6.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
               oHandle4.Free();
               oHandle5.Free();
               oHandle6.Free();
            }
         }
      }

      /// <summary>
      /// Seven-item form of PDEntry1, the largest entry event this class sends.
      /// </summary>
      internal static void PDEntry7(uint fnc, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5, uint t6, int s6, Object oData6, uint t7, int s7, Object oData7)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc entry7 " + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()) + ", "
               + (oData4 == null ? "null" : oData4.ToString()) + ", "
               + (oData5 == null ? "null" : oData5.ToString()) + ", "
               + (oData6 == null ? "null" : oData6.ToString()) + ", "
               + (oData7 == null ? "null" : oData7.ToString()));
            space.Append(szIndent);
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            PDFixUp(ref t4, ref s4, ref oData4);
            PDFixUp(ref t5, ref s5, ref oData5);
            PDFixUp(ref t6, ref s6, ref oData6);
            PDFixUp(ref t7, ref s7, ref oData7);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            GCHandle oHandle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
            GCHandle oHandle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
            GCHandle oHandle6 = GCHandle.Alloc(oData6, GCHandleType.Pinned);
            GCHandle oHandle7 = GCHandle.Alloc(oData7, GCHandleType.Pinned);
            try
            {
               nmpPDEntry7(fnc, t1, s1, oHandle1.AddrOfPinnedObject(),
                           t2, s2, oHandle2.AddrOfPinnedObject(),
                           t3, s3, oHandle3.AddrOfPinnedObject(),
                           t4, s4, oHandle4.AddrOfPinnedObject(),
                           t5, s5, oHandle5.AddrOfPinnedObject(),
                           t6, s6, oHandle6.AddrOfPinnedObject(),
                           t7, s7, oHandle7.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
               oHandle4.Free();
               oHandle5.Free();
               oHandle6.Free();
               oHandle7.Free();
            }
         }
      }
      #endregion PDEntry

      /// <summary>
      /// A marker is a point event: the console line does not change the indent, and mType and mID
      /// are not printed, only passed to the native sink.
      /// </summary>
      internal static void PDMarker(uint fnc, uint mType, uint mID)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc marker ");
         }

         if (bDB2Trace)
            nmpPDMarker(fnc, mType, mID);
      }

      /// <summary>
      /// The console shows only the function name; oData1, mType and mID reach the native sink
      /// alone.
      /// </summary>
      internal static void PDMarker1(uint fnc, uint mType, uint mID,
                                     uint t1, int s1, Object oData1)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc] + " fnc marker1 ");
         }

         if (bDB2Trace)
         {
            // Fixed up before pinning for the same reasons as in PDEntry1.
            PDFixUp(ref t1, ref s1, ref oData1);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            try
            {
               nmpPDMarker1(fnc, mType, mID, t1, s1, oHandle1.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
            }
         }
      }

      /// <summary>
      /// PD Tracing Save Specified Data
      /// i.e. Trace the data the function/method 
      /// has already processed, or is going to process.
      /// (any data I/O, e.g. the function arguments as input 
      /// maybe helpful).
      /// </summary>
      internal static void PDData1(uint fnc, uint probe, uint t1, int s1, Object oData1)
      {
         // Data events print at the current indent and never change it.
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc data " + probe + ": "
               + (oData1 == null ? "null" : oData1.ToString()));
         }

         if (bDB2Trace)
         {
            // The native sink gets the type, size and pinned address that PDFixUp produced, under
            // the given probe number.
            PDFixUp(ref t1, ref s1, ref oData1);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            try
            {
               nmpPDData1(fnc, probe, t1, s1, oHandle1.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
            }
         }
      }

      /// <summary>
      /// Two-value data event; its console label is "fnc data2", so the probe number follows the
      /// label and the values follow the colon.
      /// </summary>
      internal static void PDData2(uint fnc, uint probe, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc data2 " + probe + ": "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()));
         }

         if (bDB2Trace)
         {
            // Both items are fixed up before either is pinned, so the two handles cover the
            // substituted objects.
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            try
            {
               nmpPDData2(fnc, probe, t1, s1, oHandle1.AddrOfPinnedObject(), t2, s2, oHandle2.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
            }
         }
      }

      /// <summary>
      /// Three-value data event labelled "fnc data3" on the console.
      /// </summary>
      internal static void PDData3(uint fnc, uint probe, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc data3 " + probe + ": "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()));
         }

         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            try
            {
               nmpPDData3(fnc, probe, t1, s1, oHandle1.AddrOfPinnedObject(),
                          t2, s2, oHandle2.AddrOfPinnedObject(),
                          t3, s3, oHandle3.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
            }
         }
      }

      /// <summary>
      /// Four-value data event labelled "fnc data4" on the console.
      /// </summary>
      internal static void PDData4(uint fnc, uint probe, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc data4 " + probe + ": "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()) + ", "
               + (oData4 == null ? "null" : oData4.ToString()));
         }

         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            PDFixUp(ref t4, ref s4, ref oData4);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            GCHandle oHandle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
            try
            {
               nmpPDData4(fnc, probe, t1, s1, oHandle1.AddrOfPinnedObject(),
                          t2, s2, oHandle2.AddrOfPinnedObject(),
                          t3, s3, oHandle3.AddrOfPinnedObject(),
                          t4, s4, oHandle4.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
               oHandle4.Free();
            }
         }
      }

      /// <summary>
      /// Five-value data event labelled "fnc data5" on the console.
      /// </summary>
      internal static void PDData5(uint fnc, uint probe, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3, uint t4, int s4, Object oData4, uint t5, int s5, Object oData5)
      {
         if (bConsoleTrace)
         {
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc data5 " + probe + ": "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()) + ", "
               + (oData4 == null ? "null" : oData4.ToString()) + ", "
               + (oData5 == null ? "null" : oData5.ToString()));
         }

         if (bDB2Trace)
         {
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            PDFixUp(ref t4, ref s4, ref oData4);
            PDFixUp(ref t5, ref s5, ref oData5);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            GCHandle oHandle4 = GCHandle.Alloc(oData4, GCHandleType.Pinned);
            GCHandle oHandle5 = GCHandle.Alloc(oData5, GCHandleType.Pinned);
            try
            {
               nmpPDData5(fnc, probe, t1, s1, oHandle1.AddrOfPinnedObject(),
                          t2, s2, oHandle2.AddrOfPinnedObject(),
                          t3, s3, oHandle3.AddrOfPinnedObject(),
                          t4, s4, oHandle4.AddrOfPinnedObject(),
                          t5, s5, oHandle5.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
               oHandle4.Free();
               oHandle5.Free();
            }
         }
      }

      //
      // Stack Trace
      //

      /// <remarks>
      /// Identifies the position of a function call by 
      /// stack trace, especially useful when you trace an exception.
      /// </remarks>
      internal static void PDStackTrace(uint fnc, uint probe)
      {
         // Only the native sink records the stack trace; nothing is printed even when console
         // tracing is on.
         if (bDB2Trace)
         {
            // The assert lets Environment.StackTrace be read without a permission demand failing
            // in callers; it stays in force until RevertAssert in the finally block.
            EnvironmentPermission stackTestPermission =
                     new EnvironmentPermission(PermissionState.Unrestricted);
            stackTestPermission.Assert();

            // Starting from this code with length 0 lets PDFixUp fill in both values. Because the
            // value is a string, code 5 becomes 4 and the size becomes twice the length, so a
            // 500-character trace gives 1000 bytes.
            uint typeString = 5; // DF_DATA_TYPE_STR
            int lengthString = 0;
            // The stack trace is captured as one string at this point, so the frames shown are
            // those leading into this method.
            Object oStackTrace = Environment.StackTrace;
            PDFixUp(ref typeString, ref lengthString, ref oStackTrace);

            GCHandle oStackTraceHandle = GCHandle.Alloc(oStackTrace, GCHandleType.Pinned);
            try
            {
               // The stack string goes through the one-item data import, recorded under the
               // caller's fnc and probe like any PDData1 event.
               nmpPDData1(fnc, probe, typeString, lengthString, oStackTraceHandle.AddrOfPinnedObject());
            }
            finally
            {
               oStackTraceHandle.Free();
               // Reverting in finally ends the assert even if the native call throws.
               EnvironmentPermission.RevertAssert();
            }
         }
      }

      #region PD Exit
      /// <summary>
      /// PD Exit tracing methods
      /// </summary>
      internal static void PDExit(uint fnc, int rc, ulong pdCodePath)
      {
         if (bConsoleTrace)
         {
            // The indent is trimmed before printing so the exit line lines up with its entry. The
            // length check keeps an exit with no entry from calling Remove at a negative index;
            // for example a 6-character prefix drops its last 2 and leaves 4.
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            // Masking comes after the indent trim and only affects the name lookup and what
            // follows it.
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc exit, rc = " + rc);
         }

         // pdCodePath goes only to the native sink; the console line shows just the return code.
         if (bDB2Trace)
            nmpPDExit(fnc, rc, pdCodePath);
      }

      internal static void PDExit1(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, Object oData1)
      {
         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            fnc = GetFncIDFromECFID(fnc);
            // The return code comes first, then the traced value after " - ".
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc exit1, rc = " + rc + " - " + (oData1 == null ? "null" : oData1.ToString()));
         }

         if (bDB2Trace)
         {
            // Same fix-up and pinning sequence as the data and entry methods.
            PDFixUp(ref t1, ref s1, ref oData1);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            try
            {
               nmpPDExit1(fnc, rc, pdCodePath, t1, s1, oHandle1.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
            }
         }
      }

      /// <summary>
      /// Two-value exit; both values follow the return code on the console line.
      /// </summary>
      internal static void PDExit2(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2)
      {
         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc exit2, rc = " + rc + " - "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()));
         }

         if (bDB2Trace)
         {
            // performance, don't do any unneccesary data manipulation
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            try
            {
               nmpPDExit2(fnc, rc, pdCodePath, t1, s1, oHandle1.AddrOfPinnedObject(), t2, s2, oHandle2.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
            }
         }
      }

      /// <summary>
      /// Three-value exit, the largest exit event this class sends.
      /// </summary>
      internal static void PDExit3(uint fnc, int rc, ulong pdCodePath, uint t1, int s1, Object oData1, uint t2, int s2, Object oData2, uint t3, int s3, Object oData3)
      {
         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            fnc = GetFncIDFromECFID(fnc);
            System.Console.WriteLine(space + TraceID.TraceStr[fnc]
               + " fnc exit3, rc = " + rc + " - "
               + (oData1 == null ? "null" : oData1.ToString()) + ", "
               + (oData2 == null ? "null" : oData2.ToString()) + ", "
               + (oData3 == null ? "null" : oData3.ToString()));
         }

         // performance, don't do any unneccesary data manipulation
         if (bDB2Trace)
         {
            // All three items are fixed up before any are pinned, matching the order used by the
            // entry methods.
            PDFixUp(ref t1, ref s1, ref oData1);
            PDFixUp(ref t2, ref s2, ref oData2);
            PDFixUp(ref t3, ref s3, ref oData3);
            GCHandle oHandle1 = GCHandle.Alloc(oData1, GCHandleType.Pinned);
            GCHandle oHandle2 = GCHandle.Alloc(oData2, GCHandleType.Pinned);
            GCHandle oHandle3 = GCHandle.Alloc(oData3, GCHandleType.Pinned);
            try
            {
               nmpPDExit3(fnc, rc, pdCodePath, t1, s1, oHandle1.AddrOfPinnedObject(),
                          t2, s2, oHandle2.AddrOfPinnedObject(),
                          t3, s3, oHandle3.AddrOfPinnedObject());
            }
            finally
            {
               oHandle1.Free();
               oHandle2.Free();
               oHandle3.Free();
            }
         }
      }
      #endregion PD Exit

      #region PD Helpers
      /// <summary>
      /// Sets the trace data type and size for the given object so that
      /// it can be pinned and handed to the native trace facility.
      /// </summary>
      private static void PDFixUp(ref uint type, ref int size, ref Object oData)
      {
         // Null becomes the string "<NULL>", so there is always an object to pin. It then takes
         // the string branch, giving 6 characters and 12 bytes when no size is given.
         if (oData == null)
            oData = "<NULL>";

         // Strings are sized in UTF-16 bytes, two per character; "abc" with size 0 gives 6. A
         // positive caller-supplied size is kept as is.
         if (oData is string)
         {
            if (size < 1)
               size = ((string)oData).Length * 2;
            // Only code 5 is rewritten to 4; any other code a caller passes with a string is kept.
            if (type == 5)
               type = 4;
         }
         else if (oData is IntPtr)
         {
            // IntPtr.Size is 4 in a 32-bit process and 8 in a 64-bit one; the caller's size and
            // type are overwritten.
            size = IntPtr.Size;
            type = 1;
         }
         else if (oData is short)
         {
            // short and int share type 11 and are told apart by size alone.
            size = 2;
            type = 11;
         }
         else if (oData is int)
         {
            size = 4;
            type = 11;
         }
         else if (oData is bool)
         {
            // A boxed bool is not blittable, so pinning it would throw. It is replaced by a boxed
            // int holding 1 or 0, which can be pinned, with size 4 to match.
            int bTemp = (bool)oData ? 1 : 0;
            oData = bTemp;
            size = 4;
            type = 32;
         }
         else if (oData is float)
         {
            // float and double share type 33 and are told apart by size, 4 or 8.
            size = 4;
            type = 33;
         }
         else if (oData is double)
         {
            size = 8;
            type = 33;
         }
         else if (oData is byte[])
         {
            // A positive caller size is kept, otherwise the whole array is traced; a 10-byte array
            // with size 0 gives 10.
            if (size < 1)
               size = ((byte[])oData).Length;
            type = 4;
         }
         else if (oData is byte)
         {
            // A single byte is traced as one byte under the same type code as byte arrays.
            size = 1;
            type = 4;
         }
         else
         {
            // Any other type, such as long, Guid or an enum, is traced as its ToString text. The
            // size is always recomputed from that text, so unlike the string branch a caller's
            // size is ignored.
            oData = oData.ToString();
            size = ((string)oData).Length * 2;
            type = 4;
         }
      }

      // Strips the extended format flags and keeps the 2 byte trace event ID
      private static uint GetFncIDFromECFID(uint ecfID) => ecfID & 0xFFFF;
      #endregion PD Helpers
      #endregion PD Tracing Methods
   }
}
