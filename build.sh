#!/usr/bin/env bash
# Builds every project of BackEnd.sln; "bash build.sh test" then runs every test project under Mono
# (under Xvfb, for the Windows Forms parts) and ends with one line "N passed, N failed".
set -euo pipefail
cd "$(dirname "$0")"
export MONO_IOMAP=all
for mk in stubs/native/*/Makefile; do [ -e "$mk" ] && make -s -C "$(dirname "$mk")"; done
dotnet build BackEnd.sln -c Debug -nologo -v q -clp:ErrorsOnly
[ "${1:-}" = test ] || exit 0
runner=$(ls "${NUGET_PACKAGES:-$HOME/.nuget/packages}"/xunit.runner.console/2.9.3/tools/net48/xunit.console.exe)
mkdir -p tests/results
status=0
for dll in tests/*.Tests/bin/Debug/net48/*.Tests.dll; do
  name=$(basename "$dll" .dll)
  xvfb-run -a mono "$runner" "$dll" -noappdomain -xml "tests/results/$name.xml" || status=1
done
python3 - <<'PY'
import glob, xml.etree.ElementTree as ET
p = f = 0
for x in glob.glob("tests/results/*.xml"):
    for a in ET.parse(x).getroot().iter("assembly"):
        p += int(a.get("passed", 0)); f += int(a.get("failed", 0)) + int(a.get("errors", 0))
print(f"{p} passed, {f} failed")
PY
exit $status
