/*
 * Stands in for the code page conversion of part 011's cwbcore.dll: its entry point #3071
 * (cwbNL_ConvertCodePagesEx) as 011's CwbCore.cs declares it, over the C library's iconv. Built
 * with cwbdc.c into libcwbdc.so; IBM.Data.DB2.iSeries.dll.config maps cwbcore.dll and #3071.
 *
 * A CCSID names its code page: 1200 (the client Unicode code page cwbdc.c's constants report) and
 * 1202 are UTF-16 little-endian, the client's order; 1208 is UTF-8; 65535 is binary (bytes copied);
 * any other n is iconv's name for code page n (EBCDIC and PC code pages: 37, 273, 500, 850, 1047 ...).
 * Not here: the system list and host version entry points (#1, #2, #3, #101, #109).
 */
#include <iconv.h>
#include <stdint.h>
#include <stdio.h>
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
