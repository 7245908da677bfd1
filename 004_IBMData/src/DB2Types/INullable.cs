namespace IBM.Data.DB2Types
{
  # region INullable Interface

  /// <summary>Indicates that a DB2 data type can be set to a null value.</summary>
  public interface INullable 
  {
    /// <summary>Indicates whether the <see cref="IBM.Data.DB2Types"/> object is null.</summary>
    bool IsNull {get;}
  }
  #endregion
}
