#!/usr/bin/env bash
# Installs what a clean machine lacks (Debian's Mono and Xvfb), builds the solution and runs the tests under
# Mono, with WinForms forms opened on an Xvfb display.
set -euo pipefail
cd "$(dirname "$0")"

if ! command -v mono >/dev/null 2>&1 || ! command -v Xvfb >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y mono-complete xvfb
fi
if [ -z "${DISPLAY:-}" ]; then
    Xvfb :97 -screen 0 1280x1024x24 >/dev/null 2>&1 &
    trap 'kill $! 2>/dev/null || true' EXIT
    export DISPLAY=:97
    sleep 1
fi

dotnet build ServiceManager.sln -c Debug -nologo -v q
export MONO_IOMAP=all
runner="$(ls -d "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48)/xunit.console.exe"
set +e
mono "$runner" tests/bin/Debug/net48/ServiceManager.Tests.dll -parallel none | tee /tmp/servicemanager-tests.log
status=${PIPESTATUS[0]}
set -e
# The plain closing line: N passed, N failed.
sed -n 's/.*Total: \([0-9]*\), Errors: \([0-9]*\), Failed: \([0-9]*\), Skipped: \([0-9]*\).*/\1 \2 \3 \4/p' /tmp/servicemanager-tests.log \
    | awk '{ print "tests: " ($1 - $2 - $3 - $4) " passed, " ($2 + $3) " failed, " $4 " skipped" }'
exit "$status"
