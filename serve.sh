#!/bin/bash
# Serves src/ at http://127.0.0.1:$PORT/Default.aspx (PORT 8080, FASTCGI_PORT 9000 by default) until stopped.
set -e
cd "$(dirname "$0")"
PORT=${PORT:-8080} FASTCGI_PORT=${FASTCGI_PORT:-9000}
[ -f src/bin/TreeCheck.dll ] || dotnet build src
run=$(mktemp -d)
sed -e "s|@PORT@|$PORT|; s|@FASTCGI_PORT@|$FASTCGI_PORT|; s|@ROOT@|$PWD/src|" nginx.conf > "$run/nginx.conf"
fastcgi-mono-server4 --applications=/:"$PWD/src" --socket=tcp:127.0.0.1:$FASTCGI_PORT &
trap 'kill $! 2>/dev/null; rm -rf "$run"' EXIT
nginx -p "$run" -c nginx.conf
