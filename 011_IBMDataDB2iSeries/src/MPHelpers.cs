namespace IBM.Data.DB2.iSeries
{
    using System;
    using System.Runtime.InteropServices;
    using System.Text;

    // Small helpers shared by the data types, converters and the connection.

    internal static class DataFieldDescriptor
    {
        internal const short INDICATOR_NULL = (short)iDB2IndicatorValues.Null;
    }

    internal static class DcCCSID
    {
        internal const UInt16 CWBDC_CCSID_BINARY = 65535;
    }

    internal static class CCSID_Constants
    {
        internal const int ccsid_binary = DcCCSID.CWBDC_CCSID_BINARY;
    }

    internal static class MPIPCS
    {
        internal const UInt16 CCSID_NONE = 0;           // no conversion: the driver keeps the data's CCSID
    }

    /// <summary>
    /// Naming of the connection, compared against iDB2Connection.Naming.
    /// </summary>
    internal static class NamingMode
    {
        internal const iDB2NamingConvention Sql = iDB2NamingConvention.SQL;
    }

    internal enum iDB2NamingConversion
    {
        SQL = iDB2NamingConvention.SQL
    }

    internal static class iDB2Parse
    {
        /// <summary>
        /// Splits a qualified name such as "LIB/FILE" at the one separator. False when the
        /// separator is missing or appears more than once.
        /// </summary>
        internal static bool parseName(char separator, ref string value, ref string qualifier, ref string name)
        {
            if (value == null)
                return false;
            int i = value.IndexOf(separator);
            if (i < 0 || value.IndexOf(separator, i + 1) >= 0)
                return false;
            qualifier = value.Substring(0, i);
            name = value.Substring(i + 1);
            return true;
        }
    }

    /// <summary>
    /// Trace settings kept in the current user's registry under Software\ + the provider's
    /// namespace: TraceOn and LogOn (0 or 1), TraceFile, LogFile, ConnectionString.
    /// </summary>
    internal static class mptrace
    {
        internal static void ReadTraceInfoFromRegistry(ref bool traceOn, ref bool loggingOn, ref string traceFile,
                                                       ref string logFile, ref string connectionStringOverride)
        {
            try
            {
                using (Microsoft.Win32.RegistryKey key = Microsoft.Win32.Registry.CurrentUser.OpenSubKey("Software\\" + typeof(mptrace).Namespace))
                {
                    if (key == null)
                        return;
                    traceOn = Convert.ToInt32(key.GetValue("TraceOn", 0)) != 0;
                    loggingOn = Convert.ToInt32(key.GetValue("LogOn", 0)) != 0;
                    traceFile = (string)key.GetValue("TraceFile", traceFile);
                    logFile = (string)key.GetValue("LogFile", logFile);
                    connectionStringOverride = (string)key.GetValue("ConnectionString", connectionStringOverride);
                }
            }
            catch (Exception)
            {
                // Unreadable settings leave tracing as it was.
            }
        }
    }

    internal static class MPDataConverter
    {
        private const uint UTF16 = 1200;

        /// <summary>Binary data as hexadecimal text, two digits a byte.</summary>
        internal static string ConvertBytesToString(byte[] value, int length)
        {
            StringBuilder sb = new StringBuilder(length * 2);
            for (int i = 0; i < length; i++)
                sb.Append(value[i].ToString("X2"));
            return sb.ToString();
        }

        /// <summary>Text stored in the given CCSID, converted by the code page service.</summary>
        internal static string ConvertBytesToString(byte[] value, int length, UInt16 ccsid)
        {
            if (length == 0)
                return String.Empty;
            int targetLength = length * 2;
            IntPtr target = Marshal.AllocHGlobal(targetLength);
            try
            {
                uint errors = 0, firstError = 0, required = 0;
                uint rc = CwbCore.cwbNL_ConvertCodePagesEx(ccsid, UTF16, (uint)length, (uint)targetLength,
                                                           value, target, ref errors, ref firstError, ref required, IntPtr.Zero);
                if (rc != 0)
                    throw new InvalidCastException(MPResourceManager.BinaryToStringConversionError);
                return Marshal.PtrToStringUni(target, (int)Math.Min(required, (uint)targetLength) / 2);
            }
            finally
            {
                Marshal.FreeHGlobal(target);
            }
        }

        /// <summary>Text converted to the given CCSID by the code page service.</summary>
        internal static byte[] ConvertStringToBytes(string value, UInt16 ccsid)
        {
            int sourceLength = value.Length * 2;
            byte[] target = new byte[sourceLength * 2];
            IntPtr source = Marshal.StringToHGlobalUni(value);
            try
            {
                uint errors = 0, firstError = 0, required = 0;
                uint rc = CwbCore.cwbNL_ConvertCodePagesEx(UTF16, ccsid, (uint)sourceLength, (uint)target.Length,
                                                           source, target, ref errors, ref firstError, ref required, IntPtr.Zero);
                if (rc != 0)
                    throw new InvalidCastException(MPResourceManager.StringToBinaryConversionError);
                byte[] result = new byte[Math.Min(required, (uint)target.Length)];
                Array.Copy(target, result, result.Length);
                return result;
            }
            finally
            {
                Marshal.FreeHGlobal(source);
            }
        }

        /// <summary>A number written with '.', '+' and '-' in the current culture's symbols.</summary>
        internal static string LocalizeInvariantString(string value)
        {
            return numericHelperMethods.invariantToCultureSpecific(value);
        }
    }
}
