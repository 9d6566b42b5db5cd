/*
 * Stand-in for the two kernel32 calls of the workstation inventory (Welnevik.Lib's NativeMethods)
 * under Mono on Linux, where kernel32 does not exist. Not Windows: GetVersionExW answers as a
 * Windows 10 workstation, GlobalMemoryStatusEx takes the memory from this machine (sysinfo).
 * Welnevik.Lib.dll.config maps kernel32.dll to this library.
 */
#include <stdint.h>
#include <string.h>
#include <sys/sysinfo.h>

typedef struct {
    uint32_t dwOSVersionInfoSize;
    uint32_t dwMajorVersion;
    uint32_t dwMinorVersion;
    uint32_t dwBuildNumber;
    uint32_t dwPlatformId;
    uint16_t szCSDVersion[128];
    uint16_t wServicePackMajor;
    uint16_t wServicePackMinor;
    uint16_t wSuiteMask;
    uint8_t wProductType;
    uint8_t wReserved;
} OSVERSIONINFOEXW;

typedef struct {
    uint32_t dwLength;
    uint32_t dwMemoryLoad;
    uint64_t ullTotalPhys;
    uint64_t ullAvailPhys;
    uint64_t ullTotalPageFile;
    uint64_t ullAvailPageFile;
    uint64_t ullTotalVirtual;
    uint64_t ullAvailVirtual;
    uint64_t ullAvailExtendedVirtual;
} MEMORYSTATUSEX;

int GetVersionExW(OSVERSIONINFOEXW *info)
{
    if (info == 0 || info->dwOSVersionInfoSize < sizeof(OSVERSIONINFOEXW))
        return 0;
    memset((char *)info + sizeof(uint32_t), 0, sizeof(OSVERSIONINFOEXW) - sizeof(uint32_t));
    info->dwMajorVersion = 10;
    info->dwMinorVersion = 0;
    info->dwBuildNumber = 19045;
    info->dwPlatformId = 2;          /* VER_PLATFORM_WIN32_NT */
    info->wSuiteMask = 0x100;        /* VER_SUITE_SINGLEUSERTS */
    info->wProductType = 1;          /* VER_NT_WORKSTATION */
    return 1;
}

int GlobalMemoryStatusEx(MEMORYSTATUSEX *status)
{
    struct sysinfo si;
    if (status == 0 || status->dwLength < sizeof(MEMORYSTATUSEX) || sysinfo(&si) != 0)
        return 0;
    status->ullTotalPhys = (uint64_t)si.totalram * si.mem_unit;
    status->ullAvailPhys = (uint64_t)si.freeram * si.mem_unit;
    status->ullTotalPageFile = status->ullTotalPhys + (uint64_t)si.totalswap * si.mem_unit;
    status->ullAvailPageFile = status->ullAvailPhys + (uint64_t)si.freeswap * si.mem_unit;
    status->ullTotalVirtual = status->ullTotalPhys;
    status->ullAvailVirtual = status->ullAvailPhys;
    status->ullAvailExtendedVirtual = 0;
    status->dwMemoryLoad = status->ullTotalPhys ? (uint32_t)(100 - status->ullAvailPhys * 100 / status->ullTotalPhys) : 0;
    return 1;
}
