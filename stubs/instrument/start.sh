#!/bin/sh
# Stand-in wiring for instruments on a serial port: starts the simulated instrument (instrument.py) on a pseudo-terminal
# linked as COM<n> in the program folder (bin/), then starts GalnoNex under Mono with the pty shim (Mono's SerialPort
# opens "COM<n>" as a path and asks for modem lines a pty refuses). Usage: start.sh [port number, default 3]
# Environment: UNITS (default A,B; see instrument.py), VERBOSE=1 to print the serial traffic.
# The program only offers ports remembered in RootWorkItem.State["PortNames"] (bin/state/RootWorkItem.state):
# seedport.cs adds the instrument's port there.
set -e
here=$(cd "$(dirname "$0")" && pwd)
root=$(cd "$here/../.." && pwd)
port=${1:-3}
[ $# -gt 0 ] && shift
link="$root/bin/COM$port"

[ -f "$here/libptyshim.so" ] || cc -shared -fPIC -o "$here/libptyshim.so" "$here/ptyshim.c" -ldl
python3 "$here/instrument.py" --link "$link" --units "${UNITS:-A,B}" ${VERBOSE:+--verbose} &
sim=$!
trap 'kill $sim 2>/dev/null' EXIT INT TERM
i=0
while [ ! -e "$link" ] && [ $i -lt 50 ]; do sleep 0.1; i=$((i + 1)); done

cd "$root/bin"
mcs -nologo -r:Microsoft.Practices.CompositeUI.dll -out:seedport.exe "$here/seedport.cs"
mono seedport.exe state "$port"
export MONO_IOMAP=all MONO_MANAGED_WATCHER=1 LD_PRELOAD="$here/libptyshim.so"
if [ -n "$DISPLAY" ]; then mono GalnoNex.exe "$@"; else xvfb-run -a mono GalnoNex.exe "$@"; fi
