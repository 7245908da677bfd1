using System;

namespace IBM.Data.Common 
{
    /// <summary>
    /// CommandBuilder behaviour enumerations
    /// </summary>
    [Flags]
    internal enum CommandBuilderBehavior
    {
        /// <summary>
        /// default behavior
        /// </summary>
        Default = 0,

        /// <summary>
        /// column not in the SET list are updated with their current value 
        /// </summary>
        UpdateSetSameValue = 0x0001, 

        /// <summary>
        /// use row version when doubt in update statement 
        /// </summary>
        UseRowVersionInUpdateWhereClause = 0x0002,

        /// <summary>
        /// use row version when doubt in delete statement 
        /// </summary>
        UseRowVersionInDeleteWhereClause = 0x0004,

        /// <summary>
        /// equivalent to UseRowVersionInUpdateWhereClause | UseRowVersionInDeleteWhereClause 
        /// </summary>
        UseRowVersionInWhereClause = UseRowVersionInUpdateWhereClause | UseRowVersionInDeleteWhereClause,

        /// <summary>
        /// use the minimum number of key columns in generated Update statement 
        /// </summary>
        PrimaryKeyOnlyUpdateWhereClause = 0x0010,

        /// <summary>
        /// use the minimum number of key columns in generated Delete statement
        /// </summary>
        PrimaryKeyOnlyDeleteWhereClause = 0x0020,

        /// <summary>
        /// equivalent to PrimaryKeyOnlyUpdateWhereClause | PrimaryKeyOnlyDeleteWhereClause
        /// </summary>
        PrimaryKeyOnlyWhereClause = PrimaryKeyOnlyUpdateWhereClause | PrimaryKeyOnlyDeleteWhereClause, 
    };
}
