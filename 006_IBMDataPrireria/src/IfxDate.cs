/*
 * Wraps a DateTime as a date-only value that can also be null. The constructor strips any time of
 * day, Parse and ToString both go through the current culture's date rules, and Value and the
 * explicit cast throw IfxNullValueException on a null instance. A default-constructed instance,
 * including the Null field, has m_notNull false and so is null.
 */
using System;
using System.Globalization;
namespace IBM.Data.Prireria{
	/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate"]/*' />
	public struct IfxDate: INullable {
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.Null"]/*' />
		public static readonly IfxDate Null = new IfxDate();
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.Parse"]/*' />
		public static IfxDate Parse(string szDate) {
			if (null != szDate) {
				try {
					// The literal "Null" is checked only after DateTime.Parse has failed on it, so
					// the text ToString writes for a null instance parses back to IfxDate.Null.
					return new IfxDate(DateTime.Parse(szDate));
				}
				catch(Exception e) {
					if ("Null" == szDate) {
						return IfxDate.Null;
					}
					// Format errors are reported as IfxFormatException, and any other failure goes
					// through ADP.TraceException as it is.
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szDate");
			}
		}
		
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.MaxValue"]/*' />
		public static readonly IfxDate MaxValue = new IfxDate(DateTime.MaxValue);
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.MinValue"]/*' />
		public static readonly IfxDate MinValue = new IfxDate(DateTime.MinValue);
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.IfxDate"]/*' />
		public IfxDate(DateTime value) {
			// Rebuilding from Year, Month and Day drops the time of day, so a value taken in the
			// afternoon is stored as midnight of the same day.
			m_value = new DateTime(value.Year, value.Month, value.Day);
			m_notNull = true;
		}
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.Value"]/*' />
		public DateTime Value {
			get {
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return m_value;
			}
		}
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.System.Data.SqlTypes.SqlDate"]/*' />
		public static explicit operator DateTime(IfxDate source) {
			return source.Value;
		}
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.System.Data.SqlTypes.SqlDate"]/*' />
		public static implicit operator IfxDate(DateTime source) {
			return new IfxDate(source);
		}
		/// <include file='doc\IfxDate.uex' path='docs/doc[@for="IfxDate.ToString"]/*' />
		public override string ToString() {
			if (!m_notNull) {
				return "Null";
			}
			DateTimeFormatInfo dtfi = CultureInfo.CurrentCulture.DateTimeFormat;
			// Only the short date pattern is used, which matches the date-only value the
			// constructor keeps.
			return m_value.ToString(dtfi.ShortDatePattern);
		}
		private DateTime m_value;
		private bool m_notNull;
    }
}
