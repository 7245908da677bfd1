using System;
using System.Text;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Represents a variable-length binary data string (byte[]) to be stored or retrieved from an
    /// Prireria data source.
    /// </summary>
    public struct IfxBinary : INullable
    {
        /// <summary>
        /// m_value is either null or holds a byte array this struct treats as its own.
        /// </summary>
        private byte[] m_value;
        /// <summary>
        /// Stored as not-null so that default(IfxBinary), and so Null, comes out null with no
        /// constructor run.
        /// </summary>
        private bool m_notNull;

        /// <summary>
        /// Creates a IfxBinary class using the contents of an optionally null-terminated pointer.
        /// </summary>
        internal unsafe IfxBinary(byte* value, int byteLen)
        {
            if (value != null)
            {
                m_notNull = true;
                m_value = new byte[byteLen];
                // Copies byteLen bytes from native memory; the caller must make sure the pointer
                // covers that many bytes.
                for(int i = byteLen - 1; i>= 0; i--)
                {
                    m_value[i] = value[i];
                }
            }
            else
            {
                m_value = null;
                m_notNull = false;
            }
        }

        /// <summary>
        /// Initializes a new instance of the IfxBinary structure.
        /// </summary>
        public IfxBinary(byte[] value)
        {
            m_notNull = (value != null);
            if(value != null) {
                // Copies the caller's array so later changes to it do not affect this value.
                m_value = new byte[ value.Length];
                Array.Copy(value, m_value, value.Length);
            }
            else
                m_value = null;
        }

        /// <summary>
        /// Converts an instance of the IfxBlob class into an IfxBinary structure.
        /// </summary>
        internal IfxBinary(IfxBlob value)
        {
            m_notNull = (!value.IsNull);
            if (m_notNull)
            {
                // Takes the BLOB's array without copying, and that call may read a pending stream
                // in full; the array is shared with the BLOB.
                m_value = value.InternalBytes;
            }
            else
                m_value = null;
        }

        /// <summary>
        /// Converts an instance of the IfxRowId class into an IfxBinary structure.
        /// </summary>
        internal IfxBinary(IfxRowId value)
        {
            m_notNull = (!value.IsNull);
            if (m_notNull)
            {
                m_value = value.InternalBytes;
            }
            else
                m_value = null;
        }

        //Internal Accessor to avoid data corruption
        internal byte[] InternalBytes
        {
            // Hands out the stored array itself, uncopied, for use within the library; public
            // callers use Value, which copies.
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// Returns a copy of the stored contents of the IfxBinary.
        /// </summary>
        public byte[] Value
        {
            get
            {
                if (m_notNull == false)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }
                // A copy is returned so callers cannot change the stored bytes.
                int byteLen = m_value.Length;
                byte[] t_value = new byte[byteLen];
                Array.Copy(m_value, t_value, byteLen);
                return t_value;
            }
        }

        /// <summary>
        /// Returns the length (in bytes) of the data.
        /// </summary>
        internal int Length
        {
            get
            {
                // Throws on a null value, because the array is null.
                return m_value.Length;
            }
        }

        /// <summary>
        /// Returns true if the IfxBinary class has a null value.
        /// </summary>
        public bool IsNull
        {
            get { return !m_notNull; }
        }

        /// <summary>
        /// Converts an IfxBinary class to a byte[].
        /// </summary>
        public static explicit operator byte[] (IfxBinary source)
        {
            return source.Value;
        }

        /// <summary>
        /// Converts a byte[] to an IfxBinary class.
        /// </summary>
        public static implicit operator IfxBinary(byte[] source)
        {
            // A null array becomes a null IfxBinary, not an exception.
            return new IfxBinary(source);
        }

        /// <summary>
        /// Returns a hexadecimal string representation of the binary data
        /// </summary>
        public override String ToString()
        {
            if (m_notNull == false)
            {
                return "Null";
            }

            // Each byte gives two hex digits, e.g. bytes 0x0A 0xFF give "0AFF"; the builder is
            // sized for that.
            StringBuilder t_sb = new StringBuilder(m_value.Length * 2);

            int byteLen = m_value.Length;

            for (int i = 0; i < byteLen; i++)
            {
                t_sb.Append(m_value[i].ToString("X2"));
            }

            return t_sb.ToString();
        }

        /// <summary>
        /// default struct value, so IsNull is true.
        /// </summary>
        public static readonly IfxBinary Null = new IfxBinary();
    }
}
