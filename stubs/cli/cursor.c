/*
 * Call-level library stand-in (see cli.c): scrollable and updatable cursors. A statement run with a
 * static or keyset cursor (DB2CursorType 3, 1; dynamic is served as keyset) keeps its rows once the
 * first scrolling fetch asks for them: SQLFetchScrollADONET hands out a rowset from any position
 * (first, last, absolute, relative, as DB2DataBuffer.FetchScroll asks), SQLGetWorkingDataSetADONET
 * the buffers and the cursor name that go with it. Through a keyset cursor over one table whose rows
 * it reads with their row ids (others are read-only: a join, a compound, a WITH, a view, a DISTINCT, a
 * GROUP BY, FOR READ ONLY or FETCH ONLY), SQLExecResultSetADONET runs the updates, inserts and deletes
 * a DB2ResultSet builds (a positioned "WHERE CURRENT OF" changes the current row alone, by the row id
 * kept with it when the rows were loaded; an updated row is read anew) and SQLDeleteWcoADONET deletes
 * the current row, which then reads as deleted.
 */
#include "cli.h"

typedef struct {
    int n, cap, pos, ncols; unsigned char **rows; int32_t *sizes; sqlite3_value ***vals;
    char **cols, *table; unsigned char *buf; size_t bufcap; char name[24];
    sqlite3_int64 *ids;                            /* each row's id, where the table's rows are read with it */
} cursor;

/* CLI_FetchInfo and DB2FetchScrollParameters as 009 declares them */
typedef struct {
    void *rgRowHandles; uint8_t fIsScrollable, fLastCSMPositionRemembered; int32_t uiRowsFetched, bfFlags;
    int64_t iRowsLastRequested; int32_t eLastFetchedBy, uiRowsFetchByGetRowsAt, uiRowsObtained, bfRowStatus;
} fetchinfo;
typedef struct {
    int32_t iSize; uint8_t bSkipDeleted; int16_t sFetchType; int32_t iRowsToFetch; uint64_t iDataBufferSize;
    stmt *hStmt; unsigned char *pDataBuffer; void *hRow; int64_t lRowsOffset; fetchinfo fetchInfo;
} fetchscroll;
typedef struct {
    int32_t iSize; stmt *hStmt; void *pStmtInfoOut, *pOutputDD; const char *pszCursorName;
    void *pGetDataInfo, *pLocatorInfo, *pGetDataColMask, *pDataInfoList, *pConvCB, *pScratchBuffer, *pBigScratchBuffer;
} workingset;
typedef struct { int32_t iSize; uint8_t fRebuildStmt; int32_t iCommandTimeout; stmt *hStmt; void *hRow; } deletewco;
typedef struct {
    int32_t iSize; int16_t sStmtType; int32_t iCommandTimeout, iNumParams, iRowsAffected, bfCommandBehavior;
    stmt *hStmt; void *hRow; u16 *pszSqlStrIn; unsigned char *rgParamInfo;
} execresultset;

void curfree(stmt *s)
{
    cursor *k = s->cur;
    if (!k) return;
    for (int r = 0; r < k->n; r++) {
        for (int i = 0; i < k->ncols; i++) sqlite3_value_free(k->vals[r][i]);
        free(k->vals[r]); free(k->rows[r]);
    }
    for (int i = 0; i < k->ncols; i++) free(k->cols[i]);
    free(k->cols); free(k->ids); free(k->table); free(k->rows); free(k->sizes); free(k->vals); free(k->buf); free(k);
    s->cur = NULL;
}

static sqlite3_stmt *byrowid(stmt *s);

/* the cursor type a statement gets: forward-only stays, dynamic is served as keyset; flags bit 2:
   updatable (a keyset cursor whose columns come from one table, whose rows it reads with their ids) */
int curtype(stmt *s, int asked, int32_t *flags)
{
    *flags = 0;
    if (!s->ncols || !asked) return 0;
    if (asked == 2) asked = 1;
    const char *t = NULL;
    int one = 1;
    for (int i = 0; i < s->ncols; i++) {
        const char *ti = sqlite3_column_table_name(s->st, i);
        if (!ti || (t && strcmp(t, ti))) one = 0;
        t = ti ? ti : t;
    }
    sqlite3_stmt *st = NULL;
    if (asked == 1 && one && (st = byrowid(s))) *flags = 2;
    sqlite3_finalize(st);
    return asked;
}

/* past blanks and comments (-- to the end of the line, slash-star to star-slash) */
static const char *pastcomments(const char *p)
{
    for (;;) {
        p += strspn(p, " \t\r\n");
        if (!strncmp(p, "--", 2)) p += strcspn(p, "\n");
        else if (!strncmp(p, "/*", 2)) p = strstr(p + 2, "*/") ? strstr(p + 2, "*/") + 2 : p + strlen(p);
        else return p;
    }
}

