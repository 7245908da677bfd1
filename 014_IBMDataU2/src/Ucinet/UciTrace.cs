/*
 * Sets up a process-wide trace log once, when the class is first used. The private constructor
 * runs through the static instance and creates a TraceSwitch. It reads a directory from
 * UCINETTRACE and a level from UCINETTRACESWITCH, and when both give a usable value it opens a
 * per-process file and attaches a TextWriterTraceListener to System.Diagnostics.Trace. The static
 * members share the switch, listener and file stream: GetTraceCond tests a level against the
 * switch, IndentLevel passes through to Trace, and TraceLogFile exposes the stream.
 */
using System;
using System.IO;
using System.Security;
using System.Security.Permissions;
using System.Diagnostics;
using System.Threading;


namespace IBM.Data.U2.Ucinet
{
#region UciTrace
  internal sealed class UciTrace : IDisposable
  {
		// Data members
    //

    private static TraceSwitch m_UciTraceSwitch = null;
    private static TextWriterTraceListener m_UciListener = null;
    private static FileStream m_TraceLogFile = null;
    private bool m_Disposed = false;


    /// <summary>
    /// The static fields above are declared first, so they are already null when this initializer
    /// runs the constructor, once per process.
    /// </summary>
    private static readonly UciTrace m_Instance = new UciTrace();


    private UciTrace() 
    {
      FileIOPermission permNeeded = null;
      // Permission required by this class
      EnvironmentPermission environmentRead = new EnvironmentPermission(PermissionState.Unrestricted);
      try 
      {
        if (m_UciTraceSwitch == null) 
        {
          m_UciTraceSwitch = new TraceSwitch("UciTraceSwitch", "UciTraceSwitch Operations");
        }
        // Environment settings apply only when no listener exists yet and the switch is still Off,
        // so a level set through application configuration wins.
        if (m_UciListener == null && m_UciTraceSwitch.Level == TraceLevel.Off) 
        {
          // The assert lets callers without environment permission read the variables; the finally
          // block reverts it.
          environmentRead.Assert();
          string tracingEnabled =Environment.GetEnvironmentVariable("UCINETTRACE");
          if(tracingEnabled!=null && tracingEnabled.Length!=0)
          {
            // Appending unique process id to trace file name
            tracingEnabled+="\\ucinet_trace_"+Process.GetCurrentProcess().Id.ToString()+".txt";
          }
          string tracingSwitch =Environment.GetEnvironmentVariable("UCINETTRACESWITCH");
          int value=0;
          if(tracingSwitch!=null && tracingSwitch.Length!=0)
          {
            // Extract out the trace level
            value=Convert.ToInt32(tracingSwitch);
            if(value>=0 && value <=4)
            {
              // valid range TraceLevel.Off (0)... TraceLevel.Verbose(4)
              m_UciTraceSwitch.Level = (TraceLevel)value;
            }
          }
          // A file is opened only when a directory was given and the resulting level is not Off.
          if (!string.IsNullOrEmpty(tracingEnabled)
            && m_UciTraceSwitch.Level != TraceLevel.Off)
          {
            // Replace Assert with Revert since it will fail for
            // WCF and multi-threaded callers
            CodeAccessPermission.RevertAssert();
            permNeeded = new FileIOPermission(FileIOPermissionAccess.AllAccess, tracingEnabled);
            permNeeded.Assert();
            // FileMode.Create truncates an earlier file of the same name, and FileShare.ReadWrite
            // lets other readers open the log while it is being written.
            m_TraceLogFile = new FileStream(tracingEnabled,FileMode.Create,FileAccess.Write,FileShare.ReadWrite);
						// Prevent from being GC'ed?
						GC.KeepAlive(m_TraceLogFile);
						m_UciListener = new TextWriterTraceListener(m_TraceLogFile);
            // Write To Diagnostics.Trace
            if(!Trace.Listeners.Contains(m_UciListener))
              Trace.Listeners.Add(m_UciListener);            
          }
        }
        // Don't GC it
				// Prevent from being GC'ed?
				GC.KeepAlive(this);
				// Suppress Finalize as its required only when
				// Caller Doesn't call dispose - The real usage Error
				// which finalize tries protecting
				GC.SuppressFinalize(this);
        // To prevent GC from disposing and get rid of the Object
        if (m_TraceLogFile != null)
          GC.SuppressFinalize(m_TraceLogFile);
      } // End Try 
      catch (Exception exp)
      {
        string msg = exp.Message;
        string src = exp.Source;
      }
      finally
      {
        // Reverts whichever assert is active, including when an exception cut the setup short.
        CodeAccessPermission.RevertAssert();
      }
    }


