#!/usr/bin/env bash
# Builds the library and runs the tests, with the stand-ins they need started here and stopped after.
set -euo pipefail
cd "$(dirname "$0")"
run="$PWD/.test-run"
rm -rf "$run" && mkdir -p "$run"
pids=()
cleanup() { for p in "${pids[@]}"; do kill "$p" 2>/dev/null || true; done; }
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

dotnet test tests/Common.Tests -nologo
