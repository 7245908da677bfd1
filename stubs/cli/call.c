/*
 * Call-level library stand-in (see cli.c): stored procedures. CREATE PROCEDURE, DROP PROCEDURE and
 * CALL of a procedure run through the procedure engine (proc.c, proc.h) when the statement is
 * executed: the markers' values go in, OUT/INOUT values and the return value of "{?=CALL ...}" are
 * written back to the parameters' buffers, and the procedure's result sets follow one another
 * through SQLMoreResultsADONET. The catalog procedures SYSIBM.SQLPROCEDURES and
 * SYSIBM.SQLPROCEDURECOLS, SQLProcedureColumnsW and the current function path list the procedures
 * the database keeps (in the user's schema, proc.c).
 */
#include "cli.h"
#include "proc.h"
#include <locale.h>

typedef struct { char *sql; int kind, next; procresult res; } call;

void callfree(stmt *s)
{
    call *k = s->call;
    if (!k) return;
    for (int i = 0; i < k->next; i++) k->res.sets[i] = NULL;    /* handed to the statement, finalized there */
    proc_free(&k->res);
    free(k->sql); free(k);
    s->call = NULL;
}

static const char procsql[] =
    "SELECT NULL AS PROCEDURE_CAT, PROCSCHEMA AS PROCEDURE_SCHEM, PROCNAME AS PROCEDURE_NAME,"
    " (SELECT COUNT(*) FROM " PROC_PARMS " a WHERE a.PROCNAME = p.PROCNAME AND ROWTYPE IN (1, 2)) AS NUM_INPUT_PARAMS,"
    " (SELECT COUNT(*) FROM " PROC_PARMS " a WHERE a.PROCNAME = p.PROCNAME AND ROWTYPE IN (2, 4)) AS NUM_OUTPUT_PARAMS,"
    " RESULT_SETS AS NUM_RESULT_SETS, NULL AS REMARKS, PROCTYPE AS PROCEDURE_TYPE"
    " FROM " PROC_TABLE " p WHERE PROCSCHEMA LIKE ifnull(?1, '%%') AND PROCNAME LIKE ifnull(?2, '%%')"
    " ORDER BY 2, 3";
static const char colsql[] =
    "SELECT NULL AS PROCEDURE_CAT, PROCSCHEMA AS PROCEDURE_SCHEM, PROCNAME AS PROCEDURE_NAME, PARMNAME AS COLUMN_NAME,"
    " ROWTYPE AS COLUMN_TYPE, DATA_TYPE, TYPENAME AS TYPE_NAME, LENGTH AS COLUMN_SIZE, LENGTH AS BUFFER_LENGTH,"
    " SCALE AS DECIMAL_DIGITS, CASE WHEN DATA_TYPE IN (2, 3, 4, 5, -5, 6, 7, 8) THEN 10 END AS NUM_PREC_RADIX, NULLS AS NULLABLE,"
    " NULL AS REMARKS, NULL AS COLUMN_DEF, DATA_TYPE AS SQL_DATA_TYPE, NULL AS SQL_DATETIME_SUB,"
    " CASE WHEN DATA_TYPE IN (1, 12, -99, -98) THEN LENGTH END AS CHAR_OCTET_LENGTH, ORDINAL AS ORDINAL_POSITION,"
    " 'YES' AS IS_NULLABLE FROM " PROC_PARMS
    " WHERE PROCSCHEMA LIKE ifnull(?1, '%%') AND PROCNAME LIKE ifnull(?2, '%%') AND PARMNAME LIKE ifnull(?3, '%%')"
    " ORDER BY 2, 3, ORDINAL";

/* a catalog query over the procedure tables (made, empty, where the database has none yet) */
static int proccatalog(stmt *s, const char *sql)
{
    sqlite3 *db = s->c->db;
    if (sqlite3_table_column_metadata(db, NULL, PROC_PARMS, "PROCNAME", 0, 0, 0, 0, 0) != SQLITE_OK && proc_tables(db) != SQLITE_OK)
        return sqlerr(&s->h, db, sqlite3_errcode(db));
    int rc = sqlite3_prepare_v2(db, sql, -1, &s->st, NULL);
    if (rc != SQLITE_OK) return sqlerr(&s->h, db, rc);
    s->rc = SQLITE_DONE;
    describe(s);
    return OK;
}

