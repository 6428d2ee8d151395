#!/bin/sh
# Builds the LSP stand-ins (see the .c files here) into the folder given as $1, under the file
# names the program looks for, and writes blank placeholders for PxyTesterCore32.dll and
# PxyTesterCore64.dll, the LSP core that Installer.InstallLsp copies.
set -e
here=$(dirname "$0")
mkdir -p "$1"
gcc -shared -fPIC -o "$1/PxyTesterLib64.dll" "$here/PxyTesterLib.c"
gcc -o "$1/PxyTesterInstaller64.exe" "$here/PxyTesterInstaller.c"
cp "$1/PxyTesterInstaller64.exe" "$1/PxyTesterInstaller32.exe"
: > "$1/PxyTesterCore32.dll"
: > "$1/PxyTesterCore64.dll"
