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
 * row replaces it (the rows a scrollable cursor keeps, cursor.c, hold every value inline). The data
 * info list where the reader registers these values is allocated here.
 * DECFLOAT(16) and DECFLOAT(34) go as 8 or 16 bytes of IEEE 754 decimal (densely packed, most
 * significant byte first), TIMESTAMP(p) WITH TIME ZONE as 2 length bytes and the characters
 * YYYY-MM-DD-HH.MM.SS.ffffff+hh:mm (code page 1208), ROWID as a 2-byte length and its bytes.
 * Parameters of these types are stored as SQLite text (DECFLOAT as its digits, a timestamp with
 * its offset), XML as its UTF-8 text.
 */
#include "cli.h"

enum { C_DECIMAL64 = 33, C_DECIMAL128 = 34, C_TIMESTAMP_EXT_TZ = 41, NEED_DATA = 99, INLINE_MAX = 32767 };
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

/* ---- IEEE 754 decimal64/decimal128, densely packed ---- */

static int pack3(int d1, int d2, int d3)
{
    int a = d1 >> 3, e = d2 >> 3, i = d3 >> 3, bcd = d1 & 7, fgh = d2 & 7, jkm = d3 & 7;
    int b1 = d1 & 1, h = d2 & 1, m = d3 & 1, fg = (d2 >> 1) & 3, jk = (d3 >> 1) & 3;
    switch (a << 2 | e << 1 | i) {
    case 0: return bcd << 7 | fgh << 4 | jkm;
    case 1: return bcd << 7 | fgh << 4 | 0x8 | m;
    case 2: return bcd << 7 | jk << 5 | h << 4 | 0xA | m;
    case 3: return bcd << 7 | 2 << 5 | h << 4 | 0xE | m;
    case 4: return jk << 8 | b1 << 7 | fgh << 4 | 0xC | m;
    case 5: return fg << 8 | b1 << 7 | 1 << 5 | h << 4 | 0xE | m;
    case 6: return jk << 8 | b1 << 7 | h << 4 | 0xE | m;
    default: return b1 << 7 | 3 << 5 | h << 4 | 0xE | m;
    }
}

static int unpack3(int v)
{
    int pqr = v >> 7, stu = (v >> 4) & 7, wxy = v & 7, r = pqr & 1, u = stu & 1, y = v & 1, pq = pqr >> 1, st = stu >> 1;
    int d1 = pqr, d2 = stu, d3 = wxy;
    if (v & 0x8) switch ((v >> 1) & 3) {
        case 0: d3 = 8 | y; break;
        case 1: d2 = 8 | u; d3 = st << 1 | y; break;
        case 2: d1 = 8 | r; d3 = pq << 1 | y; break;
        default:
            if (st == 0) { d1 = 8 | r; d2 = 8 | u; d3 = pq << 1 | y; }
            else if (st == 1) { d1 = 8 | r; d2 = pq << 1 | u; d3 = 8 | y; }
            else if (st == 2) { d2 = 8 | u; d3 = 8 | y; }
            else { d1 = 8 | r; d2 = 8 | u; d3 = 8 | y; }
        }
    return d1 * 100 + d2 * 10 + d3;
}

static int getbits(const unsigned char *b, int *bit, int count)
{
    int v = 0;
    for (; count--; (*bit)++) v = v << 1 | (b[*bit >> 3] >> (7 - (*bit & 7)) & 1);
    return v;
}

static void putbits(unsigned char *b, int *bit, int v, int count)
{
    while (count--) { if (v >> count & 1) b[*bit >> 3] |= 0x80 >> (*bit & 7); (*bit)++; }
}

