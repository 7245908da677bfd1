/*
 * Runs transactions on a UCI connection over its UniRPC link. Each constructor picks an isolation
 * level and starts a transaction at once: it writes a request into the connection's shared
 * outbound packet, calls the server and reads the reply from the inbound packet. Commit and
 * Rollback send their own requests the same way. They then reset the statements executed at the
 * innermost nesting level and step the connection's nesting counter back down by one. The
 * connection holds the shared state: TxNextLevel counts open levels, IsTxStarted is set while it
 * is above zero, and ActiveIsolationLevel takes the level the server reports. Any exception inside
 * StartTransaction, Commit or Rollback is rethrown as a UciException.
 */
using System;
using System.Data;

namespace IBM.Data.U2
{
	namespace Ucinet
    {

		/// <summary>
		/// Each instance is tied to one UciConnection and raises its nesting level by one when
		/// created; each Commit or Rollback lowers it by one again.
		/// </summary>
		public sealed class UciTransaction : UniRoot
		{
			
			private UciConnection				m_UciConnection	= null;
			/// <summary>
			/// Cached from the connection at construction; its InPacket and OutPacket carry every
			/// request and reply this class exchanges.
			/// </summary>
			private Unirpc.UniRPCConnection		m_RpcConnection	= null;
			//******************************************************************************
			public	UciTransaction(UciConnection pUciConn)
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::UciTransaction(UciConnection pUciConn)()");
				
				m_UciConnection	= pUciConn;
				m_RpcConnection	= m_UciConnection.UniRPCConnection;

				// Uses the connection's ProcessIsolationLevel, the same value the IsolationLevel
				// property reports.
				StartTransaction(m_UciConnection.ProcessIsolationLevel);

				UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::UciTransaction(UciConnection pUciConn)()");
			}
			//******************************************************************************
			public	UciTransaction(UciConnection pUciConn, SQL_ISOLATION pIsoLevel)
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::UciTransaction(UciConnection pUciConn, int pIsoLevel)()");
				
				m_UciConnection	= pUciConn;
				m_RpcConnection	= m_UciConnection.UniRPCConnection;

				// The level is sent to the server as given, cast to int in request slot 1.
				StartTransaction(pIsoLevel);

				UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::UciTransaction(UciConnection pUciConn, int pIsoLevel)()");
			}

			//******************************************************************************
			public	UciTransaction(UciConnection pUciConn, System.Data.IsolationLevel pIsoLevel)
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::UciTransaction(UciConnection pUciConn, int pIsoLevel)()");
				
				m_UciConnection	= pUciConn;
				m_RpcConnection	= m_UciConnection.UniRPCConnection;

				// ADO.NET levels that have no SQL_ISOLATION match fall back to read uncommitted.
				StartTransaction(ConvertIsolationLevelToSQL_ISOLATION(pIsoLevel));

				UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::UciTransaction(UciConnection pUciConn, int pIsoLevel)()");
			}
			/// <summary>
			/// retVal starts at SQL_TXN_READ_UNCOMMITTED, so Chaos, Snapshot, Unspecified and any
			/// value outside the switch all return that default. Example: Snapshot leaves retVal
			/// untouched and yields SQL_TXN_READ_UNCOMMITTED, while Serializable yields
			/// SQL_TXN_SERIALIZABLE.
			/// </summary>
			private SQL_ISOLATION ConvertIsolationLevelToSQL_ISOLATION(System.Data.IsolationLevel pIsoLevel)
			{
				SQL_ISOLATION retVal = SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED;
            
				switch(pIsoLevel) 
				{
					case System.Data.IsolationLevel.Chaos:
						break;
					case System.Data.IsolationLevel.ReadUncommitted:
						retVal = SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED;
						break;
					case System.Data.IsolationLevel.ReadCommitted:
						retVal = SQL_ISOLATION.SQL_TXN_READ_COMMITTED;
						break;
					case System.Data.IsolationLevel.RepeatableRead:
						retVal = SQL_ISOLATION.SQL_TXN_REPEATABLE_READ;
						break;
					case System.Data.IsolationLevel.Serializable:
						retVal = SQL_ISOLATION.SQL_TXN_SERIALIZABLE;
						break;
					case System.Data.IsolationLevel.Snapshot:
						break;
					case System.Data.IsolationLevel.Unspecified:
						break;
				}

				return retVal;
			}

			//******************************************************************************
			private void StartTransaction(SQL_ISOLATION pIsoLevel)
			{
				try
				{
					UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::StartTransaction()");
					
					Unirpc.UniRPCPacket		inRPCPkt	= m_RpcConnection.InPacket;
					Unirpc.UniRPCPacket		outRPCPkt	= m_RpcConnection.OutPacket;
						
					// Request layout: slot 0 holds the connection's LogNum, slot 1 the requested
					// isolation level, and slots 2 and 3 the fixed values 15 and 0.
					outRPCPkt.UniRPCPMessage.WriteInteger(0, m_UciConnection.LogNum);
					outRPCPkt.UniRPCPMessage.WriteInteger(1, (int)pIsoLevel);
					outRPCPkt.UniRPCPMessage.WriteInteger(2, 15);
					outRPCPkt.UniRPCPMessage.WriteInteger(3, 0);

					// The reply is then read from the InPacket fetched above.
					m_UciConnection.UniRPCConnection.Call();
						
					// Reply slot 0 holds a return code and slot 1 a server code; each nonzero
					// value is passed to the connection's error handler under the
					// SS_XACT_COMM_FAIL key.
					int	retCode = inRPCPkt.UniRPCPMessage.ReadInteger(0);
					int	servCode = inRPCPkt.UniRPCPMessage.ReadInteger(1);

					if(retCode != 0)
					{
						m_UciConnection.ProcessReturnError("SS_XACT_COMM_FAIL", retCode);
					}			
					if(servCode != 0)
					{
						m_UciConnection.ProcessServerError("SS_XACT_COMM_FAIL", servCode);
					}

					// ActiveIsolationLevel takes the level from reply slot 2, not the requested
					// one. These updates run only if nothing above threw, so a failed start leaves
					// TxNextLevel unchanged.
					m_UciConnection.ActiveIsolationLevel = (SQL_ISOLATION)inRPCPkt.UniRPCPMessage.ReadInteger(2);
					m_UciConnection.IsTxStarted = true;
					// Example: on a connection with TxNextLevel 0, a first transaction raises it
					// to 1 and a nested second one to 2. Commit and Rollback later match
					// statements whose ExecNestLevel equals this value.
					m_UciConnection.TxNextLevel += 1;

					UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::StartTransaction()");
				}
				catch(IBM.Data.U2.Unirpc.UniRPCConnectionException pExp)
				{
					// The inner exception's message is appended as text only; this UciException
					// does not keep pExp as its inner exception.
					string sUciErr = GenericErrorMessage + pExp.Message;
					if(pExp.InnerException != null)
					{
						sUciErr += " Inner Exception:" + pExp.InnerException.Message;
					}
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}
				catch(IBM.Data.U2.Unirpc.UniRPCPacketException pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message;
					if(pExp.InnerException != null)
					{
						sUciErr += " Inner Exception:" + pExp.InnerException.Message;
					}
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}
				catch(Exception pExp)
				{
					// Catches everything else, including any exception raised by
					// ProcessReturnError or ProcessServerError, and rewraps it with the
					// GenericErrorMessage prefix.
					string sUciErr = GenericErrorMessage + pExp.Message ;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}
			}
			//******************************************************************************
			~UciTransaction()
			{
				try
				{
					// The finalizer only writes trace lines and sends nothing to the server; an
					// ObjectDisposedException raised while tracing during finalization is ignored.
					UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::~UciTransaction()()");
					UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::~UciTransaction()()");
				}
				catch(ObjectDisposedException)
				{
				}
			}
			//******************************************************************************
			public SQL_ISOLATION IsolationLevel
			{ 
				get 
				{
					// Reports the connection's configured level, not a level passed to a
					// constructor and not the ActiveIsolationLevel the server returned.
					return m_UciConnection.ProcessIsolationLevel;
				} 
			}
			//******************************************************************************
			public	void Commit()
			{
				try
				{
					UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::Commit()");
						
					Unirpc.UniRPCPacket		inRPCPkt	= m_RpcConnection.InPacket;
					Unirpc.UniRPCPacket		outRPCPkt	= m_RpcConnection.OutPacket;
						
					// Commit request: slot 0 holds LogNum, slot 1 the fixed code 4 (Rollback sends
					// 14 there) and slot 2 zero.
					outRPCPkt.UniRPCPMessage.WriteInteger(0, m_UciConnection.LogNum);
					outRPCPkt.UniRPCPMessage.WriteInteger(1, 4);
					outRPCPkt.UniRPCPMessage.WriteInteger(2, 0);
					 
					m_UciConnection.UniRPCConnection.Call();
						
					int	retCode = inRPCPkt.UniRPCPMessage.ReadInteger(0);
					int	servCode = inRPCPkt.UniRPCPMessage.ReadInteger(1);

					if(retCode != 0)
					{
						m_UciConnection.ProcessReturnError("SS_XACT_COMM_FAIL", retCode);
					}			

					if(servCode != 0)
					{
						// Server-side failures are reported under SS_SERVER, while transport
						// return codes keep SS_XACT_COMM_FAIL.
						m_UciConnection.ProcessServerError("SS_SERVER", servCode);
					}

					// Reply slot 2 is read before the statement loop: ServerCancel overwrites the
					// shared inbound packet.
					m_UciConnection.ActiveIsolationLevel = (SQL_ISOLATION)inRPCPkt.UniRPCPMessage.ReadInteger(2);

					// Only statements whose ExecNestLevel equals the current TxNextLevel, the
					// innermost open level, are reset; statements at outer levels keep their
					// state. The comparison must run before the decrement below, or it would match
					// the outer level instead.
					foreach(UciStatement uciStmt in m_UciConnection.GetUciStatements())
					{
						if(uciStmt.ExecNestLevel == m_UciConnection.TxNextLevel)
						{
							//Reset the state
							if(uciStmt.CursorOpen == true)
							{
								// An open cursor is cancelled on the server before the statement's
								// state is reset.
								uciStmt.ServerCancel();
							}
							// STATE3 and STATE4 fall back to STATE1 when ExecType is true and to
							// STATE2 otherwise; any other state is left as it is.
							if((uciStmt.State == States.STATE4) || (uciStmt.State == States.STATE3))
							{
								if(uciStmt.ExecType == true)
								{
									uciStmt.State = States.STATE1;
								}
								else
								{
									uciStmt.State = States.STATE2;
								}	
							}
						}
					}

					// Example: with TxNextLevel 2, Commit resets the level-2 statements and leaves
					// the counter at 1, so IsTxStarted stays true; a second Commit brings it to 0
					// and clears the flag.
					m_UciConnection.TxNextLevel -= 1;

					if(m_UciConnection.TxNextLevel == 0)
					{
						m_UciConnection.IsTxStarted = false;
					}

					UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::Commit()");
				}
				catch(IBM.Data.U2.Unirpc.UniRPCConnectionException pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message;
					if(pExp.InnerException != null)
					{
						sUciErr += " Inner Exception:" + pExp.InnerException.Message;
					}
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}
				catch(IBM.Data.U2.Unirpc.UniRPCPacketException pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message;
					if(pExp.InnerException != null)
					{
						sUciErr += " Inner Exception:" + pExp.InnerException.Message;
					}
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					// Only this packet-error path passes pExp on as the inner exception.
					throw new UciException(sUciErr, pExp);
				}
				catch(Exception pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message ;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}

			}
			//******************************************************************************
			public	void Rollback()
			{
				// Same sequence as Commit but with code 14 in request slot 1. Statement resets and
				// level bookkeeping match Commit, so a rollback also closes just one nesting
				// level.
				try
				{
					UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::Rollback()");
						
					Unirpc.UniRPCPacket		inRPCPkt	= m_RpcConnection.InPacket;
					Unirpc.UniRPCPacket		outRPCPkt	= m_RpcConnection.OutPacket;
						
					outRPCPkt.UniRPCPMessage.WriteInteger(0, m_UciConnection.LogNum);
					outRPCPkt.UniRPCPMessage.WriteInteger(1, 14);
					outRPCPkt.UniRPCPMessage.WriteInteger(2, 0);
					 
					m_UciConnection.UniRPCConnection.Call();
						
					int	retCode = inRPCPkt.UniRPCPMessage.ReadInteger(0);
					int	servCode = inRPCPkt.UniRPCPMessage.ReadInteger(1);

					if(retCode != 0)
					{
						m_UciConnection.ProcessReturnError("SS_XACT_COMM_FAIL", retCode);
					}			

					if(servCode != 0)
					{
						m_UciConnection.ProcessServerError("SS_SERVER", servCode);
					}

					m_UciConnection.ActiveIsolationLevel = (SQL_ISOLATION)inRPCPkt.UniRPCPMessage.ReadInteger(2);

					foreach(UciStatement uciStmt in m_UciConnection.GetUciStatements())
					{
						if(uciStmt.ExecNestLevel == m_UciConnection.TxNextLevel)
						{
							//Reset the state
							if(uciStmt.CursorOpen == true)
							{
								uciStmt.ServerCancel();
							}
							if((uciStmt.State == States.STATE4) || (uciStmt.State == States.STATE3))
							{
								if(uciStmt.ExecType == true)
								{
									uciStmt.State = States.STATE1;
								}
								else
								{
									uciStmt.State = States.STATE2;
								}	
							}
						}
					}

					m_UciConnection.TxNextLevel -= 1;

					if(m_UciConnection.TxNextLevel == 0)
					{
						m_UciConnection.IsTxStarted = false;
					}

					UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UciTransaction::Rollback()");
				}
				catch(IBM.Data.U2.Unirpc.UniRPCConnectionException pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message;
					if(pExp.InnerException != null)
					{
						sUciErr += " Inner Exception:" + pExp.InnerException.Message;
					}
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}
				catch(IBM.Data.U2.Unirpc.UniRPCPacketException pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message;
					if(pExp.InnerException != null)
					{
						sUciErr += " Inner Exception:" + pExp.InnerException.Message;
					}
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr, pExp);
				}
				catch(Exception pExp)
				{
					string sUciErr = GenericErrorMessage + pExp.Message ;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), sUciErr);
					throw new UciException(sUciErr);
				}

			}
		}
    }
}
