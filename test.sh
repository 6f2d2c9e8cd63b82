#!/usr/bin/env bash
# Builds the whole solution and runs every test under Mono, on a display of its own
# and with a throwaway HOME, so that no user data is read or written.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build ZaldeRix.sln -c Release
packages="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: //')"
runner="$packages/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
home="$(mktemp -d)"
trap 'rm -rf "$home"' EXIT
PATH="$PWD/stubs/claude:$PWD/stubs/schtasks:$PATH" HOME="$home" xvfb-run -a -s "-screen 0 1920x1080x24" mono "$runner" tests/ZaldeRix.Tests/bin/Release/net48/ZaldeRix.Tests.dll "$@"
