using System;
namespace IBM.Data.Prireria{
	using System;
	/*******************************************************************/
	// Basic structures (Int32, Int64, Real, Double) are used to implement
	// the standard .NET data types
	// Methods Parse convert server types to standard C# types
	// Constructors convert standard C# types to server types
	/*******************************************************************/
	/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32"]/*' />
	public struct IfxInt32: INullable {
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.Null"]/*' />
		public static readonly IfxInt32 Null = new IfxInt32();
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.Zero"]/*' />
		public static readonly IfxInt32 Zero = new IfxInt32(0);
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.MaxValue"]/*' />
		public static readonly IfxInt32 MaxValue = new IfxInt32(int.MaxValue);
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.MinValue"]/*' />
		public static readonly IfxInt32 MinValue = new IfxInt32(int.MinValue);
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.Parse"]/*' />
		public static IfxInt32 Parse(string szInt32) {

			// Null input is rejected outright; only the literal text "Null" maps to the Null
			// value, and it is checked only after int.Parse fails.
			if (null != szInt32) {
				try {
					return new IfxInt32(int.Parse(szInt32));
				}
				catch(Exception e) {
					// The comparison is case-sensitive, so "null" or "NULL" still ends as a format
					// error.
					if ("Null" == szInt32) {
						return IfxInt32.Null;
					}
					// Format errors become IfxFormatException; others, such as OverflowException
					// for text outside the int range, are rethrown as they are.
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szInt32");
			}
		}
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.IfxInt32"]/*' />
		public IfxInt32(int value) {
			// Any int is accepted; only the default struct, where m_notNull is false, is Null.
			m_value = value;
			m_notNull = true;
		}
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.Value"]/*' />
		public int Value {
			get {
				// Reading Value on Null throws, so the explicit cast to int throws as well.
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return m_value;
			}
		}
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.System.Data.SqlTypes.SqlInt32"]/*' />
		public static explicit operator int (IfxInt32 source) {
			return source.Value;
		}
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.System.Data.SqlTypes.SqlInt32"]/*' />
		public static implicit operator IfxInt32(int source) {
			return new IfxInt32(source);
		}
		/// <include file='doc\IfxInt32.uex' path='docs/doc[@for="IfxInt32.ToString"]/*' />
		public override string ToString() {
			if (!m_notNull) {
				return "Null";
			}
			return m_value.ToString();
		}
		private int m_value;
		private bool m_notNull;
	}
}
