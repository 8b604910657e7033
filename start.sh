#!/bin/bash
# start.sh NAME [ARGS]: runs program or example NAME (bin/NAME.exe) under Mono, building first if needed,
# with the database started and its sample rows loaded; under xvfb-run when no display is set.
# Without NAME it runs the 002 example.
cd "$(dirname "$0")"
NAME="${1:-CustomControlsExample}"; shift
export MONO_IOMAP=all
export PELNERO_HOME="${PELNERO_HOME:-/tmp/pelnero-home}"
mkdir -p "$PELNERO_HOME"
# Mono's machine registry, with the Office stand-in under the keys where the report part looks for Office.
export MONO_REGISTRY_PATH="$PELNERO_HOME/registry"
bash stubs/Office/register.sh
if [ ! -f "bin/$NAME.exe" ] || [ ! -f bin/libRallatoNative.so ]; then
    dotnet build Rallato.sln -nologo -v q && bash stubs/native/build.sh || exit 1
fi
bash db/start.sh || exit 1
# The programs start each other from [General] ExePath: this bin/ folder unless PELNERO.INI names one.
grep -qi '^ExePath=' "$PELNERO_HOME/PELNERO.INI" || sed -i "/^\[General\]/a ExePath=$PWD/bin/" "$PELNERO_HOME/PELNERO.INI"
cd bin
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$NAME.exe" "$@"
fi
exec mono "$NAME.exe" "$@"
