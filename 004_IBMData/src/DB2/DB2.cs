using System;
using System.Data;
using System.Data.Common;
using System.Data.OleDb;
using System.EnterpriseServices;
using System.IO;
using System.Text;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Xml;
using Microsoft.Win32;

using UnsafeNativeMethods=IBM.Data.DB2.UnsafeNativeMethods;
using SafeNativeMethods=IBM.Data.SafeNativeMethods;

namespace IBM.Data.DB2
{
	// SECTION: C Native Buffer. All interop memory should be accessed through this class. All marshalling of blittable
	// values is done through this class.
	internal sealed class CNativeBuffer
	{
		internal IntPtr _buffer;
		internal IntPtr _pool;
		internal int _bufferlen;
		internal bool _memowner;

		public CNativeBuffer (int initialsize)
		{
			_bufferlen = initialsize;
			_memowner = false;
			_pool = IntPtr.Zero;
		}

		public CNativeBuffer (int size, IntPtr pmem)
		{
			_bufferlen = size;
			_buffer = pmem;
			_memowner = false;
			_pool = IntPtr.Zero;
		}

		public IntPtr Ptr {
			// Memory is allocated lazily on first access and is then owned and freed by this
			// object. Only the first 64 bytes, or fewer for a smaller buffer, are zeroed.
			get {
				if (_buffer == IntPtr.Zero) {
					int rc = UnsafeNativeMethods.DB232.nmpAllocMem (_pool, (int) _bufferlen, ref _buffer);
					if (rc != 0)
					    throw ADP.TraceException(new OutOfMemoryException());
					SafeNativeMethods.ZeroMemory(_buffer, Math.Min(64, _bufferlen));
					_memowner = true;
				}
				return _buffer;
			}
		}

		public int Length {
			get { return _bufferlen; }
		}

		/// <summary>
		/// Grows only; a request no larger than the current length does nothing. Contents are not
		/// kept. Owned memory is reallocated at once. A foreign pointer is dropped so the next Ptr
		/// call allocates owned memory. With no buffer yet, only the length is recorded. Callers
		/// must read Ptr again afterwards.
		/// </summary>
		public void EnsureAlloc (int cb)
		{
			if (_bufferlen < cb) {
				if (IntPtr.Zero != _buffer) {
					if (_memowner) {
						UnsafeNativeMethods.DB232.nmpFreeMem(_buffer);
						int rc = UnsafeNativeMethods.DB232.nmpAllocMem (_pool, (int) cb, ref _buffer);
						if (rc != 0)
						    throw ADP.TraceException(new OutOfMemoryException());
					}
					else
						_buffer = IntPtr.Zero;
				}
				_bufferlen = cb;
				GC.KeepAlive (this); // We must keep this object alive since the GC finalizer frees the _buffer member
			}
		}

		~CNativeBuffer() {
			// Finalizer
			Dispose(false);
		}

		public void Dispose() {
			// Dispose
			Dispose(true);
		}

		/// <summary>
		/// Only owned memory is freed; a pointer passed to the constructor is just cleared.
		/// Clearing _buffer makes any later call, including the one from the finalizer, do nothing.
		/// </summary>
		public void Dispose(bool disposing) {
			// dispose
			if (_buffer != IntPtr.Zero) {
				if (_memowner) {
					UnsafeNativeMethods.DB232.nmpFreeMem(_buffer);
					_memowner = false;
				}
				_buffer = IntPtr.Zero;
				GC.KeepAlive (this); // We must keep this object alive since the GC finalizer frees the _buffer member
			}
		}


