/* Stands in for two Windows calls that OnekeyCleaner makes, so that it runs under Mono
   (mapped in src/App.config): kernel32's GlobalMemoryStatus and psapi's EmptyWorkingSet. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

typedef struct {
    uint32_t dwLength, dwMemoryLoad, dwTotalPhys, dwAvailPhys;
    uint32_t dwTotalPageFile, dwAvailPageFile, dwTotalVirtual, dwAvailVirtual;
} MEMORYSTATUS;

/* Bytes past 32 bits are held at 0xFFFFFFFF, as the 32-bit call reports them. */
static uint32_t dword(unsigned long long bytes)
{
    return bytes > 0xFFFFFFFFull ? 0xFFFFFFFFu : (uint32_t)bytes;
}

/* Reads the physical memory from /proc/meminfo; the page file and virtual fields stay 0. */
void GlobalMemoryStatus(MEMORYSTATUS *status)
{
    unsigned long long total = 0, avail = 0, kb;
    char line[256];
    FILE *meminfo = fopen("/proc/meminfo", "r");
    memset(status, 0, sizeof *status);
    status->dwLength = sizeof *status;
    if (!meminfo)
        return;
    while (fgets(line, sizeof line, meminfo)) {
        if (sscanf(line, "MemTotal: %llu kB", &kb) == 1)
            total = kb * 1024;
        else if (sscanf(line, "MemAvailable: %llu kB", &kb) == 1)
            avail = kb * 1024;
    }
    fclose(meminfo);
    if (total)
        status->dwMemoryLoad = (uint32_t)((total - avail) * 100 / total);
    status->dwTotalPhys = dword(total);
    status->dwAvailPhys = dword(avail);
}

/* A plain stand-in: Mono's process handle is no pid, and Linux has no call that trims another
   process's working set, so it does nothing and reports success. */
int EmptyWorkingSet(void *process)
{
    (void)process;
    return 1;
}
