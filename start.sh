#!/usr/bin/env bash
# Builds the plug-in and starts the stand-in PolyWorks with it: ./start.sh [macro-script]
# Without a script, the macro lines are read from standard input.
set -euo pipefail
# The script's path is taken before leaving the caller's folder.
script=()
if [ $# -gt 0 ]; then script=("$(realpath "$1")"); fi
cd "$(dirname "$0")"
export MONO_IOMAP=all
. stubs/SerialDevice/preload.sh
dotnet build src/SYBETRO.csproj -nologo -v q -clp:ErrorsOnly >&2
# SYBETRO COMMAND EXEC starts programs in C:\ ; Mono takes that as a folder named "C:\" in the
# current folder, so the host runs from its build folder, which gets one.
cd src/bin/Debug/net48
mkdir -p 'C:\'
run=(mono PolyWorks.exe "${script[@]}")
if [ -z "${DISPLAY:-}" ]; then run=(xvfb-run -a "${run[@]}"); fi
exec "${run[@]}"
