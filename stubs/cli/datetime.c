/*
 * Dates and times for the native library stand-ins (stubs/cli, and stubs/cwbdc compiles the same
 * file): the server's TIMESTAMP(x), DATE(x) and TIME(x), which read a date, time or timestamp in any
 * of its written forms, the server's own (YYYY-MM-DD-HH.MM.SS) among them, where SQLite's give NULL,
 * and YEAR(x) ... DAYS(x), its parts.
 */
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include "datetime.h"

/* the numbers of a date, time or timestamp text (YYYY-MM-DD[ -]HH[:.]MM[:.]SS[.ffffff] or a time
   alone): year, month, day, hour, minute, second, microsecond */
int fields(sqlite3_value *v, int f[7])
{
    const char *c = (const char *)sqlite3_value_text(v);
    int k = 0, n[7] = { 0 }, len[7] = { 0 };
    memset(f, 0, 7 * sizeof *f);
    if (!c) return 0;
    for (; *c && k < 7; k++) {
        while (*c && (*c < '0' || *c > '9')) c++;
        for (; *c >= '0' && *c <= '9'; c++) if (len[k]++ < 6) n[k] = n[k] * 10 + *c - '0';
    }
    int o = len[0] == 4 ? 0 : 3;                 /* a time alone starts at the hour */
    for (int i = 0; i + o < 7 && i < k; i++) f[i + o] = n[i];
    for (int i = len[6]; i && i < 6; i++) f[6] *= 10;
    return 1;
}

/* TIMESTAMP(x), DATE(x), TIME(x) of any of those forms (YYYY-MM-DD-HH.MM.SS, as the server writes one, among them);
   a time and a timestamp written HH:MM:SS, or in the server's forms (user data + 4: HH.MM.SS, YYYY-MM-DD-HH.MM.SS.ffffff) */
static void timestamp(sqlite3_context *cx, int argc, sqlite3_value **argv)
{
    (void)argc;
    int f[7], which = (int)(intptr_t)sqlite3_user_data(cx) & 3, dots = (int)(intptr_t)sqlite3_user_data(cx) >> 2;
    char buf[40];
    if (!fields(argv[0], f)) return;
    if (which) snprintf(buf, sizeof buf, which == 1 ? "%04d-%02d-%02d" : dots ? "%02d.%02d.%02d" : "%02d:%02d:%02d", f[which == 1 ? 0 : 3], f[which == 1 ? 1 : 4], f[which == 1 ? 2 : 5]);
    else snprintf(buf, sizeof buf, dots ? "%04d-%02d-%02d-%02d.%02d.%02d.%06d" : "%04d-%02d-%02d %02d:%02d:%02d.%06d", f[0], f[1], f[2], f[3], f[4], f[5], f[6]);
    sqlite3_result_text(cx, buf, -1, SQLITE_TRANSIENT);
}

/* YEAR(x), MONTH, DAY, HOUR, MINUTE, SECOND, MICROSECOND, DAYOFYEAR, DAYS of a date, time or timestamp in any of those forms */
static void datepart(sqlite3_context *cx, int argc, sqlite3_value **argv)
{
    (void)argc;
    int f[7];
    if (!fields(argv[0], f)) return;
    int which = (int)(intptr_t)sqlite3_user_data(cx);
    if (which < 7) { sqlite3_result_int(cx, f[which]); return; }
    /* 7: DAYOFYEAR, 8: DAYS (days since 0001-01-01, that day being 1) */
    static const int before[] = { 0, 31, 59, 90, 120, 151, 181, 212, 243, 273, 304, 334 };
    int y = f[0], m = f[1] < 1 || f[1] > 12 ? 1 : f[1], leap = (y % 4 == 0 && y % 100) || y % 400 == 0;
    int doy = before[m - 1] + f[2] + (leap && m > 2);
    if (which == 7) { sqlite3_result_int(cx, doy); return; }
    int64_t p = y - 1;
    sqlite3_result_int64(cx, p * 365 + p / 4 - p / 100 + p / 400 + doy);
}

static void functions(sqlite3 *db, int dots)
{
    static const char *const parts[] = { "YEAR", "MONTH", "DAY", "HOUR", "MINUTE", "SECOND", "MICROSECOND", "DAYOFYEAR", "DAYS" };
    int f = SQLITE_UTF8 | SQLITE_DETERMINISTIC;
    for (int i = 0; i < 9; i++) sqlite3_create_function(db, parts[i], 1, f, (void *)(intptr_t)i, datepart, 0, 0);
    sqlite3_create_function(db, "TIMESTAMP", 1, f, (void *)(intptr_t)(dots << 2), timestamp, 0, 0);
    sqlite3_create_function(db, "DATE", 1, f, (void *)(intptr_t)(1 | dots << 2), timestamp, 0, 0);
    sqlite3_create_function(db, "TIME", 1, f, (void *)(intptr_t)(2 | dots << 2), timestamp, 0, 0);
}

void datetime_functions(sqlite3 *db) { functions(db, 0); }
void datetime_server_functions(sqlite3 *db) { functions(db, 1); }
