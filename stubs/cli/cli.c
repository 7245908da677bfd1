/*
 * Stand-in for the native call-level library that the IBM.Data.DB2 provider (parts 004/009)
 * P/Invokes as db2app.dll / db2app64.dll and the IBM.Data.Prireria provider (part 006) as
 * db2app64.dll, and for kernel32's LoadLibraryEx on their start-up paths.
 * That library and a database server can't be had here; this one runs the SQL for real in SQLite
 * (Debian's libsqlite3): the Database keyword names the database file (the provider upper-cases it, so
 * its path is found whatever its case; a new file is created in lower case).
 *
 * Only the entry points the provider's jobs call are here: start-up (SQLGetInfo 2569, the trace
 * switches, SQLInitializeADONET, nmpAllocMem/nmpFreeMem), Open (SQLConnectADONET, connection
 * attributes, SQLGetDiagRecADONET; with ATTACH=TRUE and no database, to the "instance", where
 * SQLCreateDb/SQLDropDb create and delete a database file), commands (statement handles, prepare, execute, descriptors,
 * fetch, next data buffer, more results), bulk copy (first row, one row, stop) and
 * SQLEndTran/SQLDisconnect/SQLFreeHandle.
 *
 * Layouts are the ones the managed readers read: a descriptor is a DDHeader, one 24-byte entry per
 * column and an extension block (DB2DataDescriptor.FillDDInfo/ReadDDExtDataArea); a row in a data
 * buffer is the SQLCA marker 0xFF, the row marker 0x00, then per column a null indicator and the
 * value (DB2DataBuffer.GetRowData): INTEGER/BIGINT/SMALLINT/DOUBLE little-endian, strings as
 * UTF-16 big-endian (code page 1200) after a 2-byte big-endian byte count, bytes likewise;
 * columns declared DATE, TIME, TIMESTAMP(p) as their ISO characters (code page 1208), DECIMAL(p,s)
 * and NUMERIC packed. Date and time parameters are stored as SQLite's date/time text, decimals as
 * their digits (SQLite's NUMERIC affinity keeps them as doubles where they look like numbers).
 * Statement text and UTF-16 arguments are 16-bit units, not wchar_t.
 * The Prireria provider asks for its own environment (iEnableIfxEnv): it gets its interface level
 * and its descriptor layout (a 64-byte DDHeader, 16-byte entries); the rest is shared.
 * The catalog procedure CALL SYSIBM.SQLTABLES(?,?,?,?,?) is answered from sqlite_master.
 */
#include <ctype.h>
#include <dirent.h>
#include <dlfcn.h>
#include <sqlite3.h>
#include <stddef.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

typedef uint16_t u16;
enum { OK = 0, ERR = -1, NODATA = 100 };
enum { H_ENV = 1, H_DBC = 2, H_STMT = 3 };

/* ifx: the handle belongs to the Prireria provider's environment (its own interface level) */
typedef struct { int type; int ndiag; char state[6]; int native; char msg[512]; int ifx; } handle;
typedef struct { handle h; sqlite3 *db; int autocommit, isolation; char xadone; } dbc;
typedef struct {
    handle h; dbc *c; sqlite3_stmt *st; int rc, ncols, rows, pmap[8], npmap, maxrows, fetched;
    u16 *types; unsigned char *dd, *row; size_t rowcap;
    unsigned char aux[4][512], convcb[64], scratch[256], big[65536];
} stmt;

/* DDHeader and the DDExtHeader that the managed side marshals (sequential, natural alignment) */
typedef struct {
    char eye[8]; void *pExt; int32_t pad1; uint32_t numAlloc, numVals, numExt, numNonNullExt;
    int32_t sqlam; uint32_t typDefNam, maxRowSize, flags; u16 cp, sbcp, dbcp, xmlcp;
} ddheader;
typedef struct { void *pDataArea; uint32_t keyType; int32_t offsets[1]; } ddext;
/* the Prireria provider's DDHeader: a 64-bit row size after the extension pointer and a count of
   array values; its entries are 16 bytes, not 24 */
typedef struct {
    char eye[8]; void *pExt; uint64_t maxRowSize; uint32_t numAlloc, numVals, numExt, numNonNullExt, numSqlArray;
    int32_t sqlam; uint32_t typDefNam, flags; u16 cp, sbcp, dbcp, xmlcp;
} ifxheader;

/* DB2SQLConnectADONETParams, DB2SQLInitializeADONETParams (first fields and the version ones),
   DB2ExecDirectParameters and DB2ParamInfo as declared in 009 */
