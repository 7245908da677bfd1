/*
 * Turns a numeric UniRPC error code into a readable message: a fixed prefix carrying the code,
 * followed by a known description or a generic unknown-error text. It also exposes packet error
 * codes as aliases of UniRPCTokens constants, so callers can name those codes without repeating
 * their values.
 */
namespace IBM.Data.U2.Unirpc
{
	internal sealed class UniRPCErrorMessage
	{
		// Packet error codes, taken from the UniRPCTokens codes.
		internal const int ERROR_NULL = UniRPCTokens.UNIRPC_NO_CONNECTION;
		internal const int ERROR_BADINDEX = UniRPCTokens.UNIRPC_INVALID_ARG_TYPE;
		internal const int ERROR_BADPACKETOPERATION = UniRPCTokens.UNIRPC_BAD_PARAMETER;
		internal const int ERROR_SEND = UniRPCTokens.UNIRPC_FAILED;
		internal const int ERROR_COMPRESSION_NOTSUPPORTED = UniRPCTokens.UNIRPC_NO_COMPRESSION_SUPPORT;

		// No construction needed.
		private UniRPCErrorMessage()
		{
		}

		/// <summary>
		/// Every result starts with the prefix, so the code stays visible even for unknown values;
		/// for example, 81009 yields the prefix with ErrorCode=81009 followed by "The RPC failed".
		/// </summary>
		public static string GetErrorMessage(int aErrorCode)
		{
			string tError = "[IBM U2][UCINET - UNIRPC][ErrorCode=" + aErrorCode + "] ";
			switch (aErrorCode)
			{
				case 81001:
					tError += "The connection is bad, and may be passing corrupt data";
					break;
				case 81002:
					tError += "No RPC Connection active.";
					break;
				case 81005:
					tError += "The version of the RPC is different between the client and server";
					break;
				case 81009:
					tError += "The RPC failed";
					break;
				case 81011:
					tError += "The host name is not valid, or the host is not responding";
					break;
				case 81019:
					tError += "An invalid transport type has been used";
					break;
				case 81024:
					tError += "You can only multiplex proxy connections.";
					break;
				case 81025:
					tError += "Encryption is not supported on this connection.";
					break;
				case 81026:
					tError += "Compression is not supported on this connection.";
					break;
				case 81023:
					tError += "These packets were created with a different connection.";
					break;

				// Codes in the 83000 range cover proxy server login, session-limit and
				// security-mode failures; case order has no effect because each value is distinct.
				case 83000:
					tError += "The proxy server login failed";
					break;
				case 83001:
					tError += "The proxy server login authentication failed";
					break;
				case 83002:
					tError += "This connection exceeded the maximum number of sessions supported by the proxy server.";
					break;
				case 83003:
					tError += "This connection exceeded the maximum number of multiplexed server connections supported by the proxy server";
					break;
				case 83004:
					tError += "Specified security mode requires a proxy connection";
					break;
				case 81004:
					tError += "An argument was requested from the RPC that was of an invalid type";
					break;
				// Any unmatched code lands here, so its number appears twice in the result: once
				// in the prefix and once in this text.
				default:
					tError += "Unknown Error [" + aErrorCode + "]  Occurred";
					break;
			}

			return(tError);
		}

	}
}
