/*
 * Pairs a UniRPC message object with the connection it is built for. The public constructor
 * accepts only a connection that exists and reports Connected. It copies that connection's version
 * and compression threshold into a fresh message. For anything else it writes an error-level trace
 * and throws UniRPCPacketException. The internal parameterless constructor makes a message with no
 * connection. The exception class marks every instance with a Source that names the packet class.
 */
using System.Diagnostics;

namespace IBM.Data.U2.Unirpc
{
	internal sealed class UniRPCPacket : UniRPC 
	{
		/// <summary>
		/// Type codes for RPC arguments, numbered 0 to 6.
		/// </summary>
		public const int m_UNIRPC_INT = 0;
		public const int m_UNIRPC_DOUBLE = 1;
		public const int m_UNIRPC_CHAR = 2;
		public const int m_UNIRPC_STRING = 3;
		public const int m_UNIRPC_INT_PTR = 4;
		public const int m_UNIRPC_DOUBLE_PTR = 5;
		public const int m_UNIRPC_FUNCNAME = 6;
		private UniRPCConnection m_CurrentConnection = null;
		private UniRPCPMessage m_MessageObject = null;
		// =========================================================================================
		internal UniRPCPacket()
		{
			// The connection stays null here, so UniRPCConnection returns null for packets built
			// this way.
			m_MessageObject = new UniRPCPMessage();
		}
		~UniRPCPacket()
		{
            
		}
		//	Constructor 
		public UniRPCPacket(UniRPCConnection aConnection)
		{
			
			// The null test comes first, so the short-circuit keeps Connected from being read on a
			// null reference.
			if ( (aConnection==null) || (aConnection.Connected==false) )
			{
				string message = "An open connection is required for this constructor.";
				// The text for UNIRPC_NO_CONNECTION is appended after the fixed sentence, so the
				// thrown message carries both.
				message +=  UniRPCErrorMessage.GetErrorMessage(UniRPCTokens.UNIRPC_NO_CONNECTION);
				IBM.Data.U2.Ucinet.UciTrace.WriteLineIf(IBM.Data.U2.Ucinet.UciTrace.GetTraceCond(TraceLevel.Error) , message);
				throw new UniRPCPacketException(message);
			}
			
			m_CurrentConnection = aConnection;
			// The packet takes the connection's Version, while the message takes its
			// CurrentVersion; these are two separate properties.
			CurrentVersion = aConnection.Version;
			m_MessageObject = new UniRPCPMessage();
			m_MessageObject.CurrentVersion = aConnection.CurrentVersion;
			m_MessageObject.CompressionThreshold = aConnection.CompressionThreshold;
		}
		// =========================================================================================
		public UniRPCPMessage UniRPCPMessage
		{
			get
			{
				return m_MessageObject;
			}
			set
			{
				m_MessageObject = value;
			}
		}
		// =========================================================================================
		// UniRPCConnection
		public UniRPCConnection UniRPCConnection
		{
			get 
			{
				return m_CurrentConnection;
			}
		}
	}
	internal sealed class UniRPCPacketException : System.ApplicationException 
	{
		public UniRPCPacketException() 
		{ 
			// Source starts with a newline, so it prints on its own line when written after other
			// text.
			this.Source = System.Environment.NewLine + "UniRPCPacket Class";
		}
		public UniRPCPacketException(string message) : base(message) 
		{ 
			this.Source = System.Environment.NewLine +  "UniRPCPacket Class";
		}
		public UniRPCPacketException(string message, System.Exception inner) : base(message, inner) 
		{ 
			this.Source = System.Environment.NewLine + "UniRPCPacket Class";
		}
	}
}
