/*
 * Process-wide provider defaults. Each is read once from appSettings when the class is first used
 * and stays unchanged for the life of the process, so an edited config file takes effect only in a
 * new process. ReadBool and ReadInt fall back to a default for absent or malformed entries, and
 * getRunningApplicationName names the host program.
 */
namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Configuration;

    /// <summary>
    /// Process-wide defaults, read from the application's appSettings under the property names;
    /// a connection string keyword overrides them for its connection.
    /// </summary>
    internal static class iDB2ProviderSettings
    {
        internal static readonly bool DateTimeAsString = ReadBool("DateTimeAsString");
        internal static readonly bool DecNumericAsString = ReadBool("DecNumericAsString");
        internal static readonly bool CharBitDataAsString = ReadBool("CharBitDataAsString");
        /// <summary>
        /// Missing or non-integer text gives -1 here and 0 for the timeout; text such as " 37 " is
        /// trimmed and read as 37.
        /// </summary>
        internal static readonly int CharBitDataCcsid = ReadInt("CharBitDataCcsid", -1);
        internal static readonly int TransactionCompletionTimeout = ReadInt("TransactionCompletionTimeout", 0);
        internal static readonly string ProviderVersion = typeof(iDB2ProviderSettings).Assembly.GetName().Version.ToString();

        internal static string getRunningApplicationName()
        {
            System.Reflection.Assembly a = System.Reflection.Assembly.GetEntryAssembly();
            // GetEntryAssembly returns null when no managed executable started the process, and
            // the application domain's friendly name is used then.
            return (a != null) ? a.GetName().Name : AppDomain.CurrentDomain.FriendlyName;
        }

        /// <summary>
        /// True only for the word true in any letter case, with surrounding blanks ignored; "yes"
        /// or "1" give false.
        /// </summary>
        private static bool ReadBool(string key)
        {
            string s = ConfigurationManager.AppSettings[key];
            return s != null && String.Compare(s.Trim(), "true", true) == 0;
        }

        private static int ReadInt(string key, int defaultValue)
        {
            int v;
            string s = ConfigurationManager.AppSettings[key];
            return (s != null && Int32.TryParse(s.Trim(), out v)) ? v : defaultValue;
        }
    }
}
