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
/* registers TIMESTAMP(x), DATE(x) and TIME(x) on a connection */
void datetime_functions(sqlite3 *db);
#pragma GCC visibility pop

#endif
