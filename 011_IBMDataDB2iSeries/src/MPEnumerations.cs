using System;

namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Autocommit mode for DrdaConnProp to indicate whether an autocommit connection
	/// should be established.
	/// It may take one of the following values:
	/// 1) ON: a DRDA requester must start autocommit. This means that a DRDA requester must
	///  commit (or roll back) work automatically after each SQL statement that changes data.
	///  This is the mode to be used if one wants statements to be committed as they are executed.
	/// 2) OFF: a DRDA requester must not start autocommit. This means that a requester should
	///  not protect any resources and the application itself is responsible for any commit.
	/// The DataGenerator thus doesn't have to send any commit command to the server if an .NET
	/// application is developed based upon the DCD.
	/// </summary>
	internal enum DcAutoCommitMode : ushort
	{
		/// <summary>
		/// Values follow declaration order, so Off is 0 and On is 1; reordering changes the codes
		/// sent.
		/// </summary>
		Off,
		On
	}
	

	/// <summary>
	/// Query Optimize Goal mode for DrdaConnProp to indicate what kind of queries to be optimized.
	/// It may take one of the following values:
	/// 1) Unspecified: the query optimization goal hasn't been explicitly set with SQLSetConnect
	///  or SQLSetStmtAttr. Typically, it means the query optimization goal is not available for the
	///  back-end database platform which is MVS now.
	/// 2) Optimize for first block: the query optimization goal has been set to optimize for
	///  retrieving the first block of data fast. It means that the database requestor prefers query
	///  optimized to retrieve the first block of data fast, even if the entire query is retrieved slowly.
	/// 3) Optmize for full query: the query optimization goal has been set to optmize for retrieving
	///  the entire active set of data. It means that a database requester prefers query optimized to
	///  retrieve the entire active set of data, even if the first block of data is retrieved slowly.
	/// </summary>
	internal enum DcQueryOptimizeGoal : ushort
	{
		Unspecified,
		/// <summary>
		/// These members carry explicit codes and are not in order; keep the numbers as they are.
		/// </summary>
		FirstBlock = 198,
		FullQuery = 193,
	}
	

	/// <summary>
	/// Isolation level mode for DrdaConnProp to indicate the isolation level
	/// of the current connection or the default isolation level of the connection.
	/// It may take one of the following values:
	/// 1) None: no isolation level is specified. It indicates no commitment control, 
	///  no locking is performed at all.
	/// 2) CursorStability/ReadCommitted: indicate different terminology for cursor stability 
	///  isolation level. Cursor stability is only row or page level locking. Locks on data are taken
	///  for data that has been read for the duration of processing the row or page. Any update on
	///  row or page must first upgrade the lock to exclusive level and remains exclusive until the end
	///  of the transaction.
	/// 3) All/ReadUncommitted: All or Read Uncommitted is the lowest level of locking.
	///  With ALL, read locks are not required. Since no lock is gotten when reading, the data read may
	///  be a dirty read.
	/// 4) Change:  Repeatable Read (RR) prevents virtual phantoms that can occur because a second
	///  unit of work inserts a row that would satisfy an SQL predicate of a first unit of work. Lock is
	///  taken on all the data including the remaining data in the answer set to be returned from the
	///  query.
	/// 5) Serializable: Serializable Read is the highest level of locking. Lock is taken on the range of
	///  data that satisfies the predicate in the current query. Virtual phantoms would not occur because
	///  other applications must inhibit inserts into the predicate range. Inserts that do not satisfy the
	///  predicate may be allowed.
	/// </summary>
	internal enum DcIsoLevel : ushort
	{
		/// <summary>
		/// Codes come from order: None 0, CursorStability 1, Change 2, All 3, Serializable 4.
		/// </summary>
		None,
		CursorStability,
		Change,
		All,
		Serializable,
	}

    /// <summary>
    /// The column setting enums below all use 0 for Unspecified and number the rest by order.
    /// </summary>
    internal enum DcGenerationMode : ushort
    {
        Unspecified,
		Always,
		ByDefault,
    }

	internal enum DcIdentity :ushort
	{
		Unspecified,
		NotIdentity,
		IsIdentity
	}

	internal enum DcLoneUniqueIndex :ushort
	{
		Unspecified,
		NotLoneUnique,
		LoneUnique
			
	}

	internal enum DcPartOfUniqueIndex : ushort
	{
		Unspecified,
		NotPartOfUnique,
		PartOfUnique
	}

	internal enum DcPartOfAnyIndex : ushort
	{
		Unspecified,
		NotPartOfIndex,
		PartOfIndex
	}

	internal enum DcParameterType : ushort
	{
		None,
		/// <summary>
		/// The parameter direction codes are fixed at 240 to 242, with 0 for None.
		/// </summary>
		Input = 240,
		Output = 241,
		InputOutput = 242,

	}
}

namespace IBM.Data.DB2.iSeries
{
	/// <summary>
	/// Identifies the PC Type constant used in iDB2Connection methods.
	/// </summary>
	internal enum DcPcTypes : short
	{
		/// <summary>
		/// These codes are passed as numbers to the data access layer, so each value must stay as
		/// written.
		/// </summary>
		CWBDC_C_CHAR = 1,
		CWBDC_C_WCHAR = 2,
		CWBDC_C_BIT = 3,
		CWBDC_C_NUMERIC = 4,
		CWBDC_C_UTINYINT = 5,
		CWBDC_C_TINYINT	= 6,
		CWBDC_C_USHORT = 7,
		CWBDC_C_SHORT =	8,
		CWBDC_C_ULONG =	9,
		CWBDC_C_LONG = 10,
		CWBDC_C_BIGINT = 11,
		CWBDC_C_UBIGINT = 12,
		CWBDC_C_FLOAT = 13,
		CWBDC_C_DOUBLE = 14,
		CWBDC_C_BINARY = 15,
		CWBDC_C_TYPE_DATE =	16,
		CWBDC_C_TYPE_TIME =	17,
		CWBDC_C_TYPE_TIMESTAMP = 18,
		CWBDC_C_DATAXFER = 19,
		CWBDC_C_DECFLOAT = 20,
		CWBDC_C_BOOLEAN = 21
	};
}
