/*
 * Call-level library stand-in (see cli.c): the catalog. The catalog procedures that GetSchema calls
 * (CALL SYSIBM.SQLTABLES, SQLCOLUMNS, SQLPRIMARYKEYS, SQLFOREIGNKEYS, SQLSTATISTICS, SQLGETTYPEINFO,
 * SQLTABLEPRIVILEGES, SQLCOLPRIVILEGES; the schema list is SQLTABLES with catalog '', schema '%' and
 * table '') are answered from SQLite's own catalog (pragma_table_list, pragma_table_info,
 * pragma_index_list, pragma_index_xinfo, pragma_foreign_key_list, pragma_database_list), without the
 * tables the procedures are kept in (call.c); the schema is SQLite's (main, named after the user:
 * translate_user), there is no catalog name. Their result columns have the types the providers read
 * (DATA_TYPE SMALLINT ...). A column's data type is the one the stand-in describes it with (coltype).
 * SQLite has no users or grants: whoever opens the file holds every privilege, granted to PUBLIC
 * (SELECT only where the file is read-only). The readers' key lookup calls the same queries through
 * SQLPrimaryKeysW, SQLStatisticsW, SQLSpecialColumnsW, SQLBindCol and SQLFetch, and SQLColAttributeW.
 * Also here: which result columns are NOT NULL (describe), and the casts to DATE, TIME and TIMESTAMP
 * that the command builders write (prepare); SQLCancel and the statements' timeout (execute); the
 * description of a statement's parameter markers (SQLLatchStmtAndGetDDsADONET, DeriveParameters).
 */
#define _GNU_SOURCE
#include "cli.h"
#include "proc.h"
#include <time.h>

/* what the stand-in describes a declared type as: SQL type code, name, size, digits, radix */
typedef struct { int sqltype; const char *name; int size, digits, radix; } typeinfo;

