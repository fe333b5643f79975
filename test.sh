#!/bin/bash
# Builds everything and runs every test; starts a virtual X display when there is none.
set -euo pipefail
cd "$(dirname "$0")"
if [ -z "${DISPLAY:-}" ]; then
  exec xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test All.sln "$@"
fi
exec dotnet test All.sln "$@"