		public Object MarshalToManaged (DB232.SQL_C sqlctype, int cb)
		{
			IntPtr pbuf = Ptr;
			switch (sqlctype)
			{
			case DB232.SQL_C.DECIMAL_OLEDB :
				return Marshal.PtrToStructure (pbuf, typeof(decimal));
			case DB232.SQL_C.TYPE_TIMESTAMP :
				// The timestamp layout is six Int16 fields (year, month, day, hour, minute,
				// second) and an Int32 fraction in nanoseconds at byte 12. Dividing by 1,000,000
				// keeps whole milliseconds, so 123,456,789 ns becomes 123 ms.
				return new DateTime ((int) Marshal.ReadInt16 (pbuf, 0),
									 (int) Marshal.ReadInt16 (pbuf, 2),
									 (int) Marshal.ReadInt16 (pbuf, 4),
									 (int) Marshal.ReadInt16 (pbuf, 6),
									 (int) Marshal.ReadInt16 (pbuf, 8),
									 (int) Marshal.ReadInt16 (pbuf, 10),
									 (int) Marshal.ReadInt32 (pbuf, 12) / 1000000);
			case DB232.SQL_C.TYPE_DATE :
				return new DateTime ((int) Marshal.ReadInt16 (pbuf, 0),
									 (int) Marshal.ReadInt16 (pbuf, 2),
									 (int) Marshal.ReadInt16 (pbuf, 4));
			case DB232.SQL_C.TYPE_TIME :
				return new TimeSpan ((int) Marshal.ReadInt16 (pbuf, 0),
									 (int) Marshal.ReadInt16 (pbuf, 2),
									 (int) Marshal.ReadInt16 (pbuf, 4));
            case DB232.SQL_C.WCHAR:
            {
				// A negative cb means the length is unknown, so the text is read up to its null
				// terminator.
				if (cb<0)
				{
					String strUni = Marshal.PtrToStringUni(pbuf);
					return strUni;
				}
				// A non-negative cb is a byte count, halved to get UTF-16 chars. The cap leaves
				// room for a 2-byte terminator: cb = 10 with Length = 8 gives min(5, 3) = 3 chars.
				cb = Math.Min ((int) cb / 2, (int)(this.Length-2)/2) ;
				return Marshal.PtrToStringUni (pbuf, (int) cb);
            }
            case DB232.SQL_C.CHAR :
            case DB232.SQL_C.BINARY:
            {
				if (sqlctype == DB232.SQL_C.CHAR && cb<0)
				{
					String strAnsi = Marshal.PtrToStringAnsi(pbuf);
					return strAnsi; 
				}
				cb = Math.Min ((int) cb, (int) Length);
					byte[] ba = new byte[cb];
					Marshal.Copy (pbuf, ba, 0, cb);
				   return (ba);
            }
            case DB232.SQL_C.SSHORT :
            	return Marshal.PtrToStructure (pbuf, typeof(short));
            case DB232.SQL_C.SLONG :
            	return Marshal.PtrToStructure (pbuf, typeof(int));
            case DB232.SQL_C.SBIGINT :
            	return Marshal.PtrToStructure (pbuf, typeof(long));
            case DB232.SQL_C.BIT :
            {
            	byte x = Marshal.ReadByte (pbuf);
            	return x!=0;
            }
            case DB232.SQL_C.REAL :
            	return Marshal.PtrToStructure (pbuf, typeof(float));
            case DB232.SQL_C.DOUBLE :
            	return Marshal.PtrToStructure (pbuf, typeof(double));
            case DB232.SQL_C.UTINYINT :
            	return Marshal.ReadByte (pbuf);
            case DB232.SQL_C.GUID :
            {
				return Marshal.PtrToStructure (pbuf, typeof(Guid));
            }
            case DB232.SQL_C.NUMERIC :
            {
            	// Reads the same NUMERIC layout that MarshalToNative writes: only the low 12 of
            	// the 16 magnitude bytes are used, byte 2 equal to 0 means negative, and byte 1 is
            	// the scale.
            	return new decimal ((int)Marshal.ReadInt32 (pbuf, 3),
									(int)Marshal.ReadInt32 (pbuf, 7),
									(int)Marshal.ReadInt32 (pbuf, 11),
									((int)Marshal.ReadByte (pbuf, 2) == 0),
									(byte)Marshal.ReadByte (pbuf, 1));
            }
            default :
				throw ODC.UnknownSQLCType (sqlctype);
            }
		}

