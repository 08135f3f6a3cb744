#!/usr/bin/env bash
# Builds the whole solution and runs every xunit test project under tests/ with Mono
# (under Xvfb, since some tests create Windows Forms). Prints "N passed, N failed" last.
set -uo pipefail
cd "$(dirname "$0")/.."
dotnet build MedStaff.slnx -nologo -v q -clp:ErrorsOnly || exit 1
packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
runner="$packages/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe"
passed=0; failed=0; rc=0
for proj in $(dotnet sln MedStaff.slnx list | tr '\\' / | grep "^tests/.*\.csproj$"); do
  name=$(basename "$proj" .csproj)
  dll="$(dirname "$proj")/bin/$name/Debug/$name.dll"
  # Each project gets its own HOME, so the registry Mono keeps there starts empty.
  out=$(cd "$(dirname "$dll")" && HOME=$(mktemp -d) MONO_IOMAP=all timeout 900 xvfb-run -a mono "$runner" "$name.dll" -noshadow -parallel none 2>&1) || rc=1
  echo "$out"
  line=$(echo "$out" | grep -E "Total: [0-9]+" | tail -1)
  if [ -z "$line" ]; then echo "$name: no test summary"; rc=1; continue; fi
  total=$(echo "$line" | sed -E 's/.*Total: ([0-9]+).*/\1/')
  bad=$(( $(echo "$line" | sed -E 's/.*Errors: ([0-9]+).*/\1/') + $(echo "$line" | sed -E 's/.*Failed: ([0-9]+).*/\1/') ))
  skipped=$(echo "$line" | sed -E 's/.*Skipped: ([0-9]+).*/\1/')
  passed=$((passed + total - bad - skipped)); failed=$((failed + bad))
done
[ "$failed" -eq 0 ] || rc=1
echo "$passed passed, $failed failed"
exit $rc
