#!/bin/bash
# Registers the Office stand-in (bin/Office.Interop.dll) in Mono's registry, in the folder that MONO_REGISTRY_PATH
# names, under the App Paths keys of Excel, PowerPoint and Word, where the report part looks for those programs.
: "${MONO_REGISTRY_PATH:?MONO_REGISTRY_PATH must name the folder of the machine registry}"
BIN="$(cd "$(dirname "$0")/../.." && pwd)/bin"
for exe in excel.exe powerpnt.exe winword.exe; do
    key="$MONO_REGISTRY_PATH/LocalMachine/software/microsoft/windows/currentversion/app paths/$exe"
    mkdir -p "$key"
    printf '<values>\n<value name="" type="string">%s</value>\n</values>\n' "$BIN/Office.Interop.dll" > "$key/values.xml"
done
