#!/usr/bin/env bash
# Builds all three parts, the stand-ins and the tests, then runs every test under Xvfb.
set -euo pipefail
cd "$(dirname "$0")"
dotnet build pos.sln -nologo -v q
export MONO_IOMAP=all
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
xvfb-run -a mono "$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe" bin/tests/Tests.dll -parallel none -noshadow -appdomains denied
