/*
 * Dates and times (datetime.c), for the native library stand-ins (stubs/cli, and stubs/cwbdc compiles
 * the same file).
 */
#ifndef DATETIME_H
#define DATETIME_H
#include <sqlite3.h>

#pragma GCC visibility push(hidden)
/* the numbers of a date, time or timestamp text: year, month, day, hour, minute, second, microsecond;
   0 for NULL */
int fields(sqlite3_value *v, int f[7]);
/* registers TIMESTAMP(x), DATE(x) and TIME(x), and YEAR(x) ... DAYS(x), on a connection; the server's, which give a time and a timestamp in
   the server's forms (HH.MM.SS, YYYY-MM-DD-HH.MM.SS.ffffff: stubs/cwbdc keeps them so) */
void datetime_functions(sqlite3 *db);
void datetime_server_functions(sqlite3 *db);
#pragma GCC visibility pop

#endif
