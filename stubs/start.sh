#!/usr/bin/env bash
# The start command: bash stubs/start.sh [FILE]
# Builds if needed, sets up the printer, the spooler stand-in, the pipe link and the stand-in
# server, starts Xvfb and a tray when there is no display, then runs DorvaZo.exe under Mono.
set -e
source "$(dirname "$0")/setup.sh"
PORT=${PORT:-8085}
STANDIN_USER=${STANDIN_USER:-alice}
STANDIN_PASSWORD=${STANDIN_PASSWORD:-secret}
WORK=/tmp/dorvazo
mkdir -p "$WORK/spreadsheets"

# The stand-in server (API, print server, website), unless one already answers on PORT.
if ! (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null; then
    mono "$ROOT/stubs/StandInServer/bin/Debug/net48/StandInServer.exe" "$PORT" "$STANDIN_USER:$STANDIN_PASSWORD" > "$WORK/server.log" 2>&1 &
    for i in $(seq 50); do (echo > "/dev/tcp/127.0.0.1/$PORT") 2>/dev/null && break; sleep 0.2; done
fi

# Mono reads \\.\pipe\NAME as /pipe/NAME (MONO_IOMAP=all) and listens at /tmp/CoreFxPipe_NAME.
PIPE="evvitoprint$(hostname)-$(id -un)"
mkdir -p /pipe
ln -sfn "/tmp/CoreFxPipe_$PIPE" "/pipe/$PIPE"

if [ -z "$DISPLAY" ]; then
    export DISPLAY=:99
    if [ ! -e /tmp/.X11-unix/X99 ]; then
        Xvfb :99 -screen 0 1280x800x24 > "$WORK/xvfb.log" 2>&1 &
        for i in $(seq 50); do [ -e /tmp/.X11-unix/X99 ] && break; sleep 0.1; done
        trayer --edge top --align right --widthtype request --height 24 > "$WORK/trayer.log" 2>&1 &
    fi
fi

cat <<TXT
Settings to type in (right-click the tray icon, Settings):
  Username $STANDIN_USER   Password $STANDIN_PASSWORD   Account $STANDIN_USER
  APIURL http://127.0.0.1:$PORT/api   PrintServerURL http://127.0.0.1:$PORT/print   WebsiteURL http://127.0.0.1:$PORT
  PrinterName $PRINTER   PrinterQueueNumber 1
  SpreadsheetDirectory $WORK/spreadsheets   SpreadsheetConfigNumber 1
Raw labels (ZPL, EPL) land in $WINSPOOL_DIR/$PRINTER, PDFs and images as PDFs in $PDF_DIR;
the stand-in server logs to $WORK/server.log. Display: $DISPLAY
TXT

ARGS=()
[ $# -ge 1 ] && ARGS=("$(realpath "$1")")
cd "$ROOT/DorvaZo/bin/Debug/net48"
exec mono DorvaZo.exe "${ARGS[@]}"
