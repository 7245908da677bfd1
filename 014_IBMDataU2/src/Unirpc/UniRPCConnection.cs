/*
 * Runs one RPC session over a TCP socket that carries a pair of reusable request and reply
 * packets. Host, port, transport type and service are set while disconnected. ConnectInternal then
 * opens the socket, sends the service name as an unencrypted opening request and treats a reply
 * status of 0 as success. After that, callers stage data in OutPacket, and Call sends it and reads
 * the reply into InPacket under a lock on the socket. The first packet received also fixes the
 * transport version. IsCPSupported later reads the server id captured during connect and compares
 * its release against a threshold for each database type.
 */
namespace IBM.Data.U2.Unirpc
{
  using System;
  using System.IO;
  using System.Net;
  using System.Net.Sockets;
  using System.Security;
  using System.Security.Permissions;
  using IBM.Data.U2.Ucinet;

  /// <summary>
  /// Owns the socket wrapper, both packets and the connection flags. Packets are refilled in place
  /// rather than replaced, so references from OutPacket and InPacket stay valid across calls.
  /// </summary>
  internal sealed class UniRPCConnection : UniRPC
  {
    /// <summary>
    /// True until the first packet is received. ReadPacketInternal negotiates CurrentVersion from
    /// that packet's header and then clears this flag, so later replies leave the version alone.
    /// </summary>
    bool                  m_VersionPromotion      = true;
    string                m_CurrentHost           = null;
    /// <summary>
    /// Filled only by the Host setter. ConnectInternal builds its endpoint from this address, so
    /// Host must be set before connecting.
    /// </summary>
    IPAddress             m_CurrentHostAddress    = null; //by default null
    int                   m_CurrentPort           = -1;
    int                   m_CurrentTransportType  = 1;
    int                   m_CurrentTimeoutSeconds = 0;
    /// <summary>
    /// Written as-is into argument 0 of the opening request by ConnectInternal.
    /// </summary>
    char[]                m_CurrentService;
    int                   m_CurrentCompressionThreshold = 0;
    bool                  m_IsActive              = false;
    bool                  m_IsConnected           = false;
    /// <summary>
    /// Chooses the encryption that WritePacket uses. True sends with m_CurrentEncryptionType; false
    /// echoes m_LastEncryptionType taken from the last incoming packet. ConnectInternal sets this
    /// to true.
    /// </summary>
    bool                  m_IsClient              = true;
    byte                  m_CurrentEncryptionType = 0;
    /// <summary>
    /// Encryption mask of the most recent incoming packet, recorded only when m_IsClient is false.
    /// </summary>
    byte                  m_LastEncryptionType    = 0;
    /// <summary>
    /// Gates the parameterless Call: while false, requests go out with type 0 whatever
    /// EncryptionType holds.
    /// </summary>
    bool                  m_IsEncryptionEnabled   = false;
    /// <summary>
    /// Set from the first argument of a two-argument opening reply. IsCPSupported splits it on ':'
    /// and takes the release from the second field.
    /// </summary>
    string                m_ServerId              = "";
    int                   m_CurrentHostType       = 0;
    bool                  m_Disposed              = false;
    /// <summary>
    /// Owning connection. The Connected setter copies its flag into it, and IsCPSupported reads its
    /// DatabaseType.
    /// </summary>
    UciConnection         m_UciConnection         = null;
    bool                  m_IsPooling             = false;
    /// <summary>
    /// Filled as a side effect of IsCPSupported once a second ':' field is found.
    /// </summary>
    string                m_ReleaseVersion        = string.Empty;
    UniTcpClient          m_Socket;
    UniRPCPacket          m_InPacket;
    UniRPCPacket          m_OutPacket;
    /// <summary>
    /// Both streams come from m_Socket.GetStream() in ConnectInternal. Send and Receive run on
    /// them, so they are null until a connect reaches that point.
    /// </summary>
    NetworkStream         m_OutNetworkStream;
    NetworkStream         m_InNetworkStream;