		internal void MarshalToNative(Object value, DB232.SQL_C sqlctype, byte precision)
  		{
			IntPtr pbuf = Ptr;

			switch (sqlctype)
			{
			case DB232.SQL_C.DECIMAL_OLEDB :
				{
					Marshal.StructureToPtr (value, pbuf, false);
				}
				break;
			case DB232.SQL_C.TYPE_TIMESTAMP :
				{
					DateTime dt = (DateTime) value;
					Marshal.WriteInt16 (pbuf, 0, (Int16) dt.Year);
					Marshal.WriteInt16 (pbuf, 2, (Int16) dt.Month);
					Marshal.WriteInt16 (pbuf, 4, (Int16) dt.Day);
					Marshal.WriteInt16 (pbuf, 6, (Int16) dt.Hour);
					Marshal.WriteInt16 (pbuf, 8, (Int16) dt.Minute);
					Marshal.WriteInt16 (pbuf, 10, (Int16) dt.Second);
					// Milliseconds become nanoseconds, so 999 ms is written as 999,000,000, which
					// fits in an Int32. Ticks below one millisecond are dropped.
					Marshal.WriteInt32 (pbuf, 12, dt.Millisecond * 1000000);
				}
				break;
			case DB232.SQL_C.TYPE_DATE :
				{
					DateTime dt = (DateTime) value;
					Marshal.WriteInt16 (pbuf, 0, (Int16) dt.Year);
					Marshal.WriteInt16 (pbuf, 2, (Int16) dt.Month);
					Marshal.WriteInt16 (pbuf, 4, (Int16) dt.Day);
				}
				break;
			case DB232.SQL_C.TYPE_TIME :
				{
					TimeSpan ts = (TimeSpan) value;
					// Only the Hours, Minutes and Seconds components are written. Days and
					// fractions of a second are not.
					Marshal.WriteInt16 (pbuf, 0, (Int16) ts.Hours);
					Marshal.WriteInt16 (pbuf, 2, (Int16) ts.Minutes);
					Marshal.WriteInt16 (pbuf, 4, (Int16) ts.Seconds);
				}
				break;
			case DB232.SQL_C.WCHAR : 
				{
					char[] ca = ((String) value).ToCharArray ();
					// "abc" needs (3 + 1) * 2 = 8 bytes, and the 2-byte terminator goes at byte 6.
					EnsureAlloc ((ca.Length + 1) * 2); // 1 extra for trailing null term
					pbuf = Ptr;
					Marshal.Copy (ca, 0, pbuf, ca.Length);
					Marshal.WriteInt16(pbuf, (ca.Length) * 2, 0);
				}
				break;
			case DB232.SQL_C.BINARY :
				{
					byte[] ba = (byte[]) value;
					EnsureAlloc (ba.Length + 1); // 1 extra for trailing null term
					pbuf = Ptr;
					Marshal.Copy (ba, 0, pbuf, ba.Length);
				}
				break;
			case DB232.SQL_C.CHAR :
				{
					if (value.GetType() == typeof(System.String))
					{
							char[] ca = ((String) value).ToCharArray ();
							byte[] ba = new byte[ca.Length + 1];
							EnsureAlloc (ba.Length);
							int x;
							for (x = 0; x < ca.Length; x++)					// Hack, only accepts
								ba[x] = (byte) ca[x];					    // ASCII characters
							ba[x] = 0;
							pbuf = Ptr;
							Marshal.Copy (ba, 0, pbuf, ba.Length);
					}
					else
					{
						    byte[] ba = (byte[]) value;
							EnsureAlloc(ba.Length + 1);
							pbuf = Ptr;
							Marshal.Copy(ba,0, pbuf, ba.Length);
					}
				}
				break;
			// Fixed-size types are written at the current buffer size, so the buffer must already
			// be at least as large as the type.
			case DB232.SQL_C.SSHORT :
				Marshal.WriteInt16 (pbuf, (Int16) value);
				break;
			case DB232.SQL_C.SLONG :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case DB232.SQL_C.SBIGINT :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case DB232.SQL_C.BIT :
				Marshal.WriteByte (pbuf, (byte) ((bool) value ? 1 : 0));
				break;
			case DB232.SQL_C.REAL :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case DB232.SQL_C.DOUBLE :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case DB232.SQL_C.UTINYINT :
				Marshal.WriteByte (pbuf, (byte) value);
				break;
			case DB232.SQL_C.GUID :
			{
				Marshal.StructureToPtr (value, pbuf, false);
				break;
 			}
			// The NUMERIC layout is byte 0 precision, byte 1 scale, byte 2 sign (1 positive, 0
			// negative), then a 16-byte little-endian magnitude from byte 3. Decimal.GetBits gives
			// the scale in byte 2 of bits[3] and the sign in its high byte, so 12.34m writes scale
			// 2, sign 1 and 1234 at byte 3. A decimal holds only 96 bits, so the top 4 magnitude
			// bytes are always zero.
			case DB232.SQL_C.NUMERIC : {
				int[] bits = Decimal.GetBits ((decimal) value);
				byte[] bytes = BitConverter.GetBytes(bits[3]);
				Marshal.WriteByte (pbuf, (int) 0, precision);
				Marshal.WriteByte (pbuf, (int) 1, bytes[2]);
				Marshal.WriteByte (pbuf, (int) 2, (byte)((bytes[3] == 0) ? 1 : 0));
				Marshal.WriteInt32 (pbuf, (int)3, bits[0]);
				Marshal.WriteInt32 (pbuf, (int)7, bits[1]);
				Marshal.WriteInt32 (pbuf, (int)11, bits[2]);
				Marshal.WriteInt32 (pbuf, (int)15, (int) 0);
				break;
			}
			default :
				throw ODC.UnknownSQLCType (sqlctype);
			}
		}
	}
	// END CNativeBuffer

#if COPIES_OF_009 // DB2XmlTextReader, DB2Stream: copies, built from 009 DB2/Core/DB2XmlTextReader.cs, DB2Stream.cs
	// SECTION: Class that implements the XmlTextReader

