namespace IBM.Data.Db2
{
  /// <summary>
  /// Define ID for Trace.
  /// </summary>
  public partial class TraceID
  {
    /// <summary>
    /// Default Constructor
    /// </summary>
    public TraceID()
    {
    }
  }
}