    /// <summary>
    /// Runs only if Dispose() was never called, because Dispose suppresses finalization. It passes
    /// false, so the managed-field cleanup is skipped and ObjectDisposedException from tracing is
    /// swallowed.
    /// </summary>
    ~UniRPCConnection() 
    {
      try 
      {
        UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::~UniRPCConnection()");
        this.Dispose(false);
        UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::~UniRPCConnection()");
      } 
      catch (System.ObjectDisposedException)
    {
    }
    }
    /// <summary>
    /// Clears the flags and drops the packet references but does not touch the socket; Close is the
    /// call that shuts the socket.
    /// </summary>
    public void Dispose() 
    {
      Dispose(true);
      GC.SuppressFinalize(this);
    }

    /// <summary>
    /// With disposing false, as on the finalizer path, only m_Disposed is set. A second call with
    /// true after that does nothing, because the flag is already set.
    /// </summary>
    void Dispose(bool disposing) 
    {
      if (!this.m_Disposed) 
      {
        if (disposing) 
        {
          this.m_IsActive = false;
          this.m_IsConnected = false;

          if (m_InPacket != null) 
          {
            this.m_InPacket = null;
          }

          if (m_OutPacket != null) 
          {
            this.m_OutPacket = null;
          }
        }
      }
      this.m_Disposed = true;
    }


    /// <summary>
    /// Sets the defaults: a 300-second timeout, port 31438, transport type 1 and encryption type 0.
    /// It also creates both packets and the socket wrapper, which stays unconnected until
    /// ConnectInternal.
    /// </summary>
    internal UniRPCConnection(UciConnection pUciConnection) 
    {
      UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::UniRPCConnection()");
      m_UciConnection         = pUciConnection;
      m_IsActive              = false;
      m_IsConnected           = false;
      m_CurrentTimeoutSeconds = 300;
      m_CurrentPort           = 31438;
      m_CurrentTransportType  = 1;
      m_CurrentEncryptionType = 0; // No Encryption at present;

      m_InPacket  = new UniRPCPacket();
      m_OutPacket = new UniRPCPacket();
      m_Socket    = new UniTcpClient(this);
      // Finalization of the socket wrapper is suppressed, so it is closed only through Close.
      GC.SuppressFinalize(m_Socket);
      UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::UniRPCConnection()");
    }

    public void WritePacket(UniRPCPacket anOutPacket) 
    {
      UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::WritePacket()");
      // The client branch writes without taking the lock. The server branch locks the socket so
      // its write cannot interleave with a ReadPacket or Call on another thread.
      if (m_IsClient) 
      {
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::WritePacketm_IsClient is true");
        WritePacketInternal(m_CurrentEncryptionType);
      } 
      else 
      {
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::WritePacketm_IsClient is false");
        lock(m_Socket) 
        {
          // Answers with the same mask the last incoming packet carried.
          WritePacketInternal(m_LastEncryptionType);
        }
      }
      UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::WritePacket()");
    }
    
    /// <summary>
    /// Receives into the shared InPacket under the socket lock, so it waits for any Call in
    /// progress to finish.
    /// </summary>
    public void ReadPacket(UniRPCPacket anInPacket) 
    {
      lock(m_Socket) 
      {
        UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::ReadPacket( UniRPCPacket anInPacket )");
        ReadPacketInternal();
        UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::ReadPacket( UniRPCPacket anInPacket )");
      }
    }

    /// <summary>
    /// With encryption disabled, the request goes out as type 0 even if EncryptionType was set to
    /// 1.
    /// </summary>
    public void Call() 
    {
      if (m_IsEncryptionEnabled) 
      {
       Call(m_CurrentEncryptionType);
      }
      else 
      {
       Call((byte)0);
      }
    }

    /// <summary>
    /// Write and read run under one lock, so concurrent callers cannot pick up each other's
    /// replies. When this returns, InPacket holds the reply to the packet staged in OutPacket.
    /// </summary>
    public void Call(byte anEncryptionType) 
    {
      lock(m_Socket) 
      {
        WritePacketInternal(anEncryptionType);
        ReadPacketInternal();
      }
    }

    /// <summary>
    /// Closes the socket only if it reports connected. An IOException becomes a
    /// UniRPCConnectionException with code 81001, and m_IsConnected is cleared only when no
    /// exception escapes.
    /// </summary>
    public void Close() 
    {
      UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::Close()");
      try 
      {
        if (m_Socket.Connected) 
        {
          m_Socket.Close();
        }
      } 
      catch (IOException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81001);
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::Close() " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81001;
        throw connExp;
      }
      m_IsConnected = false;
      UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::Close()");
    }

