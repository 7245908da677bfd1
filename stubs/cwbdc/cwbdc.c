/*
 * Stands in for the native data access library that part 011 (IBM.Data.DB2.iSeries) calls:
 * cwbdc.dll's ordinal entry points #500-#507 as 011's CwbDc.cs declares them, in C over SQLite.
 *
 * The "server" is a SQLite database file on this machine. DataSource must name one of the stand-in's
 * systems (127.0.0.1, localhost, ::1 and those $CWBDC_SYSTEMS adds, cwbcore.c; any other host is
 * reported as a communication error), and the
 * connection's Database (LOCAL when empty) names the file <dir>/<Database>.db, where <dir> is
 * $CWBDC_DATA, else $TMPDIR, else /tmp. Statements run for real in SQLite; parameter markers are
 * SQLite's (?, @name). The stand-in reports itself as a V7R1 server with job CCSID 1208. A marker
 * sent unassigned (the command builder's unchanged SET values, from V7R1) leaves its column as it is.
 *
 * Only what the provider's open, execute, fetch, describe, commit/rollback and close call is
 * here; a function number not served answers CWBDC_SERVER_FUNCTION_NOT_AVAILABLE. Not here:
 * distributed transactions, library lists; cwbcore.dll's code page conversion and system list are
 * cwbcore.c beside this file. #508 normalizes and compares decimal float text (DECFLOAT(16) or
 * (34): rounded half-even, exponents clamped); DECFLOAT columns are kept by SQLite as REAL.
 * Cancel (#503 23) and the query timeout of execute and open stop the running statement:
 * SQL0952, SQLSTATE 57014.
 * The special registers CURRENT TIMESTAMP, CURRENT DATE and CURRENT TIME (or CURRENT_...) are the
 * local time in the server's formats, and a result column that is one has the register's type.
 * DATE(x), TIME(x) and TIMESTAMP(x) (stubs/cli's datetime.c, built in too) read any written form and
 * give the server's (YYYY-MM-DD, HH.MM.SS, YYYY-MM-DD-HH.MM.SS.ffffff), with their types; CAST(x AS
 * DATE), TIME or TIMESTAMP is read as them. A marker is described by what it is compared with: a
 * column, or an expression as a result column of it would be (a DECIMAL's text is bound as a number).
 * CREATE/DROP PROCEDURE and CALL are run by stubs/cli's procedure engine (proc.c, built in too):
 * a CALL's markers are described as the procedure's parameters; its OUT and INOUT values are
 * written back into the markers' MpDcData and its return value into MpDcExecute; the result sets
 * its cursors opened are read one after the other (close cursor opens the next).
 *
 * Values cross in MpDcData by C type: whole numbers and floats in the value fields, binary data
 * as bytes at `pointer`, everything else (text, decimals, dates) as UTF-16 text at `pointer`.
 * BLOB, CLOB, DBCLOB and XML columns and markers cross as locators: numbers naming a value the
 * request holds (a column's until the next block is fetched, a marker's until it is bound), read
 * and written by the locator calls in units of bytes, of UTF-16 characters for a CLOB (CCSID
 * 1208); DBCLOB is UTF-16 (CCSID 1200). XML is kept in UTF-8 (CCSID 1208); a column's is served
 * in CCSID 1200, counted in bytes: a byte-order mark, a declaration when it has none, the text.
 * CHAR and VARCHAR FOR BIT DATA (SQLite takes them as `CHAR FOR BIT DATA(n)`) are character
 * types of CCSID 65535, sent as bytes.
 * Built by Provider.iSeries.csproj (gcc -shared ... -lsqlite3) with cwbcore.c into libcwbdc.so;
 * IBM.Data.DB2.iSeries.dll.config maps the ordinals to the names below (Mono's dllentry).
 */
#include <sqlite3.h>
#include "../cli/proc.h"                        /* stored procedures: stubs/cli's engine, built in too */
#include "../cli/exprtype.h"                    /* an expression's type: stubs/cli's, built in too */
#include "../cli/datetime.h"                    /* DATE(x), TIME(x), TIMESTAMP(x): stubs/cli's, built in too, in the server's forms */
#include <ctype.h>
#include <errno.h>
#include <locale.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <time.h>

typedef uint16_t WCH;                           /* UTF-16, as the managed side marshals strings */

/* Return codes (DcReturnCode.cs) and error types (CwbDc.cs) */
enum { RC_END_OF_DATA = 32000, RC_SQL_ERROR = 32100, RC_COMM_ERROR = 32200,
       RC_INVALID_COLUMN = 32301, RC_INVALID_ROW = 32302, RC_NO_CONNECTION = 32309,
       RC_NOT_AVAILABLE = 32320 };
enum { T_LOCAL = 1, T_COMM = 2, T_HOST = 3, T_CONV = 4 };

/* Parameter blocks, laid out as the managed structs marshal (011 MpDc*.cs) */
typedef struct {
    int16_t indicator, errorNum, pcType, hostType;
    union { uint8_t u8; int8_t i8; int16_t i16; uint16_t u16; int32_t i32; uint32_t u32;
            int64_t i64; uint64_t u64; float f; double d; uint32_t length; } v;
    void *pointer;
} MpDcData;

typedef struct {
    int32_t ConnectionTimeout;
    const WCH *Database, *DataSource, *UserID, *Password;
    int32_t SSL, DataCompression, SortSequence;
    const WCH *SortLanguageId, *SortTableLib, *SortTableFile;
    int32_t HexParserOption, MaximumDecimalPrecision, MaximumDecimalScale, MinimumDivideScale;
    const WCH *DefaultCollection;
    int32_t NamingConvention, NumericErrorOption, LobThreshold;
    const WCH *LibraryList;
    int32_t ServerVersion;
    uint8_t isKerberos;
    const WCH *JobName;
    int32_t QueryOptimizeGoal, QueryStorageLimit, DecfloatRoundingMode, DecfloatErrorOption;
    const WCH *ApplicationName, *ClientAccounting, *ClientUserID, *ClientWorkstation,
              *ClientProgramID, *ClientVersionLevel;
    uint16_t JobCCSID, AutocommitIsoLevel;
    int16_t concurrentAccessResolution;
    uint16_t XmlCCSID, XmlStripWhitespace;
    int16_t XmlDeclarationOption, iPrompt;
} MpDcConnection;

typedef struct { int32_t v[21]; WCH *CWBDC_DLL_FILE_VERSION; } MpDcConstants;

typedef struct {
    int16_t sqlType; uint8_t isNullable; uint32_t length;
    uint16_t scale, precision, ccsid, convCcsid, pmType; uint32_t lobLocator;
    uint8_t isOptimisticUpdateColumn; uint32_t maxLobSize;
    uint16_t dateTimeFormat, dateTimeSeparator;
    const WCH *colName;
    uint16_t updateable, searchable, identity, generationMode, partOfAnyIndex,
             loneUniqueIndex, partOfUniqueIndex;
    int16_t xmlLocatorType; uint8_t xmlIsDoubleByte;
    const WCH *labelName, *baseColumnName, *baseTableName, *baseLibraryName;
} MpDcHostColumnInfo;

typedef struct {
    int32_t returnCode, errorType, errorClass, errorCode, paramNumber;
    const WCH *messageId, *firstLevelMessageText, *secondLevelMessageText, *sqlState, *errorText;
    const WCH *firstLevelMessageTextAsManagedString;    /* left null: a managed string */
} MpDcErrorInfo;

typedef struct { void *request; } MpDcRequestHandle;    /* MpDcCreateRequest, MpDcDestroyRequest */
typedef struct { int32_t errorClass, errorCode; } MpDcErrorCodeInfo;
typedef struct { uint16_t autoCommitMode, IsoLevel; } MpDcTransaction;
typedef struct { const WCH *statement; uint8_t useOptimisticUpdateColumns; uint32_t numberOfColumns; } MpDcPrepare;
typedef struct { uint32_t count; } MpDcGetParameterCount;
typedef struct { uint32_t numberOfParameters; int32_t queryTimeout, rowsAffected, returnValue; uint32_t numberOfColumns; } MpDcExecute;
typedef struct { uint32_t numberOfParameters; int32_t queryTimeout; uint32_t blockSize; } MpDcOpen;
typedef struct { int32_t option; uint32_t numberOfColumns; } MpDcClose;       /* option 1: all cursors, 2: the current one */
typedef struct { void *resultData; uint32_t rowsFetched; } MpDcFetch;
typedef struct { uint32_t row, column; } MpDcRowCol;
typedef struct { uint32_t row, rowCount, columnCount; } MpDcRowCount;
typedef struct { uint32_t length, offset, columnNumber, lobLocator; uint16_t sqlType; uint8_t allowUnsupportedChar;
                 void *data; uint32_t dataLength, amountRead, actualSize; } MpDcReadLob;
typedef struct { uint32_t lobLocator; uint16_t sqlType, ccsid; uint32_t offset, length; const void *data; uint32_t writeLen; } MpDcWriteLob;
typedef struct { uint32_t length, offset, columnNumber, xmlLocator; uint16_t sourceCcsid, destCcsid; uint8_t xmlIsDoubleByte;
                 void *data; uint32_t dataLength, amountRead, actualSize; uint8_t allowUnsupportedChar; } MpDcReadXml;
__attribute__((visibility("hidden"))) int cwbdc_is_system(const char *host);             /* cwbcore.c */
__attribute__((visibility("hidden"))) int cwbdc_catalog(sqlite3 *db, const char *name);  /* catalog.c */
uint32_t cwbNL_ConvertCodePagesEx(uint32_t, uint32_t, uint32_t, uint32_t, const void *, void *, uint32_t *, uint32_t *,
                                  uint32_t *, void *);                                     /* cwbcore.c */

/* C types of MpDcData (DcPcTypes) */
enum { PC_WCHAR = 2, PC_BIT = 3, PC_UTINYINT = 5, PC_TINYINT, PC_USHORT, PC_SHORT, PC_ULONG, PC_LONG,
       PC_BIGINT, PC_UBIGINT, PC_FLOAT, PC_DOUBLE, PC_BINARY, PC_CHAR = 1, PC_DATAXFER = 19,
       PC_BOOLEAN = 21 };

/* The SQL types the stand-in describes, from a column's declared type */
enum { K_VARCHAR, K_CHAR, K_SMALL, K_INT, K_BIG, K_DEC, K_REAL, K_DOUBLE, K_DATE, K_TIME, K_TS,
       K_BIN, K_BOOL, K_DECFLOAT, K_ROWID, K_CHARBIT, K_VARCHARBIT, K_BLOB, K_CLOB, K_DBCLOB, K_XML };
static const struct { int16_t sqlType; uint32_t length; uint16_t precision, ccsid; int16_t pc; } KT[] = {
    [K_VARCHAR] = { 448, 32739, 0, 1208, PC_WCHAR },  [K_CHAR] = { 452, 1, 0, 1208, PC_WCHAR },
    [K_SMALL] = { 500, 2, 5, 0, PC_SHORT },           [K_INT] = { 496, 4, 10, 0, PC_LONG },
    [K_BIG] = { 492, 8, 19, 0, PC_BIGINT },           [K_DEC] = { 484, 5, 5, 0, PC_WCHAR },
    [K_REAL] = { 480, 4, 24, 0, PC_FLOAT },           [K_DOUBLE] = { 480, 8, 53, 0, PC_DOUBLE },
    [K_DATE] = { 384, 10, 0, 0, PC_WCHAR },           [K_TIME] = { 388, 8, 0, 0, PC_WCHAR },
    [K_TS] = { 392, 26, 0, 0, PC_WCHAR },             [K_BIN] = { 908, 32739, 0, 65535, PC_BINARY },
    [K_BOOL] = { 2436, 1, 1, 0, PC_BOOLEAN },         [K_CHARBIT] = { 452, 1, 0, 65535, PC_BINARY },
    [K_DECFLOAT] = { 996, 8, 16, 0, PC_WCHAR },       [K_ROWID] = { 904, 40, 0, 65535, PC_BINARY },
    [K_VARCHARBIT] = { 448, 32739, 0, 65535, PC_BINARY }, [K_BLOB] = { 960, 1 << 20, 0, 65535, PC_LONG },
    [K_CLOB] = { 964, 1 << 20, 0, 1208, PC_LONG },    [K_DBCLOB] = { 968, 1 << 20, 0, 1200, PC_LONG },
    [K_XML] = { 2452, 1 << 20, 0, 1208, PC_LONG } };                       /* LOBs: 1M when not declared */
