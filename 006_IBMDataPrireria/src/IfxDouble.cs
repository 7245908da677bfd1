/*
 * Wraps a double that may be null and refuses NaN and infinities. Values enter through the
 * constructor, the implicit cast from double or Parse. Value and the explicit cast to double throw
 * IfxNullValueException on a null instance, while ToString returns the word "Null" instead.
 * Because m_notNull defaults to false, Null and any default instance are null, whereas Zero holds
 * 0 and is not null.
 */
using System;
namespace IBM.Data.Prireria{
	/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble"]/*' />
	public struct IfxDouble: INullable {
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.Null"]/*' />
		public static readonly IfxDouble Null = new IfxDouble();
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.Zero"]/*' />
		public static readonly IfxDouble Zero = new IfxDouble(0d);
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.MaxValue"]/*' />
		public static readonly IfxDouble MaxValue = new IfxDouble(double.MaxValue);
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.MinValue"]/*' />
		public static readonly IfxDouble MinValue = new IfxDouble(double.MinValue);
		// parse for string to double  conversion
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.Parse"]/*' />
		public static IfxDouble Parse(string szDouble) {
			if (null != szDouble) {
				try {
					// The "Null" text is recognised only in the catch, after double.Parse has
					// rejected it, so what ToString writes for a null instance parses back to
					// IfxDouble.Null.
					return new IfxDouble(double.Parse(szDouble));
				}
				catch(Exception e) {
					if ("Null" == szDouble) {
						return IfxDouble.Null;
					}
					// Format errors become IfxFormatException, and other failures go through
					// ADP.TraceException as they are.
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szDouble");
			}
		}
		//constructor
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.IfxDouble"]/*' />
		public IfxDouble(double value) {
			// Parse and the implicit cast both call this constructor, so this check keeps NaN and
			// both infinities out on every path.
			if (double.IsNaN(value) || double.IsInfinity(value)) {
				throw ADP.Overflow();
			}
			m_value = value;
			m_notNull = true;
		}
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.Value"]/*' />
		public double Value {
			get {
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return m_value;
			}
		}
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.System.Data.SqlTypes.SqlDouble"]/*' />
		public static explicit operator double (IfxDouble source) {
			return source.Value;
		}
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.System.Data.SqlTypes.SqlDouble"]/*' />
		public static implicit operator IfxDouble(double source) {
			return new IfxDouble(source);
		}
		/// <include file='doc\IfxDouble.uex' path='docs/doc[@for="IfxDouble.ToString"]/*' />
		public override string ToString() {
			if (!m_notNull) {
				return "Null";
			}
			// Uses the current culture's number format, the same one double.Parse reads in Parse.
			return m_value.ToString();
		}
		//private class variables
		private double m_value;
		private bool m_notNull;
	}
}
