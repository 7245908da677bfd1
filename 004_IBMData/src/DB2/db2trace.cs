using System;
using System.IO; // For FileStream, StreamWriter
using System.Security; // SuppressUnmanagedCodeSecurityAttribute
using System.Data; // For ConnectionState
using System.Runtime.InteropServices; // For Marshal

namespace IBM.Data.DB2
{
   /// <summary>
   /// Traces DB2 library calls and console calls internal
   /// to this provider for debugging purposes.
   /// </summary>
   [SuppressUnmanagedCodeSecurity()]
   partial class DB2Trace
   {
      //----------------------------------------------------------------------------------
      //                               FIELDS
      //----------------------------------------------------------------------------------

#if false // built from 009 DB2/Core/DB2Trace.cs
      #region Fields
      private const string szIndent = "| ";
      private const int iIndentSize = 2;

      private static bool bDB2Trace = false;
      private static bool bConsoleTrace = false;
      /// <summary>
      /// Cached OR of the two sinks, checked first by every gate. Whatever changes bDB2Trace or
      /// bConsoleTrace must recompute it, or tracing stays silently off or on.
      /// </summary>
      private static bool bAnyTrace = false;
      /// <summary>
      /// Shared indent prefix for console lines. Every console entry appends two characters and
      /// every console exit removes two, so each entry must be matched by one exit or later lines
      /// stay shifted.
      /// </summary>
      internal static DB2StringBuilderTS space = new DB2StringBuilderTS(szIndent);
      private static FileStream fsConsole = null;
      private static TextWriter twConsoleOrig = null;
      private static StreamWriter swConsole = null;
      #endregion Fields

      //----------------------------------------------------------------------------------
      //                               CONSOLE SETTINGS
      //----------------------------------------------------------------------------------

      #region Console Settings

      // Console tracing goes to the file named by the DB2NMPCONSOLE
      // environment variable when it is set, otherwise to the console.
      internal static bool ConsoleTraceSetting
      {
         get { return bConsoleTrace; }
         set
         {
            // remember old setting
            bool bOldSetting = bConsoleTrace;
            bConsoleTrace = value;
            bAnyTrace = (bDB2Trace || bConsoleTrace);

            // The file is opened only when console tracing goes from off to on. Setting true again
            // while already on does not reopen or truncate it.
            if (bConsoleTrace && !bOldSetting)
            {
               string szConsoleFile = Environment.GetEnvironmentVariable("DB2NMPCONSOLE");
               if (szConsoleFile != null)
               {
                  // The original writer is saved before redirecting so CloseTraceConsole can put
                  // it back.
                  CloseTraceConsole();
                  twConsoleOrig = System.Console.Out;
                  // FileMode.Create truncates an existing file, so each off-to-on switch starts
                  // the file empty.
                  fsConsole = new FileStream(szConsoleFile, FileMode.Create);
                  swConsole = new StreamWriter(fsConsole);
                  // AutoFlush makes every traced line reach the file as soon as it is written, so
                  // nothing is held in the writer buffer if the process ends abruptly.
                  swConsole.AutoFlush = true;
                  System.Console.SetOut(swConsole);
               }
               // This runs after the redirect so the version lines land in the trace file, not on
               // the original console.
               TraceVersion();
            }
         }
      }

      /// <summary>
      /// This restores the original writer and closes the file but leaves bConsoleTrace as it is.
      /// Console tracing that is still on then writes to the restored writer.
      /// </summary>
      internal static void CloseTraceConsole()
      {
         if (swConsole != null)
         {
            // The writer must be restored before closing, or later Console writes would go to a
            // closed stream.
            System.Console.SetOut(twConsoleOrig);
            swConsole.Close();
            swConsole = null;
            fsConsole = null;
         }
      }
      #endregion Console Settings
#endif
      // 009's trace flags (DB2Trace.cs) drive the Fnc* methods kept here; they write nothing once
      // the process shuts down (Mono closes Console.Out before the pool's finalizers run)
      private static bool bAnyTrace => bAnyNMPTrace && !Environment.HasShutdownStarted;
      private static bool bDB2Trace => bNMPTrace;

      //----------------------------------------------------------------------------------
      //                               TRACING METHODS
      //----------------------------------------------------------------------------------

