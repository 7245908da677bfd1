namespace IBM.Data.DB2Types
{
  /// <summary>
  /// Where a DB2SmartLOB offset counts from: the start, the current position or the end.
  /// </summary>
  public enum DB2SmartLOBWhence
  {
    Begin = 0,
    Current = 1,
    End = 2
  }

  /// <summary>
  /// Side that holds the file of DB2SmartLOB.ToFile and FromFile.
  /// </summary>
  public enum DB2SmartLOBFileLocation
  {
    Server = 0x1,
    Client = 0x2
  }
}
