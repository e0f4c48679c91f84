#!/usr/bin/env bash
# Starts the site at http://127.0.0.1:$PORT/ (8080): builds it when needed, makes the database from
# src/App_Data/CYNONIA.sql when it is missing, starts the stand-in server of stubs/, then
# mono-fastcgi-server4 and nginx, all on 127.0.0.1. Ctrl-C, or `./start.sh stop`, stops them.
# SITE (the web root, src/), PORT, FCGI_PORT, STUB_PORT and RUN (pid files, logs) may be set
# from outside; the test fixture starts a copy of the site this way.
set -euo pipefail
ROOT=$(cd "$(dirname "$0")" && pwd)
SITE=${SITE:-$ROOT/src}
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
STUB_PORT=${STUB_PORT:-8081}
RUN=${RUN:-$ROOT/.run}

stop() {
    for p in "$RUN"/*.pid; do
        [ -f "$p" ] && kill "$(cat "$p")" 2>/dev/null || true
        rm -f "$p"
    done
}
if [ "${1:-}" = stop ]; then stop; exit 0; fi

mkdir -p "$RUN/tmp"
if [ "$SITE" = "$ROOT/src" ]; then
    dotnet build "$ROOT/src" -v q -nologo
fi
dotnet build "$ROOT/stubs/StandIn" -v q -nologo -o "$RUN/standin"
[ -f "$SITE/App_Data/CYNONIA.db" ] || sqlite3 "$SITE/App_Data/CYNONIA.db" < "$SITE/App_Data/CYNONIA.sql"

trap 'stop; exit 0' INT TERM
trap stop EXIT

dotnet "$RUN/standin/StandIn.dll" "$STUB_PORT" "$ROOT/src" > "$RUN/standin.log" 2>&1 &
echo $! > "$RUN/standin.pid"

MONO_IOMAP=all http_proxy=http://127.0.0.1:$STUB_PORT \
    fastcgi-mono-server4 /applications=/:"$SITE" /socket=tcp:127.0.0.1:"$FCGI_PORT" > "$RUN/fastcgi.log" 2>&1 &
echo $! > "$RUN/fastcgi.pid"

cat > "$RUN/nginx.conf" <<EOF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 64m;
    client_body_buffer_size 64m;
    client_body_temp_path $RUN/tmp/body;
    fastcgi_temp_path $RUN/tmp/fastcgi;
    proxy_temp_path $RUN/tmp/proxy;
    uwsgi_temp_path $RUN/tmp/uwsgi;
    scgi_temp_path $RUN/tmp/scgi;
    server {
        listen 127.0.0.1:$PORT;
        root $SITE;
        rewrite ^/url/(.*)$ /URL/\$1;
        rewrite ^(.*)/index\.aspx$ \$1/Index.aspx;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_index Default.aspx;
            fastcgi_pass 127.0.0.1:$FCGI_PORT;
        }
    }
}
EOF
nginx -e "$RUN/nginx-error.log" -c "$RUN/nginx.conf" &
echo "site: http://127.0.0.1:$PORT/"
wait