      #region Tracing Methods

#if false // built from 009 DB2/Core/DB2Trace.cs
      #region Api Tracing Methods
      internal static void ApiEntry(int uiTraceFunction)
      {
         // When neither sink is on, this returns before any string is built, so callers can trace
         // freely on hot paths.
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " api entry");
            // The indent grows after the entry line is printed, so the entry shows at the caller's
            // depth and nested lines show one level deeper.
            space.Append(szIndent);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiEntry(uiTraceFunction);
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiDataInt(uiTraceFunction, uiProbe, 0);
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe, string szData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe + ": " + szData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiDataStr(uiTraceFunction, uiProbe, szData == null ? "null" : szData);
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe, int iData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe + ": " + iData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiDataInt(uiTraceFunction, uiProbe, iData);
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe, bool bData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe + ": " + bData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            // The native sink takes only ints, so true is traced as 1 and false as 0.
            int bTemp = bData ? 1 : 0;
            nmpApiDataInt(uiTraceFunction, uiProbe, bTemp);
         }
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe, ConnectionState sState)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe + ": " + sState);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiDataStr(uiTraceFunction, uiProbe, sState.ToString());
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe, Type tType)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe + ": " + tType);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiDataStr(uiTraceFunction, uiProbe, tType.ToString());
      }

      internal static void ApiData(int uiTraceFunction, int uiProbe, DB232.SQL_TYPE tType)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api data " + uiProbe + ": " + tType);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiDataStr(uiTraceFunction, uiProbe, tType.ToString());
      }

      internal static void ApiRetcode(int uiTraceFunction, int uiRc)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            // The indent is trimmed before printing so the exit line lines up with its entry. The
            // length check keeps an exit without a matching entry from calling Remove with a
            // negative index.
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api exit, rc = " + uiRc);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpApiRetcode(uiTraceFunction, uiRc);
      }

      internal static void ApiRetcode(int uiTraceFunction, bool bRc)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " api exit, rc = " + bRc);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            int bTemp = bRc ? 1 : 0;
            nmpApiRetcode(uiTraceFunction, bTemp);
         }
      }

      internal static void ApiRetcode(int uiTraceFunction)
      {
         // An exit with no return code is traced as rc = 0.
         ApiRetcode(uiTraceFunction, 0);
      }
      #endregion Api Tracing Methods