/* the statement's text with each row's id after its columns (", rowid" before its own FROM); NULL for
   a SELECT DISTINCT or one with a GROUP BY, whose rows the ids would make more or name one of many,
   for a WITH, whose tables have no ids (joined to one, a table's ids would seem the rows'), and for
   one written FOR READ ONLY or FOR FETCH ONLY (translate.c leaves a comment of it at the end) */
static char *withrowid(sqlite3_stmt *st)
{
    const char *sql = sqlite3_sql(st), *p = sql, *from = NULL;
    char first[16] = "", word[16] = "";
    sscanf(pastcomments(sql), "%15[A-Za-z]", first);
    sscanf(pastcomments(pastcomments(sql) + strlen(first)), "%15[A-Za-z0-9_]", word);
    size_t len = strlen(sql);
    if (!strcasecmp(first, "WITH") || !strcasecmp(word, "DISTINCT") || (len > 18 && !strcmp(sql + len - 19, "/* FOR READ ONLY */"))) return NULL;
    for (int depth = 0; p && *p; p++)
        if (*p == '\'' || *p == '"') { if (!(p = strchr(p + 1, *p))) break; }
        else if (!strncmp(p, "--", 2) || !strncmp(p, "/*", 2)) p = pastcomments(p) - 1;
        else if (*p == '(' || *p == ')') depth += *p == '(' ? 1 : -1;
        else if (!depth && p > sql && (isspace((unsigned char)p[-1]) || p[-1] == '/') && sscanf(p, "%15[A-Za-z0-9_]", word) == 1) {
            if (!strcasecmp(word, "GROUP")) return NULL;
            if (!from && !strcasecmp(word, "FROM")) from = p;
        }
    return from ? sqlite3_mprintf("%.*s, rowid %s", (int)(from - sql), sql, from) : NULL;
}

/* the statement prepared to read its rows again with their ids (see withrowid); NULL where it can't
   (a join, a compound, a WITH or a view, whose ids fail to prepare or name no table's row) */
static sqlite3_stmt *byrowid(stmt *s)
{
    char *sql = withrowid(s->st);
    sqlite3_stmt *st = NULL;
    if (sql && sqlite3_prepare_v2(s->c->db, sql, -1, &st, NULL) == SQLITE_OK
        && (sqlite3_column_count(st) != s->ncols + 1 || !sqlite3_column_table_name(st, s->ncols))) { sqlite3_finalize(st); st = NULL; }
    sqlite3_free(sql);
    return st;
}

/* keeps the rest of the statement's rows (up to its row limit), their encoded form, values and ids
   (the rows of a table are read again with their ids) */
static cursor *load(stmt *s)
{
    if (s->cur) return s->cur;
    cursor *k = s->cur = calloc(1, sizeof *k);
    snprintf(k->name, sizeof k->name, "SQLCUR%lx", (unsigned long)(uintptr_t)s & 0xffffff);
    k->ncols = s->ncols;
    k->cols = calloc(s->ncols + 1, sizeof *k->cols);
    for (int i = 0; i < s->ncols; i++) {
        const char *c = sqlite3_column_origin_name(s->st, i), *t = sqlite3_column_table_name(s->st, i);
        if (!c || !t) continue;
        if (!k->table) { char *q = sqlite3_mprintf("\"%w\".\"%w\"", sqlite3_column_database_name(s->st, i), t); k->table = strdup(q); sqlite3_free(q); }
        k->cols[i] = strdup(c);
    }
    sqlite3_stmt *keep = s->st, *st = k->table && s->rc == SQLITE_ROW && sqlite3_stmt_readonly(keep) ? byrowid(s) : NULL;
    if (st && sqlite3_transfer_bindings(keep, st) == SQLITE_OK) {
        for (int r = 0; r < s->fetched && sqlite3_step(st) == SQLITE_ROW; r++);       /* the rows handed out already */
        s->st = st; s->rc = sqlite3_step(st);
    }
    while (s->rc == SQLITE_ROW && !(s->maxrows > 0 && s->fetched >= s->maxrows)) {
        if (k->n == k->cap) {
            k->cap = k->cap ? 2 * k->cap : 16;
            k->rows = realloc(k->rows, k->cap * sizeof *k->rows); k->sizes = realloc(k->sizes, k->cap * sizeof *k->sizes);
            k->vals = realloc(k->vals, k->cap * sizeof *k->vals);
            if (s->st != keep) k->ids = realloc(k->ids, k->cap * sizeof *k->ids);
        }
        if (s->st != keep) k->ids[k->n] = sqlite3_column_int64(s->st, s->ncols);
        sqlite3_value **v = k->vals[k->n] = calloc(s->ncols + 1, sizeof *v);
        for (int i = 0; i < s->ncols; i++) v[i] = sqlite3_value_dup(sqlite3_column_value(s->st, i));
        int32_t size; unsigned char *buf;
        int rc = encoderow(s, &size, &buf);
        k->rows[k->n] = malloc(size); memcpy(k->rows[k->n], buf, size); k->sizes[k->n++] = size;
        if (rc != OK) break;
    }
    if (s->st != keep) sqlite3_transfer_bindings(st, keep);           /* the markers' values back */
    sqlite3_finalize(st);
    s->st = keep;
    if (s->st) sqlite3_reset(s->st);
    return k;
}

