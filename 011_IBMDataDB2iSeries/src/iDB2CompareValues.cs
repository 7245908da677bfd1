namespace IBM.Data.DB2.iSeries
{
	///<summary>
	///Special flavors of the compareTo method with lighter syntax
	///so it is more readable and easier to code.
	///</summary> 
	internal class iDB2CompareValues
	{
		///<summary>Used to signal that LessThan was returned from a compare to method.
		///</summary> 
		internal const System.Int32 COMPARED_TO_LESS = -1;
		///<summary>Used to signal that Equal was returned from a compare to method.
		///</summary> 
		internal const System.Int32 COMPARED_TO_EQUAL = 0;
		///<summary>Used to signal that GreaterThan was returned from a compare to method.
		///</summary> 
		internal const System.Int32 COMPARED_TO_GREATER = 1;
	}
}
