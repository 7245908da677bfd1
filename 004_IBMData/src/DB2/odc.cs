/*
 * Builds the provider's exceptions without throwing them; callers such as DB232.GetDiagErrors
 * throw the result. Each factory formats a message from the Res resources using the culture from
 * GetCultureInfo, then wraps it with an ADP helper.
 */
using System;
using System.Data;
using System.Text;
using System.Globalization;

namespace IBM.Data.DB2
{
	internal sealed class ODC : ADP {
        #region Conn String Keywords

        /// <summary>
        /// Connection-string keyword for the password, kept as a constant so every lookup uses the
        /// same lowercase spelling.
        /// </summary>
        internal const string Pwd = "pwd";

		#endregion

		#region Argument Exceptions

		/// <summary>
		/// A fresh culture is built from the current culture's name, so any user overrides on the
		/// current culture are not carried into message lookup.
		/// </summary>
		internal static System.Globalization.CultureInfo GetCultureInfo()
		{
			string cultureName = System.Globalization.CultureInfo.CurrentCulture.Name;
			return new System.Globalization.CultureInfo(cultureName);
		}
		internal static Exception UnknownSQLType(DB232.SQL_TYPE sqltype) {
            // The enum's ToString gives the member name, such as "BLOB", or just the number for a
            // value the enum does not define, such as "-1234".
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_UnknownSQLType, sqltype.ToString()));
        }
        internal static Exception ConnectionStringTooLong() {
            // The message quotes the limit, 1024, as text so the user sees the bound that was
            // exceeded.
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2Connection_ConnectionStringTooLong, DB232.MAX_CONNECTION_STRING_LENGTH.ToString()));
        }
        internal static Exception UnknownURTType(Type type) {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_UnknownURTType));
        }
        internal static Exception InvalidHandle() {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_InvalidHandle));
        }
        internal static Exception UnsupportedCommandTypeTableDirect() {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_UnsupportedCommandTypeTableDirect));
        }
        internal static Exception NegativeArgument() {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_NegativeArgument));
        }
        internal static Exception InvalidArgument() {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_InvalidArgument));
        }
        internal static Exception CantSetPropertyOnOpenConnection() {
            return InvalidOperation(Res.GetString(GetCultureInfo(), Res.DB2_CantSetPropertyOnOpenConnection));
        }
        /// <summary>
        /// This overload reports a System.Data level through Argument, while the SQL_ISOLATION
        /// overload below uses DataProvider with the same resource text.
        /// </summary>
        internal static Exception UnsupportedIsolationLevel(System.Data.IsolationLevel isolevel) {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_UnsupportedIsolationLevel, isolevel.ToString()));
        }
        internal static Exception CantEnableConnectionpooling(DB232.RETCODE retcode) {
            // ConvertRetcodeToString gives fixed names for five codes and falls back to the enum's
            // ToString otherwise, so NO_DATA prints "NO_DATA" and an undefined 7 prints "7".
            return DataProvider(Res.GetString(GetCultureInfo(), Res.DB2_CantEnableConnectionpooling, DB232.ConvertRetcodeToString(retcode)));
        }
        internal static Exception CantAllocateEnvironmentHandle(DB232.RETCODE retcode) {
            return DataProvider(Res.GetString(GetCultureInfo(), Res.DB2_CantAllocateEnvironmentHandle, DB232.ConvertRetcodeToString(retcode)));
        }
        internal static Exception UnsupportedIsolationLevel(DB232.SQL_ISOLATION isolevel) {
            return DataProvider(Res.GetString(GetCultureInfo(), Res.DB2_UnsupportedIsolationLevel, isolevel.ToString()));
        }
        internal static Exception NotInTransaction() {
            return InvalidOperation(Res.GetString(GetCultureInfo(), Res.DB2_NotInTransaction));
        }

        internal static Exception UnknownSQLCType(DB232.SQL_C sqlctype) {
            return Argument(Res.GetString(GetCultureInfo(), Res.DB2_UnknownSQLCType, sqlctype.ToString()));
        }

        internal static Exception UnknownDB2Type(DB2Type db2type) {
            // The cast to int puts the numeric value in the message rather than the member name,
            // so an out-of-range value still appears as, for example, "999".
            return ArgumentOutOfRange(Res.GetString(GetCultureInfo(), Res.DB2_UnknownDB2Type, ((int)db2type).ToString()));
        }
		#endregion
	}
}
