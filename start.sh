#!/bin/bash
# start.sh NAME [ARGS]: runs program or example NAME (bin/NAME.exe) under Mono, building first if needed,
# under xvfb-run when no display is set. Without NAME it runs the 002 example.
cd "$(dirname "$0")"
NAME="${1:-CustomControlsExample}"; shift
export MONO_IOMAP=all
[ -f "bin/$NAME.exe" ] || dotnet build Rallato.sln -nologo -v q || exit 1
if [ -z "$DISPLAY" ]; then
    exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "bin/$NAME.exe" "$@"
fi
exec mono "bin/$NAME.exe" "$@"
