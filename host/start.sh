#!/usr/bin/env bash
# Starts the program: builds, starts the game server stand-in on loopback in the background, points the client at it,
# runs the host (the player's commands come from standard input), and stops the server when the host ends.
# An argument names the first scene (SplashScene when none).
set -e
cd "$(dirname "$0")/.."
ROOT="$(pwd)"
PORT="${DRALEBEX_SERVER_PORT:-12000}"
dotnet build host/Host.csproj -nologo -v q -clp:NoSummary >/dev/null
SERVER_PID=""
if [ -f stubs/GameServer/GameServer.csproj ]; then
	dotnet build stubs/GameServer/GameServer.csproj -nologo -v q -clp:NoSummary >/dev/null
	LOG="${TMPDIR:-/tmp}/gameserver.$$.log"
	dotnet run --no-build --project stubs/GameServer/GameServer.csproj -- --http "$PORT" < /dev/null > "$LOG" 2>&1 &
	SERVER_PID=$!
	trap 'kill "$SERVER_PID" 2>/dev/null || true' EXIT
	export DRALEBEX_SERVER_URL="http://127.0.0.1:$PORT/"
	# Waits (up to 20 s) for the server to say it is listening.
	for _ in $(seq 1 100); do
		grep -q "game server:" "$LOG" 2>/dev/null && break
		kill -0 "$SERVER_PID" 2>/dev/null || { cat "$LOG" >&2; exit 1; }
		sleep 0.2
	done
else
	echo "start.sh: no game server stand-in (stubs/GameServer) here; the client starts without one" >&2
fi
export GAME_ROOT="$ROOT"
dotnet run --no-build --project host/Host.csproj -- "$@"
