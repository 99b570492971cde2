#!/bin/bash
# Builds RnB.sln and runs the xunit tests under mono (see README.md).
set -eo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build RnB.sln -nologo -v q
PACKAGES="$(dotnet nuget locals global-packages --list | sed 's/^global-packages: *//')"
mono "$PACKAGES/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe" \
    tests/RnB.Tests/bin/Debug/net48/RnB.Tests.dll -noshadow "$@"
