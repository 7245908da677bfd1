///////////////////////////////////////////////////////////////////////////////
// 
// Database Factory Classes for DB2 UDB
//
// Filename :   iDB2RowUpdatingEventArgs.cs
//
// Classes  :
//
// iDB2RowUpdatingEventArgs
//
// Description:
// This source file contains our implementation of the RowUpdatingEventArgs
// class for use with IBM .NET DB2 provider.  
///////////////////////////////////////////////////////////////////////////////

using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2.iSeries
{
	 ///<summary>
	 ///RowUpdatingEventArgs class used with IBM .NET DB2 provider
	 ///</summary> 
     public sealed class iDB2RowUpdatingEventArgs : RowUpdatingEventArgs
     {
		 ///<summary>
		 ///Constructor
         ///</summary> 
         public iDB2RowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
             : base(row, command, statementType, tableMapping)
         {
			if (iDB2Trace.Tracing)
				iDB2Trace.Trace(this, "entry/exit");
         }

		///<summary>This command being executed for the current update.
		///</summary>
         public new iDB2Command Command
         {
             get
			 {
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace(this, "entry/exit");
				// A command set through the base class that is not an iDB2Command makes this cast
				// throw InvalidCastException.
				return (iDB2Command) base.Command;
			 }
			 set
			 {
				if (iDB2Trace.Tracing)
					iDB2Trace.Trace(this, "entry/exit");
				// Accepts null; later reads then return null.
				base.Command = value;
			 }
         }
     }
}
