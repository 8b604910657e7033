#!/bin/bash
# Builds the solution and runs every test project under Mono with xunit's console runner.
# Prints one closing line "N passed, N failed"; exits non-zero on a build error or a failed test.
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build Rallato.sln -nologo -v q && bash stubs/native/build.sh || { echo "0 passed, 1 failed"; exit 1; }

# Settings and the database: PELNERO.INI and Mono's registry (the Office stand-in) in a fresh settings folder,
# a private MariaDB with the schema.
export PELNERO_HOME=/tmp/pelnero-test-home
rm -rf "$PELNERO_HOME"; mkdir -p "$PELNERO_HOME/tmp"
# The tests' own temporary files, where the Import dialog lists only them.
export TMPDIR="$PELNERO_HOME/tmp"
export MONO_REGISTRY_PATH="$PELNERO_HOME/registry"
bash stubs/Office/register.sh
bash db/start.sh || { echo "0 passed, 1 failed"; exit 1; }

RUNNER="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
X=()
[ -z "$DISPLAY" ] && X=(xvfb-run -a -s "-screen 0 1280x1024x24")
passed=0; failed=0; status=0
for proj in tests/*/*.csproj; do
    dll="$(basename "$proj" .csproj).dll"
    out=$(cd bin && timeout 900 "${X[@]}" mono "$RUNNER" "$dll" -noshadow -parallel none 2>&1); rc=$?
    echo "$out"
    line=$(echo "$out" | grep -E "Total: [0-9]+, Errors: [0-9]+, Failed: [0-9]+" | tail -1)
    if [ -z "$line" ]; then failed=$((failed+1)); status=1; continue; fi
    t=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
    e=$(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/')
    f=$(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/')
    s=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
    passed=$((passed + t - f - s)); failed=$((failed + f + e))
    [ $rc -ne 0 ] && status=1
done
echo "$passed passed, $failed failed"
[ $failed -eq 0 ] && exit $status
exit 1
