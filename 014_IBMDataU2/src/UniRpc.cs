namespace IBM.Data.U2
{
  namespace Unirpc
  {
    using System;
    internal class UniRPC : IBM.Data.U2.Ucinet.UniRoot
    {

      /// <summary>
      /// Highest protocol version this client offers; CurrentVersion holds the one actually in use.
      /// </summary>
      protected const int   m_UNIRPC_VERSION = 2;
      protected const int   m_UNIRPC_VERSION_LOWEST = 1;
      private int m_CurrentVersion;


      internal UniRPC()
      {
        // Starts at the lowest version until a negotiated value is set through CurrentVersion.
        m_CurrentVersion = m_UNIRPC_VERSION_LOWEST;
      }

      ~UniRPC()
      {
      }


      public int CurrentVersion
      {
        set
        {
          m_CurrentVersion = value;
        }
        get
        {
          return m_CurrentVersion;
        }
      }
      //****************************************************************************
      public int Version
      {
        get
        {
          return m_UNIRPC_VERSION;
        }
      }
      //****************************************************************************
      public bool IsCompressionSupported()
      {
        return false;
      }
      //****************************************************************************
      public bool IsEncryptionSupported()
      {
        // Encryption needs a version above the lowest, for example 2 gives true and 1 gives false.
        if(m_CurrentVersion > m_UNIRPC_VERSION_LOWEST)
        {
          return true;
        }
        else
        {
          return false;
        }
      }
    }
  }
}