enum { LOC_BLOB = 960, LOC_CLOB = 964, LOC_DBCLOB = 968, LOC_XML = 2452 };

typedef struct { int rc, type, cls, code; char id[16], state[6], text[480]; } err_t;
typedef struct req req_t;
typedef struct { sqlite3 *db; err_t err; req_t *reqs; uint32_t lastLocator; char rdb[64]; } conn_t;
typedef struct { uint32_t id; int16_t type; uint8_t marker; uint8_t *b; size_t n; WCH half; } loc_t;   /* a locator's value */
typedef struct { uint8_t kind, mode; uint32_t scale; } col_t;      /* mode of a CALL's marker: 1 IN, 2 INOUT, 4 OUT */
struct req {
    conn_t *c; req_t *next; sqlite3_stmt *st; err_t err;
    int ncols, npar, pending, done, rowsPerBlock;
    col_t *cols, *pars;
    MpDcHostColumnInfo *info;                   /* column descriptions; names in names[] */
    WCH **names; int nnames;
    loc_t *locs; int nlocs;                     /* locators of markers and of the block's columns */
    void *lobData;                              /* the last locator read, until freed */
    char *call; int callKind;                   /* CREATE/DROP PROCEDURE (1) or CALL (2) text, run by proc.c */
    void **outs; int nouts;                     /* values a CALL wrote back, until the next execute */
    sqlite3_stmt **sets; int nsets, set;        /* a CALL's result sets, sets[set] the next to open */
    double deadline;                            /* the query timeout's end, while it runs */
};
typedef struct { uint32_t rows, cols; MpDcData *cells; } rd_t;

/* ---------------------------------------------------------------- text and errors */

static size_t u16len(const WCH *s) { size_t n = 0; while (s && s[n]) n++; return n; }

