#!/usr/bin/env bash
# Starts ZaldeRix under Mono with the stand-ins of stubs/ on PATH (claude, schtasks), on an Xvfb
# display when there is no DISPLAY. Arguments are passed on (e.g. --run-scheduled <id>).
set -euo pipefail
cd "$(dirname "$0")"
export PATH="$PWD/stubs/claude:$PWD/stubs/schtasks:$PATH"
exe=003_ZaldeRixApp/bin/Release/net48/ZaldeRix.exe
[ -f "$exe" ] || dotnet build ZaldeRix.sln -c Release
if [ -n "${DISPLAY:-}" ]; then
    exec mono "$exe" "$@"
fi
exec xvfb-run -a mono "$exe" "$@"
