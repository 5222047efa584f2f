#!/bin/bash
# Builds the libraries and serves this site on http://127.0.0.1:${PORT:-8080}/ with nginx in front
# of fastcgi-mono-server4 (Debian packages nginx-light and mono-fastcgi-server4). Ctrl+C stops both.
set -e
SITE="$(cd "$(dirname "$0")" && pwd)"
PORT="${PORT:-8080}"
FCGI_PORT="${FCGI_PORT:-9123}"
dotnet build "$SITE/../../PribeVex.sln" -v quiet -nologo
mkdir -p "$SITE/bin"
for DIR in "$SITE"/../../PribeVex*/bin/Debug/net48; do cp "$DIR"/PribeVex*.dll "$SITE/bin/"; done
RUN="$(mktemp -d)"
chmod 755 "$RUN"
cat > "$RUN/nginx.conf" <<CONF
daemon off;
pid $RUN/nginx.pid;
error_log $RUN/error.log;
events {}
http {
  include /etc/nginx/mime.types;
  access_log $RUN/access.log;
  client_body_temp_path $RUN/body;
  fastcgi_temp_path $RUN/fastcgi;
  proxy_temp_path $RUN/proxy;
  uwsgi_temp_path $RUN/uwsgi;
  scgi_temp_path $RUN/scgi;
  server {
    listen 127.0.0.1:$PORT;
    root $SITE;
    index Default.aspx;
    location ~ \.(aspx|ashx|axd)\$ {
      include /etc/nginx/fastcgi_params;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass 127.0.0.1:$FCGI_PORT;
    }
  }
}
CONF
fastcgi-mono-server4 --socket=tcp:127.0.0.1:$FCGI_PORT --applications=/:"$SITE" &
MONO_PID=$!
nginx -c "$RUN/nginx.conf" &
NGINX_PID=$!
trap 'kill $NGINX_PID $MONO_PID 2>/dev/null; rm -rf "$RUN"' EXIT INT TERM
echo "Serving http://127.0.0.1:$PORT/ (Ctrl+C stops it)"
wait
