/*
 * Call-level library stand-in (see cli.c): statements, descriptors, fetch, bulk copy.
 */
#include "cli.h"
#include "exprtype.h"
#include <errno.h>
#include <locale.h>

/* ---- statements ---- */

short SQLAllocStmtADONET(dbc *c, int internal, stmt **ps, int32_t *flags)
{
    (void)internal;
    stmt *s = calloc(1, sizeof *s);
    s->h.type = H_STMT; s->c = c; s->rows = -1;
    *ps = s;
    *flags = 2;                 /* the provider may turn named markers (@name) into positional ones; no trace */
    return OK;
}


void closecursor(stmt *s)
{
    if (s->st) sqlite3_reset(s->st);
    s->rc = SQLITE_DONE;
    curfree(s);
}

int prepare(stmt *s, const u16 *text)
{
    s->h.ndiag = 0;
    if (s->st) { sqlite3_finalize(s->st); s->st = NULL; }
    free(s->dd); s->dd = NULL; free(s->types); s->types = NULL; s->ncols = 0; s->npmap = 0;
    if (!s->c->db) { diag(&s->h, "08003", -900, "the connection is closed"); return ERR; }
    if (callprepare(s, text) || chainprepare(s, text)) return s->h.ndiag ? ERR : OK;
    const u16 *p = text;
    while (*p == ' ' || *p == '\t' || *p == '\n' || *p == '\r') p++;
    char head[32]; int n = 0;
    for (; n < 31 && p[n]; n++) head[n] = p[n] < 128 ? p[n] : '?';
    head[n] = 0;
    int rc;
    if (strncasecmp(head, "CALL SYSIBM.", 12) || (rc = catalog(s, head + 12)) < 0) {  /* catalog procedures: catalog.c */
        u16 *cast = casts(s->c->db, text);                                                       /* CAST(? AS DATE) ... */
        rc = translate(s->c->db, cast ? cast : text, &s->st);                                   /* the family's SQL: translate.c */
        free(cast);
    }
    if (rc != SQLITE_OK) return sqlerr(&s->h, s->c->db, rc);
    if (!s->st) { diag(&s->h, "42617", -198, "the statement text is blank or empty"); return ERR; }
    s->rc = SQLITE_DONE;
    describe(s);                /* a prepared statement already describes its result */
    return OK;
}

short SQLPrepareADONET(stmt *s, const u16 *text, int behavior, int timeout)
{
    (void)behavior;
    s->timeout = timeout;
    return prepare(s, text);
}

/* the DD type of marker at (from 1) as describeparams gives it: the column the marker meets; its length in *len (if not NULL) */
static u16 markertype(stmt *s, int at, uint32_t *len)
{
    unsigned char *dd = describeparams(s);
    size_t o = s->c->h.ifx ? sizeof(ifxheader) + 16 * (size_t)(at - 1) : sizeof(ddheader) + 24 * (size_t)(at - 1);
    u16 t = 0;
    if (dd) memcpy(&t, dd + o + 8, 2);
    if (dd && len) memcpy(len, dd + o + 4, 4);
    free(dd);
    return t;
}

/* a decimal's digits (sign, point) bound as a number, which SQLite compares as one with any expression (text
   becomes a number only beside a column of numeric affinity): an integer where it is whole, else a double (of
   more than the 15 digits a double keeps, the nearest, as a column of numeric affinity makes of them); its
   digits where the marker meets a character column or is concatenated (VARCHAR with a length: 32672 is
   describeparams' VARCHAR for a marker that meets none), or where they are no number */
static int binddecimal(stmt *s, int at, const char *e)
{
    uint32_t size = 0;
    char *end, *f;
    errno = 0;
    long long i = strtoll(e, &end, 10);
    int whole = !errno && end != e && (!*end || (*end == '.' && !end[1 + strspn(end + 1, "0")]));
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
    double v = strtod(e, &f);
    uselocale(was); freelocale(c);
    if ((markertype(s, at, &size) == DD_VARCHAR && size != 32672) || f == e || *f)
        return sqlite3_bind_text(s->st, at, e, -1, SQLITE_TRANSIENT);
    return whole ? sqlite3_bind_int64(s->st, at, i) : sqlite3_bind_double(s->st, at, v);
}

