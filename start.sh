#!/bin/bash
# 启动网站：MariaDB（代替 SQL Server），生成，nginx + fastcgi-mono-server4（代替 IIS），http://localhost:8080/
cd "$(dirname "$0")"
SITE=$PWD/ZENDATO/ItCardSysAdminTest
mariadb -e "select 1" > /dev/null 2>&1 || service mariadb start || exit 1
if ! mariadb -e "use ZENDATO" 2> /dev/null; then
    mariadb -e "create database ZENDATO character set utf8mb4" && mariadb ZENDATO < "$SITE/App_Data/ZENDATO.sql" || exit 1
fi
dotnet build "$SITE/../ZENDATO.csproj" || exit 1
mkdir -p run
fastcgi-mono-server4 /applications=/:"$SITE"/ /socket=tcp:127.0.0.1:9000 > run/fastcgi.log 2>&1 &
trap 'kill $! 2> /dev/null' EXIT
nginx -p "$PWD" -c nginx.conf
