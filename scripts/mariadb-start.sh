#!/bin/bash
# Starts a MariaDB of the project's own on 127.0.0.1:3306 (data in .data/mariadb) unless one already answers there,
# with the user the shipped settings name (calnovia / calnovia).
set -e
cd "$(dirname "$0")/.."
D=$PWD/.data/mariadb
if mariadb-admin -h127.0.0.1 -P3306 -ucalnovia -pcalnovia ping >/dev/null 2>&1; then exit 0; fi
mkdir -p "$D"
[ -d "$D/data/mysql" ] || mariadb-install-db --user=root --datadir="$D/data" > "$D/install.log" 2>&1
(setsid mariadbd --user=root --datadir="$D/data" --bind-address=127.0.0.1 --port=3306 --socket="$D/mysqld.sock" \
  --pid-file="$D/mysqld.pid" --log-error="$D/error.log" --character-set-server=utf8mb4 \
  --collation-server=utf8mb4_general_ci > /dev/null 2>&1 &)
for i in $(seq 120); do mariadb-admin --socket="$D/mysqld.sock" ping >/dev/null 2>&1 && break; sleep 0.5; done
mariadb --socket="$D/mysqld.sock" -uroot -e "
  CREATE USER IF NOT EXISTS 'calnovia'@'127.0.0.1' IDENTIFIED BY 'calnovia'; GRANT ALL ON *.* TO 'calnovia'@'127.0.0.1';
  CREATE USER IF NOT EXISTS 'calnovia'@'localhost' IDENTIFIED BY 'calnovia'; GRANT ALL ON *.* TO 'calnovia'@'localhost';"
