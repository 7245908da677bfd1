/*
 * Wraps a nullable byte array as a value type, holding null as a false m_notNull flag with a null
 * array. Values come from native memory, a managed array, an IfxBlob or an IfxRowId. The
 * managed-array path, the native path and the public Value getter each make their own copy, while
 * the IfxBlob and IfxRowId paths share the source's array. Value and Length throw
 * IfxNullValueException on the null instance, whereas ToString renders it as "Null" and otherwise
 * as two uppercase hex digits per byte. Each public method and property brackets its work with
 * entry and exit trace calls when tracing is on.
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Security;
    using System.Security.Permissions;

    public struct IfxBinary : INullable
    {
        /// <summary>
        /// Left at the default value, so m_notNull is false and this instance reports IsNull.
        /// </summary>
        public static readonly IfxBinary Null;
        private byte[] m_value;
        /// <summary>
        /// False means null, so a default-constructed struct starts out null, which is what the
        /// static Null relies on.
        /// </summary>
        private bool m_notNull;

        [SecuritySafeCritical]
        internal unsafe IfxBinary(byte* value, int byteLen)
        {
            // A zero pointer yields the null instance, and byteLen is not read in that case.
            if (((IntPtr)value) == IntPtr.Zero)
            {
                this.m_value = null;
                this.m_notNull = false;
            }
            else
            {
                this.m_notNull = true;
                this.m_value = new byte[byteLen];
                // Copies byteLen bytes from the native buffer into a new managed array, so the
                // value stays valid after that memory is released; a byteLen of zero gives a
                // non-null, empty value.
                for (int i = byteLen - 1; i >= 0; i--)
                {
                    this.m_value[i] = value[i];
                }
            }
        }

        public IfxBinary(byte[] value)
        {
            // Tracing is skipped once process shutdown has started, and the flag is read once so
            // that the entry and exit calls stay paired.
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891637u, 0xd, 0, (object)((value != null) ? value.Length : 0));
            }

            // A null argument gives the null instance, while an empty array gives a non-null value
            // of length zero.
            this.m_notNull = value != null;
            if (value != null)
            {
                this.m_value = new byte[value.Length];
                // Copies the caller's array so that later changes to it do not alter this value.
                Array.Copy(value, this.m_value, value.Length);
            }
            else
            {
                this.m_value = null;
            }

            if (blTraceOn)
            {
                IfxTrace.PDExit(446891637u, 0, scopeID);
            }
        }

        internal IfxBinary(IfxBlob value)
        {
            this.m_notNull = !value.IsNull;
            if (this.m_notNull)
            {
                // Shares the array returned by the blob rather than copying it; on a stream-backed
                // blob, reading InternalBytes first loads the whole stream into memory.
                this.m_value = value.InternalBytes;
            }
            else
            {
                this.m_value = null;
            }
        }

        internal IfxBinary(IfxRowId value)
        {
            this.m_notNull = !value.IsNull;
            if (this.m_notNull)
            {
                this.m_value = value.InternalBytes;
            }
            else
            {
                this.m_value = null;
            }
        }

        /// <summary>
        /// Returns the stored array itself, with no copy and no null check, for use inside the
        /// library.
        /// </summary>
        internal byte[] InternalBytes
        {
            get
            {
                return this.m_value;
            }
        }

        public byte[] Value
        {
            get
            {
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891638u);
                }

                if (!this.m_notNull)
                {
                    if (blTraceOn)
                    {
                        IfxTrace.PDExit(446891638u, -1, scopeID);
                    }

                    // The exit trace is written before the throw so that trace entries and exits
                    // stay matched.
                    throw ADP.TraceException(new IfxNullValueException());
                }

                int length = this.m_value.Length;
                // Returns a fresh copy on each call so callers cannot change the stored bytes.
                byte[] dst = new byte[length];
                Array.Copy(this.m_value, dst, length);

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891638u, 0, scopeID, 0xd, 0, (object)length);
                }

                return dst;
            }
        }

        /// <summary>
        /// Throws on the null instance rather than returning zero.
        /// </summary>
        internal int Length
        {
            get
            {
                if (!this.m_notNull)
                {
                    throw ADP.TraceException(new IfxNullValueException());
                }

                return this.m_value.Length;
            }
        }

        public bool IsNull
        {
            get
            {
                bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
                ulong scopeID = 0;

                if (blTraceOn)
                {
                    IfxTrace.PDEntry(446891639u);
                }

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891639u, 0, scopeID, 0x22, 0, (object)(!this.m_notNull));
                }

                return !this.m_notNull;
            }
        }

        public static explicit operator byte[](IfxBinary source)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446891640u);
            }

            // Goes through Value, so converting the null instance throws IfxNullValueException and
            // converting a non-null one returns a copy.
            byte[] localValue = source.Value;

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891640u, 0, scopeID, 0xd, 0, (object)((localValue != null) ? localValue.Length : 0));
            }

            return localValue;
        }

        public static implicit operator IfxBinary(byte[] source)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry1(446891641u, 0xd, 0, (object)((source != null) ? source.Length : 0));
            }

            // Copies source through the constructor; a null array converts to the null instance.
            IfxBinary returnValue = new IfxBinary(source);

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891641u, 0, scopeID, 6, 0, (object)returnValue);
            }

            return returnValue;
        }

        public override string ToString()
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446891642u);
            }

            string returnValue;

            if (!this.m_notNull)
            {
                returnValue = "Null";
            }
            else
            {
                int byteCount = this.m_value.Length;
                StringBuilder tempStringBuilder = new StringBuilder(this.m_value.Length * 2);

                for (int i = 0; i < byteCount; i++)
                {
                    // Each byte becomes two uppercase hex digits, so bytes 0x0A, 0xFF give "0AFF";
                    // an empty value gives an empty string.
                    tempStringBuilder.Append(this.m_value[i].ToString("X2"));
                }

                returnValue = tempStringBuilder.ToString();
            }

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891642u, 0, scopeID, 6, 0, returnValue);
            }

            return returnValue;
        }
    }
}