#endif

      #region Function Tracing Methods
      public static void FncEntry(int uiTraceFunction)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc entry");
            space.Append(szIndent);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncEntry(uiTraceFunction);
      }

      public static void FncRetcode(int uiTraceFunction, int uiRc)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc exit, rc = " + uiRc);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncRetcode(uiTraceFunction, uiRc);
      }

      internal static void FncRetcode(int uiTraceFunction, bool bRc)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc exit, rc = " + bRc);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            int bTemp = bRc ? 1 : 0;
            nmpFncRetcode(uiTraceFunction, bTemp);
         }
      }

      public static void FncRetcode(int uiTraceFunction)
      {
         FncRetcode(uiTraceFunction, 0);
      }

      public static void FncData(int uiTraceFunction, int uiProbe)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt(uiTraceFunction, uiProbe, 0);
      }

      public static void FncData(int uiTraceFunction, int uiProbe, int uiData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + uiData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt(uiTraceFunction, uiProbe, uiData);
      }

      public static void FncData(int uiTraceFunction, int uiProbe, string szData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         // Null is replaced once here, so both the console and the native sink see "null".
         if (szData == null)
            szData = "null";

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + szData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataStr(uiTraceFunction, uiProbe, szData);
      }

      // Connection strings have their password removed before tracing
      internal static void FncDataPW(int uiTraceFunction, int uiProbe, string szData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (szData == null)
            szData = "null";

         // The whole connection string passes through RemoveConnectionStringPassword before
         // FncData sees it. Callers must use this overload, not FncData, for any connection
         // string.
         FncData(uiTraceFunction, uiProbe, DB2Connection.RemoveConnectionStringPassword(szData, true));
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, byte[] ucData, CNativeBuffer buffer)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            System.Console.Write(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": ");
            // Each byte prints as two lowercase hex digits with no separator; for example {0x0A,
            // 0xFF} prints "0aff".
            for (int i = 0; i < ucData.Length; i++)
               System.Console.Write(string.Format("{0:x2}", ucData[i]));
            System.Console.WriteLine();
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            // All native-buffer copies lock on the type, so two threads sharing a buffer cannot
            // overwrite each other's bytes before the native call reads them. The buffer must hold
            // at least ucData.Length bytes; nothing here checks that.
            lock (typeof(DB2Trace))
            {
               Marshal.Copy(ucData, 0, buffer.Ptr, ucData.Length);
               nmpFncDataByte(uiTraceFunction, uiProbe, ucData.Length, buffer.Ptr);
            }
         }
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, byte[] ucData, int uiLen, CNativeBuffer buffer)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            System.Console.Write(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": ");
            // Only the first uiLen bytes are traced; uiLen must not exceed ucData.Length.
            for (int i = 0; i < uiLen; i++)
               System.Console.Write(string.Format("{0:x2}", ucData[i]));
            System.Console.WriteLine();
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            lock (typeof(DB2Trace))
            {
               Marshal.Copy(ucData, 0, buffer.Ptr, uiLen);
               nmpFncDataByte(uiTraceFunction, uiProbe, uiLen, buffer.Ptr);
            }
         }
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, char[] ucData, int uiLen, CNativeBuffer buffer)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            System.Console.Write(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": ");
            // Each char prints as at least two hex digits of its code; for example 'A' prints "41"
            // and chars above 0xFF print more digits.
            for (int i = 0; i < uiLen; i++)
               System.Console.Write(string.Format("{0:x2}", ucData[i]));
            System.Console.WriteLine();
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            lock (typeof(DB2Trace))
            {
               // Marshal.Copy writes uiLen chars of two bytes each, so the buffer needs 2 * uiLen
               // bytes.
               Marshal.Copy(ucData, 0, buffer.Ptr, uiLen);
               nmpFncDataByte(uiTraceFunction, uiProbe, uiLen, buffer.Ptr);
            }
         }
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, Guid gData, CNativeBuffer buffer)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + gData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            // Without a usable native buffer the Guid cannot be copied out, so the literal "null"
            // is traced through the string overload instead.
            if (buffer != null && buffer.Ptr != IntPtr.Zero)
            {
               lock (typeof(DB2Trace))
               {
                  Marshal.StructureToPtr(gData, buffer.Ptr, false);
                  // 16 is the byte size of a Guid as StructureToPtr lays it out.
                  nmpFncDataByte(uiTraceFunction, uiProbe, 16, buffer.Ptr);
               }
            }
            else
               FncData(uiTraceFunction, uiProbe, "null");
         }
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, string szData1, string szData2)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (szData1 == null)
            szData1 = "null";
         if (szData2 == null)
            szData2 = "null";

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + szData1 + ", " + szData2);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataStr2(uiTraceFunction, uiProbe, szData1, szData2);
      }

      // The value is masked when the keyword names a password
      internal static void FncDataPW(int uiTraceFunction, int uiProbe, string szData1, string szData2)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (szData1 == null)
            szData1 = "null";
         if (szData2 == null)
            szData2 = "null";

         // Ordinal, case-insensitive match, so "PWD" or "Password" is masked too. Other keywords
         // pass through unchanged.
         bool bPassword = string.Equals(szData1, "password", StringComparison.OrdinalIgnoreCase)
            || string.Equals(szData1, "pwd", StringComparison.OrdinalIgnoreCase);
         // The value becomes a fixed eight asterisks, so its length is not shown either.
         FncData(uiTraceFunction, uiProbe, szData1, bPassword ? "********" : szData2);
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, int uiData1, int uiData2)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt2(uiTraceFunction, uiProbe, uiData1, uiData2);
      }
      #endregion Function Tracing Methods

      //------------------------------------------------------------
      // Add an overload for every data type except enums and strings as 
      // you don't need to trace null strings or objects
      //
      // You don't need to provide the length of the data for base data
      // types or structs as we can determine it automatically.
      //------------------------------------------------------------
      #region _"REALLY internal" (ie don't even use) Tracing Methods

      // BOOLEANS      NEED NOT USE -- not used much
      public static void FncData(int uiTraceFunction, int uiProbe, bool bData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + bData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            int bTemp = bData ? 1 : 0;
            nmpFncDataInt(uiTraceFunction, uiProbe, bTemp);
         }
      }

      // ENUMS         CALLER MUST USE
      internal static void FncData(int uiTraceFunction, int uiProbe, DB232.RETCODE rcData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + rcData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt(uiTraceFunction, uiProbe, (int)rcData);
      }

      // INT PTR
      // Use when a function has parameter of type IntPtr
      internal static void FncData(int uiTraceFunction, int uiProbe, IntPtr upiData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + upiData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt(uiTraceFunction, uiProbe, unchecked((int)upiData.ToInt64()));
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, IntPtr uiData1, IntPtr uiData2)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt2(uiTraceFunction, uiProbe,
               unchecked((int)uiData1.ToInt64()), unchecked((int)uiData2.ToInt64()));
      }

      internal static void FncData(int uiTraceFunction, int uiProbe, IntPtr upiData, int uiData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + upiData + " " + uiData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataInt2(uiTraceFunction, uiProbe,
               unchecked((int)upiData.ToInt64()), uiData);
      }
      #endregion Tracing Methods

      // Cases when you already checked bDB2Trace and bAnyTrace flags
      // and don't need to do it again.
