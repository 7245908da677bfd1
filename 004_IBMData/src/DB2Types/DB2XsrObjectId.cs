/*
 * Nullable wrapper around a long identifier. Because m_notNull defaults to false,
 * default(DB2XsrObjectId) is null. Only the internal constructor makes a non-null value, and Value
 * throws DB2NullValueException when the value is null.
 */
namespace IBM.Data.DB2Types
{
  using IBM.Data.DB2;

  public struct DB2XsrObjectId : INullable 
  {
    private long m_value;
    private bool m_notNull;

    internal DB2XsrObjectId(long value)
    {
      m_notNull = true;
      m_value = value;
    }

    public long Value
    {
      get
      {
        if (!m_notNull)
          throw ADP.TraceException (new DB2NullValueException ());
        return m_value;
      }
    }

    public bool IsNull
    {
      get
      {
        return !m_notNull;
      }
    }

    public override string ToString()
    {
      return m_notNull ? m_value.ToString() : "Null";
    }
  }
}
