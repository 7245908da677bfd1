/*
 * Stored procedures over SQLite, for the native library stand-ins (see proc.h for what a procedure
 * may hold): a server keeps its SQL procedures and runs them on CALL; SQLite has none, so the
 * procedure's text is kept in a table of the database and its body is run statement by statement
 * in SQLite, its parameters bound as values.
 */
#include <ctype.h>
#include <locale.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "proc.h"

#pragma GCC visibility push(hidden)

typedef struct { char *name, *type; int mode; } parm;         /* mode: 1 IN, 2 INOUT, 4 OUT */
typedef struct { char *name; int nparms, nsets; parm *parms; const char *body, *end; } proc;

static const char *ws(const char *p) { while (*p && isspace((unsigned char)*p)) p++; return p; }
static int idch(int c) { return isalnum(c) || c == '_' || c == '$' || c == '#' || c == '@'; }

/* the keyword w at *p (then not followed by a name character): skipped */
static int word(const char **p, const char *w)
{
    const char *q = ws(*p);
    size_t n = strlen(w);
    if (strncasecmp(q, w, n) || idch((unsigned char)q[n])) return 0;
    *p = q + n;
    return 1;
}

/* a name, upper-cased unless in double quotes; of a qualified name the last part */
static char *ident(const char **p)
{
    char *r = NULL;
    for (;;) {
        const char *q = ws(*p), *s = q;
        size_t n;
        free(r);
        if (*q == '"') { s = ++q; while (*q && *q != '"') q++; n = q - s; if (*q) q++; r = strndup(s, n); }
        else { while (idch((unsigned char)*q)) q++; n = q - s; if (!n) return NULL; r = strndup(s, n); for (char *c = r; *c; c++) *c = toupper((unsigned char)*c); }
        *p = q;
        if (*ws(q) != '.') return r;
        *p = ws(q) + 1;
    }
}

/* end of a piece of text at depth 0 that stops at one of the characters in stop (quotes skipped) */
static const char *until(const char *p, const char *end, const char *stop)
{
    int depth = 0;
    for (; p < end && *p; p++) {
        if (*p == '\'' || *p == '"') { char q = *p; for (p++; p < end && *p && *p != q; p++); if (p >= end || !*p) break; continue; }
        if (!depth && strchr(stop, *p)) break;
        if (*p == '(') depth++;
        else if (*p == ')') depth--;
    }
    return p;
}

static char *trimmed(const char *s, const char *e)
{
    while (s < e && isspace((unsigned char)*s)) s++;
    while (e > s && isspace((unsigned char)e[-1])) e--;
    return strndup(s, e - s);
}

static void freeproc(proc *pr)
{
    for (int i = 0; i < pr->nparms; i++) { free(pr->parms[i].name); free(pr->parms[i].type); }
    free(pr->parms); free(pr->name);
}

/* CREATE PROCEDURE text -> proc (body pointers into the text); 0 on a syntax error */
static int parse(const char *sql, proc *pr)
{
    const char *p = sql;
    memset(pr, 0, sizeof *pr);
    if (!word(&p, "CREATE") || !word(&p, "PROCEDURE") || !(pr->name = ident(&p))) return 0;
    p = ws(p);
    if (*p == '(') {
        p = ws(p + 1);
        while (*p && *p != ')') {
            pr->parms = realloc(pr->parms, (pr->nparms + 1) * sizeof *pr->parms);
            parm *a = &pr->parms[pr->nparms];
            a->mode = word(&p, "INOUT") ? 2 : word(&p, "OUT") ? 4 : (word(&p, "IN"), 1);
            if (!(a->name = ident(&p))) return 0;
            const char *e = until(p, p + strlen(p), ",)");
            a->type = trimmed(p, e);
            pr->nparms++;
            if (!*a->type || !*e) return 0;
            p = ws(*e == ',' ? e + 1 : e);
        }
        if (*p != ')') return 0;
        p++;
    }
    for (;;) {
        if (word(&p, "DYNAMIC")) {
            if (!word(&p, "RESULT") || !word(&p, "SETS")) return 0;
            char *e;
            pr->nsets = (int)strtol(ws(p), &e, 10);
            if (e == ws(p)) return 0;
            p = e;
        } else if (word(&p, "LANGUAGE")) { if (!word(&p, "SQL")) return 0; }
        else break;
    }
    if (!word(&p, "BEGIN")) return 0;
    const char *e = p + strlen(p);
    while (e > p && (isspace((unsigned char)e[-1]) || e[-1] == ';')) e--;
    if (e - p < 3 || strncasecmp(e - 3, "END", 3) || idch((unsigned char)e[-4])) return 0;
    pr->body = p; pr->end = e - 3;
    return 1;
}

