#!/usr/bin/env bash
# Stops what scripts/start-site.sh started on <port>:  scripts/stop-site.sh <port>
set -u
PORT="${1:?port}"
TMP="/tmp/prendario-site-$PORT"
[ -f "$TMP/nginx.pid" ] && kill "$(cat "$TMP/nginx.pid")" 2>/dev/null
[ -f "$TMP/fastcgi.pid" ] && kill "$(cat "$TMP/fastcgi.pid")" 2>/dev/null
rm -f "$TMP/nginx.pid" "$TMP/fastcgi.pid"
echo "stopped site on port $PORT"
