/*
 * The declared type of a result column that is an expression (exprtype.h), for the native library
 * stand-ins: stubs/cli's statements, and stubs/cwbdc compiles the same file; with the text helpers
 * of stubs/cli's translate.c, which reads SQL with them too.
 */
#include <ctype.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "exprtype.h"

/* ---- text ---- */

int wordch(char c) { return isalnum((unsigned char)c) || c == '_' || c == '$' || c == '#' || (c & 0x80); }

/* past a string literal or a quoted identifier starting at p */
const char *skipquoted(const char *p)
{
    char q = *p;
    for (p++; *p; p++) if (*p == q) { if (p[1] == q) p++; else return p + 1; }
    return p;
}

/* past the ')' that closes the '(' at p */
const char *closing(const char *p)
{
    for (int depth = 0; *p;) {
        if (*p == '\'' || *p == '"') { p = skipquoted(p); continue; }
        if (*p == '(') depth++;
        else if (*p == ')' && --depth == 0) return p + 1;
        p++;
    }
    return p;
}

/* the words (space-separated in w) at p, any case, any white space between; the end, or NULL */
const char *words(const char *p, const char *w)
{
    while (*w) {
        size_t n = strcspn(w, " ");
        if (strncasecmp(p, w, n) || wordch(p[n])) return NULL;
        p += n; w += n;
        if (*w == ' ') { w++; if (!isspace((unsigned char)*p)) return NULL; while (isspace((unsigned char)*p)) p++; }
    }
    return p;
}

/* the first place outside quotes from s where the words stand; *end past them */
char *find(char *s, const char *w, const char **end)
{
    for (char *p = s; *p;) {
        if (*p == '\'' || *p == '"') { p = (char *)skipquoted(p); continue; }
        if ((p == s || !wordch(p[-1])) && (*end = words(p, w))) return p;
        p++;
    }
    return NULL;
}

/* s with [from, to) replaced by r (freed s) */
char *splice(char *s, const char *from, const char *to, const char *r)
{
    char *o = sqlite3_mprintf("%.*s%s%s", (int)(from - s), s, r, to);
    sqlite3_free(s);
    return o;
}

/* the declared type of column i of st with the aggregates SUM, MIN, MAX, AVG (but with mode 1; with 3 only MIN and MAX; a
   window's too, without its OVER) read as their argument (with mode 4 as a BIGINT column), MOD(a, b) as a (with mode 2 as b), BIGINT(x) and CAST(x AS BIGINT) as a BIGINT
   column, COUNT(x) and YEAR(x) ... DAYS(x) as an INTEGER one, DATE(x), TIME(x) and TIMESTAMP(x) (and CAST(x AS DATE) ..., which catalog.c's casts writes
   cast_date(x) ...) as one of that type and TRUE, FALSE and a CASE that gives them as a BOOLEAN one; an argument that is an expression
   typed as arithdecl types it where the column is an aggregate; NULL where it has none */
