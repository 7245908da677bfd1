/*
 * Call-level library stand-in (see cli.c): discovery and enumeration of databases, for the
 * discovery library that 004 DB2Enumerator.cs P/Invokes as ibmdadb2.dll (Onp_DiscoverInit,
 * Onp_DiscoverSystems, Onp_DiscoverDatabases, and OnpEnumDir for the local directory) and for the local catalog that 004 and 006
 * UnsafeNativeMethods read (SQLEnumerateLocalCatalogADONET, SQLEnumerateCleanupADONET).
 * The stand-in is one server, the instance LOCAL at this host on service 50000; the databases it
 * holds are the SQLite files of its data folder, the working directory (where a relative Database
 * name is found), each named by its file name, and those it made at a path (SQLCreateDb, cli.c), named
 * by it, which its directory .sqldbdir in the data folder lists, while their files are there.
 */
#include "cli.h"
#include <sys/stat.h>

/* the next database of the data folder: a regular file that is empty or starts with SQLite's header */
static const char *nextdb(DIR *d)
{
    for (struct dirent *de; (de = readdir(d));) {
        struct stat st;
        char head[16] = "";
        if (stat(de->d_name, &st) != 0 || !S_ISREG(st.st_mode)) continue;
        FILE *f = fopen(de->d_name, "rb");
        size_t n = f ? fread(head, 1, sizeof head, f) : 0;
        if (f) fclose(f);
        if (st.st_size == 0 || (n == 16 && !memcmp(head, "SQLite format 3", 16))) return de->d_name;
    }
    return NULL;
}

int32_t Onp_DiscoverInit(int32_t logError) { (void)logError; return 0; }

/* records "INSTANCE:HOST:SERVICE", each NUL-terminated; *len: bytes used */
int32_t Onp_DiscoverSystems(int32_t hwnd, void *info, int32_t *found, int32_t logError, void *maxRows, void *msg,
                            void *explain, void *haveExplain, char *buf, int32_t *len, int32_t *entries)
{
    (void)hwnd; (void)info; (void)logError; (void)maxRows; (void)msg; (void)explain; (void)haveExplain;
    char host[256] = "localhost";
    gethostname(host, sizeof host - 1);
    int n = snprintf(buf, *len, "LOCAL:%s:50000", host) + 1;
    *found = *entries = n <= *len;
    *len = *entries ? n : 0;
    return 0;
}

/* records "HOST:SERVICE:DATABASE" for the server asked about ("HOST:SERVICE", UTF-16) */
int32_t Onp_DiscoverDatabases(int32_t hwnd, void *info, const u16 *server, int32_t serverLen, int32_t *found,
                              int32_t logError, void *maxRows, void *msg, void *explain, void *haveExplain,
                              char *buf, int32_t *len, int32_t *entries)
{
    (void)hwnd; (void)info; (void)logError; (void)maxRows; (void)msg; (void)explain; (void)haveExplain;
    char *srv = utf8(server, serverLen);
    int used = 0, count = 0;
    DIR *d = opendir(".");
    for (const char *name; d && (name = nextdb(d));) {
        int n = snprintf(buf + used, *len - used, "%s:%s", srv, name) + 1;
        if (used + n > *len) break;
        used += n; count++;
    }
    if (d) closedir(d);
    FILE *dir = fopen(".sqldbdir", "r");
    for (char line[4096]; dir && fgets(line, sizeof line, dir);) {
        line[strcspn(line, "\n")] = 0;
        int n = access(line, F_OK) ? 0 : snprintf(buf + used, *len - used, "%s:%s", srv, line) + 1;
        if (used + n > *len) break;
        used += n; count += n > 0;
    }
    if (dir) fclose(dir);
    free(srv);
    *found = *entries = count; *len = used;
    return 0;
}

/* the local database directory (the databases the local catalog lists): aliases of 8 bytes, padded,
   as many as *maxRows and the buffer (*len bytes) hold; *len: bytes used, *maxRows: aliases in all */
int32_t OnpEnumDir(int32_t hstmt, void *info, char *buf, int32_t *len, int32_t *entries, int32_t *maxRows)
{
    (void)hstmt; (void)info;
    int used = 0, count = 0;
    DIR *d = opendir(".");
    for (const char *name; d && (name = nextdb(d));) {
        size_t n = strlen(name);
        if (n > 8) continue;
        if (count++ >= *maxRows || used + 8 > *len) continue;
        memset(buf + used, ' ', 8);
        for (size_t k = 0; k < n; k++) buf[used + k] = toupper((unsigned char)name[k]);
        used += 8;
    }
    if (d) closedir(d);
    *entries = used / 8; *len = used; *maxRows = count;
    return 0;
}

/* The local catalog: database entries of 25 bytes (alias 8, name 8, node 8, type '0' local), no
   node entries, and the instance block (name 8, a separator, service 14). Names longer than the
   8 characters an entry holds are left out. */
short SQLEnumerateLocalCatalogADONET(char **dbs, int32_t *ndbs, char **nodes, int32_t *nnodes, char **inst)
{
    int cap = 16, n = 0;
    char *e = calloc(cap, 25);
    DIR *d = opendir(".");
    for (const char *name; d && (name = nextdb(d));) {
        if (strlen(name) > 8) continue;
        if (n == cap) { e = realloc(e, (size_t)(cap *= 2) * 25); }
        char *r = e + 25 * n++;
        memset(r, ' ', 24);
        memcpy(r, name, strlen(name)); memcpy(r + 8, name, strlen(name));
        r[24] = '0';
        for (int k = 0; k < 16; k++) r[k] = toupper((unsigned char)r[k]);
    }
    if (d) closedir(d);
    *dbs = e; *ndbs = n; *nodes = NULL; *nnodes = 0;
    *inst = calloc(1, 24);
    memcpy(*inst, "LOCAL   ", 8); memcpy(*inst + 9, "50000", 5);
    return OK;
}

short SQLEnumerateCleanupADONET(char *dbs, char *nodes, char *inst)
{
    free(dbs); free(nodes); free(inst);
    return OK;
}
