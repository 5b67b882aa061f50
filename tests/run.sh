#!/usr/bin/env bash
# Builds every part and runs all tests under Mono (in Xvfb), then prints "N passed, N failed".
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build GalnoNex.slnx -nologo -v q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
cp -f "$packages/xunit.runner.console/2.9.3/tools/net48/"xunit.* bin/
shim=stubs/instrument/libptyshim.so
[ -f $shim ] || cc -shared -fPIC -o $shim stubs/instrument/ptyshim.c -ldl
export MONO_IOMAP=all MONO_MANAGED_WATCHER=1 LD_PRELOAD=$PWD/$shim
rm -rf bin/state bin/logs bin/license.fvl "bin/support files/defaults"
out=$(mktemp)
xvfb-run -a -s "-screen 0 1280x1024x24" mono bin/xunit.console.exe bin/GalnoNex.Tests.dll -noshadow -noappdomain -parallel none 2>&1 | tee "$out"
total=$(grep -oE "Total: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+" || echo 0)
failed=$(grep -oE "Failed: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+" || echo 0)
errors=$(grep -oE "Errors: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+" || echo 0)
skipped=$(grep -oE "Skipped: [0-9]+" "$out" | tail -1 | grep -oE "[0-9]+" || echo 0)
rm -f "$out"
failed=$((failed + errors))
echo "$((total - failed - skipped)) passed, $failed failed"
[ "$total" -gt 0 ] && [ "$failed" -eq 0 ]