int bindparams(stmt *s, int n, unsigned char *info)
{
    lob_reset(s);
    for (int i = 0; i < n; i++) {
        paraminfo *p = (paraminfo *)(info + (size_t)i * ((paraminfo *)info)->size);
        int at = s->npmap ? (i < s->npmap ? s->pmap[i] : 0) : i + 1;
        if (!at || at > sqlite3_bind_parameter_count(s->st)) continue;
        if (p->dir == 4 || p->dir == 5) continue;                      /* output, return value */
        int len = p->pLen ? *p->pLen : 0, rc;
        void *d = p->pData;
        if (lob_bind(s, at, p, &rc)) goto done;
        if (!d || (p->pInd && *p->pInd < 0)) { rc = sqlite3_bind_null(s->st, at); goto done; }
        if (p->cType == C_WCHAR && (p->ddType | 1) == DD_DECIMAL) {    /* a decimal sent as its text (IfxDecimal, DB2Decimal) */
            char *t = utf8(d, len < 0 ? -1 : len / 2);
            rc = binddecimal(s, at, t);
            free(t);
            goto done;
        }
        switch (p->cType) {
        case C_SHORT: rc = sqlite3_bind_int(s->st, at, *(int16_t *)d); break;
        case C_USHORT: rc = sqlite3_bind_int(s->st, at, *(uint16_t *)d); break;
        case C_TINYINT: rc = sqlite3_bind_int(s->st, at, *(int8_t *)d); break;
        case C_UTINYINT: case C_BIT: rc = sqlite3_bind_int(s->st, at, *(uint8_t *)d); break;
        case C_LONG: rc = sqlite3_bind_int(s->st, at, *(int32_t *)d); break;
        case C_ULONG: rc = sqlite3_bind_int64(s->st, at, *(uint32_t *)d); break;
        case C_BIGINT: case C_UBIGINT: rc = sqlite3_bind_int64(s->st, at, *(int64_t *)d); break;
        case C_FLOAT: rc = sqlite3_bind_double(s->st, at, *(float *)d); break;
        case C_DOUBLE: rc = sqlite3_bind_double(s->st, at, *(double *)d); break;
        case C_WCHAR: rc = sqlite3_bind_text16(s->st, at, d, len, SQLITE_TRANSIENT); break;
        case C_CHAR: rc = sqlite3_bind_text(s->st, at, d, len, SQLITE_TRANSIENT); break;
        case C_BINARY: rc = sqlite3_bind_blob(s->st, at, d, len, SQLITE_TRANSIENT); break;
        case C_DATE: case C_TIME: case C_TIMESTAMP: {      /* in the form of the column the marker meets, as the server converts it */
            int16_t *t = d; char buf[64];
            u16 to = markertype(s, at, NULL);
            int ts = p->cType == C_TIMESTAMP;
            if (p->cType == C_DATE || (ts && to == DD_DATE))
                snprintf(buf, sizeof buf, "%04d-%02d-%02d%s", t[0], t[1], t[2], to == DD_TIMESTAMP ? " 00:00:00.000000" : "");
            else if (p->cType == C_TIME || (ts && to == DD_TIME)) snprintf(buf, sizeof buf, "%02d:%02d:%02d", t[3 * ts], t[3 * ts + 1], t[3 * ts + 2]);
            else snprintf(buf, sizeof buf, "%04d-%02d-%02d %02d:%02d:%02d.%06u", t[0], t[1], t[2], t[3], t[4], t[5],
                          *(uint32_t *)(t + 6) / 1000);
            rc = sqlite3_bind_text(s->st, at, buf, -1, SQLITE_TRANSIENT);
            break;
        }
        case C_DECIMAL_OLEDB: {        /* System.Decimal: flags, hi, lo, mid */
            uint32_t *w = d;
            unsigned __int128 v = ((unsigned __int128)w[1] << 64) | ((uint64_t)w[3] << 32) | w[2];
            char buf[48], *e = buf + sizeof buf - 1;
            int sc = (w[0] >> 16) & 0xff;
            *e = 0;
            for (int k = 0; v || k <= sc; k++, v /= 10) { if (k == sc && sc) *--e = '.'; *--e = '0' + (int)(v % 10); }
            if (w[0] >> 31) *--e = '-';
            rc = binddecimal(s, at, e);
            break;
        }
        default:
            diag(&s->h, "HYC00", -99999, "parameter C type not supported by the stand-in");
            return ERR;
        }
    done:
        if (rc != SQLITE_OK) return sqlerr(&s->h, s->c->db, rc);
    }
    return OK;
}

