#!/usr/bin/env bash
# Start: builds, starts the stand-in server (script, CDN = data/) and the player with a play script, stops the server.
# Usage: ./run.sh [play script] [server script]
set -euo pipefail
cd "$(dirname "$0")"
play=${1:-stubs/Player/examples/login.play}
script=${2:-stubs/Player/examples/login.server}
dotnet build stubs/Server/Server.csproj -v q -nologo >/dev/null
dotnet build stubs/Player/Player.csproj -v q -nologo >/dev/null
# the HTTP port is the one data/StreamingAssets/settings.json points at
mono stubs/Server/bin/Debug/net48/Server.exe "$script" --port 0 --http-port 8000 --www data &
server=$!
trap 'kill $server 2>/dev/null' EXIT
sleep 1
mono stubs/Player/bin/Debug/net48/Player.exe "$play" --data data --run run
