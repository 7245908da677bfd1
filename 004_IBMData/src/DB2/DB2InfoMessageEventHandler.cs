namespace IBM.Data.DB2
{
  #region DB2InfoMessage Event Delegates

  /// <summary>Represents the method name that will be called with each DB2InfoMessage message.</summary>
  public delegate void DB2InfoMessageEventHandler(object sender, DB2InfoMessageEventArgs e);
  #endregion
}