enum { DD_CHAR = 85, DD_GRAPHIC = 79 };          /* fixed-length mixed and double-byte characters, as 009's type table reads them */

/* DD type of a result column: its declared type, an arithmetic expression's (exprtype.c), else the type of its first value (an integer as
   INTEGER where it fits, else BIGINT; text in the stored timestamp form as TIMESTAMP); *len is the
   descriptor length: DECIMAL(p,s) (default 5,0) puts p in byte 2 and s in byte 3, a
   TIMESTAMP(p) (default 6) is 20 + p characters (19 without a fraction), CHAR(n), GRAPHIC(n) and VARCHAR(n) n */
u16 coltype(sqlite3_stmt *st, int i, int hasrow, uint32_t *len)
{
    char agg[64];
    const char *d = sqlite3_column_decltype(st, i);
    if (!d) d = catalogdecl(st, i);
    if (!d) d = exprdecl(st, i, agg);                 /* COUNT_BIG, TRUE, an aggregate of a DECIMAL: exprtype.c */
    if (!d) d = arithdecl(st, i, agg);
    *len = 32672;
    if (d) {
        char u[64]; int n = 0, p = -1, sc = 0;
        for (; d[n] && n < 63; n++) u[n] = d[n] >= 'a' && d[n] <= 'z' ? d[n] - 32 : d[n];
        u[n] = 0;
        const char *w = strchr(u, '(');
        if (w) sscanf(w, "(%d ,%d", &p, &sc);
        n = strspn(u, "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
        u16 t = lob_coltype(u, len);
        if (t) return t;
#define IS(name) (n == (int)strlen(name) && !strncmp(u, name, n))
        if (IS("DATE")) return *len = 10, DD_DATE;
        if (IS("TIME")) return *len = 8, DD_TIME;
        if (IS("TIMESTAMP")) return *len = p < 0 ? 26 : p ? 20 + (p > 12 ? 12 : p) : 19, DD_TIMESTAMP;
        if (IS("BOOLEAN")) return *len = 2, DD_BOOLEAN;
        if (IS("DECIMAL") || IS("DEC") || IS("NUMERIC") || IS("NUM")) {
            p = p < 1 ? 5 : p > 31 ? 31 : p;
            return *len = (uint32_t)p << 16 | (uint32_t)(sc < 0 ? 0 : sc > p ? p : sc) << 24, DD_DECIMAL;
        }
        if (strstr(u, "BIGINT")) return DD_INT8;
        if (strstr(u, "SMALLINT")) return DD_INT2;
        if (strstr(u, "INT")) return DD_INT4;
        if (strstr(u, "FOR BIT DATA")) return DD_VARBYTES;
        if ((IS("CHAR") || IS("CHARACTER") || IS("GRAPHIC")) && !strstr(u, "VARY")) return *len = p < 1 ? 1 : p, IS("GRAPHIC") ? DD_GRAPHIC : DD_CHAR;
#undef IS
        if (strstr(u, "CHAR") || strstr(u, "CLOB") || strstr(u, "TEXT")) return *len = p > 0 ? p : 32672, DD_VARCHAR;
        if (strstr(u, "BLOB") || strstr(u, "BINARY")) return DD_VARBYTES;
        if (strstr(u, "REAL")) return DD_REAL;
        if (strstr(u, "FLOA") || strstr(u, "DOUB") || strstr(u, "DEC") || strstr(u, "NUM")) return DD_DOUBLE;
    }
    switch (hasrow ? sqlite3_column_type(st, i) : SQLITE_NULL) {
    case SQLITE_INTEGER: return sqlite3_column_int64(st, i) == (int32_t)sqlite3_column_int64(st, i) ? DD_INT4 : DD_INT8;
    case SQLITE_FLOAT: return DD_DOUBLE;
    case SQLITE_BLOB: return DD_VARBYTES;
    case SQLITE_TEXT: {                /* a timestamp in the form the stand-in stores one (MAX of a TIMESTAMP ...) */
        const char *v = (const char *)sqlite3_column_text(st, i), *f = "0000-00-00 00:00:00.000000";
        int k = 0;
        for (; f[k] && v[k] && (f[k] == '0' ? isdigit((unsigned char)v[k]) : v[k] == f[k]); k++);
        if (!f[k] && !v[k]) return *len = 26, DD_TIMESTAMP;
        return DD_VARCHAR;
    }
    default: return DD_VARCHAR;
    }
}

static unsigned char *putstr(unsigned char *q, const char *v)   /* 2-byte count, UTF-8, even */
{
    u16 n = v ? strlen(v) : 0;
    memcpy(q, &n, 2); memcpy(q + 2, v, n);
    return q + 2 + ((n + 1) & ~1);
}

/* the schema of a result column's table where it is not the database's own (an attached one), else NULL */
static const char *schemaof(sqlite3_stmt *st, int i)
{
    const char *d = sqlite3_column_table_name(st, i) ? sqlite3_column_database_name(st, i) : NULL;
    return d && strcmp(d, sqlite3_db_name(sqlite3_db_handle(st), 0)) ? d : NULL;
}

/* descriptor of the result: DDHeader, entries, extension (name, base column and table, its schema, key) */
void describe(stmt *s)
{
    int n = s->ncols = sqlite3_column_count(s->st);
    if (!n) return;
    s->types = calloc(n, sizeof *s->types);
    int ifx = s->c->h.ifx;
    size_t hsz = ifx ? sizeof(ifxheader) : sizeof(ddheader), esz = ifx ? 16 : 24;
    size_t fixed = hsz + esz * (size_t)n, exthdr = (offsetof(ddext, offsets) + 4 * (size_t)n + 7) & ~7, area = 0;
    for (int i = 0; i < n; i++) {
        const char *names[4] = { sqlite3_column_name(s->st, i), sqlite3_column_origin_name(s->st, i), sqlite3_column_table_name(s->st, i), schemaof(s->st, i) };
        area += 4;
        for (int k = 0; k < 4; k++) area += 2 + ((names[k] ? strlen(names[k]) : 0) + 1) / 2 * 2;
        area = (area + 3) & ~3;
    }
    s->dd = calloc(1, fixed + exthdr + area);
    ddext *x = (ddext *)(s->dd + fixed);
    unsigned char *e = s->dd + hsz, *a = (unsigned char *)x + exthdr, *q = a;
    uint32_t rowsize = 0;
    x->pDataArea = a;
    for (int i = 0; i < n; i++, e += esz) {
        uint32_t len;
        u16 t = s->types[i] = coltype(s->st, i, s->rc == SQLITE_ROW, &len);
        if (t == DD_INT2 || t == DD_INT4 || t == DD_INT8 || t == DD_DOUBLE || t == DD_REAL) len = t == DD_INT2 ? 2 : t == DD_INT4 || t == DD_REAL ? 4 : 8;
        if (ifx && (t == DD_CHAR || t == DD_GRAPHIC)) t = s->types[i] = DD_VARCHAR;      /* its entries have no string units */
        u16 cp = t == DD_VARCHAR || t == DD_CHAR || t == DD_GRAPHIC ? 1200 : t == DD_DATE || t == DD_TIME || t == DD_TIMESTAMP ? 1208 : 0;
        memcpy(e + 4, &len, 4); memcpy(e + 8, &t, 2); memcpy(e + 10, &cp, 2);
        if (t == DD_CHAR || t == DD_GRAPHIC) memcpy(e + 14, &(u16){ 32 }, 2);   /* CODEUNITS32: each value comes with its length, unpadded */
        lob_describe(t, e);
        rowsize += 3 + (t == DD_DECIMAL ? (len >> 16 & 0xff) / 2 + 1 : len);
        const char *col = sqlite3_column_origin_name(s->st, i), *tab = sqlite3_column_table_name(s->st, i), *sch = schemaof(s->st, i);
        uint32_t mask = 0x1;                                               /* NAME */
        int pk = 0;
        if (col && tab) {
            mask |= 0x80 | 0x200 | 0x8000 | (sch ? 0x400 : 0);             /* BASECOLUMNNAME, BASETABLE, UPDATABLE, SCHEMA */
            if (sqlite3_table_column_metadata(s->c->db, sqlite3_column_database_name(s->st, i), tab, col, 0, 0, 0, &pk, 0) == SQLITE_OK && pk) {
                mask |= 0x2000;                                            /* KEYMEMBER */
                x->keyType = 1;
            }
        }
        if (col && tab && notnullcol(s->st, i)) { u16 nt = t & ~1; memcpy(e + 8, &nt, 2); }   /* NOT NULL: the even type */
        x->offsets[i] = (int32_t)(q - a);
        memcpy(q, &mask, 4); q += 4;
        q = putstr(q, sqlite3_column_name(s->st, i));
        if (col && tab) { q = putstr(q, col); q = putstr(q, tab); if (sch) q = putstr(q, sch); }
        while ((q - a) & 3) q++;
    }
#define FILLHEADER(h) do { memcpy(h->eye, "SQLDD   ", 8); h->pExt = x; h->numAlloc = h->numVals = n; h->maxRowSize = rowsize; \
        h->cp = 1200; h->sbcp = 1208; h->dbcp = 1200; h->xmlcp = 1208; } while (0)
    if (ifx) { ifxheader *h = (ifxheader *)s->dd; FILLHEADER(h); }
    else { ddheader *h = (ddheader *)s->dd; FILLHEADER(h); }
}

