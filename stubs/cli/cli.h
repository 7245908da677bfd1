/*
 * Declarations shared by the files of the call-level library stand-in, one file an area (cli.c:
 * start-up, connect, transactions; stmt.c: statements, descriptors, fetch, bulk copy; the others as
 * their headers say). See cli.c for what it stands in for.
 */
#ifndef CLI_H
#define CLI_H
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
typedef struct { handle h; sqlite3 *db; int autocommit, isolation; char xadone; void *chain; } dbc;   /* chain: chain.c */
typedef struct { short type; void *buf; int64_t max, *len; } colbind;     /* a column bound by SQLBindCol */
typedef struct {
    handle h; dbc *c; sqlite3_stmt *st; int rc, ncols, rows, pmap[8], npmap, maxrows, fetched;
    u16 *types; unsigned char *dd, *row; size_t rowcap;
    unsigned char aux[4][512], convcb[64], scratch[256], big[65536];
    colbind bound[20];
    int timeout; double deadline;                 /* seconds a statement may run (0: no limit), until when */
    unsigned char *pdd;                           /* the parameters' descriptor */
    struct lobstate *lob;       /* lob.c: parameters sent at execute, locators, the data info list */
    void *cur;                  /* the rows a scrollable cursor keeps (cursor.c) */
    void *call;                 /* a procedure statement and its result sets (call.c) */
    int compound;               /* BEGIN (1) or END (2) COMPOUND (chain.c) */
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
enum { DD_INT2 = 9, DD_INT4 = 5, DD_INT8 = 47, DD_DOUBLE = 25, DD_REAL = 31, DD_VARBYTES = 65, DD_VARCHAR = 87,
       DD_DECIMAL = 33, DD_DATE = 57, DD_TIME = 59, DD_TIMESTAMP = 61, DD_BOOLEAN = 129 };
enum { C_CHAR = 1, C_BINARY = 2, C_WCHAR = 3, C_SHORT = 5, C_USHORT = 6, C_LONG = 7, C_ULONG = 8,
       C_BIGINT = 9, C_UBIGINT = 10, C_TINYINT = 11, C_UTINYINT = 12, C_BIT = 13, C_FLOAT = 14,
       C_DOUBLE = 15, C_DATE = 17, C_TIME = 18, C_TIMESTAMP = 19, C_DECIMAL_OLEDB = 26 };
/* lob.c's types: ROWID, BLOB, DBCLOB, CLOB (mixed), XML (external encoding), DECFLOAT, TIMESTAMP WITH TIME ZONE */
enum { DD_ROWID = 55, DD_BLOB = 103, DD_DBCLOB = 107, DD_CLOB = 109, DD_XML = 115, DD_DECFLOAT = 117, DD_TSTZ = 133 };

/* shared between the files, not exported (a name such as step or execute must not meet another library's) */
#pragma GCC visibility push(hidden)
void diag(handle *h, const char *state, int native, const char *msg);
int sqlerr(handle *h, sqlite3 *db, int rc);
char *utf8(const u16 *s, int n);
char *keyword(const char *cs, const char *const *names);
char *resolve(const char *name);
void closecursor(stmt *s);
int prepare(stmt *s, const u16 *text);
int bindparams(stmt *s, int n, unsigned char *info);
u16 coltype(sqlite3_stmt *st, int i, int hasrow, uint32_t *len);
void describe(stmt *s);
int step(stmt *s);
int execute(stmt *s);
uint32_t ddlen(stmt *s, int i);
int encoderow(stmt *s, int32_t *size, unsigned char **buf);
int catalog(stmt *s, const char *name);
const char *catalogdecl(sqlite3_stmt *st, int i);
int notnullcol(sqlite3_stmt *st, int i);
u16 *casts(sqlite3 *db, const u16 *text);
void watch(stmt *s, int on);
unsigned char *describeparams(stmt *s);
void translate_open(sqlite3 *db);
void translate_user(sqlite3 *db, const u16 *connstr);
void translate_drop(const char *path);
int translate(sqlite3 *db, const u16 *text, sqlite3_stmt **st);
void lob_reset(stmt *s);
int lob_bind(stmt *s, int at, paraminfo *p, int *rc);
int lob_needdata(stmt *s);
u16 lob_coltype(const char *u, uint32_t *len);
void lob_describe(u16 t, unsigned char *e);
unsigned char *lob_put(stmt *s, int i, unsigned char *q);
void *lob_datainfo(stmt *s);
void lob_free(stmt *s);
void curfree(stmt *s);
int curtype(stmt *s, int asked, int32_t *flags);
int callprepare(stmt *s, const u16 *text);
int callexec(stmt *s, execdirect *p);
int callnext(stmt *s);
void callfree(stmt *s);
int chainprepare(stmt *s, const u16 *text);
int chained(stmt *s);
int chainexec(stmt *s, execdirect *p);
void chainfree(dbc *c);
#pragma GCC visibility pop
short SQLFreeStmt(stmt *s, short option);

#endif
