using System;

namespace IBM.Data.Prireria
{
#region IFXDELETEWCOPARAMTERS

//  
//  +-------+
//  | NOTES |
//  +-------+
//  1. If this structure alignment changes, then we could run into problems with our P/Invoke layer, 
//     misalignment of data could occur and cause memory management to do the wrong thing which will 
//     cause memory corruption. To that end do not alter the order of the structure declarations below.
//     
internal unsafe struct IfxDeleteWcoParameters
{
#region FIELDS

/* used for creating structure version. Set to the size of this structure */
internal int iSize;
/* Set to SQL_TRUE if need to rebuild the DELETE WCO statement.. */
internal byte fRebuildStmt;
/* Command timeout, timeout value; Number of seconds to wait for the SQL statement  */
/* to execute before returning to the application. If 0, timeout is disabled. */
internal int iCommandTimeout;
/* statement (operation) handle  */
internal IntPtr hStmt;
/* row handle - will be an instance of SQLROW. */
internal IntPtr hRow;

#endregion
}//eof-struct

#endregion
}//eof-namespace