typedef struct {
    int32_t iSize; u16 *pszConnStrIn; int32_t iDB2Trace, iConnectTimeout, iServerCP, iIsolationLevel,
    iInXA; const char *pszDBMS, *pCLISchema, *pSysSchema, *pDbName, *pTableType, *pSchemaList;
    int32_t iConvertToLong, iGraphic, iMapDate, iMapTime, iMapTimeStamp; uint8_t bPwdEncrypt;
    void *pARM; int32_t iARMLen, iTrusted, iExplain; u16 *pszTZ; uint8_t *pszPRDID;
    uint64_t iServerSupportBitMask1; void *pLibraryList;
} connparams;
typedef struct { int32_t sizes[25], iEnableIfxEnv, iMajor, iMinor, iFixPack, iBuildDate; } initparams;
typedef struct {
    int32_t iSize; void *hStmt; u16 *pszText; int32_t iNumParams; unsigned char *pParamInfo;
    int32_t bfBehavior, cursorType, bfCmdProperties, timeout, iMaxRows, iRowsAffected, bfFlags;
} execdirect;
typedef struct {
    int32_t size; uint8_t dir, cType; int16_t ddType; int32_t iSize; uint8_t prec, scale, own, pad;
    int32_t bufSize; int32_t *pLen, *pInd; void *pData; int32_t iCol, iCard; int32_t *pCard;
} paraminfo;

/* DD type codes (nullable forms) and C type codes the provider uses */
enum { DD_INT2 = 9, DD_INT4 = 5, DD_INT8 = 47, DD_DOUBLE = 25, DD_VARBYTES = 65, DD_VARCHAR = 87,
       DD_DECIMAL = 33, DD_DATE = 57, DD_TIME = 59, DD_TIMESTAMP = 61 };
enum { C_CHAR = 1, C_BINARY = 2, C_WCHAR = 3, C_SHORT = 5, C_USHORT = 6, C_LONG = 7, C_ULONG = 8,
       C_BIGINT = 9, C_UBIGINT = 10, C_TINYINT = 11, C_UTINYINT = 12, C_BIT = 13, C_FLOAT = 14,
       C_DOUBLE = 15, C_DATE = 17, C_TIME = 18, C_TIMESTAMP = 19, C_DECIMAL_OLEDB = 26 };

static void diag(handle *h, const char *state, int native, const char *msg)
{
    h->ndiag = 1; snprintf(h->state, sizeof h->state, "%s", state); h->native = native;
    snprintf(h->msg, sizeof h->msg, "SQL%04d  SQLSTATE=%s  %s", native < 0 ? -native : native, state, msg);
}

/* SQLite result code -> SQLSTATE and SQLCODE of the error the provider reports */
static int sqlerr(handle *h, sqlite3 *db, int rc)
{
    const char *m = db ? sqlite3_errmsg(db) : sqlite3_errstr(rc);
    int prim = rc & 0xff;
    if (prim == SQLITE_CONSTRAINT) diag(h, "23505", -803, m);
    else if (prim == SQLITE_CANTOPEN) diag(h, "08001", -1031, m);
    else if (prim == SQLITE_MISMATCH) diag(h, "42821", -408, m);
    else if (strstr(m, "no such table")) diag(h, "42704", -204, m);
    else if (strstr(m, "no such column")) diag(h, "42703", -206, m);
    else if (strstr(m, "syntax error")) diag(h, "42601", -104, m);
    else if (strstr(m, "already exists")) diag(h, "42710", -601, m);
    else diag(h, "HY000", -1, m);
    return ERR;
}

/* ---- start-up ---- */

void *LoadLibraryEx(const char *path, void *file, uint32_t flags)
{
    (void)file; (void)flags;
    return dlopen(path, RTLD_NOW | RTLD_GLOBAL);
}

int nmpTraceOn(void) { return 0; }
int vsaiTraceOn(void) { return 0; }
int entityTraceOn(void) { return 0; }

/* info type 2569: the functions this driver has (the provider's DB2_PROV_FUNC bits): it connects
   straight to a database (DIRECTCONNECT, 8); it has no local catalog to enumerate, discover or
   create databases in. */
short SQLGetInfo(void *hdbc, short type, int32_t *value, short max, short *len)
{
    (void)hdbc; (void)max;
    if (type != 2569) return ERR;
    *value = 8; *len = 4;
    return OK;
}

