namespace IBM.Data.DB2
{
  #region DB2RowsCopied Event

  /// <summary>Represents the method that will handle the <see cref="DB2BulkCopy.DB2RowsCopied"/> event.</summary>
  public delegate void DB2RowsCopiedEventHandler(object sender, DB2RowsCopiedEventArgs e);

  #endregion
}
