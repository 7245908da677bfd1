/*
 * Holds UniRPC protocol constants and a current version number. CurrentVersion starts at the
 * lowest version, 1, and can be set to any value, while Version always reports 2. Encryption
 * counts as supported only when CurrentVersion is above 1, and compression is never supported. The
 * protected argument type constants mirror UniRPCPacket's type codes for derived classes.
 */
namespace IBM.Data.U2
{
  namespace Unirpc
  {
    using System;
    internal class UniRPC : IBM.Data.U2.Ucinet.UniRoot
    {

      protected const int   m_UNIRPC_VERSION = 2;
      protected const int   m_UNIRPC_VERSION_LOWEST = 1;
      // Header: byte 1 carries the lowest version and byte 12 the highest; the message type
      // is the 4-byte field at offset 8. Encryption mask 1 marks a payload XOR-ed with the version.
      protected const int   m_UNIRPC_HEADER_VERSION = m_UNIRPC_VERSION_LOWEST;
      protected const int   m_UNIRPC_HEADER_VERSION_HIGHEST = m_UNIRPC_VERSION;
      protected const int   m_UNIRPC_MESSAGE_TYPE_OFFSET = 8;
      protected const byte  m_UNIRPC_OBFUSCATED1_OR_UNENCRYPTED_PAYLOAD = UniRPCTokens.UNIRPC_ENCRYPTION_XOR;
      // Argument type codes, the values of UniRPCPacket's m_UNIRPC_* type codes.
      protected const int   m_UNIRPC_ARG_TYPE_INT = UniRPCPacket.m_UNIRPC_INT;
      protected const int   m_UNIRPC_ARG_TYPE_DOUBLE = UniRPCPacket.m_UNIRPC_DOUBLE;
      protected const int   m_UNIRPC_ARG_TYPE_BYTE = UniRPCPacket.m_UNIRPC_CHAR;
      protected const int   m_UNIRPC_ARG_TYPE_STRING = UniRPCPacket.m_UNIRPC_STRING;
      protected const int   m_UNIRPC_ARG_TYPE_INT_ARRAY = UniRPCPacket.m_UNIRPC_INT_PTR;
      protected const int   m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY = UniRPCPacket.m_UNIRPC_DOUBLE_PTR;
      /// <summary>
      /// The compressed-string code is the one just after UniRPCPacket's function-name code.
      /// </summary>
      protected const int   m_UNIRPC_ARG_TYPE_COMPRESSED_STRING = UniRPCPacket.m_UNIRPC_FUNCNAME + 1;
      private int m_CurrentVersion;


      internal UniRPC()
      {
        // Starting at the lowest version keeps IsEncryptionSupported false until CurrentVersion is
        // raised.
        m_CurrentVersion = m_UNIRPC_VERSION_LOWEST;
      }

      ~UniRPC()
      {
      }


      public int CurrentVersion
      {
        set
        {
          // There is no range check: any int is stored and later compared against 1.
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
        // Returns false whatever CurrentVersion holds.
        return false;
      }
      //****************************************************************************
      public bool IsEncryptionSupported()
      {
        // Example: CurrentVersion 2 gives true; 1, 0 or a negative value gives false.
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
