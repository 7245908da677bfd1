/*
 * Stands in for the server's catalog views that part 011's GetSchema collections and
 * DeriveParameters query (011 iDB2Schemas.TablesAndProcedures.cs, .IndexesAndViews.cs): QSYS2.SYSTABLES, SYSCOLUMNS, SYSVIEWS,
 * SYSCST, SYSKEYCST, SYSINDEXES, SYSKEYS, QSQPTABL, SYSPROCS, SYSPARMS and SYSIBM.SQLSCHEMAS, in the
 * columns those queries select. Built with cwbdc.c into libcwbdc.so.
 *
 * cwbdc.c sends a catalog name <schema>.<view> (or <schema>/<view>) to SQLite as the temporary
 * table <schema>_<view>, which cwbdc_catalog fills from SQLite's own catalog (its table, column
 * and index pragmas, and the procedure tables of stubs/cli's proc.c) each time a statement names it. A schema is a SQLite database (MAIN ...);
 * column types come from the declared types (cwbdc_coltype, cwbdc.c).
 */
#include <sqlite3.h>
#include "../cli/proc.h"
#include <stdio.h>
#include <string.h>
#include <strings.h>

#define TABLES " WHERE t.schema <> 'temp' AND t.name NOT LIKE 'sqlite\\_%' ESCAPE '\\'" \
               " AND t.name NOT IN ('" PROC_TABLE "', '" PROC_PARMS "')"
#define KEYS "pragma_table_list t, pragma_index_list(t.name, t.schema) i"
#define KEYS_WHERE " WHERE t.schema <> 'temp' AND t.type = 'table' AND t.name NOT IN ('" PROC_TABLE "', '" PROC_PARMS "')"
/* a key SQLite made its own index for is named <table>_PK or <table>_UNIQUE<n> */
#define KEY_NAME "CASE WHEN i.name LIKE 'sqlite\\_autoindex\\_%' ESCAPE '\\' " \
                 "THEN t.name || CASE i.origin WHEN 'pk' THEN '_PK' ELSE '_UNIQUE' || i.seq END ELSE i.name END"
/* an INTEGER PRIMARY KEY is SQLite's rowid and has no index: its key is named <table>_PK */
#define ROWID_KEY " AND NOT EXISTS (SELECT 1 FROM pragma_index_list(t.name, t.schema) WHERE origin = 'pk')" \
                  " AND EXISTS (SELECT 1 FROM pragma_table_info(t.name, t.schema) WHERE pk > 0)"

