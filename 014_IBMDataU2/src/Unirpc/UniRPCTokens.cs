/*
 * Holds only constants shared by the UniRPC layer. They cover session and transport flags, default
 * ports for plain, proxy and SSL proxy connections, encryption and proxy header codes, and numeric
 * error codes. RPC errors fall in the 81000 range and proxy login errors in the 83000 range.
 * Callers pass the error codes to UniRPCErrorMessage.GetErrorMessage to build message text.
 */
namespace IBM.Data.U2.Unirpc
{
	internal class UniRPCTokens
	{
		protected internal const int UNIRPC_INITIAL_PROXY_CONNECTIONID		= 0;

		protected internal const int UNIRPC_SECURE_SESSION					= 1;
		protected internal const int UNIRPC_NONSECURE_SESSION				= 0;

		protected internal const int UNIRPC_TRANSPORT_TCPIP					= 1;

		protected internal const int UNIRPC_DEFAULT_PROXY_PORT				= 31448;
		protected internal const int UNIRPC_DEFAULT_SSL_PROXY_PORT			= 31452;
		protected internal const int UNIRPC_DEFAULT_PORT					= 31438;

		/// <summary>
		/// The encryption codes are bytes, unlike the other int constants.
		/// </summary>
		protected internal const byte UNIRPC_ENCRYPTION_NONE				  = 0;
		protected internal const byte UNIRPC_ENCRYPTION_XOR					= 1;
		protected internal const int UNIRPC_PROXY_HEADER_TYPE_SPOOF			= 10000;
		protected internal const int UNIRPC_PROXY_HEADER_TYPE_DEFAULT		= 0;
		
		//	U2 UniRPCError Code
		protected internal const int UNIRPC_BAD_CONNECTION					= 81001;		
		/// <summary>
		/// UniRPCPacket's constructor uses this code when it is given a null or unconnected
		/// connection.
		/// </summary>
		protected internal const int UNIRPC_NO_CONNECTION					= 81002;
		protected internal const int UNIRPC_INVALID_ARG_TYPE				= 81004;
		protected internal const int UNIRPC_WRONG_VERSION					= 81005;
		protected internal const int UNIRPC_BAD_PARAMETER					= 81008;
		protected internal const int UNIRPC_FAILED							= 81009;
		protected internal const int UNIRPC_ARG_COUNT						= 81010;
		protected internal const int UNIRPC_UNKNOWN_HOST					= 81011;
		protected internal const int UNIRPC_BAD_TRANSPORT					= 81019;
		protected internal const int UNIRPC_CONNECTION						= 81023;
		protected internal const int UNIRPC_NO_MULTIPLEX_SUPPORT			= 81024;
		protected internal const int UNIRPC_NO_ENCRYPTION_SUPPORT			= 81025;
		protected internal const int UNIRPC_NO_COMPRESSION_SUPPORT			= 81026;
		
		//	Proxy Exceptions
		protected internal const int UNIRPC_FAILED_PROXY_LOGIN				= 83000;
		protected internal const int UNIRPC_FAILED_PROXY_LOGIN_AUTH			= 83001;
		protected internal const int UNIRPC_FAILED_PROXY_LOGIN_MAX_SESSIONS	= 83002;
		protected internal const int UNIRPC_FAILED_PROXY_LOGIN_MAX_SESSION_CONNECTIONS = 83003;
		protected internal const int UNIRPC_NOT_PROXY_CONNECTION			= 83004;
		/// <summary>
		/// No instance state exists, so an instance is never needed to read these constants.
		/// </summary>
		internal UniRPCTokens(){}
	}
}
