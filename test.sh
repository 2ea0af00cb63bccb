#!/usr/bin/env bash
# Starts the site as start.sh does, then runs the tests against it. The tests empty the unit tables.
set -euo pipefail
cd "$(dirname "$0")"
bash start.sh
dotnet test tests/UnitMaster.Tests