int proc_kind(const char *sql)
{
    const char *p = ws(sql);
    if (*p == '{') p++;
    if (*ws(p) == '?') { p = ws(ws(p) + 1); if (*p != '=') return 0; p++; }
    if (word(&p, "CALL")) return 2;
    p = ws(sql);
    if ((word(&p, "CREATE") || word(&p, "DROP")) && word(&p, "PROCEDURE")) return 1;
    return 0;
}

static int fail(char **err, int *sqlcode, int code, int rc, const char *msg)
{
    if (err) *err = sqlite3_mprintf("%s", msg);
    if (sqlcode) *sqlcode = code;
    return rc;
}

/* ODBC SQL type, size and scale of a declared type */
static int sqltype(const char *t, int *len, int *scale)
{
    int p = -1, s = 0;
    const char *w = strchr(t, '(');
    if (w) sscanf(w, "(%d ,%d", &p, &s);
    *scale = 0;
#define IS(n) (!strncasecmp(t, n, strlen(n)) && !idch((unsigned char)t[strlen(n)]))
    if (IS("INTEGER") || IS("INT")) return *len = 10, 4;
    if (IS("SMALLINT")) return *len = 5, 5;
    if (IS("BIGINT")) return *len = 19, -5;
    if (IS("DOUBLE") || IS("FLOAT")) return *len = 15, 8;
    if (IS("REAL")) return *len = 7, 7;
    if (IS("DECIMAL") || IS("DEC") || IS("NUMERIC") || IS("NUM")) return *len = p < 0 ? 5 : p, *scale = s, 3;
    if (IS("CHAR") || IS("CHARACTER")) return *len = p < 0 ? 1 : p, 1;
    if (IS("VARCHAR")) return *len = p < 0 ? 0 : p, 12;
    if (IS("DATE")) return *len = 10, 91;
    if (IS("TIME")) return *len = 8, 92;
    if (IS("TIMESTAMP")) return *len = 26, 93;
    if (IS("CLOB")) return *len = p < 0 ? 1048576 : p, -99;
    if (IS("BLOB")) return *len = p < 0 ? 1048576 : p, -98;
#undef IS
    return *len = p < 0 ? 0 : p, 12;
}

int proc_tables(sqlite3 *db)
{
    int rc = sqlite3_exec(db, "CREATE TABLE IF NOT EXISTS " PROC_TABLE " (PROCSCHEMA VARCHAR(128), PROCNAME VARCHAR(128) PRIMARY KEY,"
                          " RESULT_SETS SMALLINT, PARM_COUNT SMALLINT, PROCTYPE SMALLINT, TEXT CLOB)", 0, 0, 0);
    if (rc == SQLITE_OK)
        rc = sqlite3_exec(db, "CREATE TABLE IF NOT EXISTS " PROC_PARMS " (PROCSCHEMA VARCHAR(128), PROCNAME VARCHAR(128), PARMNAME VARCHAR(128),"
                          " ORDINAL INTEGER, ROWTYPE SMALLINT, DATA_TYPE SMALLINT, TYPENAME VARCHAR(128), LENGTH INTEGER, SCALE SMALLINT,"
                          " NULLS SMALLINT)", 0, 0, 0);
    return rc;
}

