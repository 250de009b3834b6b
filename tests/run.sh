#!/usr/bin/env bash
# Builds the solution and runs the tests under Mono and Xvfb; installs what is missing first.
set -e
cd "$(dirname "$0")/.."

missing=()
for package in mono-complete libgdiplus xvfb xauth socat; do
  dpkg -s "$package" >/dev/null 2>&1 || missing+=("$package")
done
if [ ${#missing[@]} -gt 0 ]; then
  apt-get update -qq
  DEBIAN_FRONTEND=noninteractive apt-get install -y -qq "${missing[@]}" >/dev/null
fi

gcc -shared -fPIC -o stubs/serial/libptyioctl.so stubs/serial/ptyioctl.c -ldl
dotnet build DetectorControlPanel.sln -nologo -v q

packages=$(dotnet nuget locals global-packages -l | sed 's/^global-packages: //')
# MainForm reads its presets beside Application.ExecutablePath, which under Mono is the runner's
# path, so the runner is run from the test output folder, where the presets are.
output=tests/DetectorControlPanel.Tests/bin/Debug/net48
cp "$packages/xunit.runner.console/2.9.3/tools/net48/"* "$output/"
results=$(mktemp)
status=0
xvfb-run -a env LD_PRELOAD="$PWD/stubs/serial/libptyioctl.so" \
  mono "$output/xunit.console.exe" "$output/DetectorControlPanel.Tests.dll" \
  -parallel none -xml "$results" || status=$?
python3 - "$results" <<'PY'
import sys, xml.etree.ElementTree as ET
a = ET.parse(sys.argv[1]).getroot().find("assembly")
print(f"{a.get('passed')} passed, {int(a.get('failed')) + int(a.get('errors', 0))} failed, {a.get('skipped')} skipped")
PY
rm -f "$results"
exit $status
