#!/usr/bin/env bash
# Builds everything and runs the tests: starts PostgreSQL with the test database and an X
# server for the dialogs first. Run as root, with the packages that README.md names.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/start-db.sh vmgold_test
# Xvfb picks a free display itself and names it once it takes connections.
display=$(mktemp)
Xvfb -displayfd 3 -screen 0 1280x1024x24 -nolisten tcp 3>"$display" 2>/dev/null &
xvfb=$!
trap 'kill $xvfb; wait $xvfb; rm -f "$display"' EXIT
for wait in $(seq 100); do [ -s "$display" ] && break; sleep 0.1; done
export DISPLAY=:$(cat "$display")
dotnet test tests/VMGold.Tests.csproj -nologo
