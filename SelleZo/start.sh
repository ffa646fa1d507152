#!/usr/bin/env bash
# Starts SelleZo against the device stand-in (stubs/standin.sh). It builds the program if needed,
# takes the engineering port number N that the series' connection settings in Config/ beside the
# exe name (1 when none is set), makes the cable COM<N> in the exe's folder, which is the working
# folder, starts the controller stand-in at its other end with the model text $MODEL (default: the
# series code) and the register presets $PRESETS (CODE=V,V...; default: what the series needs),
# and runs the program with the arguments given, on $DISPLAY or else under Xvfb.
# The stand-in stops when the program ends.
#   SelleZo/start.sh [/LH7] [/FactoryMode] [FILE]
set -euo pipefail
root=$(cd "$(dirname "$0")/.." && pwd)
out=$root/SelleZo/src/bin/Debug/net48
[ -f "$out/SelleZo.exe" ] || dotnet build "$root/SelleZo/src/SelleZo.csproj" >&2

# A file named on the command line is opened from the working folder, so its path is made
# relative to it (the program takes an argument that starts with "/" for a switch).
args=()
for a in "$@"; do
	if [ -e "$a" ]; then args+=("$(realpath --relative-to="$out" "$a")"); else args+=("$a"); fi
done
cd "$out"

series=LH1 config=Config/LHConnectConfig.xml
if printf '%s\n' "$@" | grep -qiE '^/LH7$|\.LH7$'; then
	series=LH7 config=Config/LH7ConnectConfig.xml
fi
n=
if [ -f "$config" ]; then
	n=$(tr -d ' \t\r\n' < "$config" | sed -n 's:.*<Engineering>\(.*\)</Engineering>.*:\1:p' | sed -n 's:.*<PortNo>\([0-9]*\)</PortNo>.*:\1:p')
fi
n=${n:-1}

# The stand-in's registers start at 0; an LH1 holds its table's defaults where 0 is not a valid
# value: input type 1 (K) at 40001, range high 800.0 at 40005, decimal place 40008, H output
# limiter 100.0 at 40210, station number 40063, character 40065.
presets=
[ "$series" = LH1 ] && presets="40001=1 40005=8000 40008=1 40210=1000 40063=1 40065=4"
env=$(bash "$root/stubs/standin.sh" start "$n" "${MODEL:-$series}" ${PRESETS:-$presets})
trap 'bash "$root/stubs/standin.sh" stop "$n"' EXIT
run=(env $env mono SelleZo.exe "${args[@]}")
if [ -n "${DISPLAY:-}" ]; then
	"${run[@]}"
else
	xvfb-run -a -s "-screen 0 1280x1024x24" "${run[@]}"
fi
