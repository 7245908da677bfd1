/*
 * Builds, serializes and parses one UniRPC message: a 24-byte header, then a table of 8-byte
 * argument descriptors (a big-endian element count and a big-endian type code), then a data
 * section holding the argument values in order, with strings and byte runs padded to 4-byte
 * boundaries. An outgoing message is filled with the Write methods in index order starting at 0,
 * header fields are set, and Send writes it. Before writing, Send runs Encrypt and then Compress
 * unless GetLength already did: Encrypt XORs or copies the table and data into one array, and
 * Compress fills in the header length and compression flag. Receive goes the other way: it reads
 * and validates the header, reads the payload, and Decrypt splits it back into the descriptor
 * table and data buffer so the Read methods can find each argument through DataItemOffset. The
 * header, descriptor and data buffers are mutable state reused across sends and receives, so an
 * instance holds one message at a time.
 */
using System.IO;
using System.Net.Sockets;
using System.Diagnostics;
using System;
using IBM.Data.U2.Ucinet;
namespace IBM.Data.U2.Unirpc
{
    /// <summary>
    /// Derives from UniRPC, which supplies the members used here unqualified but not declared in
    /// this class: the argument type codes, the header version values, the message type offset, the
    /// encryption mask constant, CurrentVersion and IsCompressionSupported.
    /// </summary>
    sealed class UniRPCPMessage : UniRPC
    {
        /* Packet Framing Constant */
        const byte m_UNIRPC_PATT_CHECK = 0x6C;          // Pattern 'l'

        /// <summary>
        /// Fixed header length in bytes; the header is always read and written as exactly this many
        /// bytes. The value 24 is also used throughout as the shift that places or extracts the
        /// most significant byte of a 32-bit big-endian field.
        /// </summary>
        const int m_UNIRPC_HEADER_SIZE = 24;
        /// <summary>
        /// Packet type that ResetHeader writes into header bytes 8-11; because it is zero, all four
        /// bytes come out as 0.
        /// </summary>
        const int m_UNIRPC_DEFAULT_PACKET_TYPE = 0x00000000;
        /// <summary>
        /// Upper bound on arguments per packet: the writers reject index 512 and above,
        /// ValidateHeader rejects received counts above it, and the descriptor table is sized for
        /// exactly this many 8-byte entries (4096 bytes).
        /// </summary>
        const int m_UNIRPC_MAX_PACKET_ARGS = 512;
        /// <summary>
        /// Base unit for data buffer sizing: the size of the initial data buffer, the size
        /// ResetData shrinks back to, the step used by IncreaseDataBuffer and ResizeDataBuffer, and
        /// the largest chunk requested per read on receive.
        /// </summary>
        const int m_UNIRPC_DEFAULT_DATA_SIZE = (8 << 10);     //8Kb

        /// <summary>
        /// Element count stored in the descriptor of a single integer or double; DataItemOffset
        /// ignores this count for those two types and advances by a fixed 4 or 8 bytes.
        /// </summary>
        const int m_UNIRPC_INT_LENGTH = 1;
        const int m_UNIRPC_DOUBLE_LENGTH = 1;
        /// <summary>
        /// Values written into header byte 13 by Compress; Decompress compares the received byte
        /// against the compressed value.
        /// </summary>
        private const byte m_UNIRPC_UNCOMPRESSED = (byte)0;
        private const byte m_UNIRPC_COMPRESSED = (byte)1;
        /* Packet Header Fields (All Reserved) */

        private byte[] m_HeaderBuffer = null;
        /// <summary>
        /// Descriptor table with 8 bytes per argument: bytes 0-3 hold the big-endian length and
        /// bytes 4-7 the big-endian type code. Only the first m_CurrentArgumentCount entries are
        /// meaningful.
        /// </summary>
        private byte[] m_DataInfoBuffer = null;
        /// <summary>
        /// Argument values stored back to back and filled up to m_DataOffset; the array can be
        /// longer than its content and is grown on write or resized on receive.
        /// </summary>
        private byte[] m_DataBuffer = null;
        /// <summary>
        /// Descriptor table plus data joined into one array: built by Encrypt on send, and on
        /// receive the payload that Decrypt splits apart.
        /// </summary>
        private byte[] m_DataBufferEncrypted = null;
        /// <summary>
        /// The array written after the header. Compress makes it the same array as
        /// m_DataBufferEncrypted, and on receive it holds the payload bytes as read.
        /// </summary>
        private byte[] m_DataBufferCompressed = null;
        /// <summary>
        /// Bytes of m_DataBuffer in use, alignment padding included; also the write position for
        /// the next argument.
        /// </summary>
        private int m_DataOffset;
        /// <summary>
        /// Number of arguments written so far, or the count taken from header bytes 20-21 after a
        /// receive; the Read methods reject indexes at or above it.
        /// </summary>
        private int m_CurrentArgumentCount;
        /// <summary>
        /// Size in bytes that table plus data must reach for Compress to set the compressed flag; 0
        /// means the flag is never set.
        /// </summary>
        private int m_CurrentCompressionThreshold;
        /// <summary>
        /// Set once Encrypt or Compress has run for the current content, so GetLength followed by
        /// Send does the work only once. Send clears both flags after writing, and ResetData clears
        /// them when a new message starts.
        /// </summary>
        private bool m_IsCompressed;
        private bool m_IsEncrypted;

        /// <summary>
        /// Allocates the three working buffers, stamps the header defaults and empties the data
        /// section. The descriptor table is sized for the maximum argument count from the start,
        /// while the data buffer starts at 8 KB and grows as needed.
        /// </summary>
        internal UniRPCPMessage()
        {
            m_HeaderBuffer = new byte[m_UNIRPC_HEADER_SIZE];
            m_DataInfoBuffer = new byte[m_UNIRPC_MAX_PACKET_ARGS * 8]; // 8 bytes each argument
            m_DataBuffer = new byte[m_UNIRPC_DEFAULT_DATA_SIZE];
            this.ResetHeader();
            this.ResetData();

            m_CurrentCompressionThreshold = 0;  //disable Compression by default
        }

        ~UniRPCPMessage()
        {
        }

        /// <summary>
        /// Clears all 24 header bytes and writes the defaults: the pattern byte, the low byte of
        /// the header version at byte 1, the default packet type at bytes 8-11, the low byte of the
        /// highest version at byte 12, and zero compression and encryption flags. The length,
        /// return code and argument count stay zero until Encrypt, Compress or a Write method fills
        /// them.
        /// </summary>
        private void ResetHeader()
        {
            int index;

            //zero entire header buffer
            for (index = 0; index < m_HeaderBuffer.Length; ++index)
            {
                m_HeaderBuffer[index] = 0x00;
            }

            /////////////////////////////////////////////////////////
            // populate with initial values
            /////////////////////////////////////////////////////////
            m_HeaderBuffer[0] = m_UNIRPC_PATT_CHECK;                                    // Pattern 'l'
            // Only the low byte of the version constant fits in byte 1; ReadHeaderVersion reads it
            // back from there, and SetVersionCurrent can overwrite it later.
            m_HeaderBuffer[1] = (byte)((m_UNIRPC_HEADER_VERSION >> 0) & 0xFF);

            m_HeaderBuffer[8] = (byte)((m_UNIRPC_DEFAULT_PACKET_TYPE >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_HeaderBuffer[9] = (byte)((m_UNIRPC_DEFAULT_PACKET_TYPE >> 16) & 0xFF);
            m_HeaderBuffer[10] = (byte)((m_UNIRPC_DEFAULT_PACKET_TYPE >> 8) & 0xFF);
            m_HeaderBuffer[11] = (byte)((m_UNIRPC_DEFAULT_PACKET_TYPE >> 0) & 0xFF);

            // Byte 12 holds the highest supported version's low byte; ReadHeaderVersionHighest
            // returns it.
            m_HeaderBuffer[12] = (byte)((m_UNIRPC_HEADER_VERSION_HIGHEST >> 0) & 0xFF);
            m_HeaderBuffer[13] = 0x00;                                            // indicate uncompressed
            m_HeaderBuffer[14] = 0x00;                                            // indicate unencrypted
        }

        /// <summary>
        /// Starts an empty message: clears the write position and the argument count, marks the
        /// content as not yet encrypted or compressed, and shrinks a grown data buffer back to 8 KB
        /// so one large message does not keep a large buffer. The constructor calls it, and so does
        /// every Write method at index 0. Old descriptor and data bytes are left in place; only the
        /// count and the offset limit what is read.
        /// </summary>
        private void ResetData()
        {
            m_DataOffset = 0;
            m_CurrentArgumentCount = 0;
            m_IsCompressed = false;
            m_IsEncrypted = false;
            if (m_DataBuffer.Length > m_UNIRPC_DEFAULT_DATA_SIZE)
            {
                m_DataBuffer = new byte[m_UNIRPC_DEFAULT_DATA_SIZE];
            }
        }

        /*=================== Connection Methods ===================*/

        /// <summary>
        /// Returns the total number of arguments that have been inserted into the
        //  packet buffer.
        /// </summary>
        /// <returns>the total arg count inserted in the packet</returns>
        public int ArgumentCount
        {
            // On a received message this is the count decoded from the header, not a count of
            // write calls.
            get
            {
                return m_CurrentArgumentCount;
            }

        }

        /// <summary>
        // Sets the maximum size in bytes of the data section of the packet required
        // before message compression is supported.
        //
        // If compression is set to zero (0) - no compression is done
        // If there is no attempt to set the compression first byte - default = 0
        //
        // </summary>
        // <param name="aThreshold">size in bytes</param>
        public int CompressionThreshold
        {

            get
            {
                return m_CurrentCompressionThreshold;
            }
            // Zero is always accepted and turns the flag off. Any other value, negatives included,
            // is stored only when the base class's IsCompressionSupported() returns true;
            // otherwise an ERROR_COMPRESSION_NOTSUPPORTED packet exception is thrown and the old
            // threshold stays. A stored negative value behaves like 0 in Compress, which needs a
            // threshold above zero.
            set
            {
                if (IsCompressionSupported() || value == 0)
                {
                    m_CurrentCompressionThreshold = value;
                }
                else
                {
                    UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_COMPRESSION_NOTSUPPORTED));
                    tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_COMPRESSION_NOTSUPPORTED;
                    throw tmp;
                }
            }

        }