static const char *argdecl(sqlite3_stmt *st, int i, int mode, char *buf)
{
    static const char *const aggs[] = { "SUM", "MIN", "MAX", "AVG", "BIGINT" };
    static const char *const calls[][2] = { { "COUNT", "i" }, { "DATE", "d" }, { "TIME", "t" }, { "TIMESTAMP", "s" },
                                            { "cast_date", "d" }, { "cast_time", "t" }, { "cast_timestamp", "s" }, { "YEAR", "i" }, { "MONTH", "i" },
                                            { "DAY", "i" }, { "HOUR", "i" }, { "MINUTE", "i" }, { "SECOND", "i" }, { "MICROSECOND", "i" },
                                            { "DAYOFYEAR", "i" }, { "DAYS", "i" } };
    char *s = sqlite3_mprintf("%s", sqlite3_sql(st)), *p, *n, *x, tmp[64];
    const char *e, *d, *c, *ce;
    if (!find(s, "GROUP BY", &e))                   /* a HAVING without GROUP BY: still one group where its aggregates are gone */
        for (const char *at = s; (p = find((char *)at, "HAVING", &e)); at = p + 1) {
            size_t o = p - s + 14;
            s = splice(s, p, p, "GROUP BY NULL ");
            p = s + o;
        }
    for (const char *at = s; (p = find((char *)at, "CASE", &e)); at = p + 1) {
        int depth = 1;
        for (c = e; depth && (n = find((char *)c, "END", &ce)); c = ce)
            depth += (x = find((char *)c, "CASE", &d)) && x < n ? (ce = d, 1) : -1;
        char *body = depth ? NULL : sqlite3_mprintf("%.*s", (int)(c - p), p);
        size_t o = p - s;
        if (body && (find(body, "THEN TRUE", &d) || find(body, "THEN FALSE", &d))) { s = splice(s, p, c, "TRUE"); p = s + o; }
        sqlite3_free(body);
    }
    for (int b = 0; b < 2; b++)
        for (const char *at = s; (p = find((char *)at, b ? "FALSE" : "TRUE", &e)); at = p + 1) {
            size_t o = p - s;
            s = splice(s, p, e, "(SELECT o FROM temp.\"#types\")");
            p = s + o;
        }
    for (int a = 0; a < 16; a++)
        for (const char *at = s; (p = find((char *)at, calls[a][0], &e)); at = p + 1)
            if (*(e += strspn(e, " \t\r\n")) == '(') {
                size_t o = p - s;
                snprintf(tmp, sizeof tmp, "(SELECT %s FROM temp.\"#types\")", calls[a][1]);
                s = splice(s, p, closing(e), tmp);
                p = s + o;
            }
    for (int a = 0; a < 5; a++)
        for (const char *at = s; (p = find((char *)at, aggs[a], &e)); at = p + 1)
            if (*(e += strspn(e, " \t\r\n")) == '(' && !(mode == 1 && a == 3) && !(mode == 3 && a != 1 && a != 2)) {
                size_t o = p - s;
                int arg = a < 4 && mode != 4;
                const char *q = e + 1 + strspn(e + 1, " \t\r\n");      /* SUM(DISTINCT x), SUM(ALL x) as (x) */
                const char *dist = !arg ? NULL : words(q, "DISTINCT") ? words(q, "DISTINCT") : words(q, "ALL");
                s = splice(s, p, dist ? dist : arg ? e : closing(e), dist ? "(" : arg ? "" : "(SELECT b FROM temp.\"#types\")");
                p = s + o;
                const char *w = closing(p), *over = words(w + strspn(w, " \t\r\n"), "OVER");      /* a window's OVER (...) goes too */
                if (over && *(over += strspn(over, " \t\r\n")) == '(') { s = splice(s, w, closing(over), ""); p = s + o; }
            }
    for (const char *at = s; (p = find((char *)at, "CAST", &e)); at = p + 1)
        if (*e == '(') {
            const char *end = closing(e) - 1, *a = e;
            while ((x = find((char *)a, "AS BIGINT", &c)) && x < end) a = c + strspn(c, " \t\r\n");
            if (a != end) continue;
            size_t o = p - s;
            s = splice(s, p, end + 1, "(SELECT b FROM temp.\"#types\")");
            p = s + o;
        }
    for (const char *at = s; (p = find((char *)at, "MOD", &e)); at = p + 1)
        if (*e == '(' && mode != 3) {
            const char *c = e + 1, *end = closing(e) - 1;              /* c: the comma between the operands */
            while (c < end && *c != ',') c = *c == '\'' || *c == '"' ? skipquoted(c) : *c == '(' ? closing(c) : c + 1;
            if (c >= end) continue;
            char *r = mode == 2 ? sqlite3_mprintf("(%.*s)", (int)(end - c - 1), c + 1) : sqlite3_mprintf("(%.*s)", (int)(c - e - 1), e + 1);
            size_t o = p - s;
            s = splice(s, p, end + 1, r);
            sqlite3_free(r);
            p = s + o;
        }
    sqlite3_stmt *v = NULL;
    int ok = sqlite3_prepare_v2(sqlite3_db_handle(st), s, -1, &v, NULL) == SQLITE_OK && v && i < sqlite3_column_count(v)
        && ((d = sqlite3_column_decltype(v, i)) || (mode < 4 && argdecl(st, i, 4, tmp) && !strcasecmp(tmp, "BIGINT") && (d = arithdecl(v, i, tmp))));
    if (ok) snprintf(buf, 64, "%s", d);
    sqlite3_finalize(v);
    sqlite3_free(s);
    return ok ? buf : NULL;
}