short SQLFetchScrollADONET(fetchscroll *p)
{
    stmt *s = p->hStmt;
    s->h.ndiag = 0;
    cursor *k = load(s);
    int64_t n = k->n, want = p->iRowsToFetch > 0 ? p->iRowsToFetch : 1, start;
    switch (p->sFetchType) {
    case 2: start = 0; break;                                                   /* first */
    case 3: start = n - want; if (start < 0) start = 0; break;                  /* last */
    case 5: start = p->lRowsOffset >= 0 ? p->lRowsOffset : n + p->lRowsOffset + 1; break;   /* absolute */
    default: start = k->pos + p->lRowsOffset; break;                            /* relative, from after the rowset */
    }
    p->iDataBufferSize = 0; p->pDataBuffer = NULL; p->hRow = NULL;
    p->fetchInfo.uiRowsObtained = p->fetchInfo.uiRowsFetched = 0; p->fetchInfo.bfRowStatus = 0;
    if (start < 0) { k->pos = 0; return NODATA; }
    if (start >= n) { k->pos = (int)n; return NODATA; }
    int64_t got = start + want > n ? n - start : want;
    size_t total = 0;
    for (int64_t r = start; r < start + got; r++) total += k->sizes[r];
    if (total > k->bufcap) { free(k->buf); k->buf = malloc(k->bufcap = total); }
    total = 0;
    for (int64_t r = start; r < start + got; r++) { memcpy(k->buf + total, k->rows[r], k->sizes[r]); total += k->sizes[r]; }
    k->pos = (int)(start + got);
    p->pDataBuffer = k->buf; p->iDataBufferSize = total;
    p->hRow = (void *)(intptr_t)(start + 1);
    p->fetchInfo.uiRowsObtained = p->fetchInfo.uiRowsFetched = (int32_t)got;
    p->fetchInfo.iRowsLastRequested = want;
    return OK;
}

short SQLGetWorkingDataSetADONET(workingset *p)
{
    stmt *s = p->hStmt;
    cursor *k = load(s);
    p->pStmtInfoOut = NULL; p->pOutputDD = s->dd; p->pszCursorName = k->name;
    p->pGetDataInfo = s->aux[0]; p->pLocatorInfo = s->aux[1]; p->pGetDataColMask = s->aux[2]; p->pDataInfoList = lob_datainfo(s);
    p->pConvCB = s->convcb; p->pScratchBuffer = s->scratch; p->pBigScratchBuffer = s->big;
    return OK;
}

/* runs a change in the connection's commit mode: the statement's own text (the family's text, translated, where given) and
   parameters, then the current row's id (*id: the row's id after it, which the statement returns) */
static int change(stmt *s, const char *sql, const u16 *text, int nparams, unsigned char *info, sqlite3_int64 *id, int32_t *rows)
{
    dbc *c = s->c;
    sqlite3_stmt *st;
    int rc = text ? translate(c->db, text, &st) : sqlite3_prepare_v2(c->db, sql, -1, &st, NULL);
    if (rc != SQLITE_OK) return sqlerr(&s->h, c->db, rc);
    sqlite3_stmt *keep = s->st; int npmap = s->npmap;
    s->st = st; s->npmap = 0;
    rc = nparams > 0 ? bindparams(s, nparams, info) : OK;
    s->st = keep; s->npmap = npmap;
    if (rc == OK && id) sqlite3_bind_int64(st, nparams + 1, *id);
    if (rc == OK && !c->autocommit && sqlite3_get_autocommit(c->db) && sqlite3_exec(c->db, "BEGIN", 0, 0, 0) != SQLITE_OK)
        rc = sqlerr(&s->h, c->db, sqlite3_errcode(c->db));
    if (rc == OK && id && (rc = sqlite3_step(st)) == SQLITE_ROW) *id = sqlite3_column_int64(st, 0);
    if (rc == OK || rc == SQLITE_ROW) rc = sqlite3_step(st);
    if (rc != ERR && rc != SQLITE_DONE) rc = sqlerr(&s->h, c->db, rc);
    else if (rc != ERR) rc = OK;
    if (rows) *rows = sqlite3_changes(c->db);
    sqlite3_finalize(st);
    return rc;
}

