namespace IBM.Data.DB2
{
  #region DB2RowUpdated Event
  /// <summary>Represents the method that will handle the <see cref="DB2DataAdapter.RowUpdated"/> event of a <see cref="DB2DataAdapter"/>.</summary>
  public delegate void DB2RowUpdatedEventHandler(object sender, DB2RowUpdatedEventArgs e);
  #endregion
}
