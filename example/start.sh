#!/usr/bin/env bash
# Starts the stand-in servers on 127.0.0.1 and the example host against them (STUDIO_SERVER),
# passing on the example's options (--until SCENE, --frames N, --press-play); the servers stop
# with it. PORT (default 8080) picks the servers' port.
set -e
cd "$(dirname "$0")/.."
PORT="${PORT:-8080}"
dotnet build Studio.sln -v q -nologo >/dev/null
dotnet run --no-build --project stubs/Servers -- "$PORT" &
SERVERS=$!
trap 'kill $SERVERS 2>/dev/null' EXIT
for i in $(seq 1 100); do
	(exec 3<>"/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break
	sleep 0.1
done
STUDIO_SERVER="http://127.0.0.1:$PORT" dotnet run --no-build --project example -- "$@"