/* prepare(): a procedure statement is kept to run at execute; 1 when the text was one */
int callprepare(stmt *s, const u16 *text)
{
    callfree(s);
    char *sql = utf8(text, -1);
    int kind = proc_kind(sql);
    const char *p = sql + strspn(sql, " \t\r\n{?=");
    if (kind == 2 && !strncasecmp(p + 4 + strspn(p + 4, " \t\r\n"), "SYSIBM.", 7)) {
        const char *name = p + 4 + strspn(p + 4, " \t\r\n") + 7;
        int rc = -1;
        if (!strncasecmp(name, "SQLPROCEDURES", 13) && !isalnum((unsigned char)name[13])) {
            int map[4] = { 0, 1, 2, 0 };
            if ((rc = proccatalog(s, procsql)) == OK) { memcpy(s->pmap, map, sizeof map); s->npmap = 4; }
        } else if (!strncasecmp(name, "SQLPROCEDURECOLS", 16)) {
            int map[5] = { 0, 1, 2, 3, 0 };
            if ((rc = proccatalog(s, colsql)) == OK) { memcpy(s->pmap, map, sizeof map); s->npmap = 5; }
        }
        free(sql);
        return rc != -1;
    }
    if (!kind) { free(sql); return 0; }
    call *k = s->call = calloc(1, sizeof *k);
    k->sql = sql; k->kind = kind;
    return 1;
}

/* an output value into the parameter's buffer as its C type asks */
static void writeout(paraminfo *p, const procval *v)
{
    unsigned char *d = p->pData;
    int32_t len = 0;
    if (!d) return;
    if (v->type == SQLITE_NULL) { if (p->pInd) *p->pInd = -1; return; }
    char text[64];
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* numbers' text with a point whatever the process's locale */
    if (v->type == SQLITE_INTEGER) snprintf(text, sizeof text, "%lld", (long long)v->i);
    else if (v->type == SQLITE_FLOAT) snprintf(text, sizeof text, "%.15g", v->f);      /* a double's digits, as a SELECT gives them */
    else snprintf(text, sizeof text, "%.*s", v->n, (const char *)v->p);
    double f = v->type == SQLITE_FLOAT ? v->f : v->type == SQLITE_INTEGER ? (double)v->i : atof(text);
    uselocale(was); freelocale(c);
    long long i = v->type == SQLITE_INTEGER ? v->i : (long long)f;
    switch (p->cType) {
    case C_SHORT: case C_USHORT: { int16_t x = (int16_t)i; memcpy(d, &x, len = 2); break; }
    case C_TINYINT: case C_UTINYINT: case C_BIT: *d = (uint8_t)i; len = 1; break;
    case C_LONG: case C_ULONG: { int32_t x = (int32_t)i; memcpy(d, &x, len = 4); break; }
    case C_BIGINT: case C_UBIGINT: { int64_t x = i; memcpy(d, &x, len = 8); break; }
    case C_FLOAT: { float x = (float)f; memcpy(d, &x, len = 4); break; }
    case C_DOUBLE: memcpy(d, &f, len = 8); break;
    case C_DECIMAL_OLEDB: {                /* System.Decimal: flags (scale, sign), hi, lo, mid */
        unsigned __int128 m = 0;
        uint32_t w[4] = { 0 }, sc = 0;
        int dot = 0;
        for (const char *c = text; *c && *c != 'e' && *c != 'E'; c++) {
            if (*c == '.') dot = 1;
            else if (*c >= '0' && *c <= '9' && m < ((unsigned __int128)1 << 92)) { m = m * 10 + (*c - '0'); sc += dot; }
        }
        w[0] = sc << 16 | (text[0] == '-' ? 0x80000000u : 0);
        w[1] = (uint32_t)(m >> 64); w[2] = (uint32_t)m; w[3] = (uint32_t)(m >> 32);
        memcpy(d, w, len = 16);
        break;
    }
    case C_WCHAR: {                        /* UTF-8 to UTF-16, as much as the buffer holds */
        const unsigned char *c = v->type == SQLITE_TEXT || v->type == SQLITE_BLOB ? v->p : (const unsigned char *)text;
        int n = v->type == SQLITE_TEXT || v->type == SQLITE_BLOB ? v->n : (int)strlen(text), o = 0;
        for (int k = 0; k < n && (o + 2) * 2 <= p->bufSize;) {
            uint32_t u = c[k++];
            if (u >= 0xF0) { u = (u & 7) << 18 | (c[k] & 63) << 12 | (c[k + 1] & 63) << 6 | (c[k + 2] & 63); k += 3; }
            else if (u >= 0xE0) { u = (u & 15) << 12 | (c[k] & 63) << 6 | (c[k + 1] & 63); k += 2; }
            else if (u >= 0xC0) { u = (u & 31) << 6 | (c[k] & 63); k++; }
            if (u >= 0x10000) { u -= 0x10000; ((u16 *)d)[o++] = 0xD800 | u >> 10; u = 0xDC00 | (u & 0x3FF); }
            ((u16 *)d)[o++] = u;
        }
        len = o * 2;
        break;
    }
    case C_DATE: case C_TIME: case C_TIMESTAMP: {
        int f6[7] = { 0 }, k = 0, ndig = 0;
        for (const char *c = text; *c && k < 7; c++) {
            if (*c >= '0' && *c <= '9') { f6[k] = f6[k] * 10 + *c - '0'; ndig++; }
            else if (ndig) { k++; ndig = 0; }
        }
        int16_t *t = (int16_t *)d;
        if (p->cType == C_TIME) { int o = strlen(text) > 8 ? 3 : 0; t[0] = f6[o]; t[1] = f6[o + 1]; t[2] = f6[o + 2]; len = 6; }
        else { for (int j = 0; j < (p->cType == C_DATE ? 3 : 6); j++) t[j] = f6[j]; len = p->cType == C_DATE ? 6 : 16; }
        if (p->cType == C_TIMESTAMP) { uint32_t ns = f6[6]; memcpy(t + 6, &ns, 4); }
        break;
    }
    default:                               /* characters, bytes */
        len = v->type == SQLITE_TEXT || v->type == SQLITE_BLOB ? v->n : (int)strlen(text);
        if (len > p->bufSize) len = p->bufSize;
        memcpy(d, v->type == SQLITE_TEXT || v->type == SQLITE_BLOB ? v->p : text, len);
    }
    if (p->pLen) *p->pLen = len;
    if (p->pInd) *p->pInd = len;
}

