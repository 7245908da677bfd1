using System;

namespace IBM.Data.Prireria
{
    /// <summary>
    /// Indicates how the behavior of the IfxCommandBuilder.
    /// </summary>
    [Flags]
	internal enum CommandBuilderBehavior {
        /// <summary>
        /// Indicates the default behavior. To be the same as
        /// UpdateWhereClause.UseAllValues.
        /// </summary>
		Default	= 0x0000,
        /// <summary>
        /// Indicates the set as part of UpdateWhereClause.UseAllValues
        /// To let the update set does not use the 'WHERE a = ?',
        /// but 'SET a = ?'.
        /// </summary>
		UpdateSetSameValue	    = 0x0001,

        /// <summary>
        /// Indicates the update where clause. Use row version in
        /// update where clause.
        /// </summary>
		UseRowVersionInUpdateWhereClause	= 0x0002,

        /// <summary>
        /// Indicates the delete where clause. Use row version in
        /// delete where clause.
        /// </summary>
		UseRowVersionInDeleteWhereClause	= 0x0004,

        /// <summary>
        /// Indicates the update and delete where clause. Use row version
        /// in both update and delete where clause.
        /// </summary>
		UseRowVersionInWhereClause      =
            UseRowVersionInUpdateWhereClause
            | UseRowVersionInDeleteWhereClause,	//0x0006

        /// <summary>
        /// Indicates the update where clause. Only the primary key
        /// is used in the update where clause.
        /// </summary>
		PrimaryKeyOnlyUpdateWhereClause		= 0x0010,

        /// <summary>
        /// Indicates the delete where clause. Only the primary key
        /// is used in the delete where clause.
        /// </summary>
		PrimaryKeyOnlyDeleteWhereClause		= 0x0020,

        /// <summary>
        /// Indicates the update and delete where clause. Only the
        /// primary key is used in both update and delete where clause.
        /// </summary>
		PrimaryKeyOnlyWhereClause           =
            PrimaryKeyOnlyUpdateWhereClause
            | PrimaryKeyOnlyDeleteWhereClause,	//0x0030		
	}
}