int step(stmt *s)
{
    s->rc = sqlite3_step(s->st);
    if (s->rc != SQLITE_ROW && s->rc != SQLITE_DONE) return sqlerr(&s->h, s->c->db, s->rc);
    return OK;
}

int execute(stmt *s)
{
    dbc *c = s->c;
    /* the unit of work begins at a change, or at a savepoint (SQLite's outside it would be its own transaction) */
    if (!c->autocommit && sqlite3_get_autocommit(c->db) && (!sqlite3_stmt_readonly(s->st) || !strncasecmp(sqlite3_sql(s->st), "SAVEPOINT", 9)))
        if (sqlite3_exec(c->db, "BEGIN", 0, 0, 0) != SQLITE_OK) return sqlerr(&s->h, c->db, sqlite3_errcode(c->db));
    int before = sqlite3_total_changes(c->db);
    curfree(s);
    watch(s, 1);                                   /* CommandTimeout: catalog.c */
    int failed = step(s) != OK;
    watch(s, 0);
    if (failed) { sqlite3_reset(s->st); return ERR; }
    if (c->autocommit && !sqlite3_get_autocommit(c->db) && !strncasecmp(sqlite3_sql(s->st), "SAVEPOINT", 9))
        sqlite3_exec(c->db, "COMMIT", 0, 0, 0);   /* autocommit: the savepoint ends with its statement */
    free(s->dd); s->dd = NULL; free(s->types); s->types = NULL;
    describe(s);
    s->rows = s->ncols ? -1 : sqlite3_stmt_readonly(s->st) ? -1 : sqlite3_total_changes(c->db) - before;
    return OK;
}