static void to8(const WCH *s, char *o, size_t max)            /* UTF-16 to UTF-8 */
{
    size_t j = 0;
    for (; s && *s && j + 4 < max; s++) {
        uint32_t c = *s;
        if (c >= 0xD800 && c < 0xDC00 && s[1] >= 0xDC00 && s[1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (*++s - 0xDC00);
        if (c < 0x80) o[j++] = (char)c;
        else if (c < 0x800) { o[j++] = 0xC0 | c >> 6; o[j++] = 0x80 | (c & 63); }
        else if (c < 0x10000) { o[j++] = 0xE0 | c >> 12; o[j++] = 0x80 | (c >> 6 & 63); o[j++] = 0x80 | (c & 63); }
        else { o[j++] = 0xF0 | c >> 18; o[j++] = 0x80 | (c >> 12 & 63); o[j++] = 0x80 | (c >> 6 & 63); o[j++] = 0x80 | (c & 63); }
    }
    o[j] = 0;
}

static void to16(const char *s, WCH *o, size_t max)             /* UTF-8 to UTF-16 */
{
    const unsigned char *p = (const unsigned char *)s;
    size_t j = 0;
    while (p && *p && j + 2 < max) {
        uint32_t c = *p++;
        int more = c >= 0xF0 ? 3 : c >= 0xE0 ? 2 : c >= 0xC0 ? 1 : 0;
        c &= more == 3 ? 7 : more == 2 ? 15 : more == 1 ? 31 : 127;
        while (more-- && (*p & 0xC0) == 0x80) c = c << 6 | (*p++ & 63);
        if (c >= 0x10000) { c -= 0x10000; o[j++] = 0xD800 + (c >> 10); o[j++] = 0xDC00 + (c & 1023); }
        else o[j++] = (WCH)c;
    }
    o[j] = 0;
}

static WCH *dup16(const void *s, size_t bytes)
{
    WCH *d = malloc(bytes + sizeof(WCH));
    memcpy(d, s, bytes);
    d[bytes / sizeof(WCH)] = 0;
    return d;
}

static int fail(err_t *e, int rc, int type, int code, const char *state, const char *text)
{
    e->rc = rc; e->type = type; e->cls = type == T_HOST ? 1 : 0; e->code = code;
    snprintf(e->id, sizeof e->id, type == T_HOST ? "SQL%04d" : "CWB%04d", code < 0 ? -code : code);
    snprintf(e->state, sizeof e->state, "%s", state);
    snprintf(e->text, sizeof e->text, "%s", text);
    return rc;
}

/* An SQLite error as a server SQL error: a few SQLCODEs by kind, else the SQLite code negated. */
static int sql_fail(err_t *e, sqlite3 *db)
{
    int x = sqlite3_extended_errcode(db);
    const char *m = sqlite3_errmsg(db);
    if (x == SQLITE_CONSTRAINT_NOTNULL) return fail(e, RC_SQL_ERROR, T_HOST, -407, "23502", m);
    if ((x & 0xff) == SQLITE_CONSTRAINT) return fail(e, RC_SQL_ERROR, T_HOST, -803, "23505", m);
    if ((x & 0xff) == SQLITE_INTERRUPT)
        return fail(e, RC_SQL_ERROR, T_HOST, -952, "57014", "Processing ended: the statement was cancelled or its query timeout passed.");
    if (strstr(m, "no such table")) return fail(e, RC_SQL_ERROR, T_HOST, -204, "42704", m);
    if (strstr(m, "no such column")) return fail(e, RC_SQL_ERROR, T_HOST, -206, "42703", m);
    if (strstr(m, "syntax error")) return fail(e, RC_SQL_ERROR, T_HOST, -104, "42601", m);
    return fail(e, RC_SQL_ERROR, T_HOST, -x, "HY000", m);
}

/* The texts handed out stay valid until the next error info call on the same thread: callers
   read them after the handle they came from is gone. */
static __thread WCH t_id[16], t_text[480], t_state[8], t_none[1];

static int error_info(const err_t *e, MpDcErrorInfo *o)
{
    to16(e->id, t_id, 16); to16(e->text, t_text, 480); to16(e->state, t_state, 8);
    if (e->rc) o->returnCode = e->rc;
    o->errorType = e->type; o->errorClass = e->cls; o->errorCode = e->code; o->paramNumber = 0;
    o->messageId = t_id; o->firstLevelMessageText = t_text; o->secondLevelMessageText = t_none;
    o->sqlState = t_state; o->errorText = t_text;
    return 0;
}

/* ---------------------------------------------------------------- describing */

static int kind_of(const char *decl, int valueType, uint32_t *n, uint32_t *s)
{
    char u[64];
    int i;
    for (i = 0; decl && decl[i] && i < 63; i++) u[i] = (char)toupper((unsigned char)decl[i]);
    u[i] = 0;
    const char *p = strchr(u, '('), *c = p ? strchr(p, ',') : NULL;
    *n = p ? (uint32_t)atoi(p + 1) : 0;
    *s = c ? (uint32_t)atoi(c + 1) : 0;
    if (!i) return valueType == SQLITE_INTEGER ? K_BIG : valueType == SQLITE_FLOAT ? K_DOUBLE
                 : valueType == SQLITE_BLOB ? K_BIN : K_VARCHAR;
    if (strstr(u, "BOOL")) return K_BOOL;
    if (strstr(u, "BIGINT")) return K_BIG;
    if (strstr(u, "SMALLINT")) return K_SMALL;
    if (strstr(u, "INT")) return K_INT;
    if (strstr(u, "DECFLOAT")) return K_DECFLOAT;
    if (strstr(u, "DEC") || strstr(u, "NUMERIC")) return K_DEC;
    if (strstr(u, "REAL")) return K_REAL;
    if (strstr(u, "DOUB") || strstr(u, "FLOA")) return K_DOUBLE;
    if (strstr(u, "TIMESTAMP") || strstr(u, "DATETIME")) return K_TS;
    if (strstr(u, "DATE")) return K_DATE;
    if (strstr(u, "TIME")) return K_TIME;
    if (strstr(u, "XML")) return K_XML;
    if (strstr(u, "DBCLOB")) return K_DBCLOB;
    if (strstr(u, "CLOB")) return K_CLOB;
    if (strstr(u, "BLOB")) return K_BLOB;
    if (strstr(u, "ROWID")) return K_ROWID;
    if (strstr(u, "BIT DATA")) return strstr(u, "VAR") ? K_VARCHARBIT : K_CHARBIT;
    if (strstr(u, "BIN")) return K_BIN;
    if (!strstr(u, "VAR") && (!strncmp(u, "CHAR", 4) || !strncmp(u, "GRAPHIC", 7))) return K_CHAR;
    return K_VARCHAR;
}

static void fill_type(MpDcHostColumnInfo *ci, col_t *col, int kind, uint32_t n, uint32_t s)
{
    ci->sqlType = KT[kind].sqlType;
    ci->length = KT[kind].length;
    ci->precision = KT[kind].precision;
    ci->ccsid = ci->convCcsid = KT[kind].ccsid;
    if (kind == K_DEC) { ci->length = ci->precision = n ? n : 5; ci->scale = s; }
    else if (kind == K_DECFLOAT && n == 16) { ci->length = 8; ci->precision = 16; }
    else if (kind == K_DECFLOAT) { ci->length = 16; ci->precision = 34; }
    else if ((kind == K_VARCHAR || kind == K_CHAR || kind == K_BIN || kind >= K_CHARBIT) && n) ci->length = n;
    if (kind >= K_BLOB) ci->maxLobSize = ci->length;
    col->kind = kind;
    col->scale = ci->scale;
}

/* SQL function cwbdc_coltype(declared type, field) for the catalog (catalog.c): 0 the catalog's
   type name, 1 the length of a character, binary or LOB type, 2 the precision of a number, 3 its
   radix, 4 its scale, 5 the CCSID of a character type, 6 the type's name in a parameter catalog. */
static void coltype(sqlite3_context *cx, int argc, sqlite3_value **v)
{
    static const char *const NAMES[] = { "VARCHAR", "CHAR", "SMALLINT", "INTEGER", "BIGINT", "DECIMAL", "FLOAT",
        "FLOAT", "DATE", "TIME", "TIMESTMP", "VARBIN", "BOOLEAN", "DECFLOAT", "ROWID", "CHAR", "VARCHAR", "BLOB",
        "CLOB", "DBCLOB", "XML" };
    MpDcHostColumnInfo ci;
    col_t col;
    uint32_t n, sc;
    int kind = kind_of((const char *)sqlite3_value_text(v[0]), SQLITE_NULL, &n, &sc), f = sqlite3_value_int(v[1]);
    int number = (kind >= K_SMALL && kind <= K_DOUBLE) || kind == K_DECFLOAT;
    (void)argc;
    memset(&ci, 0, sizeof ci);
    fill_type(&ci, &col, kind, n, sc);
    static const char *const LONG[] = { "CHARACTER VARYING", "CHARACTER", "SMALLINT", "INTEGER", "BIGINT", "DECIMAL",
        "REAL", "DOUBLE PRECISION", "DATE", "TIME", "TIMESTAMP", "BINARY VARYING", "BOOLEAN", "DECFLOAT", "ROWID",
        "CHARACTER", "CHARACTER VARYING", "BINARY LARGE OBJECT", "CHARACTER LARGE OBJECT",
        "DOUBLE-BYTE CHARACTER LARGE OBJECT", "XML" };
    if (f == 0) sqlite3_result_text(cx, NAMES[kind], -1, SQLITE_STATIC);
    else if (f == 6) sqlite3_result_text(cx, LONG[kind], -1, SQLITE_STATIC);
    else if (f == 1 && !number && kind != K_BOOL && (kind < K_DATE || kind > K_TS)) sqlite3_result_int(cx, (int)ci.length);
    else if (f == 2 && number) sqlite3_result_int(cx, ci.precision);
    else if (f == 3 && number) sqlite3_result_int(cx, kind == K_REAL || kind == K_DOUBLE ? 2 : 10);
    else if (f == 4 && number) sqlite3_result_int(cx, ci.scale);
    else if (f == 5 && ci.ccsid) sqlite3_result_int(cx, ci.ccsid);
    else sqlite3_result_null(cx);
}

/* ---------------------------------------------------------------- locators */

static loc_t *new_locator(req_t *r, int kind, int marker)
{
    r->locs = realloc(r->locs, (r->nlocs + 1) * sizeof *r->locs);
    loc_t *l = &r->locs[r->nlocs++];
    *l = (loc_t){ ++r->c->lastLocator, KT[kind].sqlType, (uint8_t)marker, NULL, 0 };
    return l;
}

static loc_t *locator(req_t *r, uint32_t id)
{
    for (int i = 0; i < r->nlocs; i++) if (r->locs[i].id == id) return &r->locs[i];
    fail(&r->err, RC_SQL_ERROR, T_HOST, -423, "0F001", "Locator value not valid.");
    return NULL;
}

/* The columns' locators go with their block (markers = 1 keeps the markers'), or all of them. */
static void free_locators(req_t *r, int markers)
{
    int k = 0;
    for (int i = 0; i < r->nlocs; i++)
        if (markers && r->locs[i].marker) r->locs[k++] = r->locs[i];
        else free(r->locs[i].b);
    r->nlocs = k;
    free(r->lobData); r->lobData = NULL;
}

static void put(loc_t *l, size_t at, const void *p, size_t n)       /* a write ends the value */
{
    l->b = realloc(l->b, at + n + 1);
    if (at > l->n) memset(l->b + l->n, 0, at - l->n);
    memcpy(l->b + at, p, n);
    l->n = at + n;
}

/* #503 18: a block of a marker's value; CLOB offsets count UTF-16 characters, text for XML comes
   as UTF-16 through a DBCLOB-typed write (the marker's xmlLocatorType) and is kept in UTF-8 (a
   surrogate pair that a block's end splits is converted with the next block: half; at the
   value's end, bind, it is not convertible). */
static int write_lob(req_t *r, MpDcWriteLob *w)
{
    loc_t *l = locator(r, w->lobLocator);
    if (!l) return r->err.rc;
    int u = l->type == LOC_CLOB ? 2 : 1;
    if (!w->offset) l->half = 0;                                /* a value's first block: nothing kept */
    if (l->type == LOC_XML && (w->sqlType & ~1) == LOC_DBCLOB) {
        uint32_t e, f, n = 0, k = w->length / 2, m = !!l->half;
        const WCH *d = w->data;
        WCH *s = malloc((k + 1) * 2);
        s[0] = l->half;
        l->half = k && (d[k - 1] & 0xFC00) == 0xD800 ? d[--k] : 0;
        memcpy(s + m, d, k * 2);
        m += k;
        uint8_t *t = malloc(m * 4 + 1);
        int rc = cwbNL_ConvertCodePagesEx(1202, 1208, m * 2, m * 4, s, t, &e, &f, &n, NULL);
        free(s);
        if (rc) {
            free(t);
            return fail(&r->err, 32400, T_LOCAL, 32400, "22021", "Character not convertible.");
        }
        put(l, w->offset, t, n);
        free(t);
        w->writeLen = n;
        return 0;
    }
    put(l, (size_t)w->offset * u, w->data, w->length);
    w->writeLen = w->length / u;
    return 0;
}

/* #503 19 and 22: a piece of a locator's value; amountRead and actualSize count the units the
   value is kept in. A column's XML is kept as served, in CCSID 1200 (cell), which is the client's
   1202 too: it goes as it is, whatever destCcsid. */
static int read_lob(req_t *r, uint32_t id, uint32_t offset, uint32_t length,
                    void **data, uint32_t *dataLength, uint32_t *amountRead, uint32_t *actualSize)
{
    loc_t *l = locator(r, id);
    if (!l) return r->err.rc;
    size_t u = l->type == LOC_CLOB ? 2 : 1, total = l->n / u, at = offset < total ? offset : total, n = total - at;
    if (length < n) n = length;
    free(r->lobData);
    r->lobData = malloc(n * u + 1);
    *dataLength = (uint32_t)(n * u);
    if (n) memcpy(r->lobData, l->b + at * u, n * u);
    *data = r->lobData;
    *amountRead = (uint32_t)n;
    *actualSize = (uint32_t)total;
    return 0;
}

static void free_names(req_t *r)
{
    for (int i = 0; i < r->nnames; i++) free(r->names[i]);
    free(r->names); r->names = NULL; r->nnames = 0;
}

static const WCH *keep(req_t *r, const void *s16)
{
    if (!s16) return NULL;
    r->names = realloc(r->names, (r->nnames + 1) * sizeof *r->names);
    return r->names[r->nnames++] = dup16(s16, u16len(s16) * sizeof(WCH));
}

static int pk_count(sqlite3 *db, const char *schema, const char *table)
{
    sqlite3_stmt *q;
    int n = 0;
    if (sqlite3_prepare_v2(db, "SELECT count(*) FROM pragma_table_info(?1, ?2) WHERE pk > 0", -1, &q, NULL) != SQLITE_OK)
        return 0;
    sqlite3_bind_text(q, 1, table, -1, SQLITE_STATIC);
    sqlite3_bind_text(q, 2, schema, -1, SQLITE_STATIC);
    if (sqlite3_step(q) == SQLITE_ROW) n = sqlite3_column_int(q, 0);
    sqlite3_finalize(q);
    return n;
}

/* The special registers CURRENT TIMESTAMP, DATE and TIME (or CURRENT_...) as translate writes them:
   the local time in the server's formats, cast to a text type named for the register, so that SQLite
   keeps the text and a CASE or COALESCE of it is typed by it (exprtype.c). */
static const char *const REGISTER[][2] = {
    { "TIMESTAMP", "(CAST(strftime('%Y-%m-%d-%H.%M.%f000', 'now', 'localtime') AS TEXT TIMESTAMP))" },
    { "DATE", "(CAST(strftime('%Y-%m-%d', 'now', 'localtime') AS TEXT DATE))" },
    { "TIME", "(CAST(strftime('%H.%M.%S', 'now', 'localtime') AS TEXT TIME))" } };
static const int REGISTER_KIND[] = { K_TS, K_DATE, K_TIME };

/* The register a result column is, by its text or by the name it is given (AS name); -1 none. */
static int register_of(sqlite3_stmt *st, int j)
{
    const char *name = sqlite3_column_name(st, j), *sql = sqlite3_sql(st);
    size_t k = strlen(name);
    for (int i = 0; i < 3; i++) {
        if (!strcmp(name, REGISTER[i][1])) return i;
        for (const char *p = strstr(sql, REGISTER[i][1]); p; p = strstr(p + 1, REGISTER[i][1])) {
            const char *q = p + strlen(REGISTER[i][1]);
            while (isspace((unsigned char)*q)) q++;
            if (!strncasecmp(q, "AS", 2) && isspace((unsigned char)q[2])) for (q += 2; isspace((unsigned char)*q); q++) ;
            q += *q == '"';
            if (!strncasecmp(q, name, k) && !isalnum((unsigned char)q[k]) && q[k] != '_') return i;
        }
    }
    return -1;
}

/* Result columns: the declared type of the column, for an expression the type stubs/cli gives it
   (exprtype.c), else that of its value in the first row;
   base table, key and nullability from the table's definition. */
static void describe_columns(req_t *r)
{
    sqlite3_stmt *st = r->st;
    free_names(r);                                              /* those of an earlier open */
    for (int j = 0; j < r->ncols; j++) {
        MpDcHostColumnInfo *ci = &r->info[j];
        uint32_t n, s;
        char buf[64];
        const char *d = sqlite3_column_decltype(st, j);
        if (!d && !(d = exprdecl(st, j, buf))) d = arithdecl(st, j, buf);
        int kind = kind_of(d, r->pending ? sqlite3_column_type(st, j) : SQLITE_NULL, &n, &s);
        if (!sqlite3_column_decltype(st, j) && register_of(st, j) >= 0) kind = REGISTER_KIND[register_of(st, j)];
        memset(ci, 0, sizeof *ci);
        fill_type(ci, &r->cols[j], kind, n, s);
        if (kind == K_XML) { ci->ccsid = 1200; ci->xmlIsDoubleByte = 1; }   /* served so (cell), as 011's getChars counts */
        ci->isNullable = 1;
        ci->colName = ci->labelName = keep(r, sqlite3_column_name16(st, j));
        ci->updateable = 240;                                   /* read only */
        ci->searchable = kind >= K_BLOB ? 240 : kind == K_BIN ? 242 : 243;  /* LOBs never compared */
        ci->identity = ci->partOfAnyIndex = ci->loneUniqueIndex = ci->partOfUniqueIndex = 1;
        const char *db = sqlite3_column_database_name(st, j), *tb = sqlite3_column_table_name(st, j),
                   *origin = sqlite3_column_origin_name(st, j);
        int notnull = 0, pk = 0;
        if (!tb || !origin || sqlite3_table_column_metadata(r->c->db, db, tb, origin, NULL, NULL, &notnull, &pk, NULL) != SQLITE_OK)
            continue;
        ci->isNullable = !notnull && !pk;
        ci->updateable = 241;                                   /* read write */
        if (pk) {
            ci->partOfAnyIndex = ci->partOfUniqueIndex = 2;
            if (pk_count(r->c->db, db, tb) == 1) ci->loneUniqueIndex = 2;
        }
        ci->baseColumnName = keep(r, sqlite3_column_origin_name16(st, j));
        ci->baseTableName = keep(r, sqlite3_column_table_name16(st, j));
        ci->baseLibraryName = keep(r, sqlite3_column_database_name16(st, j));
    }
}

/* Parameter markers take the type of what they stand beside, as a server's describe of input
   does: the column or the expression (an aggregate, a function, DATE(x) ...) they are compared with
   (also by BETWEEN or IN) or assigned to, the column of their place in an INSERT list, the type of a number
   they are compared with, that of CAST(? AS type), of the other operand of + - * /, of DATE( TIME( or TIMESTAMP(
   they stand in (YEAR( ... DAYS( a TIMESTAMP); else VARCHAR. */
typedef struct { char k; const char *s; int n; } tok_t;       /* k: i ident, n number, s string, m marker, o other */

static int tokenize(const char *q, tok_t **out)
{
    int n = 0, cap = 64;
    tok_t *t = malloc(cap * sizeof *t);
    while (*q) {
        const char *b = q;
        char k;
        if (isspace((unsigned char)*q)) { q++; continue; }
        if (q[0] == '-' && q[1] == '-') { while (*q && *q != '\n') q++; continue; }
        if (q[0] == '/' && q[1] == '*') { q += 2; while (*q && !(q[0] == '*' && q[1] == '/')) q++; if (*q) q += 2; continue; }
        if (*q == '\'') { k = 's'; for (q++; *q && !(q[0] == '\'' && q[1] != '\''); q += q[0] == '\'' ? 2 : 1) ; if (*q) q++; }
        else if (*q == '"' || *q == '`' || *q == '[') {
            char e = *q == '[' ? ']' : *q;
            k = 'i'; b = ++q; while (*q && *q != e) q++;
            if (n == cap) t = realloc(t, (cap *= 2) * sizeof *t);
            t[n++] = (tok_t){ k, b, (int)(q - b) };
            if (*q) q++;
            continue;
        }
        else if (isalpha((unsigned char)*q) || *q == '_' || (unsigned char)*q >= 0x80) {
            k = 'i'; while (isalnum((unsigned char)*q) || *q == '_' || *q == '$' || *q == '#' || (unsigned char)*q >= 0x80) q++;
        }
        else if (isdigit((unsigned char)*q) || (*q == '.' && isdigit((unsigned char)q[1]))) {
            k = 'n'; while (isalnum((unsigned char)*q) || *q == '.' || ((*q == '+' || *q == '-') && (q[-1] == 'e' || q[-1] == 'E'))) q++;
        }
        else if (*q == '?' || ((*q == '@' || *q == ':' || *q == '$') && (isalnum((unsigned char)q[1]) || q[1] == '_'))) {
            k = 'm'; q++; while (isalnum((unsigned char)*q) || *q == '_' || *q == '$' || *q == '#') q++;
        }
        else { k = 'o'; q += q[1] && strchr("<>!=", q[0]) && strchr("<>=", q[1]) ? 2 : 1; }
        if (n == cap) t = realloc(t, (cap *= 2) * sizeof *t);
        t[n++] = (tok_t){ k, b, (int)(q - b) };
    }
    *out = t;
    return n;
}

static int is_word(const tok_t *t, const char *w) { return t->k == 'i' && (int)strlen(w) == t->n && !strncasecmp(t->s, w, t->n); }
static int is_op(const tok_t *t, const char *o) { return t->k == 'o' && (int)strlen(o) == t->n && !strncmp(t->s, o, t->n); }
static int is_mul(const tok_t *t) { return is_op(t, "*") || is_op(t, "/"); }
static int is_arith(const tok_t *t) { return is_op(t, "+") || is_op(t, "-") || is_mul(t); }
static int is_cmp(const tok_t *t)
{
    return is_op(t, "=") || is_op(t, "==") || is_op(t, "<>") || is_op(t, "!=") || is_op(t, "<")
        || is_op(t, ">") || is_op(t, "<=") || is_op(t, ">=");
}

/* t is one of the words of list (separated by blanks). */
static int is_one_of(const tok_t *t, const char *list)
{
    for (const char *w = list; *w; w += strcspn(w, " "), w += *w == ' ')
        if (t->k == 'i' && (size_t)t->n == strcspn(w, " ") && !strncasecmp(t->s, w, t->n)) return 1;
    return 0;
}

/* The parenthesis that matches the one at t[i] ("(" forward: dir 1, ")" back: -1), so the END of a CASE
   and the CASE of an END; -1 where none. */
static int matching(const tok_t *t, int n, int i, int dir)
{
    for (int depth = 0; i >= 0 && i < n; i += dir)
        if ((depth += is_op(&t[i], "(") || is_word(&t[i], "CASE") ? dir : is_op(&t[i], ")") || is_word(&t[i], "END") ? -dir : 0) == 0)
            return i;
    return -1;
}

/* The type of a call DATE(, TIME( or TIMESTAMP( at t[a], YEAR( ... DAYS( a TIMESTAMP's (datetime.c); -1 where none is there. */
static int call_kind(const tok_t *t, int n, int a)
{
    if (a < 0 || a + 1 >= n || !is_op(&t[a + 1], "(")) return -1;
    if (is_one_of(&t[a], "YEAR MONTH DAY HOUR MINUTE SECOND MICROSECOND DAYOFYEAR DAYS")) return K_TS;
    return is_word(&t[a], "DATE") ? K_DATE : is_word(&t[a], "TIME") ? K_TIME : is_word(&t[a], "TIMESTAMP") ? K_TS : -1;
}

/* The far end of the operand a comparison meets, from t[i] on (dir 1) or back from t[i] (dir -1):
   terms (a name, schema.table.column, a call, a parenthesis, a CASE, a literal, a marker) joined by + - * /,
   with a sign (by * and / alone where mul: an operand of one of them); -1 where none. The words that start a
   clause or a condition are no function's name. */
#define CLAUSE "WHERE HAVING AND OR NOT ON WHEN THEN ELSE SELECT SET IN"
static int operand_end(const tok_t *t, int n, int i, int dir, int mul)
{
    for (;;) {
        if (dir > 0 && i < n && (is_op(&t[i], "+") || is_op(&t[i], "-"))) i++;
        if (i < 0 || i >= n) return -1;
        if (is_word(&t[i], dir > 0 ? "CASE" : "END")) i = matching(t, n, i, dir);
        else if (dir > 0 && t[i].k == 'i' && i + 1 < n && is_op(&t[i + 1], "(")) i = matching(t, n, i + 1, 1);
        else if (is_op(&t[i], dir > 0 ? "(" : ")")) {
            i = matching(t, n, i, dir);
            if (dir < 0 && i > 0 && t[i - 1].k == 'i' && !is_one_of(&t[i - 1], CLAUSE)) i--;     /* a call */
        }
        else if (t[i].k == 'o') return -1;
        if (i < 0) return -1;
        while (i + 2 * dir >= 0 && i + 2 * dir < n && is_op(&t[i + dir], ".") && t[i + 2 * dir].k == 'i') i += 2 * dir;
        int o = i + dir;
        if (o < 0 || o + dir < 0 || o + dir >= n || !(mul ? is_mul(&t[o]) : is_arith(&t[o])))
            return i;
        if (dir < 0 && ((t[o - 1].k == 'o' && !is_op(&t[o - 1], ")")) || is_one_of(&t[o - 1], CLAUSE))) return o;     /* a sign */
        i = o + dir;
    }
}

/* The table named from t[i] on (table or schema.table); returns the token after the name. */
static int table_at(const tok_t *t, int n, int i, char *schema, char *table)
{
    int q = i + 2 < n && is_op(&t[i + 1], ".") && t[i + 2].k == 'i';
    snprintf(schema, 128, "%.*s", q ? t[i].n : 0, t[i].s);
    snprintf(table, 128, "%.*s", t[i + 2 * q].n, t[i + 2 * q].s);
    return i + 1 + 2 * q;
}

/* The declared type of a column of a table the statement names, by name or by position. */
static int column_kind(sqlite3 *db, const tok_t *t, int n, const tok_t *col, uint32_t *len, uint32_t *scale)
{
    char name[128], table[128], schema[128];
    const char *decl;
    snprintf(name, sizeof name, "%.*s", col->n, col->s);
    for (int i = 0; i + 1 < n; i++) {
        if (!(is_word(&t[i], "FROM") || is_word(&t[i], "JOIN") || is_word(&t[i], "UPDATE") || is_word(&t[i], "INTO")) || t[i + 1].k != 'i')
            continue;
        table_at(t, n, i + 1, schema, table);
        if (sqlite3_table_column_metadata(db, *schema ? schema : NULL, table, name, &decl, NULL, NULL, NULL, NULL) == SQLITE_OK)
            return kind_of(decl, SQLITE_NULL, len, scale);
    }
    return -1;
}

static int position_kind(sqlite3 *db, const char *schema, const char *table, int cid, uint32_t *len, uint32_t *scale)
{
    sqlite3_stmt *q;
    int kind = -1;
    if (sqlite3_prepare_v2(db, "SELECT type FROM pragma_table_info(?1, ?2) WHERE cid = ?3", -1, &q, NULL) != SQLITE_OK)
        return -1;
    sqlite3_bind_text(q, 1, table, -1, SQLITE_STATIC);
    if (*schema) sqlite3_bind_text(q, 2, schema, -1, SQLITE_STATIC);
    sqlite3_bind_int(q, 3, cid);
    if (sqlite3_step(q) == SQLITE_ROW) kind = kind_of((const char *)sqlite3_column_text(q, 0), SQLITE_NULL, len, scale);
    sqlite3_finalize(q);
    return kind;
}

static int quoted(const tok_t *x, const char *sql) { return x->k == 'i' && x->s > sql && strchr("\"`[", x->s[-1]); }

/* The type of the operand t[a..b] (not a column of a table) that a marker meets: that of the result column
   of [the statement's WITH ...] SELECT t[a..b] FROM the tables of its query (its FROM clause, or UPDATE's
   table), and of the queries around it where it names theirs (a correlated subquery), as describe_columns
   types an expression (exprtype.c, else by its first value that is not NULL); -1 where there is no such SELECT. */
static int operand_kind(sqlite3 *db, const char *sql, const tok_t *t, int n, int a, int b, uint32_t *len, uint32_t *scale)
{
    int q, f, e, depth = 0, kind = -1, w = 0;
    char *from = NULL;
    for (; is_word(&t[0], "WITH") && w < n && (depth || !is_word(&t[w], "SELECT")); w++)      /* WITH t AS (...): before each */
        depth += is_op(&t[w], "(") - is_op(&t[w], ")");
    for (q = a - 1; kind < 0 && q >= 0; q--) {                   /* the query the operand stands in, then those around it */
        depth += is_op(&t[q], ")") - is_op(&t[q], "(");
        if (depth < 0) depth = 0;                                /* out of a parenthesis around it */
        if (depth || !is_one_of(&t[q], "SELECT UPDATE DELETE")) continue;
        if (!is_word(&t[f = q], "UPDATE"))
            for (f++; f < n && (depth || !is_word(&t[f], "FROM")); f++) depth += is_op(&t[f], "(") - is_op(&t[f], ")");
        for (e = f + 1, depth = 0; e < n && (depth || !(is_op(&t[e], ")")
             || is_one_of(&t[e], "WHERE GROUP HAVING ORDER UNION EXCEPT INTERSECT FETCH LIMIT FOR SET"))); e++)
            depth += is_op(&t[e], "(") - is_op(&t[e], ")");
        if (e <= f + 1 || e > n) break;
        depth = 0;
        const char *x = t[a].s - quoted(&t[a], sql), *y = t[f + 1].s - quoted(&t[f + 1], sql), *d = NULL;
        from = sqlite3_mprintf("%z%s%.*s", from, from ? ", " : "", (int)(t[e - 1].s + t[e - 1].n + quoted(&t[e - 1], sql) - y), y);
        char buf[64], *sel = sqlite3_mprintf("%.*sSELECT %.*s FROM %s", w < n ? (int)(t[w].s - sql) : 0, sql,
                                             (int)(t[b].s + t[b].n + quoted(&t[b], sql) - x), x, from);
        sqlite3_stmt *st = NULL;
        if (sqlite3_prepare_v2(db, sel, -1, &st, NULL) == SQLITE_OK && st) {
            int vt = SQLITE_NULL;
            if (!(d = sqlite3_column_decltype(st, 0)) && !(d = exprdecl(st, 0, buf))) d = arithdecl(st, 0, buf);
            while (!d && vt == SQLITE_NULL && sqlite3_step(st) == SQLITE_ROW) vt = sqlite3_column_type(st, 0);
            kind = kind_of(d, vt, len, scale);
        }
        sqlite3_finalize(st);
        sqlite3_free(sel);
    }
    sqlite3_free(from);
    return kind;
}

static void describe_parameters(req_t *r, MpDcHostColumnInfo *out)
{
    tok_t *t;
    char schema[128] = "", table[128] = "";
    int n = tokenize(sqlite3_sql(r->st), &t), maxIdx = 0, into = -1, list = -1, item = 0, depth = 0;
    int8_t *kinds = malloc(r->npar + 1);
    uint32_t *lens = calloc(r->npar + 1, sizeof *lens), *scales = calloc(r->npar + 1, sizeof *scales);
    memset(kinds, -1, r->npar + 1);
    for (int i = 0; i + 1 < n && into < 0; i++)                 /* INTO table [( columns )] */
        if (is_word(&t[i], "INTO") && t[i + 1].k == 'i') {
            into = table_at(t, n, i + 1, schema, table);
            if (into < n && is_op(&t[into], "(")) list = into + 1;
        }
    for (int k = 0, values = 0; k < n; k++) {
        if (into >= 0 && is_word(&t[k], "VALUES")) values = 1;
        if (values && is_op(&t[k], "(") && ++depth == 1) item = 0;
        if (values && is_op(&t[k], ")")) depth--;
        if (values && depth == 1 && is_op(&t[k], ",")) item++;
        if (t[k].k != 'm') continue;
        char name[128];
        int idx;
        snprintf(name, sizeof name, "%.*s", t[k].n, t[k].s);
        idx = t[k].n == 1 ? maxIdx + 1 : name[0] == '?' ? atoi(name + 1) : sqlite3_bind_parameter_index(r->st, name);
        if (idx > maxIdx) maxIdx = idx;
        if (idx < 1 || idx > r->npar || kinds[idx] >= 0) continue;
        const tok_t *col = NULL;
        int kind = -1, a = -1, b = -1, j = k;                    /* the operand t[a..b] the marker meets; j: a list's first item */
        for (int d = 0; j > 0 && (d || !(is_op(&t[j - 1], "(") || is_one_of(&t[j - 1], CLAUSE))); j--)
            d += (is_op(&t[j - 1], ")") || is_word(&t[j - 1], "END")) - (is_op(&t[j - 1], "(") || is_word(&t[j - 1], "CASE"));
        int mul = k >= 1 && is_mul(&t[k - 1]);                   /* the operator the marker is an operand of: * and / first */
        if (k >= 2 && is_arith(&t[k - 1]) && (mul || !(k + 1 < n && is_mul(&t[k + 1]))) && !is_one_of(&t[k - 2], CLAUSE)
            && (a = operand_end(t, n, k - 2, -1, mul)) >= 0) b = k - 2;                               /* x * ? */
        else if (k + 2 < n && is_arith(&t[k + 1])) a = k + 2, b = operand_end(t, n, a, 1, 1);         /* ? * x */
        else if (k >= 2 && is_cmp(&t[k - 1])) b = k - 2, a = operand_end(t, n, b, -1, 0);
        else if (k + 2 < n && is_cmp(&t[k + 1]) && t[k + 2].k != 'n') a = k + 2, b = operand_end(t, n, a, 1, 0);
        else if (k + 2 < n && is_cmp(&t[k + 1]) && t[k + 2].k == 'n')
            kind = memchr(t[k + 2].s, '.', t[k + 2].n) || memchr(t[k + 2].s, 'E', t[k + 2].n)
                   || memchr(t[k + 2].s, 'e', t[k + 2].n) ? K_DOUBLE : K_INT;
        else if (k >= 2 && (is_word(&t[k - 1], "BETWEEN") || (k >= 4 && is_word(&t[k - 1], "AND") && is_word(&t[k - 3], "BETWEEN")))) {
            b = is_word(&t[k - 1], "BETWEEN") ? k - 2 : k - 4;   /* x [NOT] BETWEEN ? AND ? */
            b -= b > 0 && is_word(&t[b], "NOT");
            a = operand_end(t, n, b, -1, 0);
        }
        else if (k + 2 < n && is_word(&t[k + 1 + is_word(&t[k + 1], "NOT")], "BETWEEN"))      /* ? [NOT] BETWEEN x AND y */
            a = k + 2 + is_word(&t[k + 1], "NOT"), b = operand_end(t, n, a, 1, 0);
        else if (j >= 3 && is_op(&t[j - 1], "(") && is_word(&t[j - 2], "IN")) {
            b = j - 3;                                           /* x [NOT] IN (?, ...) */
            b -= b > 0 && is_word(&t[b], "NOT");
            a = operand_end(t, n, b, -1, 0);
        }
        else if (k >= 2 && is_word(&t[k - 2], "CAST") && is_op(&t[k - 1], "(") && k + 2 < n && is_word(&t[k + 1], "AS")) {
            char d[64];                                          /* CAST(? AS type) */
            snprintf(d, sizeof d, "%.*s", (int)(t[matching(t, n, k - 1, 1)].s - t[k + 2].s), t[k + 2].s);
            kind = kind_of(d, SQLITE_NULL, &lens[idx], &scales[idx]);
        }
        else if (k >= 2 && is_op(&t[k - 1], "(") && call_kind(t, n, k - 2) >= 0) kind = call_kind(t, n, k - 2);
        else if (values && depth == 1 && (is_op(&t[k - 1], "(") || is_op(&t[k - 1], ","))) {
            int c = list;                                        /* the item-th name of the column list */
            for (int m = 0; c >= 0 && c < n && !is_op(&t[c], ")"); c++)
                if (t[c].k == 'i' && m++ == item) break;
            if (c >= 0 && c < n && t[c].k == 'i') col = &t[c];
            else if (list < 0) kind = position_kind(r->c->db, schema, table, item, &lens[idx], &scales[idx]);
        }
        int plain = a >= 0 && b >= a;                            /* a column's name (schema.table.column) */
        for (int m = a; plain && m <= b; m++) plain = t[m].k == 'i' || is_op(&t[m], ".");
        if (plain) col = &t[b];
        if (col) kind = column_kind(r->c->db, t, n, col, &lens[idx], &scales[idx]);
        if (kind < 0 && a >= 0 && b >= a)                        /* an expression, or a derived table's column */
            kind = operand_kind(r->c->db, sqlite3_sql(r->st), t, n, a, b, &lens[idx], &scales[idx]);
        kinds[idx] = kind;
    }
    for (int i = 0; i < r->npar; i++) {
        memset(&out[i], 0, sizeof out[i]);
        fill_type(&out[i], &r->pars[i], kinds[i + 1] < 0 ? K_VARCHAR : kinds[i + 1], lens[i + 1], scales[i + 1]);
        out[i].isNullable = 1;
        out[i].pmType = 240;                                     /* input */
        if (r->pars[i].kind >= K_BLOB) out[i].lobLocator = new_locator(r, r->pars[i].kind, 1)->id;
        if (r->pars[i].kind == K_XML) out[i].xmlLocatorType = LOC_DBCLOB;
    }
    free(t); free(kinds); free(lens); free(scales);
}

/* This family's catalog SQL for SQLite: QSYS2.<view> and SYSIBM.<view> (or with '/') become the
   temporary tables catalog.c fills, CURRENT_SERVER the relational database's name, the special
   registers of the time the local time (REGISTER), CAST(x AS DATE), TIME or TIMESTAMP DATE(x) ...
   (SQLite's CAST gives a number), and FOR FETCH ONLY / FOR READ ONLY are dropped.
   NULL when the text has none of them. */
static char *translate(conn_t *c, const char *q)
{
    tok_t *t;
    int n = tokenize(q, &t), changed = 0, as = -1, e;
    size_t cap = strlen(q) + 64 * (size_t)n + 1, len = 0;
    char *o = malloc(cap);
    const char *prev = q;
    for (int k = 0; k < n; k++) {
        const tok_t *a = &t[k];
        if (k == as) { prev = t[k + 1].s + t[k + 1].n; k++; continue; }    /* AS DATE of a CAST read as DATE(x) */
        len += (size_t)snprintf(o + len, cap - len, "%.*s", (int)(a->s - prev), prev);
        prev = a->s + a->n;
        if ((is_word(a, "QSYS2") || is_word(a, "SYSIBM")) && k + 2 < n && (is_op(&t[k + 1], ".") || is_op(&t[k + 1], "/"))
            && t[k + 2].k == 'i' && t[k + 2].s[-1] != '"') {
            char name[160];
            snprintf(name, sizeof name, "%.*s_%.*s", a->n, a->s, t[k + 2].n, t[k + 2].s);
            for (char *p = name; *p; p++) *p = (char)toupper((unsigned char)*p);
            if (cwbdc_catalog(c->db, name)) {
                len += (size_t)snprintf(o + len, cap - len, "temp.%s", name);
                prev = t[k + 2].s + t[k + 2].n;
                k += 2; changed = 1;
                continue;
            }
        }
        else if (is_word(a, "CURRENT_SERVER")) {
            len += (size_t)snprintf(o + len, cap - len, "'%s'", c->rdb);
            changed = 1;
            continue;
        }
        int reg = -1;
        for (int i = 0; i < 3 && reg < 0; i++) {
            char w[24];
            snprintf(w, sizeof w, "CURRENT_%s", REGISTER[i][0]);
            if (is_word(a, w) || (is_word(a, "CURRENT") && k + 1 < n && is_word(&t[k + 1], REGISTER[i][0]))) reg = i;
        }
        if (reg >= 0) {
            k += is_word(a, "CURRENT");
            len += (size_t)snprintf(o + len, cap - len, "%s", REGISTER[reg][1]);
            prev = t[k].s + t[k].n;
            changed = 1;
            continue;
        }
        if (is_word(a, "CAST") && k + 1 < n && is_op(&t[k + 1], "(") && (e = matching(t, n, k + 1, 1)) > k + 3
            && is_word(&t[e - 2], "AS") && is_one_of(&t[e - 1], "DATE TIME TIMESTAMP")) {
            len += (size_t)snprintf(o + len, cap - len, "%.*s", t[e - 1].n, t[e - 1].s);
            as = e - 2; changed = 1;
            continue;
        }
        if (is_word(a, "FOR") && k + 2 < n && (is_word(&t[k + 1], "FETCH") || is_word(&t[k + 1], "READ")) && is_word(&t[k + 2], "ONLY")) {
            prev = t[k + 2].s + t[k + 2].n;
            k += 2; changed = 1;
            continue;
        }
        len += (size_t)snprintf(o + len, cap - len, "%.*s", a->n, a->s);
    }
    snprintf(o + len, cap - len, "%s", prev);
    free(t);
    if (!changed) { free(o); return NULL; }
    return o;
}

/* ---------------------------------------------------------------- procedures (proc.c) */

/* A CALL's markers take the mode and type of the procedure's parameter in their place. */
static void describe_call(req_t *r, MpDcHostColumnInfo *out)
{
    tok_t *t;
    int n = tokenize(r->call, &t), k = 0, depth = 0, item = 0, m = 0;
    char name[160] = "";
    int *arg = calloc(r->npar + 1, sizeof *arg);
    while (k < n && !is_word(&t[k], "CALL")) k++;
    if (k + 1 < n) {
        k += k + 3 < n && is_op(&t[k + 2], ".") ? 3 : 1;         /* schema.name: the name */
        snprintf(name, sizeof name, "%.*s", t[k].n, t[k].s);
        if (t[k].s[-1] != '"') for (char *c = name; *c; c++) *c = (char)toupper((unsigned char)*c);
    }
    for (; k < n; k++) {
        if (is_op(&t[k], "(") && ++depth == 1) item = 0;
        else if (is_op(&t[k], ")")) depth--;
        else if (depth == 1 && is_op(&t[k], ",")) item++;
        else if (depth == 1 && t[k].k == 'm' && m < r->npar) arg[m++] = item;
    }
    sqlite3_stmt *q = NULL;
    sqlite3_prepare_v2(r->c->db, "SELECT ROWTYPE, TYPENAME || CASE WHEN LENGTH > 0 THEN '(' || LENGTH || ',' || SCALE || ')' ELSE '' END"
                       " FROM " PROC_PARMS " WHERE PROCNAME = ?1 AND ORDINAL = ?2", -1, &q, NULL);
    for (int i = 0; i < r->npar; i++) {
        uint32_t len = 0, scale = 0;
        int kind = K_VARCHAR, mode = 1;
        if (q) {
            sqlite3_reset(q);
            sqlite3_bind_text(q, 1, name, -1, SQLITE_STATIC);
            sqlite3_bind_int(q, 2, arg[i] + 1);
            if (sqlite3_step(q) == SQLITE_ROW) {
                mode = sqlite3_column_int(q, 0);
                kind = kind_of((const char *)sqlite3_column_text(q, 1), SQLITE_NULL, &len, &scale);
            }
        }
        memset(&out[i], 0, sizeof out[i]);
        fill_type(&out[i], &r->pars[i], kind, len, scale);
        out[i].isNullable = 1;
        out[i].pmType = mode == 4 ? 241 : mode == 2 ? 242 : 240;
        r->pars[i].mode = (uint8_t)mode;
    }
    sqlite3_finalize(q);
    free(t); free(arg);
}

static void free_outs(req_t *r)
{
    for (int i = 0; i < r->nouts; i++) free(r->outs[i]);
    free(r->outs); r->outs = NULL; r->nouts = 0;
}

static void *keep_out(req_t *r, size_t n)
{
    r->outs = realloc(r->outs, (r->nouts + 1) * sizeof *r->outs);
    return r->outs[r->nouts++] = calloc(1, n + 2);
}

/* A marker's value for proc.c: text converted to UTF-8 in memory the request keeps. */
static void to_procval(req_t *r, const MpDcData *d, procval *v)
{
    memset(v, 0, sizeof *v);
    v->type = SQLITE_INTEGER;
    if (d->indicator < 0) { v->type = SQLITE_NULL; return; }
    switch (d->pcType) {
    case PC_SHORT: case PC_BOOLEAN: v->i = d->v.i16; break;
    case PC_USHORT: v->i = d->v.u16; break;
    case PC_LONG: v->i = d->v.i32; break;
    case PC_ULONG: v->i = d->v.u32; break;
    case PC_BIGINT: case PC_UBIGINT: v->i = d->v.i64; break;
    case PC_UTINYINT: case PC_BIT: v->i = d->v.u8; break;
    case PC_TINYINT: v->i = d->v.i8; break;
    case PC_FLOAT: v->type = SQLITE_FLOAT; v->f = d->v.f; break;
    case PC_DOUBLE: v->type = SQLITE_FLOAT; v->f = d->v.d; break;
    case PC_BINARY: case PC_CHAR: case PC_DATAXFER: v->type = SQLITE_BLOB; v->p = d->pointer ? d->pointer : ""; v->n = (int)d->v.length; break;
    default: {
        WCH *w = dup16(d->pointer ? d->pointer : (void *)t_none, d->pointer ? d->v.length : 0);
        char *u = keep_out(r, d->v.length * 2 + 8);
        to8(w, u, d->v.length * 2 + 8);
        free(w);
        v->type = SQLITE_TEXT; v->p = u; v->n = (int)strlen(u);
    }
    }
}

/* A value proc.c gave back, into the marker's MpDcData in its C type; text and bytes stay the
   request's until its next execute. */
static void from_procval(req_t *r, const procval *v, MpDcData *d, const col_t *col)
{
    if (v->type == 0 || v->type == SQLITE_NULL) { d->indicator = -1; return; }
    d->indicator = 0;
    int64_t i = v->type == SQLITE_INTEGER ? v->i : v->type == SQLITE_FLOAT ? (int64_t)v->f : v->p ? atoll(v->p) : 0;
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
    double f = v->type == SQLITE_FLOAT ? v->f : v->type == SQLITE_INTEGER ? (double)v->i : v->p ? atof(v->p) : 0;
    uselocale(was); freelocale(c);
    switch (d->pcType) {
    case PC_SHORT: case PC_BOOLEAN: d->v.i16 = (int16_t)i; return;
    case PC_LONG: d->v.i32 = (int32_t)i; return;
    case PC_BIGINT: d->v.i64 = i; return;
    case PC_FLOAT: d->v.f = (float)f; return;
    case PC_DOUBLE: d->v.d = f; return;
    case PC_BINARY: case PC_CHAR: case PC_DATAXFER:
        d->pointer = memcpy(keep_out(r, (size_t)v->n), v->p, (size_t)v->n);
        d->v.length = (uint32_t)v->n;
        return;
    }
    char b[64];
    const char *text = b;
    if (v->type == SQLITE_INTEGER && col->kind == K_DEC)
        snprintf(b, sizeof b, "%lld%s%.*s", (long long)i, col->scale ? "." : "", (int)col->scale, "0000000000000000000000000000000");
    else if (v->type == SQLITE_INTEGER) snprintf(b, sizeof b, "%lld", (long long)i);
    else if (v->type == SQLITE_FLOAT) {
        locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
        snprintf(b, sizeof b, col->kind == K_DEC ? "%.*f" : "%.*g", col->kind == K_DEC ? (int)col->scale : 17, f);
        uselocale(was); freelocale(c);
    }
    else text = v->p;
    size_t n = strlen(text);
    WCH *w = keep_out(r, (n + 1) * sizeof(WCH));
    to16(text, w, n + 2);
    d->pointer = w;
    d->v.length = (uint32_t)(u16len(w) * sizeof(WCH));
}

static int step(req_t *r);

static void drop_sets(req_t *r)
{
    while (r->set < r->nsets) sqlite3_finalize(r->sets[r->set++]);
    free(r->sets); r->sets = NULL; r->nsets = r->set = 0;
}

/* A CALL's next result set becomes the request's cursor, the one read before is closed: its
   number of columns, 0 when none is left, -1 on an error. */
static int next_set(req_t *r)
{
    sqlite3_finalize(r->st);
    r->st = r->set < r->nsets ? r->sets[r->set++] : NULL;
    r->ncols = r->st ? sqlite3_column_count(r->st) : 0;
    r->pending = r->done = 0;
    free(r->cols); free(r->info);
    r->cols = calloc(r->ncols + 1, sizeof *r->cols);
    r->info = calloc(r->ncols + 1, sizeof *r->info);
    r->rowsPerBlock = (int)(32 * 1024 / (sizeof(MpDcData) * (r->ncols + 1) + 16));
    if (r->st && (r->pending = step(r)) < 0) { r->pending = 0; return -1; }
    return r->ncols;
}

/* #503 6 of CREATE/DROP PROCEDURE or CALL: proc.c runs it; a CALL gives back its OUT and INOUT
   values into the markers' MpDcData, its return value into returnValue, and its result sets, the
   first one open as the request's cursor (numberOfColumns; close cursor opens the next). */
static int run_call(req_t *r, MpDcExecute *e, MpDcData *v, uint32_t count)
{
    char *err = NULL, *sql = NULL;
    int code = 0, rc;
    free_outs(r);
    drop_sets(r);
    next_set(r);
    e->rowsAffected = 0; e->returnValue = 0; e->numberOfColumns = 0;
    if (r->callKind == 1) rc = proc_ddl(r->c->db, r->call, &err, &code);
    else {
        procval *vals = calloc(r->npar + 1, sizeof *vals);
        procresult res;
        for (int i = 0; v && i < r->npar && i < (int)count; i++) to_procval(r, &v[i], &vals[i + 1]);
        sql = malloc(strlen(r->call) + 8);
        sprintf(sql, "? = %s", r->call);                       /* marker 0: the return value */
        rc = proc_call(r->c->db, sql, r->npar + 1, vals, &res, &err, &code);
        if (rc == SQLITE_OK) {
            if (res.out[0].type == SQLITE_INTEGER) e->returnValue = (int32_t)res.out[0].i;
            for (int i = 0; v && i < r->npar && i < (int)count; i++)
                if (r->pars[i].mode != 1) from_procval(r, &res.out[i + 1], &v[i], &r->pars[i]);
            r->sets = res.sets; r->nsets = res.nsets;
            res.sets = NULL; res.nsets = 0;
            proc_free(&res);
        }
        free(vals); free(sql);
    }
    if (rc == SQLITE_OK) {
        int k = next_set(r);
        e->numberOfColumns = k > 0 ? (uint32_t)k : 0;
        return k < 0 ? r->err.rc : 0;
    }
    if (rc == SQLITE_INTERRUPT) { sqlite3_free(err); return sql_fail(&r->err, r->c->db); }
    fail(&r->err, RC_SQL_ERROR, T_HOST, code < 0 ? code : -1, code == -204 ? "42704" : code == -440 ? "42884" : code == -454 ? "42723"
         : code == -104 ? "42601" : "HY000", err ? err : sqlite3_errmsg(r->c->db));
    sqlite3_free(err);
    return r->err.rc;
}

/* ---------------------------------------------------------------- running */

static void unprepare(req_t *r)
{
    drop_sets(r);
    sqlite3_finalize(r->st);
    r->st = NULL;
    free(r->call); r->call = NULL;
    free_outs(r);
    free(r->cols); free(r->pars); free(r->info);
    free_locators(r, 0);
    r->cols = r->pars = NULL; r->info = NULL;
    r->ncols = r->npar = r->pending = r->done = 0;
    free_names(r);
}

static int bind(req_t *r, const MpDcData *v, uint32_t count)
{
    sqlite3_reset(r->st);
    sqlite3_clear_bindings(r->st);
    r->pending = r->done = 0;
    for (uint32_t i = 0; v && i < count && (int)i < r->npar; i++) {
        const MpDcData *d = &v[i];
        int p = (int)i + 1, rc;
        if (d->indicator == -7) continue;                       /* unassigned: keep_unassigned */
        int t = d->hostType & ~1, isLoc = d->pcType == PC_LONG && (t == LOC_BLOB || t == LOC_CLOB || t == LOC_DBCLOB || t == LOC_XML);
        loc_t *l = d->indicator >= 0 && isLoc ? locator(r, d->v.u32) : NULL;
        if (d->indicator < 0) rc = sqlite3_bind_null(r->st, p);
        else if (l) {                                           /* the value written to the locator */
            WCH half = l->half;                                 /* its end kept half a pair: write_lob */
            l->half = 0;
            if (half) { l->n = 0; return fail(&r->err, 32400, T_CONV, 32400, "22021", "Character not convertible."); }
            rc = l->type == LOC_BLOB ? sqlite3_bind_blob(r->st, p, l->b ? (void *)l->b : "", (int)l->n, SQLITE_TRANSIENT)
               : l->type == LOC_XML ? sqlite3_bind_text(r->st, p, l->b ? (char *)l->b : "", (int)l->n, SQLITE_TRANSIENT)
               : sqlite3_bind_text16(r->st, p, l->b ? (void *)l->b : t_none, (int)l->n, SQLITE_TRANSIENT);
            l->n = 0;                                           /* the next execute writes anew */
        }
        else if (isLoc) return r->err.rc;                       /* not a locator of this request */
        else switch (d->pcType) {
            case PC_SHORT: rc = sqlite3_bind_int(r->st, p, d->v.i16); break;
            case PC_USHORT: rc = sqlite3_bind_int(r->st, p, d->v.u16); break;
            case PC_LONG: rc = sqlite3_bind_int(r->st, p, d->v.i32); break;
            case PC_ULONG: rc = sqlite3_bind_int64(r->st, p, d->v.u32); break;
            case PC_BIGINT: rc = sqlite3_bind_int64(r->st, p, d->v.i64); break;
            case PC_UBIGINT: rc = sqlite3_bind_int64(r->st, p, (int64_t)d->v.u64); break;
            case PC_UTINYINT: rc = sqlite3_bind_int(r->st, p, d->v.u8); break;
            case PC_TINYINT: rc = sqlite3_bind_int(r->st, p, d->v.i8); break;
            case PC_BIT: rc = sqlite3_bind_int(r->st, p, d->v.u8 != 0); break;
            case PC_BOOLEAN: rc = sqlite3_bind_int(r->st, p, d->v.i16 != 0); break;
            case PC_FLOAT: rc = sqlite3_bind_double(r->st, p, d->v.f); break;
            case PC_DOUBLE: rc = sqlite3_bind_double(r->st, p, d->v.d); break;
            case PC_BINARY: case PC_CHAR: case PC_DATAXFER:
                rc = sqlite3_bind_blob(r->st, p, d->pointer ? d->pointer : "", (int)d->v.length, SQLITE_TRANSIENT); break;
            default:
                if ((r->pars[i].kind == K_DEC || r->pars[i].kind == K_DECFLOAT) && d->pointer) {   /* a decimal's text: a number, as its column would take it */
                    char b[64], *e;
                    size_t m = d->v.length / sizeof(WCH) < 63 ? d->v.length / sizeof(WCH) : 63;
                    for (size_t c = 0; c < m; c++) b[c] = (char)((const WCH *)d->pointer)[c];
                    b[m] = 0;
                    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
                    double f = strtod(b, &e);
                    uselocale(was); freelocale(c);
                    long long w = (errno = 0, strtoll(b, NULL, 10));     /* a whole one exactly, where an int64 holds it */
                    if (m && !*e && (r->pars[i].kind == K_DEC || !strpbrk(b, "nN"))) {   /* a DECFLOAT's NaN or Infinity stays text */
                        rc = strpbrk(b, ".eE") || errno ? sqlite3_bind_double(r->st, p, f) : sqlite3_bind_int64(r->st, p, w);
                        break;
                    }
                }
                rc = sqlite3_bind_text16(r->st, p, d->pointer ? d->pointer : (void *)t_none, (int)d->v.length, SQLITE_TRANSIENT);
        }
        if (rc != SQLITE_OK) return sql_fail(&r->err, r->c->db);
    }
    return 0;
}

/* A marker sent unassigned (indicator -7: the command builder's unchanged SET values) leaves its
   column as it is: for this execute, the statement with each `col = ?` so marked read as
   `col = col`, the other markers numbered as they were. */
static int keep_unassigned(req_t *r, const MpDcData *v, uint32_t count)
{
    int any = 0, top = 0;
    for (uint32_t i = 0; v && i < count && (int)i < r->npar; i++) any |= v[i].indicator == -7;
    if (!any) return 0;
    tok_t *t;
    const char *q = sqlite3_sql(r->st), *prev = q;
    int n = tokenize(q, &t);
    size_t cap = strlen(q) + 140 * (size_t)n + 1, len = 0;
    char *o = malloc(cap), name[128];
    for (int k = 0; k < n; k++) {
        if (t[k].k != 'm') continue;
        len += (size_t)snprintf(o + len, cap - len, "%.*s", (int)(t[k].s - prev), prev);
        prev = t[k].s + t[k].n;
        snprintf(name, sizeof name, "%.*s", t[k].n, t[k].s);
        int p = t[k].n == 1 ? top + 1 : sqlite3_bind_parameter_index(r->st, name);
        if (p > top) top = p;
        if (p >= 1 && p <= (int)count && p <= r->npar && v[p - 1].indicator == -7 && k >= 2 && is_op(&t[k - 1], "=") && t[k - 2].k == 'i')
            len += (size_t)snprintf(o + len, cap - len, "\"%.*s\"", t[k - 2].n, t[k - 2].s);
        else if (t[k].n == 1) len += (size_t)snprintf(o + len, cap - len, "?%d", p);
        else len += (size_t)snprintf(o + len, cap - len, "%s", name);
    }
    snprintf(o + len, cap - len, "%s", prev);
    sqlite3_stmt *st = NULL;
    int rc = sqlite3_prepare_v2(r->c->db, o, -1, &st, NULL);
    free(o); free(t);
    if (rc != SQLITE_OK) return sql_fail(&r->err, r->c->db);
    r->st = st;
    return 0;
}

static int step(req_t *r)
{
    int rc = sqlite3_step(r->st);
    if (rc == SQLITE_ROW) return 1;
    r->done = 1;
    if (rc == SQLITE_DONE) return 0;
    sql_fail(&r->err, r->c->db);
    sqlite3_reset(r->st);
    return -1;
}

static void cell(req_t *r, int j, MpDcData *d)
{
    sqlite3_stmt *st = r->st;
    int kind = r->cols[j].kind, vt = sqlite3_column_type(st, j);
    memset(d, 0, sizeof *d);
    d->pcType = KT[kind].pc;
    d->hostType = KT[kind].sqlType;
    if (vt == SQLITE_NULL) { d->indicator = -1; return; }
    if (kind >= K_BLOB) {                                       /* the value behind a new locator */
        loc_t *l = new_locator(r, kind, 0);
        WCH h[32] = { 0xFEFF };                                 /* XML in CCSID 1200: byte-order mark, declaration */
        if (kind == K_XML) {
            to16(strncmp((const char *)sqlite3_column_text(st, j), "<?xml", 5) ? "<?xml version=\"1.0\"?>" : "", h + 1, 31);
            put(l, 0, h, u16len(h) * sizeof(WCH));
        }
        const void *v = kind == K_BLOB ? sqlite3_column_blob(st, j) : sqlite3_column_text16(st, j);
        put(l, l->n, v ? v : "", (size_t)(kind == K_BLOB ? sqlite3_column_bytes(st, j) : sqlite3_column_bytes16(st, j)));
        d->v.u32 = l->id;
        return;
    }
    switch (d->pcType) {
    case PC_SHORT: case PC_BOOLEAN: d->v.i16 = (int16_t)sqlite3_column_int(st, j); break;
    case PC_LONG: d->v.i32 = sqlite3_column_int(st, j); break;
    case PC_BIGINT: d->v.i64 = sqlite3_column_int64(st, j); break;
    case PC_FLOAT: d->v.f = (float)sqlite3_column_double(st, j); break;
    case PC_DOUBLE: d->v.d = sqlite3_column_double(st, j); break;
    case PC_BINARY: {
        int n = sqlite3_column_bytes(st, j);
        d->pointer = malloc(n + 1);
        memcpy(d->pointer, sqlite3_column_blob(st, j), n);
        d->v.length = n;
        break;
    }
    default:
        if ((kind == K_DEC || kind == K_DECFLOAT) && vt != SQLITE_TEXT) {   /* a decimal in its scale */
            char b[64]; WCH w[64];
            locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
            if (kind == K_DECFLOAT && vt == SQLITE_FLOAT)       /* the digits a double holds */
                snprintf(b, sizeof b, "%.16g", sqlite3_column_double(st, j));
            else if (vt == SQLITE_INTEGER)
                snprintf(b, sizeof b, "%lld%s%.*s", (long long)sqlite3_column_int64(st, j),
                         r->cols[j].scale ? "." : "", (int)r->cols[j].scale, "0000000000000000000000000000000");
            else {                                              /* within the 15 digits a double holds */
                double v = sqlite3_column_double(st, j);
                int keep = 15;
                for (double m = v < 0 ? -v : v; m >= 1 && keep; m /= 10) keep--;
                snprintf(b, sizeof b, "%.*f", (int)r->cols[j].scale < keep ? (int)r->cols[j].scale : keep, v);
            }
            uselocale(was); freelocale(c);
            to16(b, w, 64);
            d->v.length = (uint32_t)(u16len(w) * sizeof(WCH));
            d->pointer = dup16(w, d->v.length);
        } else {
            const void *s = sqlite3_column_text16(st, j);
            d->v.length = (uint32_t)sqlite3_column_bytes16(st, j);
            d->pointer = dup16(s, d->v.length);
        }
    }
}

static void release(rd_t *rd)
{
    for (uint32_t i = 0; rd->cells && i < rd->rows * rd->cols; i++) free(rd->cells[i].pointer);
    free(rd->cells);
    rd->cells = NULL; rd->rows = rd->cols = 0;
}

/* A block of rows: the row stepped at open first, then up to the block's number of rows. */
static int fetch(req_t *r, MpDcFetch *f)
{
    rd_t *rd = f->resultData;
    release(rd);
    free_locators(r, 1);
    rd->cols = (uint32_t)r->ncols;
    rd->cells = calloc((size_t)r->rowsPerBlock * r->ncols + 1, sizeof(MpDcData));
    f->rowsFetched = 0;
    while ((int)rd->rows < r->rowsPerBlock) {
        int s = r->pending ? 1 : r->done ? 0 : step(r);
        r->pending = 0;
        if (s < 0) return r->err.rc;
        if (s == 0) break;
        int over = 0;                                           /* a value past its INTEGER or SMALLINT (arithmetic) */
        for (int j = 0; j < r->ncols; j++) {
            sqlite3_int64 v = sqlite3_column_type(r->st, j) == SQLITE_INTEGER ? sqlite3_column_int64(r->st, j) : 0;
            over |= r->cols[j].kind == K_INT ? v != (int32_t)v : r->cols[j].kind == K_SMALL && v != (int16_t)v;
        }
        if (over && rd->rows) { r->pending = 1; break; }       /* the rows before it first */
        if (over) return fail(&r->err, RC_SQL_ERROR, T_HOST, -802, "22003", "Data conversion or data mapping error.");
        for (int j = 0; j < r->ncols; j++) cell(r, j, &rd->cells[rd->rows * rd->cols + j]);
        rd->rows++;
    }
    f->rowsFetched = rd->rows;
    return rd->rows ? 0 : RC_END_OF_DATA;
}

/* Autocommit off starts a transaction; commit and rollback end it and start the next one when
   the mode they are given is still off. */
static int transact(req_t *r, const char *end, const MpDcTransaction *t)
{
    sqlite3 *db = r->c->db;
    if (end && !sqlite3_get_autocommit(db) && sqlite3_exec(db, end, NULL, NULL, NULL) != SQLITE_OK)
        return sql_fail(&r->err, db);
    if (t && t->autoCommitMode == 0 && sqlite3_get_autocommit(db) && sqlite3_exec(db, "BEGIN", NULL, NULL, NULL) != SQLITE_OK)
        return sql_fail(&r->err, db);
    return 0;
}

/* ---------------------------------------------------------------- entry points */

/* #500: a connection handle. Handles are never reused, so a stale one never names another. */
void *DcDnConnectionCreate(void) { return calloc(1, sizeof(conn_t)); }

static void disconnect(conn_t *c)
{
    for (req_t *r = c->reqs; r; r = r->next) { unprepare(r); r->c = NULL; }
    c->reqs = NULL;
    sqlite3_close_v2(c->db);
    c->db = NULL;
}

/* #501 */
void DcDnConnectionDestroy(conn_t *c) { if (c) disconnect(c); }

/* #507 */
void DcDnGetConstants(MpDcConstants *k)
{
    static const int32_t v[21] = {
        8409, 8410,             /* connection timed out, user timeout (return codes) */
        10, 256,                /* longest user ID, password (characters, twice the limit) */
        30, 3600,               /* connect timeout: default, most (seconds) */
        10, 18,                 /* longest system object name, relational database name */
        1200,                   /* client Unicode code page */
        6100, 6101, 6102, 6103, 6104, 6105, 6106, 6107, 6108, 6109, 6110, 6111 };   /* conversion codes */
    WCH w[32];
    memcpy(k->v, v, sizeof v);
    to16("stand-in 1.0", w, 32);
    k->CWBDC_DLL_FILE_VERSION = dup16(w, u16len(w) * sizeof(WCH));     /* freed by the marshaller */
}

/* #502: operations of a connection */
int DcDnConnect(int fn, conn_t *c, void *parms)
{
    switch (fn) {
    case 0: {                                                   /* connect */
        MpDcConnection *p = parms;
        char host[256], rdb[64], path[1200], msg[400];
        const char *dir = getenv("CWBDC_DATA");
        to8(p->DataSource, host, sizeof host);
        to8(p->Database, rdb, sizeof rdb);
        if (!cwbdc_is_system(host)) {
            snprintf(msg, sizeof msg, "Host '%s' not reached: this stand-in serves 127.0.0.1 (localhost) and $CWBDC_SYSTEMS only.", host);
            return fail(&c->err, RC_COMM_ERROR, T_COMM, 8002, "08001", msg);
        }
        if (!dir || !*dir) dir = getenv("TMPDIR");
        snprintf(path, sizeof path, "%s/%s.db", dir && *dir ? dir : "/tmp", *rdb ? rdb : "LOCAL");
        if (sqlite3_open_v2(path, &c->db, SQLITE_OPEN_READWRITE | SQLITE_OPEN_CREATE, NULL) != SQLITE_OK) {
            snprintf(msg, sizeof msg, "Relational database %s not available: %s", *rdb ? rdb : "LOCAL", sqlite3_errmsg(c->db));
            sqlite3_close(c->db);
            c->db = NULL;
            return fail(&c->err, RC_SQL_ERROR, T_HOST, -30061, "08004", msg);
        }
        sqlite3_busy_timeout(c->db, 5000);
        sqlite3_exec(c->db, EXPRTYPE_TABLE, NULL, NULL, NULL);
        datetime_server_functions(c->db);
        sqlite3_create_function(c->db, "cwbdc_coltype", 2, SQLITE_UTF8 | SQLITE_DETERMINISTIC, NULL, coltype, NULL, NULL);
        for (int i = 0; i < 63 && (c->rdb[i] = (char)toupper((unsigned char)(*rdb ? rdb : "LOCAL")[i])); i++) ;
        p->ServerVersion = 0x070100;
        p->JobCCSID = 1208;
        return 0;
    }
    case 1: {                                                   /* create request */
        if (!c->db) return fail(&c->err, RC_NO_CONNECTION, T_LOCAL, RC_NO_CONNECTION, "08003", "Not connected.");
        req_t *r = calloc(1, sizeof *r);
        r->c = c; r->next = c->reqs; c->reqs = r;
        ((MpDcRequestHandle *)parms)->request = r;
        return 0;
    }
    case 2: {                                                   /* destroy request */
        req_t *r = ((MpDcRequestHandle *)parms)->request, **p = &c->reqs;
        while (*p && *p != r) p = &(*p)->next;
        if (!*p) return 0;                                      /* already gone with the connection */
        *p = r->next;
        unprepare(r);
        free(r);
        return 0;
    }
    case 3: return error_info(&c->err, parms);
    case 4: disconnect(c); return 0;
    case 6: return c->db ? 0 : RC_NO_CONNECTION;                /* is alive */
    }
    return fail(&c->err, RC_NOT_AVAILABLE, T_LOCAL, RC_NOT_AVAILABLE, "HY000", "Function not available in the stand-in.");
}

static double now(void)
{
    struct timespec t;
    clock_gettime(CLOCK_MONOTONIC, &t);
    return t.tv_sec + t.tv_nsec / 1e9;
}

static int expired(void *deadline) { return now() > *(double *)deadline; }

/* #503: operations of a request */
static int request(int fn, req_t *r, void *p1, void *p2)
{
    if (fn == 0) return error_info(&r->err, p1);
    if (fn == 21) { ((MpDcErrorCodeInfo *)p1)->errorClass = r->err.cls; ((MpDcErrorCodeInfo *)p1)->errorCode = r->err.code; return 0; }
    if (!r->c) return fail(&r->err, RC_NO_CONNECTION, T_LOCAL, RC_NO_CONNECTION, "08003", "Not connected.");
    if (!r->st && !r->call && (fn == 2 || fn == 3 || fn == 4 || fn == 6 || fn == 9 || fn == 17))
        return fail(&r->err, RC_SQL_ERROR, T_HOST, -518, "07003", "No statement is prepared.");
    switch (fn) {
    case 1: {                                                   /* prepare */
        MpDcPrepare *p = p1;
        unprepare(r);
        size_t n8 = u16len(p->statement) * 3 + 8;
        char *q = malloc(n8), *tr;
        to8(p->statement, q, n8);
        if ((r->callKind = proc_kind(q))) {                     /* run by proc.c at execute */
            tok_t *t;
            int n = tokenize(q, &t);
            for (int k = 0; r->callKind == 2 && k < n; k++) r->npar += t[k].k == 'm';
            free(t);
            r->call = q;
            r->cols = calloc(1, sizeof *r->cols);
            r->pars = calloc(r->npar + 1, sizeof *r->pars);
            r->info = calloc(1, sizeof *r->info);
            p->numberOfColumns = 0;
            return 0;
        }
        tr = translate(r->c, q);
        int rc = tr ? sqlite3_prepare_v2(r->c->db, tr, -1, &r->st, NULL) : sqlite3_prepare16_v2(r->c->db, p->statement, -1, &r->st, NULL);
        free(q); free(tr);
        if (rc != SQLITE_OK)
            return sql_fail(&r->err, r->c->db);
        if (!r->st) return fail(&r->err, RC_SQL_ERROR, T_HOST, -198, "42617", "The statement is empty.");
        r->ncols = sqlite3_column_count(r->st);
        r->npar = sqlite3_bind_parameter_count(r->st);
        r->cols = calloc(r->ncols + 1, sizeof *r->cols);
        r->pars = calloc(r->npar + 1, sizeof *r->pars);
        r->info = calloc(r->ncols + 1, sizeof *r->info);
        p->numberOfColumns = (uint32_t)r->ncols;
        return 0;
    }
    case 2: describe_columns(r); memcpy(p1, r->info, r->ncols * sizeof *r->info); return 0;
    case 3: if (r->call) describe_call(r, p1); else describe_parameters(r, p1); return 0;
    case 4: return fetch(r, p1);
    case 5: return transact(r, NULL, p1);                       /* start transaction */
    case 6: {                                                   /* execute */
        MpDcExecute *e = p1;
        if (r->call) return run_call(r, e, p2, e->numberOfParameters);
        sqlite3_stmt *prepared = r->st;
        int rc = keep_unassigned(r, p2, e->numberOfParameters), before = sqlite3_total_changes(r->c->db), s = 0;
        if (!rc) rc = bind(r, p2, e->numberOfParameters);
        while (!rc && (s = step(r)) > 0) ;
        sqlite3_reset(r->st);
        e->rowsAffected = sqlite3_total_changes(r->c->db) - before;
        if (r->st != prepared) { sqlite3_finalize(r->st); r->st = prepared; }
        return rc ? rc : s < 0 ? r->err.rc : 0;
    }
    case 10:                                                    /* close cursor; a CALL's next result set opens */
        ((MpDcClose *)p1)->numberOfColumns = 0;
        if (r->call) {
            if (((MpDcClose *)p1)->option == 1) drop_sets(r);
            int k = next_set(r);
            ((MpDcClose *)p1)->numberOfColumns = k > 0 ? (uint32_t)k : 0;
            return k < 0 ? r->err.rc : 0;
        }
        /* fall through */
    case 8:                                                     /* reset */
        if (r->st) sqlite3_reset(r->st);
        r->pending = r->done = 0;
        return 0;
    case 9: {                                                   /* open cursor */
        MpDcOpen *o = p1;
        int rc = bind(r, p2, o->numberOfParameters), s;
        uint32_t kb = o->blockSize ? o->blockSize : 32;
        if (rc) return rc;
        r->rowsPerBlock = (int)(kb * 1024 / (sizeof(MpDcData) * (r->ncols + 1) + 16));
        if (r->rowsPerBlock < 1) r->rowsPerBlock = 1;
        if ((s = step(r)) < 0) return r->err.rc;
        r->pending = s;
        return 0;
    }
    case 14: return transact(r, "COMMIT", p1);
    case 23: sqlite3_interrupt(r->c->db); return 0;             /* cancel: the running statement stops */
    case 15: return transact(r, "ROLLBACK", p1);
    case 17: ((MpDcGetParameterCount *)p1)->count = (uint32_t)r->npar; return 0;
    case 18: return write_lob(r, p1);
    case 19: { MpDcReadLob *l = p1;
        return read_lob(r, l->lobLocator, l->offset, l->length, &l->data, &l->dataLength, &l->amountRead, &l->actualSize); }
    case 20: free(r->lobData); r->lobData = NULL; return 0;
    case 22: { MpDcReadXml *x = p1;
        return read_lob(r, x->xmlLocator, x->offset, x->length, &x->data, &x->dataLength, &x->amountRead, &x->actualSize); }
    }
    return fail(&r->err, RC_NOT_AVAILABLE, T_LOCAL, RC_NOT_AVAILABLE, "HY000", "Function not available in the stand-in.");
}

/* Execute and open run under the query timeout they are given (seconds, 0 none): past it, the
   statement stops as cancel stops it. */
int DcDnRequest(int fn, req_t *r, void *p1, void *p2)
{
    int timeout = fn == 6 ? ((MpDcExecute *)p1)->queryTimeout : fn == 9 ? ((MpDcOpen *)p1)->queryTimeout : 0, rc;
    if (timeout <= 0 || !r->c) return request(fn, r, p1, p2);
    r->deadline = now() + timeout;
    sqlite3_progress_handler(r->c->db, 1000, expired, &r->deadline);
    rc = request(fn, r, p1, p2);
    if (r->c) sqlite3_progress_handler(r->c->db, 0, NULL, NULL);
    return rc;
}

/* #504, #505 */
void *DcDnResultDataCreate(void) { return calloc(1, sizeof(rd_t)); }
void *DcDnResultDataDestroy(rd_t *rd) { if (rd) { release(rd); free(rd); } return NULL; }

/* #506: operations of a fetched block */
int DcDnResultData(int fn, rd_t *rd, void *p1, void *p2)
{
    switch (fn) {
    case 0: case 1: release(rd); return 0;                      /* reset, release block */
    case 2: {                                                   /* one field */
        MpDcRowCol *rc = p1;
        if (rc->row >= rd->rows) return RC_INVALID_ROW;
        if (rc->column >= rd->cols) return RC_INVALID_COLUMN;
        *(MpDcData *)p2 = rd->cells[rc->row * rd->cols + rc->column];
        return 0;
    }
    case 3: {                                                   /* rows */
        MpDcRowCount *rc = p1;
        if (rc->row + rc->rowCount > rd->rows) return RC_INVALID_ROW;
        if (rc->columnCount != rd->cols) return RC_INVALID_COLUMN;
        memcpy(p2, &rd->cells[rc->row * rd->cols], (size_t)rc->rowCount * rd->cols * sizeof(MpDcData));
        return 0;
    }
    }
    return RC_NOT_AVAILABLE;
}

/* ---------------------------------------------------------------- #508: decimal float text */

typedef struct { const WCH *source; WCH *dest; int32_t lendest, decfloatDataType; } MpDcNormalize;
typedef struct { const WCH *decfloat1, *decfloat2; } MpDcCompareDecFloat;
enum { DF_INV_CONVERSION = 6101, DF_OVERFLOW = 6103, DF_TRUNCATED = 6104, DF_CLAMPED = 6107,
       DF_UNDERFLOW = 6109, DF_SUBNORMAL = 6111 };                   /* as #507 gives them */

typedef struct { int neg, n; long exp; char d[160]; } dec_t;          /* (-1)^neg * d * 10^exp */

/* [sign] digits [. digits] [E [sign] digits]; the digits past 158 only decide the rounding. */
static int dec_parse(const WCH *s, dec_t *x)
{
    int digits = 0, frac = 0, dot = 0, sticky = 0;
    long e = 0;
    memset(x, 0, sizeof *x);
    if (*s == '+' || *s == '-') x->neg = *s++ == '-';
    for (; (*s >= '0' && *s <= '9') || (*s == '.' && !dot); s++) {
        if (*s == '.') { dot = 1; continue; }
        digits++;
        frac += dot;
        if (x->n == 0 && *s == '0') continue;                     /* leading zeros */
        if (x->n < 158) x->d[x->n++] = (char)*s;
        else { frac--; sticky |= *s != '0'; }                     /* kept as the exponent */
    }
    if (!digits) return DF_INV_CONVERSION;
    if (*s == 'e' || *s == 'E') {
        int en = 1, ed = 0;
        s++;
        if (*s == '+' || *s == '-') en = *s++ == '-' ? -1 : 1;
        for (; *s >= '0' && *s <= '9'; s++, ed++) if (e < 100000000) e = e * 10 + (*s - '0');
        if (!ed) return DF_INV_CONVERSION;
        e *= en;
    }
    if (*s) return DF_INV_CONVERSION;
    if (!x->n) x->d[x->n++] = '0';
    x->exp = e - frac;
    if (sticky && x->n == 158) x->d[x->n++] = '1';                /* below the last kept digit */
    return 0;
}

/* Rounds away the last k digits, half to even. */
static void dec_drop(dec_t *x, int k)
{
    if (k <= 0) return;
    int keep = x->n - k, up = 0;
    if (keep < 0) { x->n = 1; x->d[0] = '0'; x->exp += k; return; }
    char first = x->d[keep];
    int rest = 0;
    for (int i = keep + 1; i < x->n; i++) rest |= x->d[i] != '0';
    up = first > '5' || (first == '5' && (rest || (keep > 0 && (x->d[keep - 1] - '0') % 2)));
    x->n = keep; x->exp += k;
    if (!x->n) { x->d[x->n++] = up ? '1' : '0'; return; }
    for (int i = x->n - 1; up && i >= 0; i--) {
        if (x->d[i] == '9') x->d[i] = '0';
        else { x->d[i]++; up = 0; }
    }
    if (up) { memmove(x->d + 1, x->d, x->n); x->d[0] = '1'; x->n++; }
}

/* Fits x into DECFLOAT(p): p digits, exponents Emin - (p-1) .. Emax - (p-1); the code tells how. */
static int dec_fit(dec_t *x, int p)
{
    long emax = p == 16 ? 384 : 6144, emin = 1 - emax, etiny = emin - (p - 1), etop = emax - (p - 1);
    int rc = 0;
    while (x->n > 1 && x->d[0] == '0') { memmove(x->d, x->d + 1, --x->n); }
    if (x->n > p) { dec_drop(x, x->n - p); rc = DF_TRUNCATED; }
    if (x->n > p) dec_drop(x, 1);                                  /* 99..9 rounded up */
    int zero = x->n == 1 && x->d[0] == '0';
    if (!zero && x->exp + x->n - 1 > emax) return DF_OVERFLOW;
    if (x->exp > etop) {                                           /* coefficient padded with zeros */
        if (!zero) { memset(x->d + x->n, '0', x->exp - etop); x->n += (int)(x->exp - etop); }
        x->exp = etop;
        rc = DF_CLAMPED;
    }
    if (!zero && x->exp + x->n - 1 < emin) {
        if (x->exp < etiny) dec_drop(x, (int)(etiny - x->exp));
        if (x->n == 1 && x->d[0] == '0') return DF_UNDERFLOW;
        rc = DF_SUBNORMAL;
    } else if (x->exp < etiny) { x->exp = etiny; }
    return rc;
}

/* Scientific string form: plain when the exponent is <= 0 and the adjusted one >= -6. */
static void dec_text(const dec_t *x, char *o)
{
    long adj = x->exp + x->n - 1;
    int k = 0;
    if (x->neg) o[k++] = '-';
    if (x->exp <= 0 && adj >= -6) {
        if (x->exp == 0) k += sprintf(o + k, "%.*s", x->n, x->d);
        else if (x->n > -x->exp) k += sprintf(o + k, "%.*s.%.*s", (int)(x->n + x->exp), x->d, (int)-x->exp, x->d + x->n + x->exp);
        else {
            int z = (int)(-x->exp - x->n);
            k += sprintf(o + k, "0.%.*s%.*s", z, "000000", x->n, x->d);
        }
    } else
        k += sprintf(o + k, "%c%s%.*sE%c%ld", x->d[0], x->n > 1 ? "." : "", x->n - 1, x->d + 1, adj < 0 ? '-' : '+', adj < 0 ? -adj : adj);
    o[k] = 0;
}

static int dec_cmp(const dec_t *a, const dec_t *b)
{
    int za = a->d[0] == '0', zb = b->d[0] == '0';
    if (za && zb) return 0;
    if (za || zb || a->neg != b->neg) return za ? (b->neg ? 1 : -1) : zb ? (a->neg ? -1 : 1) : (a->neg ? -1 : 1);
    long ea = a->exp + a->n, eb = b->exp + b->n;
    int c = ea < eb ? -1 : ea > eb ? 1 : 0;
    for (int i = 0; !c && (i < a->n || i < b->n); i++) {
        char da = i < a->n ? a->d[i] : '0', db = i < b->n ? b->d[i] : '0';
        c = da < db ? -1 : da > db ? 1 : 0;
    }
    return a->neg ? -c : c;
}

int DcDnDecimalUtility(int fn, void *parms, void *unused)
{
    (void)unused;
    if (fn == 0) {                                                 /* normalize decimal string */
        MpDcNormalize *p = parms;
        dec_t x;
        char t[128];
        int rc = dec_parse(p->source, &x);
        if (rc) return rc;
        rc = dec_fit(&x, p->decfloatDataType ? 34 : 16);
        if (rc == DF_OVERFLOW || rc == DF_UNDERFLOW) return rc;
        dec_text(&x, t);
        if ((int)strlen(t) >= p->lendest) return DF_OVERFLOW;
        to16(t, p->dest, (size_t)p->lendest + 1);
        return rc;
    }
    if (fn == 1) {                                                 /* compare: -1, 0, 1 */
        MpDcCompareDecFloat *c = parms;
        dec_t a, b;
        if (dec_parse(c->decfloat1, &a) || dec_parse(c->decfloat2, &b)) return DF_INV_CONVERSION;
        while (a.n > 1 && a.d[0] == '0') memmove(a.d, a.d + 1, --a.n);
        while (b.n > 1 && b.d[0] == '0') memmove(b.d, b.d + 1, --b.n);
        return dec_cmp(&a, &b);
    }
    return RC_NOT_AVAILABLE;
}
