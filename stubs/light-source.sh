#!/bin/bash
# Stand-in for the LED light source, a device this machine lacks: a pseudo-terminal at
# $LIGHT_SOURCE_PORT that appends every line it receives to $LIGHT_SOURCE_LOG and shows it.
# Usage: stubs/light-source.sh COMMAND... (runs COMMAND with both exported, stops when it ends)
set -e
here=$(cd "$(dirname "$0")" && pwd)
dir=$(mktemp -d)
gcc -shared -fPIC -o "$dir/ptyserial.so" "$here/ptyserial.c" -ldl
export LIGHT_SOURCE_PORT=$dir/port
export LIGHT_SOURCE_LOG=$dir/received.log
touch "$LIGHT_SOURCE_LOG"

# Its own process group, so that the whole pipeline stops with COMMAND.
set -m
socat -u PTY,link="$LIGHT_SOURCE_PORT",rawer STDOUT | tee -a "$LIGHT_SOURCE_LOG" | sed -u 's/^/light source received: /' &
source_pid=$!
set +m
trap 'kill -- -$source_pid 2>/dev/null' EXIT
while [ ! -e "$LIGHT_SOURCE_PORT" ]; do sleep 0.1; done

echo "light source stand-in: port $LIGHT_SOURCE_PORT, log $LIGHT_SOURCE_LOG"
LD_PRELOAD=$dir/ptyserial.so "$@"
