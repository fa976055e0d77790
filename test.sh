#!/usr/bin/env bash
# Builds the plug-in, the stand-in PolyWorks and the tests, then runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
. stubs/SerialDevice/preload.sh
# The plug-in keeps its configuration and log under the user data folder: a fresh one per run.
export XDG_DATA_HOME="$(mktemp -d)"
dotnet build tests/SYBETRO.Tests/SYBETRO.Tests.csproj -nologo -v q -clp:ErrorsOnly
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
# SYBETRO COMMAND EXEC starts programs in C:\ ; Mono takes that as a folder named "C:\" in the
# current folder, so the tests run from their build folder, which gets one.
cd tests/SYBETRO.Tests/bin/Debug/net48
mkdir -p 'C:\'
run=(mono "$runner" SYBETRO.Tests.dll -parallel none -noshadow)
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a "${run[@]}"); fi
# A dialog left open must not hold CI: the run is bounded.
timeout 1200 "${run[@]}"
