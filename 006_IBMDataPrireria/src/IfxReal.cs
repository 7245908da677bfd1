/*
 * Wraps a float that may be null and refuses NaN and infinities. The constructor is the single
 * place values are checked, and Parse and the implicit cast from float both pass through it. Value
 * and the explicit cast throw IfxNullValueException on a null instance, while ToString returns
 * "Null". A default instance, like the Null field, is null because m_notNull starts false, whereas
 * Zero holds 0 and is not null.
 */
using System;
namespace IBM.Data.Prireria{
	/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal"]/*' />
	public struct IfxReal: INullable {
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.Null"]/*' />
		public static readonly IfxReal Null = new IfxReal();
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.Zero"]/*' />
		public static readonly IfxReal Zero = new IfxReal(0f);
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.MaxValue"]/*' />
		public static readonly IfxReal MaxValue = new IfxReal(float.MaxValue);
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.MinValue"]/*' />
		public static readonly IfxReal MinValue = new IfxReal(float.MinValue);
		// parse for string to real conversion
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.Parse"]/*' />
		public static IfxReal Parse(string szReal) {

			if (null != szReal) {
				try {
					// "Null" is tested only after float.Parse fails, so the text ToString writes
					// for a null instance parses back to IfxReal.Null.
					return new IfxReal(float.Parse(szReal));
				}
				catch(Exception e) {
					if ("Null" == szReal) {
						return IfxReal.Null;
					}
					// Format errors become IfxFormatException, and any other failure is passed
					// through ADP.TraceException unchanged.
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szReal");
			}
		}
		//constructor
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.IfxReal"]/*' />
		public IfxReal(float value) {
			// Both infinities and NaN are rejected here, so Parse and the implicit cast can never
			// produce them.
			if (System.Single.IsInfinity(value) || System.Single.IsNaN(value)) {
				throw ADP.Overflow();
			}
			m_value = value;
			m_notNull = true;
		}
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.Value"]/*' />
		public float Value {
			get {
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return m_value;
			}
		}
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.System.Data.SqlTypes.SqlReal"]/*' />
		public static explicit operator float (IfxReal source) {
			return source.Value;
		}
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.System.Data.SqlTypes.SqlReal"]/*' />
		public static implicit operator IfxReal(float source) {
			return new IfxReal(source);
		}
		/// <include file='doc\IfxReal.uex' path='docs/doc[@for="IfxReal.ToString"]/*' />
		public override string ToString() {
			if (!m_notNull) {
				return "Null";
			}
			// Uses the current culture, the same culture float.Parse reads in Parse.
			return m_value.ToString();
		}
		private float m_value;
		private bool m_notNull;
	}
}