   /// <summary>
   /// Rejected with code 81023 while Connected. The name is stored before DNS resolution, so if
   /// resolution fails m_CurrentHost already holds the new name while m_CurrentHostAddress keeps
   /// its previous value. Every failure is rethrown as UniRPCConnectionException with code 81023.
   /// </summary>
   public string Host 
   {
      get { return m_CurrentHost; }
      set 
      {
        if (this.Connected) 
        {
          string errorMsg = "This method can't be used on a connected connection" + UniRPCErrorMessage.GetErrorMessage(81023);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
          exp.Data[UciResource.ERROR_CODE] = 81023;
          throw exp;
        }

        m_CurrentHost = value;

        try 
        {
          IPHostEntry  i_IPHostEntry   = System.Net.Dns.GetHostEntry(m_CurrentHost);
          IPAddress [] i_IPAddressList = i_IPHostEntry.AddressList;
          // Only the first resolved address is used. An empty list makes this index throw, and the
          // general Exception catch below turns that into code 81023.
          m_CurrentHostAddress         = i_IPAddressList[0];
        } 
        catch (SocketException exp) 
        {
          string errorMsg = "SocketException caught!!!";
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
          connExp.Data[UciResource.ERROR_CODE] = 81023;
          throw connExp;
        } 
        catch (ArgumentNullException exp) 
        {
          string errorMsg = "ArgumentNullException caught!!!";
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
          connExp.Data[UciResource.ERROR_CODE] = 81023;
          throw connExp;
        } 
        catch (Exception exp) 
        {
          string errorMsg = "Exception caught!!!";
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
          connExp.Data[UciResource.ERROR_CODE] = 81023;
          throw connExp;
        }
      }
    }

    /// <summary>
    /// There is no range check here. An out-of-range port surfaces in ConnectInternal when
    /// IPEndPoint throws ArgumentOutOfRangeException, which is reported as code 81002.
    /// </summary>
    public int Port 
    {
      get { return m_CurrentPort; }
      set 
      {
        if (this.Connected) 
        {
          string errorMsg = "This method can't be used on a connected connection" + UniRPCErrorMessage.GetErrorMessage(81023);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
          exp.Data[UciResource.ERROR_CODE] = 81023;
          throw exp;
        }

        m_CurrentPort = value;
      }
    }

    public int TransportType 
    {
      get { return m_CurrentTransportType; }
      set 
      {
        if (this.Connected) 
        {
          string errorMsg = "This method can't be used on a connected connection" + UniRPCErrorMessage.GetErrorMessage(81023);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
          exp.Data[UciResource.ERROR_CODE] = 81023;
          throw exp;
        }

        m_CurrentTransportType = value;
      }
    }

    /// <summary>
    /// Stored as a char array. The getter builds a new string on each read, so edits to the
    /// returned value do not reach the stored array.
    /// </summary>
    public string Service 
    {
      get { return new string(m_CurrentService); }
      set 
      {
        if (this.Connected) 
        {
          string errorMsg = "This method can't be used on a connected connection" + UniRPCErrorMessage.GetErrorMessage(81023);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
          exp.Data[UciResource.ERROR_CODE] = 81023;
          throw exp;
        }

        m_CurrentService = value.ToCharArray();
      }
    }

    public UniRPCPacket OutPacket 
    {
      get { return m_OutPacket; }
    }

    public UniRPCPacket InPacket 
    {
      get { return m_InPacket; }
    }

    public int CompressionThreshold 
    {
      get { return m_CurrentCompressionThreshold; }
      set { m_CurrentCompressionThreshold = value; }
    }