/* n bytes (8 or 16) -> text such as -12345E-2, Infinity, NaN */
static void decfloat_text(const unsigned char *b, int n, char *out)
{
    int digits = n == 8 ? 16 : 34, ebits = n == 8 ? 8 : 12, bias = n == 8 ? 398 : 6176, bit = 0;
    char *o = out;
    if (getbits(b, &bit, 1)) *o++ = '-';
    int g = getbits(b, &bit, 5), top, msd;
    if ((g & 0x1E) == 0x1E) { strcpy(o, g == 0x1E ? "Infinity" : "NaN"); return; }
    if ((g & 0x18) == 0x18) { top = g >> 1 & 3; msd = 8 + (g & 1); } else { top = g >> 3; msd = g & 7; }
    int exp = (top << ebits | getbits(b, &bit, ebits)) - bias;
    char c[40];
    int k = 0;
    c[k++] = '0' + msd;
    for (int d = 0; d < (digits - 1) / 3; d++) {
        int v = unpack3(getbits(b, &bit, 10));
        c[k++] = '0' + v / 100; c[k++] = '0' + v / 10 % 10; c[k++] = '0' + v % 10;
    }
    c[k] = 0;
    const char *z = c + strspn(c, "0");
    sprintf(o, "%sE%d", *z ? z : "0", exp);
}

/* text (digits, point, exponent; as SQLite gives a number) -> n bytes (8 or 16), rounded half up */
static void decfloat_pack(const char *v, int n, unsigned char *b)
{
    int digits = n == 8 ? 16 : 34, ebits = n == 8 ? 8 : 12, bias = n == 8 ? 398 : 6176, bit = 0;
    memset(b, 0, n);
    while (*v == ' ') v++;
    int neg = *v == '-';
    if (*v == '-' || *v == '+') v++;
    putbits(b, &bit, neg, 1);
    if (!strncasecmp(v, "inf", 3)) { putbits(b, &bit, 0x1E, 5); return; }
    if (!strncasecmp(v, "nan", 3)) { putbits(b, &bit, 0x1F, 5); return; }
    char c[64];
    int nc = 0, frac = -1, exp = 0, drop = 0, up = 0;
    for (; (*v >= '0' && *v <= '9') || (*v == '.' && frac < 0); v++) {
        if (*v == '.') { frac = 0; continue; }
        if (frac >= 0) frac++;
        if (!nc && *v == '0') continue;
        if (nc < digits) c[nc++] = *v;
        else { if (!drop) up = *v >= '5'; drop++; }
    }
    if (*v == 'e' || *v == 'E') exp = atoi(v + 1);
    exp += drop - (frac > 0 ? frac : 0);
    for (int k = nc - 1; up && k >= 0; k--) { up = c[k] == '9'; c[k] = up ? '0' : c[k] + 1; }
    if (up) { memmove(c + 1, c, nc); c[0] = '1'; if (nc == digits) exp++; else nc++; }
    int coef[34] = { 0 };
    for (int k = 0; k < nc; k++) coef[digits - nc + k] = c[k] - '0';
    int biased = exp + bias, max = 3 << ebits;
    biased = biased < 0 ? 0 : biased >= max ? max - 1 : biased;
    int top = biased >> ebits;
    putbits(b, &bit, coef[0] >= 8 ? 0x18 | top << 1 | (coef[0] & 1) : top << 3 | coef[0], 5);
    putbits(b, &bit, biased & ((1 << ebits) - 1), ebits);
    for (int k = 1; k < digits; k += 3) putbits(b, &bit, pack3(coef[k], coef[k + 1], coef[k + 2]), 10);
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

/* a parameter this file serves: data at execute, DECFLOAT, a timestamp with time zone, XML;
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
    char buf[80];
    if (p->cType == C_DECIMAL64 || p->cType == C_DECIMAL128) {      /* the C types are little-endian */
        unsigned char be[16];
        int n = p->cType == C_DECIMAL64 ? 8 : 16;
        for (int k = 0; k < n; k++) be[k] = ((unsigned char *)d)[n - 1 - k];
        decfloat_text(be, n, buf);
    }
    else if (p->cType == C_TIMESTAMP_EXT_TZ) {
        int16_t *t = d;
        snprintf(buf, sizeof buf, "%04d-%02d-%02d %02d:%02d:%02d.%09u%c%02d:%02d", t[0], t[1], t[2], t[3], t[4], t[5],
                 *(uint32_t *)(t + 6), t[10] < 0 || t[11] < 0 ? '-' : '+', abs(t[10]), abs(t[11]));
    } else if (xml && p->cType == C_BINARY) { *rc = bindxml(s, at, d, p->pLen ? *p->pLen : 0); return 1; }
    else return 0;
    *rc = sqlite3_bind_text(s->st, at, buf, -1, SQLITE_TRANSIENT);
    return 1;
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
    if (IS("TIMESTAMP") && strstr(u, "WITH TIME ZONE")) {
        p = p < 0 ? 6 : p > 12 ? 12 : p;
        return *len = p ? 148 + p : 147, DD_TSTZ;
    }
    if (IS("BLOB") || IS("CLOB") || IS("DBCLOB")) {
        *len = p > 0 ? (uint32_t)p : 1048576;
        return IS("BLOB") ? DD_BLOB : IS("CLOB") ? DD_CLOB : DD_DBCLOB;
    }
    if (IS("XML")) return *len = 0, DD_XML;
    if (IS("DECFLOAT")) return *len = p == 16 ? 8 : 16, DD_DECFLOAT;
    if (IS("ROWID")) return *len = 40, DD_ROWID;