int proc_ddl(sqlite3 *db, const char *sql, char **err, int *sqlcode)
{
    const char *p = sql;
    if (err) *err = NULL;
    if (word(&p, "DROP")) {
        char *name;
        if (!word(&p, "PROCEDURE") || !(name = ident(&p))) return fail(err, sqlcode, -104, SQLITE_ERROR, "syntax error in DROP PROCEDURE");
        sqlite3_stmt *st;
        int rc = sqlite3_prepare_v2(db, "DELETE FROM " PROC_TABLE " WHERE PROCNAME = ?", -1, &st, NULL), n = 0;
        if (rc == SQLITE_OK) { sqlite3_bind_text(st, 1, name, -1, SQLITE_TRANSIENT); rc = sqlite3_step(st); n = sqlite3_changes(db); sqlite3_finalize(st); }
        if (rc == SQLITE_DONE && n && sqlite3_prepare_v2(db, "DELETE FROM " PROC_PARMS " WHERE PROCNAME = ?", -1, &st, NULL) == SQLITE_OK) {
            sqlite3_bind_text(st, 1, name, -1, SQLITE_TRANSIENT); rc = sqlite3_step(st); sqlite3_finalize(st);
        }
        free(name);
        if (rc != SQLITE_DONE || !n) return fail(err, sqlcode, -204, SQLITE_ERROR, "the procedure is not in the database");
        return SQLITE_OK;
    }
    proc pr;
    if (!parse(sql, &pr)) { freeproc(&pr); return fail(err, sqlcode, -104, SQLITE_ERROR, "syntax error in CREATE PROCEDURE"); }
    int rc = proc_tables(db);
    sqlite3_stmt *st = NULL;
    if (rc == SQLITE_OK) rc = sqlite3_prepare_v2(db, "INSERT INTO " PROC_TABLE " VALUES (upper(?5), ?1, ?2, ?3, 1, ?4)", -1, &st, NULL);
    if (rc == SQLITE_OK) {
        sqlite3_bind_text(st, 1, pr.name, -1, SQLITE_TRANSIENT); sqlite3_bind_int(st, 2, pr.nsets);
        sqlite3_bind_int(st, 3, pr.nparms); sqlite3_bind_text(st, 4, sql, -1, SQLITE_TRANSIENT);
        sqlite3_bind_text(st, 5, sqlite3_db_name(db, 0), -1, SQLITE_TRANSIENT);   /* the database's own schema */
        rc = sqlite3_step(st) == SQLITE_DONE ? SQLITE_OK : sqlite3_errcode(db);
        sqlite3_finalize(st);
        if ((rc & 0xff) == SQLITE_CONSTRAINT) { freeproc(&pr); return fail(err, sqlcode, -454, rc, "a procedure of that name is already in the database"); }
    }
    for (int i = 0; rc == SQLITE_OK && i < pr.nparms; i++) {
        rc = sqlite3_prepare_v2(db, "INSERT INTO " PROC_PARMS " VALUES ((SELECT PROCSCHEMA FROM " PROC_TABLE " WHERE PROCNAME = ?1), ?1, ?, ?, ?, ?, ?, ?, ?, 1)", -1, &st, NULL);
        if (rc != SQLITE_OK) break;
        int len, scale, t = sqltype(pr.parms[i].type, &len, &scale);
        char tn[64];
        snprintf(tn, sizeof tn, "%.*s", (int)strcspn(pr.parms[i].type, "( "), pr.parms[i].type);
        for (char *c = tn; *c; c++) *c = toupper((unsigned char)*c);
        sqlite3_bind_text(st, 1, pr.name, -1, SQLITE_TRANSIENT); sqlite3_bind_text(st, 2, pr.parms[i].name, -1, SQLITE_TRANSIENT);
        sqlite3_bind_int(st, 3, i + 1); sqlite3_bind_int(st, 4, pr.parms[i].mode); sqlite3_bind_int(st, 5, t);
        sqlite3_bind_text(st, 6, tn, -1, SQLITE_TRANSIENT); sqlite3_bind_int(st, 7, len); sqlite3_bind_int(st, 8, scale);
        rc = sqlite3_step(st) == SQLITE_DONE ? SQLITE_OK : sqlite3_errcode(db);
        sqlite3_finalize(st);
    }
    freeproc(&pr);
    if (rc != SQLITE_OK) return fail(err, sqlcode, -1, rc, sqlite3_errmsg(db));
    return SQLITE_OK;
}

/* ---- CALL ---- */

typedef struct { sqlite3 *db; proc *pr; sqlite3_value **var; char *err; } run;

