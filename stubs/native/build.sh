#!/bin/bash
# Builds the stand-in for the product's native DLLs into bin/, with a file under each DLL name that
# the code checks for on disk.
set -e
ROOT="$(cd "$(dirname "$0")/../.." && pwd)"
mkdir -p "$ROOT/bin"
gcc -shared -fPIC -O2 -Wall -o "$ROOT/bin/libRallatoNative.so" "$ROOT/stubs/native/rallato_native.c"
ln -sf libRallatoNative.so "$ROOT/bin/RallatoBmDb.DLL"