#if false // built from 009 DB2/Core/DB2Trace.cs
      #region Unchecked Flags Tracing Methods
      internal static void FncData_nc(int uiTraceFunction, int uiProbe, string szData)
      {
         // Console output here is unconditional. Call these _nc methods only after confirming
         // console tracing is on.
         if (szData == null)
            szData = "null";

         System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
            + " fnc data " + uiProbe + ": " + szData);

         if (bDB2Trace)
            nmpFncDataStr(uiTraceFunction, uiProbe, szData);
      }

      internal static void FncData_nc(int uiTraceFunction, int uiProbe, Guid gData, CNativeBuffer buffer)
      {
         System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
            + " fnc data " + uiProbe + ": " + gData);

         if (bDB2Trace)
         {
            lock (typeof(DB2Trace))
            {
               // Unlike FncData with a Guid, the buffer is not checked here, so the caller must
               // pass a non-null buffer with a valid pointer.
               Marshal.StructureToPtr(gData, buffer.Ptr, false);
               nmpFncDataByte(uiTraceFunction, uiProbe, 16, buffer.Ptr);
            }
         }
      }

      internal static void FncData_nc(int uiTraceFunction, int uiProbe, byte[] ucData, CNativeBuffer buffer)
      {
         System.Console.Write(space + TraceID.TraceStr[uiTraceFunction]
            + " fnc data " + uiProbe + ": ");
         for (int i = 0; i < ucData.Length; i++)
            System.Console.Write(string.Format("{0:x2}", ucData[i]));
         System.Console.WriteLine();

         if (bDB2Trace)
         {
            lock (typeof(DB2Trace))
            {
               Marshal.Copy(ucData, 0, buffer.Ptr, ucData.Length);
               nmpFncDataByte(uiTraceFunction, uiProbe, ucData.Length, buffer.Ptr);
            }
         }
      }
      #endregion Unchecked Flags Tracing Methods
