#!/usr/bin/env bash
# Builds every project and runs the tests.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build TESTPROJ7.sln
dotnet test TESTPROJ7.sln --no-build
