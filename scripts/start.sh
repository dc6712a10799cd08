#!/usr/bin/env bash
# Starts the program: MariaDB (through db.sh), the SQL Server stand-in on 127.0.0.1:1433,
# fastcgi-mono-server4 on TESTPROJ7, and nginx on 127.0.0.1:$PORT (default 8080).
# Ctrl-C stops all but MariaDB; with --detach it returns, and scripts/stop.sh stops them.
# Build first: dotnet build TESTPROJ7.sln
set -euo pipefail
cd "$(dirname "$0")/.."
root=$PWD
run=$root/run
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
bash scripts/stop.sh
mkdir -p "$run"
bash scripts/db.sh

mono stubs/SqlServer/bin/Debug/net48/SqlServerStandIn.exe 1433 >"$run/sqlserver.log" 2>&1 &
echo $! >"$run/sqlserver.pid"
fastcgi-mono-server4 /applications=/:"$root/TESTPROJ7" /socket=tcp:127.0.0.1:"$FCGI_PORT" >"$run/fastcgi.log" 2>&1 &
echo $! >"$run/fastcgi.pid"
sed -e "s|@RUN@|$run|g; s|@PORT@|$PORT|g; s|@FCGI_PORT@|$FCGI_PORT|g; s|@WEBROOT@|$root/TESTPROJ7|g" \
  scripts/nginx.conf >"$run/nginx.conf"
nginx -c "$run/nginx.conf" -p "$run" >"$run/nginx.log" 2>&1 &

url=http://127.0.0.1:$PORT/
for _ in $(seq 1 120); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "$url" || true)
  [ "$code" = 200 ] && break
  sleep 1
done
[ "$code" = 200 ] || { echo "the program did not start (HTTP $code); see $run/*.log" >&2; bash scripts/stop.sh; exit 1; }
echo "TESTPROJ7 is running at $url"
if [ "${1:-}" != "--detach" ]; then
  trap 'bash scripts/stop.sh; exit 0' INT TERM
  echo "Ctrl-C stops it."
  wait
fi
