namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Represents the method that handles the RowUpdated event of a 
	/// <see cref="iDB2DataAdapter"/> (in the assembly IBM.Data.DB2.iSeries).
	/// </summary>
	public delegate void iDB2RowUpdatedEventHandler(object sender, iDB2RowUpdatedEventArgs e);
}