/* The declared type of an expression column, which SQLite does not give: COUNT INTEGER, COUNT_BIG BIGINT, DATE(x), TIME(x),
   TIMESTAMP(x) and a CAST to one of them that type, TRUE or
   FALSE (and a CASE giving them) BOOLEAN, MIN and MAX their argument's type (a column's or an expression's), SUM of a DECIMAL(p,s)
   DECIMAL(31,s) and AVG DECIMAL(31,31-p+s), of a DECFLOAT DECFLOAT(34), of a DOUBLE DOUBLE, of an INTEGER or a SMALLINT INTEGER (AVG's value, a double in
   SQLite, read as one without its fraction), MOD of a BIGINT BIGINT (the server's rules); NULL for other expressions */
const char *exprdecl(sqlite3_stmt *st, int i, char *buf)
{
    char tmp[64];
    const char *d = argdecl(st, i, 0, buf);
    if ((!d || strcasecmp(d, "BIGINT")) && argdecl(st, i, 2, tmp) && !strcasecmp(tmp, "BIGINT")) d = strcpy(buf, tmp);
    int p = 5, sc = 0;
    if (!d || !strcasecmp(d, "BIGINT") || !strcasecmp(d, "DOUBLE") || !strcasecmp(d, "BOOLEAN") || argdecl(st, i, 3, tmp)) return d;
    if (!strncasecmp(d, "INT", 3) || !strcasecmp(d, "SMALLINT"))    /* SUM or AVG of an INTEGER or a SMALLINT: MOD keeps its */
        return argdecl(st, i, 4, tmp) && !strcasecmp(tmp, "BIGINT") ? strcpy(buf, "INTEGER") : NULL;
    if (!strncasecmp(d, "DECF", 4)) return strcpy(buf, "DECFLOAT(34)");
    if (strncasecmp(d, "DEC", 3) && strncasecmp(d, "NUM", 3)) return NULL;
    if (strchr(d, '(')) sscanf(strchr(d, '('), "(%d ,%d", &p, &sc);
    if (!argdecl(st, i, 1, tmp)) sc = 31 - p + sc;         /* with AVG kept the column has no type: an AVG */
    snprintf(buf, 64, "DECIMAL(31,%d)", sc);
    return buf;
}

/* ---- the type of an arithmetic expression (+, -, *, /, and MOD of integers), by its operands as the server types it:
   integers an INTEGER, a BIGINT where one is; with a DECIMAL(p,s) a DECIMAL (an integer as
   DECIMAL(5,0), (11,0), (19,0); precision and scale by the operator); with a floating-point one a
   DOUBLE; and of a CASE or COALESCE by its values so (SMALLINTs a SMALLINT, a DECIMAL's precision without the carry), or
   a DATE, TIME or TIMESTAMP where one is that. An operand is typed by its literal, its CAST, else by
   the column the statement prepared again with the operand in the expression's place gives; a marker
   or NULL takes the other operand's type; one that has no type (most functions) leaves the expression
   untyped ---- */

typedef struct { int r, p, s; } numtype;       /* r: 0 SMALLINT, 1 INTEGER, 2 BIGINT, 3 DECIMAL(p,s), 4 DOUBLE,
                                                  5 DATE, 6 TIME, 7 TIMESTAMP; -1 none, -2 a marker's or NULL's */
