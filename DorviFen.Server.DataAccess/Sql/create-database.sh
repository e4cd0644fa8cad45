#!/bin/bash
# Drops and recreates the database `dbo` (MariaDB standing in for SQL Server), creates the app
# login dorvifen/dorvifen and applies every *.sql of this folder in name order.
# Usage: create-database.sh [mysql client options]   (default: $MYSQL_OPTS, else -uroot)
set -euo pipefail
cd "$(dirname "$0")"
if [ $# -gt 0 ]; then opts=("$@"); else read -r -a opts <<< "${MYSQL_OPTS:--uroot}"; fi
mode="SET SESSION sql_mode='MSSQL,NO_BACKSLASH_ESCAPES';"

mysql "${opts[@]}" --default-character-set=utf8mb4 --batch <<SQL
$mode
DROP DATABASE IF EXISTS dbo;
CREATE DATABASE dbo CHARACTER SET utf8mb4 COLLATE utf8mb4_general_ci;
CREATE USER IF NOT EXISTS 'dorvifen'@'127.0.0.1' IDENTIFIED BY 'dorvifen';
CREATE USER IF NOT EXISTS 'dorvifen'@'localhost' IDENTIFIED BY 'dorvifen';
GRANT ALL PRIVILEGES ON dbo.* TO 'dorvifen'@'127.0.0.1';
GRANT ALL PRIVILEGES ON dbo.* TO 'dorvifen'@'localhost';
SQL

for file in *.sql; do
	[ -e "$file" ] || continue
	echo "applying $file"
	if ! { echo "$mode"; echo "USE dbo;"; cat "$file"; } | mysql "${opts[@]}" --default-character-set=utf8mb4 --batch; then
		echo "create-database.sh: $file failed" >&2
		exit 1
	fi
done
echo "database dbo created"
