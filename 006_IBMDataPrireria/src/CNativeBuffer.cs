/*
 * Holds one block of native memory and converts values between .NET objects and the byte layouts
 * of ODBC-style C types. The block is allocated lazily: the constructor only records a size, the
 * first read of Ptr allocates it from _pool, and EnsureAlloc grows it. MarshalToNative writes a
 * value into the block and MarshalToManaged reads one back, both choosing the layout by the same
 * SQL_C type. Dispose or the finalizer frees the block only when this object allocated it.
 */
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


namespace IBM.Data.Prireria
{
	// SECTION: C Native Buffer. All interop memory should be accessed through this class. All marshalling of blittable
	// values is done through this class.
	internal sealed class CNativeBuffer
	{
		/// <summary>
		/// Native block; it stays zero until Ptr allocates it or a caller assigns one.
		/// </summary>
		internal IntPtr _buffer;
		internal IntPtr _pool;
		internal int _bufferlen;
		/// <summary>
		/// Set only when Ptr allocated _buffer. EnsureAlloc and Dispose free the block only then;
		/// otherwise they just forget the pointer.
		/// </summary>
		internal bool _memowner;

		/// <summary>
		/// No memory is taken here; initialsize only becomes the size that Ptr allocates on first
		/// use.
		/// </summary>
		public CNativeBuffer (int initialsize)
		{
			_bufferlen = initialsize;
			_memowner = false;
			_pool = IntPtr.Zero;
		}

