#!/usr/bin/env bash
# Builds the screen, creates the SQLite database when it is missing, and serves it on 127.0.0.1
# through fastcgi-mono-server4 behind nginx. Ctrl-C ends both.
set -euo pipefail
cd "$(dirname "$0")"
PORT=${PORT:-8080}
FCGI_PORT=${FCGI_PORT:-9000}
WEB=$PWD/web
dotnet build UID02215A.csproj -nologo -v q
mkdir -p "$WEB/App_Data"
[ -f "$WEB/App_Data/uid02215a.db" ] || sqlite3 "$WEB/App_Data/uid02215a.db" < db/schema.sql
RUN=$(mktemp -d)
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log stderr;
events {}
http {
	access_log off;
	client_body_temp_path $RUN;
	server {
		listen 127.0.0.1:$PORT;
		root $WEB;
		location / {
			include /etc/nginx/fastcgi_params;
			fastcgi_param PATH_INFO "";
			fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
			fastcgi_pass 127.0.0.1:$FCGI_PORT;
		}
	}
}
CONF
MONO_IOMAP=all fastcgi-mono-server4 --applications=/:"$WEB" --socket=tcp:127.0.0.1:$FCGI_PORT &
FCGI=$!
nginx -p "$RUN" -c "$RUN/nginx.conf" &
NGINX=$!
trap 'kill $FCGI $NGINX 2>/dev/null; rm -rf "$RUN"' EXIT INT TERM
echo "Open http://127.0.0.1:$PORT/UID02215A.aspx?ZZLiveBlock=DEMO&ZZPanel.UID02604A.XUID_CODE=UID01001A"
wait
