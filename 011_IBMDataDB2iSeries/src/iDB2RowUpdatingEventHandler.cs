namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Represents the method that handles the RowUpdating event of a <see cref="iDB2DataAdapter"/>.
	/// </summary>
	public delegate void iDB2RowUpdatingEventHandler(object sender, iDB2RowUpdatingEventArgs e);
}