short SQLExecuteADONET(stmt *s, int32_t *rows)
{
    s->h.ndiag = 0;
    if (!s->st) { diag(&s->h, "HY010", -99999, "no statement prepared"); return ERR; }
    sqlite3_reset(s->st);
    int rc = execute(s);
    s->maxrows = s->fetched = 0;
    *rows = s->rows;
    return rc;
}

/* the text is prepared first; with no text the prepared statement runs */
short SQLExecDirectADONET(execdirect *p)
{
    stmt *s = p->hStmt;
    s->h.ndiag = 0;
    s->timeout = p->timeout;
    if (p->pszText) { if (prepare(s, p->pszText) != OK) return ERR; }
    else if (!s->st && !s->call && !s->compound) { diag(&s->h, "HY010", -99999, "no statement prepared"); return ERR; }
    if (s->call) return callexec(s, p);
    if (chained(s)) return chainexec(s, p);
    sqlite3_reset(s->st);
    sqlite3_clear_bindings(s->st);
    if (!s->npmap && p->iNumParams < sqlite3_bind_parameter_count(s->st)) {
        diag(&s->h, "07002", -99999, "the statement has more parameter markers than values");
        return ERR;
    }
    if (p->iNumParams > 0 && bindparams(s, p->iNumParams, p->pParamInfo) != OK) return ERR;
    if (lob_needdata(s)) { s->maxrows = p->iMaxRows; s->fetched = 0; p->iRowsAffected = -1; return 99; }   /* SQL_NEED_DATA */
    int rc = execute(s);
    s->maxrows = p->iMaxRows; s->fetched = 0;      /* the cursor stops after iMaxRows rows (0: all) */
    p->iRowsAffected = s->rows;
    p->cursorType = curtype(s, p->cursorType, &p->bfFlags);
    return rc;
}