        /// <summary>
        /// Returns the total number of bytes that are in the packet just prior to sending it.
        /// </summary>
        /// <returns>the total number of bytes in the packet</returns>
        public int GetLength(byte anEncryptionType)
        {
            // Runs Encrypt and Compress now if they have not run for this content, because the
            // header length field and the payload array exist only after them. The flags stay set,
            // so the next Send reuses the prepared arrays. Example: 2 integer arguments give 16
            // table bytes plus 8 data bytes, so the result is 24 + 24 = 48.
            if (m_IsEncrypted == false)
            {
                Encrypt(anEncryptionType);
                m_IsEncrypted = true;
            }
            if (m_IsCompressed == false)
            {
                Compress();
                m_IsCompressed = true;
            }
            
            // The header is not part of the payload array, so its 24 bytes are added here.
            return m_UNIRPC_HEADER_SIZE + m_DataBufferCompressed.Length;
            
        }

		private void Encrypt(byte anEncryptionType)
		{
			// Example: 3 arguments and 20 data bytes give 24 + 20 = 44 bytes. Padding already
			// counted in m_DataOffset is included.
			m_DataBufferEncrypted = new byte[m_CurrentArgumentCount * 8 + m_DataOffset];
			
			if (anEncryptionType == m_UNIRPC_OBFUSCATED1_OR_UNENCRYPTED_PAYLOAD)
			{
				int index = 0;
				// XOR with one key byte can be undone by applying it again. Example: with key
				// 0x05, byte 0x41 becomes 0x44, and Decrypt turns 0x44 back into 0x41.
				for (index = 0; index < (m_CurrentArgumentCount * 8); ++index)
				{
					m_DataBufferEncrypted[index] = (byte)(m_DataInfoBuffer[index] ^ (byte)CurrentVersion);
				}
				
                // index carries on from the end of the table, so the data bytes follow it in the
                // same array with no gap.
                for(int i = 0; i < m_DataOffset; i++, index++)
                {
					m_DataBufferEncrypted[index] = (byte)(m_DataBuffer[i] ^ (byte)CurrentVersion);
                }
			}
			else
			{
	      		// Plain copy path: the table goes at offset 0 and the data at offset count*8, the
	      		// same layout as the XOR path.
	      		System.Array.Copy(m_DataInfoBuffer, 0, m_DataBufferEncrypted, 0, m_CurrentArgumentCount * 8);
	      		System.Array.Copy(m_DataBuffer, 0, m_DataBufferEncrypted, m_CurrentArgumentCount * 8, m_DataOffset);
			}
			WriteEncryptionMask(anEncryptionType);
			WriteArgumentCount(m_CurrentArgumentCount);
		}

        /// <summary>
        /// Points the output array at the encrypted array, so both fields refer to the same bytes.
        /// It then writes that array's length into header bytes 4-7 and sets the flag in header
        /// byte 13. Example: threshold 100 with 2 arguments (16 table bytes) and 88 data bytes
        /// gives 104 &gt;= 100, so the compressed flag is written. With threshold 0 the
        /// uncompressed flag is written whatever the size.
        /// </summary>
        private void Compress()
        {
            m_DataBufferCompressed = m_DataBufferEncrypted;
			///////////////////////////////////////////////////////////
			// The payload itself is not compressed; only the
			// compression flag is set when the threshold is reached.
			///////////////////////////////////////////////////////////
			if (m_CurrentCompressionThreshold > 0 &&
				(m_CurrentArgumentCount * 8) + m_DataOffset >= m_CurrentCompressionThreshold)
			{
				WriteHeaderLength(m_DataBufferCompressed.Length);
				WriteCompressionMask(m_UNIRPC_COMPRESSED);
			}
			else 
			{
				WriteHeaderLength(m_DataBufferCompressed.Length);
				WriteCompressionMask(m_UNIRPC_UNCOMPRESSED);
			}
        }

        private void WriteCompressionMask(byte aMask)
        {
            m_HeaderBuffer[13] = aMask;
        }

