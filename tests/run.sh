#!/usr/bin/env bash
# Builds everything and runs the tests: starts PostgreSQL with the test database and an X
# server for the dialogs first. Run as root, with the packages that README.md names.
set -euo pipefail
cd "$(dirname "$0")/.."
bash scripts/start-db.sh vmgold_test
dotnet build tests/VMGold.Tests.csproj -nologo
xvfb-run -a -s "-screen 0 1280x1024x24" dotnet test tests/VMGold.Tests.csproj --no-build