/* Bulk copy (009 DB2BulkCopyFirstRow/OneRowParameters, their 006 Ifx twins, one layout): the
   first row of a batch prepares the insert text, each row binds its values and inserts at once, in
   the connection's commit mode; the stop call ends the statement (no timeout to restore, nothing
   held back to commit). */
typedef struct { int32_t iSize, bDisableTimeout, iOrgCommandTimeout, iNumParams; stmt *hStmt; u16 *pInsertStmt; unsigned char *pParamInfo; } bulkfirst;
typedef struct { int32_t iSize, iNumParams; stmt *hStmt; unsigned char *pParamInfo; } bulkrow;

static short bulkinsert(stmt *s, int n, unsigned char *info)
{
    s->h.ndiag = 0;
    sqlite3_reset(s->st);
    sqlite3_clear_bindings(s->st);
    if (bindparams(s, n, info) != OK) return ERR;
    return execute(s);
}

short SQLBulkCopyFirstRowADONET(bulkfirst *p)
{
    if (prepare(p->hStmt, p->pInsertStmt) != OK) return ERR;
    return bulkinsert(p->hStmt, p->iNumParams, p->pParamInfo);
}

short SQLBulkCopyOneRowADONET(bulkrow *p) { return bulkinsert(p->hStmt, p->iNumParams, p->pParamInfo); }

short SQLStopBulkCopyADONET(stmt *s, int32_t timeout, int32_t wantCommit)
{
    (void)timeout; (void)wantCommit;
    closecursor(s);
    return OK;
}

short SQLLatchStmtAndGetDDsADONET(stmt *s, int flags, void **info, void **out, void **colinfo, void **param, char **cursor)
{
    *info = s;
    *out = (flags & 1) && s->ncols ? s->dd : NULL;
    *colinfo = (flags & 2) && s->ncols ? s->dd : NULL;
    if (flags & 4) { free(s->pdd); s->pdd = s->st ? describeparams(s) : NULL; }   /* the parameters: catalog.c */
    *param = flags & 4 ? s->pdd : NULL; *cursor = NULL;
    return OK;
}

short SQLUnlatchStmtADONET(void *info) { (void)info; return OK; }

/* descriptor length of column i */
uint32_t ddlen(stmt *s, int i)
{
    uint32_t v;
    memcpy(&v, s->dd + (s->c->h.ifx ? sizeof(ifxheader) + 16 * (size_t)i : sizeof(ddheader) + 24 * (size_t)i) + 4, 4);
    return v;
}

/* a date, time or timestamp as the server sends it, len characters: YYYY-MM-DD, HH.MM.SS,
   YYYY-MM-DD-HH.MM.SS.ffffff; the stored text may be SQLite's form (YYYY-MM-DD HH:MM:SS.fff) */
