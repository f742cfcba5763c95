#!/usr/bin/env bash
# ./run.sh builds and starts the site; ./run.sh test does the same in the background, runs the tests and stops it.
set -e
cd "$(dirname "$0")"
ROOT=$PWD
WEB=$ROOT/src/WebUI
RUN=$ROOT/.run
MISSING=""
wait_for() {
    for i in $(seq 120); do
        "$@" >/dev/null 2>&1 && return
        sleep 1
    done
    echo "did not start: $*" >&2
    exit 1
}
for p in mono-complete mono-fastcgi-server4 nginx-light mariadb-server; do
    dpkg -s $p >/dev/null 2>&1 || MISSING="$MISSING $p"
done
if [ -n "$MISSING" ]; then
    apt-get update && DEBIAN_FRONTEND=noninteractive apt-get install -y $MISSING
fi
dotnet build "$WEB/WebUI.csproj"

# a private MariaDB in .run/, loaded from schema.sql when new (the tests start from a new one)
[ "$1" = test ] && rm -rf "$RUN"
mkdir -p "$RUN"
[ -d "$RUN/db" ] || NEW=1
[ -n "$NEW" ] && mariadb-install-db --no-defaults --datadir="$RUN/db" >"$RUN/db.log"
mariadbd --no-defaults --datadir="$RUN/db" --socket="$RUN/db.sock" --port=3307 --bind-address=127.0.0.1 --user=root \
    --skip-grant-tables >>"$RUN/db.log" 2>&1 &
PIDS=$!
trap 'kill $PIDS 2>/dev/null' EXIT
SQL="mariadb --no-defaults --socket=$RUN/db.sock"
wait_for $SQL -e "SELECT 1"
if [ -n "$NEW" ]; then
    $SQL -e "CREATE DATABASE menusetup CHARACTER SET utf8mb4"
    $SQL menusetup <"$WEB/App_Data/schema.sql"
fi

fastcgi-mono-server4 /applications=/:"$WEB" /socket=tcp:127.0.0.1:9000 >"$RUN/mono.log" 2>&1 &
PIDS="$PIDS $!"
cat >"$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/nginx.log;
events {}
http {
    access_log off;
    client_body_temp_path $RUN/body;
    fastcgi_temp_path $RUN/fastcgi;
    proxy_temp_path $RUN/proxy;
    scgi_temp_path $RUN/scgi;
    uwsgi_temp_path $RUN/uwsgi;
    server {
        listen 127.0.0.1:8080;
        location / {
            root $WEB;
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:9000;
        }
    }
}
CONF
nginx -c "$RUN/nginx.conf" -p "$RUN" &
PIDS="$PIDS $!"
URL="http://127.0.0.1:8080/sys_menusetup.aspx?Sel=SYS_MenuSetup&user=admin"
wait_for curl -s -o /dev/null "$URL"
if [ "$1" = test ]; then
    dotnet test tests
    exit
fi
echo "Menu Setup: $URL"
wait
