#!/usr/bin/env bash
# Builds ScenarioBuilder, the stand-ins in stubs/ and the tests (Release), then runs the tests under Mono in a
# virtual X server. Extra arguments go to the xunit runner (e.g. -method 'ScenarioBuilder.Tests.*').
cd "$(dirname "$0")"
dotnet build ScenarioBuilder.sln -c Release -nologo -v:q -clp:ErrorsOnly -nodeReuse:false -p:UseSharedCompilation=false || exit 1
export MONO_IOMAP=all LANG="${LANG:-C.UTF-8}"
runner="$(dotnet nuget locals global-packages -l | sed 's/^global-packages: *//')"
runner="${runner%/}/xunit.runner.console/2.9.3/tools/net472/xunit.console.exe"
exec xvfb-run -a -s "-screen 0 1280x1024x24" mono "$runner" tests/ScenarioBuilder.Tests/bin/Release/net48/ScenarioBuilder.Tests.dll -noshadow -parallel none -nologo "$@"
