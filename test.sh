#!/bin/bash
# 重建数据库，生成并启动网站，运行测试，停止网站；退出码是测试的
cd "$(dirname "$0")"
mariadb -e "select 1" > /dev/null 2>&1 || service mariadb start || exit 1
mariadb -e "drop database if exists ZENDATO" || exit 1
mkdir -p run
setsid ./start.sh > run/site.log 2>&1 &
trap 'kill -- -$! 2> /dev/null; wait' EXIT
for i in $(seq 120); do
    curl -sf -o /dev/null http://localhost:8080/Manage2/Test/tree/li/tree2.aspx && break
    sleep 2
done
dotnet test tests