/* the name that ends at q, b past the blanks before it (s: the text's start), is an argument of CONCAT(x, y) */
static int concatarg(const char *s, const char *b, const char *q)
{
    int depth = 0;
    if (b == s || (b[-1] != '(' && b[-1] != ',') || (*ws(q) != ',' && *ws(q) != ')')) return 0;
    while (--b > s && (*b != '(' || depth-- > 0)) {
        if (*b == '\'') while (--b > s && *b != '\'');     /* a literal skipped */
        depth += *b == ')';
    }
    while (b > s && isspace((unsigned char)b[-1])) b--;
    return b - s >= 6 && !strncasecmp(b - 6, "CONCAT", 6) && (b - s == 6 || !idch((unsigned char)b[-7]));
}

/* the statement with each name of a parameter replaced by ?n (n: the parameter's position) */
static char *subst(run *r, const char *s, const char *e)
{
    size_t cap = (e - s) * 2 + 16, o = 0;
    char *out = malloc(cap);
    for (const char *p = s; p < e;) {
        if (o + 16 > cap) out = realloc(out, cap *= 2);
        if (*p == '\'' || *p == '"') {
            char c = *p;
            out[o++] = *p++;
            while (p < e && *p != c) { if (o + 16 > cap) out = realloc(out, cap *= 2); out[o++] = *p++; }
            if (p < e) out[o++] = *p++;
            continue;
        }
        if (idch((unsigned char)*p) && !isdigit((unsigned char)*p)) {
            const char *q = p;
            while (q < e && idch((unsigned char)*q)) q++;
            const char *b = p;
            while (b > s && isspace((unsigned char)b[-1])) b--;
            int k = -1;
            if (!(b > s && b[-1] == '.') && *ws(q) != '.')
                for (int i = 0; i < r->pr->nparms && k < 0; i++)
                    if (strlen(r->pr->parms[i].name) == (size_t)(q - p) && !strncasecmp(r->pr->parms[i].name, p, q - p)) k = i;
            int len, sc;              /* a DECIMAL(p,s) concatenated (x || d, d || x, CONCAT(x, d)): its text with s digits after the point */
            if (k >= 0 && sqltype(r->pr->parms[k].type, &len, &sc) == 3 && ((b - s > 1 && b[-1] == '|' && b[-2] == '|') || !strncmp(ws(q), "||", 2) || concatarg(s, b, q))) {
                while (o + 64 > cap) out = realloc(out, cap *= 2);
                o += sprintf(out + o, "iif(?%d IS NULL, NULL, printf('%%.%df', ?%d))", k + 1, sc, k + 1);
            } else if (k >= 0) o += sprintf(out + o, "?%d", k + 1);
            else { while (o + (q - p) + 16 > cap) out = realloc(out, cap *= 2); memcpy(out + o, p, q - p); o += q - p; }
            p = q;
            continue;
        }
        out[o++] = *p++;
    }
    out[o] = 0;
    return out;
}

/* prepares a statement of the body, its parameters bound */
static sqlite3_stmt *prep(run *r, const char *sql)
{
    sqlite3_stmt *st;
    if (sqlite3_prepare_v2(r->db, sql, -1, &st, NULL) != SQLITE_OK) { r->err = sqlite3_mprintf("%s", sqlite3_errmsg(r->db)); return NULL; }
    for (int i = 1; i <= sqlite3_bind_parameter_count(st) && i <= r->pr->nparms; i++)
        if (r->var[i - 1]) sqlite3_bind_value(st, i, r->var[i - 1]);     /* an OUT parameter not yet set stays NULL */
    return st;
}

/* the value of an expression (of the body, or a call's argument) */
static sqlite3_value *eval(run *r, const char *expr)
{
    char *sql = sqlite3_mprintf("SELECT %s", expr);
    sqlite3_stmt *st = prep(r, sql);
    sqlite3_free(sql);
    if (!st) return NULL;
    sqlite3_value *v = NULL;
    int rc = sqlite3_step(st);
    if (rc == SQLITE_ROW) v = sqlite3_value_dup(sqlite3_column_value(st, 0));
    else if (rc != SQLITE_DONE) r->err = sqlite3_mprintf("%s", sqlite3_errmsg(r->db));
    else { sqlite3_finalize(st); st = prep(r, "SELECT NULL"); if (st && sqlite3_step(st) == SQLITE_ROW) v = sqlite3_value_dup(sqlite3_column_value(st, 0)); }
    sqlite3_finalize(st);
    return v;
}

static void toval(sqlite3_value *v, procval *pv);
static void todecimal(procval *pv, const char *type);