static unsigned char *puttime(unsigned char *q, const char *v, u16 t, uint32_t len)
{
    int f[7] = { 0 }, k = 0, lens[7] = { 0 };
    char frac[16] = "", out[48];
    for (const char *c = v; c && *c && k < 7;) {
        if (*c < '0' || *c > '9') { c++; continue; }
        if (k == 6) snprintf(frac, sizeof frac, "%.*s", (int)strspn(c, "0123456789"), c);
        for (; *c >= '0' && *c <= '9'; c++, lens[k]++) f[k] = f[k] * 10 + *c - '0';
        k++;
    }
    if (t == DD_DATE) snprintf(out, sizeof out, "%04d-%02d-%02d", f[0], f[1], f[2]);
    else if (t == DD_TIME) { int o = lens[0] == 4 ? 3 : 0; snprintf(out, sizeof out, "%02d.%02d.%02d", f[o], f[o + 1], f[o + 2]); }
    else snprintf(out, sizeof out, "%04d-%02d-%02d-%02d.%02d.%02d.%-12s", f[0], f[1], f[2], f[3], f[4], f[5], frac);
    for (char *c = out + 20; *c; c++) if (*c == ' ') *c = '0';
    memcpy(q, out, len);
    return q + len;
}

/* a DECIMAL(p,s) value packed: p/2+1 bytes of digit nibbles, the last low nibble the sign (C, D) */
static unsigned char *putpacked(unsigned char *q, sqlite3_stmt *st, int i, uint32_t len)
{
    int p = len >> 16 & 0xff, sc = len >> 24, nb = p / 2 + 1, nd = 2 * nb - 1;
    char buf[400], dig[64];
    const char *v = (const char *)sqlite3_column_text(st, i);
    if (sqlite3_column_type(st, i) == SQLITE_FLOAT || strpbrk(v, "eE")) {    /* a double's 15 digits, else rounded to the scale */
        locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
        snprintf(buf, sizeof buf, "%.15g", sqlite3_column_double(st, i));
        if (strpbrk(buf, "eE")) snprintf(buf, sizeof buf, "%.*f", sc, sqlite3_column_double(st, i));
        uselocale(was); freelocale(c);
    }
    else snprintf(buf, sizeof buf, "%s", v);
    char *c = buf + strspn(buf, " +-"), *dot = strchr(c, '.');
    int neg = strchr(buf, '-') != NULL, ni = dot ? (int)(dot - c) : (int)strspn(c, "0123456789");
    memset(dig, '0', nd);
    for (int k = 0; k < ni && k < nd - sc; k++) dig[nd - sc - 1 - k] = c[ni - 1 - k];
    for (int k = 0; dot && k < sc && dot[1 + k] >= '0' && dot[1 + k] <= '9'; k++) dig[nd - sc + k] = dot[1 + k];
    for (int k = 0; k < nb; k++) q[k] = (dig[2 * k] - '0') << 4 | (k < nb - 1 ? dig[2 * k + 1] - '0' : neg ? 0xD : 0xC);
    return q + nb;
}