typedef struct { sqlite3_stmt *st; int i, resolve, ops; const char *from, *to; } arith;
static int sum(arith *a, const char **pp, numtype *t, int level);

static const char *blank(const char *p) { while (isspace((unsigned char)*p)) p++; return p; }

/* past a name (x or "x") at p; NULL where none starts there */
static const char *pastname(const char *p)
{
    if (*p == '"') { for (p++; *p; p++) if (*p == '"' && *++p != '"') return p; return NULL; }
    if (!isalpha((unsigned char)*p) && *p != '_') return NULL;
    while (isalnum((unsigned char)*p) || *p == '_' || *p == '$' || *p == '#') p++;
    return p;
}

/* past the parentheses that open at p (strings and quoted names inside); NULL where they do not close */
static const char *pastgroup(const char *p)
{
    for (int depth = 0; *p; p++)
        if (*p == '\'' || *p == '"') { if (!(p = strchr(p + 1, *p))) return NULL; }
        else if (*p == '(') depth++;
        else if (*p == ')' && !--depth) return p + 1;
    return NULL;
}

static numtype declared(const char *d)
{
    numtype t = { -1, 5, 0 };
    char u[64]; int n = 0;
    for (; d && d[n] && n < 63; n++) u[n] = toupper((unsigned char)d[n]);
    u[n] = 0;
    if (strchr(u, '(')) sscanf(strchr(u, '('), "(%d ,%d", &t.p, &t.s);
    t.r = !n || strstr(u, "DECF") ? -1 : strstr(u, "BIGINT") ? 2 : strstr(u, "SMALLINT") ? 0 : strstr(u, "INT") ? 1
        : strstr(u, "DEC") || strstr(u, "NUM") ? 3 : strstr(u, "REAL") || strstr(u, "FLOA") || strstr(u, "DOUB") ? 4
        : strstr(u, "TIMESTAMP") ? 7 : strstr(u, "DATE") ? 5 : strstr(u, "TIME") ? 6 : -1;
    return t;
}

static numtype combine(numtype a, numtype b, char op)
{
    static const int digits[] = { 5, 11, 19 };
    if (a.r == -2) a = b;
    if (b.r == -2) b = a;
    if (op == ',' && (a.r > 4 || b.r > 4 || a.r == -2)) return b.r > 4 ? b : a;      /* of a CASE's values */
    if (a.r < 0 || b.r < 0 || a.r > 4 || b.r > 4) return (numtype){ -1, 0, 0 };
    if (a.r == 4 || b.r == 4) return (numtype){ 4, 0, 0 };
    if (a.r < 3 && b.r < 3) return (numtype){ a.r > b.r ? (a.r > 1 || op == ',' ? a.r : 1) : (b.r > 1 || op == ',' ? b.r : 1), 0, 0 };
    if (a.r < 3) a = (numtype){ 3, digits[a.r], 0 };
    if (b.r < 3) b = (numtype){ 3, digits[b.r], 0 };
    numtype t = { 3, 31, op == '/' ? 31 - a.p + a.s - b.s : op == '*' ? a.s + b.s : a.s > b.s ? a.s : b.s };
    if (op == '*') t.p = a.p + b.p;
    else if (op != '/') t.p = (a.p - a.s > b.p - b.s ? a.p - a.s : b.p - b.s) + t.s + (op != ',');
    t.p = t.p > 31 ? 31 : t.p;
    t.s = t.s < 0 ? 0 : t.s > t.p ? t.p : t.s;
    return t;
}

/* the type of column a->i with the expression (a->from to a->to) replaced by the operand from p to e
   (deep: also an expression's, as coltype gives it; 2: only as exprdecl gives it) */