static typeinfo declinfo(const char *d)
{
    char u[64]; int n = 0, p = -1, sc = 0;
    for (; d && d[n] && n < 63; n++) u[n] = toupper((unsigned char)d[n]);
    u[n] = 0;
    const char *w = strchr(u, '(');
    if (w) sscanf(w, "(%d ,%d", &p, &sc);
    n = strspn(u, "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
#define IS(name) (n == (int)strlen(name) && !strncmp(u, name, n))
    if (IS("DATE")) return (typeinfo){ 91, "DATE", 10, -1, -1 };
    if (IS("TIME")) return (typeinfo){ 92, "TIME", 8, 0, -1 };
    if (IS("TIMESTAMP")) { p = p < 0 ? 6 : p > 12 ? 12 : p; return (typeinfo){ 93, "TIMESTAMP", p ? 20 + p : 19, p, -1 }; }
    if (IS("DECIMAL") || IS("DEC") || IS("NUMERIC") || IS("NUM")) {
        p = p < 1 ? 5 : p > 31 ? 31 : p;
        return (typeinfo){ 3, "DECIMAL", p, sc < 0 ? 0 : sc > p ? p : sc, 10 };
    }
    if (IS("BLOB") || IS("CLOB") || IS("DBCLOB"))                 /* lob.c's types */
        return (typeinfo){ IS("BLOB") ? -98 : IS("CLOB") ? -99 : -350, IS("BLOB") ? "BLOB" : IS("CLOB") ? "CLOB" : "DBCLOB", p > 0 ? p : 1048576, -1, -1 };
    if (IS("XML")) return (typeinfo){ -370, "XML", 0, -1, -1 };
    if (IS("DECFLOAT")) return (typeinfo){ -360, "DECFLOAT", p == 16 ? 16 : 34, -1, 10 };
    if (IS("BOOLEAN")) return (typeinfo){ 16, "BOOLEAN", 1, -1, -1 };          /* stmt.c's DD_BOOLEAN */
    if (strstr(u, "FOR BIT DATA")) return (typeinfo){ -3, "VARBINARY", p > 0 ? p : 32672, -1, -1 };
    if ((IS("CHAR") || IS("CHARACTER") || IS("GRAPHIC")) && !strstr(u, "VARY"))   /* stmt.c's DD_CHAR, DD_GRAPHIC */
        return IS("GRAPHIC") ? (typeinfo){ -95, "GRAPHIC", p < 1 ? 1 : p, -1, -1 } : (typeinfo){ 1, "CHAR", p < 1 ? 1 : p, -1, -1 };
#undef IS
    if (strstr(u, "BIGINT")) return (typeinfo){ -5, "BIGINT", 19, 0, 10 };
    if (strstr(u, "SMALLINT")) return (typeinfo){ 5, "SMALLINT", 5, 0, 10 };
    if (strstr(u, "INT")) return (typeinfo){ 4, "INTEGER", 10, 0, 10 };
    if (strstr(u, "BLOB") || strstr(u, "BINARY")) return (typeinfo){ -3, "VARBINARY", p > 0 ? p : 32672, -1, -1 };
    if (strstr(u, "REAL")) return (typeinfo){ 7, "REAL", 24, -1, 2 };
    if (strstr(u, "FLOA") || strstr(u, "DOUB") || strstr(u, "DEC") || strstr(u, "NUM")) return (typeinfo){ 8, "DOUBLE", 53, -1, 2 };
    return (typeinfo){ 12, "VARCHAR", p > 0 ? p : 32672, -1, -1 };
}

/* catalog_type(declared type, field): 0 DATA_TYPE, 1 TYPE_NAME, 2 COLUMN_SIZE, 3 BUFFER_LENGTH,
   4 DECIMAL_DIGITS, 5 NUM_PREC_RADIX, 6 SQL_DATA_TYPE, 7 SQL_DATETIME_SUB, 8 CHAR_OCTET_LENGTH */
static void catalogtype(sqlite3_context *cx, int argc, sqlite3_value **v)
{
    (void)argc;
    typeinfo t = declinfo((const char *)sqlite3_value_text(v[0]));
    int dt = t.sqltype >= 91 && t.sqltype <= 93, chars = t.sqltype == 12 || t.sqltype == 1 || t.sqltype == -95 || t.sqltype == -3 || t.sqltype == -98 || t.sqltype == -99 || t.sqltype == -350, r = -1;
    switch (sqlite3_value_int(v[1])) {
    case 0: r = t.sqltype; break;
    case 1: sqlite3_result_text(cx, t.name, -1, SQLITE_STATIC); return;
    case 2: r = t.size; break;
    case 3: r = chars ? t.size : t.sqltype == 5 ? 2 : t.sqltype == 4 || t.sqltype == 7 ? 4 : t.sqltype == 3 ? t.size / 2 + 1 : dt ? t.size : 8; break;
    case 4: r = t.digits; break;
    case 5: r = t.radix; break;
    case 6: r = dt ? 9 : t.sqltype; break;
    case 7: r = dt ? t.sqltype - 90 : -1; break;
    case 8: r = chars ? t.size : -1; break;
    }
    if (r == -1 && sqlite3_value_int(v[1]) != 0) sqlite3_result_null(cx);
    else sqlite3_result_int(cx, r);
}

/* catalog_notnull(schema, table, column): NOT NULL declared, or a primary key column that SQLite
   keeps from NULL (the rowid's INTEGER PRIMARY KEY, a key of a WITHOUT ROWID table) */
static int notnull(sqlite3 *db, const char *schema, const char *tab, const char *col)
{
    const char *decl = NULL;
    int nn = 0, pk = 0, r = 0;
    if (sqlite3_table_column_metadata(db, schema, tab, col, &decl, NULL, &nn, &pk, NULL) != SQLITE_OK) return 0;
    if (nn || !pk) return nn;
    sqlite3_stmt *q;
    if (sqlite3_prepare_v2(db, "SELECT t.wr OR (upper(?3) = 'INTEGER' AND (SELECT count(*) FROM pragma_table_info(?2, ?1) WHERE pk) = 1)"
                           " FROM pragma_table_list(?2) t WHERE t.schema = ?1", -1, &q, NULL) != SQLITE_OK) return 0;
    sqlite3_bind_text(q, 1, schema ? schema : "main", -1, SQLITE_STATIC);
    sqlite3_bind_text(q, 2, tab, -1, SQLITE_STATIC);
    sqlite3_bind_text(q, 3, decl, -1, SQLITE_STATIC);
    if (sqlite3_step(q) == SQLITE_ROW) r = sqlite3_column_int(q, 0);
    sqlite3_finalize(q);
    return r;
}

/* result column i is described NOT NULL: its base column is, and no outer join can leave it empty */
int notnullcol(sqlite3_stmt *st, int i)
{
    const char *sql = sqlite3_sql(st);
    if (strcasestr(sql, "JOIN") && (strcasestr(sql, "LEFT") || strcasestr(sql, "RIGHT") || strcasestr(sql, "FULL"))) return 0;
    return notnull(sqlite3_db_handle(st), sqlite3_column_database_name(st, i), sqlite3_column_table_name(st, i),
                   sqlite3_column_origin_name(st, i));
}

static void catalognotnull(sqlite3_context *cx, int argc, sqlite3_value **v)
{
    (void)argc;
    sqlite3_result_int(cx, notnull(sqlite3_context_db_handle(cx), (const char *)sqlite3_value_text(v[0]),
                                   (const char *)sqlite3_value_text(v[1]), (const char *)sqlite3_value_text(v[2])));
}

static void catalogreadonly(sqlite3_context *cx, int argc, sqlite3_value **v)
{
    (void)argc;
    sqlite3_result_int(cx, sqlite3_db_readonly(sqlite3_context_db_handle(cx), (const char *)sqlite3_value_text(v[0])) == 1);
}

/* the tables and views of the database, restricted by schema (?S) and table (?T) patterns */
#define TABLES(S, T, JOINS) " FROM pragma_table_list t" JOINS " WHERE t.schema <> 'temp' AND t.type IN ('table','view')" \
    " AND t.name NOT LIKE 'sqlite!_%' ESCAPE '!' AND t.name NOT IN ('" PROC_TABLE "', '" PROC_PARMS "') AND t.schema LIKE ifnull(nullif(" S ",''),'%') AND t.name LIKE ifnull(" T ",'%')"
#define RULE(x) "CASE " x " WHEN 'CASCADE' THEN 0 WHEN 'RESTRICT' THEN 1 WHEN 'SET NULL' THEN 2 WHEN 'SET DEFAULT' THEN 4 ELSE 3 END"
#define PRIVILEGES(list) " CROSS JOIN (VALUES " list ") p"
#define WRITABLE " AND (p.column1 = 'SELECT' OR NOT catalog_readonly(t.schema))"

/* each catalog procedure: its name, its query (argument k is ?k; the options argument is not used)
   and the declared types of the result columns */
static const struct { const char *name, *sql, *types; } calls[] = {
    { "SQLTABLES",
      "SELECT NULL AS TABLE_CAT, t.schema AS TABLE_SCHEM, t.name AS TABLE_NAME, upper(t.type) AS TABLE_TYPE, NULL AS REMARKS"
      TABLES("?2", "?3", "") " AND (?4 IS NULL OR instr(upper(?4), '''' || upper(t.type) || '''') > 0)"
      " UNION ALL SELECT NULL, name, NULL, NULL, NULL FROM pragma_database_list WHERE ?1 = '' AND ?2 = '%' AND ?3 = '' AND name <> 'temp'"
      " ORDER BY 4, 2, 3",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(254)" },
    { "SQLCOLUMNS",
      "SELECT NULL AS TABLE_CAT, t.schema AS TABLE_SCHEM, t.name AS TABLE_NAME, c.name AS COLUMN_NAME,"
      " catalog_type(c.type, 0) AS DATA_TYPE, catalog_type(c.type, 1) AS TYPE_NAME, catalog_type(c.type, 2) AS COLUMN_SIZE,"
      " catalog_type(c.type, 3) AS BUFFER_LENGTH, catalog_type(c.type, 4) AS DECIMAL_DIGITS, catalog_type(c.type, 5) AS NUM_PREC_RADIX,"
      " 1 - catalog_notnull(t.schema, t.name, c.name) AS NULLABLE, NULL AS REMARKS, c.dflt_value AS COLUMN_DEF,"
      " catalog_type(c.type, 6) AS SQL_DATA_TYPE, catalog_type(c.type, 7) AS SQL_DATETIME_SUB, catalog_type(c.type, 8) AS CHAR_OCTET_LENGTH,"
      " c.cid + 1 AS ORDINAL_POSITION, CASE catalog_notnull(t.schema, t.name, c.name) WHEN 1 THEN 'NO' ELSE 'YES' END AS IS_NULLABLE"
      TABLES("?2", "?3", " CROSS JOIN pragma_table_info(t.name, t.schema) c") " AND c.name LIKE ifnull(?4,'%') ORDER BY 2, 3, 17",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) SMALLINT VARCHAR(128) INTEGER INTEGER SMALLINT SMALLINT SMALLINT"
      " VARCHAR(254) VARCHAR(254) SMALLINT SMALLINT INTEGER INTEGER VARCHAR(254)" },
    { "SQLPRIMARYKEYS",
      "SELECT NULL AS TABLE_CAT, t.schema AS TABLE_SCHEM, t.name AS TABLE_NAME, c.name AS COLUMN_NAME, c.pk AS KEY_SEQ, NULL AS PK_NAME"
      TABLES("?2", "?3", " CROSS JOIN pragma_table_info(t.name, t.schema) c") " AND c.pk > 0 ORDER BY 2, 3, 5",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) SMALLINT VARCHAR(128)" },
    { "SQLFOREIGNKEYS",
      "SELECT NULL AS PKTABLE_CAT, t.schema AS PKTABLE_SCHEM, f.\"table\" AS PKTABLE_NAME,"
      " ifnull(f.\"to\", (SELECT name FROM pragma_table_info(f.\"table\", t.schema) WHERE pk = f.seq + 1)) AS PKCOLUMN_NAME,"
      " NULL AS FKTABLE_CAT, t.schema AS FKTABLE_SCHEM, t.name AS FKTABLE_NAME, f.\"from\" AS FKCOLUMN_NAME, f.seq + 1 AS KEY_SEQ,"
      " " RULE("f.on_update") " AS UPDATE_RULE, " RULE("f.on_delete") " AS DELETE_RULE, NULL AS FK_NAME, NULL AS PK_NAME, 7 AS DEFERRABILITY"
      TABLES("?5", "?6", " CROSS JOIN pragma_foreign_key_list(t.name, t.schema) f") " AND t.schema LIKE ifnull(nullif(?2,''),'%')"
      " AND f.\"table\" LIKE ifnull(?3,'%') ORDER BY 2, 3, 6, 7, 9",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128)"
      " SMALLINT SMALLINT SMALLINT VARCHAR(128) VARCHAR(128) SMALLINT" },
    { "SQLSTATISTICS",      /* ?4: 0 unique indexes only, 1 all */
      "SELECT NULL AS TABLE_CAT, t.schema AS TABLE_SCHEM, t.name AS TABLE_NAME, 1 - i.\"unique\" AS NON_UNIQUE,"
      " t.schema AS INDEX_QUALIFIER, i.name AS INDEX_NAME, 3 AS TYPE, x.seqno + 1 AS ORDINAL_POSITION, x.name AS COLUMN_NAME,"
      " CASE x.\"desc\" WHEN 1 THEN 'D' ELSE 'A' END AS ASC_OR_DESC, NULL AS CARDINALITY, NULL AS PAGES, NULL AS FILTER_CONDITION"
      TABLES("?2", "?3", " CROSS JOIN pragma_index_list(t.name, t.schema) i CROSS JOIN pragma_index_xinfo(i.name, t.schema) x")
      " AND x.\"key\" AND (?4 <> 0 OR i.\"unique\") ORDER BY 4, 6, 8",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) SMALLINT VARCHAR(128) VARCHAR(128) SMALLINT SMALLINT VARCHAR(128) CHAR(1) INTEGER INTEGER VARCHAR(128)" },
    { "SQLGETTYPEINFO",     /* the declared types the stand-in describes by their type; ?1: a DATA_TYPE, 0 all */
      "SELECT catalog_type(column1, 1) AS TYPE_NAME, catalog_type(column1, 0) AS DATA_TYPE, catalog_type(column1, 2) AS COLUMN_SIZE,"
      " CASE WHEN catalog_type(column1, 8) IS NOT NULL OR catalog_type(column1, 6) = 9 THEN '''' END AS LITERAL_PREFIX,"
      " CASE WHEN catalog_type(column1, 8) IS NOT NULL OR catalog_type(column1, 6) = 9 THEN '''' END AS LITERAL_SUFFIX,"
      " CASE catalog_type(column1, 0) WHEN 3 THEN 'PRECISION,SCALE' WHEN 12 THEN 'LENGTH' WHEN -3 THEN 'LENGTH' END AS CREATE_PARAMS,"
      " 1 AS NULLABLE, catalog_type(column1, 0) = 12 AS CASE_SENSITIVE, 3 AS SEARCHABLE,"
      " CASE WHEN catalog_type(column1, 5) IS NOT NULL THEN 0 END AS UNSIGNED_ATTRIBUTE, 0 AS FIXED_PREC_SCALE,"
      " CASE WHEN catalog_type(column1, 5) = 10 THEN 0 END AS AUTO_UNIQUE_VALUE, NULL AS LOCAL_TYPE_NAME,"
      " CASE WHEN catalog_type(column1, 4) IS NOT NULL THEN 0 END AS MINIMUM_SCALE, catalog_type(column1, 4) AS MAXIMUM_SCALE, catalog_type(column1, 6) AS SQL_DATA_TYPE,"
      " catalog_type(column1, 7) AS SQL_DATETIME_SUB, catalog_type(column1, 5) AS NUM_PREC_RADIX, NULL AS INTERVAL_PRECISION"
      " FROM (VALUES ('BIGINT'),('VARBINARY'),('VARCHAR'),('DECIMAL(31,31)'),('INTEGER'),('SMALLINT'),('REAL'),('DOUBLE'),"
      "('DATE'),('TIME'),('TIMESTAMP(12)'),('BLOB'),('CLOB'),('DBCLOB'),('XML'),('DECFLOAT')) WHERE ifnull(?1, 0) IN (0, catalog_type(column1, 0)) ORDER BY 2",
      "VARCHAR(128) SMALLINT INTEGER VARCHAR(128) VARCHAR(128) VARCHAR(128) SMALLINT SMALLINT SMALLINT SMALLINT SMALLINT SMALLINT"
      " VARCHAR(128) SMALLINT SMALLINT SMALLINT SMALLINT INTEGER SMALLINT" },
    { "SQLSPECIALCOLUMNS",  /* ?4: 1 the columns that identify a row (the key), 2 those a change updates (none in SQLite) */
      "SELECT 2 AS SCOPE, c.name AS COLUMN_NAME, catalog_type(c.type, 0) AS DATA_TYPE, catalog_type(c.type, 1) AS TYPE_NAME,"
      " catalog_type(c.type, 2) AS COLUMN_SIZE, catalog_type(c.type, 3) AS BUFFER_LENGTH, catalog_type(c.type, 4) AS DECIMAL_DIGITS,"
      " 1 AS PSEUDO_COLUMN" TABLES("?2", "?3", " CROSS JOIN pragma_table_info(t.name, t.schema) c") " AND ?4 = 1 AND c.pk > 0 ORDER BY c.pk",
      "SMALLINT VARCHAR(128) SMALLINT VARCHAR(128) INTEGER INTEGER SMALLINT SMALLINT" },
    { "SQLTABLEPRIVILEGES",
      "SELECT NULL AS TABLE_CAT, t.schema AS TABLE_SCHEM, t.name AS TABLE_NAME, NULL AS GRANTOR, 'PUBLIC' AS GRANTEE,"
      " p.column1 AS PRIVILEGE, 'YES' AS IS_GRANTABLE"
      TABLES("?2", "?3", PRIVILEGES("('ALTER'),('DELETE'),('INDEX'),('INSERT'),('REFERENCES'),('SELECT'),('UPDATE')")) WRITABLE " ORDER BY 2, 3, 6",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(3)" },
    { "SQLCOLPRIVILEGES",
      "SELECT NULL AS TABLE_CAT, t.schema AS TABLE_SCHEM, t.name AS TABLE_NAME, c.name AS COLUMN_NAME, NULL AS GRANTOR,"
      " 'PUBLIC' AS GRANTEE, p.column1 AS PRIVILEGE, 'YES' AS IS_GRANTABLE"
      TABLES("?2", "?3", " CROSS JOIN pragma_table_info(t.name, t.schema) c" PRIVILEGES("('INSERT'),('REFERENCES'),('SELECT'),('UPDATE')"))
      " AND c.name LIKE ifnull(?4,'%')" WRITABLE " ORDER BY 2, 3, 4, 7",
      "VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(128) VARCHAR(3)" },
};

/* prepares the catalog procedure named at the start of name; -1 when it is not one of these */
int catalog(stmt *s, const char *name)
{
    size_t n = strcspn(name, "( ");
    for (size_t k = 0; k < sizeof calls / sizeof *calls; k++)
        if (strlen(calls[k].name) == n && !strncasecmp(name, calls[k].name, n)) {
            sqlite3 *db = s->c->db;
            sqlite3_create_function(db, "catalog_type", 2, SQLITE_UTF8 | SQLITE_DETERMINISTIC, NULL, catalogtype, NULL, NULL);
            sqlite3_create_function(db, "catalog_notnull", 3, SQLITE_UTF8, NULL, catalognotnull, NULL, NULL);
            sqlite3_create_function(db, "catalog_readonly", 1, SQLITE_UTF8, NULL, catalogreadonly, NULL, NULL);
            return sqlite3_prepare_v2(db, calls[k].sql, -1, &s->st, NULL);
        }
    return -1;
}

/* declared type of result column i of a catalog procedure's statement (NULL for other statements) */
const char *catalogdecl(sqlite3_stmt *st, int i)
{
    static __thread char buf[32];
    const char *sql = sqlite3_sql(st);
    for (size_t k = 0; sql && k < sizeof calls / sizeof *calls; k++)
        if (!strcmp(sql, calls[k].sql)) {
            const char *p = calls[k].types;
            for (; i > 0 && p; i--) if ((p = strchr(p, ' '))) p++;
            if (!p) return NULL;
            snprintf(buf, sizeof buf, "%.*s", (int)strcspn(p, " "), p);
            return buf;
        }
    return NULL;
}

/* ---- the ODBC-style calls of the readers' key lookup (KeyInfo, command builders): the same queries
   on a statement handle, their rows read through SQLBindCol/SQLFetch ---- */

static short odbccall(stmt *s, const char *name, int n, const u16 *const *args, const short *lens, int extra)
{
    u16 text[64];
    char call[64];
    int k = snprintf(call, sizeof call, "CALL SYSIBM.%s", name);
    for (int i = 0; i <= k; i++) text[i] = (unsigned char)call[i];
    memset(s->bound, 0, sizeof s->bound);
    if (prepare(s, text) != OK) return ERR;
    for (int i = 0; i < n; i++) {
        char *v = utf8(args[i], lens[i] < 0 ? -1 : lens[i]);
        sqlite3_bind_text(s->st, i + 1, v, -1, free);
    }
    if (extra >= 0) sqlite3_bind_int(s->st, n + 1, extra);
    return execute(s);
}

short SQLPrimaryKeysW(stmt *s, const u16 *cat, short n1, const u16 *schema, short n2, const u16 *table, short n3)
{
    const u16 *args[] = { cat, schema, table };
    const short lens[] = { n1, n2, n3 };
    return odbccall(s, "SQLPRIMARYKEYS", 3, args, lens, -1);
}

short SQLStatisticsW(stmt *s, const u16 *cat, short n1, const u16 *schema, short n2, const u16 *table, short n3, short unique, short reserved)
{
    (void)reserved;
    const u16 *args[] = { cat, schema, table };
    const short lens[] = { n1, n2, n3 };
    return odbccall(s, "SQLSTATISTICS", 3, args, lens, unique);
}

short SQLSpecialColumnsW(stmt *s, short type, const u16 *cat, short n1, const u16 *schema, short n2, const u16 *table, short n3,
                         short scope, short nullable)
{
    (void)scope; (void)nullable;
    const u16 *args[] = { cat, schema, table };
    const short lens[] = { n1, n2, n3 };
    return odbccall(s, "SQLSPECIALCOLUMNS", 3, args, lens, type);
}

short SQLBindCol(stmt *s, short col, short type, void *buf, int32_t max, int64_t *len)
{
    s->h.ndiag = 0;
    if (col < 1 || col > (short)(sizeof s->bound / sizeof *s->bound)) { diag(&s->h, "07009", -99999, "column number out of range"); return ERR; }
    s->bound[col - 1] = (colbind){ type, buf, max, len };
    return OK;
}

/* the current row into the bound buffers (wide or narrow characters, short or long integers), then
   on to the next row */
short SQLFetch(stmt *s)
{
    s->h.ndiag = 0;
    if (!s->st || s->rc != SQLITE_ROW) return NODATA;
    for (int i = 0; i < s->ncols && i < (int)(sizeof s->bound / sizeof *s->bound); i++) {
        colbind *b = &s->bound[i];
        if (!b->buf && !b->len) continue;
        int64_t n = -1;
        if (sqlite3_column_type(s->st, i) != SQLITE_NULL) switch (b->type) {
        case -8: {                                  /* SQL_C_WCHAR */
            const u16 *v = sqlite3_column_text16(s->st, i);
            n = sqlite3_column_bytes16(s->st, i);
            int64_t m = b->max >= 2 ? (n < b->max - 2 ? n : (b->max - 2) & ~1) : 0;
            if (b->buf && b->max >= 2) { memcpy(b->buf, v, m); ((u16 *)b->buf)[m / 2] = 0; }
            break;
        }
        case 1: {                                   /* SQL_C_CHAR */
            const unsigned char *v = sqlite3_column_text(s->st, i);
            n = sqlite3_column_bytes(s->st, i);
            if (b->buf && b->max >= 1) snprintf(b->buf, b->max, "%s", v);
            break;
        }
        case 5: case -15: case -17:                 /* SQL_C_SHORT, SSHORT, USHORT */
            if (b->buf) *(int16_t *)b->buf = sqlite3_column_int(s->st, i);
            n = 2; break;
        default:                                    /* SQL_C_LONG, SLONG, ULONG */
            if (b->buf) *(int32_t *)b->buf = sqlite3_column_int(s->st, i);
            n = 4;
        }
        if (b->len) *b->len = n;
    }
    return step(s) == OK ? OK : ERR;
}

/* a column's name, base column, table, schema or catalog (an expression has no base column or table) */
short SQLColAttributeW(stmt *s, short col, short field, u16 *buf, short max, short *len, intptr_t *num)
{
    s->h.ndiag = 0;
    if (!s->st || col < 1 || col > s->ncols) { diag(&s->h, "07009", -99999, "column number out of range"); return ERR; }
    const char *v = NULL;
    switch (field) {
    case 1: case 18: case 1011: v = sqlite3_column_name(s->st, col - 1); break;     /* COLUMN_NAME, LABEL, NAME */
    case 22: v = sqlite3_column_origin_name(s->st, col - 1); break;                 /* BASE_COLUMN_NAME */
    case 15: case 23: v = sqlite3_column_table_name(s->st, col - 1); break;         /* TABLE_NAME, BASE_TABLE_NAME */
    case 16: v = sqlite3_column_table_name(s->st, col - 1) ? sqlite3_column_database_name(s->st, col - 1) : NULL; break;
    case 17: break;                                                                  /* CATALOG_NAME: none */
    default: if (num) *num = 0; if (len) *len = 0; return OK;
    }
    int k = 0;
    for (; v && v[k] && (k + 1) * 2 < max; k++) buf[k] = (unsigned char)v[k];
    if (max >= 2) buf[k] = 0;
    if (len) *len = k * 2;
    return OK;
}

/* ---- casts ---- */

static int word(const u16 *p, const char *w)    /* p starts with the word w (any case), not followed by a name character */
{
    size_t k = 0;
    for (; w[k]; k++) if (!p[k] || toupper(p[k] < 128 ? p[k] : 0) != w[k]) return 0;
    return !(p[k] < 128 && (isalnum(p[k]) || p[k] == '_'));
}

/* cast_date(x), cast_time(x), cast_timestamp(x): a date, time or timestamp in any of the forms the
   stand-in stores or the family writes (YYYY-MM-DD, HH:MM:SS, HH.MM.SS, YYYY-MM-DD HH:MM:SS.ffffff,
   YYYY-MM-DD-HH.MM.SS.ffffff) as the text the stand-in stores it as (see bindparams) */
static void casttime(sqlite3_context *cx, int argc, sqlite3_value **v)
{
    (void)argc;
    int kind = *(int *)sqlite3_user_data(cx), f[6] = { 0 }, k = 0, lens[7] = { 0 };
    char frac[16] = "", out[48];
    const char *c = (const char *)sqlite3_value_text(v[0]);
    if (!c) { sqlite3_result_null(cx); return; }
    while (*c && k < 7) {
        if (*c < '0' || *c > '9') { c++; continue; }
        if (k == 6) snprintf(frac, sizeof frac, "%.*s", (int)strspn(c, "0123456789"), c);
        for (; *c >= '0' && *c <= '9'; c++, lens[k]++) if (k < 6) f[k] = f[k] * 10 + *c - '0';
        k++;
    }
    int o = lens[0] == 4 ? 3 : 0;                  /* a time after a date */
    if (!k || (kind == 0 && !o)) { sqlite3_result_null(cx); return; }
    if (kind == 0) snprintf(out, sizeof out, "%04d-%02d-%02d", f[0], f[1], f[2]);
    else if (kind == 1) snprintf(out, sizeof out, "%02d:%02d:%02d", f[o], f[o + 1], f[o + 2]);
    else snprintf(out, sizeof out, "%04d-%02d-%02d %02d:%02d:%02d.%-6s", o ? f[0] : 0, o ? f[1] : 0, o ? f[2] : 0,
                  f[o], f[o + 1], f[o + 2], frac);
    for (char *p = out + 20; kind == 2 && *p; p++) if (*p == ' ') *p = '0';
    sqlite3_result_text(cx, out, -1, SQLITE_TRANSIENT);
}

/* CAST(x AS DATE), AS TIME, AS TIMESTAMP(p), as the command builders write them, where SQLite would
   make a number of the text: cast_date(x) ... Returns a copy of the text with those casts so, or NULL
   when it has none. */
u16 *casts(sqlite3 *db, const u16 *text)
{
    static int kinds[3] = { 0, 1, 2 };
    static const char *const names[3] = { "cast_date", "cast_time", "cast_timestamp" };
    struct { size_t from, to; int kind; } op[128];    /* spans replaced by a function name (kind) or dropped (-1) */
    size_t n = 0, nop = 0;
    while (text[n]) n++;
    for (size_t i = 0; i < n && nop < 126; i++) {
        if (text[i] == '\'' || text[i] == '"') {                           /* a literal or a quoted name */
            u16 q = text[i];
            for (i++; i < n && text[i] != q; i++);
            continue;
        }
        if ((i && text[i - 1] < 128 && (isalnum(text[i - 1]) || text[i - 1] == '_')) || !word(text + i, "AS")) continue;
        size_t t = i + 2, r, b = i, d = 0;
        int kind;
        while (text[t] == ' ' || text[t] == '\t' || text[t] == '\n' || text[t] == '\r') t++;
        if (word(text + t, "TIMESTAMP")) kind = 2, r = t + 9;
        else if (word(text + t, "DATE") || word(text + t, "TIME")) kind = toupper(text[t + 1]) == 'I', r = t + 4;
        else continue;
        while (text[r] == ' ') r++;
        if (text[r] == '(') { while (text[r] && text[r] != ')') r++; if (text[r]) r++; while (text[r] == ' ') r++; }
        if (text[r] != ')') continue;
        while (b-- > 0 && (text[b] != '(' || d)) d += text[b] == ')' ? 1 : text[b] == '(' && d ? (size_t)-1 : 0;
        if (b == (size_t)-1) continue;                                     /* back to the ( that opens the cast */
        while (b > 0 && text[b - 1] == ' ') b--;
        if (b < 4 || !word(text + b - 4, "CAST") || (b > 4 && text[b - 5] < 128 && (isalnum(text[b - 5]) || text[b - 5] == '_'))) continue;
        op[nop].from = b - 4; op[nop].to = b; op[nop++].kind = kind;
        op[nop].from = i; op[nop].to = r; op[nop++].kind = -1;
        i = r - 1;
    }
    if (!nop) return NULL;
    for (int k = 0; k < 3; k++) sqlite3_create_function(db, names[k], 1, SQLITE_UTF16 | SQLITE_DETERMINISTIC, &kinds[k], casttime, NULL, NULL);
    u16 *out = malloc((n + 16 * nop + 1) * sizeof *out);
    size_t o = 0, at = 0;
    while (1) {
        size_t next = 0;
        for (size_t k = 1; k < nop; k++) if (op[k].from < op[next].from) next = k;
        if (op[next].from == (size_t)-1) break;
        while (at < op[next].from) out[o++] = text[at++];
        for (const char *nm = op[next].kind >= 0 ? names[op[next].kind] : ""; *nm; nm++) out[o++] = (unsigned char)*nm;
        at = op[next].to; op[next].from = (size_t)-1;
    }
    while (at <= n) out[o++] = text[at++];
    return out;
}

/* ---- cancel and timeout ---- */

/* SQLCancel: the statement running on the connection stops with SQLSTATE 57014 */
short SQLCancel(stmt *s)
{
    if (s && s->c && s->c->db) sqlite3_interrupt(s->c->db);
    return OK;
}

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static int expired(void *p) { return now() > ((stmt *)p)->deadline; }

/* the statement's timeout (CommandTimeout, seconds) watched while it runs (on), then no more: past
   it, the statement stops as SQLCancel stops it */
void watch(stmt *s, int on)
{
    if (s->timeout <= 0) return;
    s->deadline = now() + s->timeout;
    sqlite3_progress_handler(s->c->db, on ? 1000 : 0, on ? expired : NULL, s);
}

/* ---- parameter descriptions (SQLLatchStmtAndGetDDsADONET; DeriveParameters) ---- */

/* the DD type and length the stand-in uses for a declared type (as coltype describes such a column) */
static u16 ddof(const char *decl, uint32_t *len)
{
    typeinfo t = declinfo(decl);
    *len = t.size;
    switch (t.sqltype) {
    case 5: *len = 2; return DD_INT2;
    case 4: *len = 4; return DD_INT4;
    case -5: *len = 8; return DD_INT8;
    case 7: *len = 4; return DD_REAL;
    case 8: *len = 8; return DD_DOUBLE;
    case 3: *len = (uint32_t)t.size << 16 | (uint32_t)t.digits << 24; return DD_DECIMAL;
    case 91: return DD_DATE;
    case 92: return DD_TIME;
    case 93: return DD_TIMESTAMP;
    case -3: case -98: return DD_VARBYTES;
    case 16: *len = 2; return DD_BOOLEAN;
    default: return DD_VARCHAR;
    }
}

/* declared type of column col (a name, n bytes) of the first of the statement's tables that has it */
static const char *coldecl(sqlite3 *db, char **tabs, int ntabs, const char *col, int n)
{
    char name[256];
    const char *decl;
    snprintf(name, sizeof name, "%.*s", n, col);
    for (int k = 0; k < ntabs; k++)
        if (sqlite3_table_column_metadata(db, NULL, tabs[k], name, &decl, NULL, NULL, NULL, NULL) == SQLITE_OK) return decl;
    return NULL;
}

/* the parameter markers of the prepared statement (SQLite's count), each typed after the column it
   is compared with or assigned to (col = ?, ? < col, col [NOT] LIKE ?, col [NOT] BETWEEN ? AND ?, col [NOT] IN (?, ...),
   SET col = ?, INSERT INTO t (cols) VALUES (?, ...)), DATE(x), TIME(x), TIMESTAMP(x) and CAST(x AS type) standing for a column
   of that type, or the type it is cast to, a labelled duration for its operand (a column or one of those); VARCHAR(254) where
   it is concatenated (x || ?, CONCAT(x, ?)); VARCHAR where the text tells nothing. The text is SQLite's (translate.c: LIKE is REGEXP) */
unsigned char *describeparams(stmt *s)
{
    int n = sqlite3_bind_parameter_count(s->st), nt = 0, ntabs = 0, m = 0;
    if (!n) return NULL;
    const char *sql = sqlite3_sql(s->st);
    size_t L = strlen(sql);
    struct { const char *p; int n; char kind; const char *type; int tn; } *tk = calloc(L + 1, sizeof *tk);   /* kind: a name, ? a marker, ' a literal, else the character */
    for (const char *p = sql; *p;) {
        if (isspace((unsigned char)*p)) { p++; continue; }
        const char *b = p;
        char kind = *p;
        if (isalpha((unsigned char)*p) || *p == '_' || (unsigned char)*p >= 0x80) { while (isalnum((unsigned char)*p) || *p == '_' || (unsigned char)*p >= 0x80) p++; kind = 'a'; }
        else if (*p == '"') { for (p++; *p && *p != '"'; p++); kind = 'a'; b++; }
        else if (*p == '\'') { for (p++; *p && *p != '\''; p++); if (*p) p++; }
        else if (*p == '?') { p++; while (isdigit((unsigned char)*p)) p++; }
        else if (strchr("<>!=", *p)) { while (*p && strchr("<>!=", *p)) p++; kind = '='; }
        else p++;
        tk[nt].p = b; tk[nt].n = (int)(p - b) - (kind == 'a' && b > sql && b[-1] == '"'); tk[nt++].kind = kind;
        if (kind == 'a' && b > sql && b[-1] == '"' && *p == '"') p++;
    }
    char **tabs = calloc(nt + 1, sizeof *tabs), name[256];
    for (int k = 0; k < nt; k++)                   /* the tables the statement names */
        if (tk[k].kind == 'a' && snprintf(name, sizeof name, "%.*s", tk[k].n, tk[k].p) &&
            sqlite3_table_column_metadata(s->c->db, NULL, name, NULL, NULL, NULL, NULL, NULL, NULL) == SQLITE_OK) tabs[ntabs++] = strdup(name);
#define IS(k, w) ((k) >= 0 && (k) < nt && tk[k].kind == 'a' && tk[k].n == (int)strlen(w) && !strncasecmp(tk[k].p, w, tk[k].n))
    for (int k = 0; k + 1 < nt; k++) {            /* a call DATE(x) ... CAST(x AS type) (casts: cast_date(x) ...): its name and its ) have the type */
        int e = k + 1, depth = 0, as = -1;
        if (tk[k + 1].kind != '(' || !(IS(k, "DATE") || IS(k, "TIME") || IS(k, "TIMESTAMP") || IS(k, "CAST") ||
                                       IS(k, "cast_date") || IS(k, "cast_time") || IS(k, "cast_timestamp"))) continue;
        for (; e < nt && (depth += tk[e].kind == '(' ? 1 : tk[e].kind == ')' ? -1 : 0); e++) if (depth == 1 && IS(e, "AS")) as = e;
        if (e < nt && (tk[k].type = tk[e].type = IS(k, "CAST") ? (as >= 0 ? tk[as + 1].p : NULL) : tk[k].p + (tk[k].p[4] == '_' ? 5 : 0)))
            tk[k].tn = tk[e].tn = (int)(tk[e].p - tk[k].type);                   /* the type's text ends at the call's ) */
    }
    for (int k = nt - 5; k >= 0; k--) {           /* a labelled duration, CASE WHEN 0 THEN a ELSE ADDDAYS(a, n) END (translate.c), inner
                                                     ones first: its CASE and its END (or the parentheses around it) have a's type */
        int e = k + 4, depth = 0, a;
        if (!IS(k, "CASE") || !IS(k + 1, "WHEN") || tk[k + 2].kind != '0' || !IS(k + 3, "THEN")) continue;
#define NEST(i) ((tk[i].kind == '(' || IS(i, "CASE")) - (tk[i].kind == ')' || IS(i, "END")))
        for (; e < nt && (depth || !IS(e, "ELSE")); e++) depth += NEST(e);
        for (a = e - 1; e < nt && (depth || !IS(e, "END")); e++) depth += NEST(e);
#undef NEST
        const char *d = e >= nt ? NULL : tk[a].type ? tk[a].type : tk[a].kind == 'a' ? coldecl(s->c->db, tabs, ntabs, tk[a].p, tk[a].n) : NULL;
        for (int o = k; d && o > 1 && e + 1 < nt && tk[o - 1].kind == '(' && tk[e + 1].kind == ')'          /* (a + n DAYS), not f(...) */
             && !(tk[o - 2].kind == 'a' && tk[o - 2].p + tk[o - 2].n == tk[o - 1].p); o--) e++;
        if (d) { tk[k].type = tk[e].type = d; tk[k].tn = tk[e].tn = tk[a].type ? tk[a].tn : (int)strlen(d); }
    }
#define DECL(i) (tk[i].type ? (snprintf(name, sizeof name, "%.*s", tk[i].tn, tk[i].type), name) : coldecl(s->c->db, tabs, ntabs, tk[i].p, tk[i].n))
    u16 *types = calloc(n, sizeof *types);
    uint32_t *lens = calloc(n, sizeof *lens);
    int ins = IS(0, "INSERT") ? 1 : -1, cols = -1, vals = -1;
    while (ins > 0 && ins < nt && !IS(ins, "VALUES") && tk[ins].kind != '(') ins++;
    if (ins > 0 && ins < nt && tk[ins].kind == '(') cols = ins;                   /* the column list */
    for (int k = 0; ins > 0 && k < nt; k++) if (IS(k, "VALUES") && k + 1 < nt && tk[k + 1].kind == '(') { vals = k + 2; break; }
    for (int k = 0; k < nt && m < n; k++) {
        if (tk[k].kind != '?') continue;
        const char *d = NULL;
        if (vals >= 0 && k >= vals) {                                              /* the j-th value of the VALUES list */
            int j = 0, depth = 0;
            for (int i = vals; i < k; i++) depth += tk[i].kind == '(' ? 1 : tk[i].kind == ')' ? -1 : 0, j += !depth && tk[i].kind == ',';
            if (cols >= 0) {
                for (int i = cols + 1; i < nt && tk[i].kind != ')'; i++)
                    if (tk[i].kind == 'a' && !j--) { d = coldecl(s->c->db, tabs, ntabs, tk[i].p, tk[i].n); break; }
            } else if (ntabs) {
                sqlite3_stmt *q;
                if (sqlite3_prepare_v2(s->c->db, "SELECT type FROM pragma_table_info(?1) WHERE cid = ?2", -1, &q, NULL) == SQLITE_OK) {
                    sqlite3_bind_text(q, 1, tabs[0], -1, SQLITE_STATIC);
                    sqlite3_bind_int(q, 2, j);
                    if (sqlite3_step(q) == SQLITE_ROW) d = sqlite3_mprintf("%s", sqlite3_column_text(q, 0));
                    sqlite3_finalize(q);
                    if (d) { snprintf(name, sizeof name, "%s", d); sqlite3_free((void *)d); d = name; }
                }
            }
        } else if (tk[k - 1].kind == '(' && k + 2 < nt && IS(k + 1, "AS")) d = tk[k + 2].p;   /* CAST(? AS type) */
        else if (k >= 2 && tk[k - 1].kind == '(' && (IS(k - 2, "cast_date") || IS(k - 2, "cast_time") || IS(k - 2, "cast_timestamp")))
            d = tk[k - 2].p + 5;
        else if (k >= 3 && IS(k - 1, "REGEXP") && IS(k - 2, "NOT") && tk[k - 3].kind == 'a') d = coldecl(s->c->db, tabs, ntabs, tk[k - 3].p, tk[k - 3].n);
        else if (k >= 2 && (tk[k - 1].kind == '=' || IS(k - 1, "REGEXP")) && (tk[k - 2].kind == 'a' || tk[k - 2].type)) d = DECL(k - 2);
        else if (k + 2 < nt && tk[k + 1].kind == '=' && tk[k + 2].kind == 'a') {
            int c = k + 2 + 2 < nt && tk[k + 3].kind == '.' ? k + 4 : k + 2;     /* t.col */
            d = DECL(c);
        } else {                                                                   /* col [NOT] BETWEEN ? AND ?, col [NOT] IN (?, ...) */
            int b = k, c, j = k, depth = 0;
            while (--j > 0 && (depth || tk[j].kind != '(')) depth += (tk[j].kind == ')') - (tk[j].kind == '(');   /* the call's ( */
            if ((k && tk[k - 1].kind == '|') || (k + 1 < nt && tk[k + 1].kind == '|') || IS(j - 1, "CONCAT")) d = "VARCHAR(254)";   /* text */
            while (b > 0 && strchr("?,'0123456789.", tk[b - 1].kind)) b--;
            c = IS(k - 1, "BETWEEN") ? k - 2 : IS(k - 1, "AND") && IS(k - 3, "BETWEEN") ? k - 4 : b && tk[b - 1].kind == '(' && IS(b - 2, "IN") ? b - 3 : -1;
            c -= IS(c, "NOT");
            if (c >= 0 && (tk[c].kind == 'a' || tk[c].type)) d = DECL(c);
        }
        types[m] = ddof(d, &lens[m]);
        m++;
    }
    for (; m < n; m++) types[m] = ddof(NULL, &lens[m]);                              /* ?NNN beyond the markers seen */
    for (int k = 0; k < ntabs; k++) free(tabs[k]);
    free(tabs); free(tk);
    /* the descriptor, laid out as describe lays out a result's: header, entries, extension (no attributes) */
    int ifx = s->c->h.ifx;
    size_t hsz = ifx ? sizeof(ifxheader) : sizeof(ddheader), esz = ifx ? 16 : 24;
    size_t fixed = hsz + esz * (size_t)n, exthdr = (offsetof(ddext, offsets) + 4 * (size_t)n + 7) & ~7;
    unsigned char *dd = calloc(1, fixed + exthdr + 4 * (size_t)n), *e = dd + hsz;
    ddext *x = (ddext *)(dd + fixed);
    uint32_t rowsize = 0;
    x->pDataArea = (unsigned char *)x + exthdr;
    for (int i = 0; i < n; i++, e += esz) {
        u16 cp = types[i] == DD_VARCHAR ? 1200 : types[i] == DD_DATE || types[i] == DD_TIME || types[i] == DD_TIMESTAMP ? 1208 : 0;
        memcpy(e + 4, &lens[i], 4); memcpy(e + 8, &types[i], 2); memcpy(e + 10, &cp, 2);
        rowsize += 3 + (types[i] == DD_DECIMAL ? (lens[i] >> 16 & 0xff) / 2 + 1 : lens[i]);
        x->offsets[i] = 4 * i;
    }
#define FILL(h) do { memcpy(h->eye, "SQLDD   ", 8); h->pExt = x; h->numAlloc = h->numVals = n; h->maxRowSize = rowsize; \
        h->cp = 1200; h->sbcp = 1208; h->dbcp = 1200; h->xmlcp = 1208; } while (0)
    if (ifx) { ifxheader *h = (ifxheader *)dd; FILL(h); }
    else { ddheader *h = (ddheader *)dd; FILL(h); }
#undef FILL
    free(types); free(lens);
#undef IS
#undef DECL
    return dd;
}
