#!/usr/bin/env bash
# Builds the program and the sensor stand-in, links a socat pty pair as /dev/ttyUSB0 with the
# stand-in on its other end, runs the program with the pty shim, and ends both on exit.
# Options after the script's name go to the stand-in (see stubs/SensorStandIn/Program.cs).
set -e
cd "$(dirname "$0")"
dotnet build -v q -nologo stubs/SensorStandIn >/dev/null
dotnet build -v q -nologo src >/dev/null
run=$(mktemp -d)
trap 'kill $(jobs -p) 2>/dev/null; rm -rf "$run"' EXIT
socat pty,raw,echo=0,link=/dev/ttyUSB0 pty,raw,echo=0,link="$run/sensor" &
while [ ! -e "$run/sensor" ] || [ ! -e /dev/ttyUSB0 ]; do sleep 0.1; done
mono stubs/SensorStandIn/bin/Debug/net48/SensorStandIn.exe --port "$run/sensor" "$@" &
cd src/bin/Debug/net48
LD_PRELOAD="$PWD/libptyshim.so" mono FuelLevelSensorConfigurator.exe
