#!/bin/bash
# Installs what is missing, starts MariaDB, creates and loads the database when it is absent, builds,
# and serves src/ on http://localhost:8080/ through fastcgi-mono-server4 behind nginx.
set -e
cd "$(dirname "$0")"
if ! dpkg -s mono-complete mono-fastcgi-server4 nginx mariadb-server > /dev/null 2>&1; then
    apt-get update -q
    DEBIAN_FRONTEND=noninteractive apt-get install -y -q mono-complete mono-fastcgi-server4 nginx mariadb-server
fi
service mariadb start > /dev/null
mysqladmin --wait=30 ping > /dev/null
if ! mysql -e 'use appdb' 2> /dev/null; then
    mysql -e "create database appdb; create user if not exists 'appuser'@'localhost' identified by 'appuser'; grant all on appdb.* to 'appuser'@'localhost';"
    mysql appdb < db/schema.sql
fi
dotnet build -v q -nologo site.csproj
while pkill -f fastcgi-mono-server4; do sleep 1; done
MONO_IOMAP=all nohup fastcgi-mono-server4 /applications=/:"$PWD/src/" /socket=tcp:127.0.0.1:9000 > /tmp/site-fastcgi.log 2>&1 &
nginx -p "$PWD/" -c nginx.conf -s reload 2> /dev/null || nginx -p "$PWD/" -c nginx.conf
for i in $(seq 120); do
    curl -sf -o /dev/null http://localhost:8080/Login.aspx && exit 0
    sleep 1
done
echo "the site did not answer on http://localhost:8080/" >&2
exit 1
