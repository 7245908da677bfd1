///////////////////////////////////////////////////////////////////////////////
// 
// Database Factory Classes for DB2 UDB
//
// Filename :   iDB2RowUpdatedEventArgs.cs
//
// Classes  :
//
// iDB2RowUpdatedEventArgs
//
// Description:
// This source file contains our implementation of the RowUpdatedEventArgs
// class for use with IBM .NET DB2 provider.  
///////////////////////////////////////////////////////////////////////////////

using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2.iSeries
{
	///<summary>
	///RowUpdatedEventArgs class used with IBM .NET DB2 provider
	///</summary> 
	public sealed class iDB2RowUpdatedEventArgs : RowUpdatedEventArgs
    {

		///<summary>
		// Constructor
		///</summary> 
        public iDB2RowUpdatedEventArgs (DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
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
				// A base command that is not an iDB2Command makes this cast throw
				// InvalidCastException; a null base command returns null.
				return (iDB2Command) base.Command;
			}
		}
    }
}
