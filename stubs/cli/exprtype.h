/*
 * The declared type of a result column that is an expression, which SQLite does not give, as the
 * server types it (exprtype.c), for the native library stand-ins (stubs/cli, and stubs/cwbdc compiles
 * the same file); NULL where it has none. They prepare the statement's text again with parts of it
 * replaced, some by a column of the table that a connection creates first with EXPRTYPE_TABLE.
 */
#ifndef EXPRTYPE_H
#define EXPRTYPE_H
#include <sqlite3.h>

#define EXPRTYPE_TABLE "CREATE TEMP TABLE IF NOT EXISTS \"#types\" (b BIGINT, o BOOLEAN, i INTEGER, d DATE, t TIME, s TIMESTAMP)"

#pragma GCC visibility push(hidden)
/* COUNT, COUNT_BIG, DATE(x), TIME(x), TIMESTAMP(x), TRUE, an aggregate, MOD of a BIGINT */
const char *exprdecl(sqlite3_stmt *st, int i, char *buf);
/* arithmetic, a CAST, a CASE, a COALESCE */
const char *arithdecl(sqlite3_stmt *st, int i, char *buf);
/* SQL text (translate.c reads it with them too) */
int wordch(char c);
const char *skipquoted(const char *p);
const char *closing(const char *p);
const char *words(const char *p, const char *w);
char *find(char *s, const char *w, const char **end);
char *splice(char *s, const char *from, const char *to, const char *r);
#pragma GCC visibility pop

#endif
