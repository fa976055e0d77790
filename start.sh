#!/usr/bin/env bash
# Builds the plug-in and starts the stand-in PolyWorks with it: ./start.sh [macro-script]
# Without a script, the macro lines are read from standard input.
set -euo pipefail
script=()
if [ $# -gt 0 ]; then script=("$(realpath "$1")"); fi
cd "$(dirname "$0")"
export MONO_IOMAP=all
. stubs/SerialDevice/preload.sh
dotnet build src/SYBETRO.csproj -nologo -v q -clp:ErrorsOnly >&2
run=(mono src/bin/Debug/net48/PolyWorks.exe "${script[@]}")
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a "${run[@]}"); fi
exec "${run[@]}"