short SQLInitializeADONET(void **henv, void **pool, const u16 *info, int infoLen, initparams *p)
{
    (void)info; (void)infoLen;
    handle *e = calloc(1, sizeof *e);
    e->type = H_ENV; e->ifx = p->iEnableIfxEnv != 0; *henv = e;
    *pool = calloc(1, 16);      /* the memory pool: nmpAllocMem takes its blocks from the C heap */
    /* the interface level the provider is written for: the Prireria provider asks for its
       environment (iEnableIfxEnv) and is written for a later one than the DB2 provider */
    if (p->iEnableIfxEnv) { p->iMajor = 9; p->iMinor = 5; p->iFixPack = 3; p->iBuildDate = 20081118; }
    else { p->iMajor = 9; p->iMinor = 1; p->iFixPack = 4; p->iBuildDate = 20071029; }
    return OK;
}

int nmpAllocMem(void *pool, int32_t size, void **buf)
{
    (void)pool;
    *buf = calloc(1, size > 0 ? (size_t)size : 1);
    return *buf ? 0 : -1;
}
void nmpFreeMem(void *buf) { free(buf); }
short SQLFreeMemPoolADONET(void *pool) { free(pool); return OK; }

/* ---- connect ---- */

static char *utf8(const u16 *s, int n)   /* n: units, or -1 for NUL-terminated */
{
    if (!s) return NULL;
    if (n < 0) for (n = 0; s[n]; n++);
    char *o = malloc(n * 3 + 1), *p = o;
    for (int i = 0; i < n; i++) {
        uint32_t c = s[i];
        if (c >= 0xD800 && c < 0xDC00 && i + 1 < n) c = 0x10000 + ((c - 0xD800) << 10) + (s[++i] - 0xDC00);
        if (c < 0x80) *p++ = c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 63); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 63); *p++ = 0x80 | (c >> 6 & 63); *p++ = 0x80 | (c & 63); }
    }
    *p = 0;
    return o;
}

/* value of a keyword (case-insensitive) in "k=v;k=v" */
static char *keyword(const char *cs, const char *const *names)
{
    for (const char *p = cs; p && *p;) {
        while (*p == ' ' || *p == ';') p++;
        const char *eq = strchr(p, '='), *end = strchr(p, ';');
        if (!eq || (end && end < eq)) break;
        size_t kl = eq - p;
        while (kl && p[kl - 1] == ' ') kl--;
        if (!end) end = p + strlen(p);
        for (const char *const *n = names; *n; n++)
            if (strlen(*n) == kl && !strncasecmp(p, *n, kl)) {
                const char *v = eq + 1;
                while (v < end && *v == ' ') v++;
                size_t vl = end - v;
                while (vl && v[vl - 1] == ' ') vl--;
                char *r = malloc(vl + 1); memcpy(r, v, vl); r[vl] = 0;
                return r;
            }
        p = end;
    }
    return NULL;
}

/* The provider upper-cases database names: each component of the path is found whatever its case;
   one that does not exist (the file of a new database) is taken in lower case. */
static char *resolve(const char *name)
{
    size_t o = 0;
    char *out = calloc(1, strlen(name) + 2);
    const char *p = name;
    if (*p == '/') out[o++] = *p++;
    while (*p) {
        const char *e = strchr(p, '/');
        size_t len = e ? (size_t)(e - p) : strlen(p);
        char comp[256] = "", found[256] = "";
        snprintf(comp, sizeof comp, "%.*s", (int)len, p);
        DIR *d = opendir(o ? out : ".");
        for (struct dirent *de; d && (de = readdir(d));)
            if (!strcasecmp(de->d_name, comp) && (!*found || !strcmp(de->d_name, comp))) snprintf(found, sizeof found, "%s", de->d_name);
        if (d) closedir(d);
        if (!*found) for (size_t i = 0; i <= len && i < sizeof found; i++) found[i] = tolower((unsigned char)comp[i]);
        o += sprintf(out + o, "%s%s", found, e ? "/" : "");
        if (!e) break;
        p = e + 1;
    }
    return out;
}

