#!/usr/bin/env bash
# Builds the library and runs the tests, with the stand-ins they need started here and stopped after.
set -euo pipefail
cd "$(dirname "$0")"
run="$PWD/.test-run"
rm -rf "$run" && mkdir -p "$run"
pids=()
cleanup() { for p in "${pids[@]}"; do kill -- "$p" 2>/dev/null || true; done; }
trap cleanup EXIT

# MongoDB stand-in (stubs/mongo) on 127.0.0.1:27099, the port tests/Common.Tests/App.config names
if [ -d stubs/mongo ]; then
  (cd stubs/mongo && npm ci --silent --no-audit --no-fund >/dev/null)
  node stubs/mongo/server.js 27099 > "$run/mongo.log" 2>&1 &
  pids+=($!)
  for i in $(seq 50); do grep -q listening "$run/mongo.log" && break; sleep 0.2; done
fi

# FTP server (Debian's pyftpdlib) on 127.0.0.1:2121 over .test-run/ftp, with the user and password of the tests' App.config
mkdir -p "$run/ftp"
/usr/bin/python3 -m pyftpdlib -i 127.0.0.1 -p 2121 -w -d "$run/ftp" -u common -P common > "$run/ftp.log" 2>&1 &
pids+=($!)

# A display for Chrome: Xvfb on a free display number, which it writes once ready
Xvfb -displayfd 3 -screen 0 1280x1024x24 -nolisten tcp 3> "$run/xvfb.display" > "$run/xvfb.log" 2>&1 &
pids+=($!)
for i in $(seq 50); do [ -s "$run/xvfb.display" ] && break; sleep 0.2; done
export DISPLAY=":$(cat "$run/xvfb.display")"

# chrome-driver-location (.test-run/chrome): Debian's chromedriver run as nobody, Chromium refusing root without --no-sandbox
mkdir -p "$run/chrome"
printf '#!/bin/sh\nexec runuser -u nobody -- env HOME=/tmp /usr/bin/chromedriver "$@"\n' > "$run/chrome/chromedriver"
chmod +x "$run/chrome/chromedriver"

# The public web client stand-in (stubs/public-client) on 127.0.0.1:2180, the address of public-client-location
node stubs/public-client/server.js 2180 > "$run/public-client.log" 2>&1 &
pids+=($!)
for i in $(seq 50); do grep -q listening "$run/public-client.log" && break; sleep 0.2; done

# The tests run in a process group of their own, stopped after with the Chrome sessions still open in their background jobs
setsid -w dotnet test tests/Common.Tests -nologo &
pids+=(-$!)
wait $!