        private void WriteEncryptionMask(byte aMask)
        {
            m_HeaderBuffer[14] = aMask;
        }
        /// <summary>
        /// Stores the payload length big-endian in header bytes 4-7; ReadHeaderLength decodes the
        /// same positions, so the two must agree. Example: 300 is written as 00 00 01 2C.
        /// </summary>
        private void WriteHeaderLength(int aLength)
        {
            m_HeaderBuffer[4] = (byte)((aLength >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_HeaderBuffer[5] = (byte)((aLength >> 16) & 0xFF);
            m_HeaderBuffer[6] = (byte)((aLength >> 8) & 0xFF);
            m_HeaderBuffer[7] = (byte)((aLength >> 0) & 0xFF);
        }

		/// <summary>
		/// Only the low 16 bits go into bytes 20-21. Counts built here stay within that range
		/// because the writers stop at 512 arguments. Example: 3 is written as 00 03.
		/// </summary>
		private void WriteArgumentCount(int aArgumentCount)
		{
			m_HeaderBuffer[20] = (byte) ((aArgumentCount >> 8) & 0xFF);
			m_HeaderBuffer[21] = (byte) ((aArgumentCount >> 0) & 0xFF);
		}		

        /// <summary>
        /// Gives the same total as GetLength (header, 8 bytes per argument, used data), but
        /// computes it from the unprepared state without running Encrypt or Compress or touching
        /// the header.
        /// </summary>
        public int Size
        {
            get
            {
                return (m_UNIRPC_HEADER_SIZE + (m_CurrentArgumentCount * 8) + m_DataOffset);
            }
        }

        /*=================== Packet Media Access Methods ===================*/

        public char[] ReadCharArray(int anIndex)
        {
            // Returns a string argument as characters. It checks the index, finds the argument's
            // start with DataItemOffset, then decodes the length and type words from its
            // descriptor. Only the STRING type is accepted; any other type throws the same
            // ERROR_BADINDEX exception as an out-of-range index. The length read from the
            // descriptor does not include the nul that the string writers append after the bytes.
            int arg_length;
            int arg_type;
            int arg_index;
            char[] arg_value = null;

            //validate the anIndex against the arg_count.
            if (anIndex >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            // get the arg_length and the arg_type.
            arg_index = DataItemOffset(anIndex);
            // The length word is in descriptor bytes 0-3 and the type word in bytes 4-7, each
            // big-endian, at offset index*8 in the table.
            arg_length = ((m_DataInfoBuffer[anIndex * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                       + ((m_DataInfoBuffer[anIndex * 8 + 1] & 0xFF) << 16)
                       + ((m_DataInfoBuffer[anIndex * 8 + 2] & 0xFF) << 8)
                       + ((m_DataInfoBuffer[anIndex * 8 + 3] & 0xFF) << 0);

            arg_type = ((m_DataInfoBuffer[anIndex * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                     + ((m_DataInfoBuffer[anIndex * 8 + 4 + 1] & 0xFF) << 16)
                     + ((m_DataInfoBuffer[anIndex * 8 + 4 + 2] & 0xFF) << 8)
                     + ((m_DataInfoBuffer[anIndex * 8 + 4 + 3] & 0xFF) << 0);

            if (arg_type == m_UNIRPC_ARG_TYPE_STRING)
            {
                // Converts the whole data buffer with UniSupportClass.ToCharArray, then takes
                // arg_length characters starting at the argument's byte offset.
                arg_value = (new String(UniSupportClass.ToCharArray(m_DataBuffer), arg_index, arg_length)).ToCharArray();
            }
            else
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }

            return arg_value;
        }

        /// <summary>
        /// Finds where argument anIndex starts in the data buffer by adding up the sizes of all
        /// earlier arguments from their descriptors, so the work grows with the index. The sizes
        /// must match how far the Write methods advance m_DataOffset, or every later argument is
        /// read from the wrong place. Example: an integer, then a 5-character string, then a
        /// double: 4, then 5 + 1 nul = 6 rounded to 8, so the double starts at 12.
        /// </summary>
        private int DataItemOffset(int anIndex)
        {
            int arg_length;
            int length;
            int pos;
            int tmp1, tmp2, tmp3, tmp4;

            pos = 0;

            // iterate through the arg count till we find the exact location
            // of the beginning of the argument
            for (length = 0; length < anIndex; length++)
            {
                tmp1 = ((m_DataInfoBuffer[length * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE);
                tmp2 = ((m_DataInfoBuffer[length * 8 + 4 + 1] & 0xFF) << 16);
                tmp3 = ((m_DataInfoBuffer[length * 8 + 4 + 2] & 0xFF) << 8);
                tmp4 = ((m_DataInfoBuffer[length * 8 + 4 + 3] & 0xFF) << 0);

                // The type word selects the size rule; the length word is read only for the types
                // that need it.
                switch (tmp1 + tmp2 + tmp3 + tmp4)
                {
                    case m_UNIRPC_ARG_TYPE_INT:
                        {
                            // Single integers and doubles take a fixed 4 or 8 bytes, whatever
                            // count is stored in the descriptor.
                            pos += 4;
                            break;
                        }
                    case m_UNIRPC_ARG_TYPE_DOUBLE:
                        {
                            pos += 8;
                            break;
                        }
                    case m_UNIRPC_ARG_TYPE_STRING:
                    case m_UNIRPC_ARG_TYPE_COMPRESSED_STRING:
                        {
                            // Read 8 bytes, [Arg Type][arg length],
                            arg_length = ((m_DataInfoBuffer[length * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                               + ((m_DataInfoBuffer[length * 8 + 1] & 0xFF) << 16)
                               + ((m_DataInfoBuffer[length * 8 + 2] & 0xFF) << 8)
                               + ((m_DataInfoBuffer[length * 8 + 3] & 0xFF) << 0);

                            //Since the length counter did not read the added NUL char, add 1
                            arg_length += 1;
                            pos += arg_length;
                            // Adds the padding up to the next multiple of 4, computed as (n + 3) &
                            // ~3 minus n. Example: length 5 plus the nul is 6, rounded to 8, so 2
                            // padding bytes; length 7 plus the nul is 8 and needs none.
                            pos += ((int)((arg_length + 3u) & ~3u) - arg_length);
                            break;
                        }
                    case m_UNIRPC_ARG_TYPE_INT_ARRAY:
                        {
                            arg_length = ((m_DataInfoBuffer[length * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                               + ((m_DataInfoBuffer[length * 8 + 1] & 0xFF) << 16)
                               + ((m_DataInfoBuffer[length * 8 + 2] & 0xFF) << 8)
                               + ((m_DataInfoBuffer[length * 8 + 3] & 0xFF) << 0);
                            // Array elements are packed without padding, 4 bytes per integer here
                            // and 8 per double below, so for arrays the stored length is an
                            // element count rather than a byte count.
                            pos += 4 * arg_length;
                            break;
                        }
                    case m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY:
                        {
                            arg_length = ((m_DataInfoBuffer[length * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                               + ((m_DataInfoBuffer[length * 8 + 1] & 0xFF) << 16)
                               + ((m_DataInfoBuffer[length * 8 + 2] & 0xFF) << 8)
                               + ((m_DataInfoBuffer[length * 8 + 3] & 0xFF) << 0);
                            pos += 8 * arg_length;
                            break;
                        }
                    // Byte arguments, as written by WriteString and WriteByteArray, and any
                    // unrecognized type use the stored length as a byte count with no terminator,
                    // padded to a multiple of 4. Example: 5 bytes take 8 and 8 bytes take 8.
                    case m_UNIRPC_ARG_TYPE_BYTE:
                    default:
                        {
                            // Read 8 bytes, [Arg Type][arg length],
                            arg_length = ((m_DataInfoBuffer[length * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                               + ((m_DataInfoBuffer[length * 8 + 1] & 0xFF) << 16)
                               + ((m_DataInfoBuffer[length * 8 + 2] & 0xFF) << 8)
                               + ((m_DataInfoBuffer[length * 8 + 3] & 0xFF) << 0);
                            pos += arg_length;
                            pos += ((int)((arg_length + 3u) & ~3u) - arg_length);
                            break;
                        }
                }
            }
            return pos;
        }

        public byte ReadCompressionMask()
        {
            return m_HeaderBuffer[13];
        }

        /// <summary>
        /// Returns a single double, with the same index check and type check as ReadInteger; any
        /// type other than DOUBLE throws ERROR_BADINDEX.
        /// </summary>
        public double ReadDouble(int index)
        {
            int arg_type;
            int arg_index;
            double arg_value;

            if (index >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            // get the arg_type.
            arg_index = DataItemOffset(index);

            arg_type = ((m_DataInfoBuffer[index * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 1] & 0xFF) << 16)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 2] & 0xFF) << 8)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 3] & 0xFF) << 0);

            if (arg_type == m_UNIRPC_ARG_TYPE_DOUBLE)
            {
                // get the values
                byte[] tmp = new byte[8];
                Array.Copy(m_DataBuffer, arg_index, tmp, 0, 8);
                Array.Reverse(tmp, 0, 8);
                arg_value = System.BitConverter.ToDouble(tmp, 0);
            }
            else
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }

            return arg_value;
        }

        /// <summary>
        /// Decodes a DOUBLE_ARRAY argument whose descriptor length is an element count. Element i
        /// is at the argument's offset plus 8*i, stored big-endian and reversed before conversion,
        /// as in ReadDouble.
        /// </summary>
        public double[] ReadDoubleArray(int index)
        {
            int arg_length;
            int arg_type;
            int arg_index;
            double[] arg_value;

            if (index >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            // get the arg_length and the arg_type.
            arg_index = DataItemOffset(index);
            arg_length = ((m_DataInfoBuffer[index * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                       + ((m_DataInfoBuffer[index * 8 + 1] & 0xFF) << 16)
                       + ((m_DataInfoBuffer[index * 8 + 2] & 0xFF) << 8)
                       + ((m_DataInfoBuffer[index * 8 + 3] & 0xFF) << 0);

            arg_type = ((m_DataInfoBuffer[index * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 1] & 0xFF) << 16)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 2] & 0xFF) << 8)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 3] & 0xFF) << 0);

            arg_value = new double[arg_length];
            if (arg_type == m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY)
            {
                // get the values
                for (int count = 0; count < arg_length; count++)
                {
                    byte[] tmp = new byte[8];
                    Array.Copy(m_DataBuffer, arg_index + count * 8, tmp, 0, 8);
                    Array.Reverse(tmp, 0, 8);
                    arg_value[count] = System.BitConverter.ToDouble(tmp, 0);
                }
            }
            else
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            return arg_value;
        }

        public byte ReadEncryptionMask()
        {
            return m_HeaderBuffer[14];
        }

        /// <summary>
        /// Returns header byte 1: the version byte set by ResetHeader or SetVersionCurrent, or the
        /// one received in the last header.
        /// </summary>
        public int ReadHeaderVersion()
        {
            return ((m_HeaderBuffer[1] & 0xFF) << 0);
        }

        /// <summary>
        /// Returns header byte 12, written by ResetHeader or taken from a received header.
        /// </summary>
        public int ReadHeaderVersionHighest()
        {
            return ((m_HeaderBuffer[12] & 0xFF) << 0);
        }

        /// <summary>
        /// Returns a single integer argument. It rejects indexes at or above the current count,
        /// finds the value with DataItemOffset, and requires the INT type; a mismatched type also
        /// throws ERROR_BADINDEX. The four bytes are rebuilt most significant first, so 00 00 01 02
        /// gives 258 and FF FF FF FF gives -1.
        /// </summary>
        public int ReadInteger(int aArgumentIndex)
        {
            int arg_type;
            int arg_index;
            int arg_value;
            if (aArgumentIndex >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            // get the arg_type.
            arg_index = DataItemOffset(aArgumentIndex);

            arg_type = ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                     + ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 1] & 0xFF) << 16)
                     + ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 2] & 0xFF) << 8)
                     + ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 3] & 0xFF) << 0);

            if (arg_type == m_UNIRPC_ARG_TYPE_INT)
            {
                // get the values
                arg_value = ((m_DataBuffer[arg_index++] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                          + ((m_DataBuffer[arg_index++] & 0xFF) << 16)
                          + ((m_DataBuffer[arg_index++] & 0xFF) << 8)
                          + ((m_DataBuffer[arg_index++] & 0xFF) << 0);
            }
            else
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            return arg_value;
        }

        /// <summary>
        /// Here arg_index is the argument's position in the table and arg_pos is its byte offset in
        /// the data. Each element is read as a big-endian 4-byte integer, advancing arg_pos by 4; a
        /// stored length of 0 returns an empty array.
        /// </summary>
        public int[] ReadIntegerArray(int arg_index)
        {
            int arg_length;
            int arg_type;
            int arg_pos;
            int[] arg_value;
            if (arg_index >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            // get the arg_length and the arg_type.
            arg_pos = DataItemOffset(arg_index);
            arg_length = ((m_DataInfoBuffer[arg_index * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                       + ((m_DataInfoBuffer[arg_index * 8 + 1] & 0xFF) << 16)
                       + ((m_DataInfoBuffer[arg_index * 8 + 2] & 0xFF) << 8)
                       + ((m_DataInfoBuffer[arg_index * 8 + 3] & 0xFF) << 0);

            arg_type = ((m_DataInfoBuffer[arg_index * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                     + ((m_DataInfoBuffer[arg_index * 8 + 4 + 1] & 0xFF) << 16)
                     + ((m_DataInfoBuffer[arg_index * 8 + 4 + 2] & 0xFF) << 8)
                     + ((m_DataInfoBuffer[arg_index * 8 + 4 + 3] & 0xFF) << 0);

            arg_value = new int[arg_length];
            if (arg_type == m_UNIRPC_ARG_TYPE_INT_ARRAY)
            {
                // get the values
                for (int count = 0; count < arg_length; count++)
                {
                    arg_value[count] = ((m_DataBuffer[arg_pos++] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                                     + ((m_DataBuffer[arg_pos++] & 0xFF) << 16)
                                     + ((m_DataBuffer[arg_pos++] & 0xFF) << 8)
                                     + ((m_DataBuffer[arg_pos++] & 0xFF) << 0);
                }
            }
            else
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            return arg_value;
        }

        /// <summary>
        /// Reads the big-endian 32-bit message type from the four header bytes at
        /// m_UNIRPC_MESSAGE_TYPE_OFFSET, the same bytes WriteMessageType fills.
        /// </summary>
        public int ReadMessageType()
        {
            return ((m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                 + ((m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 1] & 0xFF) << 16)
                 + ((m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 2] & 0xFF) << 8)
                 + ((m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 3] & 0xFF) << 0);
        }

        /// <summary>
        /// The return code is in header bytes 16-19, big-endian, matching WriteReturnCode.
        /// </summary>
        public int ReadReturnCode()
        {
            return ((m_HeaderBuffer[16] & 0xFF) << m_UNIRPC_HEADER_SIZE)
            + ((m_HeaderBuffer[17] & 0xFF) << 16)
            + ((m_HeaderBuffer[18] & 0xFF) << 8)
            + ((m_HeaderBuffer[19] & 0xFF) << 0);
        }

        /// <summary>
        /// Returns a new copy of the raw bytes of a BYTE or STRING argument: arg_length bytes from
        /// its data offset. For STRING arguments the stored length does not include the trailing
        /// nul, so neither the terminator nor the padding is copied.
        /// </summary>
        public byte[] ReadByteArray(int index)
        {
            int arg_length;
            int arg_type;
            int arg_index;
            byte[] arg_value = null;

            if (index >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            // get the arg_length and the arg_type.
            arg_index = DataItemOffset(index);
            arg_length = ((m_DataInfoBuffer[index * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                       + ((m_DataInfoBuffer[index * 8 + 1] & 0xFF) << 16)
                       + ((m_DataInfoBuffer[index * 8 + 2] & 0xFF) << 8)
                       + ((m_DataInfoBuffer[index * 8 + 3] & 0xFF) << 0);

            arg_type = ((m_DataInfoBuffer[index * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 1] & 0xFF) << 16)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 2] & 0xFF) << 8)
                     + ((m_DataInfoBuffer[index * 8 + 4 + 3] & 0xFF) << 0);

            if (arg_type == m_UNIRPC_ARG_TYPE_BYTE || arg_type == m_UNIRPC_ARG_TYPE_STRING)
            {
                // get the values
                arg_value = new byte[arg_length];
                Array.Copy(m_DataBuffer, arg_index, arg_value, 0, arg_length);
            }
            else
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            return arg_value;
        }

        /// <summary>
        /// Returns the type code from descriptor bytes 4-7 without touching the data section, so a
        /// caller can choose the matching Read method first.
        /// </summary>
        public int ReadType(int aArgumentIndex)
        {
            if (aArgumentIndex >= m_CurrentArgumentCount)
            {
                UniRPCPacketException tmp = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADINDEX));
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADINDEX;
                throw tmp;
            }
            int arg_type = ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                + ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 1] & 0xFF) << 16)
                + ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 2] & 0xFF) << 8)
                + ((m_DataInfoBuffer[aArgumentIndex * 8 + 4 + 3] & 0xFF) << 0);
            return arg_type;
        }

        /// <summary>
        /// Reads as many bytes as necessary from the network stream to create a message.
        /// There should be enough information encapsulated into the UniRPCPacket to parse
        /// where the bytes should go.
        /// </summary>
        /// <param name="aDataIn">binary reader</param>
        public void Receive(BinaryReader aDataIn)
        {
            // A null reader throws ERROR_NULL before anything is read.
            if (aDataIn == null)
            {
                string error_message = "The DataInputStream is dead.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_NULL);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_NULL;
                throw tmp;
            }
            try
            {
                //read length
                m_HeaderBuffer = aDataIn.ReadBytes(m_HeaderBuffer.Length);
                // The header array is replaced by the bytes ReadBytes returned, and the length and
                // count are decoded from them. ValidateHeader runs before any payload is read, so
                // a bad length or count stops the receive before a payload is allocated.
                int lHeaderLength = ReadHeaderLength();

                m_CurrentArgumentCount = ReadArgumentCount();
                ValidateHeader(lHeaderLength);

                // ReadPayload stops at end of stream, so the payload can be shorter than the
                // header says. Decrypt takes the data size from the actual array length and
                // rewrites the header length to match.
                m_DataBufferCompressed = ReadPayload(aDataIn, lHeaderLength);

                // The order matters: Decompress exposes the payload as m_DataBufferEncrypted,
                // which Decrypt then splits into the table and the data.
                Decompress();
                Decrypt();
            }
            catch (IOException aE )
            {
                // Only IOException is wrapped, as ERROR_SEND; packet exceptions thrown by
                // ValidateHeader pass through unchanged.
                string error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
        }

        /// <summary>
        /// Reads as many bytes as necessary from the network stream to create a message.
        /// There should be enough information encapsulated into the UniRPCPacket to parse
        /// where the bytes should go.
        /// </summary>
        /// <param name="pInNetworkStream">network stream</param>
        public void Receive(NetworkStream pInNetworkStream)
        {
            // Reads one message straight from the socket stream. It fills the 24-byte header with
            // repeated reads, validates it, then reads exactly the declared payload length before
            // calling Decompress and Decrypt.
            int tbytecount = 0, count, index;
            try
            {
                index = 0;
                // NetworkStream.Read can return fewer bytes than requested, so the loop repeats
                // until the header is full. A return of 0 means the peer closed the connection,
                // and it is reported as ERROR_SEND.
                while (index < m_HeaderBuffer.Length)
                {
                    count = pInNetworkStream.Read(m_HeaderBuffer, index, m_HeaderBuffer.Length - index);
                    if (count == 0)
                    {
                        UniRPCPacketException closed = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND));
                        closed.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                        throw closed;
                    }
                    index += count;
                }
                int dataLength = ReadHeaderLength();
                tbytecount = dataLength;
                m_CurrentArgumentCount = ReadArgumentCount();
                // Validation comes before allocation, so a negative length or an impossible
                // argument count never sizes a buffer.
                ValidateHeader(dataLength);

                m_DataBufferCompressed = null;
                // The payload buffer starts at no more than 8 KB and grows only as data arrives,
                // so a large declared length does not allocate its full size up front.
                m_DataBufferCompressed = new byte[Math.Min(dataLength, m_UNIRPC_DEFAULT_DATA_SIZE)];
                count = 0;
                index = 0;
                do
                {
                    // When the buffer is full and more data is expected, it doubles, capped at the
                    // declared length. Example: for 20000 bytes the buffer goes from 8192 to 16384
                    // to 20000.
                    if (index == m_DataBufferCompressed.Length && index < dataLength)
                    {
                        byte[] grown = new byte[(int)Math.Min((long)dataLength, (long)index * 2)];
                        Array.Copy(m_DataBufferCompressed, 0, grown, 0, index);
                        m_DataBufferCompressed = grown;
                    }
                    //Reads the data MAX received, NOT dataLength
                    count = pInNetworkStream.Read(m_DataBufferCompressed, index, (m_DataBufferCompressed.Length - index));
                    // Each read asks for no more than the space left in the buffer, which never
                    // extends past the declared length, so bytes of a following message are not
                    // consumed. With a declared length of 0 the buffer is empty, the read returns
                    // 0, and the loop ends after one pass.
                    if (count == 0 && index < dataLength)
                    {
                        UniRPCPacketException closed = new UniRPCPacketException(UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND));
                        closed.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                        throw closed;
                    }
                    index += count;
                } while (index < dataLength);
                
                Decompress();
                Decrypt();

            }
            catch (ArgumentNullException aE)
            {
                // Argument errors from the stream, I/O failures and a disposed stream are each
                // traced at Error level and rethrown as a packet exception with ERROR_SEND, with
                // the original exception kept as the inner exception.
                string error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), error_message + aE.Message);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
            catch (ArgumentOutOfRangeException aE)
            {
                string error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), error_message + aE.Message);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
            catch (IOException aE)
            {
                // For socket failures the message adds the Win32 error code and the socket's
                // message text; the current payload buffer length is appended in every case.
                string error_message = string.Empty;
                Exception innerException = aE.InnerException;
                if (innerException.GetType() == typeof(SocketException))
                {
                    SocketException socketInnerExecption = (SocketException)innerException;
                    error_message = "WIN32 API Error:" + socketInnerExecption.ErrorCode + string.Empty + socketInnerExecption.Message + UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                }
                else
                {
                    error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                }
                string extraString = "" + System.Environment.NewLine + "Error in Socket Receive and dataLength:"
                    + m_DataBufferCompressed.Length + System.Environment.NewLine;
                error_message += extraString;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), error_message);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
            catch (ObjectDisposedException aE)
            {
                string error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), error_message + aE.Message);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
        }

        /// <summary>
        /// Decodes header bytes 4-7 as a signed big-endian integer. A first byte of 0x80 or more
        /// gives a negative value, which ValidateHeader rejects.
        /// </summary>
        private int ReadHeaderLength()
        {
            return ((m_HeaderBuffer[4] & 0xFF) << 24)
            + ((m_HeaderBuffer[5] & 0xFF) << 16)
            + ((m_HeaderBuffer[6] & 0xFF) << 8)
            + ((m_HeaderBuffer[7] & 0xFF) << 0);
        }

        /// <summary>
        /// The count is two bytes, so a received value can range from 0 to 65535 before
        /// ValidateHeader limits it to 512.
        /// </summary>
        private int ReadArgumentCount()
        {
            return ((m_HeaderBuffer[20] & 0xFF) << 8)
                 + ((m_HeaderBuffer[21] & 0xFF) << 0);
        }

        /// <summary>
        /// Rejects a negative length, more than 512 arguments, or a descriptor table longer than
        /// the whole declared payload, throwing ERROR_BADPACKETOPERATION. Example: 3 arguments need
        /// at least 24 payload bytes, so a declared length of 20 fails. The count limit also keeps
        /// the table within the 4096-byte m_DataInfoBuffer that Decrypt copies into.
        /// </summary>
        private void ValidateHeader(int aDataLength)
        {
            if (aDataLength < 0 || m_CurrentArgumentCount > m_UNIRPC_MAX_PACKET_ARGS
                || (long)m_CurrentArgumentCount * 8 > aDataLength)
            {
                string error_message = "The packet header is invalid.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
        }

        /// <summary>
        /// Reads aLength bytes in chunks of at most 8 KB into a MemoryStream whose initial capacity
        /// is also capped at 8 KB. BinaryReader.ReadBytes returns fewer bytes than requested only
        /// at end of stream, so a short chunk ends the loop and the bytes gathered so far are
        /// returned. A length of 0 returns an empty array without reading.
        /// </summary>
        private static byte[] ReadPayload(BinaryReader aDataIn, int aLength)
        {
            using (MemoryStream payload = new MemoryStream(Math.Min(aLength, m_UNIRPC_DEFAULT_DATA_SIZE)))
            {
                int remaining = aLength;
                while (remaining > 0)
                {
                    int wanted = Math.Min(remaining, m_UNIRPC_DEFAULT_DATA_SIZE);
                    byte[] chunk = aDataIn.ReadBytes(wanted);
                    payload.Write(chunk, 0, chunk.Length);
                    if (chunk.Length < wanted)
                    {
                        break;
                    }
                    remaining -= chunk.Length;
                }
                return payload.ToArray();
            }
        }

        /// <summary>
        /// Header byte 13 is checked, but the payload is passed on as received in either case,
        /// which mirrors Compress leaving the bytes as they are.
        /// </summary>
        private void Decompress()
        {
            //decompress
            if (m_HeaderBuffer[13] == m_UNIRPC_COMPRESSED)
            {
                m_DataBufferEncrypted = m_DataBufferCompressed;
            }
            else
            {
                m_DataBufferEncrypted = m_DataBufferCompressed;
            }
        }

        private void Decrypt()
        {
            byte encryptionMask = ReadEncryptionMask();

            //We want to put the length of the DataBuffer back into the Header
            int lenofDataBuffer = m_DataBufferEncrypted.Length - (m_CurrentArgumentCount * 8);

            // The data buffer must be able to hold lenofDataBuffer bytes before the copy below.
            ResizeDataBuffer(lenofDataBuffer);

            m_DataOffset = lenofDataBuffer;

            if (encryptionMask == m_UNIRPC_OBFUSCATED1_OR_UNENCRYPTED_PAYLOAD)
            {
                int index;
                for (index = 0; index < (m_CurrentArgumentCount * 8); ++index)
                {
                    m_DataInfoBuffer[index] = (byte)(m_DataBufferEncrypted[index] ^ (byte)CurrentVersion);
                }
                
                for (int i = 0; i < m_DataOffset; i++, index++)
                {
                    m_DataBuffer[i] = (byte)(m_DataBufferEncrypted[index] ^ (byte)CurrentVersion);
                }
            }
            else
            {
                Array.Copy(m_DataBufferEncrypted, 0, m_DataInfoBuffer, 0, m_CurrentArgumentCount * 8);
                Array.Copy(m_DataBufferEncrypted, m_CurrentArgumentCount * 8, m_DataBuffer, 0, m_DataOffset);
            }

            // Table plus data equals the number of payload bytes actually received, so header
            // bytes 4-7 now match the content held.
            WriteHeaderLength((m_CurrentArgumentCount * 8) + m_DataOffset);
        }

        /// <summary>
        /// Makes sure m_DataBuffer can hold aLength bytes for Decrypt. A buffer that already fits
        /// is kept. A buffer that is too small is replaced by a new, empty one sized to the next
        /// whole multiple of 8 KB above aLength, without copying, because Decrypt overwrites it.
        /// Example: 10000 bytes gives (10000 / 8192 + 1) * 8192 = 16384.
        /// </summary>
        private void ResizeDataBuffer(int aLength)
        {
            if (aLength <= m_DataBuffer.Length && m_DataBuffer.Length == m_UNIRPC_DEFAULT_DATA_SIZE)
            {
                return;
            }
            if (aLength > m_DataBuffer.Length)
            {
                if (aLength > m_DataBuffer.Length)
                {
                    m_DataBuffer = new byte[(((int)(aLength / m_UNIRPC_DEFAULT_DATA_SIZE) + 1) * m_UNIRPC_DEFAULT_DATA_SIZE)];
                }
                else
                {
                    m_DataBuffer = new byte[m_UNIRPC_DEFAULT_DATA_SIZE];
                }
            }
        }

        /// <summary>
        /// Writes the header and then the payload to a BinaryWriter, preparing them with Encrypt
        /// and Compress unless GetLength already did; a null writer throws ERROR_NULL. If GetLength
        /// prepared the payload, the mask passed there stays in effect and anEncryptionMask is not
        /// applied.
        /// </summary>
        public void Send(BinaryWriter aDataOut, byte anEncryptionMask)
        {
            if (aDataOut == null)
            {
                string error_message = "The DataOutputStream is dead.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_NULL);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_NULL;
                throw tmp;
            }
            try
            {
                if (m_IsEncrypted == false)
                {
                    Encrypt(anEncryptionMask);
                    m_IsEncrypted = true;
                }
                if (m_IsCompressed == false)
                {
                    Compress();
                    m_IsCompressed = true;
                }

                int debugLevel = 0;
                if (debugLevel > 3)
                {
                    Dump(debugLevel);
                }
                // The header goes first, already holding the length, flags, mask and count written
                // by the preparation steps.
                aDataOut.Write(m_HeaderBuffer);
                aDataOut.Write(m_DataBufferCompressed);

                // The buffer is recycled after each send. Set the encryption and compression
                // flags to false in order to encrypt and compress the buffer on next send.
                m_IsEncrypted = false;
                m_IsCompressed = false;
            }
            catch (IOException aE)
            {
                // Only IOException is translated, to ERROR_SEND. On failure the flags stay set, so
                // a later Send writes the same prepared bytes again.
                string error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
        }

        /// <summary>
        /// Sends the encapsulated packet through the stream to the target host, encrypting
        /// and compressing it first if that has not been done yet.
        /// </summary>
        /// <param name="lOutNetworkStream"></param>
        public void Send(NetworkStream lOutNetworkStream, byte anEncryptionMask)
        {
            // Prepares the payload the same way as the BinaryWriter overload, flushes the stream
            // after both writes, and converts stream errors into traced ERROR_SEND packet
            // exceptions, as Receive does.
            try
            {
                if (m_IsEncrypted == false)
                {
                    Encrypt(anEncryptionMask);
                    m_IsEncrypted = true;
                }
                if (m_IsCompressed == false)
                {
                    Compress();
                    m_IsCompressed = true;
                }
                int debugLevel = 0;
                if (debugLevel > 3)
                {
                    Dump(debugLevel);
                }
                lOutNetworkStream.Write(m_HeaderBuffer, 0, m_HeaderBuffer.Length);
                lOutNetworkStream.Write(m_DataBufferCompressed, 0, m_DataBufferCompressed.Length);
                lOutNetworkStream.Flush();

                // The buffer is recycled after each send. Set the encryption and compression
                // flags to false in order to encrypt and compress the buffer on next send.
                m_IsEncrypted = false;
                m_IsCompressed = false;
            }
            catch (ArgumentNullException aE)
            {
                string eMsg = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), eMsg + aE.Message);
                UniRPCPacketException tmp = new UniRPCPacketException(eMsg, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
            catch (ArgumentOutOfRangeException aE)
            {
                string eMsg = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), eMsg + aE.Message);
                UniRPCPacketException tmp = new UniRPCPacketException(eMsg, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
            catch (IOException aE)
            {
                // For socket failures the Win32 error code and socket message are added, followed
                // by the length of the payload that was being sent.
                string error_message = string.Empty;
                Exception innerException = aE.InnerException;
                if (innerException.GetType() == typeof(SocketException))
                {
                    SocketException socketInnerExecption = (SocketException)innerException;
                    error_message = "WIN32 API Error:" + socketInnerExecption.ErrorCode + string.Empty + socketInnerExecption.Message + UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                }
                else
                {
                    error_message = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                }
                string extraString = "" + System.Environment.NewLine + "Error in Socket Send and dataLength:"
                    + m_DataBufferCompressed.Length + System.Environment.NewLine;
                error_message += extraString;
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), error_message);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;

            }
            catch (ObjectDisposedException aE)
            {
                string eMsg = UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_SEND);
                UciTrace.WriteLineIf(UciTrace.GetTraceCond(TraceLevel.Error), eMsg + aE.Message);
                UniRPCPacketException tmp = new UniRPCPacketException(eMsg, aE);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_SEND;
                throw tmp;
            }
        }

        /// <summary>
        /// Follows the same rule as the CompressionThreshold setter; only the exception text
        /// differs, starting with a fixed explanation.
        /// </summary>
        public void SetCompressionThreshold(int aThreshold)
        {
            if (IsCompressionSupported() || aThreshold == 0)
            {
                m_CurrentCompressionThreshold = aThreshold;
            }
            else
            {
                string error_message = "Compression is not supported on this connection.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_COMPRESSION_NOTSUPPORTED);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_COMPRESSION_NOTSUPPORTED;
                throw tmp;
            }
        }

        /// <summary>
        /// Changes CurrentVersion, and with it the low byte that Encrypt and Decrypt XOR with. It
        /// also rewrites header bytes 0 and 1 so the pattern and the new version's low byte go out
        /// with the next send. Example: version 0x0105 puts 0x05 in byte 1.
        /// </summary>
        public void SetVersionCurrent(int aVersion)
        {
            CurrentVersion = aVersion;
            m_HeaderBuffer[0] = m_UNIRPC_PATT_CHECK;        // Pattern 'l'
            m_HeaderBuffer[1] = (byte)((CurrentVersion >> 0) & 0xFF);
        }

        /// <summary>
        /// Appends a string as a BYTE-typed argument: the text is converted with
        /// UniSupportClass.ToByteArray, the descriptor records the byte count, and the offset then
        /// moves to a 4-byte boundary with no nul terminator. Index 0 starts a new message; any
        /// other index must equal the current count, so arguments are added strictly in order, and
        /// index 512 or above is rejected. The other Write methods enforce the same three rules.
        /// </summary>
        public void WriteString(int anIndex, string aString)
        {
            //validate index
            if (anIndex == 0)
            {
                // Writing argument 0 discards everything written before, including the prepared
                // encryption and compression state, so a message is always rebuilt from its first
                // argument.
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            byte[] temp = UniSupportClass.ToByteArray(aString);

            //add the length to the dataInfoBuffer. The byte count is different from the length for Unicode
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((temp.Length >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((temp.Length >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((temp.Length >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((temp.Length >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> 0) & 0xFF);

            //add the argument
            m_CurrentArgumentCount++;

            // Reserves room for the bytes plus up to 3 padding bytes. IncreaseDataBuffer grows the
            // buffer in whole 8 KB steps and keeps the existing content.
            if (temp.Length + 3 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(temp.Length + 3);
            }

            // The padding is added to the offset only, so it matches DataItemOffset's BYTE rule
            // (length rounded up to 4) for finding the next argument. Example: 5 bytes advance the
            // offset by 8, and 8 bytes by exactly 8.
            for (int i = 0; i < temp.Length; ++i)
            {
                m_DataBuffer[m_DataOffset++] = temp[i];
            }

            //pad with nul characters to end on 4-byte boundary
            m_DataOffset += ((temp.Length + 3) & ~3) - temp.Length;
        }

        /// <summary>
        /// Stores raw bytes with the same layout and ordering rules as WriteString: BYTE type, the
        /// byte count as length, no terminator, padded to 4. An empty array adds a descriptor with
        /// length 0 and no data bytes.
        /// </summary>
        public void WriteByteArray(int anIndex, byte[] bArray)
        {
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((bArray.Length >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((bArray.Length >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((bArray.Length >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((bArray.Length >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_BYTE >> 0) & 0xFF);

            m_CurrentArgumentCount++;

            if (bArray.Length + 3 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(bArray.Length + 3);
            }

            for (int i = 0; i < bArray.Length; ++i)
            {
                m_DataBuffer[m_DataOffset++] = bArray[i];
            }

            //pad with nul characters to end on 4-byte boundary
            m_DataOffset += ((bArray.Length + 3) & ~3) - bArray.Length;
        }

        /// <summary>
        /// Stores bytes as a STRING-typed argument. The length excludes the nul written after the
        /// bytes, and the padding covers the bytes plus the nul. This is the layout DataItemOffset
        /// expects for STRING and that ReadCharArray and ReadByteArray decode. Example: 5 bytes
        /// plus the nul take 6, padded to 8.
        /// </summary>
        public void WriteByteArrayAsCHAR(int anIndex, byte[] bArray)
        {
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((bArray.Length >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((bArray.Length >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((bArray.Length >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((bArray.Length >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> 0) & 0xFF);

            m_CurrentArgumentCount++;

            // One extra byte is reserved for the nul, hence + 4 rather than + 3.
            if (bArray.Length + 4 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(bArray.Length + 4);
            }

            for (int i = 0; i < bArray.Length; ++i)
            {
                m_DataBuffer[m_DataOffset++] = bArray[i];
            }
            m_DataBuffer[m_DataOffset++] = 0; //nul terminate it for consistency

            //pad with nul characters to end on 4-byte boundary. "+1" accounts for the null terminator
            //that is positioned outside of the length, so this aligns with the behavior in WriteCharArray.
            m_DataOffset += ((bArray.Length + 1 + 3) & ~3) - (bArray.Length + 1);
        }

        /// <summary>
        /// Grows the data buffer by enough whole 8 KB blocks to fit at least length more bytes,
        /// copying the existing contents. Example: a full 8192-byte buffer asked for 10000 bytes
        /// grows by (10000 / 8192 + 1) * 8192 = 16384, to 24576. The growth depends only on the
        /// request size, not on the free space already left.
        /// </summary>
        private void IncreaseDataBuffer(int length)
        {
            byte[] temp = new byte[m_DataBuffer.Length + (((int)(length / m_UNIRPC_DEFAULT_DATA_SIZE) + 1) * m_UNIRPC_DEFAULT_DATA_SIZE)];

            Array.Copy(m_DataBuffer, 0, temp, 0, m_DataBuffer.Length);

            m_DataBuffer = temp;
        }

        /// <summary>
        /// Writes characters as a STRING argument by keeping only the low 8 bits of each char,
        /// appending a nul, and recording the character count without the nul as the length.
        /// Characters above 0xFF lose their high byte; for example, U+0141 is stored as 0x41.
        /// </summary>
        public void WriteCharArray(int anIndex, char[] aCharArray)
        {
            //validate index
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //populate the argument
            byte[] temp = new byte[aCharArray.Length + 1]; // add 1 for null character
            int i = 0;
            for (; i < aCharArray.Length; ++i)
            {
                temp[i] = (byte)(aCharArray[i] & 0xFF);
            }
            temp[aCharArray.Length] = 0;//add nul

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)(((temp.Length - 1) >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)(((temp.Length - 1) >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)(((temp.Length - 1) >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)(((temp.Length - 1) >> 0) & 0xFF);

            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_STRING >> 0) & 0xFF);

            //add the argument
            m_CurrentArgumentCount++;

            // temp already includes the nul, so temp.Length + 3 covers both content and padding.
            // Example: 5 characters give a 6-byte temp and advance the offset by 8.
            if (temp.Length + 3 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(temp.Length + 3);
            }

            for (i = 0; i < temp.Length; ++i)
            {
                m_DataBuffer[m_DataOffset++] = temp[i];
            }

            //pad with nul characters to end on 4-byte boundary
            m_DataOffset += ((temp.Length + 3) & ~3) - temp.Length;
        }

        /// <summary>
        /// Stores one double as its IEEE 754 bit pattern, most significant byte first, with
        /// descriptor length 1 and type DOUBLE; its 8 bytes keep the 4-byte alignment, so no
        /// padding is added. Example: 1.0 has bits 0x3FF0000000000000 and is written as 3F F0 00 00
        /// 00 00 00 00.
        /// </summary>
        public void WriteDouble(int anIndex, double aDouble)
        {
            //validate index
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((m_UNIRPC_DOUBLE_LENGTH >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((m_UNIRPC_DOUBLE_LENGTH >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((m_UNIRPC_DOUBLE_LENGTH >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((m_UNIRPC_DOUBLE_LENGTH >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE >> 0) & 0xFF);

            //add the argument
            m_CurrentArgumentCount++;

            if (8 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(8);
            }

            long tdouble = BitConverter.DoubleToInt64Bits(aDouble);
            //bit shift values for double are different from int, so return those.
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 56) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 48) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 40) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 32) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 16) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 8) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 0) & 0xFF);
        }

        /// <summary>
        /// Stores the element count as the length and each element as 8 big-endian bytes in order,
        /// matching ReadDoubleArray and DataItemOffset's rule of 8 bytes per element. An empty
        /// array writes only a descriptor.
        /// </summary>
        public void WriteDoubleArray(int anIndex, double[] aDouble)
        {
            //validate index
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((aDouble.Length >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((aDouble.Length >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((aDouble.Length >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((aDouble.Length >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY >> 0) & 0xFF);

            //add the argument
            m_CurrentArgumentCount++;

            if (aDouble.Length * 8 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(aDouble.Length * 8);
            }

            long tdouble;
            for (int i = 0; i < aDouble.Length; ++i)
            {
                tdouble = BitConverter.DoubleToInt64Bits(aDouble[i]);
                //bit shift values for double are different from int, so return those.
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 56) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 48) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 40) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 32) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> m_UNIRPC_HEADER_SIZE) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 16) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 8) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((tdouble >> 0) & 0xFF);
            }
        }

        /// <summary>
        /// Stores one 32-bit integer big-endian with descriptor length 1 and type INT; its 4 bytes
        /// keep the data aligned without padding. Example: -2 is written as FF FF FF FE.
        /// </summary>
        public void WriteInteger(int anIndex, int anInteger)
        {
            //validate index
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((m_UNIRPC_INT_LENGTH >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((m_UNIRPC_INT_LENGTH >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((m_UNIRPC_INT_LENGTH >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((m_UNIRPC_INT_LENGTH >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_INT >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_INT >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_INT >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_INT >> 0) & 0xFF);

            //add the argument
            m_CurrentArgumentCount++;

            if (4 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(4);
            }

            m_DataBuffer[m_DataOffset++] = (byte)((anInteger >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((anInteger >> 16) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((anInteger >> 8) & 0xFF);
            m_DataBuffer[m_DataOffset++] = (byte)((anInteger >> 0) & 0xFF);
        }

        /// <summary>
        /// Stores the element count as the length and 4 big-endian bytes per element, the layout
        /// that ReadIntegerArray and DataItemOffset's rule of 4 bytes per element expect.
        /// </summary>
        public void WriteArrayInteger(int anIndex, int[] anInteger)
        {
            //validate index
            if (anIndex == 0)
            {
                ResetData();
            }
            else if (anIndex != m_CurrentArgumentCount)
            {
                string error_message = "All packet arguments must be inserted in order, starting with zero.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }
            else if (anIndex >= m_UNIRPC_MAX_PACKET_ARGS)
            {
                string error_message = "A maximum of " + m_UNIRPC_MAX_PACKET_ARGS + " packet arguments are supported.";
                error_message += UniRPCErrorMessage.GetErrorMessage(UniRPCErrorMessage.ERROR_BADPACKETOPERATION);
                UniRPCPacketException tmp = new UniRPCPacketException(error_message);
                tmp.Data[UciResource.ERROR_CODE] = UniRPCErrorMessage.ERROR_BADPACKETOPERATION;
                throw tmp;
            }

            //add the length to the dataInfoBuffer
            m_DataInfoBuffer[anIndex * 8 + 0] = (byte)((anInteger.Length >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 1] = (byte)((anInteger.Length >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 2] = (byte)((anInteger.Length >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 3] = (byte)((anInteger.Length >> 0) & 0xFF);

            //populate the argument
            m_DataInfoBuffer[anIndex * 8 + 4 + 0] = (byte)((m_UNIRPC_ARG_TYPE_INT_ARRAY >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 1] = (byte)((m_UNIRPC_ARG_TYPE_INT_ARRAY >> 16) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 2] = (byte)((m_UNIRPC_ARG_TYPE_INT_ARRAY >> 8) & 0xFF);
            m_DataInfoBuffer[anIndex * 8 + 4 + 3] = (byte)((m_UNIRPC_ARG_TYPE_INT_ARRAY >> 0) & 0xFF);

            //add the argument
            m_CurrentArgumentCount++;

            if (anInteger.Length * 4 > (m_DataBuffer.Length - m_DataOffset))
            {
                IncreaseDataBuffer(anInteger.Length * 4);
            }

            for (int i = 0; i < anInteger.Length; ++i)
            {
                m_DataBuffer[m_DataOffset++] = (byte)((anInteger[i] >> m_UNIRPC_HEADER_SIZE) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((anInteger[i] >> 16) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((anInteger[i] >> 8) & 0xFF);
                m_DataBuffer[m_DataOffset++] = (byte)((anInteger[i] >> 0) & 0xFF);
            }
        }

        /// <summary>
        /// Places the type big-endian in the four header bytes starting at
        /// m_UNIRPC_MESSAGE_TYPE_OFFSET. ResetHeader runs only in the constructor, so the value
        /// stays for later sends until it is rewritten or a received header replaces it.
        /// </summary>
        public void WriteMessageType(int aType)
        {
            m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 0] = (byte)((aType >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 1] = (byte)((aType >> 16) & 0xFF);
            m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 2] = (byte)((aType >> 8) & 0xFF);
            m_HeaderBuffer[m_UNIRPC_MESSAGE_TYPE_OFFSET + 3] = (byte)((aType >> 0) & 0xFF);
        }

        /// <summary>
        /// Places the return code big-endian in header bytes 16-19, read back by ReadReturnCode.
        /// Like the message type, it stays in the header for later sends until it is rewritten or a
        /// received header replaces it.
        /// </summary>
        public void WriteReturnCode(int aReturnCode)
        {
            m_HeaderBuffer[16] = (byte)((aReturnCode >> m_UNIRPC_HEADER_SIZE) & 0xFF);
            m_HeaderBuffer[17] = (byte)((aReturnCode >> 16) & 0xFF);
            m_HeaderBuffer[18] = (byte)((aReturnCode >> 8) & 0xFF);
            m_HeaderBuffer[19] = (byte)((aReturnCode >> 0) & 0xFF);
        }

        private void Dump(int debugLevel)
        {
            string outStri;
            if (debugLevel > 5)
            {

                if (debugLevel > 7)
                {
                    for (int i = 0; i < m_HeaderBuffer.Length; i++)
                    {
                        outStri = Convert.ToString((m_HeaderBuffer[i] & 0xFF), 16);
                        if (outStri.Length == 1)
                        {
                        }
                        if ((i + 1) % 4 == 0)
                        {
                        }
                    }
                }
                if (m_IsEncrypted && m_IsCompressed)
                {

                }
                else if (m_IsEncrypted)
                {

                }
            }

            if (debugLevel > 3)
            {
                if (debugLevel > 7)
                {
                    for (int i = 0; i < (m_CurrentArgumentCount * 8); i++)
                    {
                        outStri = Convert.ToString((m_DataInfoBuffer[i] & 0xFF), 16);
                        if (outStri.Length == 1)
                        {
                        }
                        if ((i + 1) % 4 == 0)
                        {
                            if (((i + 1) % m_UNIRPC_HEADER_SIZE == 0) && (((i + 1) < (m_CurrentArgumentCount * 8))))
                            {
                            }
                        }
                    }
                    for (int i = 0; i < m_DataOffset; i++)
                    {
                        outStri = Convert.ToString((m_DataBuffer[i] & 0xFF), 16);
                        if (outStri.Length == 1)
                        {
                        }
                        if ((i + 1) % 4 == 0)
                        {
                            if ((i + 1) % m_UNIRPC_HEADER_SIZE == 0)
                            {
                            }
                        }
                    }

                    if (debugLevel > 8)
                    {
                        for (int i = 0; i < m_DataBufferEncrypted.Length; i++)
                        {
                            outStri = Convert.ToString((m_DataBufferEncrypted[i] & 0xFF), 16);
                            if (outStri.Length == 1)
                            {
                            }
                            if ((i + 1) % 4 == 0)
                            {
                                if ((i + 1) % m_UNIRPC_HEADER_SIZE == 0)
                                {
                                }
                            }
                        }

                        for (int i = 0; i < m_DataBufferCompressed.Length; i++)
                        {
                            outStri = Convert.ToString((m_DataBufferCompressed[i] & 0xFF), 16);
                            if (outStri.Length == 1)
                            {
                            }
                            if ((i + 1) % 4 == 0)
                            {
                                if ((i + 1) % m_UNIRPC_HEADER_SIZE == 0)
                                {
                                }
                            }
                        }
                    }
                }

                for (int i = 0; i < m_CurrentArgumentCount; i++)
                {
                    int length = ((m_DataInfoBuffer[i * 8 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                               + ((m_DataInfoBuffer[i * 8 + 1] & 0xFF) << 16)
                               + ((m_DataInfoBuffer[i * 8 + 2] & 0xFF) << 8)
                               + ((m_DataInfoBuffer[i * 8 + 3] & 0xFF) << 0);

                    int type = ((m_DataInfoBuffer[i * 8 + 4 + 0] & 0xFF) << m_UNIRPC_HEADER_SIZE)
                             + ((m_DataInfoBuffer[i * 8 + 4 + 1] & 0xFF) << 16)
                             + ((m_DataInfoBuffer[i * 8 + 4 + 2] & 0xFF) << 8)
                             + ((m_DataInfoBuffer[i * 8 + 4 + 3] & 0xFF) << 0);

                    try
                    {
                        switch (type)
                        {
                            case m_UNIRPC_ARG_TYPE_INT:
                                {
                                    break;
                                }
                            case m_UNIRPC_ARG_TYPE_DOUBLE:
                                {
                                    break;
                                }
                            case m_UNIRPC_ARG_TYPE_STRING:
                                {
                                    char[] tchar = ReadCharArray(i);
                                    break;
                                }
                            case m_UNIRPC_ARG_TYPE_INT_ARRAY:
                                {
                                    int[] tInteger = ReadIntegerArray(i);
                                    for (int j = 0; j < tInteger.Length; j++)
                                    {
                                    }
                                    break;
                                }
                            case m_UNIRPC_ARG_TYPE_DOUBLE_ARRAY:
                                {
                                    double[] tDouble = ReadDoubleArray(i);
                                    for (int j = 0; j < tDouble.Length; j++)
                                    {
                                    }
                                    break;
                                }
                            case m_UNIRPC_ARG_TYPE_BYTE:
                                {
                                    break;
                                }
                        }
                    }
                    catch (UniRPCPacketException)
                    {
                    }
                }
            }
        }
    }
}
