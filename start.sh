#!/usr/bin/env bash
# Installs what is missing, starts MariaDB, loads the schema, builds the site and serves it
# on 127.0.0.1 through fastcgi-mono-server4 behind nginx, then prints the sign-in page's address.
set -euo pipefail
cd "$(dirname "$0")"
packages="mono-devel mono-fastcgi-server4 nginx-light mariadb-server curl"
if ! dpkg -s $packages >/dev/null 2>&1; then
    apt-get update
    DEBIAN_FRONTEND=noninteractive apt-get install -y $packages
fi

mysqladmin ping >/dev/null 2>&1 || service mariadb start
mysql < db/schema.sql
dotnet build src/UnitMaster.csproj

mkdir -p run
[ -f run/nginx.pid ] && nginx -p "$PWD/" -c conf/nginx.conf -s stop 2>/dev/null || true
[ -f run/fastcgi.pid ] && kill "$(cat run/fastcgi.pid)" 2>/dev/null || true
sleep 1
nohup fastcgi-mono-server4 /applications=/:"$PWD/src" /socket=tcp:127.0.0.1:9085 > run/fastcgi.log 2>&1 &
echo $! > run/fastcgi.pid
nginx -p "$PWD/" -c conf/nginx.conf

address=http://127.0.0.1:8085/frmLogin.aspx
for _ in $(seq 120); do
    curl -sf -o /dev/null "$address" && break
    sleep 1
done
curl -sf -o /dev/null "$address"
echo "Sign in at $address"
