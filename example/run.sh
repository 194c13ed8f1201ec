#!/usr/bin/env bash
# Runs the example with the MongoDB stand-in started on 127.0.0.1:27097 (the port example/App.config names), and stops it after.
set -euo pipefail
cd "$(dirname "$0")/.."
(cd stubs/mongo && npm ci --silent --no-audit --no-fund >/dev/null)
node stubs/mongo/server.js 27097 > /tmp/example-mongo.log 2>&1 &
mongo=$!
trap 'kill $mongo 2>/dev/null || true' EXIT
for i in $(seq 50); do grep -q listening /tmp/example-mongo.log && break; sleep 0.2; done
dotnet run --project example -v q 2>&1 | grep -v NU1603
