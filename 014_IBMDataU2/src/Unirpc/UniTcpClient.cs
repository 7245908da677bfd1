/*
 * A TcpClient that keeps a reference to its UniRPCConnection. Close and Dispose both go through a
 * guarded Dispose(bool), so base disposal runs once. The finalizer traces the socket state and
 * then disposes without the managed path.
 */
using System;
using System.Diagnostics;
using System.Net.Sockets;

namespace IBM.Data.U2.Unirpc
{
	internal sealed class UniTcpClient : TcpClient
	{
		private bool m_Disposed = false;
		private UniRPCConnection m_UniRPCConnection = null;
		//	Constructor
		public UniTcpClient(UniRPCConnection pUniRPCConnection) 
		{
			m_UniRPCConnection = pUniRPCConnection;
		}
		//	Allows us to dispose	
		protected override void Dispose(bool disposing)
		{
			// The flag makes later calls do nothing, so base.Dispose is not repeated.
			if(!m_Disposed) 
			{
				try 
				{
					if(disposing) 
					{
					}
					m_Disposed = true;
				}
				finally
				{
					// Base disposal runs even if the block above throws.
					base.Dispose(disposing);
				}
			}
		}
		/// <summary>
		/// These declarations hide TcpClient's own Close and Dispose rather than override them.
		/// Both routes still end in the overridden Dispose(bool).
		/// </summary>
		public void Close()
		{
			Dispose();
		}
		public void Dispose()
		{
			Dispose(true);
			// Stops the finalizer running on an object that is already disposed.
			System.GC.SuppressFinalize(this);	
		}
		~UniTcpClient()
		{
			try
			{
				IBM.Data.U2.Ucinet.UciTrace.EnterIf(IBM.Data.U2.Ucinet.UciTrace.GetTraceCond(TraceLevel.Info) , 
					"UniTcpClient::~UniTcpClient()");
				IBM.Data.U2.Ucinet.UciTrace.WriteLineIf(IBM.Data.U2.Ucinet.UciTrace.GetTraceCond(TraceLevel.Info) , 
					"UniTcpClient::~UniTcpClient():System Socket Connected:" + Connected);
				Dispose(false);
				IBM.Data.U2.Ucinet.UciTrace.ExitIf(IBM.Data.U2.Ucinet.UciTrace.GetTraceCond(TraceLevel.Info) , 
					"UniTcpClient::~UniTcpClient()");
			}
			catch(ObjectDisposedException)
			{
			}    
		}
	}
}
