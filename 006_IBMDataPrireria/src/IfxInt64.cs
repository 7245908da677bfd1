using System;
namespace IBM.Data.Prireria{
	/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64"]/*' />
	public struct IfxInt64: INullable {
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.Null"]/*' />
		public static readonly IfxInt64 Null = new IfxInt64();
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.Zero"]/*' />
		public static readonly IfxInt64 Zero = new IfxInt64(0L);
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.MaxValue"]/*' />
		public static readonly IfxInt64 MaxValue = new IfxInt64(long.MaxValue);
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.MinValue"]/*' />
		public static readonly IfxInt64 MinValue = new IfxInt64(long.MinValue);
		// parse for string to long conversion
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.Parse"]/*' />
		public static IfxInt64 Parse(string szInt64) {

			// Only the exact text "Null" yields Null, and it is tested only once long.Parse has
			// failed.
			if (null != szInt64) {
				try {
					return new IfxInt64(long.Parse(szInt64));
				}
				catch(Exception e) {
					if ("Null" == szInt64) {
						return IfxInt64.Null;
					}
					// Bad text becomes IfxFormatException; out-of-range text keeps its
					// OverflowException.
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szInt64");
			}
		}
		// constructor
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.IfxInt64"]/*' />
		public IfxInt64(long value) {
			m_value = value;
			// The default struct leaves this false, which is what makes new IfxInt64() the Null
			// value.
			m_notNull = true;
		}
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.Value"]/*' />
		public long Value {
			get {
				// The explicit cast to long goes through here and throws on Null too.
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return m_value;
			}
		}
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.System.Data.SqlTypes.SqlInt64"]/*' />
		public static explicit operator long (IfxInt64 source) {
			return source.Value;
		}
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.System.Data.SqlTypes.SqlInt64"]/*' />
		public static implicit operator IfxInt64(long source) {
			return new IfxInt64(source);
		}
		/// <include file='doc\IfxInt64.uex' path='docs/doc[@for="IfxInt64.ToString"]/*' />
		public override string ToString() {
			if (!m_notNull) {
				return "Null";
			}
			return m_value.ToString();
		}
		// private class variables
		private long m_value;
		private bool m_notNull;
	}
}
