#!/usr/bin/env bash
# Builds every project, starts the database, and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build TESTPROJ7.sln
bash scripts/db.sh
dotnet test TESTPROJ7.sln --no-build
