#!/usr/bin/env bash
# Starts one of the web apps on 127.0.0.1: nginx on <port> in front of fastcgi-mono-server4 (on <port>+1000).
#   scripts/start-site.sh <site folder> <port>      e.g. scripts/start-site.sh 001_ZENVEFENZenrolixModuloMantenimie 8081
# Builds the site's project when its bin/ is empty, creates run/Prendario.db from the model's schema (and seed)
# when it is missing, and keeps its nginx conf, pid files and logs in /tmp/prendario-site-<port>/.
# Stop it with scripts/stop-site.sh <port>.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
SITE="$(cd "${1:?site folder}" && pwd)"
PORT="${2:?port}"
FCGI=$((PORT + 1000))
TMP="/tmp/prendario-site-$PORT"
DB="$ROOT/run/Prendario.db"
SQL="$ROOT/002_ZENVEFENZenrolixPrendarioModelPr/Database"

mkdir -p "$TMP" "$ROOT/run/logs" "$SITE/App_Data"

# Build the site when it has not been built yet.
if ! ls "$SITE"/bin/*.dll >/dev/null 2>&1; then
  dotnet build "$SITE"/*.csproj -nologo -v q
fi

# The database, from the schema script and its seed rows, when missing.
if [ ! -f "$DB" ]; then
  if command -v sqlite3 >/dev/null; then
    cat "$SQL/schema.sql" "$SQL/seed.sql" | sqlite3 "$DB"
  else
    python3 -c 'import sqlite3,sys; c=sqlite3.connect(sys.argv[1]); [c.executescript(open(f).read()) for f in sys.argv[2:]]; c.commit()' \
      "$DB" "$SQL/schema.sql" "$SQL/seed.sql"
  fi
  echo "created $DB"
fi

cat > "$TMP/nginx.conf" <<CONF
daemon on;
worker_processes 1;
pid $TMP/nginx.pid;
error_log $TMP/nginx-error.log;
events { worker_connections 64; }
http {
  access_log $TMP/nginx-access.log;
  client_body_temp_path $TMP/body;
  fastcgi_temp_path $TMP/fastcgi;
  proxy_temp_path $TMP/proxy;
  uwsgi_temp_path $TMP/uwsgi;
  scgi_temp_path $TMP/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    location / {
      fastcgi_pass 127.0.0.1:$FCGI;
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
    }
  }
}
CONF

# LD_LIBRARY_PATH: ASP.NET runs shadow copies of bin/, so SQLite.Interop.dll is found through it.
# MONO_IOMAP: document templates named with backslashes (003), read relative to the site folder, the working folder.
cd "$SITE"
LD_LIBRARY_PATH="$SITE/bin${LD_LIBRARY_PATH:+:$LD_LIBRARY_PATH}" MONO_IOMAP=all nohup fastcgi-mono-server4 --applications=/:"$SITE" --socket=tcp:127.0.0.1:$FCGI \
  --logfile="$TMP/fastcgi.log" --loglevels=Standard >"$TMP/fastcgi.out" 2>&1 &
echo $! > "$TMP/fastcgi.pid"
nginx -c "$TMP/nginx.conf" -p "$TMP"

# Wait until the site answers (the first request starts the application).
for i in $(seq 1 60); do
  code=$(curl -s -o /dev/null -w '%{http_code}' "http://127.0.0.1:$PORT/Content/site.css" || true)
  case "$code" in 000|502|503|504) sleep 1 ;; *) break ;; esac
done
echo "site $SITE on http://127.0.0.1:$PORT/ (logs in $TMP)"