	internal sealed class DB2XmlTextReader : XmlTextReader
	{
		internal
		DB2XmlTextReader (DB2Stream stream) : base (stream)
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824739u);
			if (bTrace)
			  DB2Trace.PDExit (446824739u, 0, retcode);
		}


		internal
		DB2XmlTextReader (DB2TextReader treader) : base (treader)
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824740u);
			if (bTrace)
			  DB2Trace.PDExit (446824740u, 0, retcode);
		}

		~DB2XmlTextReader ()
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824741u);
			if (bTrace)
			  DB2Trace.PDExit (446824741u, 0, retcode);
		}
	}

	// END CLASS DB2XmlTextReader

	// SECTION: Class that implements the Stream
	internal sealed class DB2Stream : Stream
	{
		// Member variables
		private DB2DataReader m_datareader = null;
		private int m_iCol = 0;
		private int m_iSourceBufferPos = 0;
		private int m_iRootTagStartPos = 0;
		private int m_iRootTagEndPos = 0;
		private int m_iInitBufPos = 0;
		private byte[] m_bytes = null;
		private byte[] m_initialBuf = null;
		private byte[] m_rootTagStartBytes = null;
		private byte[] m_rootTagEndBytes = null;
		private bool m_bCloseDataReader = false;
		private bool m_bEOF = false;
		private bool m_bIsXml = false;
		private bool m_bRootTagStart = false;
		private bool m_bInitBufBytesRemain = false;
		private const int INIT_BUFFER_SIZE = 100;

		private bool _bCanRead = true;
		private bool _bCanSeek = false;
		private bool _bCanWrite = false;



		// Creates a new stream
		internal
		DB2Stream (DB2DataReader reader, int column, bool bCloseDR, bool bIsXml)
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry1 (446824649u, 11u, 0, column);

			// The column must exist and be binary or XML typed.
			if (column < reader.FieldCount)
			{
				m_datareader = reader;
				m_iCol = column;
				if (m_datareader.GetFieldType (m_iCol) != typeof(byte[]) && m_datareader.GetDB2Type(m_iCol) != DB2Type.Xml)
				{
					throw ADP.NotSupported();
				}
			}
			else
			{
				throw ADP.IndexOutOfRange(column);
			}
			m_bCloseDataReader = bCloseDR;
			m_bIsXml = bIsXml;
			if (reader.RootTagStart != null && reader.RootTagEnd != null)
			{
				// Encoded as UTF-16LE here. Read re-encodes them once the byte-order mark of the
				// data is known.
				m_rootTagStartBytes = Encoding.Unicode.GetBytes (reader.RootTagStart);
				m_rootTagEndBytes = Encoding.Unicode.GetBytes (reader.RootTagEnd);
			}

			if (bTrace)
			  DB2Trace.PDExit (446824649u, 0, retcode);
		}

		internal
		DB2Stream (byte[] paramvalue)
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446825529u);

			// With no data reader, Read serves bytes from this array instead of a column.
			m_bytes = paramvalue;
			if (bTrace)
			  DB2Trace.PDData1 (446825529u, 10u, 11u, 0, paramvalue.Length);

			if (bTrace)
			  DB2Trace.PDExit (446825529u, 0, retcode);
		}


		// Support methods
		public override int Read ( byte[] targetBuffer,
			int offset, int count )
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry2 (446824658u, 11u, 0, count, 11u, 0, offset);
			if (targetBuffer == null)
				throw ADP.TraceException(new NullReferenceException());
			if (offset < 0)
				throw ADP.ArgumentOutOfRange("Offset");
			if (count < 0)
				throw ADP.ArgumentOutOfRange("Count");

			int iResult = 0;
			int iBytesRead = 0;
			int iByteCount = 0;
			int iBufLen = 0;
			int iLenRemain = 0;
			string strOpenMarker = "<?";
			string strCloseMarker = "?>";
			Encoding srcEncoding = Encoding.Unicode;

			if (!m_bEOF)
			{
				// Until a column byte has been read: up to 100 bytes of the column are read ahead to
				// detect a byte-order mark and an XML declaration before the root start tag is inserted.
				if (m_iSourceBufferPos == 0 && m_rootTagStartBytes != null && m_rootTagEndBytes != null)
				{
					iBufLen = Math.Min(count, INIT_BUFFER_SIZE);
					if (bTrace)
					  DB2Trace.PDData1 (446824658u, 10u, 11u, 0, iBufLen);

					m_initialBuf = new byte[iBufLen];
					if (m_datareader != null)
					{
						if (bTrace)
						  retcode |= 0x00000001;

					   iBytesRead = (int) m_datareader.GetBytes(m_iCol, m_iSourceBufferPos, m_initialBuf, 0, iBufLen);
					}
					else
					{
						if (bTrace)
						  retcode |= 0x00000002;

						iByteCount = Math.Min(m_bytes.Length, iBufLen);
						if (bTrace)
						  DB2Trace.PDData1 (446824658u, 20u, 11u, 0, iByteCount);

						Array.Copy(m_bytes, 0, m_initialBuf, 0, iByteCount);
						iBytesRead = iByteCount;
					}
					m_iSourceBufferPos += iBytesRead;
					if (bTrace)
					  DB2Trace.PDData1 (446824658u, 30u, 11u, 0, m_iSourceBufferPos);

					if (iBytesRead < m_initialBuf.Length)
					{
						byte[] readBytes = new byte[iBytesRead];
						Array.Copy(m_initialBuf, 0, readBytes, 0, iBytesRead);
						m_initialBuf = readBytes;
					}

					// An empty column still yields a well-formed document made of just the root
					// start and end tags, written from offset and limited to count. A start tag cut
					// short is finished on the next call; m_iRootTagEndPos records how much of the
					// end tag went out, so the end-tag step below sends only the rest.
					if (iBytesRead == 0)
					{
						iResult = Math.Min(count, m_rootTagStartBytes.Length - m_iRootTagStartPos);
						Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, iResult);
						m_iRootTagStartPos += iResult;
						count -= iResult;
						if (m_iRootTagStartPos == m_rootTagStartBytes.Length)
						{
							m_bEOF = true;
							CloseDataReader();
							m_iRootTagEndPos = Math.Min(count, m_rootTagEndBytes.Length);
							Array.Copy(m_rootTagEndBytes, 0, targetBuffer, offset + iResult, m_iRootTagEndPos);
							iResult += m_iRootTagEndPos;
							count -= m_iRootTagEndPos;
						}
						if (bTrace)
						  retcode |= 0x00000010;

						if (bTrace)
						  DB2Trace.PDExit (446824658u, iResult, retcode);
						return iResult;
					}

					// Root tags start as UTF-16LE. They stay that way for an FF FE mark, are
					// converted to big-endian for FE FF, and to UTF-8 for EF BB BF or when no mark
					// is present but the column is XML. The mark itself is skipped by
					// m_iInitBufPos.
					if (iBytesRead >= 3)
					{
						if (m_initialBuf[0] == 0xFF && m_initialBuf[1] == 0xFE)
						{
							if (bTrace)
							  retcode |= 0x00000020;

							m_iInitBufPos += 2;
						}
						else
						{
							if (m_initialBuf[0] == 0xFE && m_initialBuf[1] == 0xFF)
							{
								if (bTrace)
								  retcode |= 0x00000040;

								m_rootTagStartBytes = Encoding.Convert (Encoding.Unicode, Encoding.BigEndianUnicode, m_rootTagStartBytes);
								m_rootTagEndBytes = Encoding.Convert (Encoding.Unicode, Encoding.BigEndianUnicode, m_rootTagEndBytes);
								srcEncoding = Encoding.BigEndianUnicode;
								m_iInitBufPos += 2;
							}
							else
							{
								bool bUTF8Found = false;
								if (m_initialBuf[0] == 0xEF && m_initialBuf[1] == 0xBB && m_initialBuf[2] == 0xBF)
								{
									if (bTrace)
									  retcode |= 0x00000080;

									bUTF8Found = true;
									m_iInitBufPos += 3;
								}
								if (bUTF8Found || m_bIsXml)
								{
									if (bTrace)
									  retcode |= 0x00000080;

									m_rootTagStartBytes = Encoding.Convert (Encoding.Unicode, Encoding.UTF8, m_rootTagStartBytes);
									m_rootTagEndBytes = Encoding.Convert (Encoding.Unicode, Encoding.UTF8, m_rootTagEndBytes);
									srcEncoding = Encoding.UTF8;
								}
							}
						}
					}

					// The BOM and any leading <? ... ?> declaration are sent before the root start
					// tag, because an XML declaration must come first in a document.
					byte[] MyTempBytes = Encoding.Convert (srcEncoding, Encoding.Unicode, m_initialBuf, m_iInitBufPos, iBytesRead - m_iInitBufPos);
					String MyTempString = Encoding.Unicode.GetString (MyTempBytes);
					int i_OpenMarkerPos = MyTempString.IndexOf (strOpenMarker);
					int i_CloseMarkerPos = MyTempString.IndexOf (strCloseMarker);

					if (i_OpenMarkerPos != -1 && i_CloseMarkerPos != -1)
						m_iInitBufPos += srcEncoding.GetByteCount (MyTempString.Substring (0, i_CloseMarkerPos + strCloseMarker.Length));

					Array.Copy(m_initialBuf, 0, targetBuffer, offset, m_iInitBufPos);
					offset += m_iInitBufPos;
					iResult += m_iInitBufPos;
					count -= m_iInitBufPos;

					if (bTrace)
					  DB2Trace.PDData1 (446824658u, 40u, 11u, 0, iResult);

					iByteCount = Math.Min(count, m_rootTagStartBytes.Length);
					Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, iByteCount);
					m_iRootTagStartPos += iByteCount;
					offset +=  iByteCount;
					iResult += iByteCount;
					count -= iByteCount;

					if (bTrace)
					  DB2Trace.PDData1 (446824658u, 50u, 11u, 0, iResult);

					// If the caller's buffer cannot hold the whole start tag, the rest is sent on
					// later calls before any more column data.
					if (iByteCount < m_rootTagStartBytes.Length)
						m_bRootTagStart = true;

					if (iBytesRead > m_iInitBufPos)
					{
						if (count > 0)
						{
							iLenRemain = iBytesRead - m_iInitBufPos;
							iByteCount = Math.Min(count, iLenRemain);
							Array.Copy(m_initialBuf, m_iInitBufPos, targetBuffer, offset, iByteCount);
							m_iInitBufPos += iByteCount;
							iResult += iByteCount;
							offset += iByteCount;
							count -= iByteCount;

							if (bTrace)
							  DB2Trace.PDData1 (446824658u, 60u, 11u, 0, iResult);

							if (iByteCount < iLenRemain)
								m_bInitBufBytesRemain = true;
						}
					}
				}
				// Pending pieces are drained in document order: rest of the start tag, then the
				// rest of the read-ahead bytes, then new column data. This keeps the output
				// correct when count is small.
				if (m_bRootTagStart)
				{
					if (count > 0)
					{
						iLenRemain = m_rootTagStartBytes.Length - m_iRootTagStartPos;
						iByteCount = Math.Min(count, iLenRemain);
						Array.Copy(m_rootTagStartBytes, m_iRootTagStartPos, targetBuffer, offset, iByteCount);
						m_iRootTagStartPos += iByteCount;
						iResult += iByteCount;
						count -= iByteCount;
						offset += iByteCount;

						if (bTrace)
						  DB2Trace.PDData1 (446824658u, 70u, 11u, 0, iResult);

						if (iByteCount == iLenRemain)
							m_bRootTagStart = false;
					}
				}
				if(m_bInitBufBytesRemain)
				{
					if (count > 0)
					{
						iLenRemain = m_initialBuf.Length - m_iInitBufPos;
						iByteCount = Math.Min(count, iLenRemain);
						Array.Copy(m_initialBuf, m_iInitBufPos, targetBuffer, offset, iByteCount);
						m_iInitBufPos += iByteCount;
						iResult += iByteCount;
						count -= iByteCount;
						offset += iByteCount;

						if (bTrace)
						  DB2Trace.PDData1 (446824658u, 80u, 11u, 0, iResult);

						if (iByteCount == iLenRemain)
							m_bInitBufBytesRemain = false;
					}
				}
				if (m_datareader != null)
					iBytesRead = (int) m_datareader.GetBytes(m_iCol, m_iSourceBufferPos, targetBuffer, offset, count);
				else
				{
					iLenRemain = m_bytes.Length - m_iSourceBufferPos;
					iByteCount = Math.Min(iLenRemain, count);
					Array.Copy(m_bytes, m_iSourceBufferPos, targetBuffer, offset, iByteCount);
					iBytesRead = iByteCount;
				}
				m_iSourceBufferPos += iBytesRead;
				iResult += iBytesRead;
				offset += iBytesRead;
				count -= iBytesRead;

				if (bTrace)
				  DB2Trace.PDData1 (446824658u, 90u, 11u, 0, iResult);

				if (iBytesRead < count)
				{
					m_bEOF = true;
					CloseDataReader();
				}
			}
			// The end tag follows the data as space allows. m_iRootTagEndPos tracks how much has
			// been sent, so across calls it is emitted exactly once.
			if (m_rootTagEndBytes != null)
			{
				if (count > 0 && m_rootTagEndBytes.Length > m_iRootTagEndPos)
				{
					iLenRemain = m_rootTagEndBytes.Length - m_iRootTagEndPos;
					iByteCount = Math.Min(count, iLenRemain);
					Array.Copy(m_rootTagEndBytes, m_iRootTagEndPos, targetBuffer, offset, iByteCount);
					m_iRootTagEndPos += iByteCount;
					iResult += iByteCount;
					count -= iByteCount;
					offset += iByteCount;

					if (bTrace)
					  DB2Trace.PDData1 (446824658u, 90u, 11u, 0, iResult);
				}
			}
			if (bTrace)
			  DB2Trace.PDExit (446824658u, iResult, retcode);
			return iResult;
		}

		public override bool CanRead
		{
			get
			{
				bool bTrace = DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace)
				  DB2Trace.PDEntry1 (446824650u, 32u, 0, _bCanRead);
				if (bTrace)
				  DB2Trace.PDExit (446824650u, 0, retcode);
				return _bCanRead;
			}
		}

		public override bool CanSeek
		{
			get
			{
				bool bTrace = DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace)
				  DB2Trace.PDEntry1 (446824651u, 32u, 0, _bCanSeek);
				if (bTrace)
				  DB2Trace.PDExit (446824651u, 0, retcode);
				return _bCanSeek;
			}
		}

		public override bool CanWrite
		{
			get
			{
				bool bTrace = DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace)
				  DB2Trace.PDEntry1 (446824652u, 32u, 0, _bCanWrite);
				if (bTrace)
				  DB2Trace.PDExit (446824652u, 0, retcode);
				return _bCanWrite;
			}
		}

		/// <summary>
		/// The stream is forward-only: Length and Position always report 0, Seek returns 0, and
		/// Write and SetLength do nothing.
		/// </summary>
		public override long Length
		{
			get
			{
				long length = 0;
				DB2Trace.FncEntry (205);
				DB2Trace.FncRetcode (205, (int)length);
				return length;
			}
		}

		public override long Position
		{
			get
			{
				bool bTrace = DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace)
				  DB2Trace.PDEntry (446824654u);
				if (bTrace)
				  DB2Trace.PDExit (446824654u, 0, retcode);
				return 0;
			}
			set
			{
				bool bTrace = DB2Trace.IsTraceOn();
				ulong retcode = 0;
				if (bTrace)
				  DB2Trace.PDEntry (446824655u);
				if (bTrace)
				  DB2Trace.PDExit (446824655u, 0, retcode);
			}
		}

		public override void Flush()
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824656u);
			if (bTrace)
			  DB2Trace.PDExit (446824656u, 0, retcode);
		}

		public override long Seek ( long l, SeekOrigin so )
		{
			long iresult = 0;
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824657u);
			if (bTrace)
			  DB2Trace.PDExit (446824657u, (int)iresult, retcode);
			return iresult;
		}

		public override void Write ( byte[] buf, int x, int y )
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824659u);
			if (bTrace)
			  DB2Trace.PDExit (446824659u, 0, retcode);
		}

		public override void SetLength ( long length )
		{
			bool bTrace = DB2Trace.IsTraceOn();
			ulong retcode = 0;
			if (bTrace)
			  DB2Trace.PDEntry (446824660u);
			if (bTrace)
			  DB2Trace.PDExit (446824660u, 0, retcode);
		}

		// END PUBLIC METHODS AND PROPERTIES



		// HELPER METHODS

		private void CloseDataReader()
		{
			// The reader is closed only when this stream was created to own it. Both callers set
			// m_bEOF first, so the source-reading block is not entered again after the reader is
			// cleared.
			if (m_bCloseDataReader && m_datareader != null)
			{
				m_datareader.Close();
				m_datareader = null;
			}
		}
	}
	// END CLASS DB2Stream
#endif

}