/* the next result set of the call into the statement */
int callnext(stmt *s)
{
    call *k = s->call;
    if (!k || k->kind != 2) return NODATA;
    if (s->st) { sqlite3_finalize(s->st); s->st = NULL; }
    free(s->dd); s->dd = NULL; free(s->types); s->types = NULL; s->ncols = 0;
    s->rc = SQLITE_DONE; s->fetched = 0; s->maxrows = 0;
    if (k->next >= k->res.nsets) return NODATA;
    s->st = k->res.sets[k->next++];
    if (step(s) != OK) return ERR;
    describe(s);
    return OK;
}

static int procerr(stmt *s, int rc, int sqlcode, const char *msg)
{
    char other[6] = "HY000";                        /* a constraint a statement of the body broke (its extended code): as sqlerr says */
    if (sqlcode == -1 && (rc & 0xff) == SQLITE_CONSTRAINT) { sqlerr(&s->h, NULL, rc); sqlcode = s->h.native; memcpy(other, s->h.state, sizeof other); }
    const char *state = sqlcode == -104 ? "42601" : sqlcode == -204 ? "42704" : sqlcode == -454 ? "42723" : sqlcode == -440 ? "42884" : other;
    diag(&s->h, state, sqlcode, msg ? msg : "the procedure failed");
    return ERR;
}