static const struct { const char *name, *columns, *fill; } CAT[] = {
    { "QSYS2_SYSTABLES", "TABLE_SCHEMA VARCHAR(128), TABLE_NAME VARCHAR(128), TABLE_TYPE CHAR(1)",
      "SELECT upper(t.schema), t.name, CASE t.type WHEN 'view' THEN 'V' ELSE 'T' END FROM pragma_table_list t" TABLES },
    { "QSYS2_SYSVIEWS", "TABLE_SCHEMA VARCHAR(128), TABLE_NAME VARCHAR(128), CHECK_OPTION CHAR(1), IS_UPDATABLE CHAR(1)",
      "SELECT upper(t.schema), t.name, 'N', 'N' FROM pragma_table_list t" TABLES " AND t.type = 'view'" },
    { "QSYS2_SYSCOLUMNS", "TABLE_SCHEMA VARCHAR(128), TABLE_NAME VARCHAR(128), COLUMN_NAME VARCHAR(128), "
      "ORDINAL_POSITION INTEGER, COLUMN_DEFAULT VARCHAR(2000), IS_NULLABLE CHAR(1), DATA_TYPE VARCHAR(8), "
      "CHARACTER_MAXIMUM_LENGTH INTEGER, CHARACTER_OCTET_LENGTH INTEGER, NUMERIC_PRECISION INTEGER, "
      "NUMERIC_PRECISION_RADIX INTEGER, NUMERIC_SCALE INTEGER, CCSID INTEGER",
      "SELECT upper(t.schema), t.name, c.name, c.cid + 1, c.dflt_value, CASE WHEN c.\"notnull\" OR c.pk THEN 'N' ELSE 'Y' END, "
      "cwbdc_coltype(c.type, 0), cwbdc_coltype(c.type, 1), cwbdc_coltype(c.type, 1), cwbdc_coltype(c.type, 2), "
      "cwbdc_coltype(c.type, 3), cwbdc_coltype(c.type, 4), cwbdc_coltype(c.type, 5) "
      "FROM pragma_table_list t, pragma_table_xinfo(t.name, t.schema) c" TABLES },
    { "QSYS2_SYSCST", "CONSTRAINT_SCHEMA VARCHAR(128), CONSTRAINT_NAME VARCHAR(128), TABLE_SCHEMA VARCHAR(128), "
      "TABLE_NAME VARCHAR(128), CONSTRAINT_TYPE VARCHAR(11)",
      "SELECT upper(t.schema), " KEY_NAME ", upper(t.schema), t.name, CASE i.origin WHEN 'pk' THEN 'PRIMARY KEY' ELSE 'UNIQUE' END "
      "FROM " KEYS KEYS_WHERE " AND i.origin IN ('pk', 'u') UNION ALL "
      "SELECT upper(t.schema), t.name || '_PK', upper(t.schema), t.name, 'PRIMARY KEY' FROM pragma_table_list t" TABLES " AND t.type = 'table'" ROWID_KEY },
    { "QSYS2_SYSKEYCST", "CONSTRAINT_SCHEMA VARCHAR(128), CONSTRAINT_NAME VARCHAR(128), TABLE_SCHEMA VARCHAR(128), "
      "TABLE_NAME VARCHAR(128), COLUMN_NAME VARCHAR(128), ORDINAL_POSITION INTEGER",
      "SELECT upper(t.schema), " KEY_NAME ", upper(t.schema), t.name, k.name, k.seqno + 1 "
      "FROM " KEYS ", pragma_index_info(i.name) k" KEYS_WHERE " AND i.origin IN ('pk', 'u') UNION ALL "
      "SELECT upper(t.schema), t.name || '_PK', upper(t.schema), t.name, c.name, c.pk "
      "FROM pragma_table_list t, pragma_table_info(t.name, t.schema) c" TABLES " AND t.type = 'table' AND c.pk > 0" ROWID_KEY },
    { "QSYS2_SYSINDEXES", "INDEX_SCHEMA VARCHAR(128), INDEX_NAME VARCHAR(128), TABLE_SCHEMA VARCHAR(128), "
      "TABLE_NAME VARCHAR(128), IS_UNIQUE CHAR(1)",
      "SELECT upper(t.schema), i.name, upper(t.schema), t.name, CASE WHEN i.\"unique\" THEN 'U' ELSE 'D' END "
      "FROM " KEYS KEYS_WHERE " AND i.origin = 'c'" },
    { "QSYS2_SYSKEYS", "INDEX_SCHEMA VARCHAR(128), INDEX_NAME VARCHAR(128), COLUMN_NAME VARCHAR(128), ORDINAL_POSITION INTEGER",
      "SELECT upper(t.schema), i.name, k.name, k.seqno + 1 FROM " KEYS ", pragma_index_info(i.name) k" KEYS_WHERE " AND i.origin = 'c'" },
    { "QSYS2_QSQPTABL", "DUMMY CHAR(1)", "SELECT 'Y'" },
    { "QSYS2_SYSPROCS", "SPECIFIC_SCHEMA VARCHAR(128), SPECIFIC_NAME VARCHAR(128), ROUTINE_SCHEMA VARCHAR(128), "
      "ROUTINE_NAME VARCHAR(128), ROUTINE_CREATED TIMESTAMP",
      "SELECT PROCSCHEMA, PROCNAME, PROCSCHEMA, PROCNAME, NULL FROM " PROC_TABLE },
    { "QSYS2_SYSPARMS", "SPECIFIC_SCHEMA VARCHAR(128), SPECIFIC_NAME VARCHAR(128), PARAMETER_NAME VARCHAR(128), "
      "ORDINAL_POSITION INTEGER, PARAMETER_MODE VARCHAR(5), DATA_TYPE VARCHAR(128), CHARACTER_MAXIMUM_LENGTH INTEGER, "
      "CHARACTER_OCTET_LENGTH INTEGER, NUMERIC_PRECISION INTEGER, NUMERIC_PRECISION_RADIX INTEGER, NUMERIC_SCALE INTEGER, CCSID INTEGER",
      "SELECT PROCSCHEMA, PROCNAME, PARMNAME, ORDINAL, CASE ROWTYPE WHEN 2 THEN 'INOUT' WHEN 4 THEN 'OUT' ELSE 'IN' END, "
      "cwbdc_coltype(d, 6), cwbdc_coltype(d, 1), cwbdc_coltype(d, 1), cwbdc_coltype(d, 2), cwbdc_coltype(d, 3), "
      "cwbdc_coltype(d, 4), cwbdc_coltype(d, 5) FROM (SELECT *, TYPENAME || CASE WHEN LENGTH > 0 "
      "THEN '(' || LENGTH || ',' || SCALE || ')' ELSE '' END AS d FROM " PROC_PARMS ")" },
    { "SYSIBM_SQLSCHEMAS", "TABLE_SCHEM VARCHAR(128), SCHEMA_TEXT VARCHAR(50)",
      "SELECT upper(name), '' FROM pragma_database_list WHERE name <> 'temp'" },
};

/* Fills the temporary table name (QSYS2_SYSTABLES ...) afresh; 0 when name is no catalog view. */
__attribute__((visibility("hidden"))) int cwbdc_catalog(sqlite3 *db, const char *name)
{
    char sql[4096];
    for (size_t i = 0; i < sizeof CAT / sizeof *CAT; i++) {
        if (strcasecmp(name, CAT[i].name)) continue;
        if (strstr(CAT[i].fill, PROC_TABLE) || strstr(CAT[i].fill, PROC_PARMS)) proc_tables(db);
        snprintf(sql, sizeof sql, "CREATE TEMP TABLE IF NOT EXISTS %s (%s); DELETE FROM temp.%s; INSERT INTO temp.%s %s",
                 CAT[i].name, CAT[i].columns, CAT[i].name, CAT[i].name, CAT[i].fill);
        sqlite3_exec(db, sql, NULL, NULL, NULL);
        return 1;
    }
    return 0;
}
