#!/usr/bin/env bash
# Builds every project, starts the program (MariaDB, the SQL Server stand-in and the web host)
# and runs the tests, then stops what it started.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build TESTPROJ7.sln
trap 'bash scripts/stop.sh' EXIT
bash scripts/start.sh --detach
dotnet test TESTPROJ7.sln --no-build