		public IntPtr Ptr {
			get {
				if (_buffer == IntPtr.Zero) {
					int rc = UnsafeNativeMethods.Ifx32.nmpAllocMem (_pool, _bufferlen, ref _buffer);
					if (rc != 0)
					    throw ADP.TraceException(new OutOfMemoryException());
					// Only the first 64 bytes are cleared, or fewer if the block is smaller; the
					// rest holds whatever the allocator returned.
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
		/// Never shrinks: a cb no larger than Length changes nothing. An owned block is freed and
		/// replaced at once with cb bytes, losing its content. A block not owned is dropped, so the
		/// next Ptr allocates cb bytes.
		/// </summary>
		public void EnsureAlloc (int cb)
		{
			if (_bufferlen < cb) {
				if (IntPtr.Zero != _buffer) {
					if (_memowner) {
						UnsafeNativeMethods.Ifx32.nmpFreeMem(_buffer);
						int rc = UnsafeNativeMethods.Ifx32.nmpAllocMem (_pool, cb, ref _buffer);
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
		/// A second call finds _buffer zero and does nothing; the disposing flag is not read.
		/// </summary>
		public void Dispose(bool disposing) {
			// dispose
			if (_buffer != IntPtr.Zero) {
				if (_memowner) {
					UnsafeNativeMethods.Ifx32.nmpFreeMem(_buffer);
					_memowner = false;
				}
				_buffer = IntPtr.Zero;
				GC.KeepAlive (this); // We must keep this object alive since the GC finalizer frees the _buffer member
			}
		}


		/// <summary>
		/// cb is the byte length of variable-length data; a negative cb makes WCHAR and CHAR read
		/// up to a terminating null instead.
		/// </summary>
		public Object MarshalToManaged (Ifx32.SQL_C sqlctype, int cb)
		{
			IntPtr pbuf = Ptr;
			switch (sqlctype)
			{
			case Ifx32.SQL_C.DECIMAL_OLEDB :
				return Marshal.PtrToStructure (pbuf, typeof(decimal));
			case Ifx32.SQL_C.TYPE_TIMESTAMP :
				// Reads six 16-bit fields (year, month, day, hour, minute, second), then a 32-bit
				// fraction at offset 12. Dividing the fraction by 1,000,000 gives milliseconds, so
				// 250,000,000 becomes 250 and finer digits are dropped.
				return new DateTime ((int) Marshal.ReadInt16 (pbuf, 0),
									 (int) Marshal.ReadInt16 (pbuf, 2),
									 (int) Marshal.ReadInt16 (pbuf, 4),
									 (int) Marshal.ReadInt16 (pbuf, 6),
									 (int) Marshal.ReadInt16 (pbuf, 8),
									 (int) Marshal.ReadInt16 (pbuf, 10),
									 Marshal.ReadInt32 (pbuf, 12) / 1000000);
			case Ifx32.SQL_C.TYPE_DATE :
				return new DateTime ((int) Marshal.ReadInt16 (pbuf, 0),
									 (int) Marshal.ReadInt16 (pbuf, 2),
									 (int) Marshal.ReadInt16 (pbuf, 4));
			case Ifx32.SQL_C.TYPE_TIME :
				return new TimeSpan ((int) Marshal.ReadInt16 (pbuf, 0),
									 (int) Marshal.ReadInt16 (pbuf, 2),
									 (int) Marshal.ReadInt16 (pbuf, 4));
            case Ifx32.SQL_C.WCHAR:
            {
				if (cb<0)
				{
					return Marshal.PtrToStringUni(pbuf);
				}
				// Turns bytes into characters and keeps two bytes of the block for the terminator:
				// cb 10 with Length 8 gives min(5, 3) = 3 characters.
				cb = Math.Min (cb / 2, (this.Length-2)/2) ;
				return Marshal.PtrToStringUni (pbuf, cb);
            }
            case Ifx32.SQL_C.CHAR :
            case Ifx32.SQL_C.BINARY:
            {
				if (sqlctype == Ifx32.SQL_C.CHAR && cb<0)
				{
					return Marshal.PtrToStringAnsi(pbuf);
				}
				// A CHAR with a known length comes back as a byte array, not a string, cut to the
				// block size.
				cb = Math.Min (cb, Length);
					byte[] ba = new byte[cb];
					Marshal.Copy (pbuf, ba, 0, cb);
				   return (ba);
            }
            case Ifx32.SQL_C.SSHORT :
            	return Marshal.PtrToStructure (pbuf, typeof(short));
            case Ifx32.SQL_C.SLONG :
            	return Marshal.PtrToStructure (pbuf, typeof(int));
            case Ifx32.SQL_C.SBIGINT :
            	return Marshal.PtrToStructure (pbuf, typeof(long));
            case Ifx32.SQL_C.BIT :
            {
            	byte x = Marshal.ReadByte (pbuf);
            	// Any nonzero byte reads as true.
            	return x!=0;
            }
            case Ifx32.SQL_C.REAL :
            	return Marshal.PtrToStructure (pbuf, typeof(float));
            case Ifx32.SQL_C.DOUBLE :
            	return Marshal.PtrToStructure (pbuf, typeof(double));
            case Ifx32.SQL_C.UTINYINT :
            	return Marshal.ReadByte (pbuf);
            case Ifx32.SQL_C.GUID :
            {
				return Marshal.PtrToStructure (pbuf, typeof(Guid));
            }
            case Ifx32.SQL_C.NUMERIC :
            {
            	// Byte 1 is the scale and byte 2 the sign, where 0 means negative. Three Int32
            	// from offset 3 are the low, middle and high mantissa words; the precision at byte
            	// 0 is not read. Mantissa 125, scale 2 and sign 0 give -1.25.
            	return new decimal (Marshal.ReadInt32 (pbuf, 3),
									Marshal.ReadInt32 (pbuf, 7),
									Marshal.ReadInt32 (pbuf, 11),
									((int)Marshal.ReadByte (pbuf, 2) == 0),
									Marshal.ReadByte (pbuf, 1));
            }
            default :
				throw ODC.UnknownSQLCType (sqlctype);
            }
		}

		/// <summary>
		/// Fixed-size types are written straight into the current block, so it must already be
		/// large enough. Only WCHAR, BINARY and CHAR call EnsureAlloc, and they then read Ptr
		/// again, because EnsureAlloc may replace or drop the block.
		/// </summary>
		internal void MarshalToNative(Object value, Ifx32.SQL_C sqlctype, byte precision)
  		{
			IntPtr pbuf = Ptr;

			switch (sqlctype)
			{
			case Ifx32.SQL_C.DECIMAL_OLEDB :
				{
					Marshal.StructureToPtr (value, pbuf, false);
				}
				break;
			case Ifx32.SQL_C.TYPE_TIMESTAMP :
				{
					DateTime dt = (DateTime) value;
					Marshal.WriteInt16 (pbuf, 0, (Int16) dt.Year);
					Marshal.WriteInt16 (pbuf, 2, (Int16) dt.Month);
					Marshal.WriteInt16 (pbuf, 4, (Int16) dt.Day);
					Marshal.WriteInt16 (pbuf, 6, (Int16) dt.Hour);
					Marshal.WriteInt16 (pbuf, 8, (Int16) dt.Minute);
					Marshal.WriteInt16 (pbuf, 10, (Int16) dt.Second);
					// Only whole milliseconds are kept: 123 ms is written as the fraction
					// 123,000,000, the inverse of the read.
					Marshal.WriteInt32 (pbuf, 12, dt.Millisecond * 1000000);
				}
				break;
			case Ifx32.SQL_C.TYPE_DATE :
				{
					DateTime dt = (DateTime) value;
					Marshal.WriteInt16 (pbuf, 0, (Int16) dt.Year);
					Marshal.WriteInt16 (pbuf, 2, (Int16) dt.Month);
					Marshal.WriteInt16 (pbuf, 4, (Int16) dt.Day);
				}
				break;
			case Ifx32.SQL_C.TYPE_TIME :
				{
					TimeSpan ts = (TimeSpan) value;
					// Only the hour, minute and second components are written; the days and
					// fractions of the TimeSpan are not stored.
					Marshal.WriteInt16 (pbuf, 0, (Int16) ts.Hours);
					Marshal.WriteInt16 (pbuf, 2, (Int16) ts.Minutes);
					Marshal.WriteInt16 (pbuf, 4, (Int16) ts.Seconds);
				}
				break;
			case Ifx32.SQL_C.WCHAR : 
				{
					char[] ca = ((String) value).ToCharArray ();
					EnsureAlloc ((ca.Length + 1) * 2); // 1 extra for trailing null term
					pbuf = Ptr;
					Marshal.Copy (ca, 0, pbuf, ca.Length);
					// Writes a two-byte null terminator after the characters: "abc" fills bytes
					// 0–5, and the terminator fills 6–7 of an 8-byte block.
					Marshal.WriteInt16(pbuf, (ca.Length) * 2, 0);
				}
				break;
			case Ifx32.SQL_C.BINARY :
				{
					byte[] ba = (byte[]) value;
					EnsureAlloc (ba.Length + 1); // 1 extra for trailing null term
					pbuf = Ptr;
					Marshal.Copy (ba, 0, pbuf, ba.Length);
				}
				break;
			case Ifx32.SQL_C.CHAR :
				{
					if (value.GetType() == typeof(System.String))
					{
							// Each char is cast to its low eight bits.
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
						    // A value that is not a string must be a byte array; one spare byte is
						    // reserved, but no terminator is written.
						    byte[] ba = (byte[]) value;
							EnsureAlloc(ba.Length + 1);
							pbuf = Ptr;
							Marshal.Copy(ba,0, pbuf, ba.Length);
					}
				}
				break;
			case Ifx32.SQL_C.SSHORT :
				// The unboxing casts need value boxed as exactly Int16, and as byte for UTINYINT.
				// StructureToPtr in the other cases writes as many bytes as the boxed value's own
				// type holds.
				Marshal.WriteInt16 (pbuf, (Int16) value);
				break;
			case Ifx32.SQL_C.SLONG :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case Ifx32.SQL_C.SBIGINT :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case Ifx32.SQL_C.BIT :
				Marshal.WriteByte (pbuf, (byte) ((bool) value ? 1 : 0));
				break;
			case Ifx32.SQL_C.REAL :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case Ifx32.SQL_C.DOUBLE :
				Marshal.StructureToPtr (value, pbuf, false);
				break;
			case Ifx32.SQL_C.UTINYINT :
				Marshal.WriteByte (pbuf, (byte) value);
				break;
			case Ifx32.SQL_C.GUID :
			{
				Marshal.StructureToPtr (value, pbuf, false);
				break;
 			}
			case Ifx32.SQL_C.NUMERIC : {
				int[] bits = Decimal.GetBits ((decimal) value);
				// bits[3] holds the scale in bits 16–23 and the sign in bit 31; on a little-endian
				// machine those land in bytes[2] and bytes[3]. For -1.25, bits[0] is 125, bytes[2]
				// is 2 and bytes[3] is 0x80, so the sign byte written is 0.
				byte[] bytes = BitConverter.GetBytes(bits[3]);
				Marshal.WriteByte (pbuf, 0, precision);
				Marshal.WriteByte (pbuf, 1, bytes[2]);
				Marshal.WriteByte (pbuf, 2, (byte)((bytes[3] == 0) ? 1 : 0));
				Marshal.WriteInt32 (pbuf, 3, bits[0]);
				Marshal.WriteInt32 (pbuf, 7, bits[1]);
				Marshal.WriteInt32 (pbuf, 11, bits[2]);
				// Zeroes the top 32 bits, so the mantissa fills 16 bytes from offset 3.
				Marshal.WriteInt32 (pbuf, 15, 0);
				break;
			}
			default :
				throw ODC.UnknownSQLCType (sqlctype);
			}
		}
	}
	// END CNativeBuffer
}
