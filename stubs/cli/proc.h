/*
 * Stored procedures over SQLite (proc.c), for the stand-ins of the native libraries (stubs/cli, and
 * stubs/cwbdc may compile the same file): CREATE PROCEDURE keeps a procedure in the database, DROP
 * PROCEDURE removes it, CALL runs its body. The API takes a sqlite3 handle and plain C values only.
 *
 *   CREATE PROCEDURE name ([IN|OUT|INOUT] p type, ...) [DYNAMIC RESULT SETS n] [LANGUAGE SQL]
 *       BEGIN statement; ... END
 * A statement of the body is one of: DECLARE c CURSOR WITH RETURN [TO CALLER|TO CLIENT] FOR select;
 * OPEN c (each opened cursor, up to n, is a result set, in the order opened); SET p = expression;
 * RETURN expression (ends the call, its value is the return value; 0 when there is none); any other
 * SQL statement SQLite runs. In them, a name that is a parameter's stands for the parameter's value.
 * Names are kept in upper case unless written in double quotes; the procedures' schema is the database's
 * own (SQLite's main by the name it has on the connection, upper-cased).
 */
#ifndef PROC_H
#define PROC_H
#include <sqlite3.h>

/* the tables a database keeps its procedures in (created by the first CREATE PROCEDURE):
   SYSPROCEDURES (PROCSCHEMA, PROCNAME, RESULT_SETS, PARM_COUNT, PROCTYPE 1, TEXT) and SYSPROCPARMS (PROCSCHEMA,
   PROCNAME, PARMNAME, ORDINAL from 1, ROWTYPE 1 IN / 2 INOUT / 4 OUT as the ODBC catalog counts them,
   DATA_TYPE the ODBC SQL type, TYPENAME, LENGTH, SCALE, NULLS 1) */
#define PROC_TABLE "SYSPROCEDURES"
#define PROC_PARMS "SYSPROCPARMS"

/* creates the two tables where they are missing (a catalog query may read them before any
   procedure is created); an SQLite result code */
int proc_tables(sqlite3 *db);

/* a value: type SQLITE_INTEGER (i), SQLITE_FLOAT (f), SQLITE_TEXT (p: UTF-8, n bytes), SQLITE_BLOB
   (p, n bytes) or SQLITE_NULL; 0 in a result: no value written there */
typedef struct { int type; sqlite3_int64 i; double f; const void *p; int n; } procval;

/* what a call gives back: per parameter marker of the CALL text, the value written back to it (an
   OUT or INOUT parameter, or the return value of "{?=CALL ...}" / "? = CALL ...", which is marker 0),
   and the result sets, prepared and bound, not yet stepped, in order (the caller steps and
   finalizes them, or leaves them to proc_free) */
typedef struct { int nout; procval *out; int nsets; sqlite3_stmt **sets; } procresult;

/* kind of a statement text: 1 CREATE PROCEDURE or DROP PROCEDURE, 2 CALL (of any name), 0 other */
int proc_kind(const char *sql);

/* runs CREATE PROCEDURE or DROP PROCEDURE; an SQLite result code, *err (sqlite3_malloc'd, may be
   NULL) says why it failed; *sqlcode the SQLCODE of the failure (-204 not found, -454 exists,
   -104 syntax) */
int proc_ddl(sqlite3 *db, const char *sql, char **err, int *sqlcode);

/* runs "CALL name(arg, ...)" (an argument is a marker ? or an expression), "{?=CALL name(...)}" or
   "? = CALL name(...)"; vals are the values of the markers in order (an output-only marker's value
   is not read); res receives what the call gives back (free it with proc_free). Returns an SQLite
   result code and, on failure, *err and *sqlcode (-440 no procedure of that name and argument
   count). A procedure not in the database gives SQLITE_NOTFOUND, so the caller may serve the name
   itself (a catalog procedure). */
int proc_call(sqlite3 *db, const char *sql, int nvals, const procval *vals, procresult *res, char **err, int *sqlcode);
void proc_free(procresult *res);

#endif