/* the current row into the row buffer, then step to the next one */
int encoderow(stmt *s, int32_t *size, unsigned char **buf)
{
    s->fetched++;
    size_t need = 2;
    for (int i = 0; i < s->ncols; i++) need += 3 + 40 + (size_t)sqlite3_column_bytes16(s->st, i) + sqlite3_column_bytes(s->st, i);
    if (need > s->rowcap) { free(s->row); s->row = malloc(s->rowcap = need); }
    unsigned char *q = s->row;
    *q++ = 0xFF; *q++ = 0x00;                  /* no SQLCA, a row */
    int over = 0;                              /* a value past its column's type: the server's overflow */
    for (int i = 0; i < s->ncols; i++) {
        u16 dt;                                    /* described NOT NULL (an even type): no null indicator */
        memcpy(&dt, s->dd + (s->c->h.ifx ? sizeof(ifxheader) + 16 * (size_t)i : sizeof(ddheader) + 24 * (size_t)i) + 8, 2);
        if (!(dt & 1)) ;
        else if (sqlite3_column_type(s->st, i) == SQLITE_NULL) { *q++ = 0xFF; continue; }
        else *q++ = 0;
        switch (s->types[i]) {
        case DD_INT2: { int16_t v = sqlite3_column_int(s->st, i); memcpy(q, &v, 2); q += 2; break; }
        case DD_BOOLEAN: { int v = sqlite3_column_int(s->st, i) != 0; *q++ = 0; *q++ = v; break; }   /* 2 bytes, big-endian */
        case DD_INT4: { int32_t v = sqlite3_column_int64(s->st, i); over |= v != sqlite3_column_int64(s->st, i); memcpy(q, &v, 4); q += 4; break; }
        case DD_INT8: { int64_t v = sqlite3_column_int64(s->st, i); memcpy(q, &v, 8); q += 8; break; }
        case DD_DOUBLE: { double v = sqlite3_column_double(s->st, i); memcpy(q, &v, 8); q += 8; break; }
        case DD_REAL: { float v = sqlite3_column_double(s->st, i); memcpy(q, &v, 4); q += 4; break; }
        case DD_DECIMAL: q = putpacked(q, s->st, i, ddlen(s, i)); break;
        case DD_ROWID: case DD_BLOB: case DD_DBCLOB: case DD_CLOB: case DD_XML: case DD_DECFLOAT: case DD_TSTZ: q = lob_put(s, i, q); break;
        case DD_DATE: case DD_TIME: case DD_TIMESTAMP:
            q = puttime(q, (const char *)sqlite3_column_text(s->st, i), s->types[i], ddlen(s, i));
            break;
        case DD_VARBYTES: {
            const unsigned char *v = sqlite3_column_blob(s->st, i);
            int n = sqlite3_column_bytes(s->st, i);
            *q++ = n >> 8; *q++ = n; memcpy(q, v, n); q += n;
            break;
        }
        default: {                             /* UTF-16 big-endian, byte count first (GRAPHIC: character count) */
            const u16 *v = sqlite3_column_text16(s->st, i);
            int n = sqlite3_column_bytes16(s->st, i), c = s->types[i] == DD_GRAPHIC ? n / 2 : n;
            *q++ = c >> 8; *q++ = c;
            for (int k = 0; k < n / 2; k++) { *q++ = v[k] >> 8; *q++ = v[k]; }
        }
        }
    }
    *size = (int32_t)(q - s->row); *buf = s->row;
    if (over) { diag(&s->h, "22003", -802, "arithmetic overflow: a value does not fit the type of its column"); return ERR; }
    return step(s);
}

short SQLFetchADONET(stmt *s, void **getdata, void **locators, void **colmask, void **datainfo, void **convcb,
                     void **scratch, void **big, int32_t *size, unsigned char **buf, int blockRows)
{
    (void)blockRows;
    s->h.ndiag = 0;
    *getdata = s->aux[0]; *locators = s->aux[1]; *colmask = s->aux[2]; *datainfo = lob_datainfo(s);
    *convcb = s->convcb; *scratch = s->scratch; *big = s->big;
    *size = 0; *buf = NULL;
    if (s->rc != SQLITE_ROW || (s->maxrows > 0 && s->fetched >= s->maxrows)) return NODATA;
    return encoderow(s, size, buf);
}

short SQLGetNextDataBufferADONET(stmt *s, int rowsRead, int32_t *size, unsigned char **buf, uint32_t extdta)
{
    (void)rowsRead; (void)extdta;
    *size = 0; *buf = NULL;
    if (s->rc != SQLITE_ROW || (s->maxrows > 0 && s->fetched >= s->maxrows)) return NODATA;
    return encoderow(s, size, buf);
}

short SQLMoreResultsADONET(stmt *s, int behavior, int maxRows, int32_t *rows, int32_t *cursorType, int32_t *flags)
{
    (void)behavior; (void)maxRows;
    if (callnext(s) == OK) { *rows = -1; *cursorType = 0; *flags = 0; return OK; }
    closecursor(s);
    *rows = -1; *cursorType = 0; *flags = 0;
    return NODATA;
}

short SQLMoreResults(stmt *s) { closecursor(s); return NODATA; }

short SQLFreeStmt(stmt *s, short option)
{
    if (option == 0) closecursor(s);               /* SQL_CLOSE */
    else if (option == 1) {                        /* SQL_DROP */
        curfree(s); callfree(s); sqlite3_finalize(s->st); free(s->dd); free(s->pdd); free(s->types); free(s->row); lob_free(s); free(s);
    } else if (option == 2) memset(s->bound, 0, sizeof s->bound);              /* SQL_UNBIND */
    else if (option == 3 && s->st) sqlite3_clear_bindings(s->st);
    return OK;
}
