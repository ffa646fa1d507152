#!/usr/bin/env bash
# Starts and stops the stand-ins for the engineering cable and the controller, in the current folder
# (the program's working folder):
#   standin.sh start N MODEL [CODE=V,V... | CODE:TEXT]...
#     makes the cable as the pty pair COM<N> (for the program) and DEV<N> (for the controller) with
#     socat, and starts the controller stand-in on DEV<N> and on Modbus TCP at 127.0.0.1:15020+N,
#     slave address 1, with the model text at 49551 and any further presets; then prints the
#     environment to start the program with. Their messages go to .standin<N>.log.
#   standin.sh stop N
set -euo pipefail
bin=$(cd "$(dirname "$0")" && pwd)/Controller/bin/Debug/net48

case "${1:-}" in
	start)
		[ $# -ge 3 ] || { echo "usage: $0 start N MODEL [CODE=V,V... | CODE:TEXT]..." >&2; exit 2; }
		n=$2 model=$3
		shift 3
		[ -f "$bin/Controller.exe" ] || dotnet build "$bin/../../../Controller.csproj" >&2
		rm -f "COM$n" "DEV$n"
		socat pty,raw,echo=0,link="COM$n" pty,raw,echo=0,link="DEV$n" > ".standin$n.log" 2>&1 &
		echo $! > ".standin$n.pid"
		for _ in $(seq 50); do [ -e "DEV$n" ] && break; sleep 0.1; done
		LD_PRELOAD="$bin/libmodemlines.so" mono "$bin/Controller.exe" --serial "DEV$n" --tcp $((15020 + n)) "49551:$model" "$@" >> ".standin$n.log" 2>&1 &
		echo $! >> ".standin$n.pid"
		echo "LD_PRELOAD=$bin/libmodemlines.so LD_LIBRARY_PATH=$bin CUSBD_PORT=$((15020 + n)) MONO_IOMAP=all"
		;;
	stop)
		[ $# -ge 2 ] || { echo "usage: $0 stop N" >&2; exit 2; }
		kill $(cat ".standin$2.pid") 2>/dev/null || true
		rm -f ".standin$2.pid" ".standin$2.log" "COM$2" "DEV$2"
		;;
	*)
		echo "usage: $0 start N MODEL [CODE=V,V... | CODE:TEXT]... | $0 stop N" >&2
		exit 2
		;;
esac
