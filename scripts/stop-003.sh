#!/usr/bin/env bash
# Stops what scripts/start-003.sh started.
set -u
bash "$(dirname "$0")/stop-site.sh" 8083
for p in /tmp/prendario-003/servicios.pid /tmp/prendario-003/smtp.pid; do [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null; rm -f "$p"; done
