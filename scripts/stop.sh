#!/usr/bin/env bash
# Stops what start.sh started: nginx, fastcgi-mono-server4 and the SQL Server stand-in.
cd "$(dirname "$0")/.."
for pidfile in run/nginx.pid run/fastcgi.pid run/sqlserver.pid; do
  [ -f "$pidfile" ] && kill "$(cat "$pidfile")" 2>/dev/null
  rm -f "$pidfile"
done
exit 0
