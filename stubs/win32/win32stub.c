/* Stands in for two Windows calls that OnekeyCleaner makes, so that it runs under Mono
   (mapped in src/App.config): kernel32's GlobalMemoryStatusEx and psapi's EmptyWorkingSet. */
#include <stdint.h>
#include <stdio.h>
#include <string.h>

typedef struct {
    uint32_t dwLength, dwMemoryLoad;
    uint64_t ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile;
    uint64_t ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

/* Reads the physical memory from /proc/meminfo; the page file and virtual fields stay 0. */
int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
    unsigned long long total = 0, avail = 0, kb;
    char line[256];
    FILE *meminfo = fopen("/proc/meminfo", "r");
    memset(status, 0, sizeof *status);
    status->dwLength = sizeof *status;
    if (!meminfo)
        return 0;
    while (fgets(line, sizeof line, meminfo)) {
        if (sscanf(line, "MemTotal: %llu kB", &kb) == 1)
            total = kb * 1024;
        else if (sscanf(line, "MemAvailable: %llu kB", &kb) == 1)
            avail = kb * 1024;
    }
    fclose(meminfo);
    if (total)
        status->dwMemoryLoad = (uint32_t)((total - avail) * 100 / total);
    status->ullTotalPhys = total;
    status->ullAvailPhys = avail;
    return 1;
}

/* A plain stand-in: Mono's process handle is no pid, and Linux has no call that trims another
   process's working set, so it does nothing and reports success. */
int EmptyWorkingSet(void *process)
{
    (void)process;
    return 1;
}