short SQLConnectADONET(void *henv, void **phdbc, void *seti, char **xadone, connparams *p)
{
    (void)henv; (void)seti;
    static const char *const dbnames[] = { "Database", "DB", "DBALIAS", NULL }, *const attach[] = { "ATTACH", NULL };
    dbc *c = calloc(1, sizeof *c);
    c->h.type = H_DBC; c->h.ifx = ((handle *)henv)->ifx; c->autocommit = 1; c->isolation = 2;
    *phdbc = c; *xadone = &c->xadone;
    p->iDB2Trace = 0;                          /* the driver's trace is off */
    char *cs = utf8(p->pszConnStrIn, -1), *file = keyword(cs, dbnames), *att = keyword(cs, attach);
    free(cs);
    int attached = att && !strcasecmp(att, "TRUE");
    free(att);
    if ((!file || !*file) && !attached) { free(file); diag(&c->h, "08001", -1013, "no database named in the connection string"); return ERR; }
    if (file && *file) {                       /* else attached to the instance: no database */
        char *path = resolve(file);
        int rc = sqlite3_open_v2(path, &c->db, SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE, NULL);
        free(path);
        if (rc != SQLITE_OK) { free(file); diag(&c->h, "08001", -1031, sqlite3_errmsg(c->db)); sqlite3_close(c->db); c->db = NULL; return ERR; }
        sqlite3_busy_timeout(c->db, 5000);
    }
    free(file);
    p->iServerCP = 1208;
    p->iIsolationLevel = c->isolation;
    p->pszDBMS = "SQLITE";
    p->pDbName = NULL;
    if (p->iConnectTimeout == -99999) p->iConnectTimeout = 0;
    if (p->pszPRDID) strcpy((char *)p->pszPRDID, "SQL11050");
    return OK;
}

/* a database created or dropped through a connection attached to the instance: its file, named as
   the Database keyword names it */
short SQLCreateDb(dbc *c, const char *name, int32_t n, const char *codeset, int32_t nc, const char *mode, int32_t nm)
{
    (void)codeset; (void)nc; (void)mode; (void)nm;
    char buf[4096];
    snprintf(buf, sizeof buf, "%.*s", (int)n, name);
    char *path = resolve(buf);
    sqlite3 *db = NULL;
    int exists = access(path, F_OK) == 0, rc = exists ? SQLITE_OK : sqlite3_open_v2(path, &db, SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE, NULL);
    c->h.ndiag = 0;
    if (exists) diag(&c->h, "HY000", -1005, "the database already exists");
    else if (rc != SQLITE_OK) sqlerr(&c->h, db, rc);
    sqlite3_close(db);
    free(path);
    return c->h.ndiag ? ERR : OK;
}

short SQLDropDb(dbc *c, const char *name, int32_t n)
{
    char buf[4096];
    snprintf(buf, sizeof buf, "%.*s", (int)n, name);
    char *path = resolve(buf);
    int rc = unlink(path);
    free(path);
    c->h.ndiag = 0;
    if (rc != 0) { diag(&c->h, "08001", -1013, "the database does not exist"); return ERR; }
    return OK;
}

/* client information (user, workstation, accounting, application, program): accepted, the
   stand-in has no server to report it to */
short nmpSetSetiInfo(dbc *c, void *seti) { (void)seti; c->h.ndiag = 0; return OK; }

/* the driver configuration file (db2dsdriver.cfg) the provider reads keywords from: the stand-in
   has none, so every keyword stays absent (its pointer null) */
short SQLGetConnAttribsADONET(void *henv, const char *db, const char *host, const char *port, void *params)
{
    (void)henv; (void)db; (void)host; (void)port; (void)params;
    return OK;
}
short SQLFreeConnAttribsADONET(void *params) { (void)params; return OK; }

/* string-valued information, UTF-16, length in bytes */
short SQLGetInfoW(dbc *c, short type, u16 *buf, short max, short *len)
{
    char v[512];
    int n = sqlite3_libversion_number();
    c->h.ndiag = 0;
    switch (type) {
    case 2: case 16: snprintf(v, sizeof v, "%s", c->db ? sqlite3_db_filename(c->db, "main") : ""); break;   /* data source, database */
    case 6: snprintf(v, sizeof v, "libdb2app.so"); break;                                               /* driver */
    case 7: snprintf(v, sizeof v, "09.01.0004"); break;                                                 /* driver version */
    case 10: case 77: snprintf(v, sizeof v, "03.51"); break;                                            /* ODBC versions */
    case 13: snprintf(v, sizeof v, "LOCAL"); break;                                                     /* server */
    case 17: snprintf(v, sizeof v, "SQLITE"); break;                                                    /* DBMS name */
    case 18: snprintf(v, sizeof v, "%02d.%02d.%04d", n / 1000000, n / 1000 % 1000, n % 1000); break;    /* DBMS version */
    default: diag(&c->h, "HY096", -99999, "information type not known to the stand-in"); return ERR;
    }
    int k = 0;
    for (; v[k] && (k + 1) * 2 < max; k++) buf[k] = (unsigned char)v[k];
    buf[k] = 0;
    if (len) *len = k * 2;
    return OK;
}

