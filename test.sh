#!/bin/bash
set -e
cd "$(dirname "$0")"
gcc -shared -fPIC -o stubs/ptyline.so stubs/ptyline.c -ldl
LD_PRELOAD="$PWD/stubs/ptyline.so" xvfb-run -a dotnet test tests
