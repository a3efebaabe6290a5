#!/usr/bin/env bash
# Installs what the site needs, builds it, starts PostgreSQL with the schema loaded,
# then serves src/ through fastcgi-mono-server4 behind nginx at http://127.0.0.1:8080/.
# --fresh drops the database and loads db/schema.sql afresh.
set -euo pipefail
cd "$(dirname "$0")"
root=$PWD
run=$root/.run
mkdir -p "$run"

need=""
for p in mono-complete mono-fastcgi-server4 nginx-light postgresql libgdiplus; do
    dpkg -s "$p" >/dev/null 2>&1 || need="$need $p"
done
if [ -n "$need" ]; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $need
fi

# A running server is stopped before the build: a change to src/bin/ under it can hang it.
pkill -f '\.run/nginx\.conf' || true
pkill -f fastcgi-mono-server4 || true
while pgrep -f '\.run/nginx\.conf|fastcgi-mono-server4' >/dev/null; do sleep 1; done
dotnet build CeaseFireLibrary

cluster=$(pg_lsclusters -h | awk 'NR==1 {print $1" "$2}')
[ -n "$cluster" ] || { pg_createcluster 15 main; cluster="15 main"; }
pg_ctlcluster $cluster start 2>/dev/null || true
until su postgres -c "pg_isready -q"; do sleep 1; done
su postgres -c "psql -qtc \"SELECT 1 FROM pg_roles WHERE rolname = 'ceasefire'\"" | grep -q 1 ||
    su postgres -c "psql -qc \"CREATE ROLE ceasefire LOGIN PASSWORD 'ceasefire'\""
if [ "${1:-}" = "--fresh" ]; then
    su postgres -c "psql -qc 'DROP DATABASE IF EXISTS ceasefire WITH (FORCE)'"
fi
if ! su postgres -c "psql -qtc \"SELECT 1 FROM pg_database WHERE datname = 'ceasefire'\"" | grep -q 1; then
    su postgres -c "psql -qc 'CREATE DATABASE ceasefire OWNER ceasefire'"
    PGPASSWORD=ceasefire psql -q -h 127.0.0.1 -U ceasefire -d ceasefire -v ON_ERROR_STOP=1 -f db/schema.sql
fi

cat > "$run/nginx.conf" <<CONF
pid $run/nginx.pid;
error_log $run/nginx-error.log;
events {}
http {
    access_log off;
    client_max_body_size 10m;
    server {
        listen 127.0.0.1:8080;
        root $root/src;
        location / {
            index LogIn.aspx;
            include /etc/nginx/fastcgi_params;
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_param PATH_INFO "";
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nohup fastcgi-mono-server4 /applications=/:"$root/src/" /socket=tcp:127.0.0.1:9000 > "$run/fastcgi.log" 2>&1 &
nginx -p "$run" -c "$run/nginx.conf"
for i in $(seq 1 120); do
    curl -sf -o /dev/null http://127.0.0.1:8080/LogIn.aspx && { echo "Serving http://127.0.0.1:8080/LogIn.aspx"; exit 0; }
    sleep 1
done
echo "The site did not answer; see $run/fastcgi.log" >&2
exit 1
