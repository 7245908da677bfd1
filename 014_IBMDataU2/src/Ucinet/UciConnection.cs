/*
 * Holds one client session with a Universe or Unidata server over a single UniRPC connection, and
 * caches the session's settings, delimiter bytes and metadata. The constructor calls Init, which
 * creates the helper objects and loads default data source settings. Connect then opens the
 * socket, logs in, pushes session options, reads the server's mark bytes, and fills the schema and
 * primary-key caches by running SQL through UciStatement objects bound to this connection. Every
 * RPC exchange here reuses the connection's one OutPacket/InPacket pair: it writes numbered
 * arguments, calls Call(), then reads numbered results. Failures reach ProcessReturnError or
 * ProcessServerError, which throw UciException; the NoThrow variants only write a trace.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Text;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Collections;
using System.Collections.Specialized;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

using IBM.Data.U2.Unirpc;



namespace IBM.Data.U2.Ucinet
{
	/// <summary>
	/// UciConnection 
	/// </summary>
	public sealed class UciConnection : UniRoot
	{
		/// <summary>
		/// Session number that U2Login reads from the login reply; DisconnectServer and GetErrorMsg
		/// send it back.
		/// </summary>
		private int			    m_LogNum		 = 0;
		private string			m_UserName       = null;
		private string			m_Password       = null;
		private string			m_HostName       = null;
		private string			m_AccountName    = null;
		/// <summary>
		/// DisconnectServer needs m_State at STATE_CONNECTION_OPENED and m_IsConnected true.
		/// Connect sets both, and a successful disconnect or a failed login resets both.
		/// </summary>
		private States			m_State;
		private bool 			m_IsConnected    = false;
		/// <summary>
		/// Holds the last value computed by the IPAddress property.
		/// </summary>
		private int	     		m_IPAddress		 = 0;
		private byte	        m_EuroCode       = 0;
		private bool			m_NLSon			 = false;
		private bool			m_NLSLCmode      = false;
		private bool 			m_EmptyNull      = false;
		private bool 			m_IsNF1          = false;
		private bool 			m_EuroEnabled    = false;
		/// <summary>
		/// Starts as "WIN:" plus the default encoding's Windows code page; a code page of 1252
		/// gives "WIN:1252". SetAllServerOptions sends it to a Universe server as the NLS map.
		/// </summary>
		private string          m_NLSMap         = "WIN:" + System.Text.Encoding.Default.WindowsCodePage;
		/// <summary>
		/// Exposed as U2CodePage. SetSourceCodePage overwrites it with the code page of
		/// m_UciEncoding during Connect.
		/// </summary>
		private int             m_NLSMapInt      = System.Text.Encoding.Default.CodePage;
		/// <summary>
		/// Schema (account) names. CreateSchemaCollection fills this only while it is empty;
		/// IsU2File and the Unidata key query read it.
		/// </summary>
		private StringCollection m_SchemaCollection   = new StringCollection();
		/// <summary>
		/// Primary-key cache for this connection. CreatePrimaryKeyCollection fills it once, the
		/// first time its column set is empty.
		/// </summary>
		private DataTable       m_PrimaryKeyDataTable   = new DataTable();

		/// <summary>
		/// Static, so every connection in the process shares one table. ExecuteHSFILEINFO replaces
		/// it while holding m_HSFILEINFOLock.
		/// </summary>
		private static DataTable m_HSFILEINFODataTable  = null;
		private static readonly object m_HSFILEINFOLock = new object();
		
		/// <summary>
		/// Version numbers taken from the login reply, except m_ClientMWVersion, which U2Login sets
		/// to a fixed value.
		/// </summary>
		private int				m_ServerMWVersion		= 0;
		private int				m_ServerUVVersion		= 0;
		private int				m_ClientMWVersion        = 0;
		/// <summary>
		/// Ten-character buffer that ServerVersion reuses. Its contents stay in place between
		/// reads.
		/// </summary>
		private char[]			m_ServerVersion          = new char[10];
		private bool			m_IsU2File               = true;

		/// <summary>
		/// Data source settings. ApplyDefaultConfiguration fills them from the default
		/// configuration for the database type.
		/// </summary>
		private UciDSConfig		mUciDSConfig             = null;

		// Use Current Culture for Client Pass the Current Culture to Server on Connect Call.
		private string m_NLSLocale  = "WIN:" + System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
		/// <summary>
		/// Each locale field is "WIN:" plus the LCID of the constructing thread's culture, so LCID
		/// 1033 gives "WIN:1033". SetAllServerOptions sends these only when NLSLCmode is on.
		/// </summary>
		private string m_NLSLCtime  = "WIN:" + System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
		private string m_NLSLCnumeric = "WIN:" + System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
		private string m_NLSLCmonetary = "WIN:" + System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
		private string m_NLSLCtype = "WIN:" + System.Threading.Thread.CurrentThread.CurrentCulture.LCID;
		private string m_NLSLCcollate = "WIN:" + System.Threading.Thread.CurrentThread.CurrentCulture.LCID;

		/// <summary>
		/// The one RPC connection. Every method here shares its InPacket and OutPacket, so RPC
		/// calls on one instance must run one at a time.
		/// </summary>
		private IBM.Data.U2.Unirpc.UniRPCConnection m_RpcConnection = null;
		private UciConfiguration	m_UciConfiguration          = null;
		private UciStatementCollection	m_UciStatements         = null;
		private UciErrorCollection		m_UciErrorCollection    = null;

		private int						m_TxNextLevel                 = 0;
		private SQL_ISOLATION			m_ProcessIsolationLevel		  = SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED;
		private SQL_ISOLATION			m_ActiveIsolationLevel		  = SQL_ISOLATION.SQL_TXN_READ_UNCOMMITTED;
		/// <summary>
		/// Decides the branch in most methods here. The constructor sets it, and Universe is the
		/// default.
		/// </summary>
		private U2DatabaseType          m_DatabaseType               = U2DatabaseType.Universe;
		private UciTransaction			m_UciTransaction              = null;    
		private string					m_DeviceName				= "unknown_host";

		/// <summary>
		/// Default delimiter bytes. GetServerMarks replaces each with the byte the server reports
		/// and falls back to these same values when the server sends nothing.
		/// </summary>
		private byte m_ItemMark      = Convert.ToByte(0xff);
		private byte m_FieldMark     = Convert.ToByte(0xfe);
		private byte m_ValueMark     = Convert.ToByte(0xfd);
		private byte m_SubValueMark  = Convert.ToByte(0xfc);
		private byte m_TextMark      = Convert.ToByte(0xfb);
		private byte m_SqlNul        = Convert.ToByte(0x80);
		/// <summary>
		/// AutoCommit starts true. Its setter also pushes the new value to the server.
		/// </summary>
		private bool m_AutoCommit    = true;
		private bool m_OdbcPrecision = true;

		/// <summary>
		/// IsTxStarted and ExecInProgress are set from outside through their properties.
		/// DisconnectServer refuses to run while either is true.
		/// </summary>
		private bool m_IsTxStarted     = false;
		private bool m_ExecInProgress  = false;


		private bool m_Disposed     = false;
		/// <summary>
		/// Static error collection. The first Init in the process creates it with that instance's
		/// database type, and later instances reuse it.
		/// </summary>
		private static UciODBCErrorCollection m_UciODBCErrorCollection = null;		
		/// <summary>
		/// Encoding for strings placed in RPC packets and for decoding server text.
		/// SetAllServerOptions switches it to UTF-8 when the server rejects the NLS map.
		/// </summary>
		private Encoding m_UciEncoding    = System.Text.Encoding.Default;

		/// <summary>
		/// Sent unchanged as the connect-type argument of the login packet.
		/// </summary>
		private int m_UciClt = 16;


		/// <summary>
		/// Everything is set up through Init. A malformed default configuration value can make
		/// Init, and so this constructor, throw.
		/// </summary>
		public UciConnection(U2DatabaseType databaseType)
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciConnection()");
			Init(databaseType);
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciConnection()");
		}

		/// <summary>
		/// Runs Dispose(false) and ignores an ObjectDisposedException raised during tracing or
		/// disposal.
		/// </summary>
		~UciConnection()
		{
			try
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "~UciConnection()");
				Dispose(false);
				UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "~UciConnection()");
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Marks the object disposed and suppresses the finalizer. The server session is ended by
		/// DisconnectServer, not here.
		/// </summary>
		public void Dispose()
		{
			try
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciConnection::Dispose()");
				Dispose(true);
				GC.SuppressFinalize(this);
				UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "UciConnection::Dispose()");
			}
			catch (ObjectDisposedException)
			{
			}
		}

		/// <summary>
		/// Sets the flag that IsDisposed reports, whichever way it is called.
		/// </summary>
		private void Dispose(bool disposing)
		{
			m_Disposed = true;
		}


        # region ADO.NET Server Type U2 Properties  

		/// <summary>
		/// CreateSchemaCollection queries the server only when this collection is empty. Assigning
		/// a non-empty collection before Connect therefore makes Connect keep the supplied names.
		/// </summary>
		internal StringCollection SchemaCollection
		{
			get{ return m_SchemaCollection;}
			set{ m_SchemaCollection = value; }
		}

		public UciTransaction UciTransaction
		{
			get{ return m_UciTransaction;}
		}


		// The certificate the caller gives for the session (IfxConnection's U2 wrapper passes it through).
		public System.Security.Cryptography.X509Certificates.X509Certificate ClientCertificate { get; set; }

		public U2DatabaseType DatabaseType
		{
			get{ return m_DatabaseType;}
			set{ m_DatabaseType = value; }
		}


		/// <summary>
		/// The mark properties hold single raw bytes in the server's character set. The *AsString
		/// properties turn them into text.
		/// </summary>
		internal byte ItemMark
		{
			get{ return m_ItemMark; }
			set{ m_ItemMark = value;  }
		}
		
		internal byte FieldMark
		{
			get{ return m_FieldMark; }
			set{ m_FieldMark = value; }
		}

		internal byte ValueMark
		{
			get{ return m_ValueMark; }
			set{ m_ValueMark = value; } 
		}

		internal byte SubValueMark
		{
			get{ return m_SubValueMark; }
			set{ m_SubValueMark = value; }
		}

		internal byte TextMark
		{
			get{ return m_TextMark; }
			set{ m_TextMark = value; }
		}

		/// <summary>
		/// Treats the single mark byte as text in the process default encoding, converts it to
		/// UTF-16, and decodes it. In a single-byte code page this gives a one-character string.
		/// The other *AsString properties below follow the same steps for their own byte.
		/// </summary>
		public string TextMarkAsString
		{
			get
			{
				Encoding current = System.Text.Encoding.Default;
				Encoding unicode = Encoding.Unicode;
				byte[] sourceArray = new byte[]{m_TextMark};
				byte[] unicodeArray = Encoding.Convert(current, unicode, sourceArray);
				string text = Encoding.Unicode.GetString(unicodeArray);
				return text;
			}
		}

		public string SubValueMarkAsString
		{
			get
			{
				Encoding current = System.Text.Encoding.Default;
				Encoding unicode = Encoding.Unicode;
				byte[] sourceArray = new byte[]{m_SubValueMark};
				byte[] unicodeArray = Encoding.Convert(current, unicode, sourceArray);
				string text = Encoding.Unicode.GetString(unicodeArray);
				return text;
			}
		}

		public string ValueMarkAsString
		{
			get
			{
				Encoding current = System.Text.Encoding.Default;
				Encoding unicode = Encoding.Unicode;
				byte[] sourceArray = new byte[]{m_ValueMark};
				byte[] unicodeArray = Encoding.Convert(current, unicode, sourceArray);
				string text = Encoding.Unicode.GetString(unicodeArray);
				return text;
			}
		}

		public string FieldMarkAsString
		{
			get
			{
				Encoding current = System.Text.Encoding.Default;
				Encoding unicode = Encoding.Unicode;
				byte[] sourceArray = new byte[]{m_FieldMark};
				byte[] unicodeArray = Encoding.Convert(current, unicode, sourceArray);
				string text = Encoding.Unicode.GetString(unicodeArray);
				return text;
			}
		}

		public string ItemMarkAsString
		{
			get
			{
				Encoding current = System.Text.Encoding.Default;
				Encoding unicode = Encoding.Unicode;
				byte[] sourceArray = new byte[]{m_ItemMark};
				byte[] unicodeArray = Encoding.Convert(current, unicode, sourceArray);
				string text = Encoding.Unicode.GetString(unicodeArray);
				return text;
			}
		}

		/// <summary>
		/// Uses the process default encoding, unlike SqlNulStr. The two can differ once
		/// m_UciEncoding has been changed to UTF-8.
		/// </summary>
		public string SqlNulAsString
		{
			get
			{
				Encoding current = System.Text.Encoding.Default;
				Encoding unicode = Encoding.Unicode;
				byte[] sourceArray = new byte[]{m_SqlNul};
				byte[] unicodeArray = Encoding.Convert(current, unicode, sourceArray);
				string text = Encoding.Unicode.GetString(unicodeArray);
				return text;
			}
		}

		internal bool OdbcPrecision
		{
			get{return m_OdbcPrecision;}
			set{m_OdbcPrecision = value;}
		}

		/// <summary>
		/// This class only stores and exposes this value.
		/// </summary>
		internal int TxNextLevel
		{
			get
			{
				return m_TxNextLevel;
			}

			set
			{
				m_TxNextLevel = value;
			}
		}

		internal bool IsDisposed
		{
			get
			{
				return m_Disposed;
			}
		}

		internal bool ExecInProgress
		{
			get
			{
				return m_ExecInProgress;
			}
			set
			{
				m_ExecInProgress = value;
			}
		}

		/// <summary>
		/// This class only stores and exposes the isolation level; it does not send it to the
		/// server.
		/// </summary>
		public SQL_ISOLATION ProcessIsolationLevel
		{
			get
			{
				return m_ProcessIsolationLevel;
			}
			set
			{
				m_ProcessIsolationLevel = value;
			}
		}

		internal bool IsTxStarted
		{
			get
			{
				return m_IsTxStarted;
			}
			set
			{
				m_IsTxStarted = value;
			}
		}

		/// <summary>
		/// The getter reports the last value assigned locally, not a value read back from the
		/// server.
		/// </summary>
		public bool AutoCommit
		{
			get
			{
				return m_AutoCommit;
			}
			set
			{
				// SetServerConnectOption returns false without sending when not connected, and the
				// result is not checked. The local flag is stored either way.
				SetServerConnectOption((int)ConnectionOptions.OptionWrapInfoAuto, Convert.ToInt32(value), string.Empty);
				m_AutoCommit = value;
			}
		}

		public UciDSConfig UciDSConfig
		{
			get
			{
				return mUciDSConfig;
			}

			set
			{
				mUciDSConfig = value;
			}
		}

		internal int LogNum
		{
			get
			{
				return m_LogNum;
			}

			set
			{
				m_LogNum = value;
			}
		}

		internal string NLSLCtime
		{
			get
			{
				return m_NLSLCtime;
			}
		}

		internal string NLSLCnumeric
		{
			get
			{
				return m_NLSLCnumeric;
			}
		}

		internal string NLSLCmonetary
		{
			get
			{
				return m_NLSLCmonetary;
			}
		}

		internal string NLSLCtype
		{
			get
			{
				return m_NLSLCtype;
			}

			set
			{
				m_NLSLCtype = value;
			}
		}

		internal string NLSLCcollate
		{
			get
			{
				return m_NLSLCcollate;
			}

			set
			{
				m_NLSLCcollate = value;
			}
		}

		internal string NLSMap
		{
			get
			{
				return m_NLSMap;
			}
		}

		public bool IsConnected
		{
			get
			{
				return m_IsConnected;
			}

			set
			{
				m_IsConnected = value;
			}
		}

		internal bool EmptyNull
		{
			get
			{
				return m_EmptyNull;
			}

			set
			{
				m_EmptyNull = value;
			}
		}

		/// <summary>
		/// Formats the four- or five-digit number that U2Login derives from the server's packed
		/// version as "NN.0N.00NN".
		/// </summary>
		public string ServerVersion
		{
			get 
			{
				// m_ServerUVVersion comes from four nibbles in U2Login, so it ranges from 0 to
				// 16665.
				string lversion = Convert.ToString(m_ServerUVVersion);
				// Five digits, for example 11234, give "11.02.0034": the first two digits, then
				// the third, then the last two.
				if(lversion.Length > 4)
				{
					m_ServerVersion[0] = lversion[0];
					m_ServerVersion[1] = lversion[1];
					m_ServerVersion[2] = '.';
					m_ServerVersion[3] = '0';
					m_ServerVersion[4] = lversion[2];
					m_ServerVersion[5] = '.';
					m_ServerVersion[6] = '0';
					m_ServerVersion[7] = '0';
					m_ServerVersion[8] = lversion[3];
					m_ServerVersion[9] = lversion[4];
				}
				else if(lversion.Length > 3)
				{
					// Four digits, for example 1234, give "01.02.0034", with a leading zero added.
					m_ServerVersion[0] = '0';
					m_ServerVersion[1] = lversion[0];
					m_ServerVersion[2] = '.';
					m_ServerVersion[3] = '0';
					m_ServerVersion[4] = lversion[1];
					m_ServerVersion[5] = '.';
					m_ServerVersion[6] = '0';
					m_ServerVersion[7] = '0';
					m_ServerVersion[8] = lversion[2];
					m_ServerVersion[9] = lversion[3];
				}
				// With three or fewer digits neither branch runs. The buffer then returns what it
				// already held: ten NUL characters if nothing was formatted before, otherwise the
				// last formatted version.
				return new string(m_ServerVersion);
			}
		}

		internal int ClientMWVersion
		{
			get{return m_ClientMWVersion;}
			set{m_ClientMWVersion = value;}
		}

		internal int ServerMWVersion
		{
			get{return m_ServerMWVersion;}
			set{m_ServerMWVersion = value;}
		}

		internal bool IsNF1
		{
			get{return m_IsNF1;}
			set{m_IsNF1 = value;}
		}

		internal bool IsNLSOn
		{
			get{return m_NLSon;}
			set{m_NLSon = value;}
		}

		internal bool IsNLSLCMode
		{
			get{return m_NLSLCmode;}
			set{m_NLSLCmode = value;}
		}

		internal bool IsEuroEnabled
		{
			get{return m_EuroEnabled;}
			set{m_EuroEnabled = value;}
		}

		internal byte EuroCode
		{
			get{return m_EuroCode;}
			set{m_EuroCode = value;}
		}

		internal byte SqlNul
		{
			get{return m_SqlNul;}
			set{m_SqlNul = value;}
		}

		/// <summary>
		/// Decodes the SQL null byte with the connection encoding m_UciEncoding rather than the
		/// process default.
		/// </summary>
		public string SqlNulStr
		{
			get
			{
				byte[] sourceArray = new byte[]{m_SqlNul};
				byte[] unicodeArray = sourceArray;
				string text = m_UciEncoding.GetString(unicodeArray);				
				return text;
			}
		}

		internal UciErrorCollection GetUciErrorCollection()
		{
			return m_UciErrorCollection;
		}

		/// <summary>
		/// Reads and writes the timeout on the RPC connection directly, so it needs the
		/// m_RpcConnection that Init creates.
		/// </summary>
		public int ConnectionTimeout
		{
			get{return m_RpcConnection.TimeoutSeconds;}
			set{m_RpcConnection.TimeoutSeconds = value;}
		}


		internal UciStatementCollection GetUciStatements()
		{
			return m_UciStatements;
		}

		/// <summary>
		/// Gives UciStatement and related classes the same RPC connection, and so the same shared
		/// packets.
		/// </summary>
		internal UniRPCConnection UniRPCConnection
		{
			get
			{
				return m_RpcConnection;
			}
		}

		// Get the Device Name.
		internal string DeviceName
		{
			// Each read looks up the local host name again and caches it. On any failure it
			// returns the cached name, which is "unknown_host" until one lookup has succeeded.
			get
			{
				try
				{
					m_DeviceName = Dns.GetHostName();
					return m_DeviceName;
				}
				catch (SocketException se)
				{
					string message = GenericErrorMessage + se.Message;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

					return m_DeviceName;
				}
				catch (Exception e)
				{
					string message = GenericErrorMessage + e.Message;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

					return m_DeviceName;
				}
			}
		}

		internal int IPAddress
		{
			// Computes a value for the login packet from the first address returned for the local
			// host name.
			get
			{
				// Get the Device Name.
				string dn;
				// Get the IP Addresses for the Device.
				System.Net.IPAddress[] ips;
				string msg;
				try
				{
					dn = Dns.GetHostName();
					ips = Dns.GetHostAddresses(dn);
					// The value sent is the hash code of the first address. An empty address array
					// throws IndexOutOfRangeException, and the general catch turns it into a
					// UciException.
					m_IPAddress = ips[0].GetHashCode();
					return m_IPAddress;
				}
				catch (SocketException se)
				{
					msg = GenericErrorMessage + se.Message;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), msg);

					// Unlike DeviceName, a lookup failure here is raised as UciException.
					// U2Login's catch then closes the connection.
					throw new UciException(msg, se);
				}
				catch (Exception e)
				{
					msg = GenericErrorMessage;
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), msg);

					throw new UciException(msg, e);
				}
			}
		}

		internal Encoding UciEncoding
		{
		    get
		    {
			    return m_UciEncoding;
		    }
		}

		internal bool NLSLCmode
		{
			get
			{
				return m_NLSLCmode; 
			}
		}

		/// <summary>
		/// Any database type other than Universe or Unidata reports "Unknown". U2Login puts this
		/// text in the connection-pooling error message.
		/// </summary>
		public string ServerType
		{
			get
			{
				string serverType = string.Empty;
				if (DatabaseType == U2DatabaseType.Universe)
				{
					serverType = "Universe";
				}
				else if (DatabaseType == U2DatabaseType.Unidata)
				{
					serverType = "Unidata";
				}
				else
				{
					serverType = "Unknown";
				}
				return serverType;
			}
		}

        # endregion ADO.NET Server Type U2 Properties


		#region ADO.NET Provider Interface

		internal string UserName
		{
			get
			{
				return m_UserName;
			}
			set
			{
				m_UserName = value;
			}
		}

		internal string Password
		{
			get
			{
				return m_Password;
			}
			set
			{
				m_Password = value;
			}
		}

		internal string HostName
		{
			get
			{
				return m_HostName;
			}
			set
			{
				m_HostName = value;
			}
		}

		public string AccountName
		{
			get
			{
				return m_AccountName;
			}
			set
			{
				m_AccountName = value;
			}
		}


		/// <summary>
		/// Statements are created bound to this connection and use its RPC packets.
		/// </summary>
		public UciStatement CreateUciStatement()
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "CreateUciStatement()");
			UciStatement statement  = new UciStatement(this);
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "CreateUciStatement()");
			return statement;
		}	

		/// <summary>
		/// The steps must run in this order. Login needs the open socket, option and mark calls
		/// need IsConnected, and the metadata queries need the session options in place.
		/// </summary>
		internal void Connect()
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "Connect()");

			// ProcessReturnError always throws, so connecting a session that is already live fails
			// before anything is sent.
			if (m_IsConnected)
			{
				ProcessReturnError("SS_ALREADY_CONNECTED", 0);
			}
			CreateSocketConnection();
			U2Login();
			// State and IsConnected are set before the option calls because SetServerConnectOption
			// and GetServerInfo return false without sending while IsConnected is false.
			m_State = States.STATE_CONNECTION_OPENED;
			IsConnected = true;
			// Runs before SetAllServerOptions so U2CodePage matches the encoding in use when the
			// options are sent.
			SetSourceCodePage();
			SetAllServerOptions();
			// Schemas are loaded before keys because IsU2File, which picks the Universe key-query
			// arguments, depends on the schema collection.
			CreateSchemaCollection();
			CreatePrimaryKeyCollection();
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "Connect()");
		}

		
		/// <summary>
		/// Only the last step runs in practice: U2CodePage is set from m_UciEncoding's Windows code
		/// page.
		/// </summary>
		private void SetSourceCodePage()
		{			
			try
			{
			}
			catch (Exception)
			{				
				m_UciEncoding = System.Text.Encoding.Default;
			}
			m_NLSMapInt = m_UciEncoding.WindowsCodePage;
		}

		/// <summary>
		/// Doubles each single quote so the value stays inside a quoted SQL literal; "it's" becomes
		/// "it''s". Null stays null, and string.Format then inserts it as empty text.
		/// </summary>
		private static string EscapeSqlLiteral(string value)
		{
			if (value == null)
				return null;
			return value.Replace("'", "''");
		}
				    
		/// <summary>
		/// Builds a new table on each call for one table name instead of using the connection
		/// cache. Errors are traced and not thrown, so the caller gets whatever rows were read
		/// before the failure. A database type that is neither Universe nor Unidata yields an empty
		/// table with no columns.
		/// </summary>
		public DataTable GetPrimaryKeyDataTable(string pTableName)
		{
			UciStatement stmt = null;
			DataTable pkeyInfoTable = new DataTable();
			
			try
			{
				if (pkeyInfoTable.Columns.Count == 0)
                {
					if(m_DatabaseType == U2DatabaseType.Universe)
					{
						//	add the columns to the DataTable needed for GetSchema
						pkeyInfoTable.Columns.Add( 
							new DataColumn("TABLE_CATALOG",typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("TABLE_SCHEMA", typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("TABLE_NAME",typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("COLUMN_NAME",typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("KEY_SEQ",typeof(short) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("PK_NAME",typeof(string) ) );

						stmt  = new UciStatement(this);
						//		execute a native stored procedure to get the primary keys
						string cmd = string.Empty;
						// When IsU2File is true the schema argument is "."; otherwise the account
						// name is passed as the schema.
						if(IsU2File)
							cmd = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)",".",EscapeSqlLiteral(pTableName));
						else
							cmd = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)",EscapeSqlLiteral(m_AccountName),EscapeSqlLiteral(pTableName));
						stmt.ExecuteDirect(cmd);
						UciResult	result = stmt.CreateResultSet();
						// Copies the result fields into the columns by position. A result with
						// more than six fields makes row[count] throw, and the catch ends the read
						// there.
						for (int rowNumber = 0; result.Fetch(); rowNumber++)
						{
							int fieldCount = result.FieldCount;
							DataRow row = pkeyInfoTable.NewRow();
							for (int count = 0; count < fieldCount; count++)
							{
								row[count] = result.GetUciData(rowNumber, count);
							}
							pkeyInfoTable.Rows.Add(row);
						}
						stmt.Close();
						pkeyInfoTable.AcceptChanges();
					}
					else if(m_DatabaseType == U2DatabaseType.Unidata)
					{
						//	add the columns to the DataTable needed for GetSchema
						pkeyInfoTable.Columns.Add( 
							new DataColumn("TABLE_CATALOG",typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("TABLE_SCHEMA", typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("TABLE_NAME",typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("COLUMN_NAME",typeof(string) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("KEY_SEQ",typeof(short) ) );
						pkeyInfoTable.Columns.Add( 
							new DataColumn("PK_NAME",typeof(string) ) );

						stmt  = new UciStatement(this);
						string cmd = string.Empty;
						// "WHERE 1 = 1" lets each optional filter start with AND. With only a
						// table name given, the query becomes "... WHERE 1 = 1 AND TABLE_NAME LIKE
						// 'X' ORDER BY ...".
						cmd = "SELECT * FROM SQLSpecialColumns  WHERE 1 = 1 ";
						// Only the first schema name is used as the owner filter. An empty
						// collection makes the indexer throw, and the catch returns the empty
						// table.
						if(m_SchemaCollection[0] != null)
							cmd = cmd + " AND TABLE_OWNER LIKE '" + EscapeSqlLiteral(m_SchemaCollection[0]) + "' ";
						if(pTableName != null)
							cmd = cmd + " AND TABLE_NAME LIKE '" + EscapeSqlLiteral(pTableName) + "' ";
						cmd += " ORDER BY TABLE_NAME, KEY_SEQ;";  

						stmt.ExecuteDirect(cmd);
						UciResult	result = stmt.CreateResultSet();
						int fieldCount = result.FieldCount;
						for (int rowNumber = 0; result.Fetch(); rowNumber++)
						{
							DataRow row = pkeyInfoTable.NewRow();
							// SQLSpecialColumns fields are picked by position: 2 schema, 3 table,
							// 4 column, 18 key sequence, 19 key name. The catalog is always empty.
							row["TABLE_CATALOG"] = string.Empty;
							row["TABLE_SCHEMA"] = result.GetUciData(rowNumber, 2);
							row["TABLE_NAME"] = result.GetUciData(rowNumber, 3);
							row["COLUMN_NAME"] = result.GetUciData(rowNumber, 4);
							row["KEY_SEQ"] = result.GetUciData(rowNumber, 18);
							row["PK_NAME"] = result.GetUciData(rowNumber, 19);
							pkeyInfoTable.Rows.Add(row);
						}
						stmt.Close();
						pkeyInfoTable.AcceptChanges();

					}
                }
            }
            catch (Exception e)
            {
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);
            }
			finally
			{
				if(stmt != null)
					stmt.Close();
				pkeyInfoTable.AcceptChanges();
			}
			return pkeyInfoTable;
		}

		/// <summary>
		/// Fills the connection-wide key cache during Connect. Because of the column-count check it
		/// does its work at most once per instance. Errors are only traced, so the cache can end up
		/// partly filled or empty.
		/// </summary>
		private void CreatePrimaryKeyCollection()
		{
			UciStatement stmt = null;

			try
			{
				if (m_PrimaryKeyDataTable.Columns.Count == 0)
                {
					if(m_DatabaseType == U2DatabaseType.Universe)
					{
						//	add the columns to the DataTable needed for GetSchema
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("TABLE_CATALOG",typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("TABLE_SCHEMA", typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("TABLE_NAME",typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("COLUMN_NAME",typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("KEY_SEQ",typeof(short) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("PK_NAME",typeof(string) ) );

						stmt  = new UciStatement(this);
						//		execute a native stored procedure to get the primary keys
						string cmd = string.Empty;
						// For the Universe query, IsU2File decides between a fixed file pair and
						// the current account with an empty table argument.
						if(IsU2File)
							cmd = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", "HS.SERVICE", "GENSOURCE");
						else
							cmd = string.Format("call *HS.OLEDBINFO('KEYS', '{0}', '{1}', '', '', '1', '', 0, 1)", EscapeSqlLiteral(m_AccountName), string.Empty);
						stmt.ExecuteDirect(cmd);
						UciResult	result = stmt.CreateResultSet();
						for (int rowNumber = 0; result.Fetch(); rowNumber++)
						{
							int fieldCount = result.FieldCount;
							DataRow row = m_PrimaryKeyDataTable.NewRow();
							for (int count = 0; count < fieldCount; count++)
							{
								row[count] = result.GetUciData(rowNumber, count);

							}
							m_PrimaryKeyDataTable.Rows.Add(row);
						}
						stmt.Close();
						m_PrimaryKeyDataTable.AcceptChanges();
					}
					else if(m_DatabaseType == U2DatabaseType.Unidata)
					{
						//	add the columns to the DataTable needed for GetSchema
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("TABLE_CATALOG",typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("TABLE_SCHEMA", typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("TABLE_NAME",typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("COLUMN_NAME",typeof(string) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("KEY_SEQ",typeof(short) ) );
						m_PrimaryKeyDataTable.Columns.Add( 
							new DataColumn("PK_NAME",typeof(string) ) );

						stmt  = new UciStatement(this);
						string cmd = string.Empty;
						// On Unidata the cache takes every row of SQLSpecialColumns, with no owner
						// or table filter, mapped by the same positions as GetPrimaryKeyDataTable.
						cmd = string.Format("SELECT * FROM SQLSpecialColumns");  

						stmt.ExecuteDirect(cmd);
						UciResult	result = stmt.CreateResultSet();
						int fieldCount = result.FieldCount;
						for (int rowNumber = 0; result.Fetch(); rowNumber++)
						{
							DataRow row = m_PrimaryKeyDataTable.NewRow();
							row["TABLE_CATALOG"] = string.Empty;
							row["TABLE_SCHEMA"] = result.GetUciData(rowNumber, 2);
							row["TABLE_NAME"] = result.GetUciData(rowNumber, 3);
							row["COLUMN_NAME"] = result.GetUciData(rowNumber, 4);
							row["KEY_SEQ"] = result.GetUciData(rowNumber, 18);
							row["PK_NAME"] = result.GetUciData(rowNumber, 19);
							m_PrimaryKeyDataTable.Rows.Add(row);
						}
						stmt.Close();
						m_PrimaryKeyDataTable.AcceptChanges();
					}
                }
            }
            catch (Exception e)
            {
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);
            }
			finally
			{
				if(stmt != null)
					stmt.Close();
				m_PrimaryKeyDataTable.AcceptChanges();
			}							
		}

		/// <summary>
		/// Reads schema names once: Universe through HS.OLEDBINFO ACCTS, Unidata as the distinct
		/// owners in SQLTables. A collection that already has names is left alone, and any error is
		/// traced only.
		/// </summary>
		private void CreateSchemaCollection()
		{
			UciStatement stmt = null;
			try
			{
				if(m_DatabaseType == U2DatabaseType.Universe && m_SchemaCollection.Count == 0)
				{
					stmt  = new UciStatement(this);
					string cmd = string.Format("call *HS.OLEDBINFO('ACCTS', '', '', '', '', '1', '', 0, 1)");
					stmt.ExecuteDirect(cmd);
					UciResult	result = stmt.CreateResultSet();
					for (int rowNumber = 0; result.Fetch(); rowNumber++)
					{
						// The first result field is cast to string. A value of any other type
						// throws InvalidCastException, and the catch stops the read at that row.
						string schemaName = (string) result.GetUciData(rowNumber, 0);
						m_SchemaCollection.Add(schemaName);
					}
					stmt.Close();
				}
				else if(m_DatabaseType == U2DatabaseType.Unidata && m_SchemaCollection.Count == 0)
				{
					stmt  = new UciStatement(this);
					string cmd = "SELECT DISTINCT TABLE_OWNER FROM SQLTables;";
					stmt.ExecuteDirect(cmd);
					UciResult	result = stmt.CreateResultSet();
					for (int rowNumber = 0; result.Fetch(); rowNumber++)
					{
						string schemaName = (string) result.GetUciData(rowNumber, 0);
						m_SchemaCollection.Add(schemaName);
					}
					stmt.Close();
				}
			}
			catch (Exception e)
			{
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);
			}
			finally
			{
				if(stmt != null)
					stmt.Close();
			}
		}		

		/// <summary>
		/// Closes every open statement of this connection before disconnect. Errors are traced and
		/// never thrown.
		/// </summary>
		public void CloseAllStatements()
		{
			try
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "CloseAllStatements()");
				int totalStatements = m_UciStatements.Count;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), "Total Statements:" + totalStatements);

				// Verbose trace only; this first pass does not close anything.
				foreach (UciStatement stmt in m_UciStatements)
				{
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "Cursor #:" + stmt.CursorRefNum + "Stmt :" + stmt.InSql + "Cursor Open:" + stmt.CursorOpen);
				}
				// Closes from the tail of the statement list, once for each statement counted at
				// the start, then clears the list.
				for (int count = 0; count < totalStatements; count++)
				{
					LinkedListNode<UciStatement> node = m_UciStatements.Last;
					node.Value.Close();
					UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), "Closed Statement:"+node.Value.ToString());
				}
				m_UciStatements.Clear();
				UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "CloseAllStatements()");
			}
			catch (Exception e)
			{
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);
			}
		}
        /// <summary>
        /// Ends the server session. ProcessReturnError always throws, so each check below runs only
        /// if the one before it passed.
        /// </summary>
        public void DisconnectServer()
        {
			string message = string.Empty;
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "DisconnectServer()");


			// All three markers must agree that the session is open: the tracked state, the
			// IsConnected flag, and the RPC socket.
			if ((m_State != States.STATE_CONNECTION_OPENED) || !m_IsConnected || !m_RpcConnection.Connected)
			{
					ProcessReturnError("SS_NOT_CONNECTED", 0);
			}
			// Disallow disconnect if transaction is active.
			if (m_IsTxStarted )
			{
				ProcessReturnError("SS_INVALID_XACT_STATE", 0);
			}
			// Refuses to disconnect while a statement execution is flagged as running.
			if (m_ExecInProgress  )
			{
				ProcessReturnError("SS_FUNC_SEQ_ERR", 0);
			}

			if(!m_RpcConnection.Connected)
			{						
				return;
			}
     
			// Statements are closed first, while the RPC connection can still carry their close
			// calls.
			CloseAllStatements();
			try
			{
			
			UniRPCPacket li_ServerPacket = m_RpcConnection.InPacket;
			UniRPCPacket li_ClientPacket =  m_RpcConnection.OutPacket;
			// The disconnect call carries the session number from login. The other two arguments
			// are fixed values.
			li_ClientPacket.UniRPCPMessage.WriteInteger((int)RpcDisconnectArguments.iLogNum, m_LogNum);  // LogNum  
			li_ClientPacket.UniRPCPMessage.WriteInteger((int)RpcDisconnectArguments.iSessionType, 11);  // iSessionType
			li_ClientPacket.UniRPCPMessage.WriteInteger((int)RpcDisconnectArguments.iHandleNum, 0);  // iHandleNum
			m_RpcConnection.Call();
			// The return code reports a client/RPC failure. A nonzero server code is looked up
			// through GetErrorMsg, which makes another RPC call on this same connection, so
			// closing the socket has to wait until after these checks.
			int lRetVal1   = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.RETURN_CODE);
			int	lServerCode = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.SERVER_CODE);
			if(lRetVal1 != 0)
			{
				ProcessReturnError("SS_DISCONNECT_ERR", lRetVal1);
			}

			if (lServerCode != 0)
			{
				ProcessServerError("SS_SERVER", lServerCode);
			}
			// After a clean disconnect the NLS flags are cleared; the next Connect sets them again
			// in CreateSocketConnection and U2Login.
			m_RpcConnection.Close();
			m_IsConnected         = false;
			m_State = States.STATE_CONNECTION_CLOSED;
			m_NLSon				  = false;
			m_NLSLCmode			  = false;

			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "DisconnectServer()");
			}
			catch (ObjectDisposedException e)
			{
				// An already disposed connection is marked disconnected and the error is
				// swallowed. m_State is not changed on this path.
				m_IsConnected = false;
				message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
			}
			catch (UniRPCConnectionException e)
			{
				message = GenericErrorMessage + e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
			catch (UniRPCPacketException e)
			{
				message = GenericErrorMessage + e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
			catch (UciException e)
			{
				// UciExceptions, including those from the checks above, are traced and rethrown as
				// they are. Other failures are wrapped in a new UciException.
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);

				throw e;
			}
			catch (Exception e)
			{
				message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
        }
		//	Changes to Server Side Errors.
		internal void ProcessServerError(string pKey, int pServerCode)
		{
			// Fetches the message text from the server over the live connection. pKey is not used,
			// and the method always ends by throwing UciException.
			string message = GetErrorMsg(pServerCode);
			if(m_DatabaseType == U2DatabaseType.Unidata)
			{
				// On Unidata, with pooling enabled, server code -1 gets the pooling mismatch text
				// appended.
				if(pServerCode == -1 && UniRPCConnection.IsPooling)
				{
					message = message + UciResource.MISMATCH_CP; 
				}
			}
			UciError uerror =  new UciError(pServerCode, message, U2ErrorType.ServerCode, m_DatabaseType); 
			string exception = uerror.Message;
			UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), exception);
			throw new UciException(exception);
		}

		internal void ProcessServerErrorNoThrowException(string pKey, int pServerCode)
		{
			// Same message lookup as ProcessServerError, but it only writes a trace, and it never
			// adds the pooling note.
			string message = GetErrorMsg(pServerCode);
			UciError uerror = new UciError(pServerCode, message, U2ErrorType.ServerCode, m_DatabaseType); 
			string exception = uerror.Message;
			UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), exception);
		}
		
		//	Changes to Client Side Errors.
		internal void ProcessReturnError(string pKey, int pReturnCode)
		{
			// Client-side error: the key string is passed to UciError with the return code. Unlike
			// ProcessServerError, no server call is made.
			string message = string.Empty;
			UciError uerror =  new UciError(pReturnCode, pKey, U2ErrorType.ErrorCode, m_DatabaseType);
			if(m_DatabaseType == U2DatabaseType.Universe )
			{
				// On Universe, return code 73144 with pooling enabled gets the pooling mismatch
				// text appended.
				if(pReturnCode == 73144 && UniRPCConnection.IsPooling)
				{
					message = message + UciResource.MISMATCH_CP; 
				}
			}
			// Always throws. The message is the UciError text, any pooling note, and a trailing
			// newline.
			string exception = uerror.Message + message + System.Environment.NewLine; 
			UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), exception);
			throw new UciException(exception);
		}

		//	Changes to Client Side Errors.
		internal void ProcessReturnErrorNoThrowException(string pKey, int pReturnCode)
		{
			// Trace-only counterpart of ProcessReturnError, used where the caller reports failure
			// by returning false.
			UciError uerror =  new UciError(pReturnCode, pKey, U2ErrorType.ErrorCode, m_DatabaseType);
			string message = uerror.Message;
			UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
		}

		/// <summary>
		/// Sends the session options after login. Each SetServerConnectOption failure comes back as
		/// false rather than an exception, so only the three caught exception types stop this
		/// method.
		/// </summary>
		private void SetAllServerOptions()
		{
		
			try
			{
				UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "SetAllServerOptions()");

				// CreateSocketConnection has just set EmptyNull to true, so this normally sends 1.
				SetServerConnectOption((int)ConnectionOptions.OptionWrapInfo, Convert.ToInt32( EmptyNull ), string.Empty);                       
				// A Universe session with NLS on and a map set tries the client map first and
				// falls back to the server "DEFAULT" map.
				if(!string.IsNullOrEmpty(NLSMap) && IsNLSOn && DatabaseType == U2DatabaseType.Universe)
				{
					if (!SetServerConnectOption((int)ConnectionOptions.OptionNlsMap, 0, NLSMap))
					{
						SetServerConnectOption((int)ConnectionOptions.OptionNlsMap, 0, "DEFAULT");
						// After the fallback, strings are encoded and decoded as UTF-8 from here
						// on, including the LC option values sent below.
						m_UciEncoding = System.Text.Encoding.UTF8;
					}
					GetServerMarks();
				}
				else if(!IsNLSOn && DatabaseType == U2DatabaseType.Unidata)
				{
					// Unidata without NLS sets no map but still reads the server's mark bytes.
					GetServerMarks();
				}
				else if(IsNLSOn)
				{
					// Covers the other NLS-on cases, such as Universe with an empty map or Unidata
					// with NLS on. A Universe session with NLS off matches no branch and keeps the
					// default marks.
					SetServerConnectOption((int)ConnectionOptions.OptionNlsMap, 0,  "DEFAULT");
					GetServerMarks();
				}
				// Each LC option is sent only in LC mode and only when its string is not empty, so
				// one empty value skips just that option.
				if(NLSLCmode && !string.IsNullOrEmpty(NLSLCtime))
				{
					SetServerConnectOption((int)ConnectionOptions.OptionNlsLctime, 0,  NLSLCtime);
				}
				if(NLSLCmode && !string.IsNullOrEmpty(NLSLCnumeric))
				{
					SetServerConnectOption((int)ConnectionOptions.OptionNlsLcnumeric, 0,  NLSLCnumeric);
				}
				if(NLSLCmode && !string.IsNullOrEmpty(NLSLCmonetary))
				{
					SetServerConnectOption((int)ConnectionOptions.OptionNlsLcmonetary, 0,  NLSLCmonetary);
				}
				if(NLSLCmode && !string.IsNullOrEmpty(NLSLCtype))
				{
					SetServerConnectOption((int)ConnectionOptions.OptionNlsLctype, 0,  NLSLCtype);
				}
				if(NLSLCmode && !string.IsNullOrEmpty(NLSLCcollate))
				{
					SetServerConnectOption((int)ConnectionOptions.OptionNlsSort, 0,  NLSLCcollate);
				}
				if(DatabaseType == U2DatabaseType.Unidata)
				{
					// The F1 keyword option goes only to Unidata, with the NF1 value that U2Login
					// read back from the server.
					SetServerConnectOption((int)ConnectionOptions.OptionKeywordF1,  Convert.ToInt32( IsNF1), string.Empty);
				}
				UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "SetAllServerOptions()");
			}
			catch (OverflowException e)
			{
				string message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
			catch (FormatException e)
			{
				string message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
			catch (ArgumentNullException e)
			{
				string message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
		}



		/// <summary>
		/// Only writes enter and exit traces.
		/// </summary>
		private void ApplyConfiguration()
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "ApplyConfiguration()");
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "ApplyConfiguration()");	
		}
		/// <summary>
		/// Copies the default configuration entries for the current database type into
		/// mUciDSConfig. A type that is neither Universe nor Unidata leaves the list empty, so
		/// nothing changes.
		/// </summary>
		private void ApplyDefaultConfiguration()
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "ApplyDefaultConfiguration()");	
			SortedList<string, string> hConfig = new SortedList<string, string>();
			if(DatabaseType == U2DatabaseType.Universe)
			{
				hConfig = m_UciConfiguration.GetUciConfiguration(U2DatabaseType.Universe);
			}
			if(DatabaseType == U2DatabaseType.Unidata)
			{
				hConfig = m_UciConfiguration.GetUciConfiguration(U2DatabaseType.Unidata);
			}

			// SortedList keeps the entries in key order, so settings are applied alphabetically by
			// key. Each key sets exactly one field.
			foreach(KeyValuePair<string, string> entry in hConfig)
			{
				string strKey = entry.Key;
				string strValue = entry.Value;
				switch(strKey)
				{
					case "MAXCHAR":
						// Int16.Parse accepts only -32768 to 32767. A value such as "40000" throws
						// OverflowException, which propagates through Init out of the constructor.
						mUciDSConfig.MaxChar = Int16.Parse(strValue);
						break;
					case "MAXVARCHAR":
						mUciDSConfig.MaxVarChar = Int16.Parse(strValue);
						break;
					case "MAXLONGVARCHAR":
						mUciDSConfig.MaxLongVarChar =Int64.Parse(strValue);
						break;
					case "SMINTPREC":
						mUciDSConfig.SmallIntPrec = Int16.Parse(strValue);
						break;
					case "INTPREC":
						mUciDSConfig.IntPrec = Int16.Parse(strValue);
						break;
					case "BIGINTPREC":
						mUciDSConfig.BigIntPrec = Int64.Parse(strValue);
						break;
					case "FLOATPREC":
						mUciDSConfig.FloatPrec = Int16.Parse(strValue);
						break;
					case "REALPREC":
						mUciDSConfig.RealPrec = Int16.Parse(strValue);
						break;
					case "DBLPREC":
						mUciDSConfig.DoublePrec = Int16.Parse(strValue);
						break;
					case "DATEFORM":
						mUciDSConfig.DateForm = strValue;
						break;
					case "PRECISION":
						// Flags compare with "YES" exactly and case-sensitively, so "yes" or "Y"
						// gives false.
						mUciDSConfig.KnowPrecision = (strValue.Equals("YES") ? true : false);
						break;
					case "SCALE":
						mUciDSConfig.KnowScale = (strValue.Equals("YES") ? true : false);
						break;
					case "MONEY":
						mUciDSConfig.KnowMoney = (strValue.Equals("YES") ? true : false);
						break;
					case "UPDATE":
						mUciDSConfig.KnowUpdate = (strValue.Equals("YES") ? true : false);
						break;
					case "AUTOINC":
						mUciDSConfig.KnowAutoInc = (strValue.Equals("YES") ? true : false);
						break;
					case "CASE":
						mUciDSConfig.KnowCase = (strValue.Equals("YES") ? true : false);
						break;
					case "SEARCH":
						mUciDSConfig.KnowSearch = (strValue.Equals("YES") ? true : false);
						break;
					case "TYPENAME":
						mUciDSConfig.KnowTypeName = (strValue.Equals("YES") ? true : false);
						break;
					case "MARKERNAME":
						mUciDSConfig.MarkerName = (strValue.Equals("YES") ? true : false);
						break;
					case "TXSTART":
						mUciDSConfig.TxStart = strValue;
						break;
					case "TXROLL":
						mUciDSConfig.TxRoll = strValue;
						break;
					case "TXCOMMIT":
						mUciDSConfig.TxCommit = strValue;
						break;
					case "TXBEHAVIOR":
						// Here the test is reversed: only "0" gives false, and any other text,
						// even empty, gives true.
						mUciDSConfig.TxBehavior = (strValue.Equals("0") ? false : true);
						break;
					case "SSPPORTNUMBER":
						// A port number that does not parse throws FormatException out of Init, as
						// the other numeric keys do.
						mUciDSConfig.PortNumber = int.Parse(strValue);
						break;
					case "USETGITX":
						mUciDSConfig.UseTgiTx = (strValue.Equals("YES") ? true : false);
						break;
					case "DESCB4EXEC":
						mUciDSConfig.DescB4Exec = (strValue.Equals("YES") ? true : false);
						break;
					case "EODCODE":
						mUciDSConfig.EndOfDataCode = int.Parse(strValue);
						break;
					case "DATEPREC":
						mUciDSConfig.DatePrec = Int16.Parse(strValue);
						break;
					case "DATEFETCH":
						mUciDSConfig.DateFetch = Int16.Parse(strValue);
						break;
					case "MAXFETCHBUFF":
						mUciDSConfig.MaxFetchBuff = Int32.Parse(strValue);
						break;
					case "MAXFETCHCOLS":
						mUciDSConfig.MaxFetchCols = Int32.Parse(strValue);
						break;
					case "DSPSIZE":
						mUciDSConfig.KnowDspSize = (strValue.Equals("YES") ? true : false);
						break;
					case "NULLABLE":
						mUciDSConfig.KnowNullable = (strValue.Equals("YES") ? true : false);
						break;
					case "UNSIGNED":
						mUciDSConfig.KnowUnsigned = (strValue.Equals("YES") ? true : false);
						break;
					default:
						// An unrecognised key is written to the console and skipped; it does not
						// stop the loop.
						Console.WriteLine("Sorry, invalid selection.");
						break;
				}
			}
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "ApplyDefaultConfiguration()");		
		}

		#endregion ADO.NET Provider Interface

		#region UCI Interface
		/// <summary>
		/// Creates each helper only if it is missing, then applies the default configuration. That
		/// step needs m_UciConfiguration and mUciDSConfig, so they are created first.
		/// </summary>
		private void Init(U2DatabaseType databaseType)
        {
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "Init()");
			m_DatabaseType = databaseType;
			if(m_UciStatements == null)
			{
				m_UciStatements              = new UciStatementCollection();
			}
			if(m_UciConfiguration == null)
			{
				m_UciConfiguration       = new UciConfiguration();
			}

			if(mUciDSConfig == null)
			{
				mUciDSConfig             = new UciDSConfig();
			}

            if (m_RpcConnection == null)
            {
                m_RpcConnection          = new UniRPCConnection(this);
                // Suppresses the RPC connection's finalizer, so that object's finalizer does not
                // run when it is collected.
                GC.SuppressFinalize(m_RpcConnection);
            }

			if(m_UciErrorCollection == null)
			{
				m_UciErrorCollection	 = new UciErrorCollection();
			}
			ApplyDefaultConfiguration();

			// The error collection is static, so only the first Init in the process creates it.
			if(m_UciODBCErrorCollection == null)
			{
				m_UciODBCErrorCollection = new UciODBCErrorCollection(m_DatabaseType);
			}
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "Init()");
		}		
		
		/// <summary>
		/// Created on first use. Later calls return the same UciTransaction object, so one
		/// connection has at most one transaction object.
		/// </summary>
		public UciTransaction BeginTransaction()
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "BeginTransaction()");	
			if(m_UciTransaction == null)
			{
				m_UciTransaction = new UciTransaction(this);
			}
			UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Info), m_UciTransaction.ToString());	
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "BeginTransaction()");	
			return m_UciTransaction;
		}

		public void EndTransaction()
		{

		}

		/// <summary>
		/// Chooses the server service and initial NLS/NF1 flags for the database type, then opens
		/// the RPC socket. U2Login may later overwrite these flags from the server reply.
		/// </summary>
		private void CreateSocketConnection()
		{
            try
            {
                UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "CreateSocketConnection()");	
				// The timeout is read through ConnectionTimeout, which reads it from
				// m_RpcConnection itself, so the connection keeps the timeout it already had.
				m_RpcConnection.Host                = HostName;
				m_RpcConnection.TimeoutSeconds      = ConnectionTimeout;
				if (DatabaseType == U2DatabaseType.Universe)
				{            
					// Open connection
					m_RpcConnection.Service = UciResource.UNIVERSE_SERVER;
					// For U2 NLS has to be always on so connect call parse the locale ( = "DEFAULT" )
					m_NLSon = true;
					// Universe also starts in LC mode, so SetAllServerOptions sends the locale
					// options.
					m_NLSLCmode = true;
					m_IsNF1 = true;
				}
				if (DatabaseType == U2DatabaseType.Unidata)
				{
					// Open connection
					m_RpcConnection.Service = UciResource.UNIDATA_SERVER;
					// NLSMAP is applicable only for Universe Databases
					m_NLSon = false;
					// Unidata starts with NLS and LC mode off. The NF1 flag is sent at login and
					// may be changed by the reply.
					m_NLSLCmode = false;
				    // F1 is applicable only for Unidata Databases
					m_IsNF1 = true;
				}
                m_RpcConnection.Connect();
				// Set only after the socket opens. SetAllServerOptions sends it as the first
				// session option.
				EmptyNull               = true;
				UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "CreateSocketConnection()");	
			}
			catch (UniRPCConnectionException e)
			{
				// Socket failures are rethrown as UciException, with the inner exception's message
				// added when there is one.
				string message = e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
		}

		/// <summary>
		/// Sends the login RPC and records the session details from the reply. Any UciException
		/// during login closes the RPC connection and resets the connection state before it is
		/// rethrown.
		/// </summary>
		private void U2Login()
		{
			int lReturnCode    = 0;
			int	lServerCode    = 0;
			string message = string.Empty;

			try
			{
					UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "U2Login()");

					UniRPCPacket li_ServerPacket = m_RpcConnection.InPacket;
					UniRPCPacket li_ClientPacket = m_RpcConnection.OutPacket;
					// Text arguments are encoded with m_UciEncoding. The password goes through
					// Encrypt before it is written.
					li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionArguments.iUserName, UniCodeStringToByteArray(UserName, m_UciEncoding));
					li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionArguments.iEncrPassword, Encrypt(Password));
					li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionArguments.iActName, UniCodeStringToByteArray( AccountName, m_UciEncoding));
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iNF1, Convert.ToInt32(m_IsNF1));
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iDevType, (int)RpcConstants.PHANTTYPEANY);
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iDevTimeout, 10);
					// Reading IPAddress can throw UciException, which reaches the catch below and
					// closes the connection.
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iDevIPAddress, IPAddress);
					li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionArguments.iDevMACAddress, UniCodeStringToByteArray(UciResource.MAC_ADDRESS, m_UciEncoding));
					li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionArguments.iDevName, UniCodeStringToByteArray(DeviceName, m_UciEncoding));
					li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionArguments.iDevSubKey, UniCodeStringToByteArray(UciResource.DEVICE_SUBKEY, m_UciEncoding));
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iConnectType, m_UciClt);
					// With pooling on, the server must support it. Otherwise the connection is
					// closed and login fails with a message naming the server type and release.
					if(UniRPCConnection.IsPooling)
					{
						#region IsCPSupported
						if (UniRPCConnection.IsCPSupported())
						{
							li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iCPUnicode, (int)ProcessPoolingInfo.PROCESS_UPDATE_INFO);
						}
						else
						{
							message = GenericErrorMessage + "["+ServerType+":"+UniRPCConnection.ReleaseVersion+"]" + UciResource.CP_NOT_SUPPORTED;
							UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);
							// The UciException thrown next is caught below, which closes the
							// connection again and resets the state and flags.
							UniRPCConnection.Close();
							throw new UciException(message);
						}
						#endregion
					}
					else
					{
						li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iCPUnicode, 0);
					}
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iSQLType, (int) ODBCTYPE.GENERIC);
					li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionArguments.iSessionType, 0);

					m_RpcConnection.Call();
					lReturnCode   = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.RETURN_CODE);
					lServerCode = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.SERVER_CODE);
					// Both error handlers throw UciException. The server-code path first fetches
					// the message over the still-open connection, and only then does the catch
					// close it.
					if(lReturnCode != 0)
					{
						ProcessReturnError("SS_MW_CNCT_FAIL", lReturnCode);
					}
					if (lServerCode != 0)
					{
						ProcessServerError("SS_SERVER", lServerCode);
					}
					// Kept for the disconnect and error-message calls.
					LogNum           = (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSLogNum);
					int lNF1            = (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSNF1);
					// The server's reply replaces the NF1 value that was requested.
					IsNF1            = (bool) Convert.ToBoolean(lNF1);
					int lInfoDBServer = (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSInfoDB);
					// Four hexadecimal nibbles become decimal digits: 0x1234 gives 1*1000 + 2*100
					// + 3*10 + 4 = 1234. A nibble above 9 carries over, so 0x0A05 gives 1005; bits
					// above the lowest 16 are ignored.
					m_ServerUVVersion  = (((lInfoDBServer >> 12) & 0xF) * 1000) + (((lInfoDBServer >> 8) & 0xF)*100) 
													+  (((lInfoDBServer >> 4) & 0xF)*10) + ((lInfoDBServer) & 0xF);
					m_ClientMWVersion    = 4;
					m_ServerMWVersion    = (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSUnivVersion);
					int lInfoDBClient = (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSName);
					// The euro byte is read only when the reply has more arguments than iSEuroSign
					// + 1. The cast keeps the low byte, so 0x180 becomes 0x80.
					if(li_ServerPacket.UniRPCPMessage.ArgumentCount > ((int)ConnectionArguments.iSEuroSign + 1))
					{
						IsEuroEnabled    = true;
						int lEuroByte     = (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSEuroSign);
						byte[] lza_ba = new byte[]{(byte)lEuroByte};
						EuroCode = lza_ba[0];
					}

					// Only a reply with exactly 11 arguments carries NLS flags. These then replace
					// the values set in CreateSocketConnection.
					if(li_ServerPacket.UniRPCPMessage.ArgumentCount == 11)
					{
						//   If the user has chosen NLS, then use that setting for Client Conversions.
						  IsNLSOn    = Convert.ToBoolean( (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSNLS));
						  IsNLSLCMode    = Convert.ToBoolean( (int) li_ServerPacket.UniRPCPMessage.ReadInteger((int)ConnectionArguments.iSLC_NLSMODE));
					}
					UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "U2Login()");
			}
			catch (UniRPCConnectionException e)
			{
				message = e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				throw new UciException(message, e);
			}
			catch (UciException ex)
			{
				// Undoes the partly opened session so a later Connect starts from a closed state.
				m_RpcConnection.Close();
				m_IsConnected    = false;
				m_State          = States.STATE_CONNECTION_CLOSED;
				m_NLSon				= false;
				m_NLSLCmode			= false;

				throw ex;
			}
		}
    


		/// <summary>
		/// Sends one session option and reports the outcome as true or false. Every failure inside
		/// is traced and turned into false rather than thrown.
		/// </summary>
		private bool SetServerConnectOption(int lOption, int lOptionValue, string lStringOptionValue)
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "SetServerConnectOption():Option"+lOption+" OptionValue:"+lOption+" lStringOptionValue:"+lStringOptionValue);
			// Before a session exists nothing is sent; the failure is traced and false returned.
			if(!IsConnected)
			{
				ProcessServerErrorNoThrowException("SS_NOT_CONNECTED", 0);
				return false;
			}
      
			int lReturnCode    = 0;
			int	lServerCode    = 0;
			string message = string.Empty;

			try
			{
				UniRPCPacket li_ServerPacket = m_RpcConnection.InPacket;
				UniRPCPacket li_ClientPacket = m_RpcConnection.OutPacket;
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionOptionsArguments.iOption, lOption);
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionOptionsArguments.iOptionValue, lOptionValue);
				// The string value is encoded with the current m_UciEncoding, so the NLS map
				// fallback changes how later option strings are sent.
				li_ClientPacket.UniRPCPMessage.WriteByteArrayAsCHAR((int)ConnectionOptionsArguments.iStringOptionValue, UniCodeStringToByteArray(lStringOptionValue, m_UciEncoding));
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionOptionsArguments.iSessionType, 18);
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)ConnectionOptionsArguments.iHandleNum, 0);

				m_RpcConnection.Call();

				lReturnCode   = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.RETURN_CODE);
				lServerCode = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.SERVER_CODE);

				if(lReturnCode != 0)
				{
					ProcessServerErrorNoThrowException("SS_RPC_ERR", lReturnCode);
					return false;
				}
				
				// Besides 0, these five server codes also count as success.
				if((lServerCode != 0) && (lServerCode != 930187) 
					&& (lServerCode != 930079) && (lServerCode != 930078)
					&& (lServerCode != 930077) && (lServerCode != 930089))
				{
					ProcessServerErrorNoThrowException("SS_SERVER", lServerCode);
					return false;
				}
				UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Info), "SetServerConnectOption():Option"+lOption+" OptionValue:"+lOption+" lStringOptionValue:"+lStringOptionValue);
				return true;
			}
			catch (UniRPCConnectionException e)
			{
				message = GenericErrorMessage + e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				return false;
			}
			catch (UniRPCPacketException e)
			{
				message = GenericErrorMessage + e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				return false;
			}
			catch (UciException e)
			{
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);

				return false;
			}
			catch (Exception e)
			{
				message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				return false;
			}		
		}
	
		/// <summary>
		/// Asks the server for one information value of at most pMaxLen bytes. It returns true with
		/// the bytes, or with null when the server reports length 0, and false when the call fails.
		/// </summary>
		private bool GetServerInfo(int pOption, int pMaxLen, out byte[] pServerInfoData)
		{
			// Cleared first, so a caller that ignores the return value sees null whenever no data
			// was read.
			pServerInfoData = null;
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "GetServerInfo()Getting Server Value:"+pOption);
			if(!IsConnected)
			{
				ProcessReturnErrorNoThrowException("SS_NOT_CONNECTED", 0);
				return false;
			}
      
			int lReturnCode    = 0;
			int	lServerCode    = 0;
			string message = string.Empty;

			try
			{
				UniRPCPacket li_ServerPacket = m_RpcConnection.InPacket;
				UniRPCPacket li_ClientPacket = m_RpcConnection.OutPacket;
				// The arguments go by position: option number, maximum length, then two fixed
				// values.
				li_ClientPacket.UniRPCPMessage.WriteInteger(0, pOption);
				li_ClientPacket.UniRPCPMessage.WriteInteger(1, pMaxLen);
				li_ClientPacket.UniRPCPMessage.WriteInteger(2, 19);
				li_ClientPacket.UniRPCPMessage.WriteInteger(3, 0);

				m_RpcConnection.Call();

				lReturnCode   = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.RETURN_CODE);
				lServerCode = li_ServerPacket.UniRPCPMessage.ReadInteger((int)RpcCallStatus.SERVER_CODE);
				if(lReturnCode != 0)
				{
					ProcessReturnErrorNoThrowException("SS_RPC_ERR", lReturnCode);
				}
				if (lServerCode != 0)
				{
					ProcessServerErrorNoThrowException("SS_SERVER", lServerCode);
					return false;
				}
				// Slot 3 of the reply holds the length and slot 2 the bytes. A zero length leaves
				// the output null.
				int	lLength    =(int) li_ServerPacket.UniRPCPMessage.ReadInteger(3);
				if(lLength == 0)
				{
					pServerInfoData = null;
				}
				else
				{
					pServerInfoData =   li_ServerPacket.UniRPCPMessage.ReadByteArray(2);
				}
				UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Info), "GetServerInfo()Getting Server Value:"+pOption);
				return true;
			}
			catch (UniRPCConnectionException e)
			{
				message = GenericErrorMessage + e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				return false;
			}
			catch (UniRPCPacketException e)
			{
				message = GenericErrorMessage + e.Message;
				if (e.InnerException != null)
				{
					message += " Inner Exception:" + e.InnerException.Message;
				}
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				return false;
			}
			catch (UciException e)
			{
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);

				return false;
			}
			catch (Exception e)
			{
				message = GenericErrorMessage + e.Message;
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), message);

				return false;
			}		
		}

		/// <summary>
		/// Asks for each of the six delimiter bytes in turn and keeps only the first byte returned.
		/// A failed or empty answer restores that mark's default.
		/// </summary>
		private void GetServerMarks()
		{
		
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "GetServerMarks()");	
			byte[] serverItemMark    = null;
			GetServerInfo((int) ConnectionArguments.iInfoItemMarkChar, 3, out serverItemMark);
			// GetServerInfo leaves the array null on any failure, so the default is restored even
			// when the server call failed.
			if (serverItemMark == null)
			{
				m_ItemMark = Convert.ToByte(0xff);
			}
			else 
			{
				m_ItemMark = serverItemMark[0];
			}
		
			byte[] serverFieldMark    = null;
			GetServerInfo((int) ConnectionArguments.iInfoFieldMarkChar, 3, out serverFieldMark);
			if (serverFieldMark == null)
			{
				m_FieldMark = Convert.ToByte(0xfe);
			}
			else 
			{
				m_FieldMark = serverFieldMark[0];
			}
          			
			byte[] serverValueMark    = null;
			GetServerInfo((int) ConnectionArguments.iInfoValueMarkChar, 3, out serverValueMark);
			if (serverValueMark == null)
			{
				m_ValueMark = Convert.ToByte(0xfd);
			}
			else 
			{
				m_ValueMark = serverValueMark[0];
			}
        
			byte[] serverSubValueMark    = null;
			GetServerInfo((int) ConnectionArguments.iInfoSubValueMarkChar, 3, out serverSubValueMark);
			if (serverSubValueMark == null)
			{
				m_SubValueMark = Convert.ToByte(0xfc);
			}
			else 
			{
				m_SubValueMark = serverSubValueMark[0];
			}
        
			byte[] serverTextMark    = null;
			GetServerInfo((int) ConnectionArguments.iInfoTextMarkChar, 3, out serverTextMark);
			if (serverTextMark == null)
			{
				m_TextMark = Convert.ToByte(0xfb);
			}
			else 
			{
				m_TextMark = serverTextMark[0];
			}

			byte[] serverSqlNul   = null;
			GetServerInfo((int) ConnectionArguments.iInfoNullChar, 3, out serverSqlNul);
			if (serverSqlNul == null)
			{
				m_SqlNul = Convert.ToByte(0x80);
			}
			else
			{
				m_SqlNul = serverSqlNul[0];
			}
	    
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "GetServerMarks()");	
		}

		/// <summary>
		/// Encodes the text with m_UciEncoding and flips every bit of each byte. A null password is
		/// sent as an empty value.
		/// </summary>
		private byte[] Encrypt(string pStrVal)
		{
			UciTrace.EnterIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "Encrypt()");	
			if(pStrVal == null)
				pStrVal = string.Empty;

			byte[] lla_buf = UniCodeStringToByteArray(pStrVal, m_UciEncoding);

			for ( int count = 0; count < lla_buf.Length; count++)
			{
				// XOR with 0xff maps 0x41 to 0xBE. Applying it twice gives back the original byte.
				int lByte = lla_buf[count] ^ (int) 0xff;
				lla_buf[count] = (byte)lByte;
			}
			UciTrace.ExitIf(UciTrace.GetTraceCond(TraceLevel.Verbose), "Encrypt()");	
			return lla_buf;
		}

	   #endregion UCI Interface

		/// <summary>
		/// The password is always shown as asterisks, never as its value.
		/// </summary>
		public override string ToString()
		{
			string representation = "User:"+m_UserName+" Password:****"+" Host:"+m_HostName+" Account:"+m_AccountName+" ServerType:"+ServerType;
			return representation;
		}

		/// <summary>
		/// Returns the cache built during Connect. It can be empty if Connect has not run or the
		/// query failed.
		/// </summary>
		internal DataTable GetPrimaryKeyDataTable()
		{
			return m_PrimaryKeyDataTable;
		}

		/// <summary>
		/// Null until the first ExecuteHSFILEINFO call. Afterwards it is shared by all connections.
		/// </summary>
		internal DataTable GetHSFILEINFODataTable()
		{
			return m_HSFILEINFODataTable;
		}

		/// <summary>
		/// Builds the shared table of SQL-visible files once per process, and only from a Universe
		/// connection. Errors are traced and not thrown.
		/// </summary>
		internal void ExecuteHSFILEINFO()
		{
			UciStatement stmt = null;
			try
			{
				// The lock keeps concurrent connections from building or replacing the shared
				// table at the same time.
				lock(m_HSFILEINFOLock)
				{
					if(m_HSFILEINFODataTable == null)
					{
						m_HSFILEINFODataTable = new DataTable();
					}
					// A Unidata connection, or a table that is already built, leaves the shared
					// table as it is; after a Unidata call that is an empty table with no columns.
					if(m_HSFILEINFODataTable.Columns.Count == 0 && m_DatabaseType == U2DatabaseType.Universe)
					{
						// Rows go into a local table, so readers of the shared field see either
						// the old table or the finished one, never a half-filled one.
						DataTable table = new DataTable();
						table.Columns.Add(new DataColumn("TableName",typeof(string)));
						table.Columns.Add(new DataColumn("BaseFileName",typeof(string)));
						table.Columns.Add(new DataColumn("TableExpression",typeof(string)));
						table.Columns.Add(new DataColumn("Association",typeof(string)));
						table.Columns.Add(new DataColumn("SlistName",typeof(string)));
						table.Columns.Add(new DataColumn("AccessSetting",typeof(string)));
						table.Columns.Add(new DataColumn("Description",typeof(string)));

						stmt = new UciStatement(this);
						string cmd = "CALL *HS.FILEINFO('','SQLTAB','1')";
						stmt.ExecuteDirect(cmd);
						UciResult	result = stmt.CreateResultSet();
						char[] delimiters = { ',' };
						for (int rowNumber = 0; result.Fetch(); rowNumber++)
						{
							string value = (string) result.GetUciData(rowNumber, 0);
							// Each result row is one comma-separated line with at least seven
							// parts. A line such as "'ORD','ORDERS','','','','R',''" fills the
							// seven columns in order.
							string [] values = value.Split(delimiters);
							DataRow row = table.NewRow();
							// Regex.Replace with a plain quote pattern just removes every single
							// quote, so "'ORD'" becomes "ORD".
							row[0] = System.Text.RegularExpressions.Regex.Replace(values[0], "'", "");
							row[1] = System.Text.RegularExpressions.Regex.Replace(values[1], "'", "");
							row[2] = System.Text.RegularExpressions.Regex.Replace(values[2], "'", "");
							row[3] = System.Text.RegularExpressions.Regex.Replace(values[3], "'", "");
							row[4] = System.Text.RegularExpressions.Regex.Replace(values[4], "'", "");
							row[5] = System.Text.RegularExpressions.Regex.Replace(values[5], "'", "");
							row[6] = System.Text.RegularExpressions.Regex.Replace(values[6], "'", "");
							table.Rows.Add(row);
						}
						stmt.Close();
						table.AcceptChanges();
						m_HSFILEINFODataTable = table;
					}
				}
			}
			catch (Exception e)
			{
				// On any error the local table is dropped and the shared table keeps its earlier
				// contents.
				UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), e.Message);
			}
			finally
			{
				if(stmt != null)
				{
					stmt.Close();
				}
			}
		}

	    /// <summary>
	    /// True on Universe unless the session's account name is one of the loaded schema names;
	    /// always false on Unidata. For example, account "SALES" found in the schema list gives
	    /// false, so key queries pass "SALES" as the schema instead of ".".
	    /// </summary>
	    internal bool IsU2File
	    {
	        get 
	        {
				if(m_DatabaseType == U2DatabaseType.Universe)
				{
					m_IsU2File = true;
					if(m_SchemaCollection.Count > 0)
					{
						if(m_SchemaCollection.Contains(m_AccountName))
						{
							m_IsU2File = false;
						}
					}
				        return m_IsU2File;
				}
				else
				{
				    return false;
				}
        		}
	    }


		/// <summary>
		/// Reports the code page that SetSourceCodePage sets from m_UciEncoding. Setting it changes
		/// only this stored value.
		/// </summary>
		public int U2CodePage
		{
			get{return m_NLSMapInt;}
			set{m_NLSMapInt = value;}
		}

		public string NLSLocale
		{
			get{return m_NLSLocale;}
			set{m_NLSLocale = value;}
		}

		internal SQL_ISOLATION ActiveIsolationLevel
		{
			get
			{
				return m_ActiveIsolationLevel;
			}

			set
			{
				m_ActiveIsolationLevel = value;
			}
		}

		/// <summary>
		/// Asks the server for the text of an error code. It never throws: every failure, including
		/// a failed lookup, is returned as message text.
		/// </summary>
		public string GetErrorMsg(int pReturnErrorcode)
		{
			string errorMsg = string.Empty;
			try
			{
				int li_retVal = 0;
				int lServerCode = 0;
				UniRPCPacket li_ServerPacket = m_RpcConnection.InPacket;
				UniRPCPacket li_ClientPacket = m_RpcConnection.OutPacket;
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)GetErrorMessageArguments.iLogNum, m_LogNum);
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)GetErrorMessageArguments.iReturnErrorCode, pReturnErrorcode);
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)GetErrorMessageArguments.iSessionType, 8);
				li_ClientPacket.UniRPCPMessage.WriteInteger((int)GetErrorMessageArguments.iHandleNum, 0);
	
				m_RpcConnection.Call();
					// A nonzero RPC return value gives the client-side SS_RPC_ERR message for that
					// value instead of server text.
					li_retVal = li_ServerPacket.UniRPCPMessage.ReadInteger((int)GetErrorMsgArguments.iRetVal);
					if(li_retVal != 0)
					{
						UciError uerror = new UciError(li_retVal, "SS_RPC_ERR", U2ErrorType.ErrorCode, m_DatabaseType);
						errorMsg = uerror.Message;
						return errorMsg;
					}
					int li_sqlCode = li_ServerPacket.UniRPCPMessage.ReadInteger((int)GetErrorMsgArguments.iSqlCode);
					lServerCode = li_ServerPacket.UniRPCPMessage.ReadInteger((int)GetErrorMsgArguments.iSqlErrMsgLength);
					// SQL code 100 returns the fixed no-data message without reading any message
					// bytes.
					if (li_sqlCode == 100)
					{
						errorMsg = UciResource.NO_DATA_FOUND;
						return errorMsg;
					}
					// The server message bytes are decoded with the current connection encoding.
					byte[] lsp_ErrorMessage = li_ServerPacket.UniRPCPMessage.ReadByteArray((int)GetErrorMsgArguments.iSqlErrMsg);
					errorMsg = ByteArrayToUniCodeString(lsp_ErrorMessage, m_UciEncoding);		
					return errorMsg;
			}
			catch (UniRPCConnectionException e)
			{
				 // Exceptions become the returned message, so ProcessServerError still throws its
				 // UciException even when this lookup fails.
				 errorMsg = e.Message;
				if (e.InnerException != null)
				{
					errorMsg += " Inner Exception:" + e.InnerException.Message;
				}				
				return errorMsg;
			}
			catch (UciException e)
			{
				errorMsg = e.Message;					
				return errorMsg;
			}
			catch (Exception e)
			{
				errorMsg = e.Message;
				return errorMsg;
			} 
		}
	}
}