static numtype operandtype(arith *a, const char *p, const char *e, int deep)
{
    const char *sql = sqlite3_sql(a->st), *d = NULL;
    char *v = sqlite3_mprintf("%.*s %.*s %s", (int)(a->from - sql), sql, (int)(e - p), p, a->to), buf[64];
    sqlite3_stmt *st = NULL;
    if (sqlite3_prepare_v2(sqlite3_db_handle(a->st), v, -1, &st, NULL) == SQLITE_OK && st && a->i < sqlite3_column_count(st)
        && !(d = sqlite3_column_decltype(st, a->i)) && deep && !(d = exprdecl(st, a->i, buf)) && deep < 2)
        d = arithdecl(st, a->i, buf);
    numtype t = declared(d);
    sqlite3_finalize(st); sqlite3_free(v);
    return t;
}

/* the next WHEN, THEN, ELSE or END of a CASE from p, past the text before it (strings, groups, an inner CASE); NULL where none */
static const char *branch(const char *p)
{
    for (int depth = 0; *(p = blank(p));) {
        const char *n = *p == '\'' ? skipquoted(p) : *p == '(' ? pastgroup(p) : pastname(p);
        if (words(p, "CASE")) depth++;
        else if (!depth && (words(p, "WHEN") || words(p, "THEN") || words(p, "ELSE") || words(p, "END"))) return p;
        else if (words(p, "END")) depth--;
        p = n ? n : p + 1;
    }
    return NULL;
}

/* an operand at *pp: a literal, a marker or NULL (typed by the other operand), a column, a function call, a CAST,
   a CASE, a COALESCE, a scalar subquery, (an expression), with a sign; 0 where the text is none */
static int operand(arith *a, const char **pp, numtype *t)
{
    const char *p = blank(*pp), *e, *n;
    *t = (numtype){ -1, 0, 0 };
    if (*p == '-' || *p == '+') { a->ops++; *pp = p + 1; return operand(a, pp, t); }
    if (*p == '(' && words(blank(p + 1), "SELECT") && (e = pastgroup(p))) {      /* a scalar subquery: by its column */
        if (a->resolve) *t = operandtype(a, p, e, 1);
        *pp = e;
        return 1;
    }
    if (*p == '(') {
        *pp = p + 1;
        if (!sum(a, pp, t, 0) || *(p = blank(*pp)) != ')') return 0;
        *pp = p + 1;
        return 1;
    }
    if (*p == '?') { for (e = p + 1; isdigit((unsigned char)*e); e++); *pp = e; t->r = -2; return 1; }
    if (*p == '\'') { *pp = skipquoted(p); return 1; }                /* a string: no type */
    if (isdigit((unsigned char)*p) || (*p == '.' && isdigit((unsigned char)p[1]))) {
        int digits = 0, scale = -1;
        for (e = p; isdigit((unsigned char)*e) || *e == '.'; e++) if (*e == '.') scale = 0; else digits++, scale += scale >= 0;
        if (*e == 'E' || *e == 'e') {
            for (e += e[1] == '+' || e[1] == '-' ? 2 : 1; isdigit((unsigned char)*e); e++);
            *t = (numtype){ 4, 0, 0 };
        }
        else *t = scale >= 0 ? (numtype){ 3, digits, scale } : (numtype){ strtoll(p, NULL, 10) > INT32_MAX ? 2 : 1, 0, 0 };
        *pp = e;
        return 1;
    }
    if (!(e = pastname(p))) return 0;
    if (e - p == 4 && !strncasecmp(p, "NULL", 4)) { *pp = e; t->r = -2; return 1; }
    if (e - p == 4 && !strncasecmp(p, "CASE", 4)) {                /* by its THEN and ELSE values */
        numtype u;
        a->ops++;
        t->r = -2;
        for (e = branch(e); e && !words(e, "END"); e = branch(e)) {
            int value = !words(e, "WHEN");
            e += 4;
            if (value && (!sum(a, &e, &u, 0) || branch(e) != blank(e))) return 0;
            if (value) *t = combine(*t, u, ',');
        }
        if (!e) return 0;
        *pp = e + 3;
        return 1;
    }
    while (*e == '.' && (n = pastname(e + 1))) e = n;
    if (*(n = blank(e)) == '(') {
        const char *g = n;
        if (!(n = pastgroup(g))) return 0;
        for (const char *q = n - 4; e - p == 4 && !strncasecmp(p, "CAST", 4) && q > g; q--)       /* a CAST to a number, a date or a time types */
            if (!strncasecmp(q, " AS ", 4)) { char d[64]; snprintf(d, sizeof d, "%.*s", (int)(n - q - 5), q + 4); *t = declared(d); a->ops += t->r >= 0; break; }
        int mod = e - p == 3 && !strncasecmp(p, "MOD", 3);          /* MOD(x, y): as exprdecl types it, else of integers as x + y */
        numtype m, u;
        const char *q = g + 1;
        if (e - p == 8 && !strncasecmp(p, "COALESCE", 8)) {         /* by its values, as a CASE */
            a->ops++;
            t->r = -2;
            do if (!sum(a, &q, &u, 0) || !*(q = blank(q)) || !strchr(",)", *q)) return 0;
            while ((*t = combine(*t, u, ','), *q++ == ','));
            *pp = n;
            return 1;
        }
        a->ops += mod;
        if (a->resolve && t->r < 0) *t = operandtype(a, p, n, mod ? 2 : 1);
        if (mod && a->resolve && t->r < 0 && sum(a, &q, &m, 0) && *(q = blank(q)) == ',' && (q++, sum(a, &q, &u, 0)) && *blank(q) == ')'
            && (m = combine(m, u, '+')).r < 3) *t = m;
        *pp = n;
        return 1;
    }
    if (a->resolve) *t = operandtype(a, p, e, 1);
    *pp = e;
    return 1;
}

