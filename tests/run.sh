#!/usr/bin/env bash
# Installs Mono when it is missing, builds everything, and runs the tests under Mono with a fresh HOME
# (Mono keeps the registry, the DPAPI keys and ApplicationData there).
set -euo pipefail
cd "$(dirname "$0")/.."
if ! command -v mono >/dev/null; then
  apt-get update && apt-get install -y --no-install-recommends mono-devel
fi
dotnet build Alravio.slnx
runner="${NUGET_PACKAGES:-$HOME/.nuget/packages}/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
HOME=$(mktemp -d) mono "$runner" tests/bin/Debug/net48/Alravio.Tests.dll