short SQLSetConnectAttrW(dbc *c, int32_t attr, intptr_t value, int32_t len)
{
    (void)len;
    c->h.ndiag = 0;
    if (attr == 102) {              /* SQL_ATTR_AUTOCOMMIT: switching it on commits */
        if (value && !c->autocommit && c->db && !sqlite3_get_autocommit(c->db))
            if (sqlite3_exec(c->db, "COMMIT", 0, 0, 0) != SQLITE_OK) return sqlerr(&c->h, c->db, sqlite3_errcode(c->db));
        c->autocommit = value != 0;
    } else if (attr == 108) c->isolation = (int)value;    /* SQL_ATTR_TXN_ISOLATION */
    return OK;
}

short SQLGetConnectAttrW(dbc *c, int32_t attr, int32_t *value, int32_t max, int32_t *len)
{
    (void)max;
    c->h.ndiag = 0;
    *value = attr == 102 ? c->autocommit : attr == 108 ? c->isolation : 0;
    if (len) *len = 4;
    return OK;
}

short SQLGetDiagRecADONET(short type, handle *h, short rec, u16 *state, int32_t *native, u16 *msg,
                          short max, short *len, int32_t *row)
{
    (void)type;
    if (!h || rec != 1 || rec > h->ndiag) return NODATA;
    for (int i = 0; i < 6; i++) state[i] = (unsigned char)h->state[i];
    int n = 0;
    for (const char *s = h->msg; *s && n < max - 1; s++) msg[n++] = (unsigned char)*s;
    msg[n] = 0;
    *native = h->native; *len = n; *row = 0;
    return OK;
}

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

static void describe(stmt *s);

static void closecursor(stmt *s)
{
    if (s->st) sqlite3_reset(s->st);
    s->rc = SQLITE_DONE;
}

static int prepare(stmt *s, const u16 *text)
{
    s->h.ndiag = 0;
    if (s->st) { sqlite3_finalize(s->st); s->st = NULL; }
    free(s->dd); s->dd = NULL; free(s->types); s->types = NULL; s->ncols = 0; s->npmap = 0;
    if (!s->c->db) { diag(&s->h, "08003", -900, "the connection is closed"); return ERR; }
    const u16 *p = text;
    while (*p == ' ' || *p == '\t' || *p == '\n' || *p == '\r') p++;
    char head[32]; int n = 0;
    for (; n < 31 && p[n]; n++) head[n] = p[n] < 128 ? p[n] : '?';
    head[n] = 0;
    int rc;
    if (!strncasecmp(head, "CALL SYSIBM.SQLTABLES", 21)) {
        /* catalog procedure (catalog, schema, table, table types, options) over sqlite_master */
        rc = sqlite3_prepare_v2(s->c->db,
            "SELECT NULL AS TABLE_CAT, NULL AS TABLE_SCHEM, name AS TABLE_NAME, upper(type) AS TABLE_TYPE,"
            " NULL AS REMARKS FROM sqlite_master WHERE type IN ('table','view') AND name NOT LIKE 'sqlite!_%' ESCAPE '!'"
            " AND name LIKE ifnull(?1,'%') AND (?2 IS NULL OR instr(upper(?2), '''' || upper(type) || '''') > 0)"
            " ORDER BY 4, 3", -1, &s->st, NULL);
        int map[5] = { 0, 0, 1, 2, 0 };
        memcpy(s->pmap, map, sizeof map); s->npmap = 5;
    } else rc = sqlite3_prepare16_v2(s->c->db, text, -1, &s->st, NULL);
    if (rc != SQLITE_OK) return sqlerr(&s->h, s->c->db, rc);
    s->rc = SQLITE_DONE;
    describe(s);                /* a prepared statement already describes its result */
    return OK;
}

short SQLPrepareADONET(stmt *s, const u16 *text, int behavior, int timeout)
{
    (void)behavior; (void)timeout;
    return prepare(s, text);
}

