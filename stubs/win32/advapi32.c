/*
 * Stands in for advapi32.dll's SetSecurityInfo, which part 011's iDB2Trace calls on start-up to give
 * its named trace and log mutexes a null DACL (open to every account). Mono has no advapi32, so the
 * call threw before the log mutex was made and the log file was never written. Built into
 * libadvapi32-standin.so next to part 011's assembly; IBM.Data.DB2.iSeries.dll.config maps this one
 * entry point. Under Mono a named mutex lives in its process and carries no security descriptor, so
 * a null DACL is what it already has: the call succeeds (ERROR_SUCCESS) and changes nothing.
 */
#include <stdint.h>

uint32_t SetSecurityInfo(void *handle, int32_t objectType, uint32_t securityInfo, void *owner,
                         void *group, void *dacl, void *sacl)
{
    (void)handle; (void)objectType; (void)securityInfo; (void)owner; (void)group; (void)dacl; (void)sacl;
    return 0;
}
