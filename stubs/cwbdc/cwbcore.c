/*
 * Stands in for the code page conversion of part 011's cwbcore.dll: its entry point #3071
 * (cwbNL_ConvertCodePagesEx) as 011's CwbCore.cs declares it, over the C library's iconv. Built
 * with cwbdc.c into libcwbdc.so; IBM.Data.DB2.iSeries.dll.config maps cwbcore.dll and #3071.
 *
 * A CCSID names its code page: 1200 (the client Unicode code page cwbdc.c's constants report) and
 * 1202 are UTF-16 little-endian, the client's order; 1208 is UTF-8; 65535 is binary (bytes copied);
 * any other n is iconv's name for code page n (EBCDIC and PC code pages: 37, 273, 500, 850, 1047 ...).
 * The system list (#1, #2, #3, #101) and host version (#109) entry points answer from the
 * stand-in's own systems: this machine's loopback names (localhost, 127.0.0.1, ::1) and the names
 * $CWBDC_SYSTEMS adds (comma-separated); cwbdc.c connects to these and no other. Each reports V7R1.
 */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <strings.h>
#include <string.h>

enum { CNV_ERR = 6100 };            /* CWBNL_ERR_CNV_ERR_STATUS as cwbdc.c's #507 gives it */

static iconv_t open_cp(uint32_t from, uint32_t to)
{
    char n[2][16];
    uint32_t cp[2] = { to, from };
    for (int i = 0; i < 2; i++)
        snprintf(n[i], 16, cp[i] == 1200 || cp[i] == 1202 ? "UTF-16LE" : cp[i] == 1208 ? "UTF-8" : "IBM%03u", cp[i]);
    iconv_t cd = iconv_open(n[0], n[1]);
    for (int i = 0; cd == (iconv_t)-1 && i < 2; i++)        /* iconv lacks that name: CP<n> */
        if (!strncmp(n[i], "IBM", 3)) { snprintf(n[i], 16, "CP%u", cp[i]); cd = iconv_open(n[0], n[1]); }
    return cd;
}

/* srcLen bytes at src in one CCSID into at most dstLen bytes at dst in another; requiredLen: the
   bytes written. A character the source holds wrongly or the target lacks, or a target too small,
   stops it: one error counted at its source offset, CNV_ERR returned. */
uint32_t cwbNL_ConvertCodePagesEx(uint32_t from, uint32_t to, uint32_t srcLen, uint32_t dstLen, const void *src,
                                  void *dst, uint32_t *errors, uint32_t *firstError, uint32_t *requiredLen, void *errHandle)
{
    char *in = (char *)src, *out = dst;
    size_t inl = srcLen, outl = dstLen, r = 0;
    (void)errHandle;
    *errors = *firstError = 0;
    if (from == to || from == 65535 || to == 65535) {
        r = srcLen > dstLen ? (size_t)-1 : 0;
        memcpy(dst, src, r ? dstLen : srcLen);
        in += r ? dstLen : srcLen; out += r ? dstLen : srcLen;
    } else {
        iconv_t cd = open_cp(from, to);
        if (cd == (iconv_t)-1) return CNV_ERR;
        r = iconv(cd, &in, &inl, &out, &outl);
        if (r != (size_t)-1) r = iconv(cd, NULL, NULL, &out, &outl);       /* back to the initial shift state */
        iconv_close(cd);
    }
    *requiredLen = (uint32_t)(out - (char *)dst);
    if (r == (size_t)-1) { *errors = 1; *firstError = (uint32_t)(in - (char *)src); return CNV_ERR; }
    return 0;
}

/* ---------------------------------------------------------------- the stand-in's systems */

typedef uint16_t WCH;
typedef struct { char names[1024]; size_t at; } syslist_t;   /* names NUL-separated, ends with "" */

static size_t systems(char *o, size_t max)
{
    const char *extra = getenv("CWBDC_SYSTEMS");
    size_t n = 0;
    char all[1024];
    snprintf(all, sizeof all, "localhost,127.0.0.1,::1%s%s", extra && *extra ? "," : "", extra ? extra : "");
    for (char *t = strtok(all, ", "); t && n + strlen(t) + 2 < max; t = strtok(NULL, ", "))
        n += (size_t)snprintf(o + n, max - n, "%s", t) + 1;
    o[n] = 0;
    return n;
}

/* Whether host (UTF-8) is one of the stand-in's systems. */
__attribute__((visibility("hidden"))) int cwbdc_is_system(const char *host)
{
    char list[1024];
    systems(list, sizeof list);
    for (const char *p = list; *p; p += strlen(p) + 1)
        if (!strcasecmp(p, host)) return 1;
    return 0;
}

/* #1, #2, #3, #101 */
uint32_t cwbCO_CreateSysListHandle(syslist_t **h, void *err)
{
    (void)err;
    *h = calloc(1, sizeof **h);
    systems((*h)->names, sizeof (*h)->names);
    return 0;
}

uint32_t cwbCO_DeleteSysListHandle(syslist_t *h) { free(h); return 0; }

uint32_t cwbCO_GetSysListSize(syslist_t *h, uint32_t *size)
{
    *size = 0;
    for (const char *p = h->names; *p; p += strlen(p) + 1) (*size)++;
    return 0;
}

enum { CWB_BUFFER_OVERFLOW = 111, CWBCO_END_OF_LIST = 6001, CWBCO_SYSTEM_NOT_CONFIGURED = 6004 };

/* The next name as UTF-16 into bufferSize bytes at name; bytesNeeded when they are too few. */
uint32_t cwbCO_GetNextSysName(syslist_t *h, WCH *name, uint32_t bufferSize, uint32_t *bytesNeeded)
{
    const char *p = h->names + h->at;
    size_t n = strlen(p);
    if (!n) return CWBCO_END_OF_LIST;
    *bytesNeeded = (uint32_t)(n + 1) * sizeof(WCH);
    if (*bytesNeeded > bufferSize) return CWB_BUFFER_OVERFLOW;
    for (size_t i = 0; i <= n; i++) name[i] = (unsigned char)p[i];
    h->at += n + 1;
    return 0;
}

/* #109 */
uint32_t cwbCO_GetHostVersion(const WCH *system, uint32_t *version, uint32_t *release)
{
    char host[256];
    size_t i = 0;
    for (; system && system[i] && i + 1 < sizeof host; i++) host[i] = (char)system[i];
    host[i] = 0;
    if (!cwbdc_is_system(host)) return CWBCO_SYSTEM_NOT_CONFIGURED;
    *version = 7; *release = 1;
    return 0;
}
