namespace IBM.Data.DB2
{
  #region DB2RowUpdating Event
  /// <summary>Represents the method that will handle a <see cref="DB2DataAdapter.RowUpdating"/> event of a <see cref="DB2DataAdapter"/>. </summary>
  public delegate void DB2RowUpdatingEventHandler(object sender, DB2RowUpdatingEventArgs e);
  #endregion
}
