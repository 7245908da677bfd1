/*
 * Builds a new single-column DataTable of fixed SQL keyword strings on every call and returns it
 * to the caller. The table name and column name come from the standard ADO.NET metadata constants
 * in System.Data.Common, so code reading the table can use those constants instead of literal
 * strings. The words are hard-coded rows, so every call yields the same contents, and each caller
 * gets its own copy to change or discard. To add or remove a keyword, edit one Rows.Add line. The
 * row order is the order of those calls.
 */
using System.Data;
using System.Data.Common;

namespace IBM.Data.DB2.iSeries
{
  /// \internal
  /// <summary>
  ///   Routines for building the DataTables used by GetSchema method for the iDB2 provider.
  /// </summary>
  static internal partial class iDB2Schemas
  {
    /// <summary>
    /// Returns list of all reserved words.
    /// </summary>
    /// <param name="cn">Connection object the schema is requested for.</param>
    /// <returns>A DataTable containing the reserved words.</returns>
    public static DataTable ReservedWords(iDB2Connection cn)
    {
      // The table name is DbMetaDataCollectionNames.ReservedWords, the standard ADO.NET name for
      // this schema collection. The table is not cached. Each call builds a new one, so a caller
      // that adds, deletes or edits rows changes only its own copy and never affects a later call.
      DataTable table = new DataTable(DbMetaDataCollectionNames.ReservedWords);

      // This is the only column, so each Rows.Add below must pass an array with exactly one
      // string. DataRowCollection.Add throws ArgumentException when the array has more items than
      // the table has columns: new object[]{"X","Y"} fails at run time. An empty array instead
      // leaves the word as DBNull. No primary key or unique constraint is set, so a duplicated
      // word is stored as a second row rather than rejected.
      table.Columns.Add(DbMetaDataColumnNames.ReservedWord, typeof(string));

      // Words are stored in upper case. DataTable.CaseSensitive is false by default, so a Select
      // filter such as ReservedWord = 'select' matches the SELECT row. Code that compares strings
      // directly, for example with string.Equals, must handle case itself.
      table.Rows.Add(new object[]{"ACTION"});
      table.Rows.Add(new object[]{"ACTIVATE"});
      table.Rows.Add(new object[]{"ADD"});
      table.Rows.Add(new object[]{"ALIAS"});
      table.Rows.Add(new object[]{"ALL"});
      table.Rows.Add(new object[]{"ALLOCATE"});
      table.Rows.Add(new object[]{"ALLOW"});
      table.Rows.Add(new object[]{"ALTER"});
      table.Rows.Add(new object[]{"AND"});
      table.Rows.Add(new object[]{"ANY"});
      table.Rows.Add(new object[]{"APPEND"});
      table.Rows.Add(new object[]{"AS"});
      table.Rows.Add(new object[]{"ASC"});
      table.Rows.Add(new object[]{"ASENSITIVE"});
      table.Rows.Add(new object[]{"AT"});
      table.Rows.Add(new object[]{"ATTRIBUTES"});
      table.Rows.Add(new object[]{"AUTHORIZATION"});
      table.Rows.Add(new object[]{"BEGIN"});
      table.Rows.Add(new object[]{"BETWEEN"});
      table.Rows.Add(new object[]{"BINARY"});
      table.Rows.Add(new object[]{"BIND"});
      table.Rows.Add(new object[]{"BIT"});
      table.Rows.Add(new object[]{"BUFFERPOOL"});
      table.Rows.Add(new object[]{"BY"});
      table.Rows.Add(new object[]{"CACHE"});
      table.Rows.Add(new object[]{"CALL"});
      table.Rows.Add(new object[]{"CALLED"});
      table.Rows.Add(new object[]{"CARDINALITY"});
      table.Rows.Add(new object[]{"CASE"});
      table.Rows.Add(new object[]{"CAST"});
      table.Rows.Add(new object[]{"CCSID"});
      table.Rows.Add(new object[]{"CHAR"});
      table.Rows.Add(new object[]{"CHARACTER"});
      table.Rows.Add(new object[]{"CHECK"});
      table.Rows.Add(new object[]{"CLIENT"});
      table.Rows.Add(new object[]{"CLOSE"});
      table.Rows.Add(new object[]{"CLUSTER"});
      table.Rows.Add(new object[]{"COLLECT"});
      table.Rows.Add(new object[]{"COLLECTION"});
      table.Rows.Add(new object[]{"COLUMN"});
      table.Rows.Add(new object[]{"COMMENT"});
      table.Rows.Add(new object[]{"COMMIT"});
      table.Rows.Add(new object[]{"COMPACT"});
      table.Rows.Add(new object[]{"COMPRESS"});
      table.Rows.Add(new object[]{"CONCAT"});
      table.Rows.Add(new object[]{"CONDITION"});
      table.Rows.Add(new object[]{"CONNECT"});
      table.Rows.Add(new object[]{"CONNECTION"});
      table.Rows.Add(new object[]{"CONSTRAINT"});
      table.Rows.Add(new object[]{"CONTAINS"});
      table.Rows.Add(new object[]{"CONTINUE"});
      table.Rows.Add(new object[]{"COPY"});
      table.Rows.Add(new object[]{"COUNT"});
      // Words containing an underscore are stored with it, exactly as written. COUNT_BIG is a
      // single row, and a lookup for COUNT finds only the COUNT row above it, not this one.
      table.Rows.Add(new object[]{"COUNT_BIG"});
      table.Rows.Add(new object[]{"CREATE"});
      table.Rows.Add(new object[]{"CROSS"});
      table.Rows.Add(new object[]{"CUBE"});
      table.Rows.Add(new object[]{"CURRENT"});
      table.Rows.Add(new object[]{"CURRENT_DATE"});
      table.Rows.Add(new object[]{"CURRENT_PATH"});
      table.Rows.Add(new object[]{"CURRENT_SCHEMA"});
      table.Rows.Add(new object[]{"CURRENT_SERVER"});
      table.Rows.Add(new object[]{"CURRENT_TIME"});
      table.Rows.Add(new object[]{"CURRENT_TIMESTAMP"});
      table.Rows.Add(new object[]{"CURRENT_TIMEZONE"});
      table.Rows.Add(new object[]{"CURRENT_USER"});
      table.Rows.Add(new object[]{"CURSOR"});
      table.Rows.Add(new object[]{"CYCLE"});
      table.Rows.Add(new object[]{"DATA"});
      table.Rows.Add(new object[]{"DATABASE"});
      table.Rows.Add(new object[]{"DATAPARTITIONNAME"});
      table.Rows.Add(new object[]{"DATAPARTITIONNUM"});
      table.Rows.Add(new object[]{"DATE"});
      // Singular and plural forms are separate rows. DAY and DAYS appear here, and likewise
      // HOUR/HOURS, MINUTE/MINUTES, MONTH/MONTHS, SECOND/SECONDS, YEAR/YEARS and
      // MICROSECOND/MICROSECONDS. Removing one form leaves the other in the list.
      table.Rows.Add(new object[]{"DAY"});
      table.Rows.Add(new object[]{"DAYS"});
      table.Rows.Add(new object[]{"DBINFO"});
      table.Rows.Add(new object[]{"DBPARTITIONNAME"});
      table.Rows.Add(new object[]{"DBPARTITIONNUM"});
      // The rows are only roughly alphabetical. An ordinal sort puts DB2GENERAL before DBINFO,
      // because '2' sorts before 'I', yet here it comes after DBPARTITIONNUM. Row order is simply
      // insertion order, so a consumer that needs sorted output must sort the rows itself.
      table.Rows.Add(new object[]{"DB2GENERAL"});
      table.Rows.Add(new object[]{"DB2GENRL"});
      table.Rows.Add(new object[]{"DB2SQL"});
      table.Rows.Add(new object[]{"DEACTIVATE"});
      table.Rows.Add(new object[]{"DEALLOCATE"});
      table.Rows.Add(new object[]{"DECLARE"});
      table.Rows.Add(new object[]{"DEFAULT"});
      table.Rows.Add(new object[]{"DEFAULTS"});
      table.Rows.Add(new object[]{"DEFER"});
      table.Rows.Add(new object[]{"DEFINE"});
      table.Rows.Add(new object[]{"DEFINITION"});
      table.Rows.Add(new object[]{"DELETE"});
      // Both spellings, with and without the underscore, are listed, and ROWNUMBER and ROW_NUMBER
      // are listed the same way further down. An exact-match lookup finds only the spelling it is
      // given, so each spelling is reported only through its own row.
      table.Rows.Add(new object[]{"DENSERANK"});
      table.Rows.Add(new object[]{"DENSE_RANK"});
      table.Rows.Add(new object[]{"DESC"});
      table.Rows.Add(new object[]{"DESCRIBE"});
      table.Rows.Add(new object[]{"DESCRIPTOR"});
      table.Rows.Add(new object[]{"DETERMINISTIC"});
      table.Rows.Add(new object[]{"DIAGNOSTICS"});
      table.Rows.Add(new object[]{"DISABLE"});
      table.Rows.Add(new object[]{"DISALLOW"});
      table.Rows.Add(new object[]{"DISCONNECT"});
      table.Rows.Add(new object[]{"DISTINCT"});
      table.Rows.Add(new object[]{"DO"});
      table.Rows.Add(new object[]{"DOUBLE"});
      table.Rows.Add(new object[]{"DROP"});
      table.Rows.Add(new object[]{"DYNAMIC"});
      table.Rows.Add(new object[]{"EACH"});
      table.Rows.Add(new object[]{"ELSE"});
      table.Rows.Add(new object[]{"ELSEIF"});
      table.Rows.Add(new object[]{"ENABLE"});
      table.Rows.Add(new object[]{"ENCRYPTION"});
      table.Rows.Add(new object[]{"END"});
      table.Rows.Add(new object[]{"ENDING"});
      table.Rows.Add(new object[]{"ESCAPE"});
      table.Rows.Add(new object[]{"EVERY"});
      table.Rows.Add(new object[]{"EXCEPT"});
      table.Rows.Add(new object[]{"EXCEPTION"});
      table.Rows.Add(new object[]{"EXCLUDING"});
      table.Rows.Add(new object[]{"EXCLUSIVE"});
      table.Rows.Add(new object[]{"EXECUTE"});
      table.Rows.Add(new object[]{"EXISTS"});
      table.Rows.Add(new object[]{"EXIT"});
      table.Rows.Add(new object[]{"EXTEND"});
      table.Rows.Add(new object[]{"EXTERNAL"});
      table.Rows.Add(new object[]{"EXTRACT"});
      table.Rows.Add(new object[]{"FENCED"});
      table.Rows.Add(new object[]{"FETCH"});
      // FINE is added before FINAL, another place where insertion order differs from sorted order.
      // Because duplicates are not rejected, search the whole list, not just the expected
      // alphabetical spot, before adding a word.
      table.Rows.Add(new object[]{"FINE"});
      table.Rows.Add(new object[]{"FINAL"});
      table.Rows.Add(new object[]{"FOR"});
      table.Rows.Add(new object[]{"FOREIGN"});
      table.Rows.Add(new object[]{"FREE"});
      table.Rows.Add(new object[]{"FREEPAGE"});
      table.Rows.Add(new object[]{"FROM"});
      table.Rows.Add(new object[]{"FULL"});
      table.Rows.Add(new object[]{"FUNCTION"});
      table.Rows.Add(new object[]{"GBPCACHE"});
      table.Rows.Add(new object[]{"GENERAL"});
      table.Rows.Add(new object[]{"GENERATED"});
      table.Rows.Add(new object[]{"GET"});
      table.Rows.Add(new object[]{"GLOBAL"});
      table.Rows.Add(new object[]{"GO"});
      table.Rows.Add(new object[]{"GOTO"});
      table.Rows.Add(new object[]{"GRANT"});
      table.Rows.Add(new object[]{"GRAPHIC"});
      table.Rows.Add(new object[]{"GROUP"});
      table.Rows.Add(new object[]{"HANDLER"});
      table.Rows.Add(new object[]{"HASH"});
      table.Rows.Add(new object[]{"HASHED_VALUE"});
      table.Rows.Add(new object[]{"HAVING"});
      table.Rows.Add(new object[]{"HINT"});
      table.Rows.Add(new object[]{"HOLD"});
      table.Rows.Add(new object[]{"HOUR"});
      table.Rows.Add(new object[]{"HOURS"});
      table.Rows.Add(new object[]{"IDENTITY"});
      table.Rows.Add(new object[]{"IF"});
      table.Rows.Add(new object[]{"IMMEDIATE"});
      table.Rows.Add(new object[]{"IMPLICITLY"});
      table.Rows.Add(new object[]{"IN"});
      table.Rows.Add(new object[]{"INCLUDING"});
      table.Rows.Add(new object[]{"INCLUSIVE"});
      table.Rows.Add(new object[]{"INCREMENT"});
      table.Rows.Add(new object[]{"INDEX"});
      table.Rows.Add(new object[]{"INDEXBP"});
      table.Rows.Add(new object[]{"INDICATOR"});
      // INF and INFINITY are separate entries, as are NAN and SNAN later. Matching is on the whole
      // string, so the INF row does not cover INFINITY.
      table.Rows.Add(new object[]{"INF"});
      table.Rows.Add(new object[]{"INFINITY"});
      table.Rows.Add(new object[]{"INHERIT"});
      table.Rows.Add(new object[]{"INNER"});
      table.Rows.Add(new object[]{"INOUT"});
      table.Rows.Add(new object[]{"INSENSITIVE"});
      table.Rows.Add(new object[]{"INSERT"});
      table.Rows.Add(new object[]{"INTEGRITY"});
      table.Rows.Add(new object[]{"INTERSECT"});
      table.Rows.Add(new object[]{"INTO"});
      table.Rows.Add(new object[]{"IS"});
      table.Rows.Add(new object[]{"ISOLATION"});
      table.Rows.Add(new object[]{"ITERATE"});
      table.Rows.Add(new object[]{"JAVA"});
      table.Rows.Add(new object[]{"JOIN"});
      table.Rows.Add(new object[]{"KEY"});
      table.Rows.Add(new object[]{"LABEL"});
      table.Rows.Add(new object[]{"LANGUAGE"});
      table.Rows.Add(new object[]{"LATERAL"});
      table.Rows.Add(new object[]{"LEAVE"});
      table.Rows.Add(new object[]{"LEFT"});
      // Entries may contain digits, as LEVEL2 does here and DB2GENERAL, DB2GENRL and DB2SQL do
      // above. Any code that validates or tokenizes these words must accept digits as well as
      // letters and underscores.
      table.Rows.Add(new object[]{"LEVEL2"});
      table.Rows.Add(new object[]{"LIKE"});
      table.Rows.Add(new object[]{"LINKTYPE"});
      table.Rows.Add(new object[]{"LOCAL"});
      table.Rows.Add(new object[]{"LOCALDATE"});
      table.Rows.Add(new object[]{"LOCALTIME"});
      table.Rows.Add(new object[]{"LOCALTIMESTAMP"});
      table.Rows.Add(new object[]{"LOCK"});
      table.Rows.Add(new object[]{"LOCKSIZE"});
      table.Rows.Add(new object[]{"LOG"});
      table.Rows.Add(new object[]{"LOGGED"});
      table.Rows.Add(new object[]{"LONG"});
      table.Rows.Add(new object[]{"LOOP"});
      table.Rows.Add(new object[]{"MAINTAINED"});
      table.Rows.Add(new object[]{"MATERIALIZED"});
      table.Rows.Add(new object[]{"MAXVALUE"});
      table.Rows.Add(new object[]{"MICROSECOND"});
      table.Rows.Add(new object[]{"MICROSECONDS"});
      table.Rows.Add(new object[]{"MINPCTUSED"});
      table.Rows.Add(new object[]{"MINUTE"});
      table.Rows.Add(new object[]{"MINUTES"});
      table.Rows.Add(new object[]{"MINVALUE"});
      table.Rows.Add(new object[]{"MIXED"});
      table.Rows.Add(new object[]{"MODE"});
      table.Rows.Add(new object[]{"MODIFIES"});
      table.Rows.Add(new object[]{"MONTH"});
      table.Rows.Add(new object[]{"MONTHS"});
      table.Rows.Add(new object[]{"NAN"});
      table.Rows.Add(new object[]{"NATIONAL"});
      table.Rows.Add(new object[]{"NCHAR"});
      table.Rows.Add(new object[]{"NCLOB"});
      table.Rows.Add(new object[]{"NEW"});
      table.Rows.Add(new object[]{"NEW_TABLE"});
      table.Rows.Add(new object[]{"NEXTVAL"});
      table.Rows.Add(new object[]{"NO"});
      table.Rows.Add(new object[]{"NOCACHE"});
      table.Rows.Add(new object[]{"NOCYCLE"});
      table.Rows.Add(new object[]{"NODENAME"});
      table.Rows.Add(new object[]{"NODENUMBER"});
      // NOMAXVALUE and NOMINVALUE are rows of their own beside MAXVALUE and MINVALUE. No word is
      // derived from another at run time; every entry is a literal.
      table.Rows.Add(new object[]{"NOMAXVALUE"});
      table.Rows.Add(new object[]{"NOMINVALUE"});
      table.Rows.Add(new object[]{"NONE"});
      table.Rows.Add(new object[]{"NOORDER"});
      table.Rows.Add(new object[]{"NORMALIZED"});
      table.Rows.Add(new object[]{"NOT"});
      table.Rows.Add(new object[]{"NULL"});
      table.Rows.Add(new object[]{"NULLS"});
      table.Rows.Add(new object[]{"OF"});
      table.Rows.Add(new object[]{"OLD"});
      table.Rows.Add(new object[]{"OLD_TABLE"});
      table.Rows.Add(new object[]{"ON"});
      table.Rows.Add(new object[]{"OPEN"});
      table.Rows.Add(new object[]{"OPTIMIZE"});
      table.Rows.Add(new object[]{"OPTION"});
      table.Rows.Add(new object[]{"OR"});
      table.Rows.Add(new object[]{"ORDER"});
      table.Rows.Add(new object[]{"ORGANIZE"});
      table.Rows.Add(new object[]{"OUT"});
      table.Rows.Add(new object[]{"OUTER"});
      table.Rows.Add(new object[]{"OVER"});
      table.Rows.Add(new object[]{"OVERRIDING"});
      table.Rows.Add(new object[]{"PACKAGE"});
      table.Rows.Add(new object[]{"PADDED"});
      table.Rows.Add(new object[]{"PAGE"});
      table.Rows.Add(new object[]{"PAGESIZE"});
      table.Rows.Add(new object[]{"PARAMETER"});
      table.Rows.Add(new object[]{"PART"});
      table.Rows.Add(new object[]{"PARTITION"});
      table.Rows.Add(new object[]{"PARTITIONED"});
      table.Rows.Add(new object[]{"PARTITIONING"});
      table.Rows.Add(new object[]{"PARTITIONS"});
      table.Rows.Add(new object[]{"PASSWORD"});
      table.Rows.Add(new object[]{"PATH"});
      table.Rows.Add(new object[]{"PCTFREE"});
      table.Rows.Add(new object[]{"PIECESIZE"});
      table.Rows.Add(new object[]{"PLAN"});
      table.Rows.Add(new object[]{"POSITION"});
      table.Rows.Add(new object[]{"PREPARE"});
      table.Rows.Add(new object[]{"PREVVAL"});
      table.Rows.Add(new object[]{"PRIMARY"});
      table.Rows.Add(new object[]{"PRIQTY"});
      table.Rows.Add(new object[]{"PRIVILEGES"});
      table.Rows.Add(new object[]{"PROCEDURE"});
      table.Rows.Add(new object[]{"PROGRAM"});
      table.Rows.Add(new object[]{"QUERY"});
      table.Rows.Add(new object[]{"RANGE"});
      table.Rows.Add(new object[]{"RANK"});
      table.Rows.Add(new object[]{"RCDFMT"});
      table.Rows.Add(new object[]{"READ"});
      table.Rows.Add(new object[]{"READS"});
      table.Rows.Add(new object[]{"RECOVERY"});
      table.Rows.Add(new object[]{"REFERENCES"});
      table.Rows.Add(new object[]{"REFERENCING"});
      table.Rows.Add(new object[]{"REFRESH"});
      table.Rows.Add(new object[]{"RELEASE"});
      table.Rows.Add(new object[]{"RENAME"});
      table.Rows.Add(new object[]{"REPEAT"});
      table.Rows.Add(new object[]{"RESET"});
      table.Rows.Add(new object[]{"RESIGNAL"});
      table.Rows.Add(new object[]{"RESTART"});
      table.Rows.Add(new object[]{"RESULT"});
      table.Rows.Add(new object[]{"RETURN"});
      table.Rows.Add(new object[]{"RETURNS"});
      table.Rows.Add(new object[]{"REVOKE"});
      table.Rows.Add(new object[]{"RID"});
      table.Rows.Add(new object[]{"RIGHT"});
      table.Rows.Add(new object[]{"ROLLBACK"});
      table.Rows.Add(new object[]{"ROLLUP"});
      table.Rows.Add(new object[]{"ROUTINE"});
      table.Rows.Add(new object[]{"ROW"});
      table.Rows.Add(new object[]{"ROWNUMBER"});
      table.Rows.Add(new object[]{"ROW_NUMBER"});
      // ROWS is added after ROW_NUMBER, although an ordinal sort puts 'S' (0x53) before '_'
      // (0x5F). A binary search over the rows as inserted could miss words, so sort a copy first,
      // for example with a DataView whose Sort is set to the ReservedWord column.
      table.Rows.Add(new object[]{"ROWS"});
      table.Rows.Add(new object[]{"RRN"});
      table.Rows.Add(new object[]{"RUN"});
      table.Rows.Add(new object[]{"SAVEPOINT"});
      table.Rows.Add(new object[]{"SBCS"});
      table.Rows.Add(new object[]{"SCHEMA"});
      table.Rows.Add(new object[]{"SCRATCHPAD"});
      table.Rows.Add(new object[]{"SCROLL"});
      table.Rows.Add(new object[]{"SEARCH"});
      table.Rows.Add(new object[]{"SECOND"});
      table.Rows.Add(new object[]{"SECONDS"});
      table.Rows.Add(new object[]{"SECQTY"});
      table.Rows.Add(new object[]{"SELECT"});
      table.Rows.Add(new object[]{"SENSITIVE"});
      table.Rows.Add(new object[]{"SEQUENCE"});
      table.Rows.Add(new object[]{"SESSION"});
      table.Rows.Add(new object[]{"SESSION_USER"});
      table.Rows.Add(new object[]{"SET"});
      table.Rows.Add(new object[]{"SIGNAL"});
      table.Rows.Add(new object[]{"SIMPLE"});
      table.Rows.Add(new object[]{"SKIP"});
      table.Rows.Add(new object[]{"SNAN"});
      table.Rows.Add(new object[]{"SOME"});
      table.Rows.Add(new object[]{"SOURCE"});
      table.Rows.Add(new object[]{"SPECIFIC"});
      // SQL and the three longer words starting with SQL after it are whole-word entries. A prefix
      // search for SQL returns all four rows, while an exact match returns only this one.
      table.Rows.Add(new object[]{"SQL"});
      table.Rows.Add(new object[]{"SQLGENCOLUMNS"});
      table.Rows.Add(new object[]{"SQLID"});
      table.Rows.Add(new object[]{"SQLPREPATTR"});
      table.Rows.Add(new object[]{"STACKED"});
      table.Rows.Add(new object[]{"START"});
      table.Rows.Add(new object[]{"STARTING"});
      table.Rows.Add(new object[]{"STATEMENT"});
      table.Rows.Add(new object[]{"STATIC"});
      table.Rows.Add(new object[]{"STOGROUP"});
      table.Rows.Add(new object[]{"SUBSTRING"});
      table.Rows.Add(new object[]{"SUMMARY"});
      table.Rows.Add(new object[]{"SYNONYM"});
      table.Rows.Add(new object[]{"SYSTEM_USER"});
      // TABLE, TABLESPACE and TABLESPACES are distinct rows. A check that a word merely starts
      // with a listed keyword would flag far more identifiers than the exact-match lookups
      // described above.
      table.Rows.Add(new object[]{"TABLE"});
      table.Rows.Add(new object[]{"TABLESPACE"});
      table.Rows.Add(new object[]{"TABLESPACES"});
      table.Rows.Add(new object[]{"THEN"});
      table.Rows.Add(new object[]{"TIME"});
      table.Rows.Add(new object[]{"TIMESTAMP"});
      table.Rows.Add(new object[]{"TO"});
      table.Rows.Add(new object[]{"TRANSACTION"});
      table.Rows.Add(new object[]{"TRIGGER"});
      table.Rows.Add(new object[]{"TRIM"});
      table.Rows.Add(new object[]{"TYPE"});
      table.Rows.Add(new object[]{"UNDO"});
      table.Rows.Add(new object[]{"UNION"});
      table.Rows.Add(new object[]{"UNIQUE"});
      table.Rows.Add(new object[]{"UNTIL"});
      table.Rows.Add(new object[]{"UPDATE"});
      table.Rows.Add(new object[]{"USAGE"});
      table.Rows.Add(new object[]{"USER"});
      table.Rows.Add(new object[]{"USING"});
      table.Rows.Add(new object[]{"VALUE"});
      table.Rows.Add(new object[]{"VALUES"});
      table.Rows.Add(new object[]{"VARIABLE"});
      table.Rows.Add(new object[]{"VARIANT"});
      table.Rows.Add(new object[]{"VCAT"});
      table.Rows.Add(new object[]{"VERSION"});
      table.Rows.Add(new object[]{"VIEW"});
      table.Rows.Add(new object[]{"VOLATILE"});
      table.Rows.Add(new object[]{"WHEN"});
      table.Rows.Add(new object[]{"WHENEVER"});
      table.Rows.Add(new object[]{"WHERE"});
      table.Rows.Add(new object[]{"WHILE"});
      table.Rows.Add(new object[]{"WITH"});
      table.Rows.Add(new object[]{"WITHOUT"});
      table.Rows.Add(new object[]{"WRITE"});
      table.Rows.Add(new object[]{"YEAR"});
      table.Rows.Add(new object[]{"YEARS"});
      // YES is the last row added. New words may be inserted anywhere in the sequence, since
      // nothing here depends on a row's position.
      table.Rows.Add(new object[]{"YES"});
      // The returned table holds one row per Rows.Add call above, 373 in all. AcceptChanges is
      // never called, so every row's RowState is still Added, and GetChanges on the returned table
      // yields all of them.
      return table;
    } // ReservedWords
  } // iDB2Schemas
}