#undef IS
    return 0;
}

/* a descriptor entry's code page and length-prefix size for these types */
void lob_describe(u16 t, unsigned char *e)
{
    u16 cp = t == DD_CLOB || t == DD_DBCLOB ? 1200 : t == DD_XML || t == DD_TSTZ ? 1208 : 0, ext = 9;
    if (cp) memcpy(e + 10, &cp, 2);
    if (t == DD_BLOB || t == DD_CLOB || t == DD_DBCLOB || t == DD_XML) memcpy(e + 12, &ext, 2);
}

static unsigned char *put8be(unsigned char *q, uint64_t v)
{
    for (int k = 7; k >= 0; k--) *q++ = v >> (8 * k);
    return q;
}

/* the value of column i (not null) of the current row into the row buffer */
unsigned char *lob_put(stmt *s, int i, unsigned char *q)
{
    sqlite3_stmt *st = s->st;
    u16 t = s->types[i];
    if (t == DD_ROWID) {
        int n = sqlite3_column_bytes(st, i);
        *q++ = n >> 8; *q++ = n;
        memcpy(q, sqlite3_column_blob(st, i), n);
        return q + n;
    }
    if (t == DD_DECFLOAT) {
        int n = ddlen(s, i);
        decfloat_pack((const char *)sqlite3_column_text(st, i), n, q);
        return q + n;
    }
    if (t == DD_TSTZ) {
        int f[6] = { 0 }, p = ddlen(s, i) == 147 ? 0 : ddlen(s, i) - 148, oh = 0, om = 0;
        char frac[13] = "000000000000", sign = '+', out[64];
        const char *c = (const char *)sqlite3_column_text(st, i);
        for (int k = 0; k < 6; k++) { while (*c && (*c < '0' || *c > '9')) c++; f[k] = (int)strtol(c, (char **)&c, 10); }
        if (*c == '.') for (int k = 0; *++c >= '0' && *c <= '9'; k++) if (k < 12) frac[k] = *c;
        c += strspn(c, " ");
        if (*c == '+' || *c == '-') { sign = *c; sscanf(c + 1, "%d:%d", &oh, &om); }
        int n = snprintf(out + 2, sizeof out - 2, "%04d-%02d-%02d-%02d.%02d.%02d%s%.*s%c%02d:%02d", f[0], f[1], f[2], f[3], f[4], f[5],
                         p ? "." : "", p, frac, sign, oh, om);
        out[0] = n >> 8; out[1] = n;
        memcpy(q, out, n + 2);
        return q + n + 2;
    }
    /* CLOB, DBCLOB (UTF-16), BLOB (bytes), XML (UTF-8) */
    int wide = t == DD_CLOB || t == DD_DBCLOB;
    const unsigned char *v = wide ? sqlite3_column_text16(st, i) : t == DD_XML ? sqlite3_column_text(st, i) : sqlite3_column_blob(st, i);
    size_t n = wide ? sqlite3_column_bytes16(st, i) : sqlite3_column_bytes(st, i);
    if (n <= INLINE_MAX || s->cur) {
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
