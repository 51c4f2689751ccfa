#!/usr/bin/env bash
# Builds everything in Prendario.sln and runs every test under Mono.
set -euo pipefail
cd "$(dirname "$0")/.."
dotnet build Prendario.sln -nologo -v q
# Paths written with backslashes (XML request and document templates) under Mono.
export MONO_IOMAP=all
mono ~/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe \
  tests/Prendario.Tests/bin/Debug/net48/Prendario.Tests.dll -noshadow
