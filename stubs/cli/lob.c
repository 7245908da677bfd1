/*
 * Call-level library stand-in (see cli.c): large values, LOB locators, XML and the column types
 * DECFLOAT, TIMESTAMP WITH TIME ZONE and ROWID.
 *
 * Data at execute: a parameter whose length and indicator are -2 (DB2ParamInfo.SetDataAtExec) is
 * not bound at once; the execute answers SQL_NEED_DATA, SQLParamDataADONET hands out each such
 * parameter's number (the int the provider left in its buffer), SQLPutData appends its pieces, and
 * the last SQLParamDataADONET binds them and runs the statement.
 * Columns declared CLOB(n), BLOB(n), DBCLOB(n) and XML are described by their type with a 9-byte
 * length (a data-type byte, then 8 bytes big-endian; DB2DataBuffer.ReadLobOrXml): a value of up to
 * 32,767 bytes follows inline (type 1; CLOB and DBCLOB as UTF-16 big-endian, code page 1200, a DBCLOB
 * length counting characters; BLOB as its bytes; XML as UTF-8), a longer one as a locator (type 3,
 * 8 bytes: the locator number, little-endian) that points at a copy of the value, which SQLGetData
 * on the column then reads in pieces (UTF-16 for SQL_C_WCHAR, bytes for SQL_C_BINARY) until the next
 * row replaces it. The data info list where the reader registers these values is allocated here.
 * An XML parameter is stored as its UTF-8 text.
 */
#include "cli.h"

enum { NEED_DATA = 99, INLINE_MAX = 32767 };
enum { INFO_HEAD = 48, INFO_REC = 512 };       /* db2UCDataInfoList: chain pointers and counts, then records */

typedef struct { int at, ctype, dd; int32_t token; unsigned char *buf; size_t n, cap; } dae;
typedef struct { unsigned char *data; size_t n, pos; } locator;
struct lobstate {
    dae *dae; int ndae, cur;            /* parameters sent at execute; cur: the one SQLPutData fills */
    locator *loc; int nloc;             /* per column: the value its current locator points at */
    int32_t next;                       /* last locator number handed out */
    unsigned char *info; int ninfo;     /* the data info list */
};

static struct lobstate *state(stmt *s)
{
    if (!s->lob) { s->lob = calloc(1, sizeof *s->lob); s->lob->cur = -1; }
    return s->lob;
}

void lob_free(stmt *s)
{
    struct lobstate *l = s->lob;
    if (!l) return;
    lob_reset(s);
    for (int i = 0; i < l->nloc; i++) free(l->loc[i].data);
    free(l->dae); free(l->loc); free(l->info); free(l);
    s->lob = NULL;
}

/* ---- parameters ---- */

void lob_reset(stmt *s)
{
    struct lobstate *l = s->lob;
    if (!l) return;
    for (int i = 0; i < l->ndae; i++) free(l->dae[i].buf);
    l->ndae = 0; l->cur = -1;
}

static int bindxml(stmt *s, int at, const unsigned char *v, size_t n)
{
    if (n >= 3 && !memcmp(v, "\xEF\xBB\xBF", 3)) { v += 3; n -= 3; }       /* the byte order mark of UTF-8 */
    return sqlite3_bind_text(s->st, at, n ? (const char *)v : "", (int)n, SQLITE_TRANSIENT);
}

/* a parameter this file serves: data at execute, XML;
   1 when it is one (*rc the bind's result), else 0 */
int lob_bind(stmt *s, int at, paraminfo *p, int *rc)
{
    int xml = (p->ddType & ~1) == 112 || (p->ddType & ~1) == 114;
    void *d = p->pData;
    *rc = SQLITE_OK;
    if (p->pInd && *p->pInd == -2) {                     /* SQL_DATA_AT_EXEC */
        struct lobstate *l = state(s);
        l->dae = realloc(l->dae, (l->ndae + 1) * sizeof *l->dae);
        dae *x = &l->dae[l->ndae++];
        memset(x, 0, sizeof *x);
        x->at = at; x->ctype = p->cType; x->dd = xml; x->token = *(int32_t *)d;
        return 1;
    }
    if (!d || (p->pInd && *p->pInd < 0)) return 0;
    if (xml && p->cType == C_BINARY) { *rc = bindxml(s, at, d, p->pLen ? *p->pLen : 0); return 1; }
    return 0;
}

int lob_needdata(stmt *s) { return s->lob && s->lob->ndae > 0; }

short SQLPutData(stmt *s, const void *data, int32_t n)
{
    struct lobstate *l = s->lob;
    s->h.ndiag = 0;
    if (!l || l->cur < 0 || l->cur >= l->ndae) { diag(&s->h, "HY010", -99999, "no parameter waits for data"); return ERR; }
    dae *x = &l->dae[l->cur];
    if (n <= 0) return OK;
    if (x->n + n > x->cap) x->buf = realloc(x->buf, x->cap = (x->n + n) * 2);
    memcpy(x->buf + x->n, data, n);
    x->n += n;
    return OK;
}

/* binds the parameter just filled, names the next one, or runs the statement when none is left */
short SQLParamDataADONET(stmt *s, void **value, int32_t *rows, int32_t *cursorType, int32_t *flags)
{
    struct lobstate *l = s->lob;
    s->h.ndiag = 0;
    *value = NULL; *rows = -1; *cursorType = 0; *flags = 0;
    if (!l || !l->ndae) { diag(&s->h, "HY010", -99999, "no parameter waits for data"); return ERR; }
    if (l->cur >= 0) {
        dae *x = &l->dae[l->cur];
        const void *v = x->buf ? (const void *)x->buf : "";
        int rc = x->dd ? bindxml(s, x->at, v, x->n)
               : x->ctype == C_WCHAR ? sqlite3_bind_text16(s->st, x->at, v, (int)x->n, SQLITE_TRANSIENT)
               : x->ctype == C_CHAR ? sqlite3_bind_text(s->st, x->at, v, (int)x->n, SQLITE_TRANSIENT)
               : sqlite3_bind_blob(s->st, x->at, v, (int)x->n, SQLITE_TRANSIENT);
        if (rc != SQLITE_OK) { lob_reset(s); return sqlerr(&s->h, s->c->db, rc); }
    }
    if (++l->cur < l->ndae) { *value = &l->dae[l->cur].token; return NEED_DATA; }
    lob_reset(s);
    int rc = execute(s);
    *rows = s->rows;
    return rc;
}