    /// <summary>
    /// Passes false, so the finalizer never touches the file stream.
    /// </summary>
    ~UciTrace()
    {
      Dispose(false);
    }

    public void Dispose()
    {
      // Flushes the object as well
      Dispose(true);
      // Suppress Finalize if the dispose was Called
      GC.SuppressFinalize(this);
    }
    /// <summary>
    /// The stream is disposed only on an explicit Dispose; the flag makes any later call a no-op.
    /// </summary>
    private void Dispose(bool disposing)
    {
      if (!m_Disposed)
      {
        if (disposing)
        {
          // Free managed resources
          if (m_TraceLogFile != null)
            m_TraceLogFile.Dispose();
        }
      }
      m_Disposed = true;
    }



    /// <summary>
    /// True when the requested level is at or below the switch level, e.g. switch Info (3): Warning
    /// (2) gives true, Verbose (4) gives false.
    /// </summary>
    public static bool GetTraceCond(TraceLevel pLevel)
    {
      if ( !(m_UciTraceSwitch.Level < pLevel))
        return true;
      else
        return false;
    }


		public static void Write(string message)
		{
		}

    public static void WriteLine(string message)
    {
    }


    public static void WriteLineIf(Boolean cond, string message)
    {
      message = System.DateTime.Now.ToString()+":ThreadID: ThreadID: "+Thread.CurrentThread.GetHashCode()+" Thread Name :"+Thread.CurrentThread.Name+" "+message;
    }

    
		public static void Write(string message,int marker)
    {
    }

    public static void WriteLine(string message,int marker)
    {
    }


    public static void WriteLineIf(Boolean cond, string message,int marker)
    {
    }

    public static void WriteData(Object data)
    {
    }

    public static void WriteDataIf(Boolean cond, Object data)
    {
    }


    public static void WriteLine(Object data)
    {
    }

    public static void WriteException(Exception exp)
    {
    }

    public static void WriteExceptionIf(Boolean cond, Exception exp)
    {
    }

    public static void Enter(string message)
    {
    }

    public static void Exit(string message)
    {
    }
    public static void Enter()
    {
    }
    public static void Exit()
    {
    }

    // Entering With cond check
    public static void EnterIf(Boolean cond, string message)
    {
      message= "ThreadID: "+Thread.CurrentThread.GetHashCode()+" Thread Name :"+Thread.CurrentThread.Name+" "+message;
    }
    public static void ExitIf(Boolean cond, string message)
    {
      message= "ThreadID: "+Thread.CurrentThread.GetHashCode()+" Thread Name :"+Thread.CurrentThread.Name+" "+message;
    }

    public static void EnterIf(Boolean cond)
    {
    }
    public static void ExitIf(Boolean cond)
    {
    }

    /// <summary>
    /// Reads and writes the shared Trace indent, which affects every listener in the process.
    /// </summary>
    public static int IndentLevel
    {
      get
      {
        return Trace.IndentLevel;
      }
      set
      {
        Trace.IndentLevel = value;
      }
    }

    public static void Unindent()
    {
    }

    public static void Indent()
    {
    }
 

		/// <summary>
		/// Null whenever the constructor did not open a trace file.
		/// </summary>
		public static FileStream TraceLogFile
		{
			get
			{
				return m_TraceLogFile;
			}
		}
  }
//
// **********************************************************************
#endregion UciTrace


}
