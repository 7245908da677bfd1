/*
 * Exercises two Windows-side pieces of the providers. SQLISenseCtrl is placed on a shown form and
 * checked for the colour it gives a keyword and a plain word. iDB2Trace is switched on through
 * values under the current user's registry, and the test logs one line and then finds it in both
 * the log file and the trace file. A finally block resets the registry key, the trace switches and
 * the temporary directory, so a failed assertion leaves none of them behind.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using IBM.Data.DB2;
using IBM.Data.DB2.iSeries;
using Microsoft.Win32;
using Xunit;

// The Windows functions 007's SQLISenseCtrl and 011's iDB2Trace call, stood in for by stubs/win32
// (the control needs a display: .ci/run runs the tests under xvfb-run).
public class WindowsFunctionsTests
{
    [Fact]
    public void SqlControlColoursKeywordsAsTheyAreTyped()
    {
        using (Form form = new Form())
        {
            SQLISenseCtrl sql = new SQLISenseCtrl();
            form.Controls.Add(sql);
            form.Show();
            sql.Text = "select name from fruit where price > 1";
            // Characters 0 to 5 are the keyword select, and characters 7 to 10 are the word name.
            // The control must colour the first blue and leave the second black.
            sql.Select(0, 6);
            Assert.Equal(Color.Blue, sql.SelectionColor);
            sql.Select(7, 4);
            Assert.Equal(Color.Black, sql.SelectionColor);
        }
    }

    [Fact]
    public void iSeriesTraceSwitchedOnInTheRegistryWritesItsFiles()
    {
        string dir = Path.Combine(Path.GetTempPath(), "itrace" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        string trace = Path.Combine(dir, "trace.txt"), log = Path.Combine(dir, "log.txt");
        RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\IBM.Data.DB2.iSeries");
        key.SetValue("TraceOn", 1);
        key.SetValue("LogOn", 1);
        key.SetValue("TraceFile", trace);
        key.SetValue("LogFile", log);
        try
        {
            // Read on first use; a process already tracing off reads them again on the trace tool's signal.
            if (!iDB2Trace.Tracing)
                using (EventWaitHandle changed = EventWaitHandle.OpenExisting("CWB_MP_TI_EVENT"))
                {
                    changed.Set();
                    // Waits up to ten seconds for the trace file to appear after the signal. The
                    // result is not checked, so if the file never appears, the reads below fail
                    // instead.
                    SpinWait.SpinUntil(() => File.Exists(trace), 10000);
                    changed.Reset();
                }
            iDB2Trace.Log("log line of the test");
            Assert.Contains("log line of the test", File.ReadAllText(log));
            Assert.Contains("log line of the test", File.ReadAllText(trace));
        }
        finally
        {
            key.SetValue("TraceOn", 0);
            key.SetValue("LogOn", 0);
            key.Close();
            // The switches are turned off both in the registry and on the class before the key is
            // deleted and the directory holding the trace and log files is removed.
            iDB2Trace.Tracing = false;
            iDB2Trace.Logging = false;
            Registry.CurrentUser.DeleteSubKeyTree("Software\\IBM.Data.DB2.iSeries");
            Directory.Delete(dir, true);
        }
    }
}
