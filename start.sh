#!/usr/bin/env bash
# Starts the claim search service on http://127.0.0.1:8080/Service1.svc/ESB_claimsearch:
# MariaDB with the log schema, the claims API stand-in, mono-fastcgi-server4 and nginx.
set -e
cd "$(dirname "$0")"

pkill -f "fastcgi-mono-server4|stubs/claims-api" || true
nginx -p "$PWD" -c nginx.conf -s quit 2>/dev/null || true

mariadb -e "SELECT 1" >/dev/null 2>&1 || service mariadb start
mariadb < db/schema.sql

dotnet build src -nologo -v quiet

mkdir -p /tmp/claimsearch
python3 stubs/claims-api > /tmp/claimsearch/claims-api.log 2>&1 &
fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9000 > /tmp/claimsearch/fastcgi.log 2>&1 &
nginx -p "$PWD" -c nginx.conf

for i in $(seq 120); do
    if curl -sf -o /dev/null -X POST -H "Content-Type: application/json" -d '{"claimNumber":""}' \
        http://127.0.0.1:8080/Service1.svc/ESB_claimsearch; then
        echo "claim search service is up on http://127.0.0.1:8080/Service1.svc/ESB_claimsearch"
        exit 0
    fi
    sleep 1
done
echo "the service did not answer; see /tmp/claimsearch/" >&2
exit 1