/* a value as the parameter's declared type holds it (SQLite's affinity of that type; of a DECIMAL(p,s)
   the digits past the s-th after the point dropped, as the server assigns a value to it) */
static sqlite3_value *coerce(run *r, sqlite3_value *v, const char *type)
{
    char u[64];
    procval pv = { 0 };
    snprintf(u, sizeof u, "%s", type);
    for (char *c = u; *c; c++) *c = toupper((unsigned char)*c);
    const char *to = strstr(u, "INT") ? "INTEGER" : strstr(u, "CHAR") || strstr(u, "CLOB") ? "TEXT" :
                     strstr(u, "DOUB") || strstr(u, "REAL") || strstr(u, "FLOA") ? "REAL" : NULL;
    if (!to && v && sqlite3_value_type(v) == SQLITE_FLOAT && (toval(v, &pv), todecimal(&pv, type), pv.type == SQLITE_TEXT)) to = "NUMERIC";
    if (!v || !to || sqlite3_value_type(v) == SQLITE_NULL) return v;
    sqlite3_stmt *st;
    char sql[64];
    snprintf(sql, sizeof sql, "SELECT CAST(? AS %s)", to);
    if (sqlite3_prepare_v2(r->db, sql, -1, &st, NULL) != SQLITE_OK) return v;
    if (pv.p) sqlite3_bind_text(st, 1, pv.p, pv.n, free);
    else sqlite3_bind_value(st, 1, v);
    if (sqlite3_step(st) == SQLITE_ROW) { sqlite3_value_free(v); v = sqlite3_value_dup(sqlite3_column_value(st, 0)); }
    sqlite3_finalize(st);
    return v;
}

static sqlite3_value *fromval(run *r, const procval *pv)
{
    sqlite3_stmt *st;
    sqlite3_value *v = NULL;
    if (sqlite3_prepare_v2(r->db, "SELECT ?", -1, &st, NULL) != SQLITE_OK) return NULL;
    switch (pv->type) {
    case SQLITE_INTEGER: sqlite3_bind_int64(st, 1, pv->i); break;
    case SQLITE_FLOAT: sqlite3_bind_double(st, 1, pv->f); break;
    case SQLITE_TEXT: sqlite3_bind_text(st, 1, pv->p, pv->n, SQLITE_TRANSIENT); break;
    case SQLITE_BLOB: sqlite3_bind_blob(st, 1, pv->p, pv->n, SQLITE_TRANSIENT); break;
    default: break;
    }
    if (sqlite3_step(st) == SQLITE_ROW) v = sqlite3_value_dup(sqlite3_column_value(st, 0));
    sqlite3_finalize(st);
    return v;
}

static void toval(sqlite3_value *v, procval *pv)
{
    memset(pv, 0, sizeof *pv);
    pv->type = v ? sqlite3_value_type(v) : SQLITE_NULL;
    if (pv->type == SQLITE_INTEGER) pv->i = sqlite3_value_int64(v);
    else if (pv->type == SQLITE_FLOAT) pv->f = sqlite3_value_double(v);
    else if (pv->type == SQLITE_TEXT || pv->type == SQLITE_BLOB) {
        const void *d = pv->type == SQLITE_TEXT ? (const void *)sqlite3_value_text(v) : sqlite3_value_blob(v);
        pv->n = sqlite3_value_bytes(v);
        void *c = malloc(pv->n + 1);
        memcpy(c, d, pv->n); ((char *)c)[pv->n] = 0;
        pv->p = c;
    }
}

/* the value of a DECIMAL(p,s) parameter given back as a SELECT of such a column gives it (stmt.c's
   putpacked): a double's 15 digits, s of them after the point */
static void todecimal(procval *pv, const char *type)
{
    int len, s;
    char t[400];
    if (sqltype(type, &len, &s) != 3 || (pv->type != SQLITE_FLOAT && pv->type != SQLITE_INTEGER)) return;
    locale_t c = newlocale(LC_NUMERIC_MASK, "C", (locale_t)0), was = uselocale(c);     /* a point whatever the process's locale */
    if (pv->type == SQLITE_INTEGER) snprintf(t, sizeof t, "%lld", (long long)pv->i);
    else if (snprintf(t, sizeof t, "%.15g", pv->f) && strpbrk(t, "eE")) snprintf(t, sizeof t, "%.*f", s, pv->f);
    uselocale(was); freelocale(c);
    size_t n = strcspn(t, "."), f = t[n] ? strlen(t + n + 1) : 0;
    char *o = malloc(n + s + 2);
    sprintf(o, "%.*s%s%.*s%.*s", (int)n, t, s ? "." : "", s, t + n + !!t[n], f < (size_t)s ? s - (int)f : 0, "0000000000000000000000000000000");
    pv->type = SQLITE_TEXT; pv->p = o; pv->n = (int)strlen(o);
}

