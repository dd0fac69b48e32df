/* Stand-in for Windows' DIFxAPI.dll (Driver Install Frameworks API), which
 * puts a driver package onto devices. Only DriverPackageInstall, the member the
 * program calls: it checks that the INF is there and reports a reboot when
 * DIFX_NEED_REBOOT is set (a device whose driver files are in use). */
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define ERROR_FILE_NOT_FOUND 2

int DriverPackageInstall(const char *infPath, int flags, void *installerInfo, int *needReboot)
{
    char path[4096];
    char *p;

    (void)flags;
    (void)installerInfo;
    strncpy(path, infPath, sizeof path - 1);
    path[sizeof path - 1] = '\0';
    for (p = path; *p; p++)
        if (*p == '\\')
            *p = '/';
    if (access(path, R_OK) != 0)
        return ERROR_FILE_NOT_FOUND;
    *needReboot = getenv("DIFX_NEED_REBOOT") != NULL;
    return 0;
}
