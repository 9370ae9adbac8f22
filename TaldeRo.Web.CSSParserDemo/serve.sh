#!/usr/bin/env bash
# Builds the CSS parser demo and serves it on 127.0.0.1 with Mono's ASP.NET host
# (fastcgi-mono-server4) behind nginx until it is stopped, then stops both.
# Usage: bash TaldeRo.Web.CSSParserDemo/serve.sh [PORT]   (PORT defaults to $PORT, else 8080)
set -euo pipefail
cd "$(dirname "$0")"
port=${1:-${PORT:-8080}}
site=$PWD/src
dotnet build TaldeRo.Web.CSSParserDemo.csproj -nologo -v q
run=$(mktemp -d)
cat > "$run/nginx.conf" <<EOF
user root;
daemon off;
pid $run/nginx.pid;
error_log $run/error.log;
events {}
http {
  access_log off;
  client_body_temp_path $run;
  fastcgi_temp_path $run;
  server {
    listen 127.0.0.1:$port;
    location / {
      root $site;
      include /etc/nginx/fastcgi_params;
      fastcgi_index Default.aspx;
      fastcgi_param SCRIPT_FILENAME \$document_root\$fastcgi_script_name;
      fastcgi_param PATH_INFO "";
      fastcgi_pass unix:$run/fastcgi.sock;
    }
  }
}
EOF
trap 'kill $(jobs -p) 2>/dev/null; wait; rm -rf "$run"' EXIT
trap 'exit 0' INT TERM
fastcgi-mono-server4 /applications=/:"$site" /socket=unix:"$run/fastcgi.sock" &
nginx -c "$run/nginx.conf" &
echo "Serving the CSS parser demo on http://127.0.0.1:$port/Default.aspx until stopped (Ctrl+C)"
wait -n