    /// <summary>
    /// The value is in seconds and is multiplied by 1000 for the socket's millisecond timeouts, so
    /// 300 becomes 300000. It applies to the existing socket at once, and ConnectInternal applies
    /// it again. Values above 2147483 make the product exceed int range.
    /// </summary>
    public int TimeoutSeconds 
    {
      get { return m_CurrentTimeoutSeconds; } 
      set 
      {
        m_CurrentTimeoutSeconds = value;

        try 
        {
          if (m_Socket != null) 
          {
            m_Socket.ReceiveTimeout = m_CurrentTimeoutSeconds * 1000;
            m_Socket.SendTimeout    = m_CurrentTimeoutSeconds * 1000;
          }
	      } 
        catch (SocketException sockExp) 
        {
          string errorMsg = UniRPCErrorMessage.GetErrorMessage(81009);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),errorMsg);
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg,sockExp);
          exp.Data[UciResource.ERROR_CODE] = 81009;
          throw exp;
        }
      }   
    }
    
    
    /// <summary>
    /// Reads true only when both the local flag and the socket report connected, so a dropped
    /// socket reads as disconnected even while m_IsConnected is still true. The setter only changes
    /// flags, here and on the owning UciConnection; it opens and closes nothing.
    /// </summary>
    public bool Connected 
    {
      get { return m_IsConnected && m_Socket.Connected ; }
      set 
      {
        m_IsConnected = value;
        this.m_UciConnection.IsConnected = value;
      }
    }

    /// <summary>
    /// Only 0 and 1 are accepted; any other value throws with code 81025. Setting 1 affects Call
    /// only after EnableEncryption succeeds.
    /// </summary>
    public byte EncryptionType 
    {
     get { return m_CurrentEncryptionType; }
     set 
     {
        if ((value == 0) || (value == 1)) 
        {
          m_CurrentEncryptionType = value;
        }
        else 
        {
          string errorMsg = "This type of encryption is not supported on this connection";
          errorMsg = errorMsg + UniRPCErrorMessage.GetErrorMessage(81025);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), errorMsg);
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
          exp.Data[UciResource.ERROR_CODE] = 81025;
          throw exp;
        }
      }
    }

    public bool IsActive 
    {
      get { return m_IsActive; }
    }

    /// <summary>
    /// Uses argument 0 as the status position when the opening reply does not have exactly two
    /// arguments.
    /// </summary>
    public void Connect() 
    {
      ConnectInternal(0);
    }

    /// <summary>
    /// The steps run in order: connect the socket, apply timeouts, linger and NoDelay, bind the
    /// streams, then send the service name and read the reply under the socket lock. Only a status
    /// of 0 sets m_IsConnected and m_IsActive. responseIndex matters only when the reply does not
    /// have exactly two arguments.
    /// </summary>
    public void ConnectInternal(int responseIndex) 
    {
      UciTrace.EnterIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "Enter UniRPCConnection::ConnectInternal(int responseIndex)" + responseIndex) ;
      SocketPermission sockPerm = null;
      try 
      {
        // The connect permission is asserted for code access security checks, and the finally
        // block reverts it so the assert ends with this call.
        sockPerm = new SocketPermission(NetworkAccess.Connect,System.Net.TransportType.All,"localhost",UniRPCConstant.MINUS_ONE);
        sockPerm.Assert();

        IPAddress serverIPAddress = null;
        // Null when Host was never set. IPEndPoint then throws ArgumentNullException, which is
        // reported as code 81002.
        serverIPAddress = m_CurrentHostAddress;
        IPEndPoint serverEndPoint = new IPEndPoint(serverIPAddress,m_CurrentPort);
        string     serverAddress  = m_CurrentHostAddress.ToString();

        // Create a connection to the remote host
        
        m_Socket.Connect(serverEndPoint);          
        m_Socket.GetStream().ReadTimeout = m_CurrentTimeoutSeconds * 1000;
        m_Socket.SendTimeout             = m_CurrentTimeoutSeconds * 1000;
        m_Socket.ReceiveTimeout          = m_CurrentTimeoutSeconds * 1000;

        // Lingers for the timeout in seconds, so closing the socket waits up to that long for
        // unsent data.
        System.Net.Sockets.LingerOption softClose = new LingerOption(true,m_CurrentTimeoutSeconds);

        m_Socket.LingerState             = softClose;
        // Turns off Nagle batching so that small request packets go out at once rather than
        // waiting to coalesce.
        m_Socket.NoDelay                 = true;

        m_OutNetworkStream               = m_Socket.GetStream();
        m_InNetworkStream                = m_Socket.GetStream();
        // Client mode makes later WritePacket calls use m_CurrentEncryptionType instead of echoing
        // incoming masks.
        m_IsClient                       = true;
        GC.SuppressFinalize(m_InNetworkStream);
        GC.SuppressFinalize(m_OutNetworkStream);

        //Ignore Encryption for #OPEN# request
        lock(m_Socket) 
        {
          // Passing INDEX_0 as the encryption type makes WritePacketInternal skip its encryption
          // check for this request.
          m_OutPacket.UniRPCPMessage.WriteCharArray(UniRPCConstant.INDEX_0, m_CurrentService);
          WritePacketInternal(UniRPCConstant.INDEX_0);
          // On a new instance this is the first read, so it also runs version negotiation, because
          // m_VersionPromotion is still true.
          ReadPacketInternal();
        }

        int response = UniRPCConstant.INDEX_0;
        // A two-argument reply carries server id bytes in argument 0 and the status in argument 1.
        // For example, a reply of ["A:11.1", 0] gives response 0 and m_ServerId "A:11.1". Any
        // other reply shape is read at responseIndex.
        if (m_InPacket.UniRPCPMessage.ArgumentCount == UniRPCConstant.INDEX_2) 
        {
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::ConnectInternal(int responseIndex)m_InPacket.UniRPCPMessage.ArgumentCount is 2") ;
          response = m_InPacket.UniRPCPMessage.ReadInteger(UniRPCConstant.INDEX_1);
          // Decoded with the platform default encoding, so the result can vary between machines
          // with different code pages.
          m_ServerId = new string(System.Text.Encoding.Default.GetChars(m_InPacket.UniRPCPMessage.ReadByteArray(UniRPCConstant.INDEX_0)));
        }
        else 
        {
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "m_InPacket.UniRPCPMessage.ArgumentCount is " + responseIndex) ;
          response = m_InPacket.UniRPCPMessage.ReadInteger(responseIndex);
        }

        // Any nonzero status throws with code 81002 and leaves the connected and active flags
        // unset.
        if (response == 0) 
        {
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "UniRPCConnection::ConnectInternal(int responseIndex)response is 0" ) ;
          m_IsConnected = true;
          m_IsActive    = true;
        } 
        else 
        {
          string errorMsg = "UniRPCConnection failed to establish a connection with the remote host.";
          errorMsg = errorMsg + UniRPCErrorMessage.GetErrorMessage(81002);
          UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg) ;
          UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
          exp.Data[UciResource.ERROR_CODE] = 81002;
          throw exp;
        }
      }
      catch(IOException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81002);
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81002;
        throw connExp;
      }
      catch(ArgumentNullException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81002);
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81002;
        throw connExp;
      }
      catch(ArgumentOutOfRangeException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81002);
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81002;
        throw connExp;
      }
      catch(SocketException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81002);
        // Appends the socket error code and message so the reported text names the underlying
        // network failure.
        errorMsg = errorMsg + "Socket Exception caught and WIN32 API Error Code:" + exp.ErrorCode + " and Error Message:" + exp.Message + Environment.NewLine; 
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81002;
        throw connExp;
      }
      catch(ObjectDisposedException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81002);
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81002;
        throw connExp;
      }
      catch(UniRPCPacketException exp) 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81002);
        if (exp.InnerException != null) 
        {
          errorMsg = errorMsg + " Inner Exception:" + exp.InnerException.Message;
        }
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),"UniRPCConnection::ConnectInternal(int responseIndex) " + errorMsg);
        UniRPCConnectionException connExp = new UniRPCConnectionException(errorMsg,exp);
        connExp.Data[UciResource.ERROR_CODE] = 81002;
        throw connExp;
      }
      finally 
      {
        CodeAccessPermission.RevertAssert();
      }
      UciTrace.ExitIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Info), "Enter UniRPCConnection::ConnectInternal(int responseIndex)" + responseIndex);
    }

    /// <summary>
    /// Same as Connect() but lets the caller choose the status argument for replies that do not
    /// have two arguments.
    /// </summary>
    public void Connect(int responseIndex) 
    {
      ConnectInternal(responseIndex);
    }
    /// <summary>
    /// Clears only the flag; EncryptionType is kept for a later EnableEncryption.
    /// </summary>
    public void DisableEncryption() 
    {
      m_IsEncryptionEnabled = false;
    }

    /// <summary>
    /// Throws code 81025 when IsEncryptionSupported returns false. Call sends with EncryptionType
    /// only after this returns normally.
    /// </summary>
    public void EnableEncryption() 
    {
      m_IsEncryptionEnabled = true;
      if (IsEncryptionSupported()) 
      {
        m_IsEncryptionEnabled = true;
      }
      else 
      {
        string errorMsg = UniRPCErrorMessage.GetErrorMessage(81025);
        UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
        exp.Data[UciResource.ERROR_CODE] = 81025;
        throw exp;
      }
    }
    
    /// <summary>
    /// Type INDEX_0 always passes. Any other type passes only when IsEncryptionSupported is true
    /// and the type equals INDEX_1. A failing type throws code 81025 before anything is written to
    /// the stream.
    /// </summary>
    void WritePacketInternal(byte anEncryptionType) 
    {
      if ((anEncryptionType != UniRPCConstant.INDEX_0) && ((!IsEncryptionSupported()) || (anEncryptionType != UniRPCConstant.INDEX_1))) 
      {
        string errorMsg = "Encryption or this type of encryption is not supported on this connection.";
        errorMsg = errorMsg + UniRPCErrorMessage.GetErrorMessage(81025);
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error), "UniRPCConnection::WritePacketInternal() " + errorMsg);
        UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
        exp.Data[UciResource.ERROR_CODE] = 81025;
        throw exp;
      }

      try 
      {
        // Sends whatever the caller staged in m_OutPacket. Packet errors are rethrown with
        // GenericErrorMessage and the inner message, but no error code is put in Data.
        m_OutPacket.UniRPCPMessage.Send(m_OutNetworkStream,anEncryptionType);
      } 
      catch ( UniRPCPacketException pktExp) 
      {
        string errorMsg = this.GenericErrorMessage + pktExp.Message;
        if (pktExp.InnerException != null) 
        {
          errorMsg = errorMsg + " Inner Exception:" + pktExp.InnerException.Message;
        }
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),errorMsg);
        throw new UniRPCConnectionException(errorMsg,pktExp);
      }
    }

    /// <summary>
    /// Refills m_InPacket in place, so a reference obtained earlier from InPacket sees the new
    /// reply.
    /// </summary>
    void ReadPacketInternal() 
    {
      try 
      {
        m_InPacket.UniRPCPMessage.Receive(m_InNetworkStream);
        if (!m_IsClient) 
        {
          // The server side records the incoming mask so that WritePacket can reply with the same
          // encryption.
          m_LastEncryptionType = m_InPacket.UniRPCPMessage.ReadEncryptionMask();
        }

        // Negotiation runs for the first received packet only. A server range whose highest is 2
        // or more and lowest is 2 or less gives version 2; for example, 1..3 gives 2. A lowest of
        // 3 with a highest of 4 throws code 81005. A highest of exactly 1 gives 1, and a highest
        // of 0 or below falls back to 1.
        if(m_VersionPromotion) 
        {
          int serverLowestVersion  = m_InPacket.UniRPCPMessage.ReadHeaderVersion();
          int serverHighestVersion = m_InPacket.UniRPCPMessage.ReadHeaderVersionHighest();

          if(serverHighestVersion >= 2) 
          {
            if(serverLowestVersion <= 2) 
            {
              CurrentVersion = 2;
            }
            else 
            {
              string errorMsg = "Incompatible RPC transport layers";
              errorMsg = errorMsg + UniRPCErrorMessage.GetErrorMessage(81005);
              UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),errorMsg);
              UniRPCConnectionException exp = new UniRPCConnectionException(errorMsg);
              exp.Data[UciResource.ERROR_CODE] = 81005;
              throw exp;
            } 
          }
          else if(serverHighestVersion >= 1) 
          {
            CurrentVersion = serverHighestVersion;
          }
          else 
          {
            CurrentVersion = 1;
          }
    }
        // Reached only when the receive and negotiation finish without throwing.
        m_VersionPromotion = false;
      } 
      catch ( UniRPCPacketException pktExp) 
      {
        // A failed receive marks the connection inactive and disconnected, so IsActive and
        // Connected report the failure before the exception propagates.
        m_IsActive    = false;
        m_IsConnected = false;
        string errorMsg = GenericErrorMessage + pktExp.Message;
        if (pktExp.InnerException != null) 
        {
          errorMsg = errorMsg + " Inner Exception:" + pktExp.InnerException.Message;
        }
        UciTrace.WriteLineIf(UciTrace.GetTraceCond(System.Diagnostics.TraceLevel.Error),errorMsg);
        throw new UniRPCConnectionException(errorMsg,pktExp);
      }
    }

    /// <summary>
    /// Needs m_ServerId from a two-argument opening reply; with no ':' in it, the result is false.
    /// Otherwise field 1 is the release, compared against 10.2.0 for Universe or 7.1.0 for Unidata,
    /// and other database types give false. For example, "A:11.1.2" on Universe compares 11 against
    /// 10 and returns true.
    /// </summary>
    internal bool IsCPSupported() 
    {
      bool cpSupported = false;
      string[] serverIdAttr = m_ServerId.Split(new char[]{':'});
      if (serverIdAttr == null || serverIdAttr.Length <= UniRPCConstant.INDEX_1)
      {
        return cpSupported;
      }
      string serverId = serverIdAttr[UniRPCConstant.INDEX_0];
      string releaseVersion = serverIdAttr[UniRPCConstant.INDEX_1];

      // Stored before the database type check, so ReleaseVersion is set even when the result is
      // false.
      m_ReleaseVersion = releaseVersion;

      int compareResult = UniRPCConstant.MINUS_ONE;
      if (m_UciConnection.DatabaseType == U2DatabaseType.Universe)
      {
        // Each dot-separated part is compared as a number. A result of zero or more counts as supported.
        compareResult = CompareReleaseVersion(releaseVersion, "10.2.0");
        if (compareResult >= UniRPCConstant.INDEX_0){ cpSupported = true; }
      }
      else if (m_UciConnection.DatabaseType == U2DatabaseType.Unidata)
      {
        // For example, 7.0.5 matches on 7, then 0 < 1 gives -1, so the result is false.
        compareResult = CompareReleaseVersion(releaseVersion, "7.1.0");
        if (compareResult >= UniRPCConstant.INDEX_0) { cpSupported = true; }
      }
      else
      {
        cpSupported = false;
      }
      return cpSupported;
    }

    /// <summary>
    /// Returns -1, 0 or 1. Missing parts count as 0, so 10.2 equals 10.2.0. The comparison is
    /// numeric per part: 10.10.0 against 10.2.0 compares 10 with 2 and returns 1, where a string
    /// comparison would order them the other way.
    /// </summary>
    static int CompareReleaseVersion(string aVersion, string aThreshold)
    {
      string[] left  = aVersion.Split('.');
      string[] right = aThreshold.Split('.');
      int count = Math.Max(left.Length, right.Length);
      for (int i = 0; i < count; i++)
      {
        int l = i < left.Length ? LeadingNumber(left[i]) : 0;
        int r = i < right.Length ? LeadingNumber(right[i]) : 0;
        if (l != r) { return l < r ? -1 : 1; }
      }
      return 0;
    }

    /// <summary>
    /// Reads digits from the trimmed start and stops at the first non-digit, so "3a" gives 3, while
    /// "" or "beta" gives 0. A part with a suffix therefore compares by its leading number only.
    /// </summary>
    static int LeadingNumber(string aPart)
    {
      int value = 0;
      foreach (char c in aPart.Trim())
      {
        if (c < '0' || c > '9') { break; }
        value = value * 10 + (c - '0');
      }
      return value;
    }

    internal string ServerId 
    { 
      get { return m_ServerId; }
    }
    internal bool IsPooling 
    { 
      get { return m_IsPooling; }
      set { m_IsPooling = value; }
    }
    
    internal string ReleaseVersion 
    { 
      get { return m_ReleaseVersion; }
    }
    
    internal int HostType 
    { 
      set { m_CurrentHostType = value; }
    }
  }
}
