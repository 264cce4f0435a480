#!/usr/bin/env bash
# Builds both parts, the CAD host stand-in and the tests, then runs every test.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build tests/SheetAgentMcp.Tests
dotnet test tests/SheetAgentMcp.Tests --no-build
dotnet build tests/JalraTixTool.Tests
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
export MONO_IOMAP=all
xvfb-run -a mono "$runner" tests/JalraTixTool.Tests/bin/Debug/net48/JalraTixTool.Tests.dll -noshadow -parallel none
