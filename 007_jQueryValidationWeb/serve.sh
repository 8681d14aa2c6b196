#!/usr/bin/env bash
# Builds the registration site and serves it on 127.0.0.1:PORT (default 8080): Debian's
# fastcgi-mono-server4 runs the site, nginx in front of it. Ctrl-C stops both.
set -e
site=$(cd "$(dirname "$0")" && pwd)
port=${1:-8080}
fastcgi_port=${FASTCGI_PORT:-9000}
dotnet build "$site/jQuery.Validation.Web.csproj"

run=$(mktemp -d)
cat > "$run/nginx.conf" <<EOF
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
    access_log off;
    client_body_temp_path $run/body;
    fastcgi_temp_path $run/fastcgi;
    server {
        listen 127.0.0.1:$port;
        root $site;
        location / {
            include /etc/nginx/fastcgi_params;
            fastcgi_param PATH_INFO "";
            fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
            fastcgi_pass 127.0.0.1:$fastcgi_port;
        }
    }
}
EOF
fastcgi-mono-server4 /applications=/:"$site"/ /socket=tcp:127.0.0.1:$fastcgi_port &
fastcgi=$!
trap 'kill $fastcgi 2>/dev/null; rm -rf "$run"' EXIT
echo "Serving http://127.0.0.1:$port/ (Ctrl-C stops it)"
nginx -c "$run/nginx.conf"