/* ---- columns ---- */

/* DD type of a column declared as one of this file's types (u: the declared type in upper case), or 0 */
u16 lob_coltype(const char *u, uint32_t *len)
{
    int n = strspn(u, "ABCDEFGHIJKLMNOPQRSTUVWXYZ"), p = -1;
    const char *w = strchr(u, '(');
    if (w) sscanf(w, "(%d", &p);
#define IS(name) (n == (int)strlen(name) && !strncmp(u, name, n))
    if (IS("BLOB") || IS("CLOB") || IS("DBCLOB")) {
        *len = p > 0 ? (uint32_t)p : 1048576;
        return IS("BLOB") ? DD_BLOB : IS("CLOB") ? DD_CLOB : DD_DBCLOB;
    }
    if (IS("XML")) return *len = 0, DD_XML;
#undef IS
    return 0;
}

/* a descriptor entry's code page and length-prefix size for these types */
void lob_describe(u16 t, unsigned char *e)
{
    u16 cp = t == DD_CLOB || t == DD_DBCLOB ? 1200 : t == DD_XML ? 1208 : 0, ext = 9;
    if (cp) memcpy(e + 10, &cp, 2);
    if (t == DD_BLOB || t == DD_CLOB || t == DD_DBCLOB || t == DD_XML) memcpy(e + 12, &ext, 2);
}

static unsigned char *put8be(unsigned char *q, uint64_t v)
{
    for (int k = 7; k >= 0; k--) *q++ = v >> (8 * k);
    return q;
}

/* the value of column i (not null) of the current row into the row buffer: CLOB, DBCLOB (UTF-16),
   BLOB (bytes), XML (UTF-8) */
unsigned char *lob_put(stmt *s, int i, unsigned char *q)
{
    sqlite3_stmt *st = s->st;
    u16 t = s->types[i];
    int wide = t == DD_CLOB || t == DD_DBCLOB;
    const unsigned char *v = wide ? sqlite3_column_text16(st, i) : t == DD_XML ? sqlite3_column_text(st, i) : sqlite3_column_blob(st, i);
    size_t n = wide ? sqlite3_column_bytes16(st, i) : sqlite3_column_bytes(st, i);
    if (n <= INLINE_MAX) {
        *q++ = 1;
        q = put8be(q, t == DD_DBCLOB ? n / 2 : n);
        if (wide) for (size_t k = 0; k < n; k += 2) { *q++ = v[k + 1]; *q++ = v[k]; }
        else { memcpy(q, v, n); q += n; }
        return q;
    }
    struct lobstate *l = state(s);
    if (i >= l->nloc) {
        l->loc = realloc(l->loc, (i + 1) * sizeof *l->loc);
        memset(l->loc + l->nloc, 0, (i + 1 - l->nloc) * sizeof *l->loc);
        l->nloc = i + 1;
    }
    locator *k = &l->loc[i];                       /* the previous row's locator of the column ends */
    free(k->data);
    k->data = malloc(n); memcpy(k->data, v, n); k->n = n; k->pos = 0;
    int32_t id = ++l->next;
    *q++ = 3;
    q = put8be(q, t == DD_DBCLOB ? n / 2 : n);
    memcpy(q, &id, 4); memset(q + 4, 0, 4);
    return q + 8;
}

/* the value a column's locator points at, in pieces: each call goes on where the last stopped */
short SQLGetData(stmt *s, short col, short ctype, void *buf, int32_t max, int32_t *len)
{
    (void)ctype;
    struct lobstate *l = s->lob;
    s->h.ndiag = 0;
    locator *k = l && col >= 1 && col <= l->nloc ? &l->loc[col - 1] : NULL;
    if (!k || !k->data) { diag(&s->h, "0F001", -423, "the column holds no locator"); return ERR; }
    if (k->pos >= k->n) return NODATA;
    size_t left = k->n - k->pos, m = max > 0 && left > (size_t)max ? (size_t)max : left;
    if (buf) memcpy(buf, k->data + k->pos, m);
    if (len) *len = (int32_t)left;
    k->pos += m;
    if (m < left) { diag(&s->h, "01004", 0, "data truncated"); return 1; }
    return OK;
}

/* values that came as locators need nothing more fetched */
short SQLFetchLobsADONET(stmt *s, uint32_t count) { (void)count; s->h.ndiag = 0; return OK; }

/* the data info list (db2UCDataInfoList): a record for each column of the result */
void *lob_datainfo(stmt *s)
{
    struct lobstate *l = state(s);
    if (!l->info || l->ninfo < s->ncols) {
        free(l->info);
        l->ninfo = s->ncols;
        l->info = calloc(1, INFO_HEAD + (size_t)l->ninfo * INFO_REC);
    }
    memcpy(l->info + 32, &l->ninfo, 4);            /* iAllocated */
    return l->info;
}

short SQLClearDataInfoListADONET(stmt *s)
{
    struct lobstate *l = s->lob;
    if (l && l->info) { memset(l->info, 0, 32); memset(l->info + 36, 0, 8); }     /* chains, iUsed, iCurrent */
    return OK;
}
