using System;
using System.Text;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Represents a variable-length binary data string (byte[]) to be stored or retrieved from a
    /// Prireria data source.
    /// </summary>
    public struct IfxRowId : INullable
    {
        /// <summary>
        /// Either null or an array held without copying for library callers; see the byte[]
        /// constructor.
        /// </summary>
        private byte[] m_value;
        /// <summary>
        /// default(IfxRowId) leaves this false, which makes Null a null value.
        /// </summary>
        private bool m_notNull;

        /// <summary>
        /// Creates a IfxRowId class using the contents of an optionally null-terminated pointer.
        /// </summary>
        internal unsafe IfxRowId(byte* value, int byteLen)
        {
            if (value != null)
            {
                m_notNull = true;
                m_value = new byte[byteLen];
                // Copies byteLen bytes from native memory; the caller must make sure they are
                // readable.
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
        /// Initializes a new instance of the IfxRowId structure.
        /// </summary>
        internal IfxRowId(byte[] value)
        {
            // Keeps the caller's array without copying, unlike IfxBinary, so later changes to that
            // array show through.
            m_value = value;
            m_notNull = (value != null);
        }

        /// <summary>
        /// Converts an instance of the IfxBlob class into an IfxRowId structure.
        /// </summary>
        internal IfxRowId(IfxBlob value)
        {
            m_notNull = (!value.IsNull);
            if (m_notNull)
            {
                // Shares the BLOB's array and may read a pending stream in full.
                m_value = value.InternalBytes;
            }
            else
                m_value = null;
        }

        //Internal Accessor to avoid data corruption
        internal byte[] InternalBytes
        {
            get
            {
                return m_value;
            }
        }

        /// <summary>
        /// Returns a copy of the stored contents of the IfxRowId.
        /// </summary>
        public byte[] Value
        { 
            get
            {
                if(m_notNull == false)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }
                // A copy is returned so callers cannot change the stored bytes.
                int byteLen = m_value.Length;
                byte[] t_value = new byte[byteLen];
                Array.Copy(m_value,t_value,byteLen);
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
                // Throws on a null value.
                return m_value.Length;
            }
        }

        /// <summary>
        /// Returns true if the IfxRowId class has a null value.
        /// </summary>
        public bool IsNull
        {
            get { return !m_notNull; }
        }

        /// <summary>
        /// Converts an IfxRowId class to a byte[].
        /// </summary>
        public static explicit operator byte[] (IfxRowId source) 
        {
            return source.Value;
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

            // Two hex digits per byte, e.g. 0x01 0x2C gives "012C".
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
        public static readonly IfxRowId Null = new IfxRowId();
    }

}
