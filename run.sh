#!/usr/bin/env bash
# Start: runs the backend stand-in (stubs/Server) and the app (Host) against it, then reads host commands from the
# optional file given and from stdin. Saved state (PlayerPrefs, data folders, server log) stays in .run/.
# Usage: ./run.sh [commands-file]     (env PORT, default 5080)
set -eu
file=${1:+$(realpath "$1")}
cd "$(dirname "$0")"
port=${PORT:-5080}
mkdir -p .run
setsid dotnet run --project stubs/Server -- "$port" .run/server > .run/server.log 2>&1 &
server=$!
trap 'kill -- -$server 2>/dev/null || true' EXIT
for i in $(seq 1 300); do
	grep -q "listening on" .run/server.log && break
	kill -0 $server 2>/dev/null || { cat .run/server.log; exit 1; }
	sleep 0.5
done
grep -q "listening on" .run/server.log || { echo "server did not start, see .run/server.log"; exit 1; }
dotnet build Host/Host.csproj -nologo -v q -clp:"ErrorsOnly;NoSummary"
UNITY_WWW_BASE=http://127.0.0.1:$port UNITY_PLAYERPREFS=$PWD/.run/playerprefs.txt UNITY_DATA_PATH=$PWD/.run/data \
	dotnet run --no-build --project Host -- ${file:+"$file"}
