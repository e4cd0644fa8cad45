#!/bin/bash
# Starts MariaDB (sql_mode MSSQL,NO_BACKSLASH_ESCAPES, 127.0.0.1 only) unless it is running, and
# creates the database dbo with create-database.sh when it is missing (always with --recreate).
# Run as root (the MariaDB root login uses the unix socket).
set -euo pipefail
here="$(cd "$(dirname "$0")" && pwd)"
mode='MSSQL,NO_BACKSLASH_ESCAPES'

if mysqladmin -uroot ping >/dev/null 2>&1; then
	mysql -uroot -e "SET GLOBAL sql_mode='$mode'"
else
	mkdir -p /run/mysqld
	chown mysql:mysql /run/mysqld
	setsid mysqld_safe --user=mysql --sql-mode="$mode" --bind-address=127.0.0.1 </dev/null >/dev/null 2>&1 &
	for _ in $(seq 1 60); do
		mysqladmin -uroot ping >/dev/null 2>&1 && break
		sleep 1
	done
	mysqladmin -uroot ping >/dev/null
fi

if [ "${1:-}" = "--recreate" ] || [ -z "$(mysql -uroot -N -e "SHOW DATABASES LIKE 'dbo'")" ]; then
	"$here/create-database.sh" -uroot
fi