void proc_free(procresult *res)
{
    for (int i = 0; i < res->nout; i++) if (res->out[i].type == SQLITE_TEXT || res->out[i].type == SQLITE_BLOB) free((void *)res->out[i].p);
    for (int i = 0; i < res->nsets; i++) sqlite3_finalize(res->sets[i]);
    free(res->out); free(res->sets);
    memset(res, 0, sizeof *res);
}

/* runs the body; the return value in *ret */
static int body(run *r, procresult *res, sqlite3_value **ret)
{
    struct { char *name; char *select; } cur[16];
    int ncur = 0, rc = SQLITE_OK;
    for (const char *p = r->pr->body; p < r->pr->end && rc == SQLITE_OK;) {
        const char *e = until(p, r->pr->end, ";");
        char *st = trimmed(p, e), *sql = NULL;
        const char *q = st;
        p = e < r->pr->end ? e + 1 : e;
        if (!*st) { free(st); continue; }
        if (word(&q, "DECLARE")) {
            char *name = ident(&q);
            if (!name || !word(&q, "CURSOR") || ncur == 16) { free(name); r->err = sqlite3_mprintf("syntax error in DECLARE"); rc = SQLITE_ERROR; }
            else {
                if (word(&q, "WITH")) { word(&q, "RETURN"); if (word(&q, "TO")) { if (!word(&q, "CALLER")) word(&q, "CLIENT"); } }
                if (!word(&q, "FOR")) { free(name); r->err = sqlite3_mprintf("syntax error in DECLARE CURSOR"); rc = SQLITE_ERROR; }
                else { cur[ncur].name = name; cur[ncur++].select = strdup(ws(q)); }
            }
        } else if (word(&q, "OPEN")) {
            char *name = ident(&q);
            int k = -1;
            for (int i = 0; name && i < ncur; i++) if (!strcmp(cur[i].name, name)) k = i;
            free(name);
            if (k < 0) { r->err = sqlite3_mprintf("no such cursor"); rc = SQLITE_ERROR; }
            else if (res->nsets < r->pr->nsets) {
                sql = subst(r, cur[k].select, cur[k].select + strlen(cur[k].select));
                sqlite3_stmt *s = prep(r, sql);
                if (!s) rc = SQLITE_ERROR;
                else { res->sets = realloc(res->sets, (res->nsets + 1) * sizeof *res->sets); res->sets[res->nsets++] = s; }
            }
        } else if (word(&q, "SET")) {
            char *name = ident(&q);
            int k = -1;
            for (int i = 0; name && i < r->pr->nparms; i++) if (!strcmp(r->pr->parms[i].name, name)) k = i;
            free(name);
            q = ws(q);
            if (k < 0 || *q != '=') { r->err = sqlite3_mprintf("SET names no parameter"); rc = SQLITE_ERROR; }
            else {
                sql = subst(r, q + 1, q + strlen(q));
                sqlite3_value *v = eval(r, sql);
                if (!v) rc = SQLITE_ERROR;
                else { sqlite3_value_free(r->var[k]); r->var[k] = coerce(r, v, r->pr->parms[k].type); }
            }
        } else if (word(&q, "RETURN")) {
            sql = subst(r, q, q + strlen(q));
            if (*ws(sql) && !(*ret = eval(r, sql))) rc = SQLITE_ERROR;
            free(st); free(sql);
            break;
        } else {
            sql = subst(r, st, st + strlen(st));
            sqlite3_stmt *s = prep(r, sql);
            if (!s) rc = SQLITE_ERROR;
            else {
                while ((rc = sqlite3_step(s)) == SQLITE_ROW);
                if (rc != SQLITE_DONE) r->err = sqlite3_mprintf("%s", sqlite3_errmsg(r->db));
                rc = rc == SQLITE_DONE ? SQLITE_OK : sqlite3_extended_errcode(r->db);
                sqlite3_finalize(s);
            }
        }
        free(st); free(sql);
    }
    for (int i = 0; i < ncur; i++) { free(cur[i].name); free(cur[i].select); }
    return rc;
}