/* SQLExecDirectADONET of a procedure statement kept by callprepare */
int callexec(stmt *s, execdirect *p)
{
    call *k = s->call;
    dbc *c = s->c;
    char *err = NULL;
    int code = -1, rc;
    for (int i = 0; i < k->next; i++) k->res.sets[i] = NULL;
    proc_free(&k->res);
    k->next = 0;
    callnext(s);
    p->iRowsAffected = -1; p->cursorType = 0; p->bfFlags = 0;
    if (!c->autocommit && sqlite3_get_autocommit(c->db) && sqlite3_exec(c->db, "BEGIN", 0, 0, 0) != SQLITE_OK)
        return sqlerr(&s->h, c->db, sqlite3_errcode(c->db));
    if (k->kind == 1) {
        rc = proc_ddl(c->db, k->sql, &err, &code);
        if (rc != SQLITE_OK) { procerr(s, rc, code, err); sqlite3_free(err); return ERR; }
        p->iRowsAffected = 0;
        return OK;
    }
    /* the markers' values: bound (as any statement binds them) to "SELECT ?1, ..., ?n" and read back */
    int n = p->iNumParams > 0 ? p->iNumParams : 0;
    procval *vals = calloc(n + 1, sizeof *vals);
    sqlite3_stmt *sel = NULL;
    if (n) {
        size_t cap = 16 + 8 * (size_t)n, o = 0;
        char *q = malloc(cap);
        o += sprintf(q, "SELECT ");
        for (int i = 1; i <= n; i++) o += sprintf(q + o, "%s?%d", i > 1 ? "," : "", i);
        rc = sqlite3_prepare_v2(c->db, q, -1, &sel, NULL);
        free(q);
        if (rc != SQLITE_OK) { free(vals); return sqlerr(&s->h, c->db, rc); }
        sqlite3_stmt *keep = s->st; int npmap = s->npmap;
        s->st = sel; s->npmap = 0;
        rc = bindparams(s, n, p->pParamInfo);
        s->st = keep; s->npmap = npmap;
        if (rc != OK || sqlite3_step(sel) != SQLITE_ROW) { sqlite3_finalize(sel); free(vals); return rc != OK ? ERR : sqlerr(&s->h, c->db, sqlite3_errcode(c->db)); }
        for (int i = 0; i < n; i++) {
            vals[i].type = sqlite3_column_type(sel, i);
            vals[i].i = sqlite3_column_int64(sel, i); vals[i].f = sqlite3_column_double(sel, i);
            vals[i].p = vals[i].type == SQLITE_BLOB ? sqlite3_column_blob(sel, i) : (const void *)sqlite3_column_text(sel, i);
            vals[i].n = sqlite3_column_bytes(sel, i);
        }
    }
    rc = proc_call(c->db, k->sql, n, vals, &k->res, &err, &code);
    sqlite3_finalize(sel);
    free(vals);
    if (rc != SQLITE_OK) { procerr(s, rc, code, err); sqlite3_free(err); return ERR; }
    for (int i = 0; i < n && i < k->res.nout; i++) {
        paraminfo *pi = (paraminfo *)(p->pParamInfo + (size_t)i * ((paraminfo *)p->pParamInfo)->size);
        if ((pi->dir == 2 || pi->dir == 4 || pi->dir == 5) && k->res.out[i].type) writeout(pi, &k->res.out[i]);
    }
    return callnext(s) == ERR ? ERR : OK;
}

/* DeriveParameters: the current function path, then the procedure's parameters */
short SQLGetCurrentFunctionPathADONET(stmt *s, const char **path)
{
    static __thread char buf[256];
    const char *own = s->c->db ? sqlite3_db_name(s->c->db, 0) : "main";     /* the user's schema, the procedures' (proc.c) */
    s->h.ndiag = 0;
    snprintf(buf, sizeof buf, "\"SYSIBM\",\"SYSFUN\",\"SYSPROC\",\"%s\"", strcmp(own, "main") ? own : "MAIN");
    *path = buf;
    return OK;
}

short SQLProcedureColumnsW(stmt *s, const u16 *cat, short ncat, const u16 *schem, short nschem, const u16 *proc, short nproc,
                           const u16 *col, short ncol)
{
    (void)cat; (void)ncat;
    s->h.ndiag = 0;
    if (s->st) { sqlite3_finalize(s->st); s->st = NULL; }
    free(s->dd); s->dd = NULL; free(s->types); s->types = NULL; s->ncols = 0; s->npmap = 0;
    callfree(s);
    if (proccatalog(s, colsql) != OK) return ERR;
    const u16 *v[3] = { schem, proc, col };
    short nv[3] = { nschem, nproc, ncol };
    for (int i = 0; i < 3; i++)
        if (v[i] && nv[i] != 0) { char *t = utf8(v[i], nv[i] < 0 ? -1 : nv[i]); sqlite3_bind_text(s->st, i + 1, t, -1, free); }
    if (step(s) != OK) return ERR;
    free(s->dd); s->dd = NULL; free(s->types); s->types = NULL;
    describe(s);
    s->maxrows = s->fetched = 0;
    return OK;
}

short SQLGetDataDescriptorADONET(stmt *s, void **out, void **colinfo)
{
    *out = *colinfo = s->ncols ? s->dd : NULL;
    return OK;
}

short SQLCloseCursor(stmt *s) { s->h.ndiag = 0; closecursor(s); return OK; }
