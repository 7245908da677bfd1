/*
 * Builds the provider's exception objects without throwing them, so callers write throw
 * ODC.InvalidHandle(), as Ifx32.GetDiagErrors does. Each factory looks up a named message with
 * Res.GetString under a culture made from the current culture's name. It fills in any argument as
 * text and hands the message to an ADP helper that picks the exception kind.
 */
using System;
using System.Data;
using System.Data.Odbc;
using System.Globalization;

namespace IBM.Data.Prireria
{
	internal sealed class ODC : ADP {

		internal const string Pwd = "pwd";

		/// <summary>
		/// Builds a new CultureInfo from the current culture's name on every call. The lookup
		/// therefore follows the thread's culture at the moment the exception is made.
		/// </summary>
		static internal CultureInfo GetCultureInfo() {
			return new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentCulture.Name);
		}
		/// <summary>
		/// The SQL type appears in the message by its enum name, or as a number if the value is
		/// undefined.
		/// </summary>
		static internal Exception UnknownSQLType(Ifx32.SQL_TYPE sqltype) {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_UnknownSQLType", sqltype.ToString()));
		}
		static internal Exception ConnectionStringTooLong() {
			// The message carries the 1024 limit as text.
			return ADP.Argument(Res.GetString(GetCultureInfo(), "IfxConnection_ConnectionStringTooLong", Ifx32.MAX_CONNECTION_STRING_LENGTH.ToString()));
		}
		static internal Exception UnknownURTType(System.Type type) {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_UnknownURTType"));
		}
		static internal Exception InvalidHandle() {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_InvalidHandle"));
		}
		static internal Exception UnsupportedCommandTypeTableDirect() {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_UnsupportedCommandTypeTableDirect"));
		}
		static internal Exception NegativeArgument() {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_NegativeArgument"));
		}
		static internal Exception InvalidArgument() {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_InvalidArgument"));
		}
		static internal Exception CantSetPropertyOnOpenConnection() {
			return ADP.InvalidOperation(Res.GetString(GetCultureInfo(), "Ifx_CantSetPropertyOnOpenConnection"));
		}
		static internal Exception UnsupportedIsolationLevel(IsolationLevel isolevel) {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_UnsupportedIsolationLevel", isolevel.ToString()));
		}
		/// <summary>
		/// Return codes go through ConvertRetcodeToString, so the message shows a name such as
		/// ERROR rather than -1.
		/// </summary>
		static internal Exception CantEnableConnectionpooling(Ifx32.RETCODE retcode) {
			return ADP.DataProvider(Res.GetString(GetCultureInfo(), "Ifx_CantEnableConnectionpooling", Ifx32.ConvertRetcodeToString(retcode)));
		}
		static internal Exception CantAllocateEnvironmentHandle(Ifx32.RETCODE retcode) {
			return ADP.DataProvider(Res.GetString(GetCultureInfo(), "Ifx_CantAllocateEnvironmentHandle", Ifx32.ConvertRetcodeToString(retcode)));
		}
		/// <summary>
		/// This overload, for the native isolation enum, reports through DataProvider, while the
		/// IsolationLevel overload above returns an argument exception.
		/// </summary>
		static internal Exception UnsupportedIsolationLevel(Ifx32.SQL_ISOLATION isolevel) {
			return ADP.DataProvider(Res.GetString(GetCultureInfo(), "Ifx_UnsupportedIsolationLevel", isolevel.ToString()));
		}
		static internal Exception NotInTransaction() {
			return ADP.InvalidOperation(Res.GetString(GetCultureInfo(), "Ifx_NotInTransaction"));
		}
		static internal Exception UnknownSQLCType(Ifx32.SQL_C sqlctype) {
			return ADP.Argument(Res.GetString(GetCultureInfo(), "Ifx_UnknownSQLCType", sqlctype.ToString()));
		}
		/// <summary>
		/// The type is shown as its integer value rather than a name, and the exception is an
		/// out-of-range argument error.
		/// </summary>
		static internal Exception UnknownIfxType(IfxType db2type) {
			return ADP.ArgumentOutOfRange(Res.GetString(GetCultureInfo(), "Ifx_UnknownIfxType", ((int)db2type).ToString()));
		}
	}
}
