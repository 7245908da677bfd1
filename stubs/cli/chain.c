/*
 * Call-level library stand-in (see cli.c): chaining. The connection reports the chaining feature
 * (DB2ServerFeatures.CHAINING); "BEGIN COMPOUND NOT ATOMIC STATIC", which DB2Connection.BeginChain
 * sends, starts a chain: each statement that changes rows is then kept with its values instead of
 * being run, and "END COMPOUND" runs the kept statements in order, in the connection's commit mode,
 * and returns the rows they changed altogether (a failing one does not stop the others; the first
 * failure is reported).
 */
#include "cli.h"

typedef struct { int n, cap; sqlite3_stmt **q; } chain;

void chainfree(dbc *c)
{
    chain *k = c->chain;
    if (!k) return;
    for (int i = 0; i < k->n; i++) sqlite3_finalize(k->q[i]);
    free(k->q); free(k);
    c->chain = NULL;
}

/* prepare(): BEGIN COMPOUND (1) or END COMPOUND (2) is kept to run at execute; 1 when it was one */
int chainprepare(stmt *s, const u16 *text)
{
    char head[32];
    int n = 0;
    while (*text == ' ' || *text == '\t' || *text == '\n' || *text == '\r') text++;
    for (; n < 31 && text[n]; n++) head[n] = text[n] < 128 ? text[n] : '?';
    head[n] = 0;
    s->compound = !strncasecmp(head, "BEGIN COMPOUND", 14) ? 1 : !strncasecmp(head, "END COMPOUND", 12) ? 2 : 0;
    return s->compound != 0;
}

int chained(stmt *s)
{
    return s->compound || (s->c->chain && s->st && !s->ncols && !sqlite3_stmt_readonly(s->st));
}

int chainexec(stmt *s, execdirect *p)
{
    dbc *c = s->c;
    chain *k = c->chain;
    p->iRowsAffected = -1; p->cursorType = 0; p->bfFlags = 0;
    if (s->compound == 1) {
        if (!k) c->chain = calloc(1, sizeof(chain));
        return OK;
    }
    if (s->compound == 2) {
        int total = 0, failed = 0;
        if (k && k->n && !c->autocommit && sqlite3_get_autocommit(c->db) && sqlite3_exec(c->db, "BEGIN", 0, 0, 0) != SQLITE_OK)
            failed = sqlerr(&s->h, c->db, sqlite3_errcode(c->db));
        for (int i = 0; k && i < k->n && !failed; i++) {
            int rc = sqlite3_step(k->q[i]);
            if (rc == SQLITE_DONE || rc == SQLITE_ROW) total += sqlite3_changes(c->db);
            else if (!s->h.ndiag) sqlerr(&s->h, c->db, rc);
        }
        chainfree(c);
        p->iRowsAffected = total;
        return failed || s->h.ndiag ? ERR : OK;
    }
    /* a statement of the chain: a statement of its own, its values bound, kept for END COMPOUND */
    sqlite3_stmt *st;
    int rc = sqlite3_prepare_v2(c->db, sqlite3_sql(s->st), -1, &st, NULL);
    if (rc != SQLITE_OK) return sqlerr(&s->h, c->db, rc);
    sqlite3_stmt *keep = s->st;
    s->st = st;
    rc = p->iNumParams > 0 ? bindparams(s, p->iNumParams, p->pParamInfo) : OK;
    s->st = keep;
    if (rc != OK) { sqlite3_finalize(st); return ERR; }
    if (k->n == k->cap) k->q = realloc(k->q, (k->cap = k->cap ? 2 * k->cap : 16) * sizeof *k->q);
    k->q[k->n++] = st;
    return OK;
}