int proc_call(sqlite3 *db, const char *sql, int nvals, const procval *vals, procresult *res, char **err, int *sqlcode)
{
    const char *p = ws(sql);
    int hasret = 0, marker = 0;
    memset(res, 0, sizeof *res);
    if (err) *err = NULL;
    if (*p == '{') p++;
    if (*ws(p) == '?') { hasret = 1; marker = 1; p = ws(ws(p) + 1) + 1; }
    char *name;
    if (!word(&p, "CALL") || !(name = ident(&p))) return fail(err, sqlcode, -104, SQLITE_ERROR, "syntax error in CALL");
    sqlite3_stmt *st;
    char *text = NULL;
    if (sqlite3_prepare_v2(db, "SELECT TEXT FROM " PROC_TABLE " WHERE PROCNAME = ?", -1, &st, NULL) == SQLITE_OK) {
        sqlite3_bind_text(st, 1, name, -1, SQLITE_TRANSIENT);
        if (sqlite3_step(st) == SQLITE_ROW) text = strdup((const char *)sqlite3_column_text(st, 0));
        sqlite3_finalize(st);
    }
    free(name);
    if (!text) return fail(err, sqlcode, -440, SQLITE_NOTFOUND, "no procedure of that name is in the database");
    proc pr;
    parse(text, &pr);
    run r = { db, &pr, calloc(pr.nparms + 1, sizeof(sqlite3_value *)), NULL };
    int *argmarker = calloc(pr.nparms + 1, sizeof(int)), nargs = 0, rc = SQLITE_OK;
    p = ws(p);
    if (*p == '(') {
        p = ws(p + 1);
        while (*p && *p != ')' && rc == SQLITE_OK) {
            const char *e = until(p, p + strlen(p), ",)");
            char *arg = trimmed(p, e);
            if (nargs < pr.nparms) {
                argmarker[nargs] = -1;
                if (!strcmp(arg, "?")) argmarker[nargs] = marker++;
                if (pr.parms[nargs].mode != 4) {
                    sqlite3_value *v = argmarker[nargs] >= 0 ? (argmarker[nargs] < nvals ? fromval(&r, &vals[argmarker[nargs]]) : NULL) : eval(&r, arg);
                    if (!v && r.err) rc = SQLITE_ERROR;
                    r.var[nargs] = coerce(&r, v, pr.parms[nargs].type);
                }
            }
            nargs++;
            free(arg);
            p = ws(*e == ',' ? e + 1 : e);
        }
    }
    if (rc == SQLITE_OK && nargs != pr.nparms) { r.err = sqlite3_mprintf("the procedure takes %d arguments, not %d", pr.nparms, nargs); rc = SQLITE_ERROR; if (sqlcode) *sqlcode = -440; }
    else if (sqlcode) *sqlcode = -1;
    sqlite3_value *ret = NULL;
    if (rc == SQLITE_OK) rc = body(&r, res, &ret);
    if (rc == SQLITE_OK) {
        res->nout = nvals;
        res->out = calloc(nvals + 1, sizeof *res->out);
        if (hasret && nvals > 0) {
            if (ret) toval(ret, &res->out[0]);
            else { res->out[0].type = SQLITE_INTEGER; res->out[0].i = 0; }
        }
        for (int i = 0; i < pr.nparms; i++)
            if (pr.parms[i].mode != 1 && argmarker[i] >= 0 && argmarker[i] < nvals) {
                toval(r.var[i], &res->out[argmarker[i]]);
                todecimal(&res->out[argmarker[i]], pr.parms[i].type);
            }
    } else {
        proc_free(res);
        if (err) *err = r.err; else sqlite3_free(r.err);
        r.err = NULL;
    }
    sqlite3_free(r.err);
    sqlite3_value_free(ret);
    for (int i = 0; i < pr.nparms; i++) sqlite3_value_free(r.var[i]);
    free(r.var); free(argmarker); freeproc(&pr); free(text);
    return rc;
}

#pragma GCC visibility pop
