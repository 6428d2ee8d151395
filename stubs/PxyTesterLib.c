/* Stand-in for the LSP library (PxyTesterLib64.dll), which is Windows-only native code and not in
 * this repo. It holds only the two entries the program calls in a 64-bit process:
 *   CheckLsp64         - whether the installer stand-in has run in the current directory;
 *   SetUseProxySetting - writes the settings it is handed to PxyTesterLsp.txt in the current
 *                        directory, instead of handing them to the LSP.
 * Built by stubs/build.sh as a shared library under the DLL's file name. */
#include <stdio.h>
#include <unistd.h>

int CheckLsp64(void)
{
    return access("PxyTesterLsp.installed", F_OK) == 0;
}

int SetUseProxySetting(const char *pxySvrIP, unsigned short pxySvrPort, unsigned short tport, int isHttp,
                       int useUsrPass, const char *pxyUser, const char *pxyPass, int processCount,
                       unsigned short pathLen, const unsigned char *pathBuffer)
{
    FILE *f = fopen("PxyTesterLsp.txt", "w");
    if (f == NULL)
        return 0;
    fprintf(f, "ProxySvrIP=%s\nProxySvrPort=%u\nTPort=%u\nIsHttp=%d\nUseUsrPass=%d\nUser=%s\nPass=%s\n",
            pxySvrIP, pxySvrPort, tport, isHttp, useUsrPass, pxyUser, pxyPass);
    /* each path: one length byte, then that many bytes */
    for (int i = 0, pos = 0; i < processCount && pos < pathLen; i++, pos += 1 + pathBuffer[pos])
        fprintf(f, "Path=%.*s\n", pathBuffer[pos], (const char *)pathBuffer + pos + 1);
    fclose(f);
    return 1;
}
