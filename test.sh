#!/bin/bash
# Builds every part and runs all tests under Mono (and Xvfb where there is no display).
set -e
cd "$(dirname "$0")"
export MONO_IOMAP=all
dotnet build SyriTor.slnx -c Release -nologo -v q
runner="$HOME/.nuget/packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
x=""; [ -z "$DISPLAY" ] && x="xvfb-run -a"
# -noappdomain: Mono can hang for good unloading the tests' domain while a timer of theirs is due.
# A home of their own, so that no earlier run's settings (Mono's file dialog remembers its last folder) reach the tests.
HOME=$(mktemp -d) $x mono "$runner" tests/SyriTor.Tests/bin/Release/SyriTor.Tests.dll -parallel none -noshadow -noappdomain -verbose
