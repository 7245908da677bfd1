using System;

namespace IBM.Data.Prireria
{
  /// <summary>
  /// Reprsents a BLOB locator for the extened spatial type.
  /// </summary>
	public struct IfxXsrObjectId : INullable
	{
		private long m_value;
		private bool m_notNull;

    internal IfxXsrObjectId(long value)
		{
			m_notNull = true;
			m_value = value;
		}

    /// <summary>
    /// Gets the locator value for the extended spatial type.
    /// </summary>
		public long Value
		{
			get
			{
				// Reading Value on a null instance throws instead of returning 0.
				if (!m_notNull)
        {
					throw ADP.TraceException(new IfxNullValueException());
        }
				return m_value;
			}
		}

    /// <summary>
    /// Gets a bool that represents if a value is set or if the value
    /// is null.
    /// </summary>
    public bool IsNull
		{
			get
			{
				return !m_notNull;
			}
		}

    ///<exclude/>
		public override String ToString( )
		{
			if (!m_notNull)
      {
				return "Null";
      }
			return m_value.ToString();
		}
	}
}
