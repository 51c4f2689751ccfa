#!/usr/bin/env bash
# Starts 003 PrestamoAutos on http://127.0.0.1:8083/ with what it calls: the stand-in WCF services (stubs/Servicios)
# on 127.0.0.1:8090, the courier slip page on 127.0.0.1:8091 and an SMTP sink on 127.0.0.1:2525 that prints each mail
# it receives (logs in /tmp/prendario-003/).
# Stop it with scripts/stop-003.sh.
set -euo pipefail
ROOT="$(cd "$(dirname "$0")/.." && pwd)"
TMP=/tmp/prendario-003
mkdir -p "$TMP"
EXE="$ROOT/stubs/Servicios/bin/Debug/net48/Servicios.exe"
[ -f "$EXE" ] || dotnet build "$ROOT/stubs/Servicios/Servicios.csproj" -nologo -v q
(cd "$(dirname "$EXE")"; nohup mono "$EXE" 8090 >"$TMP/servicios.log" 2>&1 & echo $! >"$TMP/servicios.pid")
nohup python3 -m smtpd -n -c DebuggingServer 127.0.0.1:2525 >"$TMP/smtp.log" 2>&1 &
echo $! >"$TMP/smtp.pid"
for i in $(seq 1 50); do grep -q listening "$TMP/servicios.log" 2>/dev/null && break; sleep 0.2; done
bash "$ROOT/scripts/start-site.sh" "$ROOT/003_ZENVEFENZenrolixPrestamoAutos" 8083