/* the id of the current row, kept with it when the rows were loaded; 0 when none is */
static int rowidof(cursor *k, int row, sqlite3_int64 *id)
{
    return k->ids ? (*id = k->ids[row], 1) : 0;
}

/* the current row read anew from the table by its id: a column of the table as it is now, an
   expression as it was */
static void reread(stmt *s, cursor *k, int row, sqlite3_int64 id)
{
    size_t len = strlen(k->table) + 64;
    for (int i = 0; i < k->ncols; i++) len += (k->cols[i] ? strlen(k->cols[i]) : 0) + 16;
    char *sql = malloc(len), *q = sql;
    q += sprintf(q, "SELECT ");
    for (int i = 0; i < k->ncols; i++) q += k->cols[i] ? sprintf(q, "%s\"%s\"", i ? ", " : "", k->cols[i]) : sprintf(q, "%s?%d", i ? ", " : "", i + 1);
    sprintf(q, " FROM %s WHERE rowid = ?%d", k->table, k->ncols + 1);
    sqlite3_stmt *st, *keep = s->st;
    if (sqlite3_prepare_v2(s->c->db, sql, -1, &st, NULL) == SQLITE_OK) {
        for (int i = 0; i < k->ncols; i++) if (!k->cols[i]) sqlite3_bind_value(st, i + 1, k->vals[row][i]);
        sqlite3_bind_int64(st, k->ncols + 1, id);
        if (sqlite3_step(st) == SQLITE_ROW) {
            int rc = s->rc, fetched = s->fetched;
            int32_t size; unsigned char *buf;
            for (int i = 0; i < k->ncols; i++) { sqlite3_value_free(k->vals[row][i]); k->vals[row][i] = sqlite3_value_dup(sqlite3_column_value(st, i)); }
            s->st = st;
            encoderow(s, &size, &buf);
            free(k->rows[row]); k->rows[row] = malloc(size); memcpy(k->rows[row], buf, size); k->sizes[row] = size;
            s->st = keep; s->rc = rc; s->fetched = fetched;
        }
        sqlite3_finalize(st);
    }
    free(sql);
}

static int currow(stmt *s, void *hrow)
{
    cursor *k = s->cur;
    int row = (int)(intptr_t)hrow - 1;
    if (!k || row < 0 || row >= k->n || k->sizes[row] == 2 || !k->table) {
        diag(&s->h, "24504", -508, "the cursor is not positioned on a row it can change");
        return -1;
    }
    return row;
}

short SQLExecResultSetADONET(execresultset *p)
{
    stmt *s = p->hStmt;
    s->h.ndiag = 0;
    char *sql = utf8(p->pszSqlStrIn, -1), *at = NULL;
    for (char *c = sql; *c && !at; c++) if (!strncasecmp(c, " WHERE CURRENT OF ", 18)) at = c;
    int rc, row = -1;
    sqlite3_int64 id = 0;
    if (at) {                                      /* positioned: the current row by its id */
        if ((row = currow(s, p->hRow)) < 0) { free(sql); return ERR; }
        if (!rowidof(s->cur, row, &id)) { free(sql); p->iRowsAffected = 0; return NODATA; }
        char *full = malloc(strlen(sql) + 40);
        sprintf(full, "%.*s WHERE rowid = ? RETURNING rowid", (int)(at - sql), sql);
        free(sql); sql = full;
    }
    rc = change(s, sql, at ? NULL : p->pszSqlStrIn, p->iNumParams, p->rgParamInfo, row >= 0 ? &id : NULL, &p->iRowsAffected);
    if (rc == OK && row >= 0 && ((cursor *)s->cur)->ids) ((cursor *)s->cur)->ids[row] = id;
    if (rc == OK && row >= 0 && p->iRowsAffected && !strncasecmp(sql, "UPDATE", 6)) reread(s, s->cur, row, id);
    free(sql);
    if (rc == OK && !p->iRowsAffected && p->sStmtType != 15) return NODATA;
    return rc;
}

short SQLDeleteWcoADONET(deletewco *p)
{
    stmt *s = p->hStmt;
    s->h.ndiag = 0;
    int row = currow(s, p->hRow);
    if (row < 0) return ERR;
    cursor *k = s->cur;
    sqlite3_int64 id;
    char *sql = malloc(strlen(k->table) + 64);
    sprintf(sql, "DELETE FROM %s WHERE rowid = ? RETURNING rowid", k->table);
    int32_t n = 0;
    int rc = rowidof(k, row, &id) ? change(s, sql, NULL, 0, NULL, &id, &n) : OK;
    free(sql);
    if (rc != OK) return ERR;
    k->rows[row][1] = 0xFF; k->sizes[row] = 2;          /* the row now reads as deleted */
    return OK;
}
