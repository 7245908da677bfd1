/*
 * Wraps a nullable byte array for a row identifier, built the same way as IfxBinary: a false
 * m_notNull means null and the array is null. It can be built from native memory, which is copied,
 * or from a byte array or an IfxBlob, whose array is shared. Value returns a copy and throws on
 * null, Length also throws on null, and ToString gives uppercase hex or "Null". Unlike IfxBinary,
 * it has no conversion from byte[].
 */
namespace IBM.Data.Prireria
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Text;
    using System.Security;

    public struct IfxRowId : INullable
    {
        /// <summary>
        /// Left at the default value, so it reports IsNull.
        /// </summary>
        public static readonly IfxRowId Null;
        private byte[] m_value;
        private bool m_notNull;

        [SecuritySafeCritical]
        internal unsafe IfxRowId(byte* value, int byteLen)
        {
            // A zero pointer gives the null instance, and byteLen is ignored.
            if (((IntPtr)value) == IntPtr.Zero)
            {
                this.m_value = null;
                this.m_notNull = false;
            }
            else
            {
                this.m_notNull = true;
                this.m_value = new byte[byteLen];
                // Copies byteLen bytes so the value outlives the native buffer; a length of zero
                // gives an empty, non-null value.
                for (int i = byteLen - 1; i >= 0; i--)
                {
                    this.m_value[i] = value[i];
                }
            }
        }

        internal IfxRowId(byte[] value)
        {
            // Keeps the caller's array itself, so later changes to that array show in this value;
            // a null array gives the null instance.
            this.m_value = value;
            this.m_notNull = value != null;
        }


        internal IfxRowId(IfxBlob value)
        {
            this.m_notNull = !value.IsNull;
            if (this.m_notNull)
            {
                // Goes through IfxBlob.InternalBytes, which loads a held stream into memory first;
                // the array is then shared with the blob.
                this.m_value = value.InternalBytes;
            }
            else
            {
                this.m_value = null;
            }
        }

        /// <summary>
        /// Returns the stored array without copying it or checking for null.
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
                    IfxTrace.PDEntry(446891646u);
                }

                if (!this.m_notNull)
                {
                    if (blTraceOn)
                    {
                        IfxTrace.PDExit(446891646u, -1, scopeID);
                    }

                    throw ADP.TraceException(new IfxNullValueException());
                }

                int length = this.m_value.Length;
                // Makes a copy on each call so callers cannot change the stored bytes.
                byte[] dst = new byte[length];
                Array.Copy(this.m_value, dst, length);

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891646u, 0, scopeID, 0xd, 0, (object)length);
                }

                return dst;
            }
        }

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
                    IfxTrace.PDEntry(446891647u);
                }

                if (blTraceOn)
                {
                    IfxTrace.PDExit1(446891647u, 0, scopeID, 0x22, 0, (object)(!this.m_notNull));
                }

                return !this.m_notNull;
            }
        }

        public static explicit operator byte[](IfxRowId source)
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446891648u);
            }

            // Uses Value, so the null instance throws rather than converting to a null array.
            byte[] localValue = source.Value;

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891648u, 0, scopeID, 0xd, 0, (object)((localValue != null) ? localValue.Length : 0));
            }

            return localValue;
        }

        public override string ToString()
        {
            bool blTraceOn = !Environment.HasShutdownStarted && IfxTrace.IsTraceOn();
            ulong scopeID = 0;

            if (blTraceOn)
            {
                IfxTrace.PDEntry(446891650u);
            }

            int localValueLength = 0;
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
                    // Two uppercase hex digits per byte, so bytes 0x00, 0x1F give "001F".
                    tempStringBuilder.Append(this.m_value[i].ToString("X2"));
                }

                localValueLength = byteCount;
                returnValue = tempStringBuilder.ToString();
            }

            if (blTraceOn)
            {
                IfxTrace.PDExit1(446891650u, 0, scopeID, 0xd, 0, (object)localValueLength);
            }

            return returnValue;
        }
    }
}