#endif

      #region Alternate Tracing Methods
      // cases when type overloads key off same function

      internal static void FncEntryAlt(int uiTraceFunction)
      {
         // The Alt methods mirror the plain ones but go to the Alt native entry points, which are
         // used where several type overloads share one trace function ID.
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction] + " fnc entry");
            space.Append(szIndent);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncEntryAlt(uiTraceFunction);
      }

      // FncRetCodeAlt
      internal static void FncRetcodeAlt(int uiTraceFunction, int uiRc)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
         {
            if (space.Length != 0)
               space.Remove(space.Length - 2, 2);
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc exit, rc = " + uiRc);
         }

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncRetcodeAlt(uiTraceFunction, uiRc);
      }

      internal static void FncRetcodeAlt(int uiTraceFunction)
      {
         FncRetcodeAlt(uiTraceFunction, 0);
      }

      // probe only
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataAltInt(uiTraceFunction, uiProbe, 0);
      }

      // int
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, IntPtr upiData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + upiData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataAltInt(uiTraceFunction, uiProbe, unchecked((int)upiData.ToInt64()));
      }

      // BOOLEAN
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, bool bData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + bData);

         if (bDB2Trace) // performance, don't do any unneccesary data manipulation
         {
            int bTemp = bData ? 1 : 0;
            nmpFncDataAltInt(uiTraceFunction, uiProbe, bTemp);
         }
      }

      // ENUMS : CALLER TO USE
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, DB232.RETCODE rcData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + rcData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataAltInt(uiTraceFunction, uiProbe, (int)rcData);
      }

      // string
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, string szData)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (szData == null)
            szData = "null";

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + szData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataAltStr(uiTraceFunction, uiProbe, szData);
      }

      // struct
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, Guid gData, CNativeBuffer buffer)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + gData);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
         {
            lock (typeof(DB2Trace))
            {
               System.Runtime.InteropServices.Marshal.StructureToPtr(gData, buffer.Ptr, false);
               nmpFncDataAltByte(uiTraceFunction, uiProbe, 16, buffer.Ptr);
            }
         }
      }

      // two IntPtrs
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, IntPtr uiData1, IntPtr uiData2)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataAltInt2(uiTraceFunction, uiProbe,
               unchecked((int)uiData1.ToInt64()), unchecked((int)uiData2.ToInt64()));
      }

      // two ints
      internal static void FncDataAlt(int uiTraceFunction, int uiProbe, int uiData1, int uiData2)
      {
         if (!bAnyTrace)	// performance, don't do any unneccesary data manipulation
            return;

         if (bConsoleTrace)
            System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
               + " fnc data " + uiProbe + ": " + uiData1 + " " + uiData2);

         if (bDB2Trace)	// performance, don't do any unneccesary data manipulation
            nmpFncDataAltInt2(uiTraceFunction, uiProbe, uiData1, uiData2);
      }

      // Cases when you already checked bDB2Trace and bAnyTrace flags
      // and don't need to do it again.
      #region Alternate Unchecked Flags Tracing Methods
      internal static void FncDataAlt_nc(int uiTraceFunction, int uiProbe, string szData)
      {
         if (szData == null)
            szData = "null";

         System.Console.WriteLine(space + TraceID.TraceStr[uiTraceFunction]
            + " fnc data " + uiProbe + ": " + szData);

         if (bDB2Trace)
            nmpFncDataAltStr(uiTraceFunction, uiProbe, szData);
      }
      #endregion Alternate Unchecked Flags Tracing Methods
      #endregion Alternate Tracing Methods

      #endregion Tracing Methods

#if false // built from 009 DB2/Core/DB2Trace.cs
      #region Internal Methods

      //------------------------------------------------------------
      // CheckDB2Trace
      //------------------------------------------------------------
      internal static void CheckDB2Trace()
      {
         // remember old setting
         bool bOldSetting = bDB2Trace;

         // The native side reports on with any nonzero value.
         if (nmpTraceOn() != 0)
            bDB2Trace = true;
         else
            bDB2Trace = false;
         // Recomputed here because bDB2Trace may have just changed.
         bAnyTrace = (bDB2Trace || bConsoleTrace);

         if (bConsoleTrace)
            System.Console.WriteLine("db2trace " + bDB2Trace);

         // The version is traced only on the off-to-on transition, not on every check.
         if (bDB2Trace && !bOldSetting)
            TraceVersion();

      }

      //------------------------------------------------------------
      // TraceVersion
      //------------------------------------------------------------
      internal static void TraceVersion()
      {
         // Trace function 233 with probes 10 and 11 carries the assembly and runtime versions.
         FncData(233, 10,
                 "Version: " + System.Reflection.Assembly.GetExecutingAssembly().GetName().Version);
         FncData(233, 11, "Framework: " + Environment.Version);
      }

      //------------------------------------------------------------
      // IsTraceOn
      //------------------------------------------------------------
      public static bool IsTraceOn() => bAnyTrace;

      internal static void SetDB2TraceOn()
      {
         bDB2Trace = true;
         // If console tracing was already on, it traced the version when it started, so it is not
         // traced again.
         if (!bAnyTrace)
         {
            bAnyTrace = true;
            TraceVersion();
         }
      }

      //------------------------------------------------------------
      // SetDB2TraceOff
      //------------------------------------------------------------
      internal static void SetDB2TraceOff()
      {
         // If its on, turn it off
         bDB2Trace = false;
         // Console tracing stays as it was; only the native sink is switched off.
         bAnyTrace = bConsoleTrace;
      }
      #endregion Internal Methods
#endif
   }
}