static int bindparams(stmt *s, int n, unsigned char *info)
{
    for (int i = 0; i < n; i++) {
        paraminfo *p = (paraminfo *)(info + (size_t)i * ((paraminfo *)info)->size);
        int at = s->npmap ? (i < s->npmap ? s->pmap[i] : 0) : i + 1;
        if (!at || at > sqlite3_bind_parameter_count(s->st)) continue;
        if (p->dir == 4 || p->dir == 5) continue;                      /* output, return value */
        int len = p->pLen ? *p->pLen : 0, rc;
        void *d = p->pData;
        if (!d || (p->pInd && *p->pInd < 0)) { rc = sqlite3_bind_null(s->st, at); goto done; }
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
        case C_DATE: case C_TIME: case C_TIMESTAMP: {
            int16_t *t = d; char buf[64];
            if (p->cType == C_DATE) snprintf(buf, sizeof buf, "%04d-%02d-%02d", t[0], t[1], t[2]);
            else if (p->cType == C_TIME) snprintf(buf, sizeof buf, "%02d:%02d:%02d", t[0], t[1], t[2]);
            else snprintf(buf, sizeof buf, "%04d-%02d-%02d %02d:%02d:%02d.%06u", t[0], t[1], t[2], t[3], t[4], t[5],
                          *(uint32_t *)(t + 6) / 1000);
            rc = sqlite3_bind_text(s->st, at, buf, -1, SQLITE_TRANSIENT);
            break;
        }
        case C_DECIMAL_OLEDB: {        /* System.Decimal: flags, hi, lo, mid; kept as its digits */
            uint32_t *w = d;
            unsigned __int128 v = ((unsigned __int128)w[1] << 64) | ((uint64_t)w[3] << 32) | w[2];
            char buf[48], *e = buf + sizeof buf - 1;
            int sc = (w[0] >> 16) & 0xff;
            *e = 0;
            for (int k = 0; v || k <= sc; k++, v /= 10) { if (k == sc && sc) *--e = '.'; *--e = '0' + (int)(v % 10); }
            if (w[0] >> 31) *--e = '-';
            rc = sqlite3_bind_text(s->st, at, e, -1, SQLITE_TRANSIENT);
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

/* DD type of a result column: its declared type, else the type of its first value; *len is the
   descriptor length: DECIMAL(p,s) (default 5,0) puts p in byte 2 and s in byte 3, a
   TIMESTAMP(p) (default 6) is 20 + p characters (19 without a fraction) */
static u16 coltype(sqlite3_stmt *st, int i, int hasrow, uint32_t *len)
{
    const char *d = sqlite3_column_decltype(st, i);
    *len = 32672;
    if (d) {
        char u[64]; int n = 0, p = -1, sc = 0;
        for (; d[n] && n < 63; n++) u[n] = d[n] >= 'a' && d[n] <= 'z' ? d[n] - 32 : d[n];
        u[n] = 0;
        const char *w = strchr(u, '(');
        if (w) sscanf(w, "(%d ,%d", &p, &sc);
        n = strspn(u, "ABCDEFGHIJKLMNOPQRSTUVWXYZ");
#define IS(name) (n == (int)strlen(name) && !strncmp(u, name, n))
        if (IS("DATE")) return *len = 10, DD_DATE;
        if (IS("TIME")) return *len = 8, DD_TIME;
        if (IS("TIMESTAMP")) return *len = p < 0 ? 26 : p ? 20 + (p > 12 ? 12 : p) : 19, DD_TIMESTAMP;
        if (IS("DECIMAL") || IS("DEC") || IS("NUMERIC") || IS("NUM")) {
            p = p < 1 ? 5 : p > 31 ? 31 : p;
            return *len = (uint32_t)p << 16 | (uint32_t)(sc < 0 ? 0 : sc > p ? p : sc) << 24, DD_DECIMAL;
        }
#undef IS
        if (strstr(u, "BIGINT")) return DD_INT8;
        if (strstr(u, "SMALLINT")) return DD_INT2;
        if (strstr(u, "INT")) return DD_INT4;
        if (strstr(u, "CHAR") || strstr(u, "CLOB") || strstr(u, "TEXT")) return DD_VARCHAR;
        if (strstr(u, "BLOB") || strstr(u, "BINARY")) return DD_VARBYTES;
        if (strstr(u, "REAL") || strstr(u, "FLOA") || strstr(u, "DOUB") || strstr(u, "DEC") || strstr(u, "NUM")) return DD_DOUBLE;
    }
    switch (hasrow ? sqlite3_column_type(st, i) : SQLITE_NULL) {
    case SQLITE_INTEGER: return DD_INT8;
    case SQLITE_FLOAT: return DD_DOUBLE;
    case SQLITE_BLOB: return DD_VARBYTES;
    default: return DD_VARCHAR;
    }
}

static unsigned char *putstr(unsigned char *q, const char *v)   /* 2-byte count, UTF-8, even */
{
    u16 n = v ? strlen(v) : 0;
    memcpy(q, &n, 2); memcpy(q + 2, v, n);
    return q + 2 + ((n + 1) & ~1);
}

/* descriptor of the result: DDHeader, entries, extension (name, base column and table, key) */
static void describe(stmt *s)
{
    int n = s->ncols = sqlite3_column_count(s->st);
    if (!n) return;
    s->types = calloc(n, sizeof *s->types);
    int ifx = s->c->h.ifx;
    size_t hsz = ifx ? sizeof(ifxheader) : sizeof(ddheader), esz = ifx ? 16 : 24;
    size_t fixed = hsz + esz * (size_t)n, exthdr = (offsetof(ddext, offsets) + 4 * (size_t)n + 7) & ~7, area = 0;
    for (int i = 0; i < n; i++) {
        const char *names[3] = { sqlite3_column_name(s->st, i), sqlite3_column_origin_name(s->st, i), sqlite3_column_table_name(s->st, i) };
        area += 4;
        for (int k = 0; k < 3; k++) area += 2 + ((names[k] ? strlen(names[k]) : 0) + 1) / 2 * 2;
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
        if (t == DD_INT2 || t == DD_INT4 || t == DD_INT8 || t == DD_DOUBLE) len = t == DD_INT2 ? 2 : t == DD_INT4 ? 4 : 8;
        u16 cp = t == DD_VARCHAR ? 1200 : t == DD_DATE || t == DD_TIME || t == DD_TIMESTAMP ? 1208 : 0;
        memcpy(e + 4, &len, 4); memcpy(e + 8, &t, 2); memcpy(e + 10, &cp, 2);
        rowsize += 3 + (t == DD_DECIMAL ? (len >> 16 & 0xff) / 2 + 1 : len);
        const char *col = sqlite3_column_origin_name(s->st, i), *tab = sqlite3_column_table_name(s->st, i);
        uint32_t mask = 0x1;                                               /* NAME */
        int pk = 0;
        if (col && tab) {
            mask |= 0x80 | 0x200 | 0x8000;                                 /* BASECOLUMNNAME, BASETABLE, UPDATABLE */
            if (sqlite3_table_column_metadata(s->c->db, sqlite3_column_database_name(s->st, i), tab, col, 0, 0, 0, &pk, 0) == SQLITE_OK && pk) {
                mask |= 0x2000;                                            /* KEYMEMBER */
                x->keyType = 1;
            }
        }
        x->offsets[i] = (int32_t)(q - a);
        memcpy(q, &mask, 4); q += 4;
        q = putstr(q, sqlite3_column_name(s->st, i));
        if (col && tab) { q = putstr(q, col); q = putstr(q, tab); }
        while ((q - a) & 3) q++;
    }
#define FILLHEADER(h) do { memcpy(h->eye, "SQLDD   ", 8); h->pExt = x; h->numAlloc = h->numVals = n; h->maxRowSize = rowsize; \
        h->cp = 1200; h->sbcp = 1208; h->dbcp = 1200; h->xmlcp = 1208; } while (0)
    if (ifx) { ifxheader *h = (ifxheader *)s->dd; FILLHEADER(h); }
    else { ddheader *h = (ddheader *)s->dd; FILLHEADER(h); }
}

static int step(stmt *s)
{
    s->rc = sqlite3_step(s->st);
    if (s->rc != SQLITE_ROW && s->rc != SQLITE_DONE) return sqlerr(&s->h, s->c->db, s->rc);
    return OK;
}

static int execute(stmt *s)
{
    dbc *c = s->c;
    if (!c->autocommit && sqlite3_get_autocommit(c->db) && !sqlite3_stmt_readonly(s->st))
        if (sqlite3_exec(c->db, "BEGIN", 0, 0, 0) != SQLITE_OK) return sqlerr(&s->h, c->db, sqlite3_errcode(c->db));
    int before = sqlite3_total_changes(c->db);
    if (step(s) != OK) { sqlite3_reset(s->st); return ERR; }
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
    if (p->pszText) { if (prepare(s, p->pszText) != OK) return ERR; }
    else if (!s->st) { diag(&s->h, "HY010", -99999, "no statement prepared"); return ERR; }
    sqlite3_reset(s->st);
    sqlite3_clear_bindings(s->st);
    if (p->iNumParams > 0 && bindparams(s, p->iNumParams, p->pParamInfo) != OK) return ERR;
    int rc = execute(s);
    s->maxrows = p->iMaxRows; s->fetched = 0;      /* the cursor stops after iMaxRows rows (0: all) */
    p->iRowsAffected = s->rows;
    p->cursorType = 0; p->bfFlags = 0;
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
    *param = NULL; *cursor = NULL;
    return OK;
}

short SQLUnlatchStmtADONET(void *info) { (void)info; return OK; }

/* descriptor length of column i */
static uint32_t ddlen(stmt *s, int i)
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
    if (sqlite3_column_type(st, i) == SQLITE_FLOAT || strpbrk(v, "eE")) snprintf(buf, sizeof buf, "%.*f", sc, sqlite3_column_double(st, i));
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
static int encoderow(stmt *s, int32_t *size, unsigned char **buf)
{
    s->fetched++;
    size_t need = 2;
    for (int i = 0; i < s->ncols; i++) need += 3 + 40 + (size_t)sqlite3_column_bytes16(s->st, i) + sqlite3_column_bytes(s->st, i);
    if (need > s->rowcap) { free(s->row); s->row = malloc(s->rowcap = need); }
    unsigned char *q = s->row;
    *q++ = 0xFF; *q++ = 0x00;                  /* no SQLCA, a row */
    for (int i = 0; i < s->ncols; i++) {
        if (sqlite3_column_type(s->st, i) == SQLITE_NULL) { *q++ = 0xFF; continue; }
        *q++ = 0;
        switch (s->types[i]) {
        case DD_INT2: { int16_t v = sqlite3_column_int(s->st, i); memcpy(q, &v, 2); q += 2; break; }
        case DD_INT4: { int32_t v = sqlite3_column_int(s->st, i); memcpy(q, &v, 4); q += 4; break; }
        case DD_INT8: { int64_t v = sqlite3_column_int64(s->st, i); memcpy(q, &v, 8); q += 8; break; }
        case DD_DOUBLE: { double v = sqlite3_column_double(s->st, i); memcpy(q, &v, 8); q += 8; break; }
        case DD_DECIMAL: q = putpacked(q, s->st, i, ddlen(s, i)); break;
        case DD_DATE: case DD_TIME: case DD_TIMESTAMP:
            q = puttime(q, (const char *)sqlite3_column_text(s->st, i), s->types[i], ddlen(s, i));
            break;
        case DD_VARBYTES: {
            const unsigned char *v = sqlite3_column_blob(s->st, i);
            int n = sqlite3_column_bytes(s->st, i);
            *q++ = n >> 8; *q++ = n; memcpy(q, v, n); q += n;
            break;
        }
        default: {                             /* UTF-16 big-endian, byte count first */
            const u16 *v = sqlite3_column_text16(s->st, i);
            int n = sqlite3_column_bytes16(s->st, i);
            *q++ = n >> 8; *q++ = n;
            for (int k = 0; k < n / 2; k++) { *q++ = v[k] >> 8; *q++ = v[k]; }
        }
        }
    }
    *size = (int32_t)(q - s->row); *buf = s->row;
    return step(s);
}

short SQLFetchADONET(stmt *s, void **getdata, void **locators, void **colmask, void **datainfo, void **convcb,
                     void **scratch, void **big, int32_t *size, unsigned char **buf, int blockRows)
{
    (void)blockRows;
    s->h.ndiag = 0;
    *getdata = s->aux[0]; *locators = s->aux[1]; *colmask = s->aux[2]; *datainfo = s->aux[3];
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

short SQLClearDataInfoListADONET(stmt *s) { (void)s; return OK; }

short SQLMoreResultsADONET(stmt *s, int behavior, int maxRows, int32_t *rows, int32_t *cursorType, int32_t *flags)
{
    (void)behavior; (void)maxRows;
    closecursor(s);
    *rows = -1; *cursorType = 0; *flags = 0;
    return NODATA;
}

short SQLMoreResults(stmt *s) { closecursor(s); return NODATA; }

short SQLFreeStmt(stmt *s, short option)
{
    if (option == 0) closecursor(s);               /* SQL_CLOSE */
    else if (option == 1) {                        /* SQL_DROP */
        sqlite3_finalize(s->st); free(s->dd); free(s->types); free(s->row); free(s);
    } else if (option == 3 && s->st) sqlite3_clear_bindings(s->st);
    return OK;
}

/* ---- transactions and disconnect ---- */

short SQLEndTran(short type, dbc *c, short completion)
{
    if (type != H_DBC) return OK;
    c->h.ndiag = 0;
    if (!c->db || sqlite3_get_autocommit(c->db)) return OK;
    for (sqlite3_stmt *st = sqlite3_next_stmt(c->db, NULL); st; st = sqlite3_next_stmt(c->db, st)) sqlite3_reset(st);
    if (sqlite3_exec(c->db, completion ? "ROLLBACK" : "COMMIT", 0, 0, 0) != SQLITE_OK)
        return sqlerr(&c->h, c->db, sqlite3_errcode(c->db));
    return OK;
}

short SQLDisconnect(dbc *c)
{
    c->h.ndiag = 0;
    if (c->db) { sqlite3_close_v2(c->db); c->db = NULL; }
    return OK;
}

short SQLFreeHandle(short type, void *h)
{
    if (type == H_STMT) return SQLFreeStmt(h, 1);
    if (type == H_DBC && ((dbc *)h)->db) sqlite3_close_v2(((dbc *)h)->db);
    free(h);
    return OK;
}
