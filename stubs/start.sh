#!/usr/bin/env bash
# Starts the control panel against the detector stand-in (stubs/DetectorSimulator) on a socat pty
# pair, with stubs/serial/libptyioctl.so preloaded so that Mono's SerialPort accepts a pty.
# Usage: stubs/start.sh microwave|tribo
set -e
type=$1
case "$type" in
  microwave|tribo) ;;
  *) echo "usage: $0 microwave|tribo" >&2; exit 2 ;;
esac
cd "$(dirname "$0")/.."

preload=$PWD/stubs/serial/libptyioctl.so
program=src/bin/Debug/net48/DetectorControlPanel.exe
simulator=stubs/DetectorSimulator/bin/Debug/net48/DetectorSimulator.exe
programPort=/tmp/detector-program
detectorPort=/tmp/detector-device
log=/tmp/detector-$type.log

[ -f "$preload" ] || gcc -shared -fPIC -o "$preload" stubs/serial/ptyioctl.c -ldl
[ -f "$program" ] && [ -f "$simulator" ] || dotnet build DetectorControlPanel.sln -nologo -v q

if [ -e $programPort ]; then
  echo "$programPort is in use: another start.sh is running" >&2
  exit 1
fi

pids=()
cleanup() {
  # The stand-in first, then the serial line.
  for ((i = ${#pids[@]} - 1; i >= 0; i--)); do
    kill "${pids[i]}" 2>/dev/null || true
  done
}
trap cleanup EXIT
trap 'exit 130' INT TERM

socat pty,raw,echo=0,link=$programPort pty,raw,echo=0,link=$detectorPort &
pids+=($!)
for _ in $(seq 50); do [ -e $detectorPort ] && break; sleep 0.1; done

LD_PRELOAD=$preload mono "$simulator" --type "$type" "$detectorPort" >"$log" 2>&1 &
pids+=($!)

echo "Detector stand-in ($type, address 1) on $detectorPort; each request it receives is logged to $log"
echo "In Communications settings choose the port $programPort (57600 baud)"
# Run beside the program, so its Logs folder lands in bin/.
(cd "$(dirname "$program")" && LD_PRELOAD=$preload mono DetectorControlPanel.exe)
