using System;

namespace IBM.Data.DB2.iSeries
{
	///<summary>
	///Doubles as both a lightweight data object for passing the schema to the schema table,
	///as well as an array object for building the array of SchemaTables.  It's an array
	///object because we have to build the SchemaTable array in the format required by the
	///schema table.
	///</summary> 
	internal class iDB2SchemaTableInitializer
	{
		
		///<summary>This is the numeric ordinal of the column being retrieved.
		///</summary>
		public Int32  columnOrdinal;

		///<summary>This is the text name of the column being retrieved.
		///</summary>
		public String columnName;

		///<summary>This is the data type of the column being reetrieved.
		///</summary>
		public Type columnDataType;
		
		///<summary>Constructor
		///</summary>
		///<param name="ordinal">integer that contains the column ordinal
		///</param>
		///<param name="name">string that contains the column name
		///</param>
		///<param name="dataType">Type that contains the datatype
		///</param>
		public iDB2SchemaTableInitializer(iDB2SchemaTable.colIndex ordinal, String name, Type dataType)
		{
			// Values are stored as given; no range or null checks are made on the ordinal, name or
			// type.
			columnOrdinal	= (int)ordinal;
			columnName		= name;
			columnDataType	= dataType;
		}
	}
}
