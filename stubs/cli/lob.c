/*
 * Call-level library stand-in (see cli.c): large values, LOB locators, XML and the column types
 * DECFLOAT, TIMESTAMP WITH TIME ZONE and ROWID.
 *
 * Data at execute: a parameter whose length and indicator are -2 (DB2ParamInfo.SetDataAtExec) is
 * not bound at once; the execute answers SQL_NEED_DATA, SQLParamDataADONET hands out each such
 * parameter's number (the int the provider left in its buffer), SQLPutData appends its pieces, and
 * the last SQLParamDataADONET binds them and runs the statement.
 */
#include "cli.h"

enum { NEED_DATA = 99 };

typedef struct { int at, ctype; int32_t token; unsigned char *buf; size_t n, cap; } dae;
struct lobstate {
    dae *dae; int ndae, cur;            /* parameters sent at execute; cur: the one SQLPutData fills */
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
    free(l->dae); free(l);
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

/* a parameter sent at execute: 1 when it is one (*rc the bind's result), else 0 */
int lob_bind(stmt *s, int at, paraminfo *p, int *rc)
{
    *rc = SQLITE_OK;
    if (p->pInd && *p->pInd == -2) {                     /* SQL_DATA_AT_EXEC */
        struct lobstate *l = state(s);
        l->dae = realloc(l->dae, (l->ndae + 1) * sizeof *l->dae);
        dae *x = &l->dae[l->ndae++];
        memset(x, 0, sizeof *x);
        x->at = at; x->ctype = p->cType; x->token = *(int32_t *)p->pData;
        return 1;
    }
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
        int rc = x->ctype == C_WCHAR ? sqlite3_bind_text16(s->st, x->at, v, (int)x->n, SQLITE_TRANSIENT)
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
