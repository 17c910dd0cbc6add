#!/usr/bin/env bash
# Starts the app on the phone stand-in: builds, starts the weather server stand-in on 127.0.0.1,
# points the app at it and runs the launcher (arguments go to the launcher: widget, push
# [stationId], resume). The device state comes from the environment (README, "Settings"); an
# unset ANDROID_LOCATION gets a fix at the data file's New Delhi station (set but empty: no fix).
set -euo pipefail
cd "$(dirname "$0")"
dotnet msbuild stubs/AndroidLauncher/AndroidLauncher.csproj -restore -v:q -nologo
dotnet msbuild stubs/MausamServer/MausamServer.csproj -restore -v:q -nologo
port=${MAUSAM_PORT:-5080}
dotnet stubs/MausamServer/bin/Debug/net10.0/MausamServer.dll --urls "http://127.0.0.1:$port" >/dev/null &
server=$!
trap 'kill $server 2>/dev/null' EXIT
for _ in $(seq 50); do
    (exec 3<>"/dev/tcp/127.0.0.1/$port") 2>/dev/null && break
    sleep 0.2
done
export MAUSAM_API_URL="http://127.0.0.1:$port"
export ANDROID_LOCATION=${ANDROID_LOCATION-28.6,77.2}
dotnet stubs/AndroidLauncher/bin/Debug/net10.0/AndroidLauncher.dll "$@"
