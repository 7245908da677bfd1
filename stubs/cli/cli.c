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
 * SQLCreateDb/SQLDropDb create and delete a database file; with no connection string, the connection
 * of a routine's context (DB2Context), to the database $DB2APP_CONTEXT_DATABASE names),
 * commands (statement handles, prepare, execute, descriptors,
 * fetch, next data buffer, more results), bulk copy (first row, one row, stop) and
 * SQLEndTran/SQLDisconnect/SQLFreeHandle.
 *
 * Layouts are the ones the managed readers read: a descriptor is a DDHeader, one 24-byte entry per
 * column and an extension block (DB2DataDescriptor.FillDDInfo/ReadDDExtDataArea); a row in a data
 * buffer is the SQLCA marker 0xFF, the row marker 0x00, then per column a null indicator (a nullable
 * column's) and the value (DB2DataBuffer.GetRowData): INTEGER/BIGINT/SMALLINT/REAL/DOUBLE
 * little-endian, strings as UTF-16 big-endian (code page 1200) after a 2-byte big-endian byte count,
 * bytes likewise;
 * columns declared DATE, TIME, TIMESTAMP(p) as their ISO characters (code page 1208), DECIMAL(p,s)
 * and NUMERIC packed. Date and time parameters are stored as SQLite's date/time text, decimals as
 * numbers (stmt.c binddecimal), as their digits where the marker meets a character column.
 * Statement text and UTF-16 arguments are 16-bit units, not wchar_t.
 * The Prireria provider asks for its own environment (iEnableIfxEnv): it gets its interface level
 * and its descriptor layout (a 64-byte DDHeader, 16-byte entries); the rest is shared.
 * The catalog procedures that GetSchema calls (CALL SYSIBM.SQLTABLES ...) are answered in catalog.c.
 * With a host named (Server=...), the stand-in is that server: a connection to a database it does not
 * hold is refused (SQL1013N), as the EF provider expects before it creates one; discover.c serves
 * discovery and enumeration of the databases, translate.c turns the family's SQL into SQLite's.
 * The stand-in is split by area into the .c files of this folder (cli.h declares what they share),
 * built together into one library.
 */
#include "cli.h"

void diag(handle *h, const char *state, int native, const char *msg)
{
    h->ndiag = 1; snprintf(h->state, sizeof h->state, "%s", state); h->native = native;
    snprintf(h->msg, sizeof h->msg, "SQL%04d  SQLSTATE=%s  %s", native < 0 ? -native : native, state, msg);
}

/* SQLite result code -> SQLSTATE and SQLCODE of the error the provider reports */
int sqlerr(handle *h, sqlite3 *db, int rc)
{
    const char *m = db ? sqlite3_errmsg(db) : sqlite3_errstr(rc);
    int prim = rc & 0xff, ext = db ? sqlite3_extended_errcode(db) : rc;
    if (prim == SQLITE_CONSTRAINT && ext == SQLITE_CONSTRAINT_NOTNULL) diag(h, "23502", -407, m);
    else if (prim == SQLITE_CONSTRAINT && ext == SQLITE_CONSTRAINT_FOREIGNKEY) diag(h, "23503", -530, m);
    else if (prim == SQLITE_CONSTRAINT && ext == SQLITE_CONSTRAINT_CHECK) diag(h, "23513", -545, m);
    else if (prim == SQLITE_CONSTRAINT) diag(h, "23505", -803, m);
    else if (prim == SQLITE_CANTOPEN) diag(h, "08001", -1031, m);
    else if (prim == SQLITE_MISMATCH) diag(h, "42821", -408, m);
    else if (prim == SQLITE_INTERRUPT) diag(h, "57014", -952, "processing was cancelled due to an interrupt (SQLCancel or the statement's timeout)");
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

/* info type 2569: the functions this driver has (the provider's DB2_PROV_FUNC bits): enumeration,
   discovery, database creation and direct connect (15, a full client; discover.c serves the first two). */
short SQLGetInfo(void *hdbc, short type, int32_t *value, short max, short *len)
{
    (void)hdbc; (void)max;
    if (type != 2569) return ERR;
    *value = 15; *len = 4;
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

char *utf8(const u16 *s, int n)   /* n: units, or -1 for NUL-terminated */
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
char *keyword(const char *cs, const char *const *names)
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
char *resolve(const char *name)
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
    /* the database: its name, alias or (the Prireria provider with a full client) data source name */
    static const char *const dbnames[] = { "Database", "DB", "DBALIAS", "DSN", NULL }, *const attach[] = { "ATTACH", NULL },
        *const hosts[] = { "HOSTNAME", NULL };
    dbc *c = calloc(1, sizeof *c);
    c->h.type = H_DBC; c->h.ifx = ((handle *)henv)->ifx; c->autocommit = 1; c->isolation = 2;
    *phdbc = c; *xadone = &c->xadone;
    p->iDB2Trace = 0;                          /* the driver's trace is off */
    static const char *const timeouts[] = { "ConnectTimeout", "Connect Timeout", "Connection Timeout", "Timeout", NULL };
    char *cs = utf8(p->pszConnStrIn, -1), *file = keyword(cs, dbnames), *att = keyword(cs, attach), *ct = keyword(cs, timeouts);
    char *host = keyword(cs, hosts);
    free(cs);
    if (ct) p->iConnectTimeout = atoi(ct);     /* the connect timeout in force, as the string sets it */
    free(ct);
    if (!p->pszConnStrIn && getenv("DB2APP_CONTEXT_DATABASE")) file = strdup(getenv("DB2APP_CONTEXT_DATABASE"));   /* a routine's context */
    int attached = att && !strcasecmp(att, "TRUE"), hosted = host != NULL;
    free(att); free(host);
    if ((!file || !*file) && !attached) { free(file); diag(&c->h, "08001", -1013, "no database named in the connection string"); return ERR; }
    if (file && *file) {                       /* else attached to the instance: no database */
        char *path = resolve(file);
        /* a server (a host named) refuses a database it does not hold; without one the file is made */
        int rc = hosted && access(path, F_OK) ? SQLITE_CANTOPEN : sqlite3_open_v2(path, &c->db, SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE, NULL);
        free(path);
        if (rc == SQLITE_CANTOPEN && !c->db) { free(file); diag(&c->h, "08001", -1013, "the database does not exist"); return ERR; }
        if (rc != SQLITE_OK) { free(file); diag(&c->h, "08001", -1031, sqlite3_errmsg(c->db)); sqlite3_close(c->db); c->db = NULL; return ERR; }
        sqlite3_busy_timeout(c->db, 5000);
        translate_user(c->db, p->pszConnStrIn);
        translate_open(c->db);
    }
    free(file);
    p->iServerCP = 1208;
    p->iServerSupportBitMask1 |= 1 << 1;       /* XML columns (lob.c) */
    p->iServerSupportBitMask1 |= 1 << 3;       /* chaining (chain.c) */
    /* 009 DB2ServerFeatures: BOOLEAN, BINARY/VARBINARY and BIGINT columns, DECFLOAT (lob.c), ROW_NUMBER,
       INTERSECT/EXCEPT (SQLite's own), TIMESTAMP WITH TIME ZONE (lob.c) */
    p->iServerSupportBitMask1 |= 1 << 8 | 1 << 9 | 1 << 11 | 1 << 12 | 1 << 13 | 1 << 14 | 1 << 15;
    p->iIsolationLevel = c->isolation;
    p->pszDBMS = "DB2/LINUXX8664";             /* the server its product id SQL11050 stands for */
    p->pDbName = NULL;
    if (p->iConnectTimeout == -99999) p->iConnectTimeout = 0;
    if (p->pszPRDID) strcpy((char *)p->pszPRDID, "SQL11050");
    return OK;
}

/* a database created or dropped through a connection attached to the instance: its file, named as
   the Database keyword names it; one made at a path, which discovery does not find in the data folder,
   is entered once in the server's directory there, .sqldbdir (discover.c) */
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
    FILE *dir = !c->h.ndiag && strchr(path, '/') ? fopen(".sqldbdir", "a+") : NULL;
    int listed = 0;
    while (dir && !listed && fgets(buf, sizeof buf, dir)) listed = (buf[strcspn(buf, "\n")] = 0, !strcmp(buf, path));
    if (dir && !listed) fprintf(dir, "%s\n", path);
    if (dir) fclose(dir);
    free(path);
    return c->h.ndiag ? ERR : OK;
}

short SQLDropDb(dbc *c, const char *name, int32_t n)
{
    char buf[4096];
    snprintf(buf, sizeof buf, "%.*s", (int)n, name);
    char *path = resolve(buf);
    int rc = unlink(path);
    if (rc == 0) translate_drop(path);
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
    c->h.ndiag = 0;
    switch (type) {
    case 2: case 16: snprintf(v, sizeof v, "%s", c->db ? sqlite3_db_filename(c->db, "main") : ""); break;   /* data source, database */
    case 6: snprintf(v, sizeof v, "libdb2app.so"); break;                                               /* driver */
    case 7: snprintf(v, sizeof v, "09.01.0004"); break;                                                 /* driver version */
    case 10: case 77: snprintf(v, sizeof v, "03.51"); break;                                            /* ODBC versions */
    case 13: snprintf(v, sizeof v, "LOCAL"); break;                                                     /* server */
    case 17: snprintf(v, sizeof v, "DB2/LINUXX8664"); break;                                            /* DBMS name */
    case 18: snprintf(v, sizeof v, "11.05.0000"); break;                                                /* DBMS version: SQL11050 */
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
    chainfree(c);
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