/* the terms (level 0: +, -) or factors (level 1: *, /) from *pp */
static int sum(arith *a, const char **pp, numtype *t, int level)
{
    if (!(level ? operand(a, pp, t) : sum(a, pp, t, 1))) return 0;
    for (const char *p; *(p = blank(*pp)) && strchr(level ? "*/" : "+-", *p) && p[1] != *p;) {
        numtype u;
        *pp = p + 1;
        if (!(level ? operand(a, pp, &u) : sum(a, pp, &u, 1))) return 0;
        *t = combine(*t, u, *p);
        a->ops++;
    }
    return 1;
}

/* the declared type of column i where it is an arithmetic expression, a CAST, a CASE or a COALESCE (or a derived
   table's column that is one): each expression that starts a list item or a parenthesis is tried, the column's is the one
   that a BIGINT column in its place makes BIGINT; NULL where none is its or it has no type */
const char *arithdecl(sqlite3_stmt *st, int i, char *buf)
{
    static const char *const names[] = { "SMALLINT", "INTEGER", "BIGINT", "", "DOUBLE", "DATE", "TIME", "TIMESTAMP" };
    const char *sql = sqlite3_sql(st), *n, *probe = "(SELECT b FROM temp.\"#types\")";   /* EXPRTYPE_TABLE */
    for (const char *p = sql; p && *p;) {
        const char *start = NULL;
        if (*p == '\'' || *p == '"') { if ((p = strchr(p + 1, *p))) p++; continue; }
        if (*p == '(' || *p == ',') start = ++p;
        else if ((n = pastname(p))) {
            if ((n - p == 6 && !strncasecmp(p, "SELECT", 6)) || (n - p == 8 && !strncasecmp(p, "DISTINCT", 8))) start = n;
            p = n;
        }
        else p++;
        arith a = { st, i, 0, 0, start, NULL };
        numtype t;
        const char *e = start;
        if (!start || !sum(&a, &e, &t, 0) || !a.ops || (*(e = blank(e)) && !strchr(",);", *e) && !pastname(e))) continue;
        a.to = e; a.resolve = 1; e = start;
        if (operandtype(&a, probe, probe + strlen(probe), 0).r != 2 || !sum(&a, &e, &t, 0) || t.r < 0) continue;
        if (t.r == 3) snprintf(buf, 64, "DECIMAL(%d,%d)", t.p, t.s);
        else snprintf(buf, 64, "%s", names[t.r]);
        return buf;
    }
    return NULL;
}
