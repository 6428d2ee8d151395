/* Stand-in for the LSP installers (PxyTesterInstaller32.exe, PxyTesterInstaller64.exe), which are
 * Windows-only and not in this repo. Instead of installing the LSP it records the install in
 * PxyTesterLsp.installed in the current directory; "-u" removes that record.
 * Built twice by stubs/build.sh, once under each file name. */
#include <stdio.h>
#include <string.h>

int main(int argc, char **argv)
{
    if (argc > 1 && strcmp(argv[1], "-u") == 0)
        return remove("PxyTesterLsp.installed") == 0 ? 0 : 1;
    FILE *f = fopen("PxyTesterLsp.installed", "a");
    if (f == NULL)
        return 1;
    fprintf(f, "%s\n", argv[0]);
    fclose(f);
    return 0;
}
