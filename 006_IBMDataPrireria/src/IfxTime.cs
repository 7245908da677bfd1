/*
 * Holds a time of day as a TimeSpan from zero up to and including 24 hours, or null. The
 * constructor enforces that range, so Parse, the implicit cast and the MinValue and MaxValue
 * fields all pass through it. Parse also checks the parsed span against those fields. ToString
 * prints hours, minutes and seconds with the current culture's time separator, while Value and the
 * explicit cast throw IfxNullValueException on a null instance.
 */
using System;
namespace IBM.Data.Prireria{
	/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime"]/*' />
	public struct IfxTime: INullable {
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.Null"]/*' />
		public static readonly IfxTime Null = new IfxTime();
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.Parse"]/*' />
		public static IfxTime Parse(string szTime) {
			if (null != szTime) {
				try {
					TimeSpan ts = TimeSpan.Parse(szTime);
					// Negative spans and spans over one day, such as "-01:00:00" or "1.00:00:01",
					// are rejected here, while "1.00:00:00" equals MaxValue and is accepted.
					if (ts < IfxTime.MinValue.Value || ts > MaxValue.Value) {
						throw ADP.TraceException(new IfxFormatException());
					}
					return new IfxTime(ts);
				}
				catch(Exception e) {
					if ("Null" == szTime) {
						return IfxTime.Null;
					}
					// special case 24:00:00
					else if ("24:00:00" == szTime) {
						return IfxTime.MaxValue;
					}
					if (e is FormatException) {
						throw ADP.TraceException(new IfxFormatException());
					}
					throw ADP.TraceException(e);
				}
			}
			else {
				throw ADP.ArgumentNull("szTime");
			}
		}
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.MaxValue"]/*' />
		public static readonly IfxTime	MaxValue = new IfxTime(new TimeSpan(24,0,0));
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.MinValue"]/*' />
		public static readonly IfxTime	MinValue = new IfxTime(TimeSpan.Zero);
		//constructor
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.IfxTime"]/*' />
		public IfxTime(TimeSpan value) {
			// A tick is 100 ns, so 24*60*60*1E7 = 864,000,000,000 ticks is exactly one day, and
			// that bound itself is allowed.
			if (value.Ticks < 0 || value.Ticks > 24*60*60*(long)(1E7)) {
				throw ADP.TraceException(new IfxFormatException());
			}
			m_value = value;
			m_notNull = true;
		}
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.Value"]/*' />
		public TimeSpan Value {
			get {
				if (!m_notNull) {
					throw ADP.TraceException(new IfxNullValueException());
				}
				return m_value;
			}
		}
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.IsNull"]/*' />
		public bool IsNull {
			get {
				return !m_notNull;
			}
		}
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.System.Data.SqlTypes.SqlDate"]/*' />
		public static explicit operator TimeSpan(IfxTime source) {
			return source.Value;
		}
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.System.Data.SqlTypes.SqlDate"]/*' />
		public static implicit operator IfxTime(TimeSpan source) {
			return new IfxTime(source);
		}
		/// <include file='doc\IfxTime.uex' path='docs/doc[@for="IfxTime.ToString"]/*' />
		public override string ToString() {
			if (!m_notNull) {
				return "Null";
			}
			System.Globalization.DateTimeFormatInfo dtfi = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat;
			string szTimeSeparator = dtfi.TimeSeparator;
			// A 24-hour span has Days 1 and Hours 0, so the general format below would print it as
			// 00:00:00, and it is written as 24 hours instead.
			if (m_value == MaxValue.Value) {
				return string.Format("24{0}00{0}00", szTimeSeparator);
			}
			// Fractional seconds are dropped, so 01:02:03.5 prints as 01:02:03 with the culture's
			// separator.
			return string.Format("{0:D2}{3}{1:D2}{3}{2:D2}", m_value.Hours, m_value.Minutes, m_value.Seconds, szTimeSeparator);
		}
		private TimeSpan m_value;
		private bool m_notNull;
	}
}
