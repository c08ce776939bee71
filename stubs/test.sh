#!/usr/bin/env bash
# The test command: installs what is missing, builds everything and runs the tests under Mono.
set -e
source "$(dirname "$0")/setup.sh"
dotnet test "$ROOT/DorvaZo.sln" --no-build -nologo
